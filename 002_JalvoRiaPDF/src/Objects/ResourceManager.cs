/*
 * Shared registry of the fonts, images and texture patterns used by a document, giving out one
 * resource object per distinct key so that pages reuse them. Fonts are cached under the key
 * name:embed. Each new font is built in its own private collection held in m_FontsUnuse and is
 * moved into the document collection only on its first UseFontObject call, so fonts that are
 * requested but never used stay out of it. Images and patterns go into the document collection at
 * once and are found again by a linear search with Equals. EmbedFonts controls embedding: null
 * embeds no font, and an empty table embeds every font.
 */
using System;
using System.Drawing;
using System.Collections;
using JalvoRia.PDF.Streams;

namespace JalvoRia.PDF.Objects
{
	using System.Drawing.Drawing2D;

	/// <summary>リソース管理</summary>
	public class ResourceManager : IDisposable
	{

		#region " FIELDS "

		/// <summary>現在使用中のフォント</summary>
		protected	   Hashtable         	m_Fonts = null;
		/// <summary>現在未使用中のフォント</summary>
		protected	   Hashtable         	m_FontsUnuse = null;
		/// <summary>使用中のイメージ</summary>
		protected	   Hashtable         	m_Images = null;
		/// <summary>使用中のペイントブラシ</summary>
		protected	   Hashtable         	m_PatternBrushes = null;
		/// <summary>PDF オブジェクト コレクション</summary>
		protected   PDFObjectCollection  m_Objects;

		/// <summary>イメージ リソース名を表す文字列</summary>
		private const string IMAGE_NAME_STR = "Img";
		/// <summary>埋め込みフォントの設定</summary>
		protected Hashtable m_EmbedFonts = null;

		#endregion

		internal ResourceManager( PDFObjectCollection objs )
		{
			this.m_Objects   = objs;
			this.m_Fonts     = new Hashtable();
			this.m_FontsUnuse = new Hashtable();
			this.m_Images    = new Hashtable();
			this.m_PatternBrushes = new Hashtable();
		}

		#region " IDisposable メンバ"
		/// <summary>管理対象および非管理対象の両方のリソースを解法する。 戻り値：none</summary>
		public void Dispose()
		{
			// Only fonts are disposed here; image and pattern objects are left untouched.
			foreach( FontObject font in this.m_Fonts.Values )
			{
				font.Dispose();
			}
		}

		#endregion

		internal bool IsEmbed( string fontName )
		{
			// With no table, nothing is embedded. An empty table, which is set through "*", embeds
			// any name; otherwise only the listed names are embedded.
			bool embed = ( this.m_EmbedFonts != null );
			if( embed )
			{
				embed = ( this.m_EmbedFonts.Count == 0 || this.m_EmbedFonts.Contains( fontName ) );
			}
			return embed;
		}

		internal FontObject GetFontObject( string fontName, bool embed, FontObject parentFont )
		{
			// A caller's true is kept, and a false can still be raised to true by the EmbedFonts
			// setting.
			if( !embed )
			{
				embed = this.IsEmbed( fontName );
			}
			
			// The key joins the name with bool.ToString, for example "Arial:True", so the embedded
			// and plain variants of a font are cached separately.
			FontObject font = (FontObject) this.m_Fonts[ fontName + ":" + embed ];
			if( font == null )
			{
				PDFObjectCollection fonts = new PDFObjectCollection();
				fonts.Version = this.m_Objects.Version;
				// Numbers run 1, 2, 3 in creation order, and they stay distinct because entries
				// are never removed from m_Fonts.
				font = new FontObject( this.m_Fonts.Count + 1, fontName, fonts, embed, parentFont );
				fonts.Add( font );

				this.m_Fonts.Add( fontName + ":" + embed, font );
				this.m_FontsUnuse.Add( fontName + ":" + embed, fonts );
			}
			return font;
		}
		internal FontObject GetFontObject( string fontName, bool embed )
		{
			return this.GetFontObject( fontName, embed, null );
		}

		/// <summary>イメージ リソース オブジェクトを取得する</summary>
		/// <returns>イメージ リソース オブジェクト 返値：イメージ リソース オブジェクト</returns>
		public ImageObject GetImageObject( Image image )
		{
			IDictionaryEnumerator	items = this.m_Images.GetEnumerator();
			while( items.MoveNext() )
			{
				// Each call scans every cached image, and a match is decided by calling
				// ImageObject.Equals with the Image.
				if( items.Value.Equals( image ) )
				{
					return (ImageObject) items.Value;
				}
			}
			return this.AddImageResource( image );
		}

		internal ImageObject AddImageResource( Image image )
		{
			ImageObject img = new ImageObject( image, this.m_Objects );
			this.m_Objects.Add( img );

			// The name is built after the object is added to the collection, and the object number
			// also serves as the key in m_Images.
			img.Name = IMAGE_NAME_STR + img.Number;
			img.Dictionary[ "Name" ] = "/" + img.Name;
			this.m_Images[ img.Number ] = img;

			return img;
		}

		/// <summary>パターン リソース オブジェクトを取得する。</summary>
		/// <returns>パターン リソース オブジェクト</returns>
		internal PatternObject GetPatternObject( TextureBrush brush )
		{
			IDictionaryEnumerator	items = this.m_PatternBrushes.GetEnumerator();
			while( items.MoveNext() )
			{
				// PatternObject.Equals compares its stored brush, so the same TextureBrush
				// instance finds the pattern that already exists for it.
				if( items.Value.Equals( brush ) )
				{
					return (PatternObject) items.Value;
				}
			}
			return this.AddPatternBrush( brush );
		}

		internal PatternObject AddPatternBrush( TextureBrush brush )
		{
			// Imageリソースオブジェクト取得
			ImageObject img = this.GetImageObject(brush.Image);

			// Patternリソースオブジェクト作成
			PatternObject pat = new PatternObject(brush, img);
			this.m_Objects.Add(pat);
			// Patternに紐付け
			pat.Name = "PTN" + pat.Number;
			// 管理に追加
			this.m_PatternBrushes[pat.Name] = pat;

			return pat;
		}

		internal void UseFontObject( FontObject font )
		{
			// The key is built the same way as in GetFontObject. After the first use the entry is
			// removed, so later calls for the same font find null and add nothing.
			PDFObjectCollection objs = (PDFObjectCollection) this.m_FontsUnuse[ font.FontName + ":" + font.Embed ];
			if( objs != null )
			{
				foreach( PDFObject obj in objs )
				{
					this.m_Objects.Add( obj );
				}
				this.m_FontsUnuse.Remove( font.FontName + ":" + font.Embed );
			}
		}

		/// <summary>
		/// All the given objects are appended, with no check against objects already present.
		/// </summary>
		internal void AddFontObject( PDFObjectCollection objs )
		{
			foreach( PDFObject obj in objs )
			{
				this.m_Objects.Add( obj );
			}
		}

		internal ResourcesObject CreateResourcesObject()
		{
			return new ResourcesObject( this );
		}

		/// <summary>
		/// 埋め込むフォント名 ("*" はすべてのフォント)
		/// </summary>
		/// <value></value>
		public string[] EmbedFonts
		{
			get
			{
				if( this.m_EmbedFonts == null )
				{
					return null;
				}
				else if( this.m_EmbedFonts.Count == 0 )
				{
					return new string[]{ "*" };
				}
				// The listed names are returned in Hashtable order, which is not the order in
				// which they were set.
				return (string[]) ( new ArrayList( this.m_EmbedFonts.Values ).ToArray( typeof( string ) ) );
			}
			set
			{
				// Null or empty turns embedding off. A "*" anywhere clears the table and stops,
				// which means all fonts, so {"A","*","B"} embeds every font, and duplicate names
				// are skipped.
				if( value == null || value.Length == 0 )
				{
					this.m_EmbedFonts = null;
				}
				else
				{
					this.m_EmbedFonts = new Hashtable();
					foreach( string fontName in value )
					{
						if( fontName == "*" )
						{
							this.m_EmbedFonts.Clear();
							break;
						}
						if( !this.m_EmbedFonts.Contains( fontName ) )
						{
							this.m_EmbedFonts.Add( fontName, fontName );
						}
					}
				}
			}
		}
	}
}
