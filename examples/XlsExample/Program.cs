/*
 * Writes a two-sheet .xls with XlsCreator, then reads the file back twice and checks what was
 * written, returning 0 only when every check passes. The first read-back uses the same XlsCreator
 * after CloseBook(true) and compares cell values and the second sheet's name. The second opens the
 * file with NPOI HSSF and checks the formatting set in the first block: the merged title, font,
 * rotation, fill, number formats, borders, paper, margin, header and footer. A write error is
 * printed by the Error handler and makes the method return 1 through ErrorNo.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using ExcelCreator;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace XlsExample
{
	/// <summary>
	/// XlsCreator の例: 2 シートのブックを作って保存し、読み直して確かめる。
	/// 使い方: XlsExample.exe [出力.xls]（省略時 example.xls） [出力.pdf]（指定時は PDF にも出力）
	/// </summary>
	internal static class Program
	{
		private static int Main(string[] args)
		{
			string file = Path.GetFullPath(args.Length > 0 ? args[0] : "example.xls");

			using (XlsCreator xls = new XlsCreator())
			{
				xls.Error += (s, e) => Console.WriteLine("Error: {0} {1}", e.ErrorNo, ((XlsCreator)s).ErrorMessage);

				xls.CreateBook(file, 2, xlVersion.ver97);

				// 1 枚目: 一覧
				xls.SheetNo = 0;
				xls.SheetName = "売上一覧";
				xls.Pos(0, 0).Str = "2024年度 売上一覧";					// 結合したタイトル
				// Merging A1:D1 gives the one merged region that the NPOI check expects.
				xls.Pos(0, 0, 3, 0).Attr.Joint = true;
				xls.Pos(0, 0, 3, 0).Attr.PosHorz = xlPosHorz.xlCenter;
				xls.Pos(0, 0).Attr.FontName = "Noto Sans CJK JP";
				xls.Pos(0, 0).Attr.FontPoint = 14;
				xls.Pos(0, 0).Attr.FontStyle = xlFontStyle.Bold;

				string[] heads = { "日付", "品名", "数量", "金額" };
				for (int i = 0; i < heads.Length; i++)
					xls.Pos(i, 1).Str = heads[i];
				xls.Pos(0, 1, 3, 1).Attr.PosTurn = xlPosTurn.Up45;			// 斜めの見出し
				xls.Pos(0, 1, 3, 1).Attr.BackColor = xlColor.LightBlue;	// 塗りつぶし

				xls.Pos(0, 2).Value = new DateTime(2024, 4, 1);
				xls.Pos(0, 2).Attr.Format = "yyyy/mm/dd";
				xls.Pos(0, 2).ColWidth = 12;
				xls.Pos(1, 2).Str = "ノートパソコン（長い品名は折り返して表示）";
				xls.Pos(1, 2).Attr.OverReturn = true;
				xls.Pos(1, 2).ColWidth = 20;
				xls.Pos(2, 2).Long = 3;
				xls.Pos(3, 2).Double = 1234567.5;
				xls.Pos(3, 2).Attr.Format = "#,##0.0";
				xls.Pos(3, 2).ColWidth = 14;
				xls.Pos(3, 2).Attr.PosHorz = xlPosHorz.xlRight;
				// The grid is drawn first and the medium outline after it, so outer edges end up
				// medium: the amount cell has a thin left border and a medium right border, as the
				// NPOI check requires.
				xls.Pos(0, 1, 3, 2).Attr.Box(xlBoxType.Grid, xlLineStyle.Thin);	// 格子
				xls.Pos(0, 1, 3, 2).Attr.Box(xlBoxType.Box, xlLineStyle.Medium);	// 外枠

				xls.Size(xlOrientation.Landscape, PaperKind.A4);
				// Margins are given in millimetres; the NPOI check converts the top margin from
				// inches back, 25 mm within 0.01.
				xls.Margin(15, 15, 25, 25, 13, 13);
				xls.Header("売上一覧", "&D", "");
				xls.Footer("", "&P / &N", "");

				// 2 枚目: メモ
				xls.SheetNo = 1;
				xls.SheetName = "メモ";
				xls.Pos(0, 0).Str = "English and 日本語";
				xls.Size(xlOrientation.Portrait, PaperKind.B4);

				xls.CloseBook(true);
				// ErrorNo is read after CloseBook, so any failure while writing stops the program
				// before the read-back.
				if (xls.ErrorNo != xlErrorNo.errNoError) return 1;

				// XlsCreator で読み直す
				xls.ReadBook(file);
				xls.SheetNo = 0;
				bool ok = xls.SheetCount == 2
					&& xls.Pos(0, 0).Str == "2024年度 売上一覧"
					&& xls.Pos(1, 2).Str.StartsWith("ノートパソコン")
					&& xls.Pos(3, 2).Double == 1234567.5
					&& xls.Pos(2, 2).Long == 3
					&& xls.SheetName2(1) == "メモ";
				if (args.Length > 1 && args[1].EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
				{
					xls.PDF.Title = "2024年度 売上一覧";
					// The extension check ignores case, so a name ending in .PDF also takes this
					// branch.
					xls.CloseBook(false, Path.GetFullPath(args[1]), false);	// 読み直したブックを PDF に出力
				}
				else
					xls.CloseBook(false);
				Console.WriteLine("XlsCreator read back: {0}", ok ? "OK" : "NG");
				// A failed XlsCreator read-back returns 1 without running the NPOI check.
				if (!ok) return 1;
			}

			// NPOI で読み直す
			using (FileStream fs = File.OpenRead(file))
			{
				HSSFWorkbook wb = new HSSFWorkbook(fs);
				ISheet sh = wb.GetSheetAt(0);
				ICell title = sh.GetRow(0).GetCell(0), date = sh.GetRow(2).GetCell(0), money = sh.GetRow(2).GetCell(3);
				bool ok = sh.SheetName == "売上一覧" && sh.NumMergedRegions == 1
					&& title.CellStyle.GetFont(wb).IsBold && title.CellStyle.GetFont(wb).FontHeightInPoints == 14
					&& title.CellStyle.Alignment == HorizontalAlignment.Center
					&& sh.GetRow(1).GetCell(0).CellStyle.Rotation == 45
					&& sh.GetRow(1).GetCell(0).CellStyle.FillForegroundColor == (short)xlColor.LightBlue
					&& date.DateCellValue == new DateTime(2024, 4, 1) && date.CellStyle.GetDataFormatString() == "yyyy/mm/dd"
					&& money.CellStyle.GetDataFormatString() == "#,##0.0" && money.CellStyle.Alignment == HorizontalAlignment.Right
					&& sh.GetRow(2).GetCell(1).CellStyle.WrapText
					&& money.CellStyle.BorderRight == BorderStyle.Medium && money.CellStyle.BorderLeft == BorderStyle.Thin
					&& sh.PrintSetup.Landscape && sh.PrintSetup.PaperSize == (short)PaperKind.A4
					&& Math.Abs(sh.GetMargin(MarginType.TopMargin) * 25.4 - 25) < 0.01
					&& sh.Header.Left == "売上一覧" && sh.Footer.Center == "&P / &N"
					&& wb.GetSheetAt(1).GetRow(0).GetCell(0).StringCellValue == "English and 日本語";
				Console.WriteLine("NPOI read back: {0}", ok ? "OK" : "NG");
				Console.WriteLine("written: {0}", file);
				// The exit code depends only on the NPOI check, because the XlsCreator check
				// already returned on failure.
				return ok ? 0 : 1;
			}
		}
	}
}
