using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests.Jalvo
{
	/// <summary>書き出した PDF のバイト列を読み戻す: xref の位置にオブジェクトがあること、ストリームの zlib (Adler-32 まで) を確かめて展開する。</summary>
	internal class PdfReader
	{
		public readonly string Text;			// Latin-1 で見た全体
		public readonly Dictionary<int, string> Objects = new Dictionary<int, string>();		// 番号 -> 辞書部分
		public readonly Dictionary<int, byte[]> Streams = new Dictionary<int, byte[]>();	// 番号 -> 展開したデータ
		public string Trailer;

		public PdfReader( byte[] bytes )
		{
			Text = Encoding.GetEncoding( 28591 ).GetString( bytes );
			Assert.StartsWith( "%PDF-1.", Text );
			Match sx = Regex.Match( Text, @"startxref\s+(\d+)\s+%%EOF\s*$" );
			Assert.True( sx.Success, "startxref" );
			int xref = int.Parse( sx.Groups[1].Value );
			Assert.Equal( "xref", Text.Substring( xref, 4 ) );
			Match head = Regex.Match( Text.Substring( xref ), @"^xref\s+0 (\d+)\s+" );
			int count = int.Parse( head.Groups[1].Value );
			int pos = xref + head.Length;
			for( int i = 0; i < count; i++, pos += 20 )
			{
				string entry = Text.Substring( pos, 20 );
				if( i == 0 ) { Assert.Equal( "0000000000 65535 f", entry.Substring( 0, 18 ) ); continue; }
				Assert.Equal( 'n', entry[17] );
				int off = int.Parse( entry.Substring( 0, 10 ) );
				string start = i + " 0 obj\n";
				Assert.Equal( start, Text.Substring( off, start.Length ) );
				int end = Text.IndexOf( "endobj", off, StringComparison.Ordinal );
				string body = Text.Substring( off + start.Length, end - off - start.Length );
				int s = body.IndexOf( "\nstream\n", StringComparison.Ordinal );
				Objects[i] = s < 0 ? body : body.Substring( 0, s );
				if( s >= 0 )
				{
					int len = int.Parse( Regex.Match( Objects[i], @"/Length (\d+)" ).Groups[1].Value );
					byte[] data = new byte[ len ];
					Array.Copy( bytes, off + start.Length + s + 8, data, 0, len );
					Assert.Equal( "\nendstream", Text.Substring( off + start.Length + s + 8 + len, 10 ) );
					Streams[i] = Objects[i].Contains( "/FlateDecode" ) ? Inflate( data ) : data;
				}
			}
			Trailer = Text.Substring( Text.IndexOf( "trailer", xref, StringComparison.Ordinal ) );
		}

		/// <summary>zlib データを展開し、ヘッダと Adler-32 を確かめる。</summary>
		public static byte[] Inflate( byte[] z )
		{
			Assert.Equal( 0x78, z[0] );
			Assert.Equal( 0, ( z[0] * 256 + z[1] ) % 31 );
			MemoryStream ms = new MemoryStream();
			using( DeflateStream ds = new DeflateStream( new MemoryStream( z, 2, z.Length - 6 ), CompressionMode.Decompress ) )
				ds.CopyTo( ms );
			byte[] data = ms.ToArray();
			uint a = 1, b = 0;
			foreach( byte x in data ) { a = ( a + x ) % 65521; b = ( b + a ) % 65521; }
			uint adler = (uint) ( z[ z.Length - 4 ] << 24 | z[ z.Length - 3 ] << 16 | z[ z.Length - 2 ] << 8 | z[ z.Length - 1 ] );
			Assert.Equal( ( b << 16 ) | a, adler );
			return data;
		}

		/// <summary>辞書に key を含むオブジェクトの番号</summary>
		public int Find( string key )
		{
			foreach( KeyValuePair<int, string> o in Objects )
				if( o.Value.Contains( key ) ) return o.Key;
			return -1;
		}

		public string StreamText( int num )
		{
			return Encoding.GetEncoding( 28591 ).GetString( Streams[ num ] );
		}

		/// <summary>"/Key n 0 R" の参照先の番号</summary>
		public static int Ref( string dict, string key )
		{
			Match m = Regex.Match( dict, "/" + key + @" (\d+) 0 R" );
			Assert.True( m.Success, key );
			return int.Parse( m.Groups[1].Value );
		}
	}
}
