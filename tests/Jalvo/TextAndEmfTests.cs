using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text.RegularExpressions;
using JalvoRia.PDF;
using Reader = JalvoRia.PDF.Drawing.EMF.Reader;
using EmfDocument = JalvoRia.PDF.Drawing.EMF.Document;
using JalvoRia.PDF.Drawing.EMF.Records;
using JalvoRia.PDF.Objects;
using Xunit;

namespace Tests.Jalvo
{
	public class TextAndEmfTests
	{
		static PdfReader DrawText( string fontName, string text, string[] embed )
		{
			Document doc = new Document();
			doc.Resources.EmbedFonts = embed;
			using( Font font = new Font( fontName, 20 ) )
				doc.AddPage( new SizeF( 300, 100 ) ).GetGraphics().DrawString( text, font, Brushes.Black, 10, 10 );
			MemoryStream ms = new MemoryStream();
			doc.Save( ms );
			doc.Dispose();
			return new PdfReader( ms.ToArray() );
		}

		[Fact]
		public void JapaneseText_NotEmbedded_IsUcs2WithUniJis()
		{
			PdfReader pdf = DrawText( "Noto Sans CJK JP", "日本語 Ab", null );
			string font = pdf.Objects[ pdf.Find( "/Subtype /Type0" ) ];
			Assert.Contains( "/Encoding /UniJIS-UCS2-H", font );
			string cid = pdf.Objects[ pdf.Find( "/CIDSystemInfo" ) ];
			Assert.Contains( "/Ordering (Japan1)", cid );
			Assert.DoesNotContain( "/FontFile", pdf.Objects[ PdfReader.Ref( cid, "FontDescriptor" ) ] );
			// 欧文 (CID 1-95) の幅は W に、本文は UCS-2 の 16 進
			Assert.Matches( @"/W \[1 \[\d+", cid );
			string c = pdf.StreamText( PdfReader.Ref( pdf.Objects[ pdf.Find( "/Type /Page " ) ], "Contents" ) );
			Assert.Contains( "<65E5672C8A9E002000410062> Tj", c );
			Assert.Matches( @"BT /F1 20 Tf\n1 0 0 -1 10 [\d.]+ Tm", c );
		}

		[Theory]
		[InlineData( "Noto Sans CJK JP", "/FontFile3", "/CIDFontType0C" )]
		[InlineData( "DejaVu Sans", "/FontFile2", "/CIDToGIDMap /Identity" )]
		public void EmbeddedFont_HasProgramAndToUnicode( string fontName, string fileKey, string marker )
		{
			PdfReader pdf = DrawText( fontName, "日本 Ab", new string[]{ "*" } );
			Assert.Contains( marker, pdf.Text );
			string type0 = pdf.Objects[ pdf.Find( "/Subtype /Type0" ) ];
			Assert.Contains( "/Encoding /Identity-H", type0 );
			// ToUnicode が文字コードを元の文字に戻す (DejaVu に無い漢字は代わりの日本語フォントで描く)
			string all = "";
			foreach( int n in pdf.Streams.Keys )
			{
				string s = pdf.StreamText( n );
				if( s.Contains( "begincmap" ) ) all += s;
			}
			foreach( string u in new string[]{ "65E5", "672C", "0041", "0062" } )
				Assert.Matches( @"<[0-9A-F]{4}> <" + u + ">", all );
			int desc = pdf.Find( fileKey );
			int file = PdfReader.Ref( pdf.Objects[ desc ], fileKey.Substring( 1 ) );
			Assert.True( pdf.Streams[ file ].Length > 10000 );
		}

		[Fact]
		public void ResourceManager_EmbedsOnlyNamedFonts()
		{
			Document doc = new Document();
			doc.Resources.EmbedFonts = new string[]{ "DejaVu Sans" };
			Assert.Equal( new string[]{ "DejaVu Sans" }, doc.Resources.EmbedFonts );
			PdfReader pdf;
			using( Font a = new Font( "DejaVu Sans", 10 ) )
			using( Font b = new Font( "Noto Sans CJK JP", 10 ) )
			{
				JalvoRia.PDF.Drawing.Graphics g = doc.AddPage( new SizeF( 100, 100 ) ).GetGraphics();
				g.DrawString( "A", a, Brushes.Black, 0, 0 );
				g.DrawString( "B", b, Brushes.Black, 0, 20 );
				MemoryStream ms = new MemoryStream();
				doc.Save( ms );
				pdf = new PdfReader( ms.ToArray() );
			}
			Assert.Single( Regex.Matches( pdf.Text, "/Encoding /Identity-H" ) );
			Assert.Single( Regex.Matches( pdf.Text, "/Encoding /UniJIS-UCS2-H" ) );
		}

		/// <summary>EMF レコード (種類、全体の大きさ、本体)</summary>
		static void Rec( BinaryWriter w, int type, params int[] body )
		{
			w.Write( type );
			w.Write( 8 + body.Length * 4 );
			foreach( int v in body ) w.Write( v );
		}

		[Fact]
		public void Reader_ParsesEmfRecords()
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter( ms );
			Rec( w, 1, 0, 0, 100, 50, 0, 0, 2000, 1000, 0x464D4520, 0x10000, 0, 5, 1, 0, 0, 0, 640, 480, 169, 127 );
			// EMR_POLYGON16: 範囲, 点数 3, 点 (16 ビット x, y の組)
			Rec( w, 86, 1, 2, 30, 40, 3, ( 2 << 16 ) | 1, ( 4 << 16 ) | 3, unchecked( (int) 0xFFFF0005 ) );
			Rec( w, 20, 7 );			// EMR_SETROP2 R2_XORPEN
			Rec( w, 36, 0x3F800000, 0, 0, 0x3F800000, 0x41200000, 0, 4 );	// EMR_MODIFYWORLDTRANSFORM
			// EMR_EXTSELECTCLIPRGN: 領域 (ヘッダ + 矩形 2 つ)
			Rec( w, 75, 64, 5, 32, 1, 2, 32, 0, 0, 30, 30, 0, 0, 10, 10, 20, 20, 30, 30 );
			// EMR_EXTTEXTOUTW: "AB" (4 バイト境界まで) の後に文字幅 11, 22
			Rec( w, 84, 0, 0, 20, 10, 1, 0, 0, 5, 5, 2, 76, 0, 0, 0, 20, 10, 80, 0x00420041, 11, 22 );
			// EMR_EXTCREATEFONTINDIRECTW: 高さ 0 (既定の大きさ)、DEFAULT_CHARSET
			int[] font = new int[24];
			font[5] = 400;
			font[6] = 1 << 24;
			Buffer.BlockCopy( System.Text.Encoding.Unicode.GetBytes( "DejaVu Sans" ), 0, font, 32, 22 );
			Rec( w, 82, font );
			// EMR_STRETCHDIBITS: 1x1 1 ビットの見出し、色表 2 色の後にビット (offBitsSrc 128)
			Rec( w, 81, 0, 0, 1, 1, 0, 0, 0, 0, 1, 1, 80, 48, 128, 4, 0, 0xCC0020, 1, 1,
				40, 1, 1, 1 | ( 1 << 16 ), 0, 4, 0, 0, 2, 0, 0, 0xFFFFFF, 0x12345678 );
			Rec( w, 14, 0, 16, 20 );	// EMR_EOF
			ms.Position = 0;
			EmfDocument doc = Reader.Read( ms, null );
			Assert.Equal( 9, doc.Count );
			EMR_HEADER h = Assert.IsType<EMR_HEADER>( doc[0] );
			Assert.Equal( 100, h.rclBounds.right );
			Assert.Equal( 0x464D4520u, h.dSignature );
			Assert.Equal( 480, h.szlDevice.cy );
			EMR_POLYGON16 p = Assert.IsType<EMR_POLYGON16>( doc[1] );
			Assert.Equal( 3u, p.cpts );
			Assert.Equal( new short[]{ 1, 2, 3, 4, 5, -1 }, new short[]{ p.apts[0].x, p.apts[0].y, p.apts[1].x, p.apts[1].y, p.apts[2].x, p.apts[2].y } );
			Assert.Equal( ROP2.R2_XORPEN, Assert.IsType<EMR_SETROP2>( doc[2] ).iMode );
			Assert.Equal( 10f, Assert.IsType<EMR_MODIFYWORLDTRANSFORM>( doc[3] ).xform.eDx );
			RGNDATA rgn = Assert.IsType<EMR_EXTSELECTCLIPRGN>( doc[4] ).rgnData;
			Assert.Equal( new[]{ 10, 30 }, new[]{ rgn[0].right, rgn[1].right } );
			EMRTEXT text = Assert.IsType<EMR_EXTTEXTOUTW>( doc[5] ).emrtext;
			Assert.Equal( "AB", text.strText );
			Assert.Equal( new[]{ 11, 22 }, text.Dxs );
			Assert.IsType<EMR_EXTCREATEFONTINDIRECTW>( doc[6] );
			Assert.Equal( new byte[]{ 0x78, 0x56, 0x34, 0x12 }, Assert.IsType<EMR_STRETCHDIBITS>( doc[7] ).BitsSrc );
			Assert.IsType<EMR_EOF>( doc[8] );
			using( Document pdf = new Document() )
				doc.Play( pdf.AddPage( new SizeF( 100, 100 ) ).GetGraphics() );
			doc.Dispose();

			ms.Position = 0;
			EmfDocument only = Reader.Read( ms, new Type[]{ typeof( EMR_POLYGON16 ) } );
			Assert.Equal( 1, only.Count );
			Assert.IsType<EMR_POLYGON16>( only[0] );
		}

		[Fact]
		public void GetClipPath_Rectangle_GivesItsCorners()
		{
			ArrayList[] polys = JalvoRia.PDF.Drawing.EMF.Region.GetClipPath( new System.Drawing.Region( new Rectangle( 10, 20, 30, 40 ) ), 2, new SizeF( 100, 100 ) );
			Assert.Single( polys );
			Assert.Equal( new Point[]{ new Point( 20, 39 ), new Point( 20, 120 ), new Point( 80, 120 ), new Point( 80, 39 ) }, polys[0].ToArray( typeof( Point ) ) );
		}

		[Fact]
		public void GetClipPath_NonRectangular_GivesOutlineAndHoles()
		{
			using( GraphicsPath path = new GraphicsPath() )
			{
				path.AddEllipse( 0, 0, 40, 40 );
				path.AddRectangle( new Rectangle( 60, 0, 30, 30 ) );
				System.Drawing.Region rgn = new System.Drawing.Region( path );
				rgn.Exclude( new Rectangle( 70, 10, 10, 10 ) );	// 穴
				ArrayList[] polys = JalvoRia.PDF.Drawing.EMF.Region.GetClipPath( rgn, 4, new SizeF( 100, 100 ) );
				Assert.Equal( 3, polys.Length );
				foreach( ArrayList poly in polys )
				{
					Point[] pts = (Point[]) poly.ToArray( typeof( Point ) );
					if( pts[0].X < 200 )
					{
						// 円: 多くの頂点、どれも中心から半径 (4 倍で 80) ほど
						Assert.True( pts.Length > 20 );
						foreach( Point q in pts )
							Assert.InRange( Math.Sqrt( ( q.X - 80 ) * ( q.X - 80 ) + ( q.Y - 80 ) * ( q.Y - 80 ) ), 74, 86 );
					}
					else
					{
						Assert.Equal( 4, pts.Length );
						Assert.True( pts[0].X == 240 || pts[0].X == 360 || pts[0].X == 280 || pts[0].X == 320 );
					}
				}
			}
		}
	}
}
