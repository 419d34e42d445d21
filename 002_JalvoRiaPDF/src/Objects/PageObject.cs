/*
 * Represents one PDF page as a /Page dictionary, with typed properties that read and write its
 * MediaBox, Contents, Resources and Parent entries. PaperSize falls back to the parent's MediaBox
 * when the page has none of its own, so Parent must be set before that getter is used on such a
 * page. GetGraphics creates the page's Graphics content on the first call, adds it to the shared
 * object collection, and returns that same instance afterwards.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using JalvoRia.PDF.Drawing;
using Graphics = JalvoRia.PDF.Drawing.Graphics;

namespace JalvoRia.PDF.Objects
{
	/// <summary>ページオブジェクト</summary>
	public class PageObject : PDFObject
	{
		/// <summary>PDF オブジェクト コレクション</summary>
		protected PDFObjectCollection m_Objects = null;

		internal PageObject(PDFObjectCollection objs)
		{
			// This collection is shared with the document, and GetGraphics adds the new content
			// object to it.
			this.m_Objects = objs;

			base.Dictionary = new DictionaryObject();
			base.Dictionary[ "Type" ] = "/Page";
		}

		/// <summary>オブジェクトを表す文字列を返す。 返値：オブジェクトを表す文字列(オブジェクト名)</summary>
		public override string ToString()
		{
			return base.ToString() + "(Page)";
		}

		/// <summary>リソースを解放する。</summary>
		public override void Dispose()
		{
			// Dispose only empties and drops the dictionary, and the null check makes a second
			// call do nothing.
			if( base.Dictionary != null )
			{
				base.Dictionary.Clear();
				base.Dictionary = null;
			}
		}

		/// <summary>用紙サイズ (pt) を取得/指定する。</summary>
		public SizeF PaperSize
		{
			get
			{
				ArrayObject media = (ArrayObject) this.Dictionary[ "MediaBox" ];
				if( media == null )
				{
					media = (ArrayObject) this.Parent.Dictionary[ "MediaBox" ];
				}

				// Elements 2 and 3 are read as width and height, which matches a box whose
				// lower-left corner is 0,0, as the setter creates.
				return new SizeF
				(
					(float) media.Values[2],
					(float) media.Values[3]
				);
			}
			set
			{
				ArrayObject media = (ArrayObject) this.Dictionary[ "MediaBox" ];
				if( media == null )
				{
					// Setting a size gives the page its own box at origin 0,0, so the page stops
					// using the parent's box and the parent is left unchanged.
					this.Dictionary[ "MediaBox" ] = media = new ArrayObject( 0.0F, 0.0F, 0.0F, 0.0F );
				}
				media.Values[2] = value.Width;
				media.Values[3] = value.Height;
			}
		}

		/// <summary>内容を取得/指定する。</summary>
		public ContentObject Content
		{
			[DebuggerHidden]
			get
			{
				// Contents is stored as a reference, so the getter unwraps it and returns null
				// while nothing has been assigned.
				if( this.Dictionary[ "Contents" ] == null )
				{
					return null;
				}
				return (ContentObject) ((ReferenceObject) this.Dictionary[ "Contents" ]).Object;
			}
			set
			{
				this.Dictionary[ "Contents" ] = new ReferenceObject( value );
			}
		}

		/// <summary>リソースを取得/指定する。</summary>
		public ResourcesObject Resource
		{
			get
			{
				return (ResourcesObject) this.Dictionary[ "Resources" ];
			}
			set
			{
				this.Dictionary[ "Resources" ] = value;
			}
		}

		/// <summary>親オブジェクトを取得/指定する。</summary>
		public PagesObject Parent
		{
			get
			{
				return (PagesObject) ((ReferenceObject) this.Dictionary[ "Parent" ]).Object;
			}
			set
			{
				this.Dictionary[ "Parent" ] = new ReferenceObject( value );
			}
		}

		/// <summary>
		/// グラフィックス オブジェクトを生成する
		/// </summary>
		/// <returns></returns>
		public Graphics GetGraphics()
		{
			return GetGraphics(null);
		}

		/// <summary>
		/// グラフィックス オブジェクトを生成する
		/// </summary>
		/// <returns></returns>
		public Graphics GetGraphics(System.Drawing.Graphics g)
		{
			// On the first call, Content is null, so a Graphics is built, stored as Contents and
			// added to the collection; later calls skip this block. The cast below throws
			// InvalidCastException if Content was assigned some other ContentObject.
			if( this.Content == null )
			{
				this.Content = new Graphics( this, g );
				this.m_Objects.Add( this.Content );
			}
			return (Graphics) this.Content;
		}
	}
}
