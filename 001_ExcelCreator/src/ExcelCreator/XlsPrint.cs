using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;
using JalvoRia.PDF;
using JalvoRia.PDF.Objects;

namespace ExcelCreator
{
	/// <summary>
	/// Wraps two drawing targets behind one set of methods: when GraphicsMode is 0 every call goes
	/// to the GDI+ Graphics, and for any other value it goes to the PDF graphics object. Callers
	/// can therefore draw a page once and send it either to a screen or printer surface or into a
	/// PDF document.
	/// </summary>
	public class XlsGraphics
	{
		/// <summary>
		/// The GDI+ surface, used only while m_nGraphicsMode is 0.
		/// </summary>
		private Graphics m_Graphics;
		/// <summary>
		/// The PDF surface, used for every mode other than 0; it is null after the first two
		/// constructors.
		/// </summary>
		private JalvoRia.PDF.Drawing.Graphics m_PDFGraphics;
		/// <summary>
		/// Chooses the target for every call: 0 selects m_Graphics and any other value selects
		/// m_PDFGraphics.
		/// </summary>
		private int m_nGraphicsMode;
		/// <summary>
		/// The document whose image resources are looked up in the PDF branch of DrawImage. Only
		/// the four-argument constructor assigns it, so the other constructors leave it null.
		/// </summary>
		private JalvoRia.PDF.Document m_Document;
		/// <summary>
		/// The embed format stamped onto each image drawn in PDF mode. Every constructor starts it
		/// at 0, and it can later be changed only through the write-only ImageType property.
		/// </summary>
		private JalvoRia.PDF.Objects.ImageObject.ImageType m_nImageType;

		/// <summary>
		/// Leaves both surfaces null, so a surface must be assigned through Graphics or PDFGraphics
		/// before any drawing call.
		/// </summary>
		public XlsGraphics()
		{
			m_nGraphicsMode = 0;	
			m_Graphics = null;
			m_PDFGraphics = null;
			m_nImageType = 0;
		}

		/// <summary>
		/// Suits GDI+ drawing. With a non-zero mode, calls would reach the null PDF surface.
		/// </summary>
		public XlsGraphics(Graphics g, int nGraphicsMode)
		{
			m_nGraphicsMode = nGraphicsMode;
			m_Graphics = g;
			m_PDFGraphics = null;
			m_nImageType = 0;
		}

		/// <summary>
		/// The only constructor that also stores the PDF document, which the PDF branch of
		/// DrawImage needs.
		/// </summary>
		public XlsGraphics(Graphics g, JalvoRia.PDF.Drawing.Graphics pg, Document doc, int nGraphicsMode)
		{
			m_nGraphicsMode = nGraphicsMode;
			m_Graphics = g;
			m_PDFGraphics = pg;
			m_Document = doc;
			m_nImageType = 0;
		}

		/// <summary>
		/// Can be changed between calls, so one instance can switch targets part-way through a
		/// page, provided the matching surface is set.
		/// </summary>
		public int GraphicsMode
		{
			get
			{
				return m_nGraphicsMode;
			}
			set
			{
				m_nGraphicsMode = value;
			}
		}

		public Graphics Graphics
		{
			get
			{
				return m_Graphics;
			}
			set
			{
				m_Graphics = value;
			}
		}

		public JalvoRia.PDF.Drawing.Graphics PDFGraphics
		{
			get
			{
				return m_PDFGraphics;
			}
			set
			{
				m_PDFGraphics = value;
			}
		}

		/// <summary>
		/// Write-only. The value takes effect on the next DrawImage call in PDF mode.
		/// </summary>
		public JalvoRia.PDF.Objects.ImageObject.ImageType ImageType
		{
			set
			{
				m_nImageType = value;
			}
		}

		/// <summary>
		/// Reads and writes the current transform of whichever surface is active. The two branches
		/// return different objects: the GDI+ branch returns Graphics.Transform, and the PDF branch
		/// returns the TransformMatrix of the PDF transform.
		/// </summary>
		public System.Drawing.Drawing2D.Matrix Transform
		{
			get
			{
				if(m_nGraphicsMode == 0)
				{
					return m_Graphics.Transform;
				}

				return m_PDFGraphics.Transform.TransformMatrix;
			}

			set
			{
				if(m_nGraphicsMode == 0)
				{
					m_Graphics.Transform = value;
					return;
				}

				// Wraps the GDI+ matrix in a new PDF matrix, so the PDF surface never holds the
				// caller's Matrix instance.
				m_PDFGraphics.Transform = new JalvoRia.PDF.Drawing.Matrix(value);
			}
		}

		/// <summary>
		/// Each drawing, clipping and transform method below follows the same pattern. It tests the
		/// mode, passes the same arguments to the GDI+ overload with the same signature and
		/// returns; otherwise it falls through to the PDF overload.
		/// </summary>
		public void FillRectangle(Brush brush, Rectangle rect)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.FillRectangle(brush, rect);
				return;
			}

			m_PDFGraphics.FillRectangle(brush, rect);
		}

		public void FillRectangle(Brush brush, RectangleF rect)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.FillRectangle(brush, rect);
				return;
			}

			m_PDFGraphics.FillRectangle(brush, rect);
		}

		public void FillRectangle(Brush brush, int x, int y, int width, int height)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.FillRectangle(brush, x, y, width, height);
				return;
			}

			m_PDFGraphics.FillRectangle(brush, x, y, width, height);
		}

		public void FillRectangle(Brush brush, float x, float y, float width, float height)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.FillRectangle(brush, x, y, width, height);
				return;
			}

			m_PDFGraphics.FillRectangle(brush, x, y, width, height);
		}

		public void FillPolygon(Brush brush, Point[] pt)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.FillPolygon(brush, pt);
				return;
			}

			m_PDFGraphics.FillPolygon(brush, pt);
		}

		public void FillPolygon(Brush brush, PointF[] pt)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.FillPolygon(brush, pt);
				return;
			}

			m_PDFGraphics.FillPolygon(brush, pt);
		}

		public void FillPolygon(Brush brush, Point[] pt, System.Drawing.Drawing2D.FillMode fillMode)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.FillPolygon(brush, pt, fillMode);
				return;
			}

			m_PDFGraphics.FillPolygon(brush, pt, fillMode);
		}

		public void FillPolygon(Brush brush, PointF[] pt, System.Drawing.Drawing2D.FillMode fillMode)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.FillPolygon(brush, pt, fillMode);
				return;
			}

			m_PDFGraphics.FillPolygon(brush, pt, fillMode);
		}

		public void DrawLine(Pen pen, Point pt1, Point pt2)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.DrawLine(pen, pt1, pt2);
				return;
			}

			m_PDFGraphics.DrawLine(pen, pt1, pt2);
		}

		public void DrawLine(Pen pen, PointF pt1, PointF pt2)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.DrawLine(pen, pt1, pt2);
				return;
			}

			m_PDFGraphics.DrawLine(pen, pt1, pt2);
		}

		/// <summary>
		/// The four integers are passed as they stand. For Graphics.DrawLine they are the x and y
		/// of the first point followed by the x and y of the second point.
		/// </summary>
		public void DrawLine(Pen pen, int x, int y, int width, int height)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.DrawLine(pen, x, y, width, height);
				return;
			}

			m_PDFGraphics.DrawLine(pen, x, y, width, height);
		}

		public void DrawLine(Pen pen, float x, float y, float width, float height)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.DrawLine(pen, x, y, width, height);
				return;
			}

			m_PDFGraphics.DrawLine(pen, x, y, width, height);
		}

		public void DrawRectangle(Pen pen, Rectangle rect)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.DrawRectangle(pen, rect);
				return;
			}

			m_PDFGraphics.DrawRectangle(pen, rect);
		}

		public void DrawRectangle(Pen pen, int x, int y, int width, int height)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.DrawRectangle(pen, x, y, width, height);
				return;
			}

			m_PDFGraphics.DrawRectangle(pen, x, y, width, height);
		}

		public void DrawRectangle(Pen pen, float x, float y, float width, float height)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.DrawRectangle(pen, x, y, width, height);
				return;
			}

			m_PDFGraphics.DrawRectangle(pen, x, y, width, height);
		}

		public void DrawPolygon(Pen pen, Point[] pt)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.DrawPolygon(pen, pt);
				return;
			}

			m_PDFGraphics.DrawPolygon(pen, pt);
		}

		public void DrawPolygon(Pen pen, PointF[] pt)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.DrawPolygon(pen, pt);
				return;
			}

			m_PDFGraphics.DrawPolygon(pen, pt);
		}

		public void DrawString(string s, Font font, Brush brush, PointF pt)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.DrawString(s, font, brush, pt);
				return;
			}

			m_PDFGraphics.DrawString(s, font, brush, pt);
		}

		public void DrawString(string s, Font font, Brush brush, RectangleF rect)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.DrawString(s, font, brush, rect);
				return;
			}

			m_PDFGraphics.DrawString(s, font, brush, rect);
		}

		public void DrawString(string s, Font font, Brush brush, PointF pt, StringFormat format)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.DrawString(s, font, brush, pt, format);
				return;
			}

			m_PDFGraphics.DrawString(s, font, brush, pt, format);
		}

		public void DrawString(string s, Font font, Brush brush, RectangleF rect, StringFormat format)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.DrawString(s, font, brush, rect, format);
				return;
			}

			m_PDFGraphics.DrawString(s, font, brush, rect, format);
		}

		public void DrawString(string s, Font font, Brush brush, float x, float y)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.DrawString(s, font, brush, x, y);
				return;
			}

			m_PDFGraphics.DrawString(s, font, brush, x, y);
		}

		public void DrawString(string s, Font font, Brush brush, float x, float y, StringFormat format)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.DrawString(s, font, brush, x, y, format);
				return;
			}

			m_PDFGraphics.DrawString(s, font, brush, x, y, format);
		}

		/// <summary>
		/// In PDF mode the image is first looked up in the document's resources and given the
		/// current ImageType as its embed format, then drawn. As a result, the format in effect at
		/// draw time is the one applied to that image object.
		/// </summary>
		public void DrawImage(System.Drawing.Image image, int x, int y)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.DrawImage(image, x, y);
				return;
			}

			// The resource lookup uses the same Image instance that is then drawn. This requires
			// m_Document to be set, which only the four-argument constructor does.
			ImageObject xImg = m_Document.Resources.GetImageObject(image);
			xImg.EmbedFormat = m_nImageType;
			m_PDFGraphics.DrawImage(image, x, y);
		}

		/// <summary>
		/// The image handling here matches the x,y overload; only the placement argument differs.
		/// </summary>
		public void DrawImage(System.Drawing.Image image, System.Drawing.Rectangle rectangle)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.DrawImage(image, rectangle);
				return;
			}

			ImageObject xImg = m_Document.Resources.GetImageObject(image);
			xImg.EmbedFormat = m_nImageType;
			m_PDFGraphics.DrawImage(image, rectangle);
		}

		public void DrawImage(System.Drawing.Image image, Point point)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.DrawImage(image, point);
				return;
			}

			ImageObject xImg = m_Document.Resources.GetImageObject(image);
			xImg.EmbedFormat = m_nImageType;
			m_PDFGraphics.DrawImage(image, point);
		}

		/// <summary>
		/// Clipping calls replace the clip on the active surface only. Switching GraphicsMode does
		/// not carry a clip across to the other surface.
		/// </summary>
		public void SetClip(System.Drawing.Drawing2D.GraphicsPath path)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.SetClip(path);
				return;
			}

			m_PDFGraphics.SetClip(path);
		}

		public void SetClip(Rectangle rect)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.SetClip(rect);
				return;
			}

			m_PDFGraphics.SetClip(rect);
		}

		public void SetClip(RectangleF rect)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.SetClip(rect);
				return;
			}

			m_PDFGraphics.SetClip(rect);
		}

		public void SetClip(Region region, System.Drawing.Drawing2D.CombineMode combineMode)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.SetClip(region, combineMode);
				return;
			}

			m_PDFGraphics.SetClip(region, combineMode);
		}

		public void SetClip(System.Drawing.Drawing2D.GraphicsPath path, System.Drawing.Drawing2D.CombineMode combineMode)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.SetClip(path, combineMode);
				return;
			}

			m_PDFGraphics.SetClip(path, combineMode);
		}

		public void SetClip(Rectangle rect, System.Drawing.Drawing2D.CombineMode combineMode)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.SetClip(rect, combineMode);
				return;
			}

			m_PDFGraphics.SetClip(rect, combineMode);
		}

		public void SetClip(RectangleF rect, System.Drawing.Drawing2D.CombineMode combineMode)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.SetClip(rect, combineMode);
				return;
			}

			m_PDFGraphics.SetClip(rect, combineMode);
		}

		/// <summary>
		/// MultiplyTransform, RotateTransform, ScaleTransform and TranslateTransform change the
		/// active surface's current transform in place. Overloads without a MatrixOrder use the
		/// default order of the underlying surface.
		/// </summary>
		public void MultiplyTransform(System.Drawing.Drawing2D.Matrix matrix)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.MultiplyTransform(matrix);
				return;
			}

			m_PDFGraphics.MultiplyTransform(matrix);
		}

		public void MultiplyTransform(System.Drawing.Drawing2D.Matrix matrix,System.Drawing.Drawing2D.MatrixOrder order)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.MultiplyTransform(matrix, order);
				return;
			}

			m_PDFGraphics.MultiplyTransform(matrix, order);
		}

		public void RotateTransform(float angle)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.RotateTransform(angle);
				return;
			}

			m_PDFGraphics.RotateTransform(angle);
		}

		public void RotateTransform(float angle, System.Drawing.Drawing2D.MatrixOrder order)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.RotateTransform(angle, order);
				return;
			}

			m_PDFGraphics.RotateTransform(angle, order);
		}

		public void ScaleTransform(float sx, float sy)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.ScaleTransform(sx, sy);
				return;
			}

			m_PDFGraphics.ScaleTransform(sx, sy);
		}

		public void ScaleTransform(float sx, float sy, System.Drawing.Drawing2D.MatrixOrder order)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.ScaleTransform(sx, sy, order);
				return;
			}

			m_PDFGraphics.ScaleTransform(sx, sy, order);
		}

		public void TranslateTransform(float dx, float dy)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.TranslateTransform(dx, dy);
				return;
			}

			m_PDFGraphics.TranslateTransform(dx, dy);
		}

		public void TranslateTransform(float dx, float dy, System.Drawing.Drawing2D.MatrixOrder order)
		{
			if(m_nGraphicsMode == 0)
			{
				m_Graphics.TranslateTransform(dx, dy, order);
				return;
			}

			m_PDFGraphics.TranslateTransform(dx, dy, order);
		}
	};

	/// <summary>
	/// Gives callers a narrow set of PDF output settings. Every property writes straight through to
	/// the XlsCreator it was built with, so the values live on that object and not here.
	/// </summary>
	public class XlsPDFOption
	{
		/// <summary>
		/// Each setter dereferences this reference, so the report passed to the constructor must
		/// not be null when a property is assigned.
		/// </summary>
		private XlsCreator m_XlsReport;

		public XlsPDFOption(XlsCreator report)
		{
			m_XlsReport = report;
		}

		public string Title
		{
			set
			{
				m_XlsReport.PDFTitle = value;
			}
		}

		public string Author
		{
			set
			{
				m_XlsReport.PDFAuthor = value;
			}
		}

		public string Subject
		{
			set
			{
				m_XlsReport.PDFSubject = value;
			}
		}

		public string Creator
		{
			set
			{
				m_XlsReport.PDFCreator = value;
			}
		}

		public string Producer
		{
			set
			{
				m_XlsReport.PDFProducer = value;
			}
		}

		public xlImageType ImageType
		{
			set
			{
				m_XlsReport.PDFImageType = value;
			}
		}

		public string[] EmbedFonts
		{
			set
			{
				m_XlsReport.PDFEmbedFonts = value;
			}
		}

		/// <summary>
		/// Browsable(false) hides this property, and the three that follow, from property grids and
		/// designers. Code can still set them.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public int Quality
		{
			set
			{
				m_XlsReport.PDFQuality = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public bool IsReplaceYenSign
		{
			set
			{
				m_XlsReport.PDFIsReplaceYenSign = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public bool OverFit
		{
			set
			{
				m_XlsReport.OverFit = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public bool IsDrawingImage
		{
			set
			{
				m_XlsReport.PDFIsDrawingImage = value;
			}
		}
		

		/// <summary>
		/// The only property with a getter, which reads the value back from the report.
		/// </summary>
		public bool ProgressDialog
		{
			set
			{
				m_XlsReport.ProgressDialog = value;
			}
			get
			{
				return m_XlsReport.ProgressDialog;
			}
		}
	};

	/// <summary>
	/// Plain data holder for one drawing shape on a sheet, with its line, fill and text settings,
	/// type, angle, two integer adjustment values, two rectangles and an optional image. The fields
	/// are public and set directly by other code.
	/// </summary>
	internal class XlsShape
	{
		public ShapeLine	m_ShapeLine;
		public ShapeFill	m_ShapeFill;
		public ShapeText	m_ShapeText;
		public ShapeObject	m_ShapeObject;
		public xlShapeType	m_nShapeType;
		public int			m_nAngle;
		public int			m_nYellowPoint1;
		public int			m_nYellowPoint2;
		public Rectangle	m_rcRect;
		public Rectangle	m_rectRelative;
		public bool			m_bImage;
		public Image		m_Image;

		public XlsShape()
		{
			//大きさなどはデフォルト値で初期化しておく
			this.m_ShapeLine	 = new ShapeLine();
			this.m_ShapeFill	 = new ShapeFill();
			this.m_ShapeText	 = new ShapeText();
			// The text and object positions start at -1, not 0, so an untouched shape can be told
			// apart from one placed at position 0.
			this.m_ShapeText.nPos = -1;
			this.m_ShapeObject	 = new ShapeObject();
			this.m_ShapeObject.nPos = -1;
			this.m_nShapeType	 = xlShapeType.Line;
			this.m_nAngle		 = this.m_nYellowPoint1 = this.m_nYellowPoint2 = 0;
			this.m_ShapeLine.nStyle = this.m_ShapeFill.nStyle = 0;		//なしは0
			this.m_bImage		 = false;
		}
	};

	//enhanced metafile handleをデストラクト時に解放するクラス
	internal class _hEnhMetafile
	{
		/// <summary>
		/// The enhanced metafile handle this instance owns. Release deletes it, and the finalizer
		/// calls Release if the owner never does.
		/// </summary>
		private IntPtr m_hEnhMetafile;

		[DllImport("gdi32.dll")]
		static extern bool DeleteEnhMetaFile(IntPtr hEnhMetaFile);

		public _hEnhMetafile()
		{
			m_hEnhMetafile = IntPtr.Zero;
		}

		public _hEnhMetafile(IntPtr hEnhMetafile)
		{
			m_hEnhMetafile = hEnhMetafile;
		}
		/// <summary>
		/// Runs on the finalizer thread at a time the garbage collector chooses. Calling Release
		/// explicitly frees the handle sooner.
		/// </summary>
		~_hEnhMetafile()
		{
			Release();
		}
		public IntPtr hEnhMetafile
		{
			get
			{
				return m_hEnhMetafile;
			}
		}
		/// <summary>
		/// Deletes the handle once and then sets it to zero. A second call, including the one from
		/// the finalizer, finds zero and does nothing.
		/// </summary>
		public void Release()
		{
			if(m_hEnhMetafile != IntPtr.Zero)
			{
				DeleteEnhMetaFile(m_hEnhMetafile);
			}
			m_hEnhMetafile = IntPtr.Zero;
		}
	}
	//DC handleをデストラクト時に解放するクラス
	internal class _hDC
	{
		/// <summary>
		/// The device context this instance owns. It is freed with DeleteDC by Release or by the
		/// finalizer.
		/// </summary>
		private IntPtr m_hDC;

		[DllImport("gdi32.dll")]  
		static extern IntPtr   CreateDC( string strDriver,
			string strDevice,
			string strOutput,
			IntPtr lpInitData
			);

		[DllImport("gdi32.dll",EntryPoint="DeleteDC")]
		static extern bool DeleteDC(IntPtr hDC);

		public _hDC()
		{
			m_hDC = IntPtr.Zero;
		}

		/// <summary>
		/// A null or empty printer name first tries a display device context. A named printer skips
		/// that step and goes straight to the second CreateDC call.
		/// </summary>
		public _hDC(string strPrinterName)
		{
			if(strPrinterName == null || strPrinterName.Length == 0)
			{
				m_hDC = CreateDC("DISPLAY", null, null, IntPtr.Zero);
			}

			// Also reached when the display attempt returned zero. In that case CreateDC is called
			// again, with the same null or empty name as the device.
			if(m_hDC == IntPtr.Zero)
			{
				m_hDC = CreateDC(null, strPrinterName, null, IntPtr.Zero);
			}
		}

		~_hDC()
		{
			Release();
		}
		public IntPtr hDC
		{
			get
			{
				return m_hDC;
			}
		}
		/// <summary>
		/// Like the metafile wrapper: the context is deleted at most once, and later calls do
		/// nothing.
		/// </summary>
		public void Release()
		{
			if(m_hDC != IntPtr.Zero)
			{
				DeleteDC(m_hDC);
			}
			m_hDC = IntPtr.Zero;
		}
	}

	/// <summary>
	/// Holds one sheet's layout and content for viewing and output: paper and margin settings, cell
	/// data and attributes, fonts, page rectangles, break lists, shapes and embedded images. It has
	/// no constructor, so whoever creates it must assign the lists.
	/// </summary>
	internal class XlsViewSheet
	{
		public int m_nScale;					//シートのビューの縮小率
		public int m_nPaperSize;				//用紙サイズ
		public PaperSize m_PaperSize;			//用紙サイズ
		public int m_nOrientation;				//回転方向
		public int m_nResolution;				//解像度
		public int m_nAttrCount;				//セルの属性数
		public int m_nFontCount;				//フォント数
		public int m_nHeader;					//ヘッダの有無
		public int m_nFooter;					//フッタの有無
		public int m_nPaperWidth;				//用紙の幅
		public int m_nPaperHeight;				//用紙の高さ
		public int m_nPageRectCount;			//ページ数
		public int m_nDataCount;				//セルのデータ数
		public Rectangle m_rcMargin;			//印刷有効領域
		public string m_strSheetName;			//シートの名称
		public int[] m_alWidth;					//表示領域の幅
		public int[] m_alHeight;				//表示領域の高さ
		public ArrayList m_alPageRect;			//ページの矩形の情報
		public ArrayList m_alCellData;			//セル位置に対応する文字列の情報
		public ArrayList m_alAttrInfo;			//セルの属性（フォント番号、書式情報）
		public ArrayList m_alFontInfo;			//フォント
		public string m_strHeader;				//ヘッダ
		public string m_strFooter;				//フッタ
		public ArrayList m_alViewCanvas;		//ページ内の描画情報
		public string m_strArea;				//印刷範囲
		public string m_strDefFontName;			//デフォルトフォント名
		public double m_dblDefFontPoint;		//デフォルトフォントのポイント
		public int m_nDefFontColor;				//デフォルトフォントの色
		public int m_nDefFontStyle;				//デフォルトフォントのスタイル（斜体・太字）
		public int m_nDefFontULine;				//デフォルトフォントの下線（single or double)
		public Rectangle m_rcMarginOrg;			//印刷有効領域
		public int m_nHeaderOrg;				//ヘッダの有無
		public int m_nFooterOrg;				//フッタの有無
		public int m_nPaperWidthOrg;			//用紙の幅
		public int m_nPaperHeightOrg;			//用紙の高さ
		public int[] m_alWidthOrg;				//表示領域の幅
		public int[] m_alHeightOrg;				//表示領域の高さ
		public string m_strPaperName;			//用紙名
		public bool m_bUserPaper;				//定型サイズ外の用紙を使用か (他プリンタのを見つけた場合！？）
		public ArrayList m_alBreakV;			//垂直方向の用紙バレット
		public ArrayList m_alBreakH;			//水平方向の用紙バレット
		public ArrayList m_alXlsShape;			//グラフォブジェクト
		/// <summary>
		/// The count fields are stored separately from the lists they describe, and Clear does not
		/// reset them.
		/// </summary>
		public int m_nShapeCount;				//グラフォブジェクト数
		//for page arrangement
		public int m_nOrder;					//ページ番号上下か左右か
		public int m_nCenter;					//センタリングの方法
		public Point m_ptOffset;				//ページ原点のオフセット
		public ArrayList m_alCanvasImage;		//埋め込み画像
		public bool m_bIsHiddenSheet;			//非表示シートか
		public bool m_bIsDspZeros;				//"ゼロ"値のセルに0を表示するか
 
		/// <summary>
		/// Empties the sheet's lists and disposes the embedded images. Every list except
		/// m_alCanvasImage is cleared without a null check, so those lists must already be assigned
		/// before this is called.
		/// </summary>
		public void Clear()
		{
			m_alPageRect.Clear();
			m_alCellData.Clear();
			m_alAttrInfo.Clear();
			m_alFontInfo.Clear();
			m_alViewCanvas.Clear();
			m_alBreakV.Clear();
			m_alBreakH.Clear();
			m_alXlsShape.Clear();
			// Images are disposed before the list is emptied. Once cleared, the list no longer
			// holds the references needed to free them.
			if(m_alCanvasImage != null)
			{
				foreach(object aImg in m_alCanvasImage)
				{
					// The switch uses the runtime type's short name. A Bitmap instance matches
					// "Bitmap", and a subclass with another name falls to the default case.
					switch(aImg.GetType().Name)
					{
					case "Bitmap":
					case "Image":
					{
						Image bmp = (Image) aImg;
						bmp.Dispose();
						break;
					}
					case "Metafile":
					{
						System.Drawing.Imaging.Metafile emf = (System.Drawing.Imaging.Metafile) aImg;
						emf.Dispose();
						break;
					}
					// Any other object is disposed by looking up a public method named Dispose
					// through reflection and invoking it with no arguments.
					default:
						try
						{
							Type type = aImg.GetType();
							// If no such method exists, mi is null and the object is skipped.
							// Exceptions from the lookup or the call are caught and ignored, so
							// one failing item does not stop the rest from being disposed.
							MethodInfo mi = type.GetMethod("Dispose");
							if(mi != null)
							{
								mi.Invoke(aImg, null);
							}
						}
						catch
						{
						}
						break;
					}
				}

				// The list object itself is kept and only emptied, so the sheet can be filled
				// again afterwards.
				m_alCanvasImage.Clear();
			}
		}
	};
}
