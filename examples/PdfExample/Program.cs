/*
 * Builds a one-page A4 PDF with JalvoRia.PDF and saves it. Everything is drawn through the single
 * Graphics object taken from the page: filled and stroked shapes, Latin and Japanese text, a
 * bitmap made in code, stripes clipped to a circle, and a rotated rectangle with text. The clip is
 * set back to the whole page before the rotation, and the transform saved before rotating is
 * restored afterwards. The first argument is the output path (example.pdf by default), and the
 * method returns 0 after saving.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using JalvoRia.PDF;
using JalvoRia.PDF.Objects;

namespace PdfExample
{
	/// <summary>JalvoRia PDF の例: 1 ページに図形、文字 (欧文と日本語)、画像、クリップと回転を描いて保存する。</summary>
	internal static class Program
	{
		private static int Main( string[] args )
		{
			string path = args.Length > 0 ? args[0] : "example.pdf";
			Document doc = new Document();
			if( args.Length > 1 ) doc.Resources.EmbedFonts = args[1].Split( ',' );	// 例: "*" ですべて埋め込む
			doc.Info.Title = "JalvoRia PDF example";
			doc.Info.Author = "PdfExample";

			PageObject page = doc.AddPage( new SizeF( 595, 842 ) );	// A4 (pt)
			JalvoRia.PDF.Drawing.Graphics g = page.GetGraphics();

			// 矩形 (塗りと線)、線、多角形
			g.FillRectangle( Brushes.LightSkyBlue, 40, 40, 200, 80 );
			g.DrawRectangle( new Pen( Color.Navy, 2 ), 40, 40, 200, 80 );
			g.DrawLine( new Pen( Color.Red, 1 ), 40, 140, 555, 140 );
			Pen dash = new Pen( Color.Green, 1.5f );
			dash.DashStyle = DashStyle.Dash;
			g.DrawLine( dash, new PointF( 40, 150 ), new PointF( 555, 150 ) );
			PointF[] star = new PointF[]{ new PointF( 400, 40 ), new PointF( 430, 120 ), new PointF( 360, 70 ), new PointF( 440, 70 ), new PointF( 370, 120 ) };
			// The five points are listed in star order, so the edges cross; Winding fills the
			// inner pentagon too, where Alternate would leave it empty.
			g.FillPolygon( Brushes.Gold, star, FillMode.Winding );
			g.DrawPolygon( Pens.DarkOrange, star );

			// 文字: 欧文と日本語、2 つの大きさ
			using( Font small = new Font( "DejaVu Sans", 12 ) )
			using( Font big = new Font( "Noto Sans CJK JP", 24, FontStyle.Bold ) )
			{
				g.DrawString( "Hello, PDF! (Latin 12pt)", small, Brushes.Black, 40, 170 );
				g.DrawString( "日本語のテキスト 24pt", big, Brushes.DarkBlue, 40, 195 );
				g.DrawString( "見積書 Invoice 12pt", new Font( "Noto Sans CJK JP", 12 ), Brushes.Black, new PointF( 40, 240 ) );
				StringFormat center = new StringFormat();
				center.Alignment = StringAlignment.Center;
				center.LineAlignment = StringAlignment.Center;
				g.DrawRectangle( Pens.Gray, 300, 170, 255, 90 );
				g.DrawString( "中央揃え Centered text wraps inside the box", small, Brushes.Maroon, new RectangleF( 300, 170, 255, 90 ), center );
			}

			// 画像 (コードで作った小さなビットマップ)
			using( Bitmap bmp = new Bitmap( 32, 32 ) )
			{
				for( int y = 0; y < 32; y++ )
					for( int x = 0; x < 32; x++ )
						bmp.SetPixel( x, y, ( ( x / 8 + y / 8 ) % 2 == 0 ) ? Color.Crimson : Color.White );
				g.DrawImage( bmp, new Rectangle( 40, 290, 96, 96 ) );

				// クリップ: 円の中だけに縞を描く
				GraphicsPath circle = new GraphicsPath();
				circle.AddEllipse( 180, 290, 120, 120 );
				g.SetClip( circle );
				// Twelve 10-wide stripes from x 180 to 300 cover the circle's 120-wide bounds, and
				// the clip keeps only what is inside the circle.
				for( int i = 0; i < 12; i++ )
					g.FillRectangle( i % 2 == 0 ? Brushes.SeaGreen : Brushes.Khaki, 180 + i * 10, 290, 10, 120 );
				g.SetClip( new RectangleF( 0, 0, 595, 842 ) );

				// 回転: 30 度回した矩形と文字
				System.Drawing.Drawing2D.Matrix saved = g.Transform.TransformMatrix;
				// Translating before rotating makes (420, 350) the pivot, so the rectangle at -60,
				// -20 with size 120x40 is centred on that point.
				g.TranslateTransform( 420, 350 );
				g.RotateTransform( 30 );
				g.FillRectangle( Brushes.Orchid, -60, -20, 120, 40 );
				using( Font f = new Font( "Noto Sans CJK JP", 14 ) )
					g.DrawString( "回転 Rotated", f, Brushes.White, -50, -10 );
				g.Transform = new JalvoRia.PDF.Drawing.Matrix( saved );

				doc.Save( path );
			}
			doc.Dispose();
			Console.WriteLine( "wrote " + path );
			return 0;
		}
	}
}
