/*
 * Wraps a GDI+ image as a PDF image XObject whose stream holds either JPEG bytes or raw 8-bit RGB
 * samples marked for Flate. The constructor fills the fixed dictionary entries and encodes at
 * once. Changing EmbedFormat or Quality encodes again from the kept source image. Transparency
 * goes into a separate grayscale stream object, which is added to the shared collection passed in
 * and linked from this dictionary as SMask.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace JalvoRia.PDF.Objects
{
	/// <summary>イメージ リソース オブジェクト (XObject /Image)</summary>
	public class ImageObject : StreamObject
	{
		/// <summary>PDF へ埋め込む形式</summary>
		public enum ImageType
		{
			/// <summary>JPEG の画像は JPEG (DCTDecode)、それ以外は可逆圧縮 (FlateDecode)</summary>
			Auto = 0,
			/// <summary>JPEG (DCTDecode)</summary>
			Jpeg = 1,
			/// <summary>可逆圧縮 (FlateDecode)</summary>
			Flate = 2
		}

		protected Image               m_Image;
		protected string              m_Name;
		protected ImageType           m_EmbedFormat = ImageType.Auto;
		/// <summary>
		/// Stored as long because the GDI+ quality encoder parameter is built from this value.
		/// </summary>
		protected long                m_Quality = 90;
		protected int                 m_Width;
		protected int                 m_Height;
		protected PDFObjectCollection m_Objects;
		protected StreamObject        m_SMask;

		/// <summary>イメージ リソース オブジェクト</summary>
		/// <param name="image">イメージ</param>
		/// <param name="objs">透明度 (SMask) を入れる PDF オブジェクト コレクション</param>
		internal ImageObject( Image image, PDFObjectCollection objs )
		{
			m_Image   = image;
			m_Objects = objs;
			m_Width   = image.Width;
			m_Height  = image.Height;
			Dictionary[ "Type" ]    = "/XObject";
			Dictionary[ "Subtype" ] = "/Image";
			Dictionary[ "Width" ]   = m_Width;
			Dictionary[ "Height" ]  = m_Height;
			Dictionary[ "ColorSpace" ] = "/DeviceRGB";
			Dictionary[ "BitsPerComponent" ] = 8;
			Encode();
		}

		/// <summary>オブジェクトを表す文字列を返す。</summary>
		public override string ToString()
		{
			return base.ToString() + "(Image)";
		}

		/// <summary>リソース名</summary>
		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		/// <summary>幅 (ピクセル)</summary>
		public int Width
		{
			get
			{
				return m_Width;
			}
		}

		/// <summary>高さ (ピクセル)</summary>
		public int Height
		{
			get
			{
				return m_Height;
			}
		}

		/// <summary>埋め込む形式を取得/指定する。指定すると画像を符号化し直す。</summary>
		public ImageType EmbedFormat
		{
			get
			{
				return m_EmbedFormat;
			}
			set
			{
				if( m_EmbedFormat != value )
				{
					m_EmbedFormat = value;
					Encode();
				}
			}
		}

		/// <summary>JPEG で埋め込むときの品質 (1～100) を取得/指定する。指定すると画像を符号化し直す。</summary>
		public int Quality
		{
			get
			{
				return (int) m_Quality;
			}
			set
			{
				// Values outside 1–100, or equal to the current one, are ignored without error and
				// cause no re-encode.
				if( value >= 1 && value <= 100 && value != m_Quality )
				{
					m_Quality = value;
					Encode();
				}
			}
		}

		/// <summary>元のイメージと同じか</summary>
		public override bool Equals( object obj )
		{
			// An Image argument matches only the very instance this object wraps; other arguments
			// use the base comparison.
			if( obj is Image )
				return object.ReferenceEquals( m_Image, obj );
			return base.Equals( obj );
		}

		/// <summary>ハッシュ コードを返す。</summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>画像を埋め込み形式で符号化する (透明な画素があれば SMask を付ける)。</summary>
		protected void Encode()
		{
			// Auto picks JPEG only when the source image's raw format is JPEG, so a PNG or BMP
			// source under Auto is stored losslessly.
			bool jpeg = m_EmbedFormat == ImageType.Jpeg
				|| ( m_EmbedFormat == ImageType.Auto && m_Image.RawFormat.Guid == ImageFormat.Jpeg.Guid );
			byte[] rgb = new byte[ m_Width * m_Height * 3 ];
			byte[] alpha = new byte[ m_Width * m_Height ];
			bool hasAlpha = false;
			// Drawing into a fresh 32bpp ARGB bitmap normalises any source pixel format, so the
			// byte layout read below is fixed.
			using( Bitmap bmp = new Bitmap( m_Width, m_Height, PixelFormat.Format32bppArgb ) )
			{
				using( System.Drawing.Graphics g = System.Drawing.Graphics.FromImage( bmp ) )
				{
					g.DrawImage( m_Image, new Rectangle( 0, 0, m_Width, m_Height ) );
				}
				BitmapData bd = bmp.LockBits( new Rectangle( 0, 0, m_Width, m_Height ), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb );
				byte[] row = new byte[ m_Width * 4 ];
				for( int y = 0; y < m_Height; y++ )
				{
					// Each row is copied from Scan0 plus y times Stride, because Stride can
					// include padding past width*4 bytes.
					System.Runtime.InteropServices.Marshal.Copy( new IntPtr( bd.Scan0.ToInt64() + (long) y * bd.Stride ), row, 0, row.Length );
					for( int x = 0; x < m_Width; x++ )
					{
						int i = y * m_Width + x;
						// GDI+ keeps 32bpp ARGB pixels as B,G,R,A bytes in memory, so pixel x=1
						// reads R from row[6], G from row[5], B from row[4] and alpha from row[7].
						rgb[ i * 3 ]     = row[ x * 4 + 2 ];
						rgb[ i * 3 + 1 ] = row[ x * 4 + 1 ];
						rgb[ i * 3 + 2 ] = row[ x * 4 ];
						alpha[i] = row[ x * 4 + 3 ];
						// A single pixel with alpha below 255 is enough to emit a soft mask.
						if( alpha[i] != 255 ) hasAlpha = true;
					}
				}
				bmp.UnlockBits( bd );

				if( jpeg )
				{
					MemoryStream ms = new MemoryStream();
					ImageCodecInfo codec = null;
					foreach( ImageCodecInfo ci in ImageCodecInfo.GetImageEncoders() )
					{
						if( ci.FormatID == ImageFormat.Jpeg.Guid ) codec = ci;
					}
					EncoderParameters ep = new EncoderParameters( 1 );
					ep.Param[0] = new EncoderParameter( System.Drawing.Imaging.Encoder.Quality, m_Quality );
					// JPEG has no alpha, so pixels are flattened onto white in a 24bpp bitmap
					// before saving; a half-transparent black pixel comes out mid grey, and the
					// mask carries the alpha.
					using( Bitmap opaque = new Bitmap( m_Width, m_Height, PixelFormat.Format24bppRgb ) )
					{
						using( System.Drawing.Graphics g = System.Drawing.Graphics.FromImage( opaque ) )
						{
							g.Clear( Color.White );
							g.DrawImage( bmp, new Rectangle( 0, 0, m_Width, m_Height ) );
						}
						opaque.Save( ms, codec, ep );
					}
					SetData( ms.ToArray() );
					FilterType = Filter.DCTDecode;
				}
				else
				{
					SetData( rgb );
					FilterType = Filter.Flate;
				}
			}
			if( hasAlpha )
			{
				// The mask object is created and added to the collection only once, and later
				// encodes just overwrite its data, so re-encoding adds no objects.
				if( m_SMask == null )
				{
					m_SMask = new StreamObject();
					m_SMask.Dictionary[ "Type" ]    = "/XObject";
					m_SMask.Dictionary[ "Subtype" ] = "/Image";
					m_SMask.Dictionary[ "Width" ]   = m_Width;
					m_SMask.Dictionary[ "Height" ]  = m_Height;
					m_SMask.Dictionary[ "ColorSpace" ] = "/DeviceGray";
					m_SMask.Dictionary[ "BitsPerComponent" ] = 8;
					m_Objects.Add( m_SMask );
				}
				m_SMask.SetData( alpha );
				Dictionary[ "SMask" ] = new ReferenceObject( m_SMask );
			}
		}
	}
}
