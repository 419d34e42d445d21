/*
 * Builds the page tree root, a /Pages dictionary whose Kids array holds references to its pages
 * and whose Count entry records how many there are. CreatePage makes a page, links it back through
 * Parent, gives it its own resources from the shared ResourceManager, and registers it both in the
 * document's object collection and in Kids. The default MediaBox is 595 x 842 pt, and pages that
 * have no box of their own inherit it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using JalvoRia.PDF.Drawing;

namespace JalvoRia.PDF.Objects
{
	/// <summary>ページ コレクション オブジェクト</summary>
	public class PagesObject : PDFObject
	{
		/// <summary>PDF オブジェクト コレクション</summary>
		protected PDFObjectCollection m_Objects  = null;

		/// <summary>ページ オブジェクト配列</summary>
		protected ArrayObject         m_Pages = null;

		/// <summary>リソース コレクション</summary>
		protected ResourceManager     m_ResourceManager = null;

		internal PagesObject( ResourceManager resources, PDFObjectCollection objs )
		{
			this.m_ResourceManager = resources;
			this.m_Objects = objs;
			// m_Pages is the same ArrayObject stored as Kids, so adding to its Values updates the
			// dictionary's Kids entry as well.
			this.m_Pages   = new ArrayObject();

			base.Dictionary = new DictionaryObject();
			base.Dictionary[ "Type" ]    = "/Pages";
			base.Dictionary[ "Count" ]   = 0;
			base.Dictionary[ "Kids" ]    = m_Pages;
			// This box is inherited by any page whose own MediaBox is absent.
			base.Dictionary[ "MediaBox" ]= new ArrayObject( 0f, 0f, 595f, 842f );
			base.Dictionary[ "Rotate" ]  = 0;
		}

		/// <summary>オブジェクトを表す文字列を返す。 返値：オブジェクトを表す文字列(オブジェクト名)</summary>
		public override string ToString()
		{
			return base.ToString() + "(Pages)";
		}

		/// <summary>用紙サイズ (pt) を取得/指定する。</summary>
		[ DebuggerHidden ]
		public SizeF PaperSize
		{
			get
			{
				ArrayObject media = (ArrayObject) this.Dictionary[ "MediaBox" ];
				return new SizeF
				(
					(float) media.Values[2],
					(float) media.Values[3]
				);
			}
			set
			{
				// The shared box is changed in place, so pages without their own box follow the
				// new size and pages with their own box keep theirs.
				ArrayObject media = (ArrayObject) this.Dictionary[ "MediaBox" ];
				media.Values[2] = value.Width;
				media.Values[3] = value.Height;
			}
		}
		/// <summary>ページ数を取得する。</summary>
		public int Count
		{
			get
			{
				return this.m_Pages.Values.Count;
			}
		}
		/// <summary>ページ オブジェクトを取得する。</summary>
		public PageObject this[ int idx ]
		{
			get
			{
				// Kids holds references in the order pages were added, so idx 0 is the first
				// created page.
				return (PageObject) ((ReferenceObject) this.m_Pages.Values[ idx ]).Object;
			}
		}

		/// <summary>新規にページ オブジェクトを生成して返す。</summary>
		public PageObject CreatePage()
		{
			PageObject page = new PageObject( this.m_Objects );
			// Parent is set before Add, so the page already links back to this tree when it is
			// registered.
			page.Parent   = this;
			page.Resource = this.m_ResourceManager.CreateResourcesObject();
			Add( page );
			return page;
		}

		/// <summary>ページ オブジェクトを追加する。</summary>
		/// <param name="page">ページ オブジェクト</param>
		protected void Add( PageObject page )
		{
			this.m_Objects.Add( page );
			this.m_Pages.Values.Add( new ReferenceObject( page ) );
			// Count holds a stored int rather than a live count, so it must be rewritten after
			// every addition.
			base.Dictionary[ "Count" ] = this.m_Pages.Values.Count;
		}
	}
}
