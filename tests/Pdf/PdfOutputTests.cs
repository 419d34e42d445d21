/*
 * Builds workbooks with XlsCreator, closes them to a PDF file or stream, and then checks the PDF
 * with PdfTool for page count, document info, page size, page text, fonts and images. Some tests
 * also render a page at 72 dpi and sample pixels. Each test instance gets its own temporary
 * directory, which Dispose deletes. Every creator made by NewCreator adds each Error event to
 * errors. Each test follows the same order: create or open a book, set it up, close it with a PDF
 * target, then assert on ErrorNo, errors and the PDF.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExcelCreator;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Tests.Pdf
{
	/// <summary>
	/// Books written to PDF through XlsCreator.CloseBook / CloseBookEx (XlsView -> XlsGraphics -> JalvoRia),
	/// read back from the written PDF with the poppler tools.
	/// </summary>
	public class PdfOutputTests : IDisposable
	{
		/// <summary>
		/// A fresh Guid in "N" form (32 hex digits, no hyphens) gives each test instance its own
		/// folder, so files such as out.pdf or pg*.png never collide between tests.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "pdfout_" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Tests use Assert.Empty to check that no Error event fired, or Assert.Single to check
		/// that exactly one fired and which error it carried.
		/// </summary>
		readonly List<xlErrorNo> errors = new List<xlErrorNo>();

		public PdfOutputTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			// Recursive delete; any failure is swallowed so that cleanup can never fail a test
			// that has already passed.
			try { Directory.Delete(dir, true); }
			catch { }
		}

		string P(string name)
		{
			return Path.Combine(dir, name);
		}

		XlsCreator NewCreator()
		{
			var x = new XlsCreator();
			// The handler is attached before any other call, so errors from CreateBook or OpenBook
			// are recorded as well as errors from CloseBook.
			x.Error += (s, e) => errors.Add(e.ErrorNo);
			return x;
		}

		/// <summary>Text "R{row}C{col}" in every cell of rows x cols on the selected sheet.</summary>
		static void Grid(XlsCreator x, int rows, int cols)
		{
			// Pos takes the column first and the row second, so "R57C0" is the first cell of row
			// 57.
			for (int r = 0; r < rows; r++)
				for (int c = 0; c < cols; c++)
					x.Pos(c, r).Str = "R" + r + "C" + c;
		}

		/// <summary>Two sheets: a sales table (A4 landscape) and a detail list (B4 portrait).</summary>
		static void SalesBook(XlsCreator x)
		{
			x.SheetNo = 0;
			x.SheetName = "売上";
			x.Size(xlOrientation.Landscape, 100, PaperKind.A4);
			x.Margin(20, 20, 20, 20, 10, 10);
			// The test expects these header and footer codes to print as today's date
			// (yyyy/MM/dd), "売上一覧 売上" (sheet name) and "1/2" (page of pages).
			x.Header("&D", "売上一覧 &A", "&P/&N");
			x.Footer("左フッタ", "", "");
			// Merging A1:E1 lets the centred title span the whole table width.
			x.Pos(0, 0, 4, 0).Attr.Joint = true;
			x.Pos(0, 0).Str = "四半期売上表";
			x.Pos(0, 0).Attr.PosHorz = xlPosHorz.xlCenter;
			string[] head = { "支店", "4月", "5月", "6月", "合計" };
			for (int c = 0; c < 5; c++)
				x.Pos(c, 2).Str = head[c];
			// The pixel check at B3 expects this header fill to render blue.
			x.Pos(0, 2, 4, 2).Attr.BackColor = xlColor.LightBlue;
			string[] branch = { "東京", "大阪", "名古屋", "福岡" };
			for (int r = 0; r < 4; r++)
			{
				x.Pos(0, 3 + r).Str = branch[r];
				// Values are 12345.5*(r+1)*c. For r=0, c=1 that is 12345.5, shown as "12,346"
				// under #,##0. For r=3, c=4 it is 12345.5*16 = 197528, shown as "197,528".
				for (int c = 1; c < 5; c++)
					x.Pos(c, 3 + r).Double = 12345.5 * (r + 1) * c;
			}
			x.Pos(1, 3, 4, 6).Attr.Format = "#,##0";
			x.Pos(0, 2, 4, 6).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);
			// The second Box on the same range replaces the Thin outline with Medium. The pixel
			// check at the bottom edge of row 7 expects a dark line there.
			x.Pos(0, 2, 4, 6).Attr.Box(xlBoxType.Box, xlLineStyle.Medium);

			x.SheetNo = 1;
			x.SheetName = "明細";
			x.Size(xlOrientation.Portrait, 100, PaperKind.B4);
			x.Footer("", "明細 &P/&N", "");
			x.Pos(0, 0).Str = "明細番号";
			x.Pos(1, 0).Str = "品名";
			x.Pos(0, 1).Long = 1001;
			x.Pos(1, 1).Str = "ボルト";
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void CloseBook_PdfFile_DrawsEverySheetWithHeaderFooterTitleAndPaper(bool bDelete)
		{
			var x = NewCreator();
			Assert.True(x.CreateBook(P("book.xls"), 2, xlVersion.ver97) >= 0);
			SalesBook(x);
			x.PDF.Title = "売上レポート";
			// With bDelete false the intermediate book.xls must remain after closing; with true it
			// must be gone.
			x.CloseBook(true, P("out.pdf"), bDelete);

			Assert.Equal(xlErrorNo.errNoError, x.ErrorNo);
			Assert.Empty(errors);
			Assert.Equal(!bDelete, File.Exists(P("book.xls")));
			Assert.Equal(2, PdfTool.Pages(P("out.pdf")));
			Assert.Equal("売上レポート", PdfTool.Info(P("out.pdf"), "Title"));
			// A4 is 595 x 842 pt, so landscape gives 842x595. JIS B4 is 257 x 364 mm, which is
			// 728.5 x 1031.8 pt and rounds to 728x1032.
			Assert.Equal("842x595", PdfTool.PageSize(P("out.pdf"), 1));		// A4 landscape
			Assert.Equal("728x1032", PdfTool.PageSize(P("out.pdf"), 2));	// B4 (JIS) portrait, 728.5 x 1031.8

			string p1 = PdfTool.Text(P("out.pdf"), 1);
			foreach (string s in new[] { "四半期売上表", "支店", "名古屋", "12,346", "197,528", "売上一覧 売上", "1/2", "左フッタ", DateTime.Now.ToString("yyyy/MM/dd") })
				Assert.Contains(s, p1);
			string p2 = PdfTool.Text(P("out.pdf"), 2);
			foreach (string s in new[] { "明細番号", "ボルト", "1001", "明細 2/2" })
				Assert.Contains(s, p2);
			// Checks that sheet 0's content is not carried onto sheet 1's page.
			Assert.DoesNotContain("四半期", p2);

			// 72 dpi: one pixel per point. Margins 20 mm, columns 48 pt, rows 12.75 pt.
			PdfTool.Run("pdftoppm", "-r 72 -f 1 -l 1 -png \"" + P("out.pdf") + "\" \"" + P("pg") + "\"");
			using (var bmp = new Bitmap(Directory.GetFiles(dir, "pg*.png").Single()))
			{
				// 20 mm is 20/25.4*72 ≈ 56.7 pt. The top and left margins are equal, so the same
				// offset serves for both.
				float left = 20 / 25.4F * 72, top = left;
				// An x of left + 48*1.7 falls inside column B. A y of top + 12.75*2.5 is the
				// middle of the third row, which holds the filled header. Row 9.5 lies below the
				// table, and row boundary 7 is the bottom edge of the boxed range ending at row
				// index 6.
				Color fill = bmp.GetPixel((int)(left + 48 * 1.7), (int)(top + 12.75 * 2.5));		// B3, filled header
				Color blank = bmp.GetPixel((int)(left + 48 * 1.7), (int)(top + 12.75 * 9.5));	// B10, nothing
				Color line = bmp.GetPixel((int)(left + 48 * 1.7), (int)Math.Round(top + 12.75 * 7));	// bottom outline
				Assert.True(fill.B > 200 && fill.R < 150, "fill " + fill);
				// Only RGB is compared, so the alpha channel of the decoded PNG does not matter.
				Assert.Equal(Color.FromArgb(255, 255, 255), Color.FromArgb(blank.R, blank.G, blank.B));
				Assert.True(line.R < 110 && line.G < 110, "border " + line);
			}
		}

		/// <summary>
		/// The printable width is 595 - 2*56.7 ≈ 481.9 pt, which fits 10 columns of 48 pt. The
		/// height is 842 - 113.4 ≈ 728.6 pt, which fits 57 rows of 12.75 pt. So 80 x 20 cells need
		/// 2 x 2 = 4 pages. Down-then-over puts R57C0 on page 2, while over-then-down puts R0C10
		/// there. The print area 0..9 fits one page. At 45% the sheet is 432 x 459 pt and fits one
		/// page, ending at R79C19. The string "none" never occurs in the text.
		/// </summary>
		public static IEnumerable<object[]> PagingCases()
		{
			// 20 x 80 cells of 48 x 12.75 pt on A4 portrait (margins 20 mm): 10 columns and 57 rows a page.
			yield return new object[] { "default", 4, "R57C0", "R0C10" };
			yield return new object[] { "over then down", 4, "R0C10", "R57C0" };
			yield return new object[] { "print area", 1, "R9C9", "R10C0" };
			yield return new object[] { "scale 45", 1, "R79C19", "none" };
		}

		[Theory]
		[MemberData(nameof(PagingCases))]
		public void CloseBook_LargeSheet_GoesOverPagesBySetup(string setup, int pages, string onPage2OrLast, string absent)
		{
			var x = NewCreator();
			x.CreateBook(P("grid.xls"), 1, xlVersion.ver97);
			x.Size(xlOrientation.Portrait, setup == "scale 45" ? 45 : 100, PaperKind.A4);
			x.Margin(20, 20, 20, 20, 10, 10);
			Grid(x, 80, 20);
			if (setup == "over then down")
				x.PageOrder = xlPageOrder.OverThenDown;
			if (setup == "print area")
				x.PrintArea(0, 0, 9, 9);
			x.CloseBook(true, P("grid.pdf"), false);

			Assert.Equal(xlErrorNo.errNoError, x.ErrorNo);
			Assert.Equal(pages, PdfTool.Pages(P("grid.pdf")));
			// Reads page 2 when there are several pages, or the only page when there is one.
			string text = PdfTool.Text(P("grid.pdf"), Math.Min(2, pages));
			Assert.Contains(onPage2OrLast, text);
			Assert.DoesNotContain(absent, text);
		}

		[Theory]
		[InlineData(false, 2)]
		[InlineData(true, 1)]
		public void OverFit_PullsASlightOverflowOntoThePage(bool overFit, int pages)
		{
			var x = NewCreator();
			x.CreateBook(P("fit.xls"), 1, xlVersion.ver97);
			x.Size(xlOrientation.Portrait, 100, PaperKind.A4);
			x.Margin(20, 20, 20, 20, 10, 10);
			// The 11 columns are 528 pt, more than the 482 pt width. With OverFit the sheet is
			// shrunk onto one page; without it, column 10 spills onto page 2. Either way R0C10
			// must be on the last page.
			Grid(x, 10, 11);	// 11 columns of 48 pt; 10 fit in 482 pt
			x.PDF.OverFit = overFit;
			x.CloseBook(true, P("fit.pdf"), false);

			Assert.Equal(pages, PdfTool.Pages(P("fit.pdf")));
			Assert.Contains("R0C10", PdfTool.Text(P("fit.pdf"), pages));
		}

		[Fact]
		public void CloseBook_ExcelAndPdfStreams_GiveBoth()
		{
			var x = NewCreator();
			// No file name is given, so the book exists only until it is closed to streams.
			Assert.True(x.CreateBook(2, xlVersion.ver97) >= 0);
			SalesBook(x);
			var xls = new MemoryStream();
			var pdf = new MemoryStream();
			x.CloseBook(true, xls, pdf);

			Assert.Equal(xlErrorNo.errNoError, x.ErrorNo);
			// The workbook is parsed from a new stream over the written bytes, so reading starts
			// at offset 0 whatever position the written stream was left at.
			var wb = new HSSFWorkbook(new MemoryStream(xls.ToArray()));
			Assert.Equal("ボルト", wb.GetSheet("明細").GetRow(1).GetCell(1).StringCellValue);
			string path = PdfTool.Save(pdf.ToArray(), dir, "s.pdf");
			Assert.Equal(2, PdfTool.Pages(path));
			Assert.Contains("ボルト", PdfTool.Text(path, 2));
		}

		[Fact]
		public void CloseBookEx_WritesTheNamedBookOnly_TheOtherStaysOpen()
		{
			var x = NewCreator();
			uint a = 0, b = 0;
			// Each CreateBookEx returns its book id through ref. SelectBook then decides which
			// open book Pos writes to.
			x.CreateBookEx(P("a.xls"), 1, xlVersion.ver97, ref a);
			x.CreateBookEx(P("b.xls"), 1, xlVersion.ver97, ref b);
			x.SelectBook(a);
			x.Pos(0, 0).Str = "BookA";
			x.SelectBook(b);
			x.Pos(0, 0).Str = "BookB";

			var xls = new MemoryStream();
			var pdf = new MemoryStream();
			// Only book a is closed here. Its PDF and xls must hold "BookA" and not "BookB", and
			// book b must stay open for further edits.
			x.CloseBookEx(true, a, xls, pdf);
			string pa = PdfTool.Save(pdf.ToArray(), dir, "a.pdf");
			Assert.Contains("BookA", PdfTool.Text(pa));
			Assert.DoesNotContain("BookB", PdfTool.Text(pa));
			Assert.Equal("BookA", new HSSFWorkbook(new MemoryStream(xls.ToArray())).GetSheetAt(0).GetRow(0).GetCell(0).StringCellValue);

			x.SelectBook(b);
			x.Pos(1, 0).Str = "still open";
			x.CloseBookEx(true, b, P("b.pdf"), true);
			Assert.Equal(xlErrorNo.errNoError, x.ErrorNo);
			Assert.Contains("still open", PdfTool.Text(P("b.pdf")));
			// Book b was created to b.xls, so bDelete true removes that file once the PDF is
			// written.
			Assert.False(File.Exists(P("b.xls")));		// bDelete: created to a file
		}

		[Fact]
		public void PdfOptions_InfoAndYenSignAndEmbedFonts()
		{
			string[] plain = Make("plain.pdf", null);
			string[] opts = Make("opts.pdf", x =>
			{
				x.PDF.Title = "題名";
				x.PDF.Author = "作者";
				x.PDF.Subject = "件名";
				x.PDF.Creator = "Creator X";
				x.PDF.Producer = "Producer Y";
				x.PDF.IsReplaceYenSign = true;
				x.PDF.EmbedFonts = new[] { "*" };
			});

			// By default the backslash stays a backslash in the text. With IsReplaceYenSign set,
			// the other PDF must show ¥ in its place.
			Assert.Contains(@"C:\data", PdfTool.Text(P("plain.pdf")));
			Assert.Contains("C:¥data", PdfTool.Text(P("opts.pdf")));
			Assert.Equal(new[] { "題名", "作者", "件名", "Creator X", "Producer Y" },
				new[] { "Title", "Author", "Subject", "Creator", "Producer" }.Select(k => PdfTool.Info(P("opts.pdf"), k)));
			Assert.NotEmpty(plain);
			// In pdffonts rows the columns after the type are emb, sub, uni, object and
			// generation. With no options every font must be neither embedded nor subset. With
			// EmbedFonts "*" every font must be embedded.
			Assert.All(plain, f => Assert.Matches(@"\sno\s+no\s+(yes|no)\s+\d+\s+0\s*$", f));
			Assert.NotEmpty(opts);
			Assert.All(opts, f => Assert.Matches(@"\syes\s+(yes|no)\s+(yes|no)\s+\d+\s+0\s*$", f));
		}

		/// <summary>Writes one small book to PDF with the given options; returns the pdffonts rows.</summary>
		string[] Make(string name, Action<XlsCreator> options)
		{
			var x = NewCreator();
			x.CreateBook(1, xlVersion.ver97);
			x.Pos(0, 0).Str = @"C:\data";
			x.Pos(0, 1).Str = "日本語";
			if (options != null)
				options(x);
			// The xls goes to a throwaway stream and the PDF goes to the named file.
			x.CloseBook(true, new MemoryStream(), P(name));
			Assert.Equal(xlErrorNo.errNoError, x.ErrorNo);
			return PdfTool.Table("pdffonts", P(name));
		}

		/// <summary>A template holding one 40 x 30 picture (noise in the top rows, red below) anchored from B2 to E7.</summary>
		string PictureTemplate()
		{
			var wb = new HSSFWorkbook();
			ISheet sh = wb.CreateSheet("Sheet1");
			sh.CreateRow(0).CreateCell(0).SetCellValue("with picture");
			var png = new MemoryStream();
			// A fixed seed gives the same noise on every run. Noisy rows compress poorly, so the
			// JPEG quality setting visibly changes the PDF size that Quality_SetsTheJpegQuality
			// compares.
			var rnd = new Random(1);
			using (var bmp = new Bitmap(40, 30))
			{
				for (int y = 0; y < 30; y++)
					for (int x = 0; x < 40; x++)
						bmp.SetPixel(x, y, y < 10 ? Color.FromArgb(rnd.Next(256), rnd.Next(256), rnd.Next(256)) : Color.Red);
				bmp.Save(png, ImageFormat.Png);
			}
			int idx = wb.AddPicture(png.ToArray(), PictureType.PNG);
			// The anchor runs from column 1, row 1 to column 4, row 6, both at the cell's top-left
			// corner. The picture therefore covers B2 up to the corner of E7.
			sh.CreateDrawingPatriarch().CreatePicture(new HSSFClientAnchor(0, 0, 0, 0, 1, 1, 4, 6), idx);
			using (var fs = File.Create(P("tpl.xls")))
				wb.Write(fs);
			return P("tpl.xls");
		}

		string PicturePdf(string name, bool drawing, xlImageType type, int quality)
		{
			var x = NewCreator();
			// OpenBook reads the template and writes the result to the first path, here pic.xls.
			Assert.True(x.OpenBook(P(name + ".xls"), PictureTemplate()) >= 0);
			x.PDF.IsDrawingImage = drawing;
			x.PDF.ImageType = type;
			x.PDF.Quality = quality;
			x.CloseBook(true, P(name + ".pdf"), false);
			Assert.Equal(xlErrorNo.errNoError, x.ErrorNo);
			return P(name + ".pdf");
		}

		[Theory]
		[InlineData(true, xlImageType.Flate, "image")]
		[InlineData(true, xlImageType.JPEG, "jpeg")]
		[InlineData(false, xlImageType.Auto, null)]
		public void TemplatePictures_DrawnAsImageTypeSays_UnlessIsDrawingImageFalse(bool drawing, xlImageType type, string encoding)
		{
			string pdf = PicturePdf("pic", drawing, type, 90);
			Assert.Contains("with picture", PdfTool.Text(pdf));
			// Soft-mask entries are dropped so that only the picture itself is counted.
			string[] images = PdfTool.Table("pdfimages", pdf).Where(l => !l.Contains(" smask ")).ToArray();
			if (encoding == null)
			{
				Assert.Empty(images);
				return;
			}
			Assert.Single(images);
			// The expected pdfimages -list columns are width 40, height 30, colour rgb, 3
			// components, 8 bits, then the encoding: "image" for Flate and "jpeg" for JPEG.
			Assert.Matches(@"\s40\s+30\s+rgb\s+3\s+8\s+" + encoding + @"\s", images[0]);
			// drawn from B2 to E7: red at the middle of C4 (72 dpi, default margins 0.75 in / 1 in)
			PdfTool.Run("pdftoppm", "-r 72 -png \"" + pdf + "\" \"" + P("pic") + "\"");
			using (var page = new Bitmap(Directory.GetFiles(dir, "pic*.png").Single()))
			{
				// x = 54 + 120 = 174 pt, the middle of column C. y = 72 + 44.6 ≈ 116.6 pt, the
				// middle of row 4. The picture starts one row down and spans 5 rows (63.75 pt) for
				// its 30 px. Its 10 noise rows end about 34 pt below the sheet top, so the sample
				// at 44.6 pt lies in the red part.
				Color c = page.GetPixel((int)(0.75 * 72 + 48 * 2.5), (int)(72 + 12.75 * 3.5));
				Assert.True(c.R > 200 && c.G < 80, "picture pixel " + c);
			}
		}

		[Fact]
		public void Quality_SetsTheJpegQuality()
		{
			long low = new FileInfo(PicturePdf("q10", true, xlImageType.JPEG, 10)).Length;
			long high = new FileInfo(PicturePdf("q100", true, xlImageType.JPEG, 100)).Length;
			// The 500-byte margin keeps small encoder differences from passing as a quality
			// effect.
			Assert.True(high > low + 500, low + " / " + high);
		}

		[Theory]
		[InlineData(0, 4)]
		[InlineData(1, 1)]
		public void ProgressEvent_ReportsEachPage_StopEndsTheOutput(int stopAt, int pages)
		{
			var x = NewCreator();
			x.CreateBook(1, xlVersion.ver97);
			x.Size(xlOrientation.Portrait, 100, PaperKind.A4);
			x.Margin(20, 20, 20, 20, 10, 10);
			Grid(x, 80, 20);
			var seen = new List<string>();
			// The 80 x 20 grid on A4 with 20 mm margins gives 4 pages. Count starts at 1, so
			// stopAt 0 never stops and all 4 pages are reported. stopAt 1 stops after the first
			// report and leaves one page.
			x.Progress += (s, e) =>
			{
				seen.Add(e.Type + " " + e.Count + "/" + e.Total);
				e.Stop = e.Count == stopAt;
			};
			x.CloseBook(true, new MemoryStream(), P("prog.pdf"));

			// Each report must be "prgPrint n/4", in page order, with no report after Stop.
			Assert.Equal(Enumerable.Range(1, pages).Select(i => "prgPrint " + i + "/4"), seen);
			Assert.Equal(pages, PdfTool.Pages(P("prog.pdf")));
		}

		[Fact]
		public void ProgressDialog_ShowsPages_AndItsCancelStopsTheOutput()
		{
			var x = NewCreator();
			x.CreateBook(1, xlVersion.ver97);
			x.Size(xlOrientation.Portrait, 100, PaperKind.A4);
			// 400 rows with default margins give the 8 pages the dialog text is expected to show.
			Grid(x, 400, 10);
			x.PDF.ProgressDialog = true;
			bool eventRaised = false;
			x.Progress += (s, e) => eventRaised = true;

			string shown = null;
			// A WinForms Timer ticks through this thread's message loop, so the handler runs
			// during CloseBook only while the progress form's messages are being processed.
			var timer = new Timer { Interval = 1 };
			timer.Tick += (s, e) =>
			{
				Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.GetType().Name == "frmProgress");
				Label label = f == null ? null : f.Controls.OfType<Label>().First();
				// The test waits until the label shows a page count ("/") before it clicks Cancel.
				if (label == null || !label.Text.Contains("/"))
					return;
				shown = label.Text;
				// The timer is stopped before the click, so the handler cannot click a second
				// time.
				timer.Stop();
				f.Controls.OfType<Button>().Single().PerformClick();
			};
			timer.Start();
			x.CloseBook(true, new MemoryStream(), P("dlg.pdf"));
			timer.Dispose();

			// With ProgressDialog on, the Progress event must not be raised at all.
			Assert.False(eventRaised);
			Assert.Matches(@"^\d+ / 8 ", shown);
			int pages = PdfTool.Pages(P("dlg.pdf"));
			// Cancel arrives before the last of the 8 pages, so the PDF holds between 1 and 7
			// pages.
			Assert.InRange(pages, 1, 7);
			Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), o => o.GetType().Name == "frmProgress");
		}

		[Theory]
		[InlineData("", xlErrorNo.errInvalidFileName)]
		[InlineData("/nonexistent-dir/x/out.pdf", xlErrorNo.errSaveAbort)]
		public void CloseBook_PdfPathThatCannotBeCreated_RaisesError(string pdf, xlErrorNo expected)
		{
			var x = NewCreator();
			x.CreateBook(1, xlVersion.ver97);
			x.Pos(0, 0).Str = "x";
			x.CloseBook(true, pdf, false);
			Assert.Equal(expected, x.ErrorNo);
			// Assert.Single returns the one recorded error, so this also checks that exactly one
			// Error event fired.
			Assert.Equal(expected, Assert.Single(errors));
			x.CloseBook(true, P("retry.pdf"), false);			// ブックは開いたままなので、正しい名前でもう一度閉じられる
			Assert.Equal(xlErrorNo.errNoError, x.ErrorNo);
			Assert.Equal(1, PdfTool.Pages(P("retry.pdf")));

			uint id = 0;
			// The list is cleared so that the CloseBookEx path's error is counted on its own.
			errors.Clear();
			x.CreateBookEx(1, xlVersion.ver97, ref id);
			x.CloseBookEx(true, id, new MemoryStream(), pdf);
			Assert.Equal(expected, Assert.Single(errors));
		}

		[Fact]
		public void CloseBook_PdfStreamThatCannotBeWritten_RaisesSaveAbort()
		{
			var x = NewCreator();
			x.CreateBook(1, xlVersion.ver97);
			x.Pos(0, 0).Str = "x";
			var xls = new MemoryStream();
			// A MemoryStream made with writable false cannot be written, so the PDF fails with
			// errSaveAbort. The Excel stream must still be filled.
			x.CloseBook(true, xls, new MemoryStream(new byte[0], false));
			Assert.Equal(xlErrorNo.errSaveAbort, Assert.Single(errors));
			Assert.True(xls.Length > 0);
		}
	}
}
