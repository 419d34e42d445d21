/*
 * Tests cell ranges, values, column width, style attributes and borders through the base class's
 * Xls instance. Each test creates a one-sheet book, writes through Pos, Cell, PosOff or CellOff,
 * then checks the values and styles that NPOI reads back from the closed book. Sides turns a
 * cell's borders into letters so each Box type can be checked at the centre, top-left and
 * bottom-right cells of one 3 x 3 range.
 */
using System;
using ExcelCreator;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Tests.Xls
{
	/// <summary>
	/// セル: Pos / Cell / PosOff / CellOff の選択、値、列幅、属性、罫線
	/// </summary>
	public class XlsCellTests : XlsTestBase
	{
		[Fact]
		public void Values_AreWrittenAndReadBack()
		{
			Xls.CreateBook(1, xlVersion.ver97);
			Xls.Pos(0, 0).Str = "日本語";
			Xls.Pos(1, 0).Long = 5;
			// += reads the current value and writes the sum: 5 + 3 = 8, and 1.25 + 0.5 = 1.75.
			Xls.Pos(1, 0).Long += 3;
			Xls.Pos(2, 0).Double = 1.25;
			Xls.Pos(2, 0).Double += 0.5;
			Xls.Pos(3, 0).Value = 12.5m;
			Xls.Pos(4, 0).Value = new DateTime(2024, 1, 31);
			Xls.Pos(5, 0).Value = "文字";
			// The width is set through A2 and read through A1, so it belongs to column A rather
			// than to one cell.
			Xls.Pos(0, 1).ColWidth = 18.67;

			Assert.Equal(8, Xls.Pos(1, 0).Long);
			Assert.Equal(1.75, Xls.Pos(2, 0).Double);
			Assert.Equal(12.5, Xls.Pos(3, 0).Value);
			Assert.Equal(new DateTime(2024, 1, 31), Xls.Pos(4, 0).Value);
			Assert.Equal("文字", Xls.Pos(5, 0).Value);
			Assert.Equal(18.67, Xls.Pos(0, 0).ColWidth, 2);

			ISheet sh = CloseToNpoi().GetSheetAt(0);
			Assert.Equal("日本語", sh.GetRow(0).GetCell(0).StringCellValue);
			Assert.Equal(8, sh.GetRow(0).GetCell(1).NumericCellValue);
			Assert.Equal(new DateTime(2024, 1, 31), sh.GetRow(0).GetCell(4).DateCellValue);
			// The DateTime is stored as a date-formatted number, so NPOI returns it as a date.
			Assert.True(DateUtil.IsCellDateFormatted(sh.GetRow(0).GetCell(4)));
			Assert.Empty(Errors);
		}

		[Fact]
		public void Selections_RangeAddressAndOffsets()
		{
			Xls.CreateBook(1, xlVersion.ver97);
			// Pos(1,1,2,2) selects B2:C3 and writes to all four cells. Row index 3 must stay
			// absent.
			Xls.Pos(1, 1, 2, 2).Str = "r";		// 4 セル
			Xls.Cell("D5").Str = "d5";
			Xls.Cell("D5", 1, 2).Str = "e7";	// D5 から 1 列右・2 行下
			// CellOff extends A10 by one column, giving A10:B10, and the assert reads B10.
			// PosOff(5,0,0,1) extends F1 by one row, and the assert reads F2.
			Xls.CellOff("A10", 1, 0).Str = "o";	// A10:B10
			Xls.PosOff(5, 0, 0, 1).Long = 9;	// F1:F2

			ISheet sh = CloseToNpoi().GetSheetAt(0);
			Assert.Equal("r", sh.GetRow(2).GetCell(2).StringCellValue);
			Assert.Null(sh.GetRow(3));
			Assert.Equal("d5", sh.GetRow(4).GetCell(3).StringCellValue);
			Assert.Equal("e7", sh.GetRow(6).GetCell(4).StringCellValue);
			Assert.Equal("o", sh.GetRow(9).GetCell(1).StringCellValue);
			Assert.Equal(9, sh.GetRow(1).GetCell(5).NumericCellValue);
		}

		[Fact]
		public void Attributes_AreStoredInTheCellStyle()
		{
			Xls.CreateBook(1, xlVersion.ver97);
			XlsCell c = Xls.Pos(0, 0, 2, 0);
			c.Str = "見出し";
			c.Attr.Format = "#,##0";
			c.Attr.FontName = "ＭＳ Ｐ明朝";
			c.Attr.FontPoint = 9;
			c.Attr.FontStyle = xlFontStyle.Bold;
			c.Attr.PosHorz = xlPosHorz.xlRight;
			c.Attr.PosVert = xlPosVert.Center;
			c.Attr.PosTurn = xlPosTurn.Vertical;
			c.Attr.OverReturn = true;
			c.Attr.Fit = true;
			c.Attr.BackColor = xlColor.PaleBlue;
			c.Attr.Joint = true;
			// The Japanese name of the General format is stored as "General", as the last assert
			// reads it.
			Xls.Pos(0, 1).Attr.Format = "G/標準";

			// Reading attributes back from B1 and C1, not the range's first cell, shows that each
			// setting reaches every cell of A1:C1.
			Assert.Equal(xlPosHorz.xlRight, Xls.Pos(1, 0).Attr.PosHorz);
			Assert.Equal(9, Xls.Pos(1, 0).Attr.FontPoint);
			Assert.Equal(xlFontStyle.Bold, Xls.Pos(1, 0).Attr.FontStyle);
			Assert.Equal(xlPosTurn.Vertical, Xls.Pos(1, 0).Attr.PosTurn);
			Assert.True(Xls.Pos(0, 0).Attr.Joint);
			Assert.Equal(xlColor.PaleBlue, Xls.Pos(2, 0).Attr.BackColor);

			HSSFWorkbook wb = CloseToNpoi();
			ISheet sh = wb.GetSheetAt(0);
			ICellStyle s = sh.GetRow(0).GetCell(2).CellStyle;
			IFont f = s.GetFont(wb);
			Assert.Equal("#,##0", s.GetDataFormatString());
			Assert.Equal("ＭＳ Ｐ明朝", f.FontName);
			Assert.Equal(9, f.FontHeightInPoints);
			Assert.True(f.IsBold);
			Assert.Equal(HorizontalAlignment.Right, s.Alignment);
			Assert.Equal(VerticalAlignment.Center, s.VerticalAlignment);
			// In HSSF a rotation of 0xFF is vertical, stacked text.
			Assert.Equal(0xFF, s.Rotation);
			Assert.True(s.WrapText && s.ShrinkToFit);
			Assert.Equal(44, s.FillForegroundColor);
			Assert.Equal(FillPattern.SolidForeground, s.FillPattern);
			// Joint on A1:C1 becomes merged region 0.
			Assert.Equal("A1:C1", sh.GetMergedRegion(0).FormatAsString());
			Assert.Equal("General", sh.GetRow(1).GetCell(0).CellStyle.GetDataFormatString());
		}

		// 3x3 の範囲 B2:D4 に引いた罫線: 期待する辺を "L R T B" で中央セル・左上セル・右下セルごとに
		[Theory]
		[InlineData(xlBoxType.Box, "", "LT", "RB")]
		[InlineData(xlBoxType.Left, "", "L", "")]
		[InlineData(xlBoxType.Right, "", "", "R")]
		[InlineData(xlBoxType.Top, "", "T", "")]
		[InlineData(xlBoxType.Bottom, "", "", "B")]
		[InlineData(xlBoxType.Horizontal, "TB", "B", "T")]
		[InlineData(xlBoxType.Vertical, "LR", "R", "L")]
		[InlineData(xlBoxType.Grid, "LRTB", "LRTB", "LRTB")]
		public void Box_DrawsTheSidesOfItsType(xlBoxType type, string center, string topLeft, string bottomRight)
		{
			Xls.CreateBook(1, xlVersion.ver97);
			Xls.Pos(1, 1, 3, 3).Attr.Box(type, xlLineStyle.Double);
			ISheet sh = CloseToNpoi().GetSheetAt(0);
			Assert.Equal(center, Sides(sh, 2, 2));
			Assert.Equal(topLeft, Sides(sh, 1, 1));
			Assert.Equal(bottomRight, Sides(sh, 3, 3));
		}

		/// <summary>
		/// x is the column and y is the row. A missing row or cell yields "", and only Double
		/// borders count as sides.
		/// </summary>
		private static string Sides(ISheet sh, int x, int y)
		{
			IRow row = sh.GetRow(y);
			ICell cell = row == null ? null : row.GetCell(x);
			if (cell == null) return "";
			ICellStyle s = cell.CellStyle;
			string r = "";
			if (s.BorderLeft == BorderStyle.Double) r += "L";
			if (s.BorderRight == BorderStyle.Double) r += "R";
			if (s.BorderTop == BorderStyle.Double) r += "T";
			if (s.BorderBottom == BorderStyle.Double) r += "B";
			return r;
		}

		[Theory]
		[InlineData(xlLineStyle.Thin, BorderStyle.Thin)]
		[InlineData(xlLineStyle.Medium, BorderStyle.Medium)]
		[InlineData(xlLineStyle.Hair, BorderStyle.Hair)]
		[InlineData(xlLineStyle.None, BorderStyle.None)]
		public void Box_LineStylesFollowTheXlsNumbering(xlLineStyle line, BorderStyle expected)
		{
			Xls.CreateBook(1, xlVersion.ver97);
			Xls.Pos(0, 0).Attr.Box(xlBoxType.Box, xlLineStyle.Double);
			// The second Box on the same cell replaces the first. None removes the Double top
			// border, and every other style becomes the matching BorderStyle.
			Xls.Pos(0, 0).Attr.Box(xlBoxType.Box, line);
			Assert.Equal(expected, CloseToNpoi().GetSheetAt(0).GetRow(0).GetCell(0).CellStyle.BorderTop);
		}
	}
}
