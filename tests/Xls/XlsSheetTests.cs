/*
 * These tests cover adding, copying, renaming, deleting and finding sheets, and inserting,
 * deleting, copying, pasting and clearing rows and columns. Most tests build or open a book, edit
 * it, and check the result through XlsCreator's own getters. Tests that go through CloseToNpoi
 * check the saved workbook instead. Grid() builds the numbered sheet used by the row and column
 * tests, and the comments next to the steps trace where each row or column moves.
 */
using System.Drawing;
using ExcelCreator;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Tests.Xls
{
	/// <summary>
	/// シート、行と列
	/// </summary>
	public class XlsSheetTests : XlsTestBase
	{
		[Fact]
		public void Sheets_AddCopyAtInsertposRenameDeleteFind()
		{
			// MakeBook writes a one-sheet book whose A1 holds "Original".
			Xls.OpenBookEmbed(System.IO.File.ReadAllBytes(MakeBook("s.xls", "Original")));
			// 入札探偵の企業別一覧と同じ手順: テンプレート "Original" の前へ複製を挿入していく
			Xls.CopySheet(Xls.SheetNo2("Original"), Xls.SheetNo2("Original"), "New");
			Xls.SheetNo = 0;
			Xls.SheetName = "企業A";
			Xls.CopySheet(Xls.SheetNo2("Original"), Xls.SheetNo2("Original"), "New");
			Xls.SheetNo = 1;
			Xls.SheetName = "企業B";
			Assert.Equal(new[] { "企業A", "企業B", "Original" }, Names());
			// The current sheet is still 1 (the second copy), and its A1 shows the template's
			// text.
			Assert.Equal("Original", Xls.Pos(0, 0).Str);		// 複製は中身ごと

			// Two sheets are added to the three: 3 + 2 = 5.
			Xls.AddSheet(2);
			Assert.Equal(5, Xls.SheetCount);
			// One sheet is deleted starting at Original's index; looking it up afterward gives -1.
			Xls.DelSheet(Xls.SheetNo2("Original"), 1);
			Assert.Equal(-1, Xls.SheetNo2("Original"));
			Assert.Equal(4, Xls.SheetCount);

			Xls.ActiveSheet = 1;
			Xls.SheetNo = 1;
			Xls.Zoom = 75;
			Xls.ModeGrid = false;
			// The default font is written as workbook font 0, as the NPOI check shows.
			Xls.DefFontName = "Noto Sans CJK JP";
			Xls.DefFontPoint = 10;
			Assert.Equal(1, Xls.ActiveSheet);
			Assert.True(Xls.TabSelected);
			Assert.False(Xls.IsHiddenSheet);
			Assert.False(Xls.ProtectedSheet);
			// CloseToNpoi closes the book, so everything after it checks the saved file.
			HSSFWorkbook wb = CloseToNpoi();
			Assert.Equal(1, wb.ActiveSheetIndex);
			Assert.False(wb.GetSheetAt(1).DisplayGridlines);
			Assert.Equal("Noto Sans CJK JP", wb.GetFontAt(0).FontName);
			Assert.Empty(Errors);
		}

		[Fact]
		public void CopyAndDelSheet_KeepEachSheetsPrintAreaAndNames()
		{
			// Each sheet gets its own print area, and a name points at Other. This checks that
			// sheet copy and delete keep those references on the right sheet.
			HSSFWorkbook tpl = new HSSFWorkbook();
			tpl.CreateSheet("Original");
			tpl.CreateSheet("Other");
			tpl.SetPrintArea(0, "$A$1:$C$10");
			tpl.SetPrintArea(1, "$A$1:$B$2");
			IName n = tpl.CreateName();
			n.NameName = "Tot";
			n.RefersToFormula = "Other!$C$3";
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			tpl.Write(ms);

			Xls.OpenBookEmbed(ms.ToArray());
			// The copy of Other (index 1) is inserted at 0, so Other moves to index 2.
			Xls.CopySheet(1, 0, "Copy");			// Copy, Original, Other
			// Deleting Original moves Other back to index 1.
			Xls.DelSheet(1, 1);						// Copy, Other
			Xls.SheetNo = 1;
			// The inclusive range (0, 0)-(3, 3) becomes A1:D4.
			Xls.PrintArea(0, 0, 3, 3);
			// Tot still resolves to C3 = (2, 2) after Other's index changed twice.
			Assert.Equal(new Size(2, 2), Xls.GetNamePos("Tot"));
			HSSFWorkbook wb = CloseToNpoi();
			// The copy keeps the print area of the sheet it was copied from, A1:B2.
			Assert.Equal("Copy!$A$1:$B$2", wb.GetPrintArea(0));
			Assert.Equal("Other!$A$1:$D$4", wb.GetPrintArea(1));
			Assert.Equal("Other!$C$3", wb.GetName("Tot").RefersToFormula);
			Assert.Empty(Errors);
		}

		/// <summary>
		/// Returns the sheet names in index order.
		/// </summary>
		private string[] Names()
		{
			string[] names = new string[Xls.SheetCount];
			for (int i = 0; i < names.Length; i++)
				names[i] = Xls.SheetName2(i);
			return names;
		}

		[Fact]
		public void MaxDataAndMaxArea()
		{
			Xls.CreateBook(1, xlVersion.ver97);
			Xls.Pos(2, 4).Str = "x";
			Xls.Pos(6, 9).Attr.BackColor = xlColor.Coral;
			// ptMaxPoint gives the last data cell (2, 4); ptMaxCount adds one to each, 3 x 5. A
			// cell that only has a fill colour counts for MaxArea but not for MaxData.
			Assert.Equal(new Size(2, 4), Xls.MaxData(xlPoint.ptMaxPoint));
			Assert.Equal(new Size(3, 5), Xls.MaxData(xlPoint.ptMaxCount));
			Assert.Equal(new Size(6, 9), Xls.MaxArea(xlPoint.ptMaxPoint));
			Xls.CloseBook(false);
		}

		// 列 A に 0..4 の行番号、行 0 に 0..4 の列番号を置いたシート
		private void Grid()
		{
			Xls.CreateBook(1, xlVersion.ver97);
			for (int i = 0; i < 5; i++)
			{
				Xls.Pos(0, i).Long = i;
				Xls.Pos(i, 0).Long = i;
			}
		}

		[Fact]
		public void Rows_InsertDeleteCopyPasteClear()
		{
			Grid();
			// Merges A4:B4 (row 3) and makes row 4 bold, so the checks can follow them as rows
			// move.
			Xls.Pos(0, 3, 1, 3).Attr.Joint = true;
			Xls.Pos(0, 4).Attr.FontStyle = xlFontStyle.Bold;
			// Two empty rows go in at 1, so the merge on row 3 moves to row 5 and the bold row 4
			// to row 6.
			Xls.RowInsert(1, 2);				// 0,-,-,1,2,3,4
			Assert.Equal(1, Xls.Pos(0, 3).Long);
			Assert.Equal("", Xls.Pos(0, 1).Str);
			Assert.True(Xls.Pos(0, 5).Attr.Joint);	// 結合も一緒に下へ
			// Deleting row 3 (value 1) shifts everything up: the bold row holding 4 is now row 5.
			Xls.RowDelete(3, 1);				// 0,-,-,2,3,4
			Assert.Equal(2, Xls.Pos(0, 3).Long);
			// The copied row stays buffered: RowPaste writes it again without a second copy,
			// including its bold style.
			Xls.RowCopy(5, 1);					// 行 5 (4) を行 1 へ
			Xls.RowPaste(2);					// もう一度行 2 へ
			Assert.Equal(4, Xls.Pos(0, 1).Long);
			Assert.Equal(4, Xls.Pos(0, 2).Long);
			Assert.Equal(xlFontStyle.Bold, Xls.Pos(0, 2).Attr.FontStyle);
			Xls.RowClear(5, 1);					// 書式だけ外れ、値は残る
			Assert.Equal(4, Xls.Pos(0, 5).Long);
			Assert.Equal((xlFontStyle)0, Xls.Pos(0, 5).Attr.FontStyle);
			Xls.CloseBook(false);
			Assert.Empty(Errors);
		}

		[Fact]
		public void Columns_InsertDeleteCopyPasteClear()
		{
			Grid();
			// Merges D3:E3, and column E (4) gets width 20; after inserting two columns at 1 they
			// sit at F3:G3 and column 6.
			Xls.Pos(3, 2, 4, 2).Attr.Joint = true;
			Xls.Pos(4, 0).ColWidth = 20;
			Xls.ColumnInsert(1, 2);			// 0,-,-,1,2,3,4
			Assert.Equal(1, Xls.Pos(3, 0).Long);
			Assert.Equal(3, Xls.Pos(0, 3).Long);	// 列 A はそのまま
			// The last argument is the number of decimal places compared.
			Assert.Equal(20, Xls.Pos(6, 0).ColWidth, 1);
			Assert.True(Xls.Pos(5, 2).Attr.Joint);
			// This removes column 3, which held 1; the width-20 column holding 4 is now column 5.
			Xls.ColumnDelete(3, 1);			// 0,-,-,2,3,4
			Assert.Equal(2, Xls.Pos(3, 0).Long);
			// The copy carries the column width along, as the check on column 2 shows.
			Xls.ColumnCopy(5, 1);				// 列 5 (4) を列 1 へ
			Xls.ColumnPaste(2);
			Assert.Equal(4, Xls.Pos(1, 0).Long);
			Assert.Equal(4, Xls.Pos(2, 0).Long);
			Assert.Equal(20, Xls.Pos(2, 0).ColWidth, 1);
			// Bold is set only so that ColumnClear can be seen removing it.
			Xls.Pos(5, 0).Attr.FontStyle = xlFontStyle.Bold;
			Xls.ColumnClear(5, 1);
			Assert.Equal(4, Xls.Pos(5, 0).Long);
			Assert.Equal((xlFontStyle)0, Xls.Pos(5, 0).Attr.FontStyle);
			Xls.CloseBook(false);
			Assert.Empty(Errors);
		}

		[Fact]
		public void RowCopy_ReadsFromRefSheet()
		{
			Xls.OpenBookEmbed(System.IO.File.ReadAllBytes(MakeBook("r.xls", "Data", "Parts")));
			// With RefSheet set, RowCopy takes row 0 from "Parts" and writes it into row 3 of the
			// current sheet, whose A1 still reads "Data".
			Xls.RefSheet = "Parts";
			Xls.RowCopy(0, 3);
			Assert.Equal("Parts", Xls.Pos(0, 3).Str);
			Assert.Equal("Data", Xls.Pos(0, 0).Str);
			Xls.CloseBook(false);
		}
	}
}
