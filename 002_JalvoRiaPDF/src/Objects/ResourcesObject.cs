/*
 * Per-page Resources dictionary listing the fonts, images and patterns a page actually uses, with
 * each sub-dictionary (Font, XObject, Pattern) created on first use. Shared objects come from
 * ResourceManager and are stored here as references under their resource names. Fonts are tracked
 * by object number, so each font is reported to the manager and added to the Font dictionary only
 * once per page.
 */
using System;
using System.Drawing;
using System.Collections;

namespace JalvoRia.PDF.Objects
{
	/// <summary>リソース オブジェクト</summary>
	public class ResourcesObject : PDFObject
	{
		/// <summary>リソース管理</summary>
		public ResourceManager ResourceManager;

		/// <summary>PDF ファイルで使用済みのフォント</summary>
		protected Hashtable         m_UseFont     = null;

		/// <summary>フォント情報辞書オブジェクト</summary>
		protected DictionaryObject  m_FontDic     = null;
		/// <summary>イメージ情報辞書オブジェクト</summary>
		protected DictionaryObject  m_ImageDic    = null;
		/// <summary>パターン情報辞書オブジェクト</summary>
		protected DictionaryObject	m_PatternDic  = null;

		internal ResourcesObject( ResourceManager resman )
		{
			this.m_UseFont    = new Hashtable();
			this.ResourceManager = resman;

			base.Dictionary   = new DictionaryObject();
			base.Dictionary[ "ProcSet" ] = new ArrayObject
			(
				"/PDF",
				"/Text",
				"/ImageC",
				"/ImageB",
				"/ImageI"
			);
		}

		/// <summary>現在のオブジェクトを表す文字列を返す。 返値：オブジェクトを表す文字列(オブジェクト名)</summary>
		public override string ToString()
		{
			return base.ToString() + "(Resources)";
		}

		/// <summary>フォント リソース オブジェクトを返す。</summary>
		/// <param name="font">フォント</param>
		/// <returns></returns>
		internal FontObject GetFontObject( Font font ) 
		{
			// Whether to embed is taken from the manager's EmbedFonts setting for this font name.
			return this.ResourceManager.GetFontObject( font.Name, this.ResourceManager.IsEmbed( font.Name ) );
		}

		/// <summary>使用したフォント リソース オブジェクトを指定する。</summary>
		/// <param name="font">フォント オブジェクト</param>
		internal void UseFontObject( FontObject font ) 
		{
			if( !this.m_UseFont.Contains( font.Number ) )
			{
				// The manager moves the font's objects into the document only on that font's first
				// use on any page.
				this.ResourceManager.UseFontObject( font );
				this.m_UseFont.Add( font.Number, font );

				if( this.m_FontDic == null )
				{
					this.m_FontDic = new DictionaryObject();
					base.Dictionary[ "Font" ] = this.m_FontDic;
				}
				this.m_FontDic[ font.Name ] = new ReferenceObject( font );
			}
		}

		/// <summary>イメージ リソース オブジェクトを指定する。</summary>
		/// <param name="image">イメージ</param>
		internal ImageObject UseImageObject( Image image ) 
		{
			if( this.m_ImageDic == null )
			{
				this.m_ImageDic = new DictionaryObject();
				base.Dictionary[ "XObject" ] = this.m_ImageDic;
			}

			ImageObject img = this.ResourceManager.GetImageObject( image );
			// Every call writes a fresh reference under the image name, replacing any earlier
			// entry for the same name.
			this.m_ImageDic[ img.Name ] = new ReferenceObject( img );
			return img;
		}
		
		/// <summary>パターン リソース オブジェクトを指定する。</summary>
		/// <param name="brush">ブラシ</param>
		internal PatternObject UsePatternObject( TextureBrush brush )
		{
			if (this.m_PatternDic == null)
			{
				this.m_PatternDic = new DictionaryObject();
				base.Dictionary["Pattern"] = this.m_PatternDic;
			}

			PatternObject pat = this.ResourceManager.GetPatternObject(brush);
			// A pattern that is already listed on this page keeps its existing reference.
			if (!m_PatternDic.ContainsKey(pat.Name))
				this.m_PatternDic[pat.Name] = new ReferenceObject(pat);
			return pat;
		}
	}
}
