/*
 * Reads sfnt font files, either single fonts or collections, found on the machine. Find caches
 * results by font name, and Load locates a file through fc-match or by scanning font folders. The
 * constructor parses the table directory, then head, hhea, maxp, hmtx and cmap, and for CFF fonts
 * the Top DICT and charset. The resulting character-to-glyph map, width array and optional
 * glyph-to-CID table answer GetGlyph, GetCode and GetWidth without touching the file again.
 * GetProgram reopens the file by Path to build the bytes to embed. All multi-byte values are
 * big-endian and are read with U16 and U32.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;

namespace JalvoRia.PDF.Objects
{
	/// <summary>
	/// このマシンにあるフォント ファイル (TrueType / OpenType / TTC) の読み取り。
	/// 文字幅 (hmtx)、文字→グリフ (cmap)、CFF の CID (charset) と、埋め込み用のフォント プログラムを返す。
	/// </summary>
	internal class FontProgram
	{
		/// <summary>
		/// Kept because GetProgram reopens the file long after the constructor has closed it.
		/// </summary>
		public string Path;
		public int UnitsPerEm = 1000;
		public short[] BBox = new short[]{ 0, -200, 1000, 900 };
		public int Ascent = 880, Descent = -120;
		/// <summary>glyf を持つ TrueType か (でなければ CFF)</summary>
		public bool IsTrueType;
		/// <summary>CFF が CID-keyed か</summary>
		public bool IsCIDKeyed;
		/// <summary>
		/// Table offsets in an sfnt directory count from the start of the file, also inside a
		/// collection, so Table reads them without adding m_Offset.
		/// </summary>
		protected Hashtable m_Tables = new Hashtable();		// tag -> int[]{offset, length}
		/// <summary>
		/// Start of the selected font's offset table inside a collection, and 0 for a single font.
		/// </summary>
		protected int m_Offset;
		protected ushort[] m_Widths;
		protected Hashtable m_CMap = new Hashtable();		// char code -> gid
		/// <summary>
		/// Null unless the font is a CID-keyed CFF whose charset is stored as a table.
		/// </summary>
		protected ushort[] m_GidToCid;

		/// <summary>読んだフォント (フォント名 -> FontProgram)</summary>
		static Hashtable s_Found = Hashtable.Synchronized( new Hashtable() );

		/// <summary>フォント名に合うファイルを fontconfig (fc-match) で探して読む。見つからなければ null。</summary>
		public static FontProgram Find( string fontName )
		{
			// Null results are cached too, so a font that was not found is not searched for again;
			// ContainsKey tells a cached null apart from an unknown name.
			if( s_Found.ContainsKey( fontName ) ) return (FontProgram) s_Found[ fontName ];
			FontProgram font = Load( fontName );
			s_Found[ fontName ] = font;
			return font;
		}

		static FontProgram Load( string fontName )
		{
			string path = null;
			int index = 0;
			try
			{
				// Quotes are removed and colons turned into spaces because a colon starts a
				// property in a fontconfig pattern; ":lang=ja" asks for Japanese coverage. The
				// output has the form "file|index", so for example "/x/a.ttc|2" gives that path
				// and index 2.
				ProcessStartInfo psi = new ProcessStartInfo( "fc-match", "-f \"%{file}|%{index}\" \"" + fontName.Replace( "\"", "" ).Replace( ":", " " ) + ":lang=ja\"" );
				psi.UseShellExecute = false;
				psi.RedirectStandardOutput = true;
				psi.StandardOutputEncoding = System.Text.Encoding.UTF8;
				using( Process p = Process.Start( psi ) )
				{
					string[] res = p.StandardOutput.ReadToEnd().Trim().Split( '|' );
					// Reading all of the output before waiting keeps the child process from
					// blocking on a full pipe.
					p.WaitForExit();
					path = res[0];
					// The index stays 0 when it is missing or not a number.
					if( res.Length > 1 ) int.TryParse( res[1], out index );
				}
			}
			catch( System.Exception )
			{
				// Any failure, such as fc-match not being installed, falls through to the folder
				// scan.
				path = null;
			}
			if( path == null || !File.Exists( path ) )
			{
				// fontconfig が無いときは既知のフォルダから日本語フォントを探す
				foreach( string dir in new string[]{ "/usr/share/fonts", Environment.GetFolderPath( Environment.SpecialFolder.Fonts ) } )
				{
					if( dir == null || dir.Length == 0 || !Directory.Exists( dir ) ) continue;
					// Takes the first file, in the order returned by GetFiles, whose lower-cased
					// name starts with one of the listed prefixes. The requested name plays no
					// part here.
					foreach( string f in Directory.GetFiles( dir, "*", SearchOption.AllDirectories ) )
					{
						string n = System.IO.Path.GetFileName( f ).ToLower();
						if( n.StartsWith( "notosanscjk-regular" ) || n.StartsWith( "msgothic" ) || n.StartsWith( "ipag" ) )
						{
							path = f;
							break;
						}
					}
					if( path != null && File.Exists( path ) ) break;
				}
			}
			if( path == null || !File.Exists( path ) ) return null;
			try
			{
				return new FontProgram( path, index );
			}
			catch( System.Exception )
			{
				// A file that fails to parse is reported as null, the same as a font that was not
				// found.
				return null;
			}
		}

		public FontProgram( string path, int index )
		{
			Path = path;
			using( FileStream fs = new FileStream( path, FileMode.Open, FileAccess.Read ) )
			{
				byte[] b = Read( fs, 0, 12 );
				// In a collection header, the offset of font number "index" is stored at byte 12 +
				// 4 * index, and the font's own offset table is read from there.
				if( b[0] == 't' && b[1] == 't' && b[2] == 'c' && b[3] == 'f' )
				{
					m_Offset = (int) U32( Read( fs, 12 + 4 * index, 4 ), 0 );
					b = Read( fs, m_Offset, 12 );
				}
				int num = U16( b, 4 );
				byte[] dir = Read( fs, m_Offset + 12, num * 16 );
				for( int i = 0; i < num; i++ )
				{
					string tag = System.Text.Encoding.ASCII.GetString( dir, i * 16, 4 );
					// Each 16-byte record holds tag, checksum, offset and length, so the offset is
					// at +8 and the length at +12.
					m_Tables[ tag ] = new int[]{ (int) U32( dir, i * 16 + 8 ), (int) U32( dir, i * 16 + 12 ) };
				}
				IsTrueType = m_Tables.ContainsKey( "glyf" );

				byte[] head = Table( fs, "head" );
				UnitsPerEm = U16( head, 18 );
				// The bounding box values are signed, hence the casts to short; unitsPerEm is at
				// offset 18 of head.
				BBox = new short[]{ (short) U16( head, 36 ), (short) U16( head, 38 ), (short) U16( head, 40 ), (short) U16( head, 42 ) };
				byte[] hhea = Table( fs, "hhea" );
				Ascent = (short) U16( hhea, 4 );
				Descent = (short) U16( hhea, 6 );
				int nMetrics = U16( hhea, 34 );
				int nGlyphs = U16( Table( fs, "maxp" ), 4 );
				byte[] hmtx = Table( fs, "hmtx" );
				m_Widths = new ushort[ nGlyphs ];
				for( int i = 0; i < nGlyphs; i++ )
				{
					// Glyphs past numberOfHMetrics reuse the last advance. For example, with
					// nMetrics 3, glyph 5 reads entry 2 at byte 8.
					m_Widths[i] = (ushort) U16( hmtx, 4 * Math.Min( i, nMetrics - 1 ) );
				}
				ReadCMap( Table( fs, "cmap" ) );
				if( !IsTrueType && m_Tables.ContainsKey( "CFF " ) )
				{
					ReadCharset( Table( fs, "CFF " ), nGlyphs );
				}
			}
		}

		/// <summary>文字のグリフ番号 (無ければ 0)</summary>
		public int GetGlyph( char c )
		{
			object g = m_CMap[ (int) c ];
			// 0 stands for a missing character.
			return g == null ? 0 : (int) g;
		}

		/// <summary>Identity-H で使う文字コード (TrueType はグリフ番号、CID-keyed CFF は CID)</summary>
		public int GetCode( char c )
		{
			int gid = GetGlyph( c );
			// A glyph number outside the CID table is returned unchanged.
			return ( m_GidToCid != null && gid < m_GidToCid.Length ) ? m_GidToCid[ gid ] : gid;
		}

		/// <summary>文字幅 (1/1000 em)。文字が無ければ -1。</summary>
		public int GetWidth( char c )
		{
			object g = m_CMap[ (int) c ];
			if( g == null ) return -1;
			// For example, an advance of 1024 in a 2048-unit font gives 500. A glyph number past
			// the width array is clamped to its last entry.
			return m_Widths[ Math.Min( (int) g, m_Widths.Length - 1 ) ] * 1000 / UnitsPerEm;
		}

		/// <summary>埋め込むフォント プログラム。TrueType は単独の sfnt (TTC からは切り出す)、CID-keyed CFF は CFF 表、それ以外は OpenType。</summary>
		public byte[] GetProgram()
		{
			using( FileStream fs = new FileStream( Path, FileMode.Open, FileAccess.Read ) )
			{
				if( IsCIDKeyed ) return Table( fs, "CFF " );
				string[] tags = (string[]) new ArrayList( m_Tables.Keys ).ToArray( typeof( string ) );
				// The sfnt table directory must be in ascending tag order.
				Array.Sort( tags, string.CompareOrdinal );
				MemoryStream ms = new MemoryStream();
				byte[] hdr = new byte[ 12 + 16 * tags.Length ];
				PutU32( hdr, 0, IsTrueType ? 0x00010000u : 0x4F54544Fu );
				int es = 0;
				while( ( 2 << es ) <= tags.Length ) es++;
				PutU16( hdr, 4, tags.Length );
				PutU16( hdr, 6, 16 << es );
				PutU16( hdr, 8, es );
				PutU16( hdr, 10, tags.Length * 16 - ( 16 << es ) );
				// Writes the header as a placeholder; it is written again at the end, once every
				// offset and checksum is known.
				ms.Write( hdr, 0, hdr.Length );
				for( int i = 0; i < tags.Length; i++ )
				{
					byte[] t = Table( fs, tags[i] );
					uint sum = 0;
					for( int j = 0; j < t.Length; j += 4 )
					{
						uint v = 0;
						// The checksum sums big-endian 32-bit words, pads the last word with zeros
						// and wraps on overflow.
						for( int k = 0; k < 4; k++ ) v = ( v << 8 ) | (uint) ( j + k < t.Length ? t[ j + k ] : 0 );
						sum += v;
					}
					System.Text.Encoding.ASCII.GetBytes( tags[i], 0, 4, hdr, 12 + i * 16 );
					PutU32( hdr, 12 + i * 16 + 4, sum );
					// Offsets count from the start of the new stream, not from the source file.
					PutU32( hdr, 12 + i * 16 + 8, (uint) ms.Position );
					PutU32( hdr, 12 + i * 16 + 12, (uint) t.Length );
					ms.Write( t, 0, t.Length );
					while( ms.Position % 4 != 0 ) ms.WriteByte( 0 );
				}
				ms.Position = 0;
				ms.Write( hdr, 0, hdr.Length );
				return ms.ToArray();
			}
		}

		//---------- INTERNALS ---------------------------------------------------
		protected byte[] Table( FileStream fs, string tag )
		{
			int[] t = (int[]) m_Tables[ tag ];
			// A missing table throws; inside the constructor, Load catches this and returns null.
			if( t == null ) throw new InvalidDataException( "table " + tag );
			return Read( fs, t[0], t[1] );
		}

		protected static byte[] Read( FileStream fs, long pos, int len )
		{
			byte[] b = new byte[ len ];
			fs.Position = pos;
			int n = 0;
			while( n < len )
			{
				int r = fs.Read( b, n, len - n );
				// A truncated file ends the read with EndOfStreamException instead of returning a
				// partly filled buffer.
				if( r <= 0 ) throw new EndOfStreamException();
				n += r;
			}
			return b;
		}

		protected void ReadCMap( byte[] cmap )
		{
			int best = -1, bestScore = 0;
			int num = U16( cmap, 2 );
			for( int i = 0; i < num; i++ )
			{
				int pid = U16( cmap, 4 + i * 8 ), eid = U16( cmap, 6 + i * 8 );
				int off = (int) U32( cmap, 8 + i * 8 );
				int fmt = U16( cmap, off );
				// Format 12 scores 3 on any platform, format 4 on platform 3 or 0 scores 2, and
				// platform 3 encoding 0 format 4 is lowered to 1. Other subtables score 0 and are
				// never chosen, and on a tie the first subtable found is kept.
				int score = ( fmt == 12 ) ? 3 : ( fmt == 4 && ( pid == 3 || pid == 0 ) ) ? 2 : 0;
				if( pid == 3 && eid == 0 && fmt == 4 ) score = 1;
				if( score > bestScore )
				{
					best = off;
					bestScore = score;
				}
			}
			// Without a usable subtable the map stays empty, so every character reads as missing.
			if( best < 0 ) return;
			if( U16( cmap, best ) == 4 )
			{
				int segX2 = U16( cmap, best + 6 );
				// In format 4, endCode starts at +14, and a two-byte pad separates it from
				// startCode, which is followed by idDelta and idRangeOffset.
				int ends = best + 14, starts = ends + segX2 + 2, deltas = starts + segX2, ranges = deltas + segX2;
				for( int s = 0; s < segX2 / 2; s++ )
				{
					int end = U16( cmap, ends + s * 2 ), start = U16( cmap, starts + s * 2 );
					int delta = U16( cmap, deltas + s * 2 ), ro = U16( cmap, ranges + s * 2 );
					// Stops below 0xFFFF, skipping the terminating segment's character.
					for( int c = start; c <= end && c < 0xFFFF; c++ )
					{
						int g;
						// The delta is added modulo 65536. For example, c = 0x41 with delta 0xFFE3
						// gives 0x10024 & 0xFFFF = 0x24, which is glyph 36.
						if( ro == 0 ) g = ( c + delta ) & 0xFFFF;
						else
						{
							// idRangeOffset is measured from its own slot in the array, which is
							// why the slot address ranges + s*2 is included.
							g = U16( cmap, ranges + s * 2 + ro + ( c - start ) * 2 );
							if( g != 0 ) g = ( g + delta ) & 0xFFFF;
						}
						// Glyph 0 is not stored, so that character stays missing.
						if( g != 0 ) m_CMap[ c ] = g;
					}
				}
			}
			else
			{
				uint n = U32( cmap, best + 12 );
				for( uint i = 0; i < n; i++ )
				{
					int p = best + 16 + (int) i * 12;
					uint start = U32( cmap, p ), end = U32( cmap, p + 4 ), g = U32( cmap, p + 8 );
					// Format 12 groups are 12 bytes each: start code, end code and start glyph.
					// Only codes up to 0xFFFF are kept, because lookups use a char.
					for( uint c = start; c <= end && c <= 0xFFFF; c++ ) m_CMap[ (int) c ] = (int) ( g + c - start );
				}
			}
		}

		/// <summary>CFF の Top DICT から ROS と charset を読み、グリフ→CID 表を作る。</summary>
		protected void ReadCharset( byte[] cff, int nGlyphs )
		{
			// Byte 2 of the CFF header gives its size, so the Name INDEX starts there.
			int pos = cff[2];
			pos = SkipIndex( cff, pos );					// Name INDEX
			int count = U16( cff, pos );					// Top DICT INDEX (最初の DICT)
			int offSize = cff[ pos + 2 ];
			// The data start is moved back by 1 because INDEX offsets are 1-based.
			int data = pos + 3 + ( count + 1 ) * offSize - 1;
			int start = data + Off( cff, pos + 3, offSize ), end = data + Off( cff, pos + 3 + offSize, offSize );
			int charset = 0;
			ArrayList ops = new ArrayList();
			for( int p = start; p < end; )
			{
				int b0 = cff[p];
				if( b0 == 28 ) { ops.Add( (int) (short) U16( cff, p + 1 ) ); p += 3; }
				else if( b0 == 29 ) { ops.Add( (int) U32( cff, p + 1 ) ); p += 5; }
				else if( b0 == 30 ) { p++; while( ( cff[p] & 0x0F ) != 0x0F && ( cff[p] & 0xF0 ) != 0xF0 ) p++; p++; ops.Add( 0 ); }
				else if( b0 >= 32 && b0 <= 246 ) { ops.Add( b0 - 139 ); p++; }
				else if( b0 >= 247 && b0 <= 250 ) { ops.Add( ( b0 - 247 ) * 256 + cff[ p + 1 ] + 108 ); p += 2; }
				else if( b0 >= 251 && b0 <= 254 ) { ops.Add( -( b0 - 251 ) * 256 - cff[ p + 1 ] - 108 ); p += 2; }
				else
				{
					int op = b0;
					// Two-byte operators 12 x are folded into 1200 + x, so 1230 is the ROS
					// operator that marks a CID-keyed font.
					if( b0 == 12 ) { op = 1200 + cff[ p + 1 ]; p++; }
					p++;
					// Operator 15 takes its last operand as the charset offset.
					if( op == 15 && ops.Count > 0 ) charset = (int) ops[ ops.Count - 1 ];
					if( op == 1230 ) IsCIDKeyed = true;
					ops.Clear();
				}
			}
			// Charset values below 3 name predefined charsets rather than an offset, so no table
			// is built.
			if( !IsCIDKeyed || charset < 3 ) return;
			m_GidToCid = new ushort[ nGlyphs ];
			// GID 0 is not in the charset, so filling starts at 1 and m_GidToCid[0] stays 0.
			int fmt = cff[ charset ], q = charset + 1, gid = 1;
			while( gid < nGlyphs )
			{
				if( fmt == 0 )
				{
					m_GidToCid[ gid++ ] = (ushort) U16( cff, q );
					q += 2;
				}
				else
				{
					int first = U16( cff, q );
					// Format 1 stores nLeft in one byte and format 2 in two bytes. A range covers
					// first through first + left; for example, first 100 with left 2 gives CIDs
					// 100, 101 and 102.
					int left = ( fmt == 1 ) ? cff[ q + 2 ] : U16( cff, q + 2 );
					q += ( fmt == 1 ) ? 3 : 4;
					for( int i = 0; i <= left && gid < nGlyphs; i++ ) m_GidToCid[ gid++ ] = (ushort) ( first + i );
				}
			}
		}

		protected static int SkipIndex( byte[] b, int pos )
		{
			int count = U16( b, pos );
			// An empty INDEX consists of its two-byte count only.
			if( count == 0 ) return pos + 2;
			int offSize = b[ pos + 2 ];
			// The INDEX ends where its data ends: at the end of the offset array plus the last
			// offset, minus 1.
			return pos + 3 + ( count + 1 ) * offSize + Off( b, pos + 3 + count * offSize, offSize ) - 1;
		}

		protected static int Off( byte[] b, int pos, int size )
		{
			int v = 0;
			// Reads a big-endian offset that is "size" bytes long.
			for( int i = 0; i < size; i++ ) v = ( v << 8 ) | b[ pos + i ];
			return v;
		}

		internal static int U16( byte[] b, int p )
		{
			return ( b[p] << 8 ) | b[ p + 1 ];
		}

		internal static uint U32( byte[] b, int p )
		{
			return (uint) ( ( b[p] << 24 ) | ( b[ p + 1 ] << 16 ) | ( b[ p + 2 ] << 8 ) | b[ p + 3 ] );
		}

		static void PutU16( byte[] b, int p, int v )
		{
			b[p] = (byte) ( v >> 8 );
			b[ p + 1 ] = (byte) v;
		}

		static void PutU32( byte[] b, int p, uint v )
		{
			b[p] = (byte) ( v >> 24 );
			b[ p + 1 ] = (byte) ( v >> 16 );
			b[ p + 2 ] = (byte) ( v >> 8 );
			b[ p + 3 ] = (byte) v;
		}
	}
}
