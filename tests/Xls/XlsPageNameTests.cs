/*
 * These tests set page layout, range names and template variables through XlsCreator. They then
 * check the saved bytes with NPOI, so the asserts test what reached the file rather than the
 * creator's own state. The variable test builds its template with NPOI, opens it with an output
 * path, fills the variables, and saves.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using ExcelCreator;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Tests.Xls
{
	/// <summary>
	/// ページ設定（ブックに入っていることを NPOI で確かめる）、名前・変数・結合セル
	/// </summary>
	public class XlsPageNameTests : XlsTestBase
	{
		[Fact]
		public void PageSetup_IsStoredInTheWorkbook()
		{
			Xls.CreateBook(2, xlVersion.ver97);
			Xls.SheetNo = 1;
			Xls.Size(xlOrientation.Landscape, 80, PaperKind.B4);
			// Margins go in as millimetres and NPOI reports inches, hence the divisions by 25.4.
			// The checks show arguments 1, 4, 5 and 6 land in the left, bottom, header and footer
			// margins.
			Xls.Margin(15, 15, 25, 30, 13, 10);
			Xls.Center = xlPageCenter.Both;
			Xls.PageOrder = xlPageOrder.OverThenDown;
			// Both ends are inclusive and zero-based: column 5 and row 20 become F21, giving
			// $A$1:$F$21 below.
			Xls.PrintArea(0, 0, 5, 20);
			Xls.Header("左", "&D", "右");
			Xls.Footer("", "&P/&N", "");
			Xls.SheetNo = 0;
			// Sets a custom 148 x 210 mm size on sheet 0; the check at the end expects the A5
			// paper code stored.
			Xls.SizeFree(148, 210, "A5");
			Assert.Empty(Errors);

			HSSFWorkbook wb = CloseToNpoi();
			ISheet sh = wb.GetSheetAt(1);
			Assert.True(sh.PrintSetup.Landscape);
			Assert.Equal(80, sh.PrintSetup.Scale);
			Assert.Equal((short)PaperKind.B4, sh.PrintSetup.PaperSize);
			Assert.Equal(15 / 25.4, sh.GetMargin(MarginType.LeftMargin), 3);
			Assert.Equal(30 / 25.4, sh.GetMargin(MarginType.BottomMargin), 3);
			Assert.Equal(13 / 25.4, sh.PrintSetup.HeaderMargin, 3);
			Assert.Equal(10 / 25.4, sh.PrintSetup.FooterMargin, 3);
			Assert.True(sh.HorizontallyCenter && sh.VerticallyCenter);
			Assert.True(sh.PrintSetup.LeftToRight);
			// Replace adds quotes around the sheet name, so the compare succeeds whether NPOI
			// quotes it or not.
			Assert.Equal("'Sheet2'!$A$1:$F$21", wb.GetPrintArea(1).Replace("Sheet2!", "'Sheet2'!"));
			Assert.Equal("左", sh.Header.Left);
			Assert.Equal("&P/&N", sh.Footer.Center);
			Assert.Equal((short)PaperKind.A5, wb.GetSheetAt(0).PrintSetup.PaperSize);
			// SETUP の 0x0004 (fNoPls) が立つと、用紙・倍率・向きは読み手に無視される
			Assert.False(sh.PrintSetup.ValidSettings || wb.GetSheetAt(0).PrintSetup.ValidSettings);
		}

		[Fact]
		public void RangeNames_AppendModifyDeleteAndPositions()
		{
			Xls.CreateBook(1, xlVersion.ver97);
			// The arguments are StartX, StartY, EndX, EndY, so this is column 1, row 2 to column
			// 3, row 4 (B3:D5). Adding "F1" under the same name adds a second area, not a second
			// name.
			Xls.AppendRange("合計", new CellPosition(1, 2, 3, 4));
			Xls.AppendRange("合計", new CellPosition("F1"));
			// -1 as both rows makes the area cover whole columns.
			Xls.AppendRange("列", new CellPosition(2, -1, 4, -1));		// 列 C:E 全体
			Assert.Equal(new[] { "合計", "列" }, Xls.RangeNames);
			// The position of a name is the top-left cell of its first area, as (x, y).
			Assert.Equal(new Size(1, 2), Xls.GetNamePos("合計"));

			CellPositionCollection areas = Xls.GetRangeAddress("合計");
			Assert.Equal(2, areas.Count);
			CellPosition a = (CellPosition)areas[0];
			Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { a.StartX, a.StartY, a.EndX, a.EndY });
			CellPosition col = (CellPosition)Xls.GetRangeAddress("列")[0];
			Assert.Equal(new[] { 2, -1, 4, -1 }, new[] { col.StartX, col.StartY, col.EndX, col.EndY });

			// The end grows by 1 column and 2 rows: EndX 3+1=4 (E) and EndY 4+2=6 (row 7), so
			// B3:D5 becomes B3:E7.
			Xls.ModifyRange("合計", a, 1, 2);							// B3:E7
			// A name used as a cell targets the first cell of its area, B3 = Pos(1, 2).
			Xls.Cell("合計").Str = "名前で";
			Assert.Equal("名前で", Xls.Pos(1, 2).Str);
			// Only the F1 area is dropped; the name and its B3:E7 area stay.
			Xls.DeleteRange("合計", new CellPosition("F1"));
			Assert.Single(Xls.GetRangeAddress("合計"));
			Xls.DeleteName("列");
			Assert.Equal(new[] { "合計" }, Xls.RangeNames);
			Assert.Empty(Errors);

			HSSFWorkbook wb = CloseToNpoi();
			Assert.Equal("'Sheet1'!$B$3:$E$7", wb.GetName("合計").RefersToFormula.Replace("Sheet1!", "'Sheet1'!"));
		}

		[Fact]
		public void Variables_InATemplateAreFoundAndWritten()
		{
			HSSFWorkbook tpl = new HSSFWorkbook();
			ISheet sh = tpl.CreateSheet("T");
			// The template holds "##title" in B1 (merged B1:D1), "##row" in A3 and A4, and
			// "##total" inside text in C6.
			sh.CreateRow(0).CreateCell(1).SetCellValue("##title");
			sh.CreateRow(2).CreateCell(0).SetCellValue("##row");
			sh.CreateRow(3).CreateCell(0).SetCellValue("##row");
			sh.CreateRow(5).CreateCell(2).SetCellValue("合計 ##total 円");
			sh.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(0, 0, 1, 3));
			string file = PathOf("var.xls");
			using (FileStream fs = File.Create(file)) tpl.Write(fs);

			// The template is read from the second path; saving writes to the first.
			Xls.OpenBook(PathOf("var_out.xls"), file);
			CellPositionCollection vars = Xls.GetVarNames;
			// Each occurrence counts, so the two "##row" cells give 4 entries.
			Assert.Equal(4, vars.Count);
			CellPosition title = (CellPosition)vars[0];
			// A variable in a merged cell is reported as the whole merged range.
			Assert.Equal(new[] { 1, 0, 3, 0 }, new[] { title.StartX, title.StartY, title.EndX, title.EndY });
			// The second argument is a zero-based occurrence index: occurrence 1 of "row" is A4,
			// (0, 3).
			Assert.Equal(new Size(0, 3), Xls.GetVarNamePos("row", 1));
			Assert.True(Xls.VarCheck("total"));
			Assert.False(Xls.VarCheck("none"));

			Xls.Cell("##title").Str = "表題";
			// Each write uses up the first unfilled occurrence, so two writes fill A3 then A4, and
			// VarCheck("row") is false afterward.
			Xls.Cell("row").Long = 1;		// 最初の ##row
			Xls.Cell("row").Long = 2;		// 次の ##row
			// In Insert mode only the variable inside the cell text is replaced, keeping the words
			// around it, which gives "合計 300 円" as checked below.
			Xls.VarInsertMode = xlVarInsertMode.Insert;
			Xls.Cell("total").Long = 300;
			Assert.False(Xls.VarCheck("row"));

			CellPositionCollection merged = Xls.GetMergeCells();
			Assert.Single(merged);
			Assert.Equal("B1:D1", ((CellPosition)merged[0]).CellAddress);
			// Saving is needed here because the NPOI checks below read var_out.xls from disk.
			Xls.CloseBook(true);
			Assert.Empty(Errors);

			ISheet o = new HSSFWorkbook(File.OpenRead(PathOf("var_out.xls"))).GetSheetAt(0);
			Assert.Equal("表題", o.GetRow(0).GetCell(1).StringCellValue);
			Assert.Equal(1, o.GetRow(2).GetCell(0).NumericCellValue);
			Assert.Equal(2, o.GetRow(3).GetCell(0).NumericCellValue);
			Assert.Equal("合計 300 円", o.GetRow(5).GetCell(2).StringCellValue);
		}
	}
}
