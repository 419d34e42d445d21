using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;
using 入札探偵;
using static Tests.Part003.DialogHelper;
using SortOrder = 入札探偵.SortOrder;

namespace Tests.Part003
{
	/// <summary>
	/// The report jobs as NewMenu runs them, on CSVs from TestData (the expected
	/// figures are worked out from its rows by hand), and the rules they rest on. Enum arguments
	/// are passed as strings: Mono cannot decode an attribute argument of an enum declared in the
	/// assembly 入札探偵 (TypeLoadException).
	/// </summary>
	public class ReportTests : IDisposable
	{
		static readonly string[] Five = TestData.Companies;

		readonly string dir;
		readonly List<Form> forms = new List<Form>();

		public ReportTests()
		{
			// Settings and XML files of the program go to a fresh folder for every test.
			dir = Path.Combine(Path.GetTempPath(), "rep_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", dir);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(dir, "config"));
			foreach (Type t in new[] { typeof(ListGroups), typeof(Groups), typeof(IchiranhyoPrintouts) })
				ResetStatic(t, "_instance");
		}

		public void Dispose()
		{
			foreach (Form f in forms) f.Dispose();
			try { Directory.Delete(dir, true); } catch (IOException) { }
		}

		static void Call(object o, string name)
		{
			o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
		}

		/// <summary>Opens the main window and loads a CSV the way the file button does.</summary>
		NewMenu Load(string type, int rows, bool show = false, List<List<string>> data = null)
		{
			string csv = Path.Combine(dir, type + rows + ".csv");
			if (data != null) TestData.Write(csv, type, data);
			else TestData.WriteCsv(csv, type, rows);
			NewMenu menu = new NewMenu();
			forms.Add(menu);
			CsvProcess.getInstance().MainForm = menu;
			if (show) { menu.Show(); Application.DoEvents(); }
			Assert.True(menu.LoadCsvFile(csv));
			return menu;
		}

		static Group MakeGroup(params string[] names)
		{
			Group g = new Group("テストグループ");
			g.CompanyNames.AddRange(names);
			return g;
		}

		/// <summary>Runs a report, answers its save dialog (the notice that no program opens .xls is cancelled) and opens the saved workbook.</summary>
		HSSFWorkbook Run(Func<bool> report, string name)
		{
			string path = Path.Combine(dir, name + ".xls");
			using (DialogHelper d = new DialogHelper(FileName(path)))
			{
				Assert.True(report());
				Assert.Equal(name + "ファイルの保存", d.Seen[0]);
			}
			using (FileStream fs = File.OpenRead(path))
				return new HSSFWorkbook(fs);
		}

		/// <summary>The value of the cell at column c, row r (XlsCreator's Pos order): string, double or null.</summary>
		static object V(ISheet s, int c, int r)
		{
			IRow row = s.GetRow(r);
			ICell cell = row == null ? null : row.GetCell(c);
			if (cell == null || cell.CellType == CellType.Blank) return null;
			if (cell.CellType == CellType.Numeric) return cell.NumericCellValue;
			return cell.StringCellValue == "" ? null : cell.StringCellValue;
		}

		/// <summary>A column's width in characters (the file keeps 5 px of padding at 7 px a character).</summary>
		static double Width(ISheet s, int c)
		{
			return (s.GetColumnWidth(c) / 256.0 * 7 - 5) / 7;
		}

		static void Nums(ISheet s, int r, int c, params double[] values)
		{
			for (int i = 0; i < values.Length; i++)
				Assert.True(values[i] == Convert.ToDouble(V(s, c + i, r) ?? 0.0), string.Format("{0} col {1} row {2}: {3}", s.SheetName, c + i, r, V(s, c + i, r)));
		}

		// ---- 一覧表 ---------------------------------------------------------------------------

		static readonly string[] KekkaNames = { "発注者名", "入札日", "工事件名", "落札者名", "落札価格", "予定価格", "落札率", "●:[備考欄]", "応札者" };

		/// <summary>
		/// Flexible widths of 工事件名, 落札者名 and 応札者 per paper: 558 px are fixed or reserved
		/// (77+74+65+65+53+56 plus 3*56), the rest of 970/1211/1429 px is shared 10:7:10.
		/// </summary>
		[Theory]
		[InlineData("結果", PaperKind.A4, "HachuSha", new[] { 5, 1, 6, 2, 3, 4 }, new[] { 33.83, 26.17, 34.17 })]
		[InlineData("結果", PaperKind.B4, "NyusatsuDate", new[] { 1, 2, 3, 4, 5, 6 }, new[] { 48.67, 36.67, 49.0 })]
		[InlineData("結果", PaperKind.A3, "RakusatsuRitsu", new[] { 3, 5, 2, 4, 6, 1 }, new[] { 62.17, 46.0, 62.5 })]
		[InlineData("結果", PaperKind.A4, "RakusatsuSha", new[] { 5, 1, 4, 2, 3, 6 }, null)]
		[InlineData("公告", PaperKind.B4, "HappyoDate", new[] { 1, 2, 3, 4, 5, 6 }, null)]
		[InlineData("指名", PaperKind.A3, "HachuSha", new[] { 5, 1, 6, 2, 3, 4 }, null)]
		public void Ichiranhyo_WritesTheTemplateColumnsSortedOnThePaper(string type, PaperKind paper, string sort, int[] order, double[] widths)
		{
			NewMenu menu = Load(type, 6);
			ListGroup lg = new ListGroup("テンプレート");
			lg.Format = "新" + type;
			lg.ListNames.AddRange(type == "結果" ? KekkaNames : new[] { "発注者名", "発表日", "入札日", "工事件名", "予定価格", "●:[備考欄]" });
			HSSFWorkbook wb = Run(() => new ReportCreateIchiranhyo().CreateIchiranhyo(menu, paper, (SortOrder)Enum.Parse(typeof(SortOrder), sort), lg), "一覧表");
			ISheet s = wb.GetSheetAt(1);
			Assert.Equal(2, wb.NumberOfSheets);
			Assert.True(s.PrintSetup.Landscape);
			Assert.Equal(paper == PaperKind.A4 ? 9 : paper == PaperKind.B4 ? 12 : 8, (int)s.PrintSetup.PaperSize);
			int kenmei = type == "結果" ? 2 : 3;
			Assert.Equal("工事件名", V(s, kenmei, 0));
			Assert.Equal("備考欄", V(s, type == "結果" ? 7 : 5, 0));
			Assert.Equal(order.Select(i => "道路改良工事" + i).ToArray(), Enumerable.Range(1, 6).Select(r => (string)V(s, kenmei, r)).ToArray());
			Assert.Null(V(s, 0, 7));
			int row = Array.IndexOf(order, 1) + 1;		// the row of CSV row 0
			Assert.Equal("東京都", V(s, 0, row));
			DateTime nyusatsu = DateUtil.GetJavaDate((double)V(s, type == "結果" ? 1 : 2, row));
			Assert.Equal(new DateTime(2024, 4, 5), nyusatsu);
			if (type != "結果") return;
			Assert.Equal("山田建設", V(s, 3, row));
			Nums(s, row, 4, 8000, 10000, 0.8);
			Assert.Equal("山田建設、鈴木工業（2）、田中組", V(s, 8, row));
			Assert.Equal("#,##0.00%", s.GetRow(row).GetCell(6).CellStyle.GetDataFormatString());
			if (widths == null) return;
			for (int i = 0; i < 3; i++)
				Assert.InRange(Width(s, new[] { 2, 3, 8 }[i]), widths[i] - 0.01, widths[i] + 0.01);
		}

		/// <summary>落札率 with no 予定価格 is blank and sorts after every real ratio.</summary>
		[Fact]
		public void Ichiranhyo_RatioWithoutPlannedPriceIsBlankAndLast()
		{
			List<List<string>> rows = TestData.Rows("結果", 3);
			rows[1][28] = "";
			NewMenu menu = Load("結果", 3, false, rows);
			ListGroup lg = new ListGroup("率");
			lg.ListNames.AddRange(new[] { "工事件名", "落札率" });
			ISheet s = Run(() => new ReportCreateIchiranhyo().CreateIchiranhyo(menu, PaperKind.A4, SortOrder.RakusatsuRitsu, lg), "一覧表").GetSheetAt(1);
			Assert.Equal(new object[] { "道路改良工事3", 0.94, "道路改良工事1", 0.8, "道路改良工事2", null },
				new[] { V(s, 0, 1), V(s, 1, 1), V(s, 0, 2), V(s, 1, 2), V(s, 0, 3), V(s, 1, 3) });
		}

		// ---- paper and sort remembered, too-many-columns warning ------------------------------

		NewMenu LoadWithTemplate(string type, int names)
		{
			ListGroup lg = new ListGroup("テンプレート" + names);
			lg.Format = "新" + type;
			lg.ListNames.AddRange(KekkaNames.Concat(Enumerable.Range(1, 30).Select(i => "●:[欄" + i + "]")).Take(names));
			ListGroups.Instance.GroupList.Add(lg);
			return Load(type, 6, true);
		}

		[Fact]
		public void Ichiranhyo_PaperAndSortAreRememberedPerBiddingType()
		{
			NewMenu menu = LoadWithTemplate("結果", 9);
			Get<RadioButton>(menu, "rdo_SelectPaperSizeB4").Checked = true;
			Get<RadioButton>(menu, "rdo_SortOrderRakusatsuRitsu").Checked = true;
			using (DialogHelper d = new DialogHelper(FileName(Path.Combine(dir, "一覧表.xls"))))
				Call(menu, "btn_CreateIchiranHyo_Click");
			Assert.True(File.Exists(Path.Combine(dir, "一覧表.xls")));
			string xml = File.ReadAllText(SettingsFile(dir, "IchiranhyoPrintout.xml"));
			Assert.Contains("<Name>Kekka</Name>", xml);
			Assert.Contains("<SelectPaperSize>B4</SelectPaperSize>", xml);
			Assert.Contains("<SortOrder>RakusatsuRitsu</SortOrder>", xml);

			// A restart reads the file again: a 結果 file gets B4 / 落札率 back, a 指名 file its defaults.
			ResetStatic(typeof(IchiranhyoPrintouts), "_instance");
			NewMenu again = Load("結果", 6, true);
			Assert.True(Get<RadioButton>(again, "rdo_SelectPaperSizeB4").Checked);
			Assert.True(Get<RadioButton>(again, "rdo_SortOrderRakusatsuRitsu").Checked);
			NewMenu shimei = Load("指名", 6, true);
			Assert.True(Get<RadioButton>(shimei, "rdo_SelectPaperSizeA4").Checked);
			Assert.True(Get<RadioButton>(shimei, "rdo_SortOrderHachuSha").Checked);
		}

		[Theory]
		[InlineData("rdo_SelectPaperSizeA4", 15, false)]
		[InlineData("rdo_SelectPaperSizeA4", 16, true)]
		[InlineData("rdo_SelectPaperSizeB4", 18, false)]
		[InlineData("rdo_SelectPaperSizeB4", 19, true)]
		[InlineData("rdo_SelectPaperSizeA3", 25, false)]
		[InlineData("rdo_SelectPaperSizeA3", 26, true)]
		public void Ichiranhyo_StatusStripWarnsWhenTheTemplateHasTooManyColumns(string paper, int names, bool warned)
		{
			NewMenu menu = LoadWithTemplate("結果", names);
			Get<RadioButton>(menu, "rdo_SelectPaperSizeA3").Checked = paper != "rdo_SelectPaperSizeA3";
			Get<RadioButton>(menu, paper).Checked = true;
			Application.DoEvents();
			Assert.Equal(warned, Get<ToolStripStatusLabel>(menu, "toolStripStatusAlert").Visible);
		}

		// ---- 発注者別集計表 --------------------------------------------------------------------

		/// <summary>
		/// Companies are rows (3, 5, ... with their うちＪＶ row below, 合計 in row 13); columns 1-3
		/// hold the totals (wins, amount, bids), then one block of three per orderer by code:
		/// 国土交通省 4, 東京都 7, 八王子市 10, 港区 13, 檜原村 16. Bracketed bidders do not match a name.
		/// </summary>
		[Fact]
		public void HachushaBetsu_CountsWinsAmountsAndBidsPerOrdererAndCompany()
		{
			NewMenu menu = Load("結果", 6);
			ISheet s = Run(() => new ReportCreateHachushaBetsuShukeiHyo().CreateHachushaBetsuShukeiHyo(menu, MakeGroup(Five)), "発注者別集計表").GetSheetAt(1);
			Assert.Equal(new object[] { "山田建設", "うちＪＶ", "高橋土木", "合計" }, new[] { V(s, 0, 3), V(s, 0, 4), V(s, 0, 11), V(s, 0, 13) });
			Assert.Equal(new object[] { "国土交通省", "東京都", "八王子市", "港区", "檜原村" }, new[] { 4, 7, 10, 13, 16 }.Select(c => V(s, c, 0)).ToArray());
			Nums(s, 3, 1, 2, 19050, 4);		// 山田建設: wins row 0 (8000) and row 3 as ＪＶ (11050)
			Nums(s, 4, 1, 1, 11050, 1);
			Nums(s, 3, 7, 1, 8000, 1);		// 山田建設 at 東京都
			Nums(s, 11, 7, 1, 12450, 1);	// 高橋土木 at 東京都
			Nums(s, 10, 1, 1, 9570, 2);		// 佐藤建設 うちＪＶ: won row 1, bid row 5
			Nums(s, 13, 1, 8, 85850, 17);
			Nums(s, 13, 7, 2, 20450, 5);
		}

		// ---- 発注者グループ別集計表 ------------------------------------------------------------

		/// <summary>
		/// Orderer classes by code: C130100 都・県 (4), C130201 and C130601 (1306) 区・市 (7),
		/// C133001 町・村・その他 (10), C000101 国 (13); columns 1-3 are the grand total.
		/// </summary>
		[Fact]
		public void HachushaGroupBetsu_SortsOrderersIntoClassesByCode()
		{
			NewMenu menu = Load("結果", 6);
			ISheet s = Run(() => new ReportCreateHachushaGroupBetsuShukeiHyo().CreateHachushaGroupBetsuShukeiHyo(menu, MakeGroup(Five)), "発注者グループ別集計表").GetSheetAt(1);
			Assert.Equal(new object[] { "合計", "都・県（計）", "区・市（計）", "町・村・その他（計）", "国・公団・事業団（計）" }, new[] { 1, 4, 7, 10, 13 }.Select(c => V(s, c, 0)).ToArray());
			Assert.Equal("山田建設", V(s, 0, 3));
			Nums(s, 3, 1, 2, 19050, 4, 1, 8000, 1, 0, 0, 1, 1, 11050, 1, 0, 0, 1);
			Nums(s, 4, 10, 1, 11050, 1);
			Nums(s, 13, 1, 8, 85850, 17);
			Nums(s, 13, 7, 3, 30420, 5, 2, 22100, 4, 1, 12880, 3);
		}

		// ---- 年間月別受注応札調べ --------------------------------------------------------------

		/// <summary>Four rows per company from row 3; month blocks of three from April (5) to March (38).</summary>
		[Fact]
		public void NenkanTsukibetsu_SpreadsWinsAndBidsOverAprilToMarch()
		{
			NewMenu menu = Load("結果", 10);
			ISheet s = Run(() => new ReportCreateNenkanTsukibetsuJuchuOsatsuShirabeShukeiHyo().CreateNenkanTsukibetsuJuchuOsatsuShirabeShukeiHyo(menu, MakeGroup(Five)), "年間月別集計表").GetSheetAt(1);
			Assert.Equal("入札日:2024/04/05～2025/03/04", V(s, 3, 0));
			Assert.Equal(new object[] { "４月", "１月", "３月" }, new[] { V(s, 5, 2), V(s, 32, 2), V(s, 38, 2) });
			Assert.Equal(new object[] { "山田建設", "うちＪＶ", "鈴木工業", "合計" }, new[] { V(s, 0, 3), V(s, 0, 5), V(s, 0, 7), V(s, 0, 23) });
			Nums(s, 3, 1, 4, 7, 51500);
			// each month: wins / bids in its first and third column, the amount below
			Assert.Equal(new object[] { 1.0, "/", 1.0, 8000.0 }, new[] { V(s, 5, 3), V(s, 6, 3), V(s, 7, 3), V(s, 5, 4) });	// April
			Assert.Equal(new object[] { 1.0, 1.0, 11050.0 }, new[] { V(s, 14, 5), V(s, 16, 5), V(s, 14, 6) });	// July as ＪＶ
			Assert.Equal(new object[] { 1.0, 1.0, 18050.0 }, new[] { V(s, 38, 3), V(s, 40, 3), V(s, 38, 4) });	// March 2025
			Assert.Equal(new object[] { 1.0, 1.0, 15840.0 }, new[] { V(s, 32, 7), V(s, 34, 7), V(s, 32, 8) });	// 鈴木工業 January 2025
			Nums(s, 23, 1, 14, 28, 179730);
		}

		// ---- 企業別受注物件詳細一覧 ------------------------------------------------------------

		[Theory]
		[InlineData(new[] { "山田建設", "鈴木工業", "田中組", "佐藤建設", "高橋土木" }, new[] { "山田建設", "鈴木工業", "田中組", "佐藤建設", "高橋土木" })]
		[InlineData(new[] { "山田建設", "伊藤工務店", "鈴木工業" }, new[] { "山田建設", "鈴木工業" })]	// a bidder without wins gets no sheet
		[InlineData(new[] { "山田建設", "伊藤工務店" }, new[] { "山田建設" })]
		public void KigyoBetsu_WritesOneSheetPerCompanyWithWins(string[] group, string[] sheets)
		{
			NewMenu menu = Load("結果", 6);
			HSSFWorkbook wb = Run(() => new ReportCreateKigyoBetsuJuchuBukkenDetailListShukeiHyo().CreateKigyoBetsuJuchuBukkenDetailListShukeiHyo(menu, MakeGroup(group)), "企業別受注一覧集計表");
			Assert.Equal(sheets, Enumerable.Range(0, wb.NumberOfSheets).Select(i => wb.GetSheetName(i)).ToArray());
			// Size(A4) reaches only the first copy; the others take the paper of the template sheet
			Assert.All(Enumerable.Range(0, wb.NumberOfSheets), i => Assert.Equal(9, (int)wb.GetSheetAt(i).PrintSetup.PaperSize));
			ISheet s = wb.GetSheet("山田建設");
			Assert.Equal("企業別受注物件詳細一覧", V(s, 0, 0));
			Assert.Equal("入札日:2024/04/05～2024/10/07", V(s, 9, 0));
			Assert.Equal("山田建設 受注回数 2回 受注金額 19,050（単位千円）", V(s, 2, 0));
			Assert.Equal(new object[] { "東京都", "2024/04/05", "土木", "道路改良工事1", "東京都内1", "山田建設", 8000.0, 0.8, 10000.0, "概要1" },
				Enumerable.Range(0, 10).Select(c => V(s, c, 2)).ToArray());
			Assert.Equal(new object[] { "檜原村", "山田建設・高橋土木ＪＶ", 11050.0, 0.85 }, new[] { V(s, 0, 3), V(s, 5, 3), V(s, 6, 3), V(s, 7, 3) });
			Assert.Null(V(s, 0, 4));
			if (sheets.Length > 1)
				Assert.Equal("道路改良工事3", V(wb.GetSheet("鈴木工業"), 3, 2));
		}

		// ---- 工事案件別受注・応札一覧 -----------------------------------------------------------

		[Fact]
		public void KojiAnkenBetsu_MarksWinsAndBidsPerProject()
		{
			NewMenu menu = Load("結果", 6);
			ISheet s = Run(() => new ReportCreateKojiAnkenBetsuJuchuOsatsuListShukeiHyo().CreateKojiAnkenBetsuJuchuOsatsuListShukeiHyo(menu, MakeGroup(Five)), "工事案件別受注・応札一覧").GetSheetAt(1);
			Assert.Equal(new object[] { "発注者名", "山田建設", "高橋土木", "応札者" }, new[] { V(s, 0, 0), V(s, 7, 0), V(s, 11, 0), V(s, 12, 0) });
			// by orderer code, then date: rows 4, 0, 5, 1, 2, 3 of the CSV
			Assert.Equal(new[] { 5, 1, 6, 2, 3, 4 }.Select(i => (object)("道路改良工事" + i)).ToArray(), Enumerable.Range(1, 6).Select(r => V(s, 2, r)).ToArray());
			Assert.Null(V(s, 2, 7));
			Assert.Equal(new object[] { "国土交通省", "2024/08/31", "佐藤建設", 12880.0, "○", "○", null, "●", null, "佐藤建設、山田建設、鈴木工業、伊藤工務店" },
				new[] { 0, 1, 4, 5, 7, 8, 9, 10, 11, 12 }.Select(c => V(s, c, 1)).ToArray());
			Assert.Equal(new object[] { "●", null, "○", null, null }, Enumerable.Range(7, 5).Select(c => V(s, c, 2)).ToArray());
			// 応札者 narrows by 21 px per company: 293 - 4*21 = 209 px = width 34
			Assert.InRange(Width(s, 12), 33.99, 34.01);
		}

		// ---- rules -----------------------------------------------------------------------------

		/// <summary>A group none of whose companies took part: each summary says so and saves nothing.</summary>
		[Theory]
		[InlineData(5)]
		[InlineData(6)]
		[InlineData(7)]
		[InlineData(8)]
		[InlineData(9)]
		public void Summaries_WithoutDataForTheGroupSayRatherThanSave(int job)
		{
			NewMenu menu = Load("結果", 6);
			Group g = MakeGroup("存在しない建設");
			using (DialogHelper d = new DialogHelper())
			{
				bool ok = job == 5 ? new ReportCreateHachushaBetsuShukeiHyo().CreateHachushaBetsuShukeiHyo(menu, g)
					: job == 6 ? new ReportCreateHachushaGroupBetsuShukeiHyo().CreateHachushaGroupBetsuShukeiHyo(menu, g)
					: job == 7 ? new ReportCreateNenkanTsukibetsuJuchuOsatsuShirabeShukeiHyo().CreateNenkanTsukibetsuJuchuOsatsuShirabeShukeiHyo(menu, g)
					: job == 8 ? new ReportCreateKigyoBetsuJuchuBukkenDetailListShukeiHyo().CreateKigyoBetsuJuchuBukkenDetailListShukeiHyo(menu, g)
					: new ReportCreateKojiAnkenBetsuJuchuOsatsuListShukeiHyo().CreateKojiAnkenBetsuJuchuOsatsuListShukeiHyo(menu, g);
				Assert.False(ok);
				Assert.Equal(1, d.Seen.Count);
				Assert.Contains("出力企業グループ(テストグループ)", d.Seen[0]);
			}
		}

		/// <summary>Cancelling the save dialog leaves no file and no temporary copy of the template.</summary>
		[Fact]
		public void Report_CancelledSaveLeavesNoFile()
		{
			NewMenu menu = Load("結果", 6);
			HashSet<string> before = new HashSet<string>(Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp"));
			using (DialogHelper d = new DialogHelper(Press(DialogResult.Cancel)))
			{
				Assert.True(new ReportCreateHachushaBetsuShukeiHyo().CreateHachushaBetsuShukeiHyo(menu, MakeGroup(Five)));
				Assert.Equal(new[] { "発注者別集計表ファイルの保存" }, d.Seen);
			}
			// no new temporary workbook (an OLE2 file) is left behind
			Assert.DoesNotContain(Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp").Where(f => !before.Contains(f)),
				f => { try { return File.ReadAllBytes(f).Take(4).SequenceEqual(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }); } catch (IOException) { return false; } });
			Assert.Empty(Directory.GetFiles(dir, "*.xls"));
		}

		/// <summary>Excel widths to pixels (6 px per unit + 5, the fraction in sixths) and back, in both reports that carry them.</summary>
		[Theory]
		[InlineData(12.0, 77)]
		[InlineData(11.5, 74)]
		[InlineData(8.43, 55)]
		[InlineData(6.6, 44)]
		[InlineData(13.25, 84)]
		[InlineData(18.67, 117)]
		public void ColumnWidth_ConvertsToPixels(double width, int pixel)
		{
			Assert.Equal(pixel, new ReportCreateIchiranhyo().ConvertExcelColumnWidthToPixel(width));
			Assert.Equal(pixel, new ReportCreateKojiAnkenBetsuJuchuOsatsuListShukeiHyo().ConvertExcelColumnWidthToPixel(width));
		}

		[Theory]
		[InlineData(56, 8.5)]
		[InlineData(293, 48.0)]
		[InlineData(146, 23.5)]
		[InlineData(208, 33.83)]
		[InlineData(6, 0.17)]
		[InlineData(125, 20.0)]
		public void ColumnWidth_ConvertsFromPixels(int pixel, double width)
		{
			Assert.Equal(width, new ReportCreateIchiranhyo().ConvertPixelToExcelColumnWidth(pixel), 6);
			Assert.Equal(width, new ReportCreateKojiAnkenBetsuJuchuOsatsuListShukeiHyo().ConvertPixelToExcelColumnWidth(pixel), 6);
		}
	}
}
