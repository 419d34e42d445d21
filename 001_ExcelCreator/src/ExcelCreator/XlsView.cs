/*
 * Renders the sheets of a workbook into a PDF document. SetData opens the workbook once, taking
 * the engine's LastClosedWorkbook if there is one and otherwise reading the file with NPOI. For
 * each requested sheet it builds an XlsViewSheet with paper, margins, styles, fonts, cells,
 * pictures and page rectangles. TermData totals the visible pages and releases the workbook, and
 * ViewSavePDF then draws each page. The call order is InitData, SetData per sheet, TermData,
 * ViewSavePDF, because the page total used for progress and &N is only set in TermData. Style and
 * font caches, position prefix sums and the cell lookup are fields shared across these methods.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.HSSF.UserModel;
using JalvoRia.PDF;
using JalvoRia.PDF.Objects;

namespace ExcelCreator
{
	/// <summary>
	/// セルのデータ（XlsViewSheet.m_alCellData の要素）
	/// </summary>
	internal class XlsViewCell
	{
		public int m_nCol;						//列
		public int m_nRow;						//行
		public string m_strText;				//表示する文字列（書式適用済み）
		public int m_nAttr;						//属性番号（m_alAttrInfo）
		public int m_nAlign;					//標準の横位置 0:左 1:中央 2:右
		public bool m_bMerged;					//結合セルの一部か
		public Rectangle m_rcMerge;				//結合範囲（X=開始列, Y=開始行, Width=終了列, Height=終了行）
	};

	/// <summary>
	/// セルの属性（XlsViewSheet.m_alAttrInfo の要素）
	/// </summary>
	internal class XlsViewAttr
	{
		public int m_nFont;						//フォント番号（m_alFontInfo）
		public HorizontalAlignment m_nHorz;		//横位置
		public VerticalAlignment m_nVert;		//縦位置
		public bool m_bWrap;					//折り返し
		public bool m_bShrink;					//縮小して全体を表示
		public int m_nRotation;					//回転（-90～90、255 は縦書き）
		public int m_nIndent;					//インデント
		public bool m_bFill;					//塗りつぶしの有無
		public Color m_clrBack;					//塗りつぶしの色
		public BorderStyle[] m_anLine = new BorderStyle[4];	//罫線（左・上・右・下）
		public Color[] m_aclrLine = new Color[4];			//罫線の色
	};

	/// <summary>
	/// フォント（XlsViewSheet.m_alFontInfo の要素）
	/// </summary>
	internal class XlsViewFont
	{
		public string m_strName;
		public float m_fPoint;
		public FontStyle m_nStyle;
		public Color m_clrColor;
	};

	/// <summary>
	/// ブックのビュー。閉じたブックの各シートをエンジン（NPOI のブック）から読み、
	/// XlsViewSheet に用紙・余白・ページ分割・セル情報を詰めて、XlsGraphics（PDF モード）で描画する。
	/// 出力範囲は印刷範囲、なければ A1 から使用範囲（はみ出す文字列・図を含む）まで。非表示のシートは出力しない。
	/// 改ページ位置調整（OverFit）は OverFitScale を参照。長さの単位は twip（1/20 ポイント）。
	/// </summary>
	internal class XlsView
	{
		/// <summary>
		/// All lengths are held in twips: a 10pt value is 200, and dividing by TWIP gives PDF
		/// points.
		/// </summary>
		private const int TWIP = 20;				//1ポイントあたりの twip
		/// <summary>
		/// Applied on both sides, so text needs its own width plus 4pt to fit inside a cell.
		/// </summary>
		private const float CELL_PAD = 2.0F;		//セル内の左右の余白（ポイント）
		/// <summary>
		/// With a base scale of 100 the OverFit search never goes below 90; with a base of 80 it
		/// stops at 72 (80*90/100).
		/// </summary>
		private const int OVERFIT_MIN = 90;		//改ページ位置調整で下げる縮小率の下限（%）

		private XlsCreator m_XlsReport;
		private ArrayList m_alSheet;				//XlsViewSheet（シート順）
		private IWorkbook m_Workbook;				//読み取り中のブック
		private string m_strFileName;
		/// <summary>
		/// Only a workbook read from disk here is closed in TermData; one taken from the engine is
		/// left open.
		/// </summary>
		private bool m_bOwnWorkbook;				//ファイルから開いたブックか
		private DataFormatter m_Formatter;
		private IFormulaEvaluator m_Evaluator;
		/// <summary>
		/// Both tables are reset per sheet in ReadSheet, because the numbers they hand out index
		/// that sheet's own attribute and font lists.
		/// </summary>
		private Hashtable m_htAttr;					//スタイル番号 → 属性番号
		private Hashtable m_htFont;					//フォント番号 → フォント番号（m_alFontInfo）
		private int m_nTotalPage;
		/// <summary>
		/// Built lazily in DrawPage for the sheet held in m_vsCell and dropped after saving;
		/// IsEmpty reads it to decide whether text may spill into a neighbour.
		/// </summary>
		private Hashtable m_htCell;					//描画中のシートのセル（列・行 → XlsViewCell）
		private XlsViewSheet m_vsCell;
		/// <summary>
		/// m_anWidthOf and m_anHeightOf remember which arrays the prefix sums came from, so the
		/// sums are rebuilt only when another sheet's arrays are passed.
		/// </summary>
		private int[] m_anColPos, m_anRowPos;		//列・行の位置（m_anWidthOf, m_anHeightOf の累積）
		private int[] m_anWidthOf, m_anHeightOf;

		private string m_strTitle;
		private string m_strAuthor;
		private string m_strSubject;
		private string m_strCreator;
		private string m_strProducer;
		private xlImageType m_nImageType;
		private string[] m_astrEmbedFonts;
		private int m_nQuality;
		private bool m_bReplaceYenSign;
		private bool m_bDrawingImage;

		public XlsView(XlsCreator report)
		{
			m_XlsReport = report;
			m_alSheet = new ArrayList();
			m_strTitle = m_strAuthor = m_strSubject = m_strCreator = m_strProducer = "";
			m_astrEmbedFonts = null;
			// Default quality given to each drawn picture's image resource in DrawPage.
			m_nQuality = 90;
			m_bReplaceYenSign = false;
			m_bDrawingImage = true;
		}

		//--------------------------------------------------
		// PDF 出力オプション
		//--------------------------------------------------

		public string PDFTitle { set { m_strTitle = value; } }
		public string PDFAuthor { set { m_strAuthor = value; } }
		public string PDFSubject { set { m_strSubject = value; } }
		public string PDFCreator { set { m_strCreator = value; } }
		public string PDFProducer { set { m_strProducer = value; } }
		public xlImageType PDFImageType { set { m_nImageType = value; } }
		public string[] PDFEmbedFonts { set { m_astrEmbedFonts = value; } }
		public int PDFQuality { set { m_nQuality = value; } }
		public bool PDFIsReplaceYenSign { set { m_bReplaceYenSign = value; } }
		public bool PDFIsDrawingImage { set { m_bDrawingImage = value; } }

		//--------------------------------------------------
		// メソッド
		//--------------------------------------------------

		/// <summary>
		/// 保持しているビューデータをすべて解放する
		/// </summary>
		public void AllClose()
		{
			DeleteWorkFile();
		}

		/// <summary>
		/// 選択中（既定）のプリンタ名。ない時は ""
		/// </summary>
		public string GetSelectedPrinter()
		{
			// Any exception while reading printer settings yields "", just as an invalid printer
			// does.
			try
			{
				System.Drawing.Printing.PrinterSettings ps = new System.Drawing.Printing.PrinterSettings();
				return ps.IsValid ? ps.PrinterName : "";
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// フラグのクリア（true: すべてのシート, false: シートごと）
		/// </summary>
		public void InitViewData(bool bAll)
		{
			// With false nothing is cleared, so view sheets keep accumulating in the list.
			if (bAll)
			{
				ClearSheets();
			}
		}

		/// <summary>
		/// 読み取りの準備
		/// </summary>
		public void InitData()
		{
			// Forgetting the workbook makes the next SetData open one again, from the engine or
			// from the file.
			m_Workbook = null;
			m_bOwnWorkbook = false;
			m_nTotalPage = 0;
		}

		/// <summary>
		/// シート nSheet のビューデータを作成する
		/// </summary>
		/// <param name="strFileName">ブックのファイル名（エンジンにブックが残っていない時に読む）</param>
		/// <param name="strPassword">読み取りパスワード</param>
		/// <param name="nSheet">シート番号</param>
		/// <param name="strArea">出力範囲（"" は印刷範囲、なければ使用範囲）</param>
		public void SetData(string strFileName, string strPassword, int nSheet, string strArea)
		{
			// The workbook is opened once and reused for every sheet until TermData clears it.
			if (m_Workbook == null)
			{
				if (!OpenWorkbook(strFileName, strPassword))
					return;
			}
			// A failed open or an out-of-range sheet number adds no view sheet and reports no
			// error.
			if (nSheet < 0 || nSheet >= m_Workbook.NumberOfSheets)
				return;

			XlsViewSheet vs = NewViewSheet();
			ReadSheet(vs, nSheet, strArea);
			m_alSheet.Add(vs);
		}

		/// <summary>
		/// 読み取りの後処理（ページ数の集計）
		/// </summary>
		public void TermData(bool bAll)
		{
			// Hidden sheets are left out, so &N and the progress total match the pages that are
			// actually drawn.
			m_nTotalPage = 0;
			foreach (XlsViewSheet vs in m_alSheet)
			{
				if (!vs.m_bIsHiddenSheet)
					m_nTotalPage += vs.m_nPageRectCount;
			}
			// Errors while closing are swallowed; the reference is cleared either way, so the next
			// SetData opens the workbook again.
			if (m_bOwnWorkbook && m_Workbook != null)
			{
				try { m_Workbook.Close(); }
				catch { }
			}
			m_Workbook = null;
			m_Evaluator = null;
		}

		/// <summary>
		/// ビューデータを PDF にしてストリームへ保存する
		/// </summary>
		public void ViewSavePDF(Stream strm, int nSheetCount)
		{
			try
			{
				using (Document doc = new Document())
				{
					doc.Info.Title = Empty(m_strTitle);
					doc.Info.Author = Empty(m_strAuthor);
					doc.Info.Subject = Empty(m_strSubject);
					doc.Info.Creator = Empty(m_strCreator);
					doc.Info.Producer = Empty(m_strProducer);
					doc.Resources.EmbedFonts = EmbedFontNames();

					int nCount = 0;
					bool bStop = false;
					foreach (XlsViewSheet vs in m_alSheet)
					{
						if (vs.m_bIsHiddenSheet)
							continue;
						// bStop also ends this inner loop, so a cancel takes effect right after
						// the page just drawn.
						for (int i = 0; i < vs.m_nPageRectCount && !bStop; i++)
						{
							nCount++;
							DrawPage(doc, vs, (Rectangle)vs.m_alPageRect[i], nCount);
							// 進行状況（中止されたら、そこまでのページで終える）
							bStop = m_XlsReport.SetProgress(xlProgressType.prgPrint, nCount, m_nTotalPage);
						}
						if (bStop)
							break;
					}

					// nCount stays 0 when every sheet is hidden or has no pages; the first view
					// sheet's paper size is then used, or 595x842 points when the list is empty.
					if (nCount == 0)
					{
						// 出力するセルがない時も白紙 1 ページの PDF にする
						XlsViewSheet vs = m_alSheet.Count > 0 ? (XlsViewSheet)m_alSheet[0] : null;
						doc.AddPage(vs != null ? new SizeF(vs.m_nPaperWidth / (float)TWIP, vs.m_nPaperHeight / (float)TWIP) : new SizeF(595F, 842F)).GetGraphics();
					}

					doc.Save(strm);
					strm.Flush();
				}
			}
			catch (Exception)
			{
				// Any exception while building or saving the document is reported as errSaveAbort
				// and not rethrown.
				m_XlsReport.SetError(xlErrorNo.errSaveAbort);
			}
			// The cell lookup is dropped so a later save rebuilds it from current sheet data.
			m_htCell = null;
			m_vsCell = null;
		}

		private static string Empty(string s)
		{
			return (s == null || s == "") ? null : s;
		}

		/// <summary>
		/// 埋め込むフォント名。その名前のフォントがシステムに無い時は、代わりに使われるフォントも埋め込む
		/// </summary>
		private string[] EmbedFontNames()
		{
			// Null means no embedding list; empty names are skipped, and "*" is kept without a
			// font lookup.
			if (m_astrEmbedFonts == null)
				return null;
			ArrayList al = new ArrayList();
			foreach (string name in m_astrEmbedFonts)
			{
				if (name == null || name == "")
					continue;
				al.Add(name);
				if (name == "*")
					continue;
				try
				{
					// A Font built from a family that is not installed gets a substitute whose
					// Name differs; that substitute is added too, so text drawn with it is
					// embedded as well.
					using (Font f = new Font(name, 10F))
					{
						if (f.Name != name)
							al.Add(f.Name);
					}
				}
				catch
				{
				}
			}
			return (string[])al.ToArray(typeof(string));
		}

		/// <summary>
		/// 作業データ（シートのビューデータと画像）を削除する
		/// </summary>
		public void DeleteWorkFile()
		{
			// Drops the view sheets and the workbook reference without closing the workbook.
			ClearSheets();
			m_Workbook = null;
			m_Evaluator = null;
		}

		//--------------------------------------------------
		// 読み取り
		//--------------------------------------------------

		private void ClearSheets()
		{
			foreach (XlsViewSheet vs in m_alSheet)
				vs.Clear();
			m_alSheet.Clear();
		}

		private bool OpenWorkbook(string strFileName, string strPassword)
		{
			m_strFileName = strFileName;
			m_bOwnWorkbook = false;
			// The engine's last closed workbook takes precedence; the file is read only when there
			// is none and the file exists.
			if (m_XlsReport.XlsCrtR != null)
				m_Workbook = m_XlsReport.XlsCrtR.LastClosedWorkbook;
			if (m_Workbook == null && strFileName != null && File.Exists(strFileName))
			{
				try
				{
					// A non-empty password is placed in NPOI's process-wide Biff8EncryptionKey
					// before the stream is read.
					if (strPassword != null && strPassword != "")
						NPOI.HSSF.Record.Crypto.Biff8EncryptionKey.CurrentUserPassword = strPassword;
					// FileShare.ReadWrite lets the file be opened even while another handle has it
					// open for writing.
					using (FileStream fs = new FileStream(strFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						m_Workbook = WorkbookFactory.Create(fs);
					m_bOwnWorkbook = true;
				}
				catch
				{
					// Any read failure leaves no workbook, so SetData returns without adding a
					// sheet.
					m_Workbook = null;
				}
			}
			if (m_Workbook == null)
				return false;

			// Numbers are formatted using the current culture.
			m_Formatter = new DataFormatter(System.Globalization.CultureInfo.CurrentCulture);
			// Without an evaluator, CellText falls back to each formula's cached result type.
			try { m_Evaluator = m_Workbook.GetCreationHelper().CreateFormulaEvaluator(); }
			catch { m_Evaluator = null; }
			return true;
		}

		private static XlsViewSheet NewViewSheet()
		{
			XlsViewSheet vs = new XlsViewSheet();
			vs.m_alPageRect = new ArrayList();
			vs.m_alCellData = new ArrayList();
			vs.m_alAttrInfo = new ArrayList();
			vs.m_alFontInfo = new ArrayList();
			vs.m_alViewCanvas = new ArrayList();
			vs.m_alBreakV = new ArrayList();
			vs.m_alBreakH = new ArrayList();
			vs.m_alXlsShape = new ArrayList();
			vs.m_alCanvasImage = new ArrayList();
			// 72 * TWIP = 1440 units per inch, which matches the twip unit used for every length.
			vs.m_nResolution = 72 * TWIP;
			return vs;
		}

		/// <summary>
		/// シートを読んで XlsViewSheet を埋める
		/// </summary>
		private void ReadSheet(XlsViewSheet vs, int nSheet, string strArea)
		{
			IWorkbook wb = m_Workbook;
			ISheet sh = wb.GetSheetAt(nSheet);
			IPrintSetup ps = sh.PrintSetup;
			m_htAttr = new Hashtable();
			m_htFont = new Hashtable();

			vs.m_strSheetName = sh.SheetName;
			// Hidden and very hidden sheets are still read, but they are skipped when pages are
			// counted and drawn.
			vs.m_bIsHiddenSheet = wb.IsSheetHidden(nSheet) || wb.IsSheetVeryHidden(nSheet);
			vs.m_bIsDspZeros = sh.DisplayZeros;

			// 既定のフォント
			IFont df = wb.GetFontAt(0);
			vs.m_strDefFontName = df.FontName;
			vs.m_dblDefFontPoint = df.FontHeightInPoints;
			vs.m_nDefFontColor = 0;
			vs.m_nDefFontStyle = 0;
			vs.m_nDefFontULine = 0;

			// 用紙
			vs.m_nPaperSize = ps.PaperSize;
			SizeF mm = PaperMillimeter(ps.PaperSize);
			// The paper number is cast to PaperKind only for a display name; a number PaperKind
			// does not define gives its numeric string.
			vs.m_strPaperName = ((System.Drawing.Printing.PaperKind)ps.PaperSize).ToString();
			vs.m_bUserPaper = false;
			vs.m_nOrientation = ps.Landscape ? (int)xlOrientation.Landscape : (int)xlOrientation.Portrait;
			// Sizes are portrait and are swapped for landscape: 210x297mm gives 11906 x 16838
			// twips, and landscape gives 16838 x 11906.
			int nW = MmToTwip(mm.Width), nH = MmToTwip(mm.Height);
			vs.m_nPaperWidth = ps.Landscape ? nH : nW;
			vs.m_nPaperHeight = ps.Landscape ? nW : nH;
			vs.m_nPaperWidthOrg = vs.m_nPaperWidth;
			vs.m_nPaperHeightOrg = vs.m_nPaperHeight;

			// 余白（インチ）
			int nLeft = InchToTwip(sh.GetMargin(MarginType.LeftMargin));
			int nRight = InchToTwip(sh.GetMargin(MarginType.RightMargin));
			int nTop = InchToTwip(sh.GetMargin(MarginType.TopMargin));
			int nBottom = InchToTwip(sh.GetMargin(MarginType.BottomMargin));
			// The printable area is the paper minus the margins, floored at 20 twips so later
			// divisions never see zero. For example, 0.75in side margins on an 11906-twip width
			// give 11906 - 1080 - 1080 = 9746.
			vs.m_rcMargin = new Rectangle(nLeft, nTop,
				Math.Max(TWIP, vs.m_nPaperWidth - nLeft - nRight), Math.Max(TWIP, vs.m_nPaperHeight - nTop - nBottom));
			vs.m_rcMarginOrg = vs.m_rcMargin;
			vs.m_nHeader = vs.m_nHeaderOrg = InchToTwip(ps.HeaderMargin);
			vs.m_nFooter = vs.m_nFooterOrg = InchToTwip(ps.FooterMargin);
			// Sections are rejoined with &L/&C/&R codes for SplitSections; when all sections are
			// empty the result is exactly "&L&C&R", which DrawHeaderFooter skips.
			vs.m_strHeader = "&L" + sh.Header.Left + "&C" + sh.Header.Center + "&R" + sh.Header.Right;
			vs.m_strFooter = "&L" + sh.Footer.Left + "&C" + sh.Footer.Center + "&R" + sh.Footer.Right;

			vs.m_nOrder = ps.LeftToRight ? (int)xlPageOrder.OverThenDown : (int)xlPageOrder.DownThenOver;
			vs.m_nCenter = (sh.HorizontallyCenter ? (int)xlPageCenter.Horizontal : 0) | (sh.VerticallyCenter ? (int)xlPageCenter.Vertical : 0);
			// Scales outside 10 to 400 percent are treated as 100.
			vs.m_nScale = (ps.Scale >= 10 && ps.Scale <= 400) ? ps.Scale : 100;

			// 出力範囲
			CellRangeAddress area = null;
			// An empty requested range falls back to the workbook's print area for this sheet.
			if (strArea == null || strArea == "")
				strArea = wb.GetPrintArea(nSheet);
			if (strArea != null && strArea != "")
			{
				// Only the first of several comma-separated ranges is used, with the sheet prefix
				// and $ signs removed: "Sheet1!$A$1:$D$20,Sheet1!$F$1:$F$5" becomes "A1:D20".
				string s = strArea.Split(',')[0];
				if (s.IndexOf('!') >= 0)
					s = s.Substring(s.LastIndexOf('!') + 1);
				// A range that cannot be parsed leaves area null, which then means the used range.
				try { area = CellRangeAddress.ValueOf(s.Replace("$", "")); }
				catch { area = null; }
			}
			vs.m_strArea = area != null ? area.FormatAsString() : "";

			// 画像
			ReadPictures(vs, sh);

			// セル
			int nMaxRow = -1, nMaxCol = -1;
			ReadCells(vs, sh, area, ref nMaxRow, ref nMaxCol);
			// Without an explicit range, the range starts at A1 and grows to cover kept cells,
			// merged regions, picture anchors and left-aligned text spilling to the right.
			if (area == null)
			{
				for (int i = 0; i < sh.NumMergedRegions; i++)
				{
					CellRangeAddress m = sh.GetMergedRegion(i);
					nMaxRow = Math.Max(nMaxRow, m.LastRow);
					nMaxCol = Math.Max(nMaxCol, m.LastColumn);
				}
				foreach (XlsShape shape in vs.m_alXlsShape)
				{
					nMaxCol = Math.Max(nMaxCol, shape.m_rectRelative.Right);
					nMaxRow = Math.Max(nMaxRow, shape.m_rectRelative.Bottom);
				}
				nMaxCol = Math.Max(nMaxCol, OverflowColumn(vs, sh));
				// If nothing was found, both maxima stay -1 and area stays null, so the sheet gets
				// no pages.
				area = (nMaxRow < 0 || nMaxCol < 0) ? null : new CellRangeAddress(0, nMaxRow, 0, nMaxCol);
			}
			vs.m_ptOffset = area != null ? new Point(area.FirstColumn, area.FirstRow) : new Point(0, 0);

			// 列幅・行の高さ（非表示は 0）
			int nCols = area != null ? area.LastColumn + 1 : 0;
			int nRows = area != null ? area.LastRow + 1 : 0;
			foreach (XlsShape shape in vs.m_alXlsShape)
			{
				nCols = Math.Max(nCols, shape.m_rectRelative.Right + 1);
				nRows = Math.Max(nRows, shape.m_rectRelative.Bottom + 1);
			}
			vs.m_alWidth = new int[nCols];
			vs.m_alHeight = new int[nRows];
			for (int c = 0; c < nCols; c++)
				vs.m_alWidth[c] = sh.IsColumnHidden(c) ? 0 : (int)Math.Round(sh.GetColumnWidthInPixels(c) * 15);
			for (int r = 0; r < nRows; r++)
			{
				IRow row = sh.GetRow(r);
				// Rows not stored in the sheet take the default height, and zero-height rows
				// become 0; a 15pt row is 300 twips.
				float h = row != null ? (row.ZeroHeight ? 0 : row.HeightInPoints) : sh.DefaultRowHeightInPoints;
				vs.m_alHeight[r] = (int)Math.Round(h * TWIP);
			}
			vs.m_alWidthOrg = (int[])vs.m_alWidth.Clone();
			vs.m_alHeightOrg = (int[])vs.m_alHeight.Clone();
			foreach (XlsShape shape in vs.m_alXlsShape)
				shape.m_rcRect = AnchorRect(vs, shape.m_rectRelative, shape.m_rcRect);

			// 改ページ（指定した行・列の後ろで改ページ）
			foreach (int r in sh.RowBreaks)
				vs.m_alBreakH.Add(r + 1);
			foreach (int c in sh.ColumnBreaks)
				vs.m_alBreakV.Add(c + 1);

			// Fit-to-page takes priority over OverFit; with no range neither runs and no pages are
			// made.
			if (area != null)
			{
				// ページに収める時の縮小率
				if (sh.FitToPage && (ps.FitWidth > 0 || ps.FitHeight > 0))
					vs.m_nScale = FitScale(vs, area, ps.FitWidth, ps.FitHeight);
				else if (m_XlsReport.OverFit)
					vs.m_nScale = OverFitScale(vs, area);
				MakePages(vs, area, vs.m_nScale);
			}
			vs.m_nPageRectCount = vs.m_alPageRect.Count;
			vs.m_nDataCount = vs.m_alCellData.Count;
			vs.m_nAttrCount = vs.m_alAttrInfo.Count;
			vs.m_nFontCount = vs.m_alFontInfo.Count;
			vs.m_nShapeCount = vs.m_alXlsShape.Count;
		}

		/// <summary>
		/// セルの文字列と属性を読む。area が null の時は使用範囲を返す
		/// </summary>
		private void ReadCells(XlsViewSheet vs, ISheet sh, CellRangeAddress area, ref int nMaxRow, ref int nMaxCol)
		{
			// 結合セル
			ArrayList alMerge = new ArrayList();
			// Merged regions are collected once per sheet and tested against every cell.
			for (int i = 0; i < sh.NumMergedRegions; i++)
				alMerge.Add(sh.GetMergedRegion(i));

			IEnumerator rows = sh.GetRowEnumerator();
			while (rows.MoveNext())
			{
				IRow row = (IRow)rows.Current;
				// Rows and cells outside the range are skipped; with no range every stored cell is
				// considered.
				if (area != null && (row.RowNum < area.FirstRow || row.RowNum > area.LastRow))
					continue;
				foreach (ICell cell in row.Cells)
				{
					if (area != null && (cell.ColumnIndex < area.FirstColumn || cell.ColumnIndex > area.LastColumn))
						continue;
					XlsViewCell vc = new XlsViewCell();
					vc.m_nCol = cell.ColumnIndex;
					vc.m_nRow = cell.RowIndex;
					// The style is registered before the text so the check below can tell whether
					// an empty cell still shows a fill or a border.
					vc.m_nAttr = GetAttr(vs, cell.CellStyle);
					vc.m_strText = CellText(vs, cell, ref vc.m_nAlign);
					XlsViewAttr attr = (XlsViewAttr)vs.m_alAttrInfo[vc.m_nAttr];
					bool bLine = attr.m_bFill || attr.m_anLine[0] != BorderStyle.None || attr.m_anLine[1] != BorderStyle.None
						|| attr.m_anLine[2] != BorderStyle.None || attr.m_anLine[3] != BorderStyle.None;
					foreach (CellRangeAddress m in alMerge)
					{
						if (m.IsInRange(vc.m_nRow, vc.m_nCol))
						{
							vc.m_bMerged = true;
							// Width and Height hold the last column and last row, not sizes: B2:D3
							// is stored as (1,1,3,2).
							vc.m_rcMerge = new Rectangle(m.FirstColumn, m.FirstRow, m.LastColumn, m.LastRow);
							break;
						}
					}
					// Cells with no text and no fill or border are dropped; only kept cells extend
					// the used range.
					if (vc.m_strText == "" && !bLine)
						continue;
					vs.m_alCellData.Add(vc);
					nMaxRow = Math.Max(nMaxRow, vc.m_nRow);
					nMaxCol = Math.Max(nMaxCol, vc.m_nCol);
				}
			}
		}

		/// <summary>
		/// 左詰めの文字列が右の空いたセルへはみ出して届く最後の列（使用範囲に含める）
		/// </summary>
		private int OverflowColumn(XlsViewSheet vs, ISheet sh)
		{
			int nMax = -1;
			foreach (XlsViewCell vc in vs.m_alCellData)
			{
				XlsViewAttr attr = (XlsViewAttr)vs.m_alAttrInfo[vc.m_nAttr];
				// Only text that is left-aligned under General alignment, unmerged, unwrapped,
				// unshrunk and unrotated can spill to the right here.
				if (vc.m_strText == "" || vc.m_bMerged || vc.m_nAlign != 0 || attr.m_bWrap || attr.m_bShrink || attr.m_nRotation != 0
					|| (attr.m_nHorz != HorizontalAlignment.General && attr.m_nHorz != HorizontalAlignment.Left))
					continue;
				XlsViewFont vf = (XlsViewFont)vs.m_alFontInfo[attr.m_nFont];
				// fRest is how far the text reaches past its own column, in points. For example,
				// 20 half-width characters at 11pt need 20*6.05+4 = 125pt; in a 64-pixel column
				// (48pt), fRest is 77pt.
				float fRest = TextWidth(vc.m_strText, vf.m_fPoint) + CELL_PAD * 2 + attr.m_nIndent * vf.m_fPoint - (float)sh.GetColumnWidthInPixels(vc.m_nCol) * 0.75F;
				IRow row = sh.GetRow(vc.m_nRow);
				int c = vc.m_nCol;
				// The walk stops at the first non-blank cell or at column 255; hidden columns are
				// crossed without using up fRest.
				while (fRest > 0 && c < 255)
				{
					ICell next = row.GetCell(c + 1);
					if (next != null && next.CellType != CellType.Blank)
						break;
					c++;
					fRest -= sh.IsColumnHidden(c) ? 0 : (float)sh.GetColumnWidthInPixels(c) * 0.75F;
				}
				nMax = Math.Max(nMax, c);
			}
			return nMax;
		}

		/// <summary>
		/// セルの表示文字列（数値の書式を適用）と標準の横位置
		/// </summary>
		private string CellText(XlsViewSheet vs, ICell cell, ref int nAlign)
		{
			CellType type = cell.CellType;
			if (type == CellType.Formula)
			{
				// Formulas are evaluated to learn their result type; if evaluation throws, the
				// cached type is used instead.
				try { type = m_Evaluator != null ? m_Evaluator.EvaluateFormulaCell(cell) : cell.CachedFormulaResultType; }
				catch { type = cell.CachedFormulaResultType; }
			}
			// nAlign is the General alignment for the value type: 0 (left) for text, 2 (right) for
			// numbers, 1 (center) for booleans and errors.
			nAlign = 0;
			string s = "";
			try
			{
				switch (type)
				{
				case CellType.Numeric:
					nAlign = 2;
					// With zero display off, a numeric zero yields "", and ReadCells then drops
					// the cell unless it has a fill or a border.
					if (!vs.m_bIsDspZeros && cell.NumericCellValue == 0)
						return "";
					s = m_Formatter.FormatCellValue(cell, null);
					break;
				case CellType.Boolean:
					nAlign = 1;
					s = cell.BooleanCellValue ? "TRUE" : "FALSE";
					break;
				case CellType.Error:
					nAlign = 1;
					s = FormulaError.ForInt(cell.ErrorCellValue).String;
					break;
				case CellType.String:
					s = cell.StringCellValue;
					break;
				}
			}
			catch
			{
				// Any failure reading the typed value falls back to the cell's ToString; blank
				// cells yield "".
				s = cell.ToString();
			}
			if (s == null)
				s = "";
			if (m_bReplaceYenSign)
				s = s.Replace('\\', '\u00A5');
			return s;
		}

		/// <summary>
		/// スタイルの属性番号（初めてのスタイルは登録する）
		/// </summary>
		private int GetAttr(XlsViewSheet vs, ICellStyle st)
		{
			// Styles are cached by the workbook's style index, so cells sharing a style share one
			// attribute entry.
			object o = m_htAttr[st.Index];
			if (o != null)
				return (int)o;

			XlsViewAttr attr = new XlsViewAttr();
			attr.m_nFont = GetFont(vs, st.GetFont(m_Workbook));
			attr.m_nHorz = st.Alignment;
			attr.m_nVert = st.VerticalAlignment;
			attr.m_bWrap = st.WrapText;
			attr.m_bShrink = st.ShrinkToFit;
			attr.m_nRotation = st.Rotation;
			attr.m_nIndent = st.Indention;
			attr.m_bFill = st.FillPattern != FillPattern.NoFill;
			if (attr.m_bFill)
			{
				// Solid fills use the foreground colour; other patterns start from the background
				// colour, with white as the default.
				short nColor = st.FillPattern == FillPattern.SolidForeground ? st.FillForegroundColor : st.FillBackgroundColor;
				attr.m_clrBack = PaletteColor(nColor, Color.White);
				if (st.FillPattern != FillPattern.SolidForeground)
				{
					// 網掛けは前景色と背景色の中間色で塗る
					Color c2 = PaletteColor(st.FillForegroundColor, Color.Black);
					// Patterned fills are approximated by averaging the two colours: a white
					// background with a black foreground gives (127,127,127).
					attr.m_clrBack = Color.FromArgb((attr.m_clrBack.R + c2.R) / 2, (attr.m_clrBack.G + c2.G) / 2, (attr.m_clrBack.B + c2.B) / 2);
				}
			}
			// Borders are stored in the order left, top, right, bottom, which DrawBorders depends
			// on.
			attr.m_anLine[0] = st.BorderLeft;
			attr.m_anLine[1] = st.BorderTop;
			attr.m_anLine[2] = st.BorderRight;
			attr.m_anLine[3] = st.BorderBottom;
			attr.m_aclrLine[0] = PaletteColor(st.LeftBorderColor, Color.Black);
			attr.m_aclrLine[1] = PaletteColor(st.TopBorderColor, Color.Black);
			attr.m_aclrLine[2] = PaletteColor(st.RightBorderColor, Color.Black);
			attr.m_aclrLine[3] = PaletteColor(st.BottomBorderColor, Color.Black);

			vs.m_alAttrInfo.Add(attr);
			m_htAttr[st.Index] = vs.m_alAttrInfo.Count - 1;
			return vs.m_alAttrInfo.Count - 1;
		}

		private int GetFont(XlsViewSheet vs, IFont f)
		{
			// Fonts are cached by workbook font index; the returned value is the position in this
			// sheet's font list.
			object o = m_htFont[f.Index];
			if (o != null)
				return (int)o;

			XlsViewFont vf = new XlsViewFont();
			vf.m_strName = f.FontName;
			vf.m_fPoint = (float)f.FontHeightInPoints;
			// Every underline type is reduced to plain Underline.
			vf.m_nStyle = (f.IsBold ? FontStyle.Bold : 0) | (f.IsItalic ? FontStyle.Italic : 0)
				| (f.Underline != FontUnderlineType.None ? FontStyle.Underline : 0) | (f.IsStrikeout ? FontStyle.Strikeout : 0);
			vf.m_clrColor = PaletteColor(f.Color, Color.Black);
			vs.m_alFontInfo.Add(vf);
			m_htFont[f.Index] = vs.m_alFontInfo.Count - 1;
			return vs.m_alFontInfo.Count - 1;
		}

		/// <summary>
		/// パレット番号の色（自動・未定義は clrDefault）
		/// </summary>
		private Color PaletteColor(short nIndex, Color clrDefault)
		{
			HSSFWorkbook hwb = m_Workbook as HSSFWorkbook;
			// Only binary workbooks have a palette; other workbook types and the listed special
			// indexes get the default colour.
			if (hwb == null || nIndex == 0x7FFF || nIndex == 64 || nIndex == 65)
				return clrDefault;
			NPOI.HSSF.Util.HSSFColor c = hwb.GetCustomPalette().GetColor(nIndex);
			// Indexes missing from the palette also get the default colour.
			if (c == null)
				return clrDefault;
			byte[] rgb = c.RGB;
			return Color.FromArgb(rgb[0], rgb[1], rgb[2]);
		}

		/// <summary>
		/// 図（画像）を読む。m_rectRelative にアンカーのセル範囲、m_rcRect にセル内のずれ（1/1024 列、1/256 行）
		/// </summary>
		private void ReadPictures(XlsViewSheet vs, ISheet sh)
		{
			// With image drawing off, no pictures are read, so they neither draw nor widen the
			// used range.
			if (!m_bDrawingImage)
				return;
			// Only pictures with a client anchor on a binary-format drawing are taken; all other
			// shapes are skipped.
			HSSFPatriarch patr = sh.DrawingPatriarch as HSSFPatriarch;
			if (patr == null)
				return;
			foreach (HSSFShape s in patr.Children)
			{
				HSSFPicture pic = s as HSSFPicture;
				HSSFClientAnchor a = s.Anchor as HSSFClientAnchor;
				if (pic == null || a == null)
					continue;
				Image img;
				// Pictures whose data cannot be decoded as an image are skipped.
				try { img = Image.FromStream(new MemoryStream(pic.PictureData.Data)); }
				catch { continue; }
				XlsShape shape = new XlsShape();
				shape.m_bImage = true;
				shape.m_Image = img;
				shape.m_rectRelative = Rectangle.FromLTRB(a.Col1, a.Row1, a.Col2, a.Row2);
				// Holds the raw in-cell offsets until ReadSheet replaces them with the twip
				// rectangle from AnchorRect.
				shape.m_rcRect = Rectangle.FromLTRB(a.Dx1, a.Dy1, a.Dx2, a.Dy2);
				vs.m_alXlsShape.Add(shape);
				vs.m_alCanvasImage.Add(img);
			}
		}

		/// <summary>
		/// アンカーからシート上の矩形（twip）を求める
		/// </summary>
		private Rectangle AnchorRect(XlsViewSheet vs, Rectangle cells, Rectangle d)
		{
			// Offsets are fractions of the anchor cell, 1024 steps across a column and 256 down a
			// row, clamped to the last step. A 1200-twip column with an offset of 512 puts x at
			// the column start plus 600.
			int x1 = ColPos(vs, cells.Left) + (int)((long)ColWidth(vs, cells.Left) * Math.Min(d.Left, 1023) / 1024);
			int y1 = RowPos(vs, cells.Top) + (int)((long)RowHeight(vs, cells.Top) * Math.Min(d.Top, 255) / 256);
			int x2 = ColPos(vs, cells.Right) + (int)((long)ColWidth(vs, cells.Right) * Math.Min(d.Right, 1023) / 1024);
			int y2 = RowPos(vs, cells.Bottom) + (int)((long)RowHeight(vs, cells.Bottom) * Math.Min(d.Bottom, 255) / 256);
			// Width and height are forced to at least one twip.
			return Rectangle.FromLTRB(x1, y1, Math.Max(x1 + 1, x2), Math.Max(y1 + 1, y2));
		}

		//--------------------------------------------------
		// ページ分割
		//--------------------------------------------------

		private static int ColWidth(XlsViewSheet vs, int c) { return c < vs.m_alWidth.Length ? vs.m_alWidth[c] : 0; }
		/// <summary>
		/// Indexes beyond the arrays count as zero size, so anchors or ranges past the measured
		/// area add nothing.
		/// </summary>
		private static int RowHeight(XlsViewSheet vs, int r) { return r < vs.m_alHeight.Length ? vs.m_alHeight[r] : 0; }

		private int ColPos(XlsViewSheet vs, int c)
		{
			// This is a reference comparison: the sums are rebuilt only when a different array is
			// passed, which happens when drawing moves to another sheet.
			if (m_anWidthOf != vs.m_alWidth)
			{
				m_anColPos = Prefix(vs.m_alWidth);
				m_anWidthOf = vs.m_alWidth;
			}
			// Positions past the end clamp to the total width.
			return m_anColPos[Math.Min(c, m_anColPos.Length - 1)];
		}

		private int RowPos(XlsViewSheet vs, int r)
		{
			if (m_anHeightOf != vs.m_alHeight)
			{
				m_anRowPos = Prefix(vs.m_alHeight);
				m_anHeightOf = vs.m_alHeight;
			}
			return m_anRowPos[Math.Min(r, m_anRowPos.Length - 1)];
		}

		/// <summary>
		/// 先頭からの位置（要素 i は 0～i-1 の和）
		/// </summary>
		private static int[] Prefix(int[] size)
		{
			// Widths {100, 200, 300} give positions {0, 100, 300, 600}; the extra last element is
			// the total.
			int[] pos = new int[size.Length + 1];
			for (int i = 0; i < size.Length; i++)
				pos[i + 1] = pos[i] + size[i];
			return pos;
		}

		/// <summary>
		/// 列（行）を用紙の幅（高さ）ごとに区切る。戻り値は各ページの先頭の列（行）
		/// </summary>
		private static ArrayList Split(int[] size, int nFirst, int nLast, long nAvail, ArrayList alBreak)
		{
			// With widths {400, 400, 400}, first 0, last 2 and 1000 available, columns 0 and 1 use
			// 800 and column 2 would reach 1200, so the page starts are {0, 2}.
			ArrayList al = new ArrayList();
			long nUsed = 0;
			al.Add(nFirst);
			for (int i = nFirst; i <= nLast; i++)
			{
				int w = i < size.Length ? size[i] : 0;
				// A manual break at the first index is ignored, because a page already starts
				// there.
				bool bBreak = i > nFirst && alBreak.Contains(i);
				// The width check never starts a page at an index that already starts one, so a
				// column wider than the page still gets a page of its own.
				if (!bBreak && i > (int)al[al.Count - 1] && nUsed + w > nAvail)
					bBreak = true;
				if (bBreak && i > (int)al[al.Count - 1])
				{
					al.Add(i);
					nUsed = 0;
				}
				nUsed += w;
			}
			return al;
		}

		/// <summary>
		/// 出力範囲をページに分ける（ページの順序を守る）
		/// </summary>
		private static void MakePages(XlsViewSheet vs, CellRangeAddress area, int nScale)
		{
			// Available space is divided by the scale: at 80 percent, a 9746-twip printable width
			// holds 12182 twips of sheet.
			long nAvailW = (long)vs.m_rcMargin.Width * 100 / nScale;
			long nAvailH = (long)vs.m_rcMargin.Height * 100 / nScale;
			ArrayList alCol = Split(vs.m_alWidth, area.FirstColumn, area.LastColumn, nAvailW, vs.m_alBreakV);
			ArrayList alRow = Split(vs.m_alHeight, area.FirstRow, area.LastRow, nAvailH, vs.m_alBreakH);
			// A closing boundary past the last column and row is added, so page band k spans
			// entries k to k+1.
			alCol.Add(area.LastColumn + 1);
			alRow.Add(area.LastRow + 1);

			vs.m_alPageRect.Clear();
			// OverThenDown walks columns inside each row band; DownThenOver walks rows inside each
			// column band. With 2 column bands and 3 row bands, DownThenOver yields (c0,r0),
			// (c0,r1), (c0,r2), (c1,r0) and so on.
			int nOuter = vs.m_nOrder == (int)xlPageOrder.OverThenDown ? alRow.Count - 1 : alCol.Count - 1;
			int nInner = vs.m_nOrder == (int)xlPageOrder.OverThenDown ? alCol.Count - 1 : alRow.Count - 1;
			for (int o = 0; o < nOuter; o++)
			{
				for (int i = 0; i < nInner; i++)
				{
					int c = vs.m_nOrder == (int)xlPageOrder.OverThenDown ? i : o;
					int r = vs.m_nOrder == (int)xlPageOrder.OverThenDown ? o : i;
					int sc = (int)alCol[c], ec = (int)alCol[c + 1];
					int sr = (int)alRow[r], er = (int)alRow[r + 1];
					// Page rectangles hold the start column and row and their counts in cells, not
					// twips.
					vs.m_alPageRect.Add(new Rectangle(sc, sr, ec - sc, er - sr));
				}
			}
		}

		/// <summary>
		/// Returns the number of page starts along one axis at the given scale, without the closing
		/// boundary MakePages adds.
		/// </summary>
		private static int PageCount(XlsViewSheet vs, CellRangeAddress area, int nScale, bool bCol)
		{
			if (bCol)
				return Split(vs.m_alWidth, area.FirstColumn, area.LastColumn, (long)vs.m_rcMargin.Width * 100 / nScale, vs.m_alBreakV).Count;
			return Split(vs.m_alHeight, area.FirstRow, area.LastRow, (long)vs.m_rcMargin.Height * 100 / nScale, vs.m_alBreakH).Count;
		}

		/// <summary>
		/// 改ページ位置調整：少し（縮小率で 1 割以内）はみ出した列・行のためにページが増える時は、
		/// 縮小率をその分だけ下げて、はみ出した列・行を前のページに収める
		/// </summary>
		private static int OverFitScale(XlsViewSheet vs, CellRangeAddress area)
		{
			int nScale = vs.m_nScale;
			int nMin = nScale * OVERFIT_MIN / 100;
			int nBest = nScale;
			for (int b = 0; b < 2; b++)
			{
				bool bCol = b == 0;
				// If shrinking to the floor does not cut pages on this axis, the axis leaves the
				// scale alone.
				int nFew = PageCount(vs, area, nMin, bCol);
				if (nFew >= PageCount(vs, area, nScale, bCol))
					continue;
				int s = nScale;
				// Steps down one percent at a time to the highest scale that reaches the reduced
				// count, and the smaller result of the two axes wins. If the columns need 3 pages
				// at 100, 2 at 90, and first reach 2 at 96, the result is 96.
				while (s > nMin && PageCount(vs, area, s, bCol) > nFew)
					s--;
				nBest = Math.Min(nBest, s);
			}
			return nBest;
		}

		/// <summary>
		/// 横 nFitW ページ・縦 nFitH ページに収まる縮小率
		/// </summary>
		private static int FitScale(XlsViewSheet vs, CellRangeAddress area, int nFitW, int nFitH)
		{
			// Starts at 100 and lowers by one percent until the requested counts fit, stopping at
			// 10, so fitting never enlarges; a count of zero leaves that axis free.
			int nScale = 100;
			while (nScale > 10 && ((nFitW > 0 && PageCount(vs, area, nScale, true) > nFitW)
				|| (nFitH > 0 && PageCount(vs, area, nScale, false) > nFitH)))
				nScale--;
			return nScale;
		}

		//--------------------------------------------------
		// 描画
		//--------------------------------------------------

		/// <summary>
		/// 1 ページを描画する
		/// </summary>
		private void DrawPage(Document doc, XlsViewSheet vs, Rectangle rcPage, int nPageNo)
		{
			// The page size is the paper size in points: 11906 twips become 595.3pt.
			PageObject page = doc.AddPage(new SizeF(vs.m_nPaperWidth / (float)TWIP, vs.m_nPaperHeight / (float)TWIP));
			XlsGraphics g = new XlsGraphics(null, page.GetGraphics(), doc, 1);
			g.ImageType = (ImageObject.ImageType)m_nImageType;

			// ページ内の列・行の位置（シートの原点から、twip）
			int x0 = ColPos(vs, rcPage.Left), y0 = RowPos(vs, rcPage.Top);
			int w = ColPos(vs, rcPage.Right) - x0, h = RowPos(vs, rcPage.Bottom) - y0;
			float fScale = vs.m_nScale / 100F;
			float fLeft = vs.m_rcMargin.Left / (float)TWIP, fTop = vs.m_rcMargin.Top / (float)TWIP;
			// Centring uses the scaled content size; content larger than the printable area is
			// never shifted left or up.
			if ((vs.m_nCenter & (int)xlPageCenter.Horizontal) != 0)
				fLeft += Math.Max(0, (vs.m_rcMargin.Width - w * fScale) / 2 / TWIP);
			if ((vs.m_nCenter & (int)xlPageCenter.Vertical) != 0)
				fTop += Math.Max(0, (vs.m_rcMargin.Height - h * fScale) / 2 / TWIP);

			// ヘッダ・フッタ（縮小しない）
			DrawHeaderFooter(g, vs, nPageNo);

			// シートの座標（ポイント）で描く
			g.TranslateTransform(fLeft, fTop);
			g.ScaleTransform(fScale, fScale);
			g.TranslateTransform(-x0 / (float)TWIP, -y0 / (float)TWIP);
			// The page's cells in sheet points; fills, text that crosses the page edge, and
			// pictures are trimmed to it.
			RectangleF rcClip = new RectangleF(x0 / (float)TWIP, y0 / (float)TWIP, w / (float)TWIP, h / (float)TWIP);

			// The lookup is built once per sheet and reused for that sheet's following pages.
			if (m_htCell == null || m_vsCell != vs)
			{
				m_htCell = new Hashtable();
				m_vsCell = vs;
				foreach (XlsViewCell vc in vs.m_alCellData)
					m_htCell[CellKey(vc.m_nCol, vc.m_nRow)] = vc;
			}

			// 塗りつぶし → 文字 → 罫線 → 画像
			for (int pass = 0; pass < 3; pass++)
			{
				foreach (XlsViewCell vc in vs.m_alCellData)
				{
					Rectangle rcOne = new Rectangle(vc.m_nCol, vc.m_nRow, 1, 1);
					Rectangle rcCells = vc.m_bMerged ? Rectangle.FromLTRB(vc.m_rcMerge.X, vc.m_rcMerge.Y, vc.m_rcMerge.Width + 1, vc.m_rcMerge.Height + 1) : rcOne;
					bool bMaster = !vc.m_bMerged || (vc.m_nCol == vc.m_rcMerge.X && vc.m_nRow == vc.m_rcMerge.Y);
					XlsViewAttr attr = (XlsViewAttr)vs.m_alAttrInfo[vc.m_nAttr];
					// Borders are drawn for every cell, including the non-leading cells of a
					// merge, and only on the cell's own rectangle; DrawBorders drops the sides
					// inside the merge.
					if (pass == 2)
					{
						RectangleF rcLine = CellRect(vs, rcOne);
						if (rcOne.IntersectsWith(rcPage) && rcLine.Width > 0 && rcLine.Height > 0)
							DrawBorders(g, vc, attr, rcLine);
						continue;
					}
					// 結合セルは先頭のセルが範囲全体を描く（ページからはみ出す部分は切り取る）。非表示の行・列は描かない
					if (!bMaster || !rcCells.IntersectsWith(rcPage))
						continue;
					RectangleF rc = CellRect(vs, rcCells);
					// A zero size means every covered row or column is hidden.
					if (rc.Width <= 0 || rc.Height <= 0)
						continue;
					if (pass == 0 && attr.m_bFill)
					{
						using (SolidBrush br = new SolidBrush(attr.m_clrBack))
							g.FillRectangle(br, RectangleF.Intersect(rc, rcClip));
					}
					else if (pass == 1 && vc.m_strText != "")
					{
						DrawCellText(g, vs, vc, attr, rc, rcPage, rcClip);
					}
				}
			}

			// Pictures are drawn after the cells so they sit on top; the clip is set once, at the
			// first picture touching this page, and stays for the rest of the page.
			bool bClip = false;
			foreach (XlsShape shape in vs.m_alXlsShape)
			{
				if (!shape.m_bImage || shape.m_Image == null)
					continue;
				// Twips are divided by TWIP into whole points, dropping fractions.
				Rectangle rcImg = Rectangle.FromLTRB(shape.m_rcRect.Left / TWIP, shape.m_rcRect.Top / TWIP, shape.m_rcRect.Right / TWIP, shape.m_rcRect.Bottom / TWIP);
				if (!rcImg.IntersectsWith(Rectangle.Round(rcClip)))
					continue;
				if (!bClip)
					g.SetClip(rcClip, CombineMode.Replace);
				bClip = true;
				doc.Resources.GetImageObject(shape.m_Image).Quality = m_nQuality;
				g.DrawImage(shape.m_Image, rcImg);
			}
		}

		private static long CellKey(int c, int r)
		{
			// The row goes in the high bits and the column in the low 16: row 3, column 5 gives
			// 196613.
			return ((long)r << 16) | (uint)c;
		}

		/// <summary>
		/// セル範囲のシート上の矩形（ポイント）
		/// </summary>
		private RectangleF CellRect(XlsViewSheet vs, Rectangle rcCells)
		{
			// Right and Bottom are exclusive, so a 1x1 rectangle covers exactly one column and one
			// row.
			int x = ColPos(vs, rcCells.Left), y = RowPos(vs, rcCells.Top);
			return new RectangleF(x / (float)TWIP, y / (float)TWIP,
				(ColPos(vs, rcCells.Right) - x) / (float)TWIP, (RowPos(vs, rcCells.Bottom) - y) / (float)TWIP);
		}

		/// <summary>
		/// 罫線（結合セルの内側の線は引かない）
		/// </summary>
		private static void DrawBorders(XlsGraphics g, XlsViewCell vc, XlsViewAttr attr, RectangleF rc)
		{
			// Corners are in the order top-left, top-right, bottom-right, bottom-left; the side
			// table picks two of them for each edge.
			PointF[] pt = { new PointF(rc.Left, rc.Top), new PointF(rc.Right, rc.Top), new PointF(rc.Right, rc.Bottom), new PointF(rc.Left, rc.Bottom) };
			// 左・上・右・下 の始点と終点
			int[,] side = { { 3, 0 }, { 0, 1 }, { 1, 2 }, { 3, 2 } };
			for (int i = 0; i < 4; i++)
			{
				BorderStyle ls = attr.m_anLine[i];
				if (ls == BorderStyle.None)
					continue;
				// Inside a merge, a cell draws only sides on the merge's outer edge: for B2:D3,
				// cell C2 may draw its top but never its left, right or bottom.
				if (vc.m_bMerged && ((i == 0 && vc.m_nCol != vc.m_rcMerge.X) || (i == 1 && vc.m_nRow != vc.m_rcMerge.Y)
					|| (i == 2 && vc.m_nCol != vc.m_rcMerge.Width) || (i == 3 && vc.m_nRow != vc.m_rcMerge.Height)))
					continue;
				PointF p1 = pt[side[i, 0]], p2 = pt[side[i, 1]];
				using (Pen pen = LinePen(ls, attr.m_aclrLine[i]))
				{
					if (ls == BorderStyle.Double)
					{
						// 二重線：1pt 離した細線 2 本
						float dx = (i == 0 || i == 2) ? 0.5F : 0, dy = (i == 1 || i == 3) ? 0.5F : 0;
						g.DrawLine(pen, p1.X - dx, p1.Y - dy, p2.X - dx, p2.Y - dy);
						g.DrawLine(pen, p1.X + dx, p1.Y + dy, p2.X + dx, p2.Y + dy);
					}
					else
					{
						g.DrawLine(pen, p1, p2);
					}
				}
			}
		}

		private static Pen LinePen(BorderStyle ls, Color c)
		{
			// Defaults to a 0.5pt solid line, which covers Thin and any style not listed below.
			float w = 0.5F;
			DashStyle ds = DashStyle.Solid;
			switch (ls)
			{
			case BorderStyle.Hair: w = 0.25F; ds = DashStyle.Dot; break;
			case BorderStyle.Dotted: ds = DashStyle.Dot; break;
			case BorderStyle.Dashed: ds = DashStyle.Dash; break;
			case BorderStyle.DashDot: ds = DashStyle.DashDot; break;
			case BorderStyle.DashDotDot: ds = DashStyle.DashDotDot; break;
			case BorderStyle.Medium: w = 1.25F; break;
			case BorderStyle.MediumDashed: w = 1.25F; ds = DashStyle.Dash; break;
			case BorderStyle.MediumDashDot: case BorderStyle.SlantedDashDot: w = 1.25F; ds = DashStyle.DashDot; break;
			case BorderStyle.MediumDashDotDot: w = 1.25F; ds = DashStyle.DashDotDot; break;
			case BorderStyle.Thick: w = 2F; break;
			case BorderStyle.Double: w = 0.4F; break;
			}
			Pen pen = new Pen(c, w);
			pen.DashStyle = ds;
			return pen;
		}

		/// <summary>
		/// セルの文字列（折り返し・縮小・回転・縦書き・はみ出し）
		/// </summary>
		private void DrawCellText(XlsGraphics g, XlsViewSheet vs, XlsViewCell vc, XlsViewAttr attr, RectangleF rc,
			Rectangle rcPage, RectangleF rcClip)
		{
			XlsViewFont vf = (XlsViewFont)vs.m_alFontInfo[attr.m_nFont];
			float fPoint = vf.m_fPoint;
			string s = vc.m_strText;
			float fIndent = attr.m_nIndent * fPoint;

			// 横位置（0:左 1:中央 2:右）。標準は文字列が左、数値が右、論理値・エラーは中央
			int nAlign = vc.m_nAlign;
			switch (attr.m_nHorz)
			{
			case HorizontalAlignment.Left: case HorizontalAlignment.Justify: case HorizontalAlignment.Fill: nAlign = 0; break;
			case HorizontalAlignment.Center: case HorizontalAlignment.CenterSelection: case HorizontalAlignment.Distributed: nAlign = 1; break;
			case HorizontalAlignment.Right: nAlign = 2; break;
			}
			// 縦位置
			StringAlignment nVAlign = attr.m_nVert == VerticalAlignment.Top ? StringAlignment.Near
				: (attr.m_nVert == VerticalAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center);

			// 255 marks stacked vertical text; any other non-zero value is an angle.
			bool bRotate = attr.m_nRotation != 0 && attr.m_nRotation != 255;
			bool bVert = attr.m_nRotation == 255;
			RectangleF rcText = rc;
			// Only numbers are replaced: with 30pt available and '#' at 6.05pt (11pt font), the
			// cell shows 4 hashes.
			if (vc.m_nAlign == 2 && !attr.m_bWrap && !attr.m_bShrink && !bRotate && !bVert)
			{
				// 数値が列幅に収まらない時は # で埋める（Excel の表示と同じ）
				float fAvail = rc.Width - CELL_PAD * 2 - fIndent;
				if (TextWidth(s, fPoint) > fAvail)
					s = new string('#', Math.Max(1, (int)(fAvail / TextWidth("#", fPoint))));
			}
			// Only unmerged text values may spill; the effective alignment then decides which way
			// they grow.
			if (!attr.m_bWrap && !attr.m_bShrink && !bRotate && !bVert && !vc.m_bMerged && vc.m_nAlign == 0)
			{
				// 文字列がはみ出す時は、空いている隣のセルまで広げる（同じページ内）
				float fNeed = TextWidth(s, fPoint) + CELL_PAD * 2 + fIndent;
				int c1 = vc.m_nCol, c2 = vc.m_nCol;
				while (rcText.Width < fNeed)
				{
					// Left-aligned text grows to the right, right-aligned to the left, and centred
					// both ways, but only into empty cells on this page.
					bool bRight = nAlign != 2 && IsEmpty(c2 + 1, vc.m_nRow, rcPage);
					bool bLeft = nAlign != 0 && IsEmpty(c1 - 1, vc.m_nRow, rcPage);
					if (!bRight && !bLeft)
						break;
					if (bRight) c2++;
					if (bLeft) c1--;
					rcText = CellRect(vs, new Rectangle(c1, vc.m_nRow, c2 - c1 + 1, 1));
					if (nAlign == 1)
					{
						// 中央揃えはセルの中心を保つ
						float fMid = rc.Left + rc.Width / 2;
						// Centred text keeps the narrower half, so the area stays symmetric around
						// the original cell.
						float fHalf = Math.Min(fMid - rcText.Left, rcText.Right - fMid);
						rcText = new RectangleF(fMid - fHalf, rcText.Top, fHalf * 2, rcText.Height);
					}
				}
			}

			if (attr.m_bShrink && !bVert)
			{
				float fw = TextWidth(s, fPoint);
				float fAvail = rc.Width - CELL_PAD * 2 - fIndent;
				// The font shrinks by the ratio of space to width: 100pt of text in 50pt of space
				// at 11pt becomes 5.5pt, and never goes below 1pt.
				if (fw > fAvail && fAvail > 0)
					fPoint = Math.Max(1, fPoint * fAvail / fw);
			}

			using (Font font = new Font(vf.m_strName, fPoint, vf.m_nStyle, GraphicsUnit.Point))
			using (SolidBrush br = new SolidBrush(vf.m_clrColor))
			using (StringFormat sf = new StringFormat())
			{
				sf.Alignment = nAlign == 0 ? StringAlignment.Near : (nAlign == 1 ? StringAlignment.Center : StringAlignment.Far);
				sf.LineAlignment = nVAlign;
				if (!attr.m_bWrap)
					sf.FormatFlags = StringFormatFlags.NoWrap;
				if (bRotate)
				{
					// 回転：セルの中心を原点にして回す（ページの外は切り取る）
					Matrix mx = g.Transform;
					g.SetClip(RectangleF.Intersect(rc, rcClip), CombineMode.Replace);
					g.TranslateTransform(rc.Left + rc.Width / 2, rc.Top + rc.Height / 2);
					g.RotateTransform(-attr.m_nRotation);
					float fLen = (float)Math.Sqrt(rc.Width * rc.Width + rc.Height * rc.Height);
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Center;
					sf.FormatFlags |= StringFormatFlags.NoClip;
					g.DrawString(s, font, br, new RectangleF(-fLen / 2, -fLen / 2, fLen, fLen), sf);
					g.Transform = mx;
					// A very large clip effectively removes clipping for the drawing that follows.
					g.SetClip(new RectangleF(-100000, -100000, 200000, 200000), CombineMode.Replace);
					return;
				}
				if (bVert)
				{
					// 縦書き：1 文字ずつ縦に並べる
					StringBuilder sb = new StringBuilder();
					// A newline is inserted before every character except the first and existing
					// newlines, so "AB" becomes "A\nB".
					foreach (char ch in s)
						sb.Append(sb.Length > 0 && ch != '\n' ? "\n" : "").Append(ch);
					s = sb.ToString();
					sf.Alignment = StringAlignment.Center;
				}
				// The indent shifts only left-aligned text, but it is subtracted from the width in
				// every case.
				RectangleF rcIn = new RectangleF(rcText.Left + CELL_PAD + (nAlign == 0 ? fIndent : 0), rcText.Top,
					Math.Max(1, rcText.Width - CELL_PAD * 2 - fIndent), rcText.Height);
				// セルからはみ出す部分は描かない（DrawString が rcIn で切り取る）。ページをまたぐ結合セルはページ内だけ描く
				RectangleF rcVisible = RectangleF.Intersect(rcText, rcClip);
				if (rcVisible.Width <= 0 || rcVisible.Height <= 0)
					return;
				// The 0.01pt tolerance keeps float rounding from sending an area that fits fully
				// onto the clipped path.
				if (rcVisible.Width < rcText.Width - 0.01F || rcVisible.Height < rcText.Height - 0.01F)
				{
					g.SetClip(RectangleF.Intersect(rcVisible, rcIn), CombineMode.Replace);
					sf.FormatFlags |= StringFormatFlags.NoClip;
					g.DrawString(s, font, br, rcIn, sf);
					g.SetClip(new RectangleF(-100000, -100000, 200000, 200000), CombineMode.Replace);
				}
				else
				{
					g.DrawString(s, font, br, rcIn, sf);
				}
			}
		}

		private bool IsEmpty(int c, int r, Rectangle rcPage)
		{
			// Columns outside the current page count as occupied, so text never spills onto
			// another page; merged cells block spilling even when empty.
			if (c < rcPage.Left || c >= rcPage.Right)
				return false;
			XlsViewCell vc = (XlsViewCell)m_htCell[CellKey(c, r)];
			return vc == null || (vc.m_strText == "" && !vc.m_bMerged);
		}

		/// <summary>
		/// 文字列の幅の見積もり（ポイント）：全角 1 文字 = 1em、半角 = 0.55em
		/// </summary>
		private static float TextWidth(string s, float fPoint)
		{
			float w = 0, wMax = 0;
			foreach (char ch in s)
			{
				if (ch == '\n')
				{
					wMax = Math.Max(wMax, w);
					w = 0;
					continue;
				}
				// Characters below U+0370 and in U+FF61 to U+FF9F count as 0.55em and all others
				// as 1em; for multi-line text the widest line wins, so "AB" at 10pt is 11pt.
				w += (ch < 0x0370 || (ch >= 0xFF61 && ch <= 0xFF9F)) ? fPoint * 0.55F : fPoint;
			}
			return Math.Max(wMax, w);
		}

		/// <summary>
		/// ヘッダとフッタ（&amp;P ページ番号, &amp;N 総ページ数（どちらもブック全体の通し番号）, &amp;D 日付, &amp;T 時刻,
		/// &amp;A シート名, &amp;F ファイル名, &amp;Z フォルダ）
		/// </summary>
		private void DrawHeaderFooter(XlsGraphics g, XlsViewSheet vs, int nPageNo)
		{
			float fLeft = vs.m_rcMargin.Left / (float)TWIP;
			float fWidth = vs.m_rcMargin.Width / (float)TWIP;
			for (int hf = 0; hf < 2; hf++)
			{
				string strRaw = hf == 0 ? vs.m_strHeader : vs.m_strFooter;
				// A header or footer with no text in any section is skipped.
				if (strRaw == null || strRaw == "&L&C&R")
					continue;
				string[] parts = SplitSections(strRaw);
				for (int i = 0; i < 3; i++)
				{
					// Each section starts from the default font size in regular style; its codes
					// may change either.
					float fPoint = (float)vs.m_dblDefFontPoint;
					FontStyle fs = FontStyle.Regular;
					string s = ExpandCodes(parts[i], vs, nPageNo, ref fPoint, ref fs);
					if (s == "")
						continue;
					// ヘッダは上端から、フッタは下端から余白の位置に置く
					float fTopHF = vs.m_nHeader / (float)TWIP;
					float fBottomHF = (vs.m_nPaperHeight - vs.m_nFooter) / (float)TWIP;
					// The header band runs from the header margin down to the top margin; the
					// footer band runs from the bottom margin down to the footer margin measured
					// up from the paper edge.
					RectangleF rc = hf == 0 ? new RectangleF(fLeft, fTopHF, fWidth, vs.m_rcMargin.Top / (float)TWIP - fTopHF)
						: new RectangleF(fLeft, vs.m_rcMargin.Bottom / (float)TWIP, fWidth, fBottomHF - vs.m_rcMargin.Bottom / (float)TWIP);
					using (Font font = new Font(vs.m_strDefFontName, fPoint, fs, GraphicsUnit.Point))
					using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip))
					{
						// The cast relies on section indexes 0, 1, 2 lining up with Near, Center,
						// Far.
						sf.Alignment = (StringAlignment)i;
						sf.LineAlignment = hf == 0 ? StringAlignment.Near : StringAlignment.Far;
						g.DrawString(s, font, Brushes.Black, rc, sf);
					}
				}
			}
		}

		/// <summary>
		/// "&amp;L...&amp;C...&amp;R..." を左・中央・右に分ける
		/// </summary>
		private static string[] SplitSections(string s)
		{
			string[] parts = { "", "", "" };
			// Text before any section code goes to the centre section.
			int nSec = 1;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '&' && i + 1 < s.Length)
				{
					char c = char.ToUpper(s[i + 1]);
					int n = c == 'L' ? 0 : (c == 'C' ? 1 : (c == 'R' ? 2 : -1));
					if (n >= 0)
					{
						parts[nSec] += sb.ToString();
						sb.Length = 0;
						nSec = n;
						i++;
						continue;
					}
					// Other codes are kept with their ampersand for ExpandCodes; this also keeps
					// "&&" whole, so its second ampersand is not read as the start of a code.
					sb.Append(s[i]).Append(s[i + 1]);
					i++;
					continue;
				}
				sb.Append(s[i]);
			}
			parts[nSec] += sb.ToString();
			return parts;
		}

		/// <summary>
		/// ヘッダ・フッタのコードを置き換える（フォント指定のコードは大きさと太字・斜体だけ使う）
		/// </summary>
		private string ExpandCodes(string s, XlsViewSheet vs, int nPageNo, ref float fPoint, ref FontStyle fs)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '&' || i + 1 >= s.Length)
				{
					sb.Append(s[i]);
					continue;
				}
				char c = s[++i];
				switch (char.ToUpper(c))
				{
				case 'P': sb.Append(nPageNo); break;
				// Uses the total from TermData, which counts only visible sheets.
				case 'N': sb.Append(m_nTotalPage); break;
				case 'D': sb.Append(DateTime.Now.ToString("yyyy/MM/dd")); break;
				case 'T': sb.Append(DateTime.Now.ToString("HH:mm")); break;
				case 'A': sb.Append(vs.m_strSheetName); break;
				case 'F': sb.Append(Path.GetFileName(m_strFileName == null ? "" : m_strFileName)); break;
				case 'Z': sb.Append(Path.GetDirectoryName(m_strFileName == null ? "" : m_strFileName)); break;
				case '&': sb.Append('&'); break;
				// Style codes toggle, so a second &B turns bold off again; the font-name code can
				// only add bold or italic.
				case 'B': fs ^= FontStyle.Bold; break;
				case 'I': fs ^= FontStyle.Italic; break;
				case 'U': case 'E': fs ^= FontStyle.Underline; break;
				case 'S': fs ^= FontStyle.Strikeout; break;
				case '"':
					{
						// &"フォント名,スタイル"
						int nEnd = s.IndexOf('"', i + 1);
						// An unclosed quote consumes the rest of the section.
						if (nEnd < 0) nEnd = s.Length - 1;
						string spec = s.Substring(i + 1, nEnd - i - 1);
						if (spec.IndexOf("Bold") >= 0 || spec.IndexOf("太字") >= 0) fs |= FontStyle.Bold;
						if (spec.IndexOf("Italic") >= 0 || spec.IndexOf("斜体") >= 0) fs |= FontStyle.Italic;
						i = nEnd;
						break;
					}
				default:
					// A run of digits sets the font size: "&14Title" draws Title at 14pt.
					if (char.IsDigit(c))
					{
						int nEnd = i;
						while (nEnd + 1 < s.Length && char.IsDigit(s[nEnd + 1]))
							nEnd++;
						fPoint = int.Parse(s.Substring(i, nEnd - i + 1));
						i = nEnd;
					}
					break;
				}
			}
			string r = sb.ToString();
			if (m_bReplaceYenSign)
				r = r.Replace('\\', '\u00A5');
			return r;
		}

		//--------------------------------------------------
		// 単位・用紙
		//--------------------------------------------------

		private static int MmToTwip(double mm) { return (int)Math.Round(mm * 72 * TWIP / 25.4); }
		/// <summary>
		/// One inch is 72 points of 20 twips each, so 0.75in becomes 1080 twips; MmToTwip first
		/// divides millimetres by 25.4 per inch.
		/// </summary>
		private static int InchToTwip(double inch) { return (int)Math.Round(inch * 72 * TWIP); }

		/// <summary>
		/// 用紙番号（PaperKind と同じ）の縦置きの大きさ（mm）
		/// </summary>
		private static SizeF PaperMillimeter(short nPaper)
		{
			// Paper numbers 1 and 2 share one size, and any number not listed falls back to
			// 210x297mm.
			switch (nPaper)
			{
			case 1: case 2: return new SizeF(215.9F, 279.4F);	// Letter
			case 3: return new SizeF(279.4F, 431.8F);			// Tabloid
			case 5: return new SizeF(215.9F, 355.6F);			// Legal
			case 7: return new SizeF(184.2F, 266.7F);			// Executive
			case 8: return new SizeF(297F, 420F);				// A3
			case 11: return new SizeF(148F, 210F);				// A5
			case 12: return new SizeF(257F, 364F);				// B4 (JIS)
			case 13: return new SizeF(182F, 257F);				// B5 (JIS)
			case 43: return new SizeF(100F, 148F);				// はがき
			case 66: return new SizeF(420F, 594F);				// A2
			case 70: return new SizeF(105F, 148F);				// A6
			case 88: return new SizeF(128F, 182F);				// B6 (JIS)
			default: return new SizeF(210F, 297F);				// A4
			}
		}
	}
}
