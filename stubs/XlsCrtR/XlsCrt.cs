// Replacement for the XlsCrtR engine, which is not part of this project and can't be had.
// A small working engine written from its callers (ExcelCreator.XlsCreator / XlsCell / XlsView)
// on NPOI (HSSF): it reads and writes real .xls books. Only the members the callers use.
// This file: books (create/read/open/embed/close, several books by ID), sheets and page setup.
// Page setup is kept in the NPOI workbook itself (PrintSetup, sheet margins, Print_Area, header
// and footer), so that the PDF writer can read it back from LastClosedWorkbook.
//
// Conventions (fixed by the callers):
//  - sheets are 0-based; CopySheet(sheetno, insertpos, name) inserts the copy AT insertpos.
//  - book calls return 0 (== errNoError) on success and the negative xlErrorNo on failure.
//  - book ID 0 is the book of the calls without Ex; the Ex calls hand out IDs from 1.
//  - GetOpenMode(): -1 no book selected, 1 created to a file, 2 created in memory, 3 read,
//    4 opened to a file (in place or over a template), 5 opened in memory (template/bytes/stream).
//  - margins are millimetres; line styles use the .xls border numbering.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using ExcelCreator;
using NPOI.HSSF.Record.Crypto;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace XlsCrtR
{
	/// <summary>
	/// 変数の位置（GetVarNames の要素）
	/// </summary>
	public struct CellPositions
	{
		public string name;
		public int sx;
		public int sy;
		public int ex;
		public int ey;
	}

	/// <summary>
	/// 開いているブック一つ分の状態
	/// </summary>
	internal class XlsBook
	{
		public HSSFWorkbook m_Workbook;
		public string m_strFileName = "";		// 書き込み先（または識別文字列）
		public int m_nOpenMode;
		public int m_nSheet;						// 処理対象シート
		public int m_sx, m_sy, m_ex, m_ey;			// 選択中のセル範囲
		public string m_strVarName;					// 変数で選択したときの変数名
		public xlErrorNo m_nSelError = xlErrorNo.errLocate;	// 選択できなかったときのエラー
		public string m_strRefSheet = "";			// 行・列コピーの参照元シート名
		public Dictionary<string, short> m_StyleCache = new Dictionary<string, short>();
		public List<CellSnap> m_RowBuffer;			// RowCopy の内容（RowPaste 用）
		public short m_nRowHeight = -1;
		public List<CellSnap> m_ColBuffer;			// ColumnCopy の内容（ColumnPaste 用）
		public int m_nColWidth = -1;

		public ISheet Sheet
		{
			get { return m_Workbook.GetSheetAt(m_nSheet); }
		}
	}

	/// <summary>
	/// スプレッドシートエンジン（NPOI による置き換え）
	/// </summary>
	public partial class XlsCrt
	{
		private const int MaxCol = 255;
		private const int MaxRow = 65535;

		private Dictionary<uint, XlsBook> m_Books = new Dictionary<uint, XlsBook>();
		private XlsBook m_Book;				// 選択中のブック
		private uint m_uiNextID = 1;
		private xlErrorNo m_nErrorNo = xlErrorNo.errNoError;
		private string m_strKeyWord = "";
		private string m_strPassword = "";
		private string m_strTempPath = "";
		private uint m_uiWaitTimeout = 0;
		private xlVarInsertMode m_nVarInsertMode = xlVarInsertMode.Overwrite;

		/// <summary>
		/// 最後に閉じたブック（書き込みの有無によらず）。PDF 出力が全シートを読み直すのに使う。
		/// </summary>
		internal IWorkbook LastClosedWorkbook;

		public XlsCrt(int nKey, Type type)
		{
		}

		public xlErrorNo ErrorNo
		{
			get { return m_nErrorNo; }
		}

		//--------------------------------------------------
		// 設定
		//--------------------------------------------------

		/// <summary>Excelキーワード（文書のプロパティ「キーワード」として書き込む）</summary>
		public string KeyWord
		{
			set { m_strKeyWord = value ?? ""; m_nErrorNo = xlErrorNo.errNoError; }
		}

		/// <summary>Excelパスワード（読み込み時の読み取りパスワード）</summary>
		public string Password
		{
			set { m_strPassword = value ?? ""; m_nErrorNo = xlErrorNo.errNoError; }
		}

		/// <summary>書き込み時の作業ファイルを置くフォルダ（空ならば書き込み先と同じフォルダ）</summary>
		public string TempPath
		{
			set { m_strTempPath = value ?? ""; m_nErrorNo = xlErrorNo.errNoError; }
		}

		/// <summary>ファイルが他で使用中のとき、開く・書き込むを再試行する時間（ミリ秒）</summary>
		public uint WaitTimeout
		{
			set { m_uiWaitTimeout = value; m_nErrorNo = xlErrorNo.errNoError; }
		}

		/// <summary>変数への書き込み方法</summary>
		public xlVarInsertMode VarInsertMode
		{
			set { m_nVarInsertMode = value; m_nErrorNo = xlErrorNo.errNoError; }
		}

		//--------------------------------------------------
		// ブック
		//--------------------------------------------------

		public int CreateBook(string strFileName, int sheetmax, xlVersion version)
		{
			return NewBook(0, strFileName, sheetmax, 1);
		}

		public int CreateBook(int sheetmax, xlVersion version)
		{
			return NewBook(0, "", sheetmax, 2);
		}

		public int CreateBookEx(string strFileName, int sheetmax, xlVersion version, ref uint pID)
		{
			pID = m_uiNextID;
			int ret = NewBook(pID, strFileName, sheetmax, 1);
			if (ret == 0) m_uiNextID++;
			return ret;
		}

		public int CreateBookEx(int sheetmax, xlVersion version, ref uint pID)
		{
			pID = m_uiNextID;
			int ret = NewBook(pID, "", sheetmax, 2);
			if (ret == 0) m_uiNextID++;
			return ret;
		}

		public int ReadBook(string strFileName)
		{
			return LoadBook(0, strFileName, strFileName, 3);
		}

		public int ReadBookEx(string strFileName, ref uint pID)
		{
			pID = m_uiNextID;
			int ret = LoadBook(pID, strFileName, strFileName, 3);
			if (ret == 0) m_uiNextID++;
			return ret;
		}

		/// <summary>
		/// strOverlay が空ならば strFileName そのものを開き、そうでなければ strOverlay を読んで
		/// strFileName へ書き込むブックにする。
		/// </summary>
		public int OpenBook(string strFileName, string strOverlay)
		{
			return LoadBook(0, strFileName, string.IsNullOrEmpty(strOverlay) ? strFileName : strOverlay, 4);
		}

		public int OpenBook(string strOverlay)
		{
			return LoadBook(0, "", strOverlay, 5);
		}

		public int OpenBookEx(string strFileName, string strOverlay, ref uint pID)
		{
			pID = m_uiNextID;
			int ret = LoadBook(pID, strFileName, string.IsNullOrEmpty(strOverlay) ? strFileName : strOverlay, 4);
			if (ret == 0) m_uiNextID++;
			return ret;
		}

		public int OpenBookEx(string strOverlay, ref uint pID)
		{
			pID = m_uiNextID;
			int ret = LoadBook(pID, "", strOverlay, 5);
			if (ret == 0) m_uiNextID++;
			return ret;
		}

		public int OpenBookEmbed(string strFileName, byte[] bytes)
		{
			return EmbedBook(0, strFileName, bytes == null ? null : new MemoryStream(bytes));
		}

		public int OpenBookEmbed(string strFileName, Stream stream)
		{
			return EmbedBook(0, strFileName, stream);
		}

		public int OpenBookEmbed(byte[] bytes)
		{
			return EmbedBook(0, "", bytes == null ? null : new MemoryStream(bytes));
		}

		public int OpenBookEmbed(Stream stream)
		{
			return EmbedBook(0, "", stream);
		}

		public int OpenBookEmbedEx(string strFileName, byte[] bytes, ref uint pID)
		{
			pID = m_uiNextID;
			int ret = EmbedBook(pID, strFileName, bytes == null ? null : new MemoryStream(bytes));
			if (ret == 0) m_uiNextID++;
			return ret;
		}

		public int OpenBookEmbedEx(string strFileName, Stream stream, ref uint pID)
		{
			pID = m_uiNextID;
			int ret = EmbedBook(pID, strFileName, stream);
			if (ret == 0) m_uiNextID++;
			return ret;
		}

		public int OpenBookEmbedEx(byte[] bytes, ref uint pID)
		{
			return OpenBookEmbedEx("", bytes, ref pID);
		}

		public int OpenBookEmbedEx(Stream stream, ref uint pID)
		{
			return OpenBookEmbedEx("", stream, ref pID);
		}

		/// <summary>
		/// 選択中のブックを閉じる。mode が true ならば書き込み先のファイルへ書き込む。
		/// </summary>
		public void CloseBook(bool mode)
		{
			Close(mode, null);
		}

		/// <summary>
		/// 選択中のブックを閉じる。mode が true ならば stream へ書き込む。
		/// </summary>
		public void CloseBook(bool mode, Stream stream)
		{
			Close(mode, stream);
		}

		public void CloseBookEx(bool mode, uint uiID)
		{
			SelectBook(uiID);
			Close(mode, null);
		}

		public void CloseBookEx(bool mode, uint uiID, Stream stream)
		{
			SelectBook(uiID);
			Close(mode, stream);
		}

		public void SelectBook(uint uiID)
		{
			XlsBook book;
			m_Book = m_Books.TryGetValue(uiID, out book) ? book : null;
			m_nErrorNo = (m_Book == null) ? xlErrorNo.errNotOpen : xlErrorNo.errNoError;
		}

		public string GetFileName()
		{
			return (m_Book == null) ? "" : m_Book.m_strFileName;
		}

		public int GetOpenMode()
		{
			return (m_Book == null) ? -1 : m_Book.m_nOpenMode;
		}

		private int NewBook(uint uiID, string strFileName, int sheetmax, int nMode)
		{
			if (m_Books.ContainsKey(uiID))
				return Fail(xlErrorNo.errDupOpen);
			if (sheetmax < 1 || sheetmax > 255)
				return Fail(xlErrorNo.errParam);
			if (nMode == 1 && !CheckFileName(strFileName))
				return (int)m_nErrorNo;

			HSSFWorkbook wb = new HSSFWorkbook();
			for (int i = 0; i < sheetmax; i++)
			{
				wb.CreateSheet("Sheet" + (i + 1)).FitToPage = false;	// NPOI の新しいシートは「ページに合わせる」になっているので Excel の既定（拡大縮小）に戻す
			}
			return AddBook(uiID, wb, strFileName, nMode);
		}

		private int LoadBook(uint uiID, string strFileName, string strReadFile, int nMode)
		{
			if (m_Books.ContainsKey(uiID))
				return Fail(xlErrorNo.errDupOpen);
			if (!CheckFileName(strReadFile) || (nMode == 4 && !CheckFileName(strFileName)))
				return (int)m_nErrorNo;
			if (!File.Exists(strReadFile))
				return Fail(xlErrorNo.errDontOpen);

			byte[] data;
			try
			{
				data = WithRetry(() => File.ReadAllBytes(strReadFile));
			}
			catch
			{
				return Fail(xlErrorNo.errDontOpen);
			}
			HSSFWorkbook wb = ParseBook(new MemoryStream(data));
			if (wb == null)
				return (int)m_nErrorNo;
			return AddBook(uiID, wb, strFileName, nMode);
		}

		private int EmbedBook(uint uiID, string strFileName, Stream stream)
		{
			if (m_Books.ContainsKey(uiID))
				return Fail(xlErrorNo.errDupOpen);
			if (stream == null)
				return Fail(xlErrorNo.errEmbedFile);
			HSSFWorkbook wb = ParseBook(stream);
			if (wb == null)
				return Fail(xlErrorNo.errEmbedFile);
			return AddBook(uiID, wb, strFileName ?? "", 5);
		}

		private HSSFWorkbook ParseBook(Stream stream)
		{
			try
			{
				Biff8EncryptionKey.CurrentUserPassword = (m_strPassword.Length > 0) ? m_strPassword : null;
				return new HSSFWorkbook(stream);
			}
			catch (NPOI.EncryptedDocumentException)
			{
				Fail(xlErrorNo.errProtect);
				return null;
			}
			catch
			{
				Fail(xlErrorNo.errFileType);
				return null;
			}
			finally
			{
				Biff8EncryptionKey.CurrentUserPassword = null;
			}
		}

		private int AddBook(uint uiID, HSSFWorkbook wb, string strFileName, int nMode)
		{
			XlsBook book = new XlsBook();
			book.m_Workbook = wb;
			book.m_strFileName = strFileName ?? "";
			book.m_nOpenMode = nMode;
			book.m_nSheet = 0;
			m_Books[uiID] = book;
			m_Book = book;
			m_nErrorNo = xlErrorNo.errNoError;
			return 0;
		}

		private void Close(bool mode, Stream stream)
		{
			if (m_Book == null)
			{
				m_nErrorNo = xlErrorNo.errNotOpen;
				return;
			}
			XlsBook book = m_Book;
			foreach (KeyValuePair<uint, XlsBook> kv in m_Books)
			{
				if (kv.Value == book)
				{
					m_Books.Remove(kv.Key);
					break;
				}
			}
			m_Book = null;
			LastClosedWorkbook = book.m_Workbook;
			m_nErrorNo = xlErrorNo.errNoError;

			if (!mode)
				return;

			if (m_strKeyWord.Length > 0)
			{
				if (book.m_Workbook.SummaryInformation == null)
					book.m_Workbook.CreateInformationProperties();
				book.m_Workbook.SummaryInformation.Keywords = m_strKeyWord;
			}

			if (stream != null)
			{
				try
				{
					book.m_Workbook.Write(stream, true);
				}
				catch
				{
					m_nErrorNo = xlErrorNo.errSaveStream;
				}
				return;
			}

			// 書き込み先のファイルがあるのは、ファイルへ作成したブックと開いたブック
			if (book.m_nOpenMode != 1 && book.m_nOpenMode != 4)
				return;

			string strTemp = null;
			try
			{
				string strDir = (m_strTempPath.Length > 0) ? m_strTempPath : Path.GetDirectoryName(Path.GetFullPath(book.m_strFileName));
				strTemp = Path.Combine(strDir, Guid.NewGuid().ToString("N") + ".tmp");
				using (FileStream fs = new FileStream(strTemp, FileMode.CreateNew))
				{
					book.m_Workbook.Write(fs, true);
				}
			}
			catch
			{
				m_nErrorNo = xlErrorNo.errTempCreate;
				TryDelete(strTemp);
				return;
			}
			try
			{
				WithRetry(() =>
				{
					File.Copy(strTemp, book.m_strFileName, true);
					return true;
				});
			}
			catch
			{
				m_nErrorNo = xlErrorNo.errWrite;
			}
			TryDelete(strTemp);
		}

		private static void TryDelete(string strFile)
		{
			try
			{
				if (strFile != null && File.Exists(strFile)) File.Delete(strFile);
			}
			catch
			{
			}
		}

		/// <summary>
		/// 共有違反（他で使用中）の間は WaitTimeout まで再試行する
		/// </summary>
		private T WithRetry<T>(Func<T> func)
		{
			DateTime limit = DateTime.Now.AddMilliseconds(m_uiWaitTimeout);
			while (true)
			{
				try
				{
					return func();
				}
				catch (IOException e)
				{
					if (e is FileNotFoundException || e is DirectoryNotFoundException || DateTime.Now >= limit)
						throw;
					System.Threading.Thread.Sleep(50);
				}
			}
		}

		private bool CheckFileName(string strFileName)
		{
			if (string.IsNullOrEmpty(strFileName))
			{
				m_nErrorNo = xlErrorNo.errInvalidFileName;
				return false;
			}
			if (strFileName.Length >= 260)
			{
				m_nErrorNo = xlErrorNo.errMaxFileName;
				return false;
			}
			if (strFileName.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
			{
				m_nErrorNo = xlErrorNo.errInvalidFileName;
				return false;
			}
			return true;
		}

		private int Fail(xlErrorNo nErrorNo)
		{
			m_nErrorNo = nErrorNo;
			return (int)nErrorNo;
		}

		/// <summary>
		/// ブックが選択されているか確かめる（いなければ errNotOpen）
		/// </summary>
		private bool CheckBook()
		{
			if (m_Book == null)
			{
				m_nErrorNo = xlErrorNo.errNotOpen;
				return false;
			}
			m_nErrorNo = xlErrorNo.errNoError;
			return true;
		}

		//--------------------------------------------------
		// シート
		//--------------------------------------------------

		public int SheetNo
		{
			set
			{
				if (!CheckBook()) return;
				if (value < 0 || value >= m_Book.m_Workbook.NumberOfSheets)
				{
					m_nErrorNo = xlErrorNo.errSheetNo;
					return;
				}
				m_Book.m_nSheet = value;
			}
		}

		public string SheetName
		{
			set
			{
				if (!CheckBook()) return;
				if (string.IsNullOrEmpty(value) || value.Length > 31 || value.IndexOfAny(new char[] { ':', '\\', '/', '?', '*', '[', ']' }) >= 0)
				{
					m_nErrorNo = xlErrorNo.errParam;
					return;
				}
				int n = m_Book.m_Workbook.GetSheetIndex(value);
				if (n >= 0 && n != m_Book.m_nSheet)
				{
					m_nErrorNo = xlErrorNo.errParam;
					return;
				}
				m_Book.m_Workbook.SetSheetName(m_Book.m_nSheet, value);
			}
			get
			{
				if (!CheckBook()) return "";
				return m_Book.Sheet.SheetName;
			}
		}

		public int SheetCount
		{
			get
			{
				if (!CheckBook()) return 0;
				return m_Book.m_Workbook.NumberOfSheets;
			}
		}

		public string get_SheetName2(int sheetno)
		{
			if (!CheckBook()) return "";
			if (sheetno < 0 || sheetno >= m_Book.m_Workbook.NumberOfSheets)
			{
				m_nErrorNo = xlErrorNo.errSheetNo;
				return "";
			}
			return m_Book.m_Workbook.GetSheetName(sheetno);
		}

		public int get_SheetNo2(string sheetname)
		{
			if (!CheckBook()) return -1;
			int n = m_Book.m_Workbook.GetSheetIndex(sheetname ?? "");
			if (n < 0)
				m_nErrorNo = xlErrorNo.errNotSheet;
			return n;
		}

		/// <summary>
		/// 行・列コピーの参照元シート（シート名。空ならば処理対象シート）
		/// </summary>
		public string RefSheet
		{
			set
			{
				if (!CheckBook()) return;
				if (!string.IsNullOrEmpty(value) && m_Book.m_Workbook.GetSheetIndex(value) < 0)
				{
					m_nErrorNo = xlErrorNo.errNotSheet;
					return;
				}
				m_Book.m_strRefSheet = value ?? "";
			}
		}

		public int ActiveSheet
		{
			set
			{
				if (!CheckBook()) return;
				if (value < 0 || value >= m_Book.m_Workbook.NumberOfSheets)
				{
					m_nErrorNo = xlErrorNo.errSheetNo;
					return;
				}
				for (int i = 0; i < m_Book.m_Workbook.NumberOfSheets; i++)
				{
					m_Book.m_Workbook.GetSheetAt(i).IsSelected = (i == value);
				}
				m_Book.m_Workbook.SetActiveSheet(value);
			}
			get
			{
				if (!CheckBook()) return -1;
				return m_Book.m_Workbook.ActiveSheetIndex;
			}
		}

		public bool TabSelected
		{
			set
			{
				if (!CheckBook()) return;
				m_Book.Sheet.IsSelected = value;
			}
			get
			{
				if (!CheckBook()) return false;
				return m_Book.Sheet.IsSelected;
			}
		}

		public bool IsHiddenSheet
		{
			get
			{
				if (!CheckBook()) return false;
				return m_Book.m_Workbook.IsSheetHidden(m_Book.m_nSheet) || m_Book.m_Workbook.IsSheetVeryHidden(m_Book.m_nSheet);
			}
		}

		public bool ProtectedSheet
		{
			get
			{
				if (!CheckBook()) return false;
				return m_Book.Sheet.Protect;
			}
		}

		public bool ModeGrid
		{
			set
			{
				if (!CheckBook()) return;
				m_Book.Sheet.DisplayGridlines = value;
			}
		}

		public int Zoom
		{
			set
			{
				if (!CheckBook()) return;
				if (value < 10 || value > 400)
				{
					m_nErrorNo = xlErrorNo.errParam;
					return;
				}
				m_Book.Sheet.SetZoom(value);
			}
		}

		/// <summary>標準フォント名（ブックのフォント 0）</summary>
		public string DefFontName
		{
			set
			{
				if (!CheckBook()) return;
				if (string.IsNullOrEmpty(value))
				{
					m_nErrorNo = xlErrorNo.errParam;
					return;
				}
				m_Book.m_Workbook.GetFontAt(0).FontName = value;
			}
		}

		/// <summary>標準フォントポイント（ブックのフォント 0）</summary>
		public double DefFontPoint
		{
			set
			{
				if (!CheckBook()) return;
				if (value < 1 || value > 409)
				{
					m_nErrorNo = xlErrorNo.errParam;
					return;
				}
				m_Book.m_Workbook.GetFontAt(0).FontHeightInPoints = value;
			}
		}

		/// <summary>
		/// 末尾へシートを count 枚追加する
		/// </summary>
		public void AddSheet(int count)
		{
			if (!CheckBook()) return;
			if (count < 1 || m_Book.m_Workbook.NumberOfSheets + count > 255)
			{
				m_nErrorNo = xlErrorNo.errParam;
				return;
			}
			for (int i = 0; i < count; i++)
			{
				m_Book.m_Workbook.CreateSheet(NewSheetName("Sheet")).FitToPage = false;
			}
		}

		/// <summary>
		/// sheetno から count 枚を削除する（最低 1 枚は残る）
		/// </summary>
		public void DelSheet(int sheetno, int count)
		{
			if (!CheckBook()) return;
			HSSFWorkbook wb = m_Book.m_Workbook;
			if (sheetno < 0 || count < 1 || sheetno + count > wb.NumberOfSheets)
			{
				m_nErrorNo = xlErrorNo.errSheetNo;
				return;
			}
			if (count >= wb.NumberOfSheets)
			{
				m_nErrorNo = xlErrorNo.errDelete;
				return;
			}
			SheetNames names = TakeNames();
			for (int i = 0; i < count; i++)
			{
				wb.RemoveSheetAt(sheetno);
			}
			PutNames(names, null, null);
			wb = m_Book.m_Workbook;
			if (m_Book.m_nSheet >= wb.NumberOfSheets)
				m_Book.m_nSheet = wb.NumberOfSheets - 1;
			if (wb.ActiveSheetIndex >= wb.NumberOfSheets)
				wb.SetActiveSheet(wb.NumberOfSheets - 1);
		}

		/// <summary>
		/// sheetno のシートを複製して insertpos の位置へ挿入する（以降のシートは右へずれる）
		/// </summary>
		public void CopySheet(int sheetno, int insertpos, string sheetname)
		{
			if (!CheckBook()) return;
			HSSFWorkbook wb = m_Book.m_Workbook;
			if (sheetno < 0 || sheetno >= wb.NumberOfSheets || insertpos < 0 || insertpos > wb.NumberOfSheets)
			{
				m_nErrorNo = xlErrorNo.errSheetNo;
				return;
			}
			string strName = string.IsNullOrEmpty(sheetname) ? wb.GetSheetName(sheetno) : sheetname;
			if (wb.GetSheetIndex(strName) >= 0)
				strName = NewSheetName(strName);
			SheetNames names = TakeNames();
			string strSrc = wb.GetSheetName(sheetno);
			try
			{
				wb.CloneSheet(sheetno);
				int nNew = wb.NumberOfSheets - 1;
				wb.SetSheetName(nNew, strName);
				wb.GetSheetAt(nNew).IsSelected = false;
				wb.SetSheetOrder(strName, insertpos);
			}
			catch
			{
				m_nErrorNo = xlErrorNo.errCopy;
			}
			PutNames(names, strSrc, strName);
		}

		/// <summary>
		/// シートを参照する名前の控え（シートはシート名で持つ）
		/// </summary>
		private class SheetNames
		{
			public List<string[]> Names = new List<string[]>();		// 名前、範囲のシート名（ブック全体は null）、参照式
			public List<KeyValuePair<string, string>> PrintAreas = new List<KeyValuePair<string, string>>();
			public List<KeyValuePair<string, NPOI.SS.Util.CellRangeAddress[]>> Titles = new List<KeyValuePair<string, NPOI.SS.Util.CellRangeAddress[]>>();
		}

		/// <summary>
		/// HSSF の CloneSheet / SetSheetOrder / RemoveSheetAt は名前（印刷範囲・印刷タイトル・ユーザーの名前）
		/// のシート参照を付け替えないので、操作の前に名前をシート名入りの文字列で控える（PutNames で
		/// 付け直す）。名前の無いブックは null。
		/// </summary>
		private SheetNames TakeNames()
		{
			HSSFWorkbook wb = m_Book.m_Workbook;
			if (wb.NumberOfNames == 0) return null;
			SheetNames saved = new SheetNames();
			for (int i = 0; i < wb.NumberOfSheets; i++)
			{
				ISheet sheet = wb.GetSheetAt(i);
				string pa = wb.GetPrintArea(i);
				if (pa != null)
					saved.PrintAreas.Add(new KeyValuePair<string, string>(sheet.SheetName, StripSheet(pa)));
				if (sheet.RepeatingRows != null || sheet.RepeatingColumns != null)
					saved.Titles.Add(new KeyValuePair<string, NPOI.SS.Util.CellRangeAddress[]>(sheet.SheetName, new[] { sheet.RepeatingRows, sheet.RepeatingColumns }));
			}
			foreach (IName n in wb.GetAllNames())
			{
				if (IsBuiltin(n)) continue;
				string formula;
				try { formula = n.RefersToFormula; } catch { continue; }
				saved.Names.Add(new[] { n.NameName, n.SheetIndex >= 0 ? wb.GetSheetName(n.SheetIndex) : null, formula });
			}
			return saved;
		}

		/// <summary>
		/// TakeNames で控えた名前を今のシート位置で付け直す。消えたシートの名前は付けず、複製元
		/// strSrc の印刷範囲・印刷タイトルは複製 strCopy にも付ける。
		/// </summary>
		private void PutNames(SheetNames saved, string strSrc, string strCopy)
		{
			if (saved == null) return;
			Reload();
			HSSFWorkbook wb = m_Book.m_Workbook;
			while (wb.NumberOfNames > 0)
				wb.RemoveName(0);
			foreach (string[] nm in saved.Names)
			{
				int idx = (nm[1] == null) ? -1 : wb.GetSheetIndex(nm[1]);
				if (nm[1] != null && idx < 0) continue;
				IName n = wb.CreateName();
				try
				{
					n.NameName = nm[0];
					if (idx >= 0) n.SheetIndex = idx;
					n.RefersToFormula = nm[2];
				}
				catch
				{
					wb.RemoveName(wb.NumberOfNames - 1);		// 消えたシートを参照する名前
				}
			}
			foreach (KeyValuePair<string, string> kv in saved.PrintAreas)
			{
				foreach (string strSheet in new[] { kv.Key, kv.Key == strSrc ? strCopy : null })
				{
					int idx = (strSheet == null) ? -1 : wb.GetSheetIndex(strSheet);
					if (idx >= 0) wb.SetPrintArea(idx, kv.Value);
				}
			}
			foreach (KeyValuePair<string, NPOI.SS.Util.CellRangeAddress[]> kv in saved.Titles)
			{
				foreach (string strSheet in new[] { kv.Key, kv.Key == strSrc ? strCopy : null })
				{
					ISheet sheet = (strSheet == null) ? null : wb.GetSheet(strSheet);
					if (sheet == null) continue;
					if (kv.Value[0] != null) sheet.RepeatingRows = kv.Value[0];
					if (kv.Value[1] != null) sheet.RepeatingColumns = kv.Value[1];
				}
			}
			Reload();
		}

		/// <summary>
		/// ブックを書いて読み直す。HSSF は印刷範囲・印刷タイトルを作ると名前の一覧とレコードがずれる
		/// （その後の名前の削除が別の名前を消す）ので、作った後はこれで揃える。
		/// </summary>
		private void Reload()
		{
			MemoryStream ms = new MemoryStream();
			m_Book.m_Workbook.Write(ms, true);
			ms.Position = 0;
			m_Book.m_Workbook = new HSSFWorkbook(ms);
		}

		/// <summary>
		/// 参照式から "シート名!" を除く
		/// </summary>
		private static string StripSheet(string formula)
		{
			List<string> parts = new List<string>();
			foreach (string part in SplitFormula(formula))
				parts.Add(part.Substring(part.LastIndexOf('!') + 1));
			return string.Join(",", parts.ToArray());
		}

		private string NewSheetName(string strBase)
		{
			if (strBase.Length > 27) strBase = strBase.Substring(0, 27);
			for (int i = 1; ; i++)
			{
				string ss = (strBase == "Sheet") ? strBase + i : strBase + " (" + (i + 1) + ")";
				if (m_Book.m_Workbook.GetSheetIndex(ss) < 0)
					return ss;
			}
		}

		//--------------------------------------------------
		// ページ設定（処理対象シート）
		//--------------------------------------------------

		/// <summary>
		/// 用紙の向き・倍率・大きさ。-2 の値は変更しない。nPaperSize は PaperKind の番号
		/// （.xls の用紙番号と同じ）。
		/// </summary>
		public void SetPageMode2(int nOrientation, int nScale, int nPaperSize, int nReserve)
		{
			if (!CheckBook()) return;
			IPrintSetup ps = m_Book.Sheet.PrintSetup;
			if ((nOrientation != -2 && nOrientation != (int)xlOrientation.Portrait && nOrientation != (int)xlOrientation.Landscape)
				|| (nScale != -2 && (nScale < 10 || nScale > 400))
				|| (nPaperSize != -2 && (nPaperSize < 1 || nPaperSize > short.MaxValue)))
			{
				m_nErrorNo = xlErrorNo.errParam;
				return;
			}
			if (nOrientation != -2)
				ps.Landscape = (nOrientation == (int)xlOrientation.Landscape);
			if (nScale != -2)
				ps.Scale = (short)nScale;
			if (nPaperSize != -2)
				ps.PaperSize = (short)nPaperSize;
			ps.NoOrientation = false;
			ps.ValidSettings = false;
		}

		/// <summary>
		/// 用紙の大きさ（mm）を指定する。.xls は用紙番号しか持たないので、同じ大きさの定型用紙の
		/// 番号を書き込む。定型に無い大きさはエラー（errParam）。
		/// </summary>
		public void SetPaperSize(double dblHeight, double dblWidth, string strPaperName, string strPrinter)
		{
			if (!CheckBook()) return;
			foreach (KeyValuePair<short, SizeF> kv in PaperSizes)
			{
				SizeF sz = kv.Value;
				bool bSame = Math.Abs(sz.Width - dblWidth) < 1.0 && Math.Abs(sz.Height - dblHeight) < 1.0;
				bool bTurn = Math.Abs(sz.Width - dblHeight) < 1.0 && Math.Abs(sz.Height - dblWidth) < 1.0;
				if (bSame || bTurn)
				{
					IPrintSetup ps = m_Book.Sheet.PrintSetup;
					ps.PaperSize = kv.Key;
					ps.Landscape = bTurn && !bSame;
					ps.NoOrientation = false;
					ps.ValidSettings = false;
					return;
				}
			}
			m_nErrorNo = xlErrorNo.errParam;
		}

		/// <summary>
		/// 定型用紙（用紙番号と幅・高さ mm）
		/// </summary>
		internal static readonly KeyValuePair<short, SizeF>[] PaperSizes = new KeyValuePair<short, SizeF>[]
		{
			new KeyValuePair<short, SizeF>(9, new SizeF(210f, 297f)),		// A4
			new KeyValuePair<short, SizeF>(8, new SizeF(297f, 420f)),		// A3
			new KeyValuePair<short, SizeF>(11, new SizeF(148f, 210f)),		// A5
			new KeyValuePair<short, SizeF>(12, new SizeF(257f, 364f)),		// B4 (JIS)
			new KeyValuePair<short, SizeF>(13, new SizeF(182f, 257f)),		// B5 (JIS)
			new KeyValuePair<short, SizeF>(1, new SizeF(215.9f, 279.4f)),	// Letter
			new KeyValuePair<short, SizeF>(5, new SizeF(215.9f, 355.6f)),	// Legal
			new KeyValuePair<short, SizeF>(43, new SizeF(100f, 148f)),		// はがき
		};

		/// <summary>
		/// 余白（mm）。ブックには inch で入れる。
		/// </summary>
		public void SetMargin2(int left, int right, int top, int bottom, int header, int footer)
		{
			if (!CheckBook()) return;
			if (left < 0 || right < 0 || top < 0 || bottom < 0 || header < 0 || footer < 0)
			{
				m_nErrorNo = xlErrorNo.errParam;
				return;
			}
			ISheet sheet = m_Book.Sheet;
			sheet.SetMargin(MarginType.LeftMargin, left / 25.4);
			sheet.SetMargin(MarginType.RightMargin, right / 25.4);
			sheet.SetMargin(MarginType.TopMargin, top / 25.4);
			sheet.SetMargin(MarginType.BottomMargin, bottom / 25.4);
			sheet.SetMargin(MarginType.HeaderMargin, header / 25.4);
			sheet.SetMargin(MarginType.FooterMargin, footer / 25.4);
			sheet.PrintSetup.HeaderMargin = header / 25.4;
			sheet.PrintSetup.FooterMargin = footer / 25.4;
		}

		/// <summary>
		/// 用紙中央（xlPageCenter の値）
		/// </summary>
		public void SetPrintCenter(int nCenter)
		{
			if (!CheckBook()) return;
			if (nCenter < 0 || nCenter > 3)
			{
				m_nErrorNo = xlErrorNo.errParam;
				return;
			}
			m_Book.Sheet.HorizontallyCenter = (nCenter & (int)xlPageCenter.Horizontal) != 0;
			m_Book.Sheet.VerticallyCenter = (nCenter & (int)xlPageCenter.Vertical) != 0;
		}

		/// <summary>
		/// シートの印刷モード。XlsCreator はページ順序（nOrder: xlPageOrder の値、-2 で変更なし）
		/// だけを渡し、ほかの引数は常に「変更なし」（true, -2）。
		/// </summary>
		public void SetSheetMode(bool bGrid, bool bHeadings, bool bBlack, bool bDraft, int nComment, int nOrder)
		{
			if (!CheckBook()) return;
			if (nOrder != -2)
			{
				if (nOrder != (int)xlPageOrder.DownThenOver && nOrder != (int)xlPageOrder.OverThenDown)
				{
					m_nErrorNo = xlErrorNo.errParam;
					return;
				}
				m_Book.Sheet.PrintSetup.LeftToRight = (nOrder == (int)xlPageOrder.OverThenDown);
			}
		}

		/// <summary>
		/// 印刷範囲（Print_Area）
		/// </summary>
		public void PrintArea(int sx, int sy, int ex, int ey)
		{
			if (!CheckBook()) return;
			if (!CheckRange(sx, sy, ex, ey)) return;
			m_Book.m_Workbook.SetPrintArea(m_Book.m_nSheet, sx, ex, sy, ey);
			Reload();
		}

		public void Header(string left, string center, string right)
		{
			if (!CheckBook()) return;
			IHeader h = m_Book.Sheet.Header;
			h.Left = left ?? "";
			h.Center = center ?? "";
			h.Right = right ?? "";
		}

		public void Footer(string left, string center, string right)
		{
			if (!CheckBook()) return;
			IFooter f = m_Book.Sheet.Footer;
			f.Left = left ?? "";
			f.Center = center ?? "";
			f.Right = right ?? "";
		}
	}
}
