/*
 * A shared base that gives each test a fresh XlsCreator and its own temp folder under a new GUID.
 * Every Error event code is recorded in Errors in the order raised, and Dispose releases the
 * creator and deletes the folder. CloseToNpoi saves the open book to memory and reopens it with
 * NPOI; MakeBook writes template books with NPOI.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ExcelCreator;
using NPOI.HSSF.UserModel;
using Xunit;

namespace Tests.Xls
{
	/// <summary>
	/// XlsCreator のテストの共通部分: 作業フォルダ、Error イベントの記録、ストリームへ閉じて NPOI で読む。
	/// </summary>
	public abstract class XlsTestBase : IDisposable
	{
		protected readonly string Dir;
		protected readonly XlsCreator Xls;
		/// <summary>
		/// Holds the codes in the order they were raised, so tests can compare whole sequences.
		/// </summary>
		protected readonly List<xlErrorNo> Errors = new List<xlErrorNo>();

		protected XlsTestBase()
		{
			Dir = Path.Combine(Path.GetTempPath(), "xlstest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Dir);
			Xls = new XlsCreator();
			// The handler is attached before any test call, so errors from a test's first call are
			// caught.
			Xls.Error += (s, e) => Errors.Add(e.ErrorNo);
		}

		public void Dispose()
		{
			Xls.Dispose();
			// A failure to delete the folder is ignored, so cleanup never fails a test.
			try { Directory.Delete(Dir, true); } catch { }
		}

		protected string PathOf(string name)
		{
			return Path.Combine(Dir, name);
		}

		/// <summary>
		/// 開いているブックをストリームへ書いて閉じ、NPOI で読み直す
		/// </summary>
		protected HSSFWorkbook CloseToNpoi()
		{
			MemoryStream ms = new MemoryStream();
			Xls.CloseBook(true, ms);
			// A failed save fails the test here, not later inside NPOI's parser.
			Assert.Equal(xlErrorNo.errNoError, Xls.ErrorNo);
			// A new stream over the bytes starts at position 0, wherever the save left ms.
			return new HSSFWorkbook(new MemoryStream(ms.ToArray()));
		}

		/// <summary>
		/// NPOI でブックを作ってファイルにする（テンプレート用）
		/// </summary>
		protected string MakeBook(string name, params string[] sheetNames)
		{
			HSSFWorkbook wb = new HSSFWorkbook();
			foreach (string sn in sheetNames)
				wb.CreateSheet(sn).CreateRow(0).CreateCell(0).SetCellValue(sn);
			string file = PathOf(name);
			using (FileStream fs = File.Create(file))
				wb.Write(fs);
			return file;
		}
	}
}
