/*
 * Builds a PDF file from one flat object collection. The constructor creates the catalog root, the
 * page tree and the info dictionary and adds them to the collection, and AddPage creates pages
 * through the page tree. Save commits every object, then writes the header, each object with its
 * byte offset noted, a cross-reference table built from those offsets, and the trailer. The nested
 * PDFWriter turns .NET values and PDF object types into PDF syntax and counts every byte it
 * writes, so the offsets are exact.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using JalvoRia.PDF.Objects;
using JalvoRia.PDF.Streams.Flate;

namespace JalvoRia.PDF
{
	/// <summary>
	/// PDF 文書。ページ (Pages / AddPage)、文書情報 (Info)、リソース (Resources: フォント、画像、パターン) を持ち、Save で書き出す。
	/// 使い方: Document doc = new Document(); PageObject page = doc.AddPage( new SizeF( 595, 842 ) );
	/// Drawing.Graphics g = page.GetGraphics(); ... doc.Info.Title = "..."; doc.Save( "a.pdf" );
	/// </summary>
	public class Document : IDisposable
	{
		protected PDFObjectCollection m_Objects;
		protected ResourceManager     m_Resources;
		protected PagesObject         m_Pages;
		protected InfoObject          m_Info;
		protected RootObject          m_Root;

		public Document()
		{
			m_Objects   = new PDFObjectCollection();
			m_Resources = new ResourceManager( m_Objects );
			m_Pages     = new PagesObject( m_Resources, m_Objects );
			m_Root      = new RootObject( m_Pages );
			m_Info      = new InfoObject();
			// Root, Pages and Info must be in the collection, because Save writes only what it
			// holds and the trailer refers to Root and Info by object number.
			m_Objects.Add( m_Root );
			m_Objects.Add( m_Pages );
			m_Objects.Add( m_Info );
		}

		/// <summary>リソース管理 (フォント、画像、パターン、埋め込むフォント EmbedFonts)</summary>
		public ResourceManager Resources
		{
			get
			{
				return m_Resources;
			}
		}

		/// <summary>文書情報 (Title, Author, Subject, Creator, Producer)</summary>
		public InfoObject Info
		{
			get
			{
				return m_Info;
			}
		}

		/// <summary>用紙サイズ (pt) を指定してページを追加する。</summary>
		public PageObject AddPage( SizeF paperSize )
		{
			PageObject page = m_Pages.CreatePage();
			page.PaperSize = paperSize;
			return page;
		}

		/// <summary>ファイルに保存する。</summary>
		public void Save( string fileName )
		{
			using( FileStream fs = new FileStream( fileName, FileMode.Create, FileAccess.Write ) )
			{
				Save( fs );
			}
		}

		/// <summary>ストリームに保存する (ストリームは閉じない)。ページの Graphics はここで確定する。</summary>
		public void Save( Stream stream )
		{
			// Every commit runs before the first byte is written, so no object is still changing
			// while earlier ones are already out.
			for( int i = 0; i < m_Objects.Count; i++ )
			{
				m_Objects[i].Commit();
			}
			PDFWriter w = new PDFWriter( stream );
			// The header goes through Latin-1, so each of these characters is one byte. The second
			// line is a comment of bytes above 0x7F, the usual sign to readers that the file holds
			// binary data.
			w.Raw( "%PDF-" + m_Objects.Version + "\n%\u00E2\u00E3\u00CF\u00D3\n" );
			long[] offsets = new long[ m_Objects.Count ];
			for( int i = 0; i < m_Objects.Count; i++ )
			{
				PDFObject obj = m_Objects[i];
				offsets[i] = w.Position;
				w.Raw( obj.Number + " 0 obj\n" );
				if( obj is StreamObject )
				{
					w.Stream( (StreamObject) obj );
				}
				else
				{
					w.Value( obj.Value );
				}
				w.Raw( "\nendobj\n" );
			}
			long xref = w.Position;
			StringBuilder sb = new StringBuilder();
			// Each cross-reference entry is exactly 20 bytes: ten digits, a space, five digits, a
			// space, the type letter, a space and a newline. Entry 0 heads the free list. The
			// entries after it are by position, so the entry for object number k is the offset of
			// m_Objects[k-1], and object numbers must follow collection order for readers to find
			// objects. Size counts entry 0 too, so three objects give /Size 4.
			sb.Append( "xref\n0 " + ( m_Objects.Count + 1 ) + "\n0000000000 65535 f \n" );
			foreach( long off in offsets )
			{
				sb.Append( off.ToString( "D10" ) + " 00000 n \n" );
			}
			sb.Append( "trailer\n<< /Size " + ( m_Objects.Count + 1 ) + " /Root " + m_Root.Number + " 0 R /Info " + m_Info.Number + " 0 R >>\n" );
			sb.Append( "startxref\n" + xref + "\n%%EOF\n" );
			w.Raw( sb.ToString() );
			w.Flush();
		}

		/// <summary>リソースを解放する。</summary>
		public void Dispose()
		{
			m_Resources.Dispose();
			foreach( PDFObject obj in m_Objects )
			{
				obj.Dispose();
			}
		}

		/// <summary>PDF の値を書き出す</summary>
		internal class PDFWriter
		{
			protected Stream m_Stream;
			protected long   m_Count;
			/// <summary>
			/// Code page 28591 is ISO-8859-1: characters 0 to 255 each become the one byte of the
			/// same value.
			/// </summary>
			protected static readonly Encoding Latin1 = Encoding.GetEncoding( 28591 );

			internal PDFWriter( Stream stream )
			{
				m_Stream = stream;
			}

			internal long Position
			{
				get
				{
					return m_Count;
				}
			}

			internal void Flush()
			{
				m_Stream.Flush();
			}

			internal void Bytes( byte[] b, int len )
			{
				m_Stream.Write( b, 0, len );
				m_Count += len;
			}

			internal void Raw( string s )
			{
				byte[] b = Latin1.GetBytes( s );
				Bytes( b, b.Length );
			}

			internal void Stream( StreamObject obj )
			{
				byte[] data = obj.GetStream() ?? new byte[0];
				int len = obj.GetStreamLength();
				// Compression runs before the dictionary is written because Length must give the
				// stored, compressed size. DCT data is already JPEG-encoded, so it passes through
				// unchanged and only its Filter is named.
				if( obj.FilterType == StreamObject.Filter.Flate )
				{
					data = ZlibEncoder.Compress( data, len );
					len = data.Length;
					obj.Dictionary[ "Filter" ] = "/FlateDecode";
				}
				else if( obj.FilterType == StreamObject.Filter.DCTDecode )
				{
					obj.Dictionary[ "Filter" ] = "/DCTDecode";
				}
				obj.Dictionary[ "Length" ] = len;
				Value( obj.Dictionary );
				Raw( "\nstream\n" );
				Bytes( data, len );
				Raw( "\nendstream" );
			}

			/// <summary>
			/// Type tests run in order and the first match wins. bool and the floating types come
			/// before the general IConvertible case, which would otherwise turn true into 1 and 2.7
			/// into 3 through Convert.ToInt64.
			/// </summary>
			internal void Value( object v )
			{
				if( v == null )
				{
					Raw( "null" );
				}
				else if( v is string )
				{
					string s = (string) v;
					if( s.StartsWith( "/" ) ) Raw( s );
					else Str( s, null );
				}
				else if( v is bool )
				{
					Raw( (bool) v ? "true" : "false" );
				}
				else if( v is float || v is double || v is decimal )
				{
					Raw( Drawing.Graphics.F( Convert.ToSingle( v ) ) );
				}
				else if( v is IConvertible && !( v is DateTime ) && !( v is char ) )
				{
					Raw( Convert.ToInt64( v ).ToString( CultureInfo.InvariantCulture ) );
				}
				else if( v is DateTime )
				{
					Raw( "(D:" + ( (DateTime) v ).ToString( "yyyyMMddHHmmss", CultureInfo.InvariantCulture ) + ")" );
				}
				else if( v is PDFObject.ReferenceObject )
				{
					Raw( ( (PDFObject.ReferenceObject) v ).Object.Number + " 0 R" );
				}
				else if( v is PDFObject.StringObject )
				{
					Str( ( (PDFObject.StringObject) v ).Value, ( (PDFObject.StringObject) v ).Encoding );
				}
				else if( v is PDFObject.ArrayObject )
				{
					Raw( "[" );
					bool first = true;
					foreach( object o in ( (PDFObject.ArrayObject) v ).Values )
					{
						if( !first ) Raw( " " );
						Value( o );
						first = false;
					}
					Raw( "]" );
				}
				else if( v is PDFObject.DictionaryObject )
				{
					PDFObject.DictionaryObject d = (PDFObject.DictionaryObject) v;
					Raw( "<<" );
					foreach( string key in d.Keys )
					{
						Raw( " " + ( key.StartsWith( "/" ) ? key : FontObject.PDFName( key ) ) + " " );
						DateTime date;
						// Only keys ending in Date whose string value parses with
						// DateTime.TryParse are converted, such as CreationDate. An unparsable
						// value falls through and is written as an ordinary string.
						if( key.EndsWith( "Date" ) && d[ key ] is PDFObject.StringObject && DateTime.TryParse( ( (PDFObject.StringObject) d[ key ] ).Value, out date ) )
						{
							// 文書情報の日付 (InfoObject は DateTime の文字列で持つ) は PDF の日付 (D:...) で書く
							Value( date );
							continue;
						}
						Value( d[ key ] );
					}
					Raw( " >>" );
				}
				else if( v is PDFObject )
				{
					// コレクションに入っていないオブジェクトは直接書く (ページの Resources など)
					Value( ( (PDFObject) v ).Value );
				}
				else
				{
					Str( v.ToString(), null );
				}
			}

			/// <summary>文字列。Latin-1 で表せれば (...)、でなければ UTF-16BE (BOM 付き) か指定の符号化で &lt;...&gt;。</summary>
			protected void Str( string s, Encoding enc )
			{
				if( s == null ) s = "";
				bool latin = true;
				// Any character above 0xFF rules out the literal form, because Raw's Latin-1
				// encoding carries only 0 to 255.
				foreach( char c in s ) if( c > 0xFF ) latin = false;
				if( enc == null && latin )
				{
					StringBuilder sb = new StringBuilder( "(" );
					foreach( char c in s )
					{
						// Parentheses and backslash are escaped so the literal stays balanced, and
						// CR and LF are escaped so readers keep them as written: a(b becomes
						// (a\(b).
						if( c == '(' || c == ')' || c == '\\' ) sb.Append( '\\' ).Append( c );
						else if( c == '\r' ) sb.Append( "\\r" );
						else if( c == '\n' ) sb.Append( "\\n" );
						else sb.Append( c );
					}
					Raw( sb.Append( ")" ).ToString() );
					return;
				}
				// With no encoding, the text is UTF-16BE after the FEFF byte-order mark, so U+0100
				// becomes <FEFF0100>. With an encoding, the bytes it produces are written in hex
				// with no mark.
				byte[] b = ( enc != null ) ? enc.GetBytes( s ) : Encoding.BigEndianUnicode.GetBytes( s );
				StringBuilder hex = new StringBuilder( enc != null ? "<" : "<FEFF" );
				foreach( byte x in b ) hex.Append( x.ToString( "X2" ) );
				Raw( hex.Append( ">" ).ToString() );
			}
		}
	}
}
