/*
 * Tests the XlsCreator book lifecycle through the base class's Xls instance: create, open over a
 * template or in place, open from bytes, close to a file or stream, and several books at once by
 * id. Results are checked by reopening the file with ReadBook or by reading it with NPOI's
 * HSSFWorkbook. As the asserts read them, the strings passed to MakeBook land in A1 of successive
 * sheets.
 */
using System.IO;
using ExcelCreator;
using NPOI.HSSF.UserModel;
using Xunit;

namespace Tests.Xls
{
	/// <summary>
	/// ブック: 作成・読み込み・テンプレートを重ねて開く・その場で開く・埋め込み・ストリームへ閉じる・複数ブック
	/// </summary>
	public class XlsBookTests : XlsTestBase
	{
		[Fact]
		public void CreateBook_CloseBookTrue_WritesFile_ReadBookReadsIt()
		{
			string file = PathOf("new.xls");
			// A return of 0 means success; the book is created with 3 sheets.
			Assert.Equal(0, Xls.CreateBook(file, 3, xlVersion.ver97));
			Xls.Pos(1, 2).Str = "作成";
			// CloseBook(true) writes the file; CloseBook(false) discards the book, as the next
			// test checks.
			Xls.CloseBook(true);

			Assert.Equal(0, Xls.ReadBook(file));
			Assert.Equal(3, Xls.SheetCount);
			Assert.Equal("作成", Xls.Pos(1, 2).Str);
			Xls.CloseBook(false);
			Assert.Empty(Errors);
		}

		[Fact]
		public void CloseBookFalse_WritesNothing()
		{
			string file = PathOf("discard.xls");
			Xls.CreateBook(file, 1, xlVersion.ver97);
			Xls.Pos(0, 0).Str = "x";
			Xls.CloseBook(false);
			Assert.False(File.Exists(file));
		}

		[Fact]
		public void OpenBook_OverTemplate_WritesTargetAndLeavesTemplate()
		{
			string tpl = MakeBook("tpl.xls", "Head", "Body");
			string file = PathOf("out.xls");
			// The template is read and the result is written only to file. The template's sheet 1
			// must still have no row 1 afterwards.
			Assert.Equal(0, Xls.OpenBook(file, tpl));
			Xls.SheetNo = 1;
			Xls.Pos(0, 1).Str = "追記";
			Xls.CloseBook(true);

			HSSFWorkbook outWb = new HSSFWorkbook(File.OpenRead(file));
			Assert.Equal("Body", outWb.GetSheetAt(1).GetRow(0).GetCell(0).StringCellValue);
			Assert.Equal("追記", outWb.GetSheetAt(1).GetRow(1).GetCell(0).StringCellValue);
			Assert.Null(new HSSFWorkbook(File.OpenRead(tpl)).GetSheetAt(1).GetRow(1));
		}

		[Fact]
		public void OpenBook_InPlace_WritesBackToSameFile()
		{
			string file = MakeBook("same.tmp", "Original");
			// An empty template name opens the file itself, so CloseBook(true) saves back over it.
			Assert.Equal(0, Xls.OpenBook(file, ""));
			Xls.Pos(2, 0).Double = 12.5;
			Xls.CloseBook(true);

			Assert.Equal(0, Xls.ReadBook(file));
			Assert.Equal("Original", Xls.Pos(0, 0).Str);
			Assert.Equal(12.5, Xls.Pos(2, 0).Double);
			Xls.CloseBook(false);
		}

		[Fact]
		public void OpenBookEmbed_FromBytes_CloseBookIntoStream()
		{
			byte[] bytes = File.ReadAllBytes(MakeBook("embed.xls", "A", "B"));
			Assert.Equal(0, Xls.OpenBookEmbed(bytes));
			Xls.SheetNo = 1;
			Xls.Pos(0, 1).Long = 7;
			HSSFWorkbook wb = CloseToNpoi();
			Assert.Equal(2, wb.NumberOfSheets);
			Assert.Equal(7, wb.GetSheetAt(1).GetRow(1).GetCell(0).NumericCellValue);
		}

		[Fact]
		public void TwoBooks_ExCalls_SelectBook_KeepTheirOwnContents()
		{
			uint id1 = 0, id2 = 0;
			Assert.Equal(0, Xls.CreateBookEx(1, xlVersion.ver97, ref id1));
			Assert.Equal(0, Xls.OpenBookEmbedEx(File.ReadAllBytes(MakeBook("two.xls", "T")), ref id2));
			// Each open book gets its own id, and that id is what SelectBook and CloseBookEx take.
			Assert.NotEqual(id1, id2);

			Xls.SelectBook(id1);
			Xls.Pos(0, 0).Str = "one";
			Xls.SelectBook(id2);
			Xls.Pos(0, 1).Str = "two";
			Xls.SelectBook(id1);
			Assert.Equal("one", Xls.Pos(0, 0).Str);

			MemoryStream ms1 = new MemoryStream(), ms2 = new MemoryStream();
			// Books are closed in the reverse order of opening, which shows that closing one
			// leaves the other open and intact.
			Xls.CloseBookEx(true, id2, ms2);
			Xls.CloseBookEx(true, id1, ms1);
			Assert.Empty(Errors);
			HSSFWorkbook wb1 = new HSSFWorkbook(new MemoryStream(ms1.ToArray()));
			HSSFWorkbook wb2 = new HSSFWorkbook(new MemoryStream(ms2.ToArray()));
			Assert.Equal("one", wb1.GetSheetAt(0).GetRow(0).GetCell(0).StringCellValue);
			// Row 1 is absent in book 1, so "two" went only into book 2.
			Assert.Null(wb1.GetSheetAt(0).GetRow(1));
			Assert.Equal("T", wb2.GetSheetAt(0).GetRow(0).GetCell(0).StringCellValue);
			Assert.Equal("two", wb2.GetSheetAt(0).GetRow(1).GetCell(0).StringCellValue);
		}

		[Fact]
		public void ReadBookEx_SuccessReadsAsNoError()
		{
			string file = MakeBook("rx.xls", "S");
			uint id = 0;
			Assert.Equal(0, Xls.ReadBookEx(file, ref id));
			// A successful ReadBookEx returns 0 and also leaves ErrorNo at errNoError.
			Assert.Equal(xlErrorNo.errNoError, Xls.ErrorNo);
			Assert.Equal("S", Xls.Pos(0, 0).Str);
			Xls.CloseBookEx(false, id);
			Assert.Empty(Errors);
		}

		[Fact]
		public void KeyWord_IsWrittenAsDocumentKeywords()
		{
			Xls.CreateBook(1, xlVersion.ver97);
			Xls.KeyWord = "入札 集計";
			HSSFWorkbook wb = CloseToNpoi();
			Assert.Equal("入札 集計", wb.SummaryInformation.Keywords);
		}
	}
}
