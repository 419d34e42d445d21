/*
 * Writes a page's PDF content stream by turning GDI+-style drawing calls into PDF operators, one
 * per line through Op. The constructor flips the y axis once. After that, each drawing call opens
 * a q with Begin (or with BeginFill or BeginStroke, which also set the color), applies the world
 * matrix as cm only there, writes its path or text and closes with End's Q, so no transform
 * carries over to the next call. The clip is tracked separately as a device-space Region plus one
 * open q, which OpenClip replaces whenever the clip is rebuilt. Dispose closes that q, and Commit
 * records the stream Length.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text;
using JalvoRia.PDF.Objects;

namespace JalvoRia.PDF.Drawing
{
	/// <summary>
	/// ページに描く PDF グラフィックス (ページの内容ストリーム)。PageObject.GetGraphics で作る。
	/// 座標は GDI+ と同じく左上が原点で下向きが正、単位はポイント (1/72 インチ、PageUnit = Point 相当)。
	/// 用紙サイズ (PageObject.PaperSize) もポイントなので、ページ左上 (0,0) から右下 (幅,高さ) までが用紙になる。
	/// フォントの大きさは Font.SizeInPoints、画像の既定の大きさは解像度 (dpi) から求めたポイント。
	/// ワールド変換 (Transform / *Transform) とクリップ (SetClip) は GDI+ と同じ意味を持つ。
	/// </summary>
	public class Graphics : ContentObject
	{
		/// <summary>ワールド変換</summary>
		protected Matrix                  m_Transform = new Matrix();
		/// <summary>デバイス座標のクリップ領域 (null は無制限)</summary>
		protected System.Drawing.Region   m_Clip = null;
		/// <summary>クリップ用の q を開いているか</summary>
		protected bool                    m_ClipOpen = false;
		/// <summary>用紙サイズ (pt)</summary>
		protected SizeF                   m_PaperSize;

		/// <summary>PDF グラフィックス</summary>
		/// <param name="page">描くページ</param>
		/// <param name="g">元の GDI+ Graphics (無ければ null)</param>
		public Graphics( PageObject page, System.Drawing.Graphics g ) : base( page )
		{
			// The cm maps a point (x, y) to (x, H - y), where H is the paper height. On an 842 pt
			// page, y = 0 lands at 842, the top edge, and y = 842 lands at the bottom edge.
			m_PaperSize = page.PaperSize;
			// PDF の座標 (左下原点、上向き) を GDI+ の座標 (左上原点、下向き) にする
			Op( "1 0 0 -1 0 " + F( m_PaperSize.Height ) + " cm" );
		}

		//---------- 変換 ----------------------------------------------------------
		/// <summary>ワールド変換を取得/指定する。</summary>
		public Matrix Transform
		{
			get
			{
				// The getter and setter both copy, so changing a Matrix passed in or handed out
				// does not alter later drawing. Setting null restores identity.
				return m_Transform.Clone();
			}
			set
			{
				m_Transform = ( value == null ) ? new Matrix() : value.Clone();
			}
		}

		public void MultiplyTransform( System.Drawing.Drawing2D.Matrix matrix )
		{
			MultiplyTransform( matrix, MatrixOrder.Prepend );
		}

		public void MultiplyTransform( System.Drawing.Drawing2D.Matrix matrix, MatrixOrder order )
		{
			m_Transform.Multiply( matrix.Elements, order );
		}

		public void RotateTransform( float angle )
		{
			RotateTransform( angle, MatrixOrder.Prepend );
		}

		public void RotateTransform( float angle, MatrixOrder order )
		{
			double r = angle * Math.PI / 180.0;
			float c = (float) Math.Cos( r ), s = (float) Math.Sin( r );
			// With elements in m11 m12 m21 m22 dx dy order, 90 degrees gives 0 1 -1 0, which maps
			// (1, 0) to (0, 1). Because y grows downward, positive angles turn clockwise on the
			// page, as in GDI+.
			m_Transform.Multiply( new float[]{ c, s, -s, c, 0, 0 }, order );
		}

		public void ScaleTransform( float sx, float sy )
		{
			ScaleTransform( sx, sy, MatrixOrder.Prepend );
		}

		public void ScaleTransform( float sx, float sy, MatrixOrder order )
		{
			m_Transform.Multiply( new float[]{ sx, 0, 0, sy, 0, 0 }, order );
		}

		public void TranslateTransform( float dx, float dy )
		{
			TranslateTransform( dx, dy, MatrixOrder.Prepend );
		}

		public void TranslateTransform( float dx, float dy, MatrixOrder order )
		{
			m_Transform.Multiply( new float[]{ 1, 0, 0, 1, dx, dy }, order );
		}

		//---------- 塗りつぶし ----------------------------------------------------
		public void FillRectangle( Brush brush, Rectangle rect )
		{
			FillRectangle( brush, rect.X, rect.Y, rect.Width, rect.Height );
		}

		public void FillRectangle( Brush brush, RectangleF rect )
		{
			FillRectangle( brush, rect.X, rect.Y, rect.Width, rect.Height );
		}

		public void FillRectangle( Brush brush, int x, int y, int width, int height )
		{
			FillRectangle( brush, (float) x, (float) y, (float) width, (float) height );
		}

		public void FillRectangle( Brush brush, float x, float y, float width, float height )
		{
			if( !BeginFill( brush ) ) return;
			Op( F( x ) + " " + F( y ) + " " + F( width ) + " " + F( height ) + " re f" );
			End();
		}

		public void FillPolygon( Brush brush, Point[] pt )
		{
			FillPolygon( brush, ToF( pt ), FillMode.Alternate );
		}

		public void FillPolygon( Brush brush, PointF[] pt )
		{
			FillPolygon( brush, pt, FillMode.Alternate );
		}

		public void FillPolygon( Brush brush, Point[] pt, FillMode fillMode )
		{
			FillPolygon( brush, ToF( pt ), fillMode );
		}

		public void FillPolygon( Brush brush, PointF[] pt, FillMode fillMode )
		{
			// Null or one-point input draws nothing. Alternate uses the even-odd operator f* and
			// Winding the nonzero operator f.
			if( pt == null || pt.Length < 2 || !BeginFill( brush ) ) return;
			Poly( pt, true );
			Op( fillMode == FillMode.Alternate ? "f*" : "f" );
			End();
		}

		//---------- 線 ------------------------------------------------------------
		public void DrawLine( Pen pen, Point pt1, Point pt2 )
		{
			DrawLine( pen, (float) pt1.X, (float) pt1.Y, (float) pt2.X, (float) pt2.Y );
		}

		public void DrawLine( Pen pen, PointF pt1, PointF pt2 )
		{
			DrawLine( pen, pt1.X, pt1.Y, pt2.X, pt2.Y );
		}

		public void DrawLine( Pen pen, int x1, int y1, int x2, int y2 )
		{
			DrawLine( pen, (float) x1, (float) y1, (float) x2, (float) y2 );
		}

		public void DrawLine( Pen pen, float x1, float y1, float x2, float y2 )
		{
			if( !BeginStroke( pen ) ) return;
			Op( F( x1 ) + " " + F( y1 ) + " m " + F( x2 ) + " " + F( y2 ) + " l S" );
			End();
		}

		public void DrawRectangle( Pen pen, Rectangle rect )
		{
			DrawRectangle( pen, (float) rect.X, (float) rect.Y, (float) rect.Width, (float) rect.Height );
		}

		public void DrawRectangle( Pen pen, int x, int y, int width, int height )
		{
			DrawRectangle( pen, (float) x, (float) y, (float) width, (float) height );
		}

		public void DrawRectangle( Pen pen, float x, float y, float width, float height )
		{
			if( !BeginStroke( pen ) ) return;
			Op( F( x ) + " " + F( y ) + " " + F( width ) + " " + F( height ) + " re S" );
			End();
		}

		public void DrawPolygon( Pen pen, Point[] pt )
		{
			DrawPolygon( pen, ToF( pt ) );
		}

		public void DrawPolygon( Pen pen, PointF[] pt )
		{
			if( pt == null || pt.Length < 2 || !BeginStroke( pen ) ) return;
			Poly( pt, true );
			Op( "S" );
			End();
		}

		//---------- 文字 ----------------------------------------------------------
		public void DrawString( string s, Font font, Brush brush, PointF pt )
		{
			Text( s, font, brush, new RectangleF( pt, SizeF.Empty ), null );
		}

		public void DrawString( string s, Font font, Brush brush, RectangleF rect )
		{
			Text( s, font, brush, rect, null );
		}

		public void DrawString( string s, Font font, Brush brush, PointF pt, StringFormat format )
		{
			Text( s, font, brush, new RectangleF( pt, SizeF.Empty ), format );
		}

		public void DrawString( string s, Font font, Brush brush, RectangleF rect, StringFormat format )
		{
			Text( s, font, brush, rect, format );
		}

		public void DrawString( string s, Font font, Brush brush, float x, float y )
		{
			Text( s, font, brush, new RectangleF( x, y, 0, 0 ), null );
		}

		public void DrawString( string s, Font font, Brush brush, float x, float y, StringFormat format )
		{
			Text( s, font, brush, new RectangleF( x, y, 0, 0 ), format );
		}

		//---------- 画像 ----------------------------------------------------------
		public void DrawImage( Image image, int x, int y )
		{
			DrawImage( image, new Point( x, y ) );
		}

		public void DrawImage( Image image, Point point )
		{
			// Size in points is pixels × 72 / dpi, with 96 dpi assumed when the image reports
			// none: 192 px at 96 dpi is 144 pt.
			float w = image.Width * 72f / ( image.HorizontalResolution > 0 ? image.HorizontalResolution : 96f );
			float h = image.Height * 72f / ( image.VerticalResolution > 0 ? image.VerticalResolution : 96f );
			DrawImage( image, new RectangleF( point.X, point.Y, w, h ) );
		}

		public void DrawImage( Image image, Rectangle rect )
		{
			DrawImage( image, (RectangleF) rect );
		}

		internal void DrawImage( Image image, RectangleF rect )
		{
			ImageObject img = m_Page.Resource.UseImageObject( image );
			Begin();
			// An image XObject fills the unit square, so this cm scales it to the rectangle. The
			// negative height, with its origin at rect.Bottom, undoes the page flip so the picture
			// is upright. For (10, 20, 100, 50) the matrix is 100 0 0 -50 10 70: image point (0,
			// 0) goes to y 70 and (0, 1) goes to y 20.
			Op( F( rect.Width ) + " 0 0 " + F( -rect.Height ) + " " + F( rect.X ) + " " + F( rect.Bottom ) + " cm /" + img.Name + " Do" );
			End();
		}

		//---------- クリップ ------------------------------------------------------
		public void SetClip( GraphicsPath path )
		{
			SetClip( path, CombineMode.Replace );
		}

		public void SetClip( Rectangle rect )
		{
			SetClip( (RectangleF) rect, CombineMode.Replace );
		}

		public void SetClip( RectangleF rect )
		{
			SetClip( rect, CombineMode.Replace );
		}

		public void SetClip( Rectangle rect, CombineMode combineMode )
		{
			SetClip( (RectangleF) rect, combineMode );
		}

		public void SetClip( RectangleF rect, CombineMode combineMode )
		{
			using( GraphicsPath path = new GraphicsPath() )
			{
				path.AddRectangle( rect );
				SetClip( path, combineMode );
			}
		}

		public void SetClip( GraphicsPath path, CombineMode combineMode )
		{
			// The path is copied and moved into device space with the current world matrix,
			// because the clip is written outside any Begin, where only the constructor's flip
			// applies, and it must hold after the transform changes.
			using( GraphicsPath dev = (GraphicsPath) path.Clone() )
			{
				dev.Transform( m_Transform.TransformMatrix );
				// Replace, and Intersect with an existing clip, write the path itself. Replace
				// first drops the old clip by reopening the clip q. Intersect just adds another W,
				// since clip paths inside one q already intersect in PDF. Every other case,
				// including Intersect with no clip yet, goes through Combine.
				if( combineMode == CombineMode.Replace || ( combineMode == CombineMode.Intersect && m_Clip != null ) )
				{
					if( combineMode == CombineMode.Replace )
					{
						if( m_Clip != null ) m_Clip.Dispose();
						m_Clip = new System.Drawing.Region( dev );
						OpenClip();
					}
					else
					{
						m_Clip.Intersect( dev );
					}
					PathOps( dev );
					Op( dev.FillMode == FillMode.Alternate ? "W* n" : "W n" );
					return;
				}
				using( System.Drawing.Region rgn = new System.Drawing.Region( dev ) )
				{
					Combine( rgn, combineMode );
				}
			}
		}

		public void SetClip( System.Drawing.Region region, CombineMode combineMode )
		{
			using( System.Drawing.Region dev = region.Clone() )
			{
				dev.Transform( m_Transform.TransformMatrix );
				Combine( dev, combineMode );
			}
		}

		//---------- 終了 ----------------------------------------------------------
		/// <summary>描画を終えて内容を確定する (以後の描画は ErrAlreadyProcess)。内容は保存まで残る。</summary>
		public override void Dispose()
		{
			if( m_Writer != null )
			{
				// Closing the clip q keeps the stream's q and Q balanced. Clearing m_Writer makes
				// a second call write nothing.
				if( m_ClipOpen ) m_Writer.Write( "Q\n" );
				m_ClipOpen = false;
				m_Writer.Flush();
				m_Writer = null;
			}
			if( m_Clip != null ) m_Clip.Dispose();
			m_Clip = null;
		}

		/// <summary>保存の前に内容を確定する。</summary>
		public override void Commit()
		{
			Dispose();
			this.Dictionary[ "Length" ] = m_MemoryStream.Length;
		}

		//---------- INTERNALS ---------------------------------------------------
		/// <summary>領域をクリップに合成し、その輪郭を書く。</summary>
		protected void Combine( System.Drawing.Region rgn, CombineMode mode )
		{
			if( m_Clip == null )
			{
				// Starting from the whole paper gives Union, Xor, Exclude and Complement a defined
				// area to act on: excluding a rectangle from a fresh clip leaves the page minus
				// that rectangle.
				m_Clip = new System.Drawing.Region( new RectangleF( 0, 0, m_PaperSize.Width, m_PaperSize.Height ) );
			}
			switch( mode )
			{
				case CombineMode.Replace:    m_Clip.Dispose(); m_Clip = rgn.Clone(); break;
				case CombineMode.Intersect:  m_Clip.Intersect( rgn ); break;
				case CombineMode.Union:      m_Clip.Union( rgn ); break;
				case CombineMode.Xor:        m_Clip.Xor( rgn ); break;
				case CombineMode.Exclude:    m_Clip.Exclude( rgn ); break;
				case CombineMode.Complement: m_Clip.Complement( rgn ); break;
			}
			// The combined region can be any shape, so the old clip is dropped with OpenClip and
			// the whole region's outline is written anew.
			OpenClip();
			const int mag = 20;
			// The outline points are integers in units of 1/mag pt and are divided back here, so a
			// point (2000, 400) becomes (100, 20).
			ArrayList[] polys = JalvoRia.PDF.Drawing.EMF.Region.GetClipPath( m_Clip, mag, m_PaperSize );
			int n = 0;
			foreach( ArrayList poly in polys )
			{
				if( poly.Count < 3 ) continue;
				PointF[] pts = new PointF[ poly.Count ];
				for( int i = 0; i < pts.Length; i++ )
				{
					Point p = (Point) poly[i];
					pts[i] = new PointF( p.X / (float) mag, p.Y / (float) mag );
				}
				Poly( pts, true );
				n++;
			}
			// Rings with fewer than three points are skipped. If none remain, an empty rectangle
			// is written so that W* n clips everything away.
			if( n == 0 ) Op( "0 0 0 0 re" );
			Op( "W* n" );
		}

		protected void OpenClip()
		{
			// A PDF clip can only shrink inside a q, so the previous clip's q is closed first to
			// return to the unclipped state, and a new q is opened for the clip that follows.
			if( m_ClipOpen ) Op( "Q" );
			Op( "q" );
			m_ClipOpen = true;
		}

		/// <summary>文字列を描く</summary>
		protected void Text( string s, Font font, Brush brush, RectangleF rect, StringFormat format )
		{
			if( s == null || s.Length == 0 ) return;
			FontObject fo = m_Page.Resource.GetFontObject( font );
			m_Page.Resource.UseFontObject( fo );
			float size = font.SizeInPoints;
			FontFamily fam = font.FontFamily;
			float em = fam.GetEmHeight( font.Style );
			float ascent = size * fam.GetCellAscent( font.Style ) / em;
			float lineH = size * fam.GetLineSpacing( font.Style ) / em;
			StringFormatFlags flags = ( format != null ) ? format.FormatFlags : 0;
			StringAlignment ha = ( format != null ) ? format.Alignment : StringAlignment.Near;
			StringAlignment va = ( format != null ) ? format.LineAlignment : StringAlignment.Near;

			// 行に分け、矩形の幅で折り返す
			ArrayList lines = new ArrayList();
			foreach( string line in s.Replace( "\r\n", "\n" ).Replace( '\r', '\n' ).Split( '\n' ) )
			{
				string rest = line;
				// A line wraps only when the rectangle has a width, NoWrap is off, and the line is
				// longer than one character and too wide. A single character that is too wide
				// stays on its own line.
				while( rect.Width > 0 && ( flags & StringFormatFlags.NoWrap ) == 0 && rest.Length > 1 && Width( fo, rest, size ) > rect.Width )
				{
					int n = 1;
					while( n < rest.Length && Width( fo, rest.Substring( 0, n + 1 ), size ) <= rect.Width ) n++;
					// n is the longest prefix that fits, and at least 1, so each pass removes at
					// least one character. The break moves back to the last space in that prefix
					// unless the next character is itself a space. Tracing 'ab cd' where 'ab c'
					// fits: n is 4 and the space is at 2, so the line is 'ab' and 'cd' carries on.
					int sp = rest.LastIndexOf( ' ', n - 1, n );
					if( sp > 0 && rest[n] != ' ' ) n = sp + 1;
					lines.Add( rest.Substring( 0, n ).TrimEnd( ' ' ) );
					rest = rest.Substring( n ).TrimStart( ' ' );
				}
				lines.Add( rest );
			}

			float total = lines.Count * lineH;
			float top = rect.Y;
			// With line height 15 and two lines, the block is 30 high. Centered in a rectangle 100
			// high, it starts 35 below rect.Y.
			if( va == StringAlignment.Center ) top = rect.Y + ( rect.Height - total ) / 2;
			else if( va == StringAlignment.Far ) top = rect.Y + rect.Height - total;

			// A transparent brush stops here with nothing written. BeginFill's q must be open
			// before the clip below so that End's Q removes the clip again.
			if( !BeginFill( brush ) ) return;
			if( rect.Width > 0 && rect.Height > 0 && ( flags & StringFormatFlags.NoClip ) == 0 )
			{
				Op( F( rect.X ) + " " + F( rect.Y ) + " " + F( rect.Width ) + " " + F( rect.Height ) + " re W n" );
			}
			bool bold = ( font.Style & FontStyle.Bold ) != 0;
			float skew = ( font.Style & FontStyle.Italic ) != 0 ? 0.21f : 0f;
			StringBuilder deco = new StringBuilder();
			Op( "BT /" + fo.Name + " " + F( size ) + " Tf" );
			// Render mode 2 fills and strokes each glyph. The stroke width is 3% of the size (0.3
			// pt at 10 pt), in the brush's single color.
			if( bold )
			{
				// 太字は輪郭も塗って太らせる
				Op( StrokeColorOf( brush ) + " " + F( size * 0.03f ) + " w 2 Tr" );
			}
			for( int i = 0; i < lines.Count; i++ )
			{
				string line = (string) lines[i];
				float w = Width( fo, line, size );
				float x = rect.X;
				if( ha == StringAlignment.Center ) x = rect.X + ( rect.Width - w ) / 2;
				else if( ha == StringAlignment.Far ) x = rect.X + rect.Width - w;
				float baseline = top + i * lineH + ascent;
				// 埋め込みフォントに無い文字は日本語フォント (sans-serif) で描く
				float rx = x;
				// Each run is the longest stretch of characters that FontFor maps to the same
				// font, so one Tj covers it. For a run in the fallback font, the font is switched
				// for that run and set back afterwards.
				for( int p = 0; p < line.Length; )
				{
					FontObject rf = FontFor( fo, line[p] );
					int q = p + 1;
					while( q < line.Length && FontFor( fo, line[q] ) == rf ) q++;
					string run = line.Substring( p, q - p );
					if( rf != fo ) Op( "/" + rf.Name + " " + F( size ) + " Tf" );
					// The -1 in the text matrix turns glyphs upright again under the flipped page,
					// and the italic shear goes in the third element. Each run is placed
					// absolutely at rx, which then advances by the run's width.
					Op( "1 0 " + F( skew ) + " -1 " + F( rx ) + " " + F( baseline ) + " Tm " + rf.Encode( run ) + " Tj" );
					if( rf != fo ) Op( "/" + fo.Name + " " + F( size ) + " Tf" );
					rx += Width( rf, run, size );
					p = q;
				}
				// Underline is a filled bar 0.05 × size thick, 0.1 × size below the baseline (y
				// grows downward); strikeout is a bar 0.3 × size above it. At 10 pt the underline
				// starts 1 pt below the baseline and is 0.5 pt thick.
				if( ( font.Style & FontStyle.Underline ) != 0 )
					deco.Append( F( x ) + " " + F( baseline + size * 0.1f ) + " " + F( w ) + " " + F( size * 0.05f ) + " re f\n" );
				if( ( font.Style & FontStyle.Strikeout ) != 0 )
					deco.Append( F( x ) + " " + F( baseline - size * 0.3f ) + " " + F( w ) + " " + F( size * 0.05f ) + " re f\n" );
			}
			Op( "ET" );
			// The bars are written after ET because path and painting operators are not allowed
			// inside a BT ... ET text object.
			if( deco.Length > 0 ) Writer.Write( deco.ToString() );
			End();
		}

		/// <summary>文字列の幅 (pt)</summary>
		protected float Width( FontObject fo, string s, float size )
		{
			int w = 0;
			foreach( char c in s ) w += FontFor( fo, c ).GetWidth( c );
			// Glyph widths are summed in thousandths of the font size: a total of 1500 at 10 pt is
			// 15 pt.
			return w * size / 1000f;
		}

		/// <summary>文字を描くフォント (埋め込みフォントに無い文字は代わりのフォント)</summary>
		protected FontObject FontFor( FontObject fo, char c )
		{
			if( fo.HasGlyph( c ) ) return fo;
			// For a missing glyph, the fallback font is looked up and registered with the page on
			// every call. If it lacks the character too, the original font is used anyway.
			FontObject alt = m_Page.Resource.ResourceManager.GetFontObject( "sans-serif", true, fo );
			m_Page.Resource.UseFontObject( alt );
			return alt.HasGlyph( c ) ? alt : fo;
		}

		/// <summary>ワールド変換を掛けて描き始める</summary>
		protected void Begin()
		{
			Op( "q" );
			if( !m_Transform.IsIdentity )
			{
				float[] e = m_Transform.Elements;
				Op( F( e[0] ) + " " + F( e[1] ) + " " + F( e[2] ) + " " + F( e[3] ) + " " + F( e[4] ) + " " + F( e[5] ) + " cm" );
			}
		}

		protected void End()
		{
			Op( "Q" );
		}

		/// <summary>ブラシで塗る準備。透明なブラシなら false。</summary>
		protected bool BeginFill( Brush brush )
		{
			if( brush is TextureBrush )
			{
				PatternObject pat = m_Page.Resource.UsePatternObject( (TextureBrush) brush );
				Begin();
				Op( "/Pattern cs /" + pat.Name + " scn" );
				return true;
			}
			Color c = ColorOf( brush );
			// Only alpha 0 is tested; any other alpha paints with the RGB values alone. Returning
			// false before Begin means no q was opened, so callers skip End.
			if( c.A == 0 ) return false;
			Begin();
			Op( RGB( c ) + " rg" );
			return true;
		}

		/// <summary>ペンで線を引く準備。透明なペンなら false。</summary>
		protected bool BeginStroke( Pen pen )
		{
			Color c = ( pen.PenType == PenType.SolidColor ) ? pen.Color : ColorOf( pen.Brush );
			if( c.A == 0 ) return false;
			Begin();
			float w = pen.Width;
			string dash = "[] 0 d";
			// Dash lengths scale with the pen width, but never below 1 pt: width 0.5 gives Dash [3
			// 1] and width 2 gives [6 2]. Custom multiplies each DashPattern entry by the same
			// unit.
			float u = Math.Max( w, 1f );
			switch( pen.DashStyle )
			{
				case DashStyle.Dash:       dash = "[" + F( 3 * u ) + " " + F( u ) + "] 0 d"; break;
				case DashStyle.Dot:        dash = "[" + F( u ) + " " + F( u ) + "] 0 d"; break;
				case DashStyle.DashDot:    dash = "[" + F( 3 * u ) + " " + F( u ) + " " + F( u ) + " " + F( u ) + "] 0 d"; break;
				case DashStyle.DashDotDot: dash = "[" + F( 3 * u ) + " " + F( u ) + " " + F( u ) + " " + F( u ) + " " + F( u ) + " " + F( u ) + "] 0 d"; break;
				case DashStyle.Custom:
					StringBuilder sb = new StringBuilder( "[" );
					foreach( float d in pen.DashPattern ) sb.Append( F( d * u ) + " " );
					dash = sb.ToString().TrimEnd() + "] 0 d";
					break;
			}
			Op( RGB( c ) + " RG " + F( w ) + " w " + dash );
			return true;
		}

		protected static Color ColorOf( Brush brush )
		{
			if( brush is SolidBrush ) return ( (SolidBrush) brush ).Color;
			if( brush is HatchBrush )
			{
				// Hatch and linear gradient brushes are reduced to one color: the per-channel
				// average of their two colors, with the larger alpha. Black and white give 127,
				// 127, 127. Path gradients use the center color, and any other brush is black.
				Color f = ( (HatchBrush) brush ).ForegroundColor, b = ( (HatchBrush) brush ).BackgroundColor;
				return Color.FromArgb( Math.Max( f.A, b.A ), ( f.R + b.R ) / 2, ( f.G + b.G ) / 2, ( f.B + b.B ) / 2 );
			}
			if( brush is LinearGradientBrush )
			{
				Color[] lc = ( (LinearGradientBrush) brush ).LinearColors;
				return Color.FromArgb( Math.Max( lc[0].A, lc[1].A ), ( lc[0].R + lc[1].R ) / 2, ( lc[0].G + lc[1].G ) / 2, ( lc[0].B + lc[1].B ) / 2 );
			}
			if( brush is PathGradientBrush ) return ( (PathGradientBrush) brush ).CenterColor;
			return Color.Black;
		}

		protected static string StrokeColorOf( Brush brush )
		{
			return RGB( ColorOf( brush ) ) + " RG";
		}

		protected static string RGB( Color c )
		{
			return F( c.R / 255f ) + " " + F( c.G / 255f ) + " " + F( c.B / 255f );
		}

		protected void Poly( PointF[] pt, bool close )
		{
			StringBuilder sb = new StringBuilder();
			for( int i = 0; i < pt.Length; i++ )
			{
				sb.Append( F( pt[i].X ) + " " + F( pt[i].Y ) + ( i == 0 ? " m " : " l " ) );
			}
			if( close ) sb.Append( "h" );
			Op( sb.ToString() );
		}

		/// <summary>GraphicsPath の図形を書く</summary>
		protected void PathOps( GraphicsPath path )
		{
			// An empty path becomes an empty rectangle, so a following W n still clips, to
			// nothing.
			if( path.PointCount == 0 )
			{
				Op( "0 0 0 0 re" );
				return;
			}
			PointF[] pts = path.PathPoints;
			byte[] types = path.PathTypes;
			StringBuilder sb = new StringBuilder();
			for( int i = 0; i < pts.Length; i++ )
			{
				// The low three bits of each GDI+ path type give the point kind: 0 starts a
				// figure, 3 begins a cubic Bézier that uses this point and the next two, and
				// anything else is a line. The 0x80 bit marks the point that closes the figure.
				int t = types[i] & 0x07;
				if( t == 0 ) sb.Append( F( pts[i].X ) + " " + F( pts[i].Y ) + " m " );
				else if( t == 3 && i + 2 < pts.Length )
				{
					sb.Append( F( pts[i].X ) + " " + F( pts[i].Y ) + " " + F( pts[ i + 1 ].X ) + " " + F( pts[ i + 1 ].Y ) + " " + F( pts[ i + 2 ].X ) + " " + F( pts[ i + 2 ].Y ) + " c " );
					i += 2;
				}
				else sb.Append( F( pts[i].X ) + " " + F( pts[i].Y ) + " l " );
				if( ( types[i] & 0x80 ) != 0 ) sb.Append( "h " );
			}
			Op( sb.ToString().TrimEnd() );
		}

		protected void Op( string s )
		{
			Writer.Write( s );
			Writer.Write( '\n' );
		}

		protected static PointF[] ToF( Point[] pt )
		{
			if( pt == null ) return null;
			PointF[] r = new PointF[ pt.Length ];
			for( int i = 0; i < pt.Length; i++ ) r[i] = pt[i];
			return r;
		}

		/// <summary>数値を PDF の書式にする</summary>
		internal static string F( float v )
		{
			// NaN and infinity become 0. Values round to four decimals and use the invariant
			// culture, so the separator is always a dot: 1.23456 gives 1.2346, 2.0 gives 2 and
			// -0.5 gives -0.5.
			if( float.IsNaN( v ) || float.IsInfinity( v ) ) v = 0;
			return Math.Round( v, 4 ).ToString( "0.####", CultureInfo.InvariantCulture );
		}
	}
}
