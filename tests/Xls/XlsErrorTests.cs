/*
 * Each test drives XlsCreator into one failing call and checks three views of the failure: the
 * codes gathered by the base class's Error handler, in order, then ErrorNo and the ErrorMessage
 * text. Tests that open a book close it without saving.
 */
using System.IO;
using ExcelCreator;
using Xunit;

namespace Tests.Xls
{
	/// <summary>
	/// エラー: ErrorNo、Error イベント、リソースの ErrorMessage
	/// </summary>
	public class XlsErrorTests : XlsTestBase
	{
		[Fact]
		public void WrongSheetNumber_RaisesErrSheetNo()
		{
			Xls.CreateBook(2, xlVersion.ver97);
			// CreateBook(2, ...) makes sheets 0 and 1, so 2 is one past the last index.
			Xls.SheetNo = 2;
			Assert.Equal(new[] { xlErrorNo.errSheetNo }, Errors.ToArray());
			Assert.Equal(xlErrorNo.errSheetNo, Xls.ErrorNo);
			Assert.Equal("シート番号が範囲外です。", Xls.ErrorMessage);

			Xls.Pos(0, 0).Str = "ok";			// 次の呼び出しが成功すればエラーは消える
			Assert.Equal(xlErrorNo.errNoError, Xls.ErrorNo);
			Xls.CloseBook(false);
		}

		[Fact]
		public void UnknownName_RaisesErrVarPoint()
		{
			Xls.CreateBook(1, xlVersion.ver97);
			Xls.GetNamePos("無い名前");
			Xls.Cell("無い名前").Str = "x";
			// The lookup and the write through Cell each raise the error once, so two equal codes
			// are recorded.
			Assert.Equal(new[] { xlErrorNo.errVarPoint, xlErrorNo.errVarPoint }, Errors.ToArray());
			Assert.Equal("指定された名前が見つかりません。", Xls.ErrorMessage);
			Xls.CloseBook(false);
		}

		[Theory]
		[InlineData("garbage", xlErrorNo.errFileType, "ファイルの形式が不正です。")]
		[InlineData(null, xlErrorNo.errDontOpen, "ファイルを開けません。")]
		public void UnreadableFile_RaisesItsError(string content, xlErrorNo expected, string message)
		{
			string file = PathOf("bad.xls");
			// With null content no file is written, so ReadBook fails at opening instead of at
			// parsing; its return value is the error code as an int.
			if (content != null) File.WriteAllText(file, content);
			Assert.Equal((int)expected, Xls.ReadBook(file));
			Assert.Equal(new[] { expected }, Errors.ToArray());
			Assert.Equal(message, Xls.ErrorMessage);
			Xls.CloseBook(false);							// 開いていないブックは閉じない
			// Still one entry: CloseBook after the failed read adds no second error.
			Assert.Single(Errors);
		}

		[Fact]
		public void CallWithoutBook_RaisesErrNotOpen()
		{
			// No book has been created on this fresh creator, so even setting the sheet number
			// fails.
			Xls.SheetNo = 0;
			Assert.Equal(xlErrorNo.errNotOpen, Xls.ErrorNo);
			Assert.Equal("ブックが開かれていません。", Xls.ErrorMessage);
		}

		[Fact]
		public void OutOfSheetPosition_RaisesErrLocate()
		{
			Xls.CreateBook(1, xlVersion.ver97);
			// Row 65536 is one past the last row (index 65535) of a 97-format sheet.
			Xls.Pos(0, 65536).Str = "x";
			Assert.Equal(xlErrorNo.errLocate, Xls.ErrorNo);
			Xls.CloseBook(false);
		}
	}
}
