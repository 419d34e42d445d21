/*
 * Builds the PDF font structure for one font resource: a Type0 font dictionary that points to a
 * CID font, which points to a font descriptor. When the font is embedded, it also adds a font-file
 * stream and a ToUnicode CMap stream. The constructor creates all of these objects and registers
 * them in the collection up front. Encode turns text into hex codes and records every code it
 * emits in m_Used. Commit later fills in the W widths and, for embedded fonts, the ToUnicode map
 * and the font program, so Encode calls must come before Commit for their codes to appear. Metrics
 * and codes come from FontProgram; when no font file is found, embedding is switched off and fixed
 * fallback metrics are used.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace JalvoRia.PDF.Objects
{
	/// <summary>
	/// フォント リソース オブジェクト (Type0 / CID フォント)。
	/// 埋め込まないときは Adobe-Japan1 の UniJIS-UCS2-H (文字列は UCS-2)、
	/// 埋め込むときは Identity-H (文字列はグリフ番号または CID) で、フォント プログラムと ToUnicode を付ける。
	/// </summary>
	public class FontObject : PDFObject
	{
		/// <summary>フォント リソース名の接頭辞</summary>
		private const string FONT_NAME_STR = "F";

		/// <summary>
		/// A number n gives the resource name "F" + n, for example 3 gives F3.
		/// </summary>
		protected int            m_FontNumber;
		protected string         m_FontName;
		protected bool           m_Embed;
		/// <summary>
		/// Null when no font file was found. The constructor then forces m_Embed to false, so every
		/// branch taken with m_Embed true can dereference it.
		/// </summary>
		internal  FontProgram    m_Program;
		protected PDFObject      m_CIDFont;
		protected PDFObject      m_Descriptor;
		protected StreamObject   m_FontFile;
		protected StreamObject   m_ToUnicode;
		/// <summary>使った文字 (文字コード -> 文字)</summary>
		protected SortedList     m_Used = new SortedList();

		/// <summary>フォント リソース オブジェクト</summary>
		/// <param name="number">フォント番号 (リソース名 F&lt;番号&gt;)</param>
		/// <param name="fontName">フォント名</param>
		/// <param name="objs">このフォントが使う PDF オブジェクトを入れるコレクション</param>
		/// <param name="embed">フォント プログラムを埋め込むか</param>
		/// <param name="parentFont">このフォントが代わりに描く元のフォント (元の埋め込みフォントに無い文字用、無ければ null)</param>
		internal FontObject( int number, string fontName, PDFObjectCollection objs, bool embed, FontObject parentFont )
		{
			m_FontNumber = number;
			m_FontName   = fontName;
			m_Embed      = embed;
			m_Program    = FontProgram.Find( fontName );
			// Without a font file there is nothing to embed. From here on, m_Embed being true
			// implies m_Program is not null.
			if( m_Program == null ) m_Embed = false;

			string baseFont = PDFName( fontName );
			m_Descriptor = new PDFObject();
			m_Descriptor.Dictionary = new DictionaryObject();
			m_Descriptor.Dictionary[ "Type" ]     = "/FontDescriptor";
			m_Descriptor.Dictionary[ "FontName" ] = baseFont;
			m_Descriptor.Dictionary[ "Flags" ]    = 4;
			short[] bb = ( m_Program != null ) ? m_Program.BBox : new short[]{ 0, -141, 1000, 859 };
			int upm = ( m_Program != null ) ? m_Program.UnitsPerEm : 1000;
			// Scales font units to 1000 per em with integer division that truncates toward zero.
			// For example, a yMin of -288 in a 2048-unit font becomes -288 * 1000 / 2048 = -140.
			// With no program, upm is 1000 and the fallback box passes through unchanged.
			m_Descriptor.Dictionary[ "FontBBox" ] = new ArrayObject( bb[0] * 1000 / upm, bb[1] * 1000 / upm, bb[2] * 1000 / upm, bb[3] * 1000 / upm );
			m_Descriptor.Dictionary[ "ItalicAngle" ] = 0;
			m_Descriptor.Dictionary[ "Ascent" ]   = ( m_Program != null ) ? m_Program.Ascent * 1000 / upm : 859;
			m_Descriptor.Dictionary[ "Descent" ]  = ( m_Program != null ) ? m_Program.Descent * 1000 / upm : -141;
			m_Descriptor.Dictionary[ "CapHeight" ]= 700;
			m_Descriptor.Dictionary[ "StemV" ]    = 80;
			// The descriptor is registered before the CID font that references it.
			objs.Add( m_Descriptor );

			m_CIDFont = new PDFObject();
			m_CIDFont.Dictionary = new DictionaryObject();
			m_CIDFont.Dictionary[ "Type" ]     = "/Font";
			// Only an embedded CFF font gets CIDFontType0; TrueType fonts and non-embedded fonts
			// get CIDFontType2.
			m_CIDFont.Dictionary[ "Subtype" ]  = ( m_Embed && !m_Program.IsTrueType ) ? "/CIDFontType0" : "/CIDFontType2";
			m_CIDFont.Dictionary[ "BaseFont" ] = baseFont;
			DictionaryObject sysinfo = new DictionaryObject();
			sysinfo[ "Registry" ]   = new StringObject( "Adobe" );
			// Identity ordering goes with the glyph or CID codes that Encode writes when
			// embedding. Japan1 with supplement 2 goes with the UniJIS-UCS2-H encoding used
			// otherwise.
			sysinfo[ "Ordering" ]   = new StringObject( m_Embed ? "Identity" : "Japan1" );
			sysinfo[ "Supplement" ] = m_Embed ? 0 : 2;
			m_CIDFont.Dictionary[ "CIDSystemInfo" ]  = sysinfo;
			m_CIDFont.Dictionary[ "FontDescriptor" ] = new ReferenceObject( m_Descriptor );
			// DW is the width applied to any code not listed in the W array that Commit writes.
			m_CIDFont.Dictionary[ "DW" ] = 1000;
			objs.Add( m_CIDFont );

			this.Dictionary = new DictionaryObject();
			this.Dictionary[ "Type" ]     = "/Font";
			this.Dictionary[ "Subtype" ]  = "/Type0";
			this.Dictionary[ "BaseFont" ] = baseFont;
			// The encoding must match the code form produced by Encode: glyph numbers or CIDs for
			// Identity-H, raw UCS-2 values for UniJIS-UCS2-H.
			this.Dictionary[ "Encoding" ] = m_Embed ? "/Identity-H" : "/UniJIS-UCS2-H";
			this.Dictionary[ "DescendantFonts" ] = new ArrayObject( new ReferenceObject( m_CIDFont ) );
			this.Dictionary[ "Name" ]     = "/" + this.Name;

			if( m_Embed )
			{
				m_FontFile = new StreamObject();
				if( m_Program.IsTrueType )
				{
					// An identity CIDToGIDMap makes each CID equal to a glyph index, so the glyph
					// numbers returned by GetCode select TrueType glyphs directly.
					m_CIDFont.Dictionary[ "CIDToGIDMap" ] = "/Identity";
					m_Descriptor.Dictionary[ "FontFile2" ] = new ReferenceObject( m_FontFile );
				}
				else
				{
					// A CID-keyed font gets CIDFontType0C because GetProgram returns only its bare
					// CFF table; any other CFF font is embedded as a whole OpenType file.
					m_FontFile.Dictionary[ "Subtype" ] = m_Program.IsCIDKeyed ? "/CIDFontType0C" : "/OpenType";
					m_Descriptor.Dictionary[ "FontFile3" ] = new ReferenceObject( m_FontFile );
				}
				// The stream stays empty here; Commit supplies its data.
				objs.Add( m_FontFile );
				m_ToUnicode = new StreamObject();
				this.Dictionary[ "ToUnicode" ] = new ReferenceObject( m_ToUnicode );
				objs.Add( m_ToUnicode );
			}
		}

		/// <summary>オブジェクトを表す文字列を返す。</summary>
		public override string ToString()
		{
			return base.ToString() + "(Font " + m_FontName + ")";
		}

		/// <summary>フォント番号</summary>
		public new int Number
		{
			get
			{
				return m_FontNumber;
			}
		}

		/// <summary>リソース名 (F1, F2, ...)</summary>
		public string Name
		{
			get
			{
				return FONT_NAME_STR + m_FontNumber;
			}
		}

		/// <summary>フォント名</summary>
		public string FontName
		{
			get
			{
				return m_FontName;
			}
		}

		/// <summary>フォント プログラムを埋め込むか</summary>
		public bool Embed
		{
			get
			{
				return m_Embed;
			}
		}

		/// <summary>文字幅 (1/1000 em)。PDF の W 配列に書く幅と同じ値。</summary>
		internal int GetWidth( char c )
		{
			if( m_Embed )
			{
				// When embedding, a character missing from the font (-1) is given the default
				// width 1000.
				int w = m_Program.GetWidth( c );
				return w < 0 ? 1000 : w;
			}
			// Without embedding, only printable ASCII takes its width from the font file. Control
			// characters get 0, the half-width forms U+FF61 to U+FF9F get 500, and everything else
			// gets 1000. For example, 'A' with no font file found returns 1000.
			if( c >= 0x20 && c <= 0x7E && m_Program != null && m_Program.GetWidth( c ) >= 0 )
			{
				return m_Program.GetWidth( c );
			}
			if( c < 0x20 ) return 0;
			return ( c >= 0xFF61 && c <= 0xFF9F ) ? 500 : 1000;
		}

		/// <summary>埋め込むフォント プログラムにその文字があるか (埋め込まないときは常に true)</summary>
		internal bool HasGlyph( char c )
		{
			// Glyph 0 means the character is not mapped. Control characters count as present.
			return !m_Embed || c < 0x20 || m_Program.GetGlyph( c ) != 0;
		}

		/// <summary>文字列を Tj 用の 16 進文字列 (&lt;...&gt;) にする。使った文字を覚える。</summary>
		internal string Encode( string s )
		{
			// Each character becomes four hex digits; for example, "A" without embedding gives
			// "<0041>", while with embedding, glyph 36 gives "<0024>".
			StringBuilder sb = new StringBuilder( "<" );
			foreach( char c in s )
			{
				int code = m_Embed ? m_Program.GetCode( c ) : c;
				// Only the first character seen for a code is kept, so if several characters share
				// one code, ToUnicode maps that code back to the first of them.
				if( !m_Used.ContainsKey( code ) ) m_Used.Add( code, c );
				sb.Append( code.ToString( "X4" ) );
			}
			return sb.Append( ">" ).ToString();
		}

		/// <summary>使った文字から幅 (W)、ToUnicode、フォント プログラムを書き込む。</summary>
		public override void Commit()
		{
			ArrayObject w = new ArrayObject();
			if( m_Embed )
			{
				// m_Used is sorted by code, so W lists used codes in ascending order, each as
				// "code [width]".
				foreach( DictionaryEntry e in m_Used )
				{
					w.Values.Add( (int) e.Key );
					w.Values.Add( new ArrayObject( GetWidth( (char) e.Value ) ) );
				}
				StringBuilder cmap = new StringBuilder();
				cmap.Append( "/CIDInit /ProcSet findresource begin\n12 dict begin\nbegincmap\n" );
				cmap.Append( "/CIDSystemInfo << /Registry (Adobe) /Ordering (UCS) /Supplement 0 >> def\n" );
				cmap.Append( "/CMapName /Adobe-Identity-UCS def\n/CMapType 2 def\n" );
				cmap.Append( "1 begincodespacerange\n<0000> <FFFF>\nendcodespacerange\n" );
				int n = 0;
				foreach( DictionaryEntry e in m_Used )
				{
					// Writes bfchar blocks of at most 100 entries, each headed by its own count.
					// For example, 250 used codes produce blocks of 100, 100 and 50.
					if( n % 100 == 0 ) cmap.Append( ( n > 0 ? "endbfchar\n" : "" ) + Math.Min( 100, m_Used.Count - n ) + " beginbfchar\n" );
					cmap.AppendFormat( "<{0:X4}> <{1:X4}>\n", (int) e.Key, (int) (char) e.Value );
					n++;
				}
				// Closes the last block; if no code was used, no block is written at all.
				if( n > 0 ) cmap.Append( "endbfchar\n" );
				cmap.Append( "endcmap\nCMapName currentdict /CMap defineresource pop\nend\nend\n" );
				m_ToUnicode.SetData( Encoding.ASCII.GetBytes( cmap.ToString() ) );
				// The font program is loaded only while the stream is still empty, so a repeated
				// Commit does not read the file again.
				if( m_FontFile.GetStreamLength() == 0 )
				{
					byte[] prog = m_Program.GetProgram();
					m_FontFile.SetData( prog );
					// For TrueType, Length1 is the byte length of the sfnt built by GetProgram.
					if( m_Program.IsTrueType ) m_FontFile.Dictionary[ "Length1" ] = prog.Length;
				}
			}
			else
			{
				// UniJIS-UCS2-H は U+0020-U+007E を CID 1-95 (プロポーショナル欧文) に割り当てる
				ArrayObject ascii = new ArrayObject();
				// Produces 95 widths, one for each CID from 1 to 95, in character order.
				for( char c = ' '; c <= '~'; c++ ) ascii.Values.Add( GetWidth( c ) );
				w.Values.Add( 1 );
				w.Values.Add( ascii );
				w.Values.Add( 327 );
				w.Values.Add( 389 );
				// In the W array form "first last width", CIDs 327 through 389 all get width 500.
				w.Values.Add( 500 );
			}
			m_CIDFont.Dictionary[ "W" ] = w;
		}

		/// <summary>リソースを解放する。</summary>
		public override void Dispose()
		{
			if( m_FontFile != null ) m_FontFile.Dispose();
			if( m_ToUnicode != null ) m_ToUnicode.Dispose();
			// Clearing m_Used means a later Commit would write an empty W and an empty ToUnicode
			// map.
			m_Used.Clear();
		}

		/// <summary>フォント名を PDF の名前 (/...) にする。空白や ASCII 外は #xx (日本語名は Shift_JIS) で表す。</summary>
		internal static string PDFName( string name )
		{
			byte[] bytes;
			try
			{
				// Tries Shift_JIS (code page 932). Where that code page is unavailable, UTF-8
				// bytes are used instead, so the escapes in the name can differ between runtimes.
				bytes = Encoding.GetEncoding( 932 ).GetBytes( name );
			}
			catch( System.Exception )
			{
				bytes = Encoding.UTF8.GetBytes( name );
			}
			StringBuilder sb = new StringBuilder( "/" );
			foreach( byte b in bytes )
			{
				// Keeps printable ASCII except the PDF delimiters and '#'; every other byte,
				// including space, becomes #XX. For example, "MS Gothic" gives "/MS#20Gothic".
				if( b > 0x20 && b < 0x7F && "()<>[]{}/%#".IndexOf( (char) b ) < 0 ) sb.Append( (char) b );
				else sb.Append( "#" + b.ToString( "X2" ) );
			}
			return sb.ToString();
		}
	}
}
