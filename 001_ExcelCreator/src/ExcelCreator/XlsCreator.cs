/*
 * Wraps an XlsCrt engine as a Windows Forms component that creates, opens, edits and closes Excel
 * books, and can render a closed book to PDF through XlsView. Nearly every public member forwards
 * to m_XlsCrt and then passes the engine's ErrorNo to SetError. SetError stores the code and
 * raises the Error event for any value other than errNoError. Books are opened either through the
 * plain methods, which track one book in m_hBook, or through the Ex methods, which track books by
 * a caller-held ID that SelectBook switches to. The PDF close paths read the book's file name,
 * open mode and sheet count, close the book, then build view data and render pages in SavePDF.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using XlsCrtR;

namespace ExcelCreator
{
	/// <summary>
	/// XlsCreator の概要の説明です。
	/// </summary>
	/// 
    [System.Drawing.ToolboxBitmap(typeof(ExcelCreator.XlsCreator))]

	public class XlsCreator : System.ComponentModel.Component
	{
		//--------------------------------------------------
		// 宣言エリア
		//--------------------------------------------------
		//------- パブリック --------
		/// <summary>
		/// Xls作成エラーイベントの宣言
		/// </summary>
		public event XlsCreatorEventHandler Error;

		/// <summary>
		/// Xls進行状況イベントの宣言
		/// </summary>
		public event XlsCreatorProgressHandler Progress;

		/// <summary>
		/// Xls作成エラーイベントをコールします。
		/// </summary>
		/// <param name="e"></param>
		/// 
		protected virtual void OnError(XlsCreatorEventArgs e)
		{
			// SetError calls this only for codes other than errNoError, so handlers never see a
			// success code.
			if (Error != null) 
			{
				//登録されているイベントハンドラへ通知
				Error(this, e);				
			}

			return;
		}

		/// <summary>
		/// Xls進行状況イベントをコールします。
		/// </summary>
		/// <param name="e"></param>
		/// 
		protected virtual void OnProgress(XlsCreatorProgressArgs e)
		{
			// SetProgress reads e.Stop after this returns to decide whether to stop the work.
			if (Progress != null) 
			{
				//登録されているイベントハンドラへ通知
				Progress(this, e);				
			}

			return;
		}

		//------- プライベート --------
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Engine that holds the open books and carries out sheet, cell and close operations. It is
		/// left null in design mode, so members that use it without a DesignMode check are for run
		/// time only.
		/// </summary>
		private XlsCrt m_XlsCrt;
		/// <summary>
		/// Renderer used by SavePDF for PDF output. It also supplies the selected printer to
		/// SizeFree, and Dispose closes it with AllClose.
		/// </summary>
		private XlsView m_XlsView;
		/// <summary>
		/// The one cell accessor that every Cell, CellOff, Pos and PosOff call hands back after the
		/// engine has been pointed at the requested cells.
		/// </summary>
		private XlsCell m_XlsCell;
		private XlsPDFOption m_XlsPDFOption;

		private bool m_bDoubleMode;
		private bool m_bOverFit;
		private xlErrorNo m_nErrorNo;
		private string m_strErrorMessage;
		private bool m_bProgressDialog;
		/// <summary>
		/// Handle of the book opened through the non-Ex methods. A value of -1 means none, and the
		/// non-Ex CloseBook overloads that guard on it return early while it is negative.
		/// </summary>
		private Int32 m_hBook;
		/// <summary>
		/// TempPath's getter reads this copy, because the engine is only ever written to.
		/// </summary>
		private string m_strTempPath;

		/// <summary>
		/// Progress window that exists only while SavePDF renders with ProgressDialog on. In that
		/// mode SetProgress writes page counts to it.
		/// </summary>
		internal frmProgress m_Progress;

		//--------------------------------------------------
		// プロパティ（x）
		//--------------------------------------------------

		/// <summary>
		/// エラー番号
		/// </summary>
		[Browsable(false)]
		public xlErrorNo ErrorNo
		{
			get
			{
				// Holds the code from the last call that reported one; it is set only through
				// SetError.
				return m_nErrorNo;
			}
		}

		// XlsCrtR
		internal XlsCrt XlsCrtR
		{
			get
			{
				// Gives other classes in the assembly direct access to the engine.
				return m_XlsCrt;
			}
		}

		/// <summary>
		/// ダブルモード
		/// </summary>
		public bool DoubleMode
		{
			set
			{
				m_bDoubleMode = value;
			}

			get
			{
				return m_bDoubleMode;
			}
		}

		/// <summary>
		/// 改ページ位置調整
		/// </summary>
		internal bool OverFit
		{
			set
			{
				m_bOverFit = value;
			}

			get
			{
				return m_bOverFit;
			}
		}

		/// <summary>
		/// エラーメッセージ
		/// </summary>
		[Browsable(false)]
		public string ErrorMessage
		{
			get
			{
				// A new ResourceManager over ExcelCreator.Resource is built on every read. The
				// message is looked up by a key equal to the enum member's name.
				System.Resources.ResourceManager resources = 
					new System.Resources.ResourceManager("ExcelCreator.Resource",this.GetType().Assembly);

				// Reset first so that a code with no case below, errNoError included, leaves null
				// and falls through to the fixed text.
				m_strErrorMessage = null;
				switch (m_nErrorNo)
				{
					case xlErrorNo.errDontOpen:
						m_strErrorMessage = resources.GetString("errDontOpen");
						break;
					case xlErrorNo.errFileHandle:
						m_strErrorMessage = resources.GetString("errFileHandle");
						break;
					case xlErrorNo.errNotOpen:
						m_strErrorMessage = resources.GetString("errNotOpen");
						break;
					case xlErrorNo.errSheetNo:
						m_strErrorMessage = resources.GetString("errSheetNo");
						break;
					case xlErrorNo.errWrite:
						m_strErrorMessage = resources.GetString("errWrite");
						break;
					case xlErrorNo.errAction:
						m_strErrorMessage = resources.GetString("errAction");
						break;
					case xlErrorNo.errDataCat:
						m_strErrorMessage = resources.GetString("errDataCat");
						break;
					case xlErrorNo.errErrorValue:
						m_strErrorMessage = resources.GetString("errErrorValue");
						break;
					case xlErrorNo.errComboFile:
						m_strErrorMessage = resources.GetString("errComboFile");
						break;
					case xlErrorNo.errClear:
						m_strErrorMessage = resources.GetString("errClear");
						break;
					case xlErrorNo.errCopy:
						m_strErrorMessage = resources.GetString("errCopy");
						break;
					case xlErrorNo.errPaste:
						m_strErrorMessage = resources.GetString("errPaste");
						break;
					case xlErrorNo.errInsert:
						m_strErrorMessage = resources.GetString("errInsert");
						break;
					case xlErrorNo.errDelete:
						m_strErrorMessage = resources.GetString("errDelete");
						break;
					case xlErrorNo.errLength:
						m_strErrorMessage = resources.GetString("errLength");
						break;
					case xlErrorNo.errLocate:
						m_strErrorMessage = resources.GetString("errLocate");
						break;
					case xlErrorNo.errAttr:
						m_strErrorMessage = resources.GetString("errAttr");
						break;
					case xlErrorNo.errParam:
						m_strErrorMessage = resources.GetString("errParam");
						break;
					case xlErrorNo.errNoData:
						m_strErrorMessage = resources.GetString("errNoData");
						break;
					case xlErrorNo.errEndOfData:
						m_strErrorMessage = resources.GetString("errEndOfData");
						break;
					case xlErrorNo.errVarPoint:
						m_strErrorMessage = resources.GetString("errVarPoint");
						break;
					case xlErrorNo.errBreakCount:
						m_strErrorMessage = resources.GetString("errBreakCount");
						break;
					case xlErrorNo.errMemory1:
						m_strErrorMessage = resources.GetString("errMemory1");
						break;
					case xlErrorNo.errMemory2:
						m_strErrorMessage = resources.GetString("errMemory2");
						break;
					case xlErrorNo.errOther:
						m_strErrorMessage = resources.GetString("errOther");
						break;
					case xlErrorNo.errFunction:
						m_strErrorMessage = resources.GetString("errFunction");
						break;
					case xlErrorNo.errDupOpen:
						m_strErrorMessage = resources.GetString("errDupOpen");
						break;
					case xlErrorNo.errNotSheet:
						m_strErrorMessage = resources.GetString("errNotSheet");
						break;
					case xlErrorNo.errAppError:
						m_strErrorMessage = resources.GetString("errAppError");
						break;
					case xlErrorNo.errSaveAbort:
						m_strErrorMessage = resources.GetString("errSaveAbort");
						break;
					case xlErrorNo.errNotVariable:
						m_strErrorMessage = resources.GetString("errNotVariable");
						break;
					case xlErrorNo.errFileType:
						m_strErrorMessage = resources.GetString("errFileType");
						break;
					case xlErrorNo.errVersion:
						m_strErrorMessage = resources.GetString("errVersion");
						break;
					case xlErrorNo.errSaveStream:
						m_strErrorMessage = resources.GetString("errSaveStream");
						break;
					case xlErrorNo.errSaveDelete:
						m_strErrorMessage = resources.GetString("errSaveDelete");
						break;
					case xlErrorNo.errCreate:
						m_strErrorMessage = resources.GetString("errCreate");
						break;
					case xlErrorNo.errTempCreate:
						m_strErrorMessage = resources.GetString("errTempCreate");
						break;
					case xlErrorNo.errTempOpen:
						m_strErrorMessage = resources.GetString("errTempOpen");
						break;
					case xlErrorNo.errStream:
						m_strErrorMessage = resources.GetString("errStream");
						break;
					case xlErrorNo.errProtect:
						m_strErrorMessage = resources.GetString("errProtect");
						break;
					case xlErrorNo.errDoubleOpen:
						m_strErrorMessage = resources.GetString("errDoubleOpen");
						break;
                    case xlErrorNo.errMutex:
						m_strErrorMessage = resources.GetString("errMutex");
						break;
                    case xlErrorNo.errMaxFileName:
						m_strErrorMessage = resources.GetString("errMaxFileName");
						break;
                    case xlErrorNo.errInvalidFileName:
                        m_strErrorMessage = resources.GetString("errInvalidFileName");
                        break;
                    case xlErrorNo.errEmbedFile:
                        m_strErrorMessage = resources.GetString("errEmbedFile");
                        break;
				}

				// Reached both for unmatched codes and when the resources have no string for the
				// key, since ResourceManager.GetString returns null in that case.
				if (m_strErrorMessage == null)
				{
					string ss = "エラーメッセージが取得できません。";
					return (string)ss.Clone();		// サーバでの日本語回避(2005/05/13)
				}

				return (string)m_strErrorMessage.Clone();	// サーバでの日本語回避(2005/05/13)
			}
		}

		//--------------------------------------------------
		// プロパティ（book）
		//--------------------------------------------------

		/// <summary>
		/// Excelキーワード
		/// </summary>
		public string KeyWord
		{
			set
			{
				// KeyWord and Password are forwarded without SetError, so ErrorNo keeps whatever
				// the previous call left.
				m_XlsCrt.KeyWord = value;
			}
		}

		/// <summary>
		/// Excelパスワード
		/// </summary>
		public string Password
		{
			set
			{
				m_XlsCrt.Password = value;
			}
		}

		/// <summary>
		/// テンポラリパス
		/// </summary>
		[Browsable(false)]
		public string TempPath
		{
			set
			{
				// The chained assignment stores the same value in the engine and in the local copy
				// that the getter returns.
				m_XlsCrt.TempPath = m_strTempPath = value;
			}
			get
			{
				return m_strTempPath;
			}
		}

		//--------------------------------------------------
		// プロパティ（sheet）
		//--------------------------------------------------

		/// <summary>
		/// シート位置番号
		/// </summary>
		[Browsable(false)]
		public int SheetNo
		{
			set
			{
				m_XlsCrt.SheetNo = value;
				// Like most setters here, this reports the engine's code right after the
				// assignment, so any error the engine records for it raises Error at once.
				this.SetError(m_XlsCrt.ErrorNo);
			}
		}

		/// <summary>
		/// 参照元シート位置番号[設計時プロパティ][設計時使用禁止]
		/// </summary>
		[Browsable(false)]
		public string RefSheet
		{
			set
			{
				m_XlsCrt.RefSheet = value;
				this.SetError(m_XlsCrt.ErrorNo);
			}
		}

		/// <summary>
		/// シート名
		/// </summary>
		[Browsable(false)]
		[ReadOnly(true)]
		public string SheetName		// RO
		{
			set
			{
				m_XlsCrt.SheetName = value;
				this.SetError(m_XlsCrt.ErrorNo);
			}
			get
			{
				// Reads the engine's name for the current sheet. Reads make no SetError call.
				return (string)m_XlsCrt.SheetName.Clone();
			}
		}

		/// <summary>
		/// シートの個数
		/// </summary>
		[Browsable(false)]
		public int SheetCount		// RO
		{
			get
			{
				return m_XlsCrt.SheetCount;
			}
		}

		/// <summary>
		/// アクティブシート
		/// </summary>
		[Browsable(false)]
		[ReadOnly(true)]
		public int ActiveSheet
		{
			set
			{
				// The designer write is dropped before the engine is touched. The getter below has
				// no such guard and reads m_XlsCrt in every mode.
				if (base.DesignMode)
				{
					// とりあえず書き込んだ事にしておく
					return;	// ここでやるとファイル壊れる
				}

				m_XlsCrt.ActiveSheet = value;
				this.SetError(m_XlsCrt.ErrorNo);
			}
			get
			{
				return m_XlsCrt.ActiveSheet;
			}
		}

		/// <summary>
		/// タブ表示 [設計時不可][実行時可能（Read/Write）]
		/// </summary>
		[Browsable(false)]
		[ReadOnly(true)]
		public bool TabSelected
		{
			set
			{
				m_XlsCrt.TabSelected = value;
				this.SetError(m_XlsCrt.ErrorNo);
			}
			get
			{
				return m_XlsCrt.TabSelected;
			}
		}

		/// <summary>
		/// 不可視シートかどうかの判定[設計時プロパティ][設計時使用禁止]
		/// </summary>
		[Browsable(false)]
		public bool IsHiddenSheet
		{
			get
			{
				return m_XlsCrt.IsHiddenSheet;
			}
		}

		/// <summary>
		/// 標準フォント名
		/// </summary>
		[Browsable(false)]
		public string DefFontName
		{
			set
			{
				m_XlsCrt.DefFontName = value;
				this.SetError(m_XlsCrt.ErrorNo);
			}
		}

		/// <summary>
		/// 標準フォントポイント
		/// </summary>
		[Browsable(false)]
		public double DefFontPoint
		{
			set
			{
				m_XlsCrt.DefFontPoint = value;
				this.SetError(m_XlsCrt.ErrorNo);
			}
		}

		/// <summary>
		/// グリッド表示
		/// </summary>
		[Browsable(false)]
		public bool ModeGrid
		{
			set
			{
				m_XlsCrt.ModeGrid = value;
				this.SetError(m_XlsCrt.ErrorNo);
			}
		}

		/// <summary>
		/// 表示倍率
		/// </summary>
		[Browsable(false)]
		public int Zoom
		{
			set
			{
				m_XlsCrt.Zoom = value;
				this.SetError(m_XlsCrt.ErrorNo);
			}
		}

		/// <summary>
		/// プロテクトシートかどうかの判定[設計時プロパティ][設計時使用禁止]
		/// </summary>
		[Browsable(false)]
		public bool ProtectedSheet
		{
			get
			{
				return m_XlsCrt.ProtectedSheet;
			}
		}

		//--------------------------------------------------
		// プロパティ（RangeName）
		//--------------------------------------------------

		/// <summary>
		/// 名前登録されているすべてのセル
		/// </summary>
		[Browsable(false)]
		public string[] RangeNames
		{
			get
			{
				// The engine returns an untyped Array, so entries are checked with GetValue and
				// converted with ToString.
				Array names = this.m_XlsCrt.RangeNames();
				string[] RetValues;

				if (names != null)
				{
					int nCount = 0;
					// The first pass counts usable entries so the result array is sized exactly,
					// skipping null and empty names. Example: {"A", "", null, "B"} gives a count
					// of 2.
					for (int i=0; i<names.Length; i++)
					{
						if (names.GetValue(i) != null && names.GetValue(i).ToString() != "")
						{
							nCount ++;
						}
					}
					if (nCount > 0)
					{
						RetValues = new string[nCount];
						nCount = 0;
						// The second pass copies with the same filter, giving {"A", "B"} for the
						// example above.
						for (int i=0; i<names.Length; i++)
						{
							if (names.GetValue(i) != null && names.GetValue(i).ToString() != "")
							{
								RetValues[nCount] = names.GetValue(i).ToString();
								nCount ++;
							}
						}
					}
					else
					{
						// Callers get null rather than an empty array, both here when every entry
						// is blank and below when the engine returns nothing.
						RetValues = null;
					}
				}
				else
				{
					RetValues = null;
				}
				return RetValues;
			}
		}

		//--------------------------------------------------
		// メソッド（Sheet()）
		//--------------------------------------------------

		/// <summary>
		/// シート名の取得
		/// </summary>
		/// <param name="sheetno"></param>
		/// <returns></returns>
		public string SheetName2(int sheetno)
		{
			// No SetError is made here, and a null from the engine would throw at Clone.
			string ss = m_XlsCrt.get_SheetName2(sheetno);
			return (string)ss.Clone();		// サーバでの日本語回避(2005/05/13)
		}

		/// <summary>
		/// シート位置番号の取得
		/// </summary>
		/// <param name="sheetname"></param>
		/// <returns></returns>
		public int SheetNo2(string sheetname)
		{
			return m_XlsCrt.get_SheetNo2(sheetname);
		}

		/// <summary>
		/// 最大データ位置 ／ 行数取得
		/// </summary>
		/// <param name="pt"></param>
		/// <returns></returns>
		public Size MaxData(xlPoint pt)
		{
			// MaxData and MaxArea pass the xlPoint straight through and return the engine's Size
			// without updating ErrorNo.
			return m_XlsCrt.get_MaxData(pt);
		}

		/// <summary>
		/// 最大データ位置 ／ 行数取得
		/// </summary>
		/// <param name="pt"></param>
		/// <returns></returns>
		public Size MaxArea(xlPoint pt)
		{
			return m_XlsCrt.get_MaxArea(pt);
		}

		//--------------------------------------------------
		// メソッド（Vars()）
		//--------------------------------------------------

		/// <summary>
		/// シートのヘッダ／フッタ
		/// </summary>
		/// <param name="left"></param>
		/// <param name="center"></param>
		/// <param name="right"></param>
		public void Header(string left, string center, string right)
		{
			// 改行コードを\nに統一する
			string s1 = left.Replace("\r\n", "\n");
			string s2 = center.Replace("\r\n", "\n");
			string s3 = right.Replace("\r\n", "\n");
			// A null part throws before this call, because Replace is invoked on it. The engine
			// therefore never sees a CRLF pair in any of the three parts.
			m_XlsCrt.Header(s1, s2, s3);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// シートのヘッダ／フッタ
		/// </summary>
		/// <param name="left"></param>
		/// <param name="center"></param>
		/// <param name="right"></param>
		public void Footer(string left, string center, string right)
		{
			// 改行コードを\nに統一する
			string s1 = left.Replace("\r\n", "\n");
			string s2 = center.Replace("\r\n", "\n");
			string s3 = right.Replace("\r\n", "\n");
			// Footer gets the same newline handling as Header before going to the engine's footer
			// call.
			m_XlsCrt.Footer(s1,s2,s3);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		//--------------------------------------------------
		// メソッド（CloseBook）
		//--------------------------------------------------

		/// <summary>
		/// ファイル名とシート枚数指定によるブックの作成
		/// </summary>
		/// <param name="strFileName"></param>
		/// <param name="sheetmax"></param>
		/// <param name="version"></param>
		/// <returns></returns>
		public int CreateBook(string strFileName, int sheetmax, xlVersion version)
		{
			// m_hBook holds one book at a time. Each create, read or open through these non-Ex
			// methods replaces it, while the Ex methods leave it untouched.
			m_hBook = m_XlsCrt.CreateBook(strFileName, sheetmax, version);
			this.SetError(m_XlsCrt.ErrorNo);
			return m_hBook;
		}

		/// <summary>
		/// ブック読み込み
		/// </summary>
		/// <param name="strFileName"></param>
		/// <returns></returns>
		public int ReadBook(string strFileName)
		{
			m_hBook = m_XlsCrt.ReadBook(strFileName);
			this.SetError(m_XlsCrt.ErrorNo);
			return m_hBook;
		}

		/// <summary>
		/// ブックオープン
		/// </summary>
		/// <param name="strFileName"></param>
		/// <param name="strOverlay"></param>
		/// <returns></returns>
		public int OpenBook(string strFileName, string strOverlay)
		{
            m_hBook = m_XlsCrt.OpenBook(strFileName, strOverlay);
			this.SetError(m_XlsCrt.ErrorNo);
			return m_hBook;
		}

		/// <summary> 
		/// バイナリデータの状態のExcelファイルを取得して、連結する。
		/// </summary>
		/// <param name="strFileName">GET＆SETする際に使用する識別文字列</param>
		/// <param name="bytes">連結するExcelファイルデータ</param>
		/// <returns>エラー番号(通常はブックハンドル キャストして下さい)</returns>
		public int OpenBookEmbed(string strFileName, byte[] bytes)
		{
			m_hBook = m_XlsCrt.OpenBookEmbed(strFileName, bytes);
			this.SetError(m_XlsCrt.ErrorNo);
			return m_hBook;
		}

        /// <summary>
		/// バイナリデータの状態のExcelファイルを取得して、連結する。
		/// </summary>
		/// <param name="strFileName">GET＆SETする際に使用する識別文字列</param>
		/// <param name="stream">連結するExcelファイルデータ</param>
		/// <returns>エラー番号(通常はブックハンドル キャストして下さい)</returns>
        public int OpenBookEmbed(string strFileName, System.IO.Stream stream)
		{
			m_hBook = m_XlsCrt.OpenBookEmbed(strFileName, stream);
			this.SetError(m_XlsCrt.ErrorNo);
			return m_hBook;
		}

		/// <summary>
		/// ブッククローズ １環境バージョン
		/// </summary>
		/// <param name="mode"></param>
		public void CloseBook(bool mode)
		{
			// Returns silently when no book is tracked and makes no SetError call, so ErrorNo
			// keeps its previous value.
			if (m_hBook < 0)
				return;

			// Cleared before the close, so a repeated call returns at the guard above even if this
			// close fails.
			m_hBook = -1;
			// Non-Ex books are addressed as ID 0. The non-Ex PDF overloads pass the same 0 to
			// _CloseBook.
			m_XlsCrt.SelectBook(0);		// unsigned int uiID

			m_XlsCrt.CloseBook(mode);
			this.SetError(m_XlsCrt.ErrorNo);
		}
        
		/// <summary>
		/// シート枚数指定によるブックの作成
		/// </summary>
		/// <param name="sheetmax"></param>
		/// <param name="version"></param>
		/// <returns></returns>
		public int CreateBook(int sheetmax, xlVersion version)
		{
			m_hBook = m_XlsCrt.CreateBook(sheetmax, version);
			this.SetError(m_XlsCrt.ErrorNo);
			return m_hBook;
		}

		/// <summary>
		/// ブックオープン
		/// </summary>
		/// <param name="strOverlay"></param>
		/// <returns></returns>
		public int OpenBook(string strOverlay)
		{
			m_hBook = m_XlsCrt.OpenBook(strOverlay);
			this.SetError(m_XlsCrt.ErrorNo);
			return m_hBook;
		}

		/// <summary> 
		/// バイナリデータの状態のExcelファイルを取得して、連結する。
		/// </summary>
		/// <param name="bytes">連結するExcelファイルデータ</param>
		/// <returns>エラー番号(通常はブックハンドル キャストして下さい)</returns>
		public int OpenBookEmbed(byte[] bytes)
		{
			m_hBook = m_XlsCrt.OpenBookEmbed(bytes);
			this.SetError(m_XlsCrt.ErrorNo);
			return m_hBook;
		}

		/// <summary> 
		/// バイナリデータの状態のExcelファイルを取得して、連結する。
		/// </summary>
		/// <param name="stream">連結するExcelファイルデータ</param>
		/// <returns>エラー番号(通常はブックハンドル キャストして下さい)</returns>
		public int OpenBookEmbed(System.IO.Stream stream)
		{
			m_hBook = m_XlsCrt.OpenBookEmbed(stream);
			this.SetError(m_XlsCrt.ErrorNo);
			return m_hBook;
		}

		/// <summary>
		/// ブッククローズ ver1.0, 1環境バージョン
		/// </summary>
		/// <param name="mode"></param>
		public void CloseBook(bool mode, System.IO.Stream stream)
		{
			// 書き込んで、ストリームとして返す。
			if (m_hBook < 0)
				return;
			m_hBook = -1;

			m_XlsCrt.SelectBook(0);		// unsigned int uiID
			m_XlsCrt.CloseBook(mode, stream);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		//--------------------------------------------------
		// メソッド（CloseBookEx）
		//--------------------------------------------------

		/// <summary>
		/// ブック作成
		/// </summary>
		/// <param name="sheetmax"></param>
		/// <param name="version"></param>
		/// <param name="pID"></param>
		/// <returns></returns>
		public int CreateBookEx(string strFileName, int sheetmax, xlVersion version, ref uint pID)
		{
			// The Ex variants return the handle and fill pID for later SelectBook and CloseBookEx
			// calls. They do not change m_hBook.
			int hBook = m_XlsCrt.CreateBookEx(strFileName, sheetmax, version, ref pID);
			this.SetError(m_XlsCrt.ErrorNo);
			return hBook;
		}

		/// <summary>
		/// ブック読み込み
		/// </summary>
		/// <param name="strFileName"></param>
		/// <param name="pID"></param>
		/// <returns></returns>
		public int ReadBookEx(string strFileName, ref uint pID)
		{
			int hBook = m_XlsCrt.ReadBookEx(strFileName, ref pID);
			// This overload passes the returned value itself to SetError as the code, where its
			// siblings read m_XlsCrt.ErrorNo.
			this.SetError((xlErrorNo)hBook);
			return hBook;
		}

		/// <summary>
		/// オープンブック
		/// </summary>
		/// <param name="strFileName"></param>
		/// <param name="strOverlay"></param>
		/// <param name="pID"></param>
		/// <returns></returns>
		public int OpenBookEx(string strFileName, string strOverlay, ref uint pID)
		{
			int hBook = m_XlsCrt.OpenBookEx(strFileName, strOverlay, ref pID);
			this.SetError(m_XlsCrt.ErrorNo);
			return hBook;
		}

		/// <summary> 
		/// バイナリデータの状態のExcelファイルを取得して、連結する。
		/// </summary>
		/// <param name="strFileName">GET＆SETする際に使用する識別文字列</param>
		/// <param name="bytes">連結するExcelファイルデータ</param>
		/// <returns>エラー番号(通常はブックハンドル キャストして下さい)</returns>
		public int OpenBookEmbedEx(string strFileName, byte[] bytes, ref uint pID)
		{
			int hBook = m_XlsCrt.OpenBookEmbedEx(strFileName, bytes, ref pID);
			this.SetError(m_XlsCrt.ErrorNo);
			return hBook;
		}

        /// <summary> 
		/// バイナリデータの状態のExcelファイルを取得して、連結する。
		/// </summary>
		/// <param name="strFileName">GET＆SETする際に使用する識別文字列</param>
		/// <param name="stream">連結するExcelファイルデータ</param>
		/// <returns>エラー番号(通常はブックハンドル キャストして下さい)</returns>
        public int OpenBookEmbedEx(string strFileName, System.IO.Stream stream, ref uint pID)
		{
			int hBook = m_XlsCrt.OpenBookEmbedEx(strFileName, stream, ref pID);
			this.SetError(m_XlsCrt.ErrorNo);
			return hBook;
		}

		/// <summary>
		/// ブッククローズ １環境バージョン
		/// </summary>
		/// <param name="mode"></param>
		public void CloseBookEx(bool mode, uint uiID)
		{
			// Selects the book first, so the engine's current book is the one being closed.
			m_XlsCrt.SelectBook(uiID);
			m_XlsCrt.CloseBookEx(mode, uiID);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// シート枚数指定によるブックの作成
		/// </summary>
		/// <param name="sheetmax"></param>
		/// <param name="version"></param>
		/// <param name="pID"></param>
		/// <returns></returns>
		public int CreateBookEx(int sheetmax, xlVersion version, ref uint pID)
		{
			int hBook = m_XlsCrt.CreateBookEx(sheetmax, version, ref pID);
			this.SetError(m_XlsCrt.ErrorNo);
			return hBook;
		}

		/// <summary>
		/// オープンブック
		/// </summary>
		/// <param name="strOverlay"></param>
		/// <param name="pID"></param>
		/// <returns></returns>
		public int OpenBookEx(string strOverlay, ref uint pID)
		{
			int hBook = m_XlsCrt.OpenBookEx(strOverlay, ref pID);
			this.SetError(m_XlsCrt.ErrorNo);
			return hBook;
		}

		/// <summary> 
		/// バイナリデータの状態のExcelファイルを取得して、連結する。
		/// </summary>
		/// <param name="bytes">連結するExcelファイルデータ</param>
		/// <returns>エラー番号(通常はブックハンドル キャストして下さい)</returns>
		public int OpenBookEmbedEx(byte[] bytes, ref uint pID)
		{
			int hBook = m_XlsCrt.OpenBookEmbedEx(bytes, ref pID);
			this.SetError(m_XlsCrt.ErrorNo);
			return hBook;
		}

		/// <summary> 
		/// バイナリデータの状態のExcelファイルを取得して、連結する。
		/// </summary>
		/// <param name="stream">連結するExcelファイルデータ</param>
		/// <returns>エラー番号(通常はブックハンドル キャストして下さい)</returns>
		public int OpenBookEmbedEx(System.IO.Stream stream, ref uint pID)
		{
			int hBook = m_XlsCrt.OpenBookEmbedEx(stream, ref pID);
			this.SetError(m_XlsCrt.ErrorNo);
			return hBook;
		}

		/// <summary>
		/// ブッククローズ ver1.0, 1環境バージョン
		/// </summary>
		/// <param name="mode"></param>
		public void CloseBookEx(bool mode, uint uiID, System.IO.Stream stream)
		{
			m_XlsCrt.SelectBook(uiID);
			m_XlsCrt.CloseBookEx(mode, uiID, stream);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		//--------------------------------------------------
		// メソッド（CloseBook + 戻り値：PDFファイル名）
		//--------------------------------------------------

		/// <summary>
		/// [MEMO] CloseBook("XXXXX.xls", file,   true)では、
		///              mode == false
		///              filestream == "XXXXX.xls"のexcelファイル
		///            つまり、既存のExcelファイルを指定する。
		///
		/// [MEMO] CloseBook("XXXXX.xls", stream, true)では、
		///              mode == true 
		///              filestream == new byte[]でのそれ
		///             つまり、実際のデータが入ることになる。
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="strPDFName"></param>
		/// <param name="bDelete">エクセル・ワークファイルの削除</param>
		public void CloseBook(bool mode, string strPDFName, bool bDelete)
		{
			// The reset of m_hBook happens only after the PDF file is created. A bad path
			// therefore returns with the book still open and closable by a later call.
			if (m_hBook < 0)
				return;

			System.IO.FileStream pPDFStream;
			// FileMode.Create makes the file or truncates an existing one. An ArgumentException,
			// such as an empty path, maps to errInvalidFileName, and any other failure maps to
			// errSaveAbort.
			try { pPDFStream = new System.IO.FileStream(strPDFName, System.IO.FileMode.Create); }
			catch (ArgumentException) { SetError(xlErrorNo.errInvalidFileName); return; }
			catch { SetError(xlErrorNo.errSaveAbort); return; }
			m_hBook = -1;
			// With bDelete true, _CloseBook removes the Excel work file after rendering, but only
			// for the open modes it checks.
			_CloseBook(mode, bDelete, 0, false, pPDFStream);
			// A failed Close reports errSaveAbort and skips the final SetError below.
			try { pPDFStream.Close(); }
			catch { this.SetError(xlErrorNo.errSaveAbort); return; }

			// Sets ErrorNo to the engine's code. Any error _CloseBook raised has already gone out
			// through the Error event.
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// [MEMO] CloseBook("XXXXX.xls", file,   true)では、
		///              mode == false
		///              filestream == "XXXXX.xls"のexcelファイル
		///            つまり、既存のExcelファイルを指定する。
		///
		/// [MEMO] CloseBook("XXXXX.xls", stream, true)では、
		///              mode == true 
		///              filestream == new byte[]でのそれ
		///             つまり、実際のデータが入ることになる。
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="strm"></param>
		/// <param name="bDelete">エクセル・ワークファイルの削除</param>
		public void CloseBook(bool mode, System.IO.Stream strm, bool bDelete)
		{
			// Unlike the file-name overload, this neither checks nor resets m_hBook. It closes
			// whatever book ID 0 selects and renders into strm.
			_CloseBook(mode, bDelete, 0, false, strm);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// [MEMO] CloseBook("XXXXX.xls", file,   true)では、
		///              mode == false
		///              filestream == "XXXXX.xls"のexcelファイル
		///            つまり、既存のExcelファイルを指定する。
		///
		/// [MEMO] CloseBook("XXXXX.xls", stream, true)では、
		///              mode == true 
		///              filestream == new byte[]でのそれ
		///             つまり、実際のデータが入ることになる。
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="uiID"></param>
		/// <param name="strPDFName"></param>
		/// <param name="bDelete">エクセル・ワークファイルの削除</param>
		public void CloseBookEx(bool mode, uint uiID, string strPDFName, bool bDelete)
		{
			m_XlsCrt.SelectBook(uiID);
			// The Ex paths use the book's open mode as their guard, since m_hBook does not track
			// ID books. A negative mode returns without SetError.
			int nMode = m_XlsCrt.GetOpenMode();
			if (nMode < 0)
				return;

			System.IO.FileStream pPDFStream;
			try { pPDFStream = new System.IO.FileStream(strPDFName, System.IO.FileMode.Create); }
			catch (ArgumentException) { SetError(xlErrorNo.errInvalidFileName); return; }
			catch { SetError(xlErrorNo.errSaveAbort); return; }
			// Passing bID true makes _CloseBook call CloseBookEx with uiID instead of CloseBook.
			_CloseBook(mode, bDelete, uiID, true, pPDFStream);
			try { pPDFStream.Close(); }
			catch { this.SetError(xlErrorNo.errSaveAbort); return; }

			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// [MEMO] CloseBook("XXXXX.xls", file,   true)では、
		///              mode == false
		///              filestream == "XXXXX.xls"のexcelファイル
		///            つまり、既存のExcelファイルを指定する。
		///
		/// [MEMO] CloseBook("XXXXX.xls", stream, true)では、
		///              mode == true 
		///              filestream == new byte[]でのそれ
		///             つまり、実際のデータが入ることになる。
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="uiID"></param>
		/// <param name="strm"></param>
		/// <param name="bDelete">エクセル・ワークファイルの削除</param>
		public void CloseBookEx(bool mode, uint uiID, System.IO.Stream strm, bool bDelete)
		{
			m_XlsCrt.SelectBook(uiID);
			int nMode = m_XlsCrt.GetOpenMode();
			if (nMode < 0)
				return;

			_CloseBook(mode, bDelete, uiID, true, strm);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		//--------------------------------------------------
		// メソッド（CloseBook + 戻り値：PDFストリーム）
		//--------------------------------------------------

		/// <summary>
		/// xlsをpdfに変換する際にtempファイルを作成せず変換ができます。
		///
		/// [MEMO] CloseBook("XXXXX.xls", file,   true)では、
		///              mode == false
		///              filestream == "XXXXX.xls"のexcelファイル
		///            つまり、既存のExcelファイルを指定する。
		///
		/// [MEMO] CloseBook("XXXXX.xls", stream, true)では、
		///              mode == true 
		///              filestream == new byte[]でのそれ
		///             つまり、実際のデータが入ることになる。
		///
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="ExcelStream"></param>
		/// <param name="strPDFName"></param>
		public void CloseBook(bool mode, System.IO.Stream ExcelStream, string strPDFName)
		{
			if (m_hBook < 0)
				return;

			System.IO.FileStream pPDFStream;
			try { pPDFStream = new System.IO.FileStream(strPDFName, System.IO.FileMode.Create); }
			catch (ArgumentException) { SetError(xlErrorNo.errInvalidFileName); return; }
			catch { SetError(xlErrorNo.errSaveAbort); return; }
			m_hBook = -1;
			// This overload selects the five-argument _CloseBook, which writes the Excel data to
			// ExcelStream and deletes no file.
			_CloseBook(mode, 0, false, ExcelStream, pPDFStream);
			try { pPDFStream.Close(); }
			catch { this.SetError(xlErrorNo.errSaveAbort); return; }

			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// xlsをpdfに変換する際にtempファイルを作成せず変換ができます。
		///
		/// [MEMO] CloseBook("XXXXX.xls", file,   true)では、
		///              mode == false
		///              filestream == "XXXXX.xls"のexcelファイル
		///            つまり、既存のExcelファイルを指定する。
		///
		/// [MEMO] CloseBook("XXXXX.xls", stream, true)では、
		///              mode == true 
		///              filestream == new byte[]でのそれ
		///             つまり、実際のデータが入ることになる。
		///
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="ExcelStream"></param>
		/// <param name="PDFStream"></param>
		public void CloseBook(bool mode, System.IO.Stream ExcelStream, System.IO.Stream PDFStream)
		{
			// As in the other stream-to-stream overload, there is no m_hBook guard or reset here.
			_CloseBook(mode, 0, false, ExcelStream, PDFStream);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// xlsをpdfに変換する際にtempファイルを作成せず変換ができます。
		///
		/// [MEMO] CloseBook("XXXXX.xls", file,   true)では、
		///              mode == false
		///              filestream == "XXXXX.xls"のexcelファイル
		///            つまり、既存のExcelファイルを指定する。
		///
		/// [MEMO] CloseBook("XXXXX.xls", stream, true)では、
		///              mode == true 
		///              filestream == new byte[]でのそれ
		///             つまり、実際のデータが入ることになる。
		///
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="uiID"></param>
		/// <param name="ExcelStream"></param>
		/// <param name="strPDFName"></param>
		public void CloseBookEx(bool mode, uint uiID, System.IO.Stream ExcelStream, string strPDFName)
		{
			m_XlsCrt.SelectBook(uiID);
			int nMode = m_XlsCrt.GetOpenMode();
			if (nMode < 0)
				return;

			System.IO.FileStream pPDFStream;
			try { pPDFStream = new System.IO.FileStream(strPDFName, System.IO.FileMode.Create); }
			catch (ArgumentException) { SetError(xlErrorNo.errInvalidFileName); return; }
			catch { SetError(xlErrorNo.errSaveAbort); return; }
			_CloseBook(mode, uiID, true, ExcelStream, pPDFStream);
			try { pPDFStream.Close(); }
			catch { this.SetError(xlErrorNo.errSaveAbort); return; }

			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// xlsをpdfに変換する際にtempファイルを作成せず変換ができます。
		///
		/// [MEMO] CloseBook("XXXXX.xls", file,   true)では、
		///              mode == false
		///              filestream == "XXXXX.xls"のexcelファイル
		///            つまり、既存のExcelファイルを指定する。
		///
		/// [MEMO] CloseBook("XXXXX.xls", stream, true)では、
		///              mode == true 
		///              filestream == new byte[]でのそれ
		///             つまり、実際のデータが入ることになる。
		///
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="uiID"></param>
		/// <param name="ExcelStream"></param>
		/// <param name="PDFStream"></param>
		public void CloseBookEx(bool mode, uint uiID, System.IO.Stream ExcelStream, System.IO.Stream PDFStream)
		{
			m_XlsCrt.SelectBook(uiID);
			int nMode = m_XlsCrt.GetOpenMode();
			if (nMode < 0)
				return;

			_CloseBook(mode, uiID, true, ExcelStream, PDFStream);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// ブック選択
		/// </summary>
		/// <param name="uiID"></param>
		public void SelectBook(uint uiID)
		{
			// Only switches the engine's current book; no error is reported.
			m_XlsCrt.SelectBook(uiID);
		}

		//--------------------------------------------------
		// メソッド（シート操作）
		//--------------------------------------------------

		/// <summary>
		/// シートの追加
		/// </summary>
		/// <param name="count"></param>
		public void AddSheet(int count)
		{
			m_XlsCrt.AddSheet(count);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// シートの削除
		/// </summary>
		/// <param name="sheetno"></param>
		/// <param name="count"></param>
		public void DelSheet(int sheetno, int count)
		{
			m_XlsCrt.DelSheet(sheetno, count);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// シートのコピー
		/// </summary>
		/// <param name="sheetno"></param>
		/// <param name="insertpos"></param>
		/// <param name="sheetname"></param>
		public void CopySheet(int sheetno, int insertpos, string sheetname)
		{
			m_XlsCrt.CopySheet(sheetno, insertpos, sheetname);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// 行削除（シート内容が削除されてしまいます。）
		/// </summary>
		/// <param name="sy"></param>
		/// <param name="count"></param>
		public void RowDelete(int sy, int count)
		{
			m_XlsCrt.RowDelete(sy, count);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// 行割り当て解除（シート内容は削除されません。）
		/// </summary>
		/// <param name="sy"></param>
		/// <param name="count"></param>
		public void RowClear(int sy, int count)
		{
			m_XlsCrt.RowClear(sy, count);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// 行挿入
		/// </summary>
		/// <param name="sy"></param>
		/// <param name="count"></param>
		public void RowInsert(int sy, int count)
		{
			m_XlsCrt.RowInsert(sy, count);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// 行コピー
		/// </summary>
		/// <param name="sy"></param>
		/// <param name="dy"></param>
		public void RowCopy(int sy, int dy)
		{
			m_XlsCrt.RowCopy(sy, dy);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// 行貼り付け
		/// </summary>
		/// <param name="dy"></param>
		public void RowPaste(int dy)
		{
			m_XlsCrt.RowPaste(dy);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// 列削除（シート内容が削除されてしまいます。）
		/// </summary>
		/// <param name="sx"></param>
		/// <param name="count"></param>
		public void ColumnDelete(int sx, int count)
		{
			m_XlsCrt.ColumnDelete(sx, count);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// 列割り当て解除（シート内容は削除されません。）
		/// </summary>
		/// <param name="sx"></param>
		/// <param name="count"></param>
		public void ColumnClear(int sx, int count)
		{
			m_XlsCrt.ColumnClear(sx, count);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// 列挿入（シート内容は削除されません。）
		/// </summary>
		/// <param name="sx"></param>
		/// <param name="count"></param>
		public void ColumnInsert(int sx, int count)
		{
			m_XlsCrt.ColumnInsert(sx, count);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// 列コピー
		/// </summary>
		/// <param name="sx"></param>
		/// <param name="dx"></param>
		public void ColumnCopy(int sx, int dx)
		{
			m_XlsCrt.ColumnCopy(sx, dx);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// 列貼り付け
		/// </summary>
		/// <param name="dx"></param>
		public void ColumnPaste(int dx)
		{
			m_XlsCrt.ColumnPaste(dx);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// 数値変数チェック
		/// </summary>
		/// <param name="strVarName"></param>
		/// <returns></returns>
		public bool VarCheck(string strVarName)
		{
			// Returns the engine's answer directly, with no SetError.
			return m_XlsCrt.VarCheck(strVarName);
		}

        /// <summary>
        /// 用紙の向き・倍率・大きさ（Windowsで用意されているもの）
        /// </summary>
        public void Size(xlOrientation nOrientation, int nScale, PaperKind nPaperSize)
        {
            // Enums are cast to int for the engine. Each Size overload passes -2 in every slot it
            // does not take, and here only the last slot gets it.
            m_XlsCrt.SetPageMode2((int)nOrientation, nScale, (int)nPaperSize, -2);
            this.SetError(m_XlsCrt.ErrorNo);
        }

		/// <summary>
		/// 用紙の大きさ（Windowsで用意されているもの）
		/// </summary>
		/// <param name="nPaperSize"></param>
		public void Size(PaperKind nPaperSize)
		{
			// Orientation, scale and the last slot get -2, so only the paper kind is passed.
			m_XlsCrt.SetPageMode2(-2, -2, (int)nPaperSize, -2);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// 用紙の大きさ（Windowsで用意されているもの）
		/// </summary>
		/// <param name="nOrientation"></param>
		/// <param name="nPaperSize"></param>
		public void Size(xlOrientation nOrientation, PaperKind nPaperSize)
		{
			m_XlsCrt.SetPageMode2((int)nOrientation, -2, (int)nPaperSize, -2);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// 用紙の大きさ（Windowsで用意されているもの）
		/// </summary>
		/// <param name="nScale"></param>
		/// <param name="nPaperSize"></param>
		public void Size(int nScale, PaperKind nPaperSize)
		{
			m_XlsCrt.SetPageMode2(-2, nScale, (int)nPaperSize, -2);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// カスタム設定
		/// </summary>
		/// <param name="Width"></param>
		/// <param name="Height"></param>
		/// <param name="strPaperName"></param>
		public void SizeFree(double Width, double Height, string strPaperName)
		{
			// Height is passed before Width, and the printer comes from the view's current
			// selection.
			m_XlsCrt.SetPaperSize(Height, Width, strPaperName, m_XlsView.GetSelectedPrinter());
			this.SetError(m_XlsCrt.ErrorNo);
		}

		//--------------------------------------------------
		// メソッド（Margin xlPoint）
		//--------------------------------------------------

		/// <summary>
		/// 余白（シートごとの設定です。）
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// <param name="top"></param>
		/// <param name="bottom"></param>
		/// <param name="header"></param>
		/// <param name="footer"></param>
		public void Margin(int left, int right, int top, int bottom, int header, int footer)
		{
			m_XlsCrt.SetMargin2(left, right, top, bottom, header, footer);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// 用紙中央
		/// </summary>
		public xlPageCenter Center
		{
			set
			{
				// The engine receives the enum's integer value.
				m_XlsCrt.SetPrintCenter((int)value);
				this.SetError(m_XlsCrt.ErrorNo);
			}
		}

		/// <summary>
		/// ページ順序
		/// </summary>
		public xlPageOrder PageOrder
		{
			set
			{
				// Only the last argument carries the order. The four flags are fixed to true and
				// the fifth argument is -2.
				m_XlsCrt.SetSheetMode(true, true, true, true, -2, (int)value);
				this.SetError(m_XlsCrt.ErrorNo);
			}
		}

		/// <summary>
		/// 改ページ指定
		/// </summary>
		public xlVarInsertMode VarInsertMode
		{
			set
			{
				// Forwarded without SetError, as is WaitTimeout.
				m_XlsCrt.VarInsertMode = value;
			}
		}

		/// <summary>
		/// 出力エリア設定
		/// </summary>
		/// <param name="sx"></param>
		/// <param name="sy"></param>
		/// <param name="ex"></param>
		/// <param name="ey"></param>
		public void PrintArea(int sx, int sy, int ex, int ey)
		{
			m_XlsCrt.PrintArea(sx, sy, ex, ey);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		//--------------------------------------------------
		// メソッド（Pos()）
		//--------------------------------------------------

		/// <summary>
		/// 指定した名前のポジションを取得
		/// </summary>
		/// <param name="strVarName"></param>
		/// <param name="nIndex"></param>
		/// <returns></returns>
		public Size GetVarNamePos(string strVarName, int nIndex)
		{
			// Returns the engine's Size as it comes and reports the engine's code.
			Size RetWH = m_XlsCrt.get_VarNamePos(strVarName, nIndex);
			this.SetError(m_XlsCrt.ErrorNo);
			return RetWH;
		}

		/// <summary>
		/// セル名指定によるポジション取得
		/// </summary>
		/// <param name="strCellName"></param>
		/// <returns></returns>
		public Size GetNamePos(string strCellName)
		{
			Size RetWH = m_XlsCrt.get_NamePos(strCellName);
			this.SetError(m_XlsCrt.ErrorNo);
			return RetWH;
		}

		//--------------------------------------------------
		// メソッド（GetRangeAddress）
		//--------------------------------------------------

		// GetRangeAddress() name指定
		/// <summary>
		/// 指定した名前のセル範囲を取得
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public CellPositionCollection GetRangeAddress(string name)
		{
			// Each Rectangle holds the start column and row in X and Y, and the end column and row
			// in Width and Height. ModifyRange builds rectangles in the same layout.
			Array areas = m_XlsCrt.NameRangePos(name);
			CellPositionCollection RetValues;

			if (areas != null)
			{
				RetValues = new CellPositionCollection(name);
				CellPosition cps;
				foreach (Rectangle r in areas)
				{
					// An end column of 255 turns both columns into -1. An end row of -1, with an
					// end column other than -1, turns the start row into -1. Example: (0,3,255,5)
					// becomes -1,3,-1,5, and (2,0,4,-1) becomes 2,-1,4,-1.
					cps = new CellPosition((r.Width==255)?-1:r.X, (r.Height==-1 && r.Width!=-1)?-1:r.Y, (r.Width==255)?-1:r.Width, r.Height);
					RetValues.Add(cps);
				}
			}
			else
			{
				// A null from the engine yields null, and ErrorNo still receives the engine's
				// code.
				RetValues = null;
			}
			this.SetError(m_XlsCrt.ErrorNo);
			return RetValues;
		}

		//--------------------------------------------------
		// メソッド（RangeName）
		//--------------------------------------------------

		/// <summary>
		/// 相対的な指定によるセル範囲の変更
		/// </summary>
		/// <param name="name"></param>
		/// <param name="cellPosition"></param>
		/// <param name="modifyX"></param>
		/// <param name="modifyY"></param>
		public void ModifyRange(string name, CellPosition cellPosition, int modifyX, int modifyY)
		{
			Rectangle rect;
			Rectangle modifyRect;

			try
			{
				// A null position or an empty CellAddress is rejected with errLocate before the
				// engine is called. Exceptions from reading the position's properties land in the
				// catch below with the same code.
				if (cellPosition != null && cellPosition.CellAddress != "")
				{
					int tmpStartX = cellPosition.StartX;
					int tmpStartY = cellPosition.StartY;
					int tmpEndX = cellPosition.EndX;
					int tmpEndY = cellPosition.EndY;

					// Reverses GetRangeAddress's encoding: -1 start and end rows become 0 and -1,
					// and -1 start and end columns become 0 and 255. Example: -1,3,-1,5 becomes
					// rect (0,3,255,5).
					if (cellPosition.StartY == -1 && cellPosition.EndY == -1)
					{
						tmpStartY = 0;
						tmpEndY = -1;
					}
					else if (cellPosition.StartX == -1 && cellPosition.EndX == -1)
					{
						tmpStartX = 0;
						tmpEndX = 255;
					}
					// 変更前の指定範囲
					rect = new Rectangle(tmpStartX, tmpStartY, tmpEndX, tmpEndY);
					// 変更後の指定範囲
					modifyRect = new Rectangle(rect.X, rect.Y, rect.Width + modifyX, rect.Height + modifyY);
				}
				else
				{
					this.SetError(xlErrorNo.errLocate);
					return;
				}
			}
			catch
			{
				this.SetError(xlErrorNo.errLocate);
				return;
			}


			// The end coordinates shift by the deltas while the start stays put. If the end is
			// still at or past the start, or the end row is -1, the range is resized; otherwise it
			// is removed. Example: rect (2,3,5,7) with modifyX -4 gives end column 1, below 2, so
			// DeleteRange(name, rect) runs.
			if (modifyRect.X <= modifyRect.Width && (modifyRect.Y <= modifyRect.Height || modifyRect.Height == -1))
			{
				m_XlsCrt.ModifyRange(name, rect, modifyRect);
			}
			else
			{
				m_XlsCrt.DeleteRange(name, rect);
			}

			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// セル範囲の追加
		/// </summary>
		/// <param name="name"></param>
		/// <param name="cellPosition"></param>
		public void AppendRange(string name, CellPosition cellPosition)
		{
			Rectangle rect;
			try
			{
				if (cellPosition != null && cellPosition.CellAddress != "")
				{
					int tmpStartX = cellPosition.StartX;
					int tmpStartY = cellPosition.StartY;
					int tmpEndX = cellPosition.EndX;
					int tmpEndY = cellPosition.EndY;

					// AppendRange and DeleteRange reverse the -1 markers the same way ModifyRange
					// does before calling the engine.
					if (cellPosition.StartY == -1 && cellPosition.EndY == -1)
					{
						tmpStartY = 0;
						tmpEndY = -1;
					}
					else if (cellPosition.StartX == -1 && cellPosition.EndX == -1)
					{
						tmpStartX = 0;
						tmpEndX = 255;
					}

					rect = new Rectangle(tmpStartX, tmpStartY, tmpEndX, tmpEndY);
				}
				else
				{
					this.SetError(xlErrorNo.errLocate);
					return;
				}
			}
			catch
			{
				this.SetError(xlErrorNo.errLocate);
				return;
			}

			m_XlsCrt.AppendRange(name, rect);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// セル範囲の削除
		/// </summary>
		/// <param name="name"></param>
		/// <param name="cellPosition"></param>
		public void DeleteRange(string name, CellPosition cellPosition)
		{
			Rectangle rect;
			try
			{
				if (cellPosition != null && cellPosition.CellAddress != "")
				{
					int tmpStartX = cellPosition.StartX;
					int tmpStartY = cellPosition.StartY;
					int tmpEndX = cellPosition.EndX;
					int tmpEndY = cellPosition.EndY;

					if (cellPosition.StartY == -1 && cellPosition.EndY == -1)
					{
						tmpStartY = 0;
						tmpEndY = -1;
					}
					else if (cellPosition.StartX == -1 && cellPosition.EndX == -1)
					{
						tmpStartX = 0;
						tmpEndX = 255;
					}

					rect = new Rectangle(tmpStartX, tmpStartY, tmpEndX, tmpEndY);
				}
				else
				{
					this.SetError(xlErrorNo.errLocate);
					return;
				}
			}
			catch
			{
				this.SetError(xlErrorNo.errLocate);
				return;
			}

			m_XlsCrt.DeleteRange(name, rect);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// 対象の名前を全て削除する。
		/// </summary>
		/// <param name="name"></param>
		public void DeleteName(string name)
		{
			// Passes -2 in place of an index, while the two-argument overload passes the caller's
			// index.
			m_XlsCrt.DeleteName(name, -2);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		/// <summary>
		/// 対象の名前・位置を削除する。
		/// </summary>
		/// <param name="name"></param>
		/// <param name="index"></param>
		public void DeleteName(string name, int index)
		{
			m_XlsCrt.DeleteName(name, index);
			this.SetError(m_XlsCrt.ErrorNo);
		}

		//--------------------------------------------------
		// メソッド（GetMergerCells）
		//--------------------------------------------------

		/// <summary>
		/// 結合しているセルの位置情報の取得
		/// </summary>
		/// <returns></returns>
		public CellPositionCollection GetMergeCells()
		{
			// A count of 0 returns null at once without SetError, so ErrorNo keeps its previous
			// value.
			int nCount = m_XlsCrt.GetfMCellCnt();
			if (nCount == 0)
			{
				return null;
			}

			// The array is sized from the count and filled in place by the engine. Each
			// Rectangle's fields then go to CellPosition in the order X, Y, Width, Height.
			Rectangle[] rect = new Rectangle[nCount];
			m_XlsCrt.GetfMCellScope(rect, nCount);

			CellPositionCollection RetValues = new CellPositionCollection();
			CellPosition cp;
			foreach (Rectangle r in rect)
			{
				cp = new CellPosition(r.X, r.Y, r.Width, r.Height);
				RetValues.Add(cp);
			}
			this.SetError(m_XlsCrt.ErrorNo);
			return RetValues;
		}

		//--------------------------------------------------
		// メソッド（GetVarNames）
		//--------------------------------------------------

		/// <summary>
		/// 変数名と位置情報の取得
		/// </summary>
		public CellPositionCollection GetVarNames		// アクティブシート
		{
			get
			{
				// A null from the engine gives null, while an empty array gives an empty
				// collection.
				Array vars = m_XlsCrt.GetVarNames();
				CellPositionCollection RetValues;

				if (vars != null)
				{
					RetValues = new CellPositionCollection();
					CellPosition cp;
					
					int nLength = vars.Length;

					if (nLength > 0)
					{
						XlsCrtR.CellPositions cps;
						for (int i = 0; i < nLength; i++)
						{
							// Each element is unboxed as the engine's CellPositions, and its name,
							// start and end fields are copied into a new CellPosition.
							cps = (XlsCrtR.CellPositions)vars.GetValue(i);
							cp = new CellPosition(cps.name, cps.sx, cps.sy, cps.ex, cps.ey);
							RetValues.Add(cp);
						}
					}
				}
				else
				{
					RetValues = null;
				}
				this.SetError(m_XlsCrt.ErrorNo);
				return RetValues;
			}
		}

		//--------------------------------------------------
		// メソッド――ver1.2から
		//--------------------------------------------------

		/// <summary>
		/// WaitAsync関数の割り込みタイムアウト値
		/// </summary>
		public uint WaitTimeout
		{
			set
			{
				m_XlsCrt.WaitTimeout = value;
			}
		}

		public XlsCell Cell(string cell)
		{
			// Points the engine at the requested cell and returns the shared XlsCell from
			// Initialize rather than a new object. The Pos variants below work the same way, and
			// none of them updates ErrorNo.
			m_XlsCrt.get_Cell(cell);
			return m_XlsCell;
		}
		public XlsCell Cell(string cell, int cx, int cy)
		{
			m_XlsCrt.get_Cell(cell, cx, cy);
			return m_XlsCell;
		}
		public XlsCell CellOff(string cell, int cx, int cy)
		{
			m_XlsCrt.get_CellOff(cell, cx, cy);
			return m_XlsCell;
		}

		public XlsCell Pos(int sx, int sy)
		{
			m_XlsCrt.get_Pos(sx, sy);
			return m_XlsCell;
		}
		public XlsCell Pos(int sx, int sy, int ex, int ey)
		{
			m_XlsCrt.get_Pos(sx, sy, ex, ey);
			return m_XlsCell;
		}
		public XlsCell PosOff(int sx, int sy, int ex, int ey)
		{
			m_XlsCrt.get_PosOff(sx, sy, ex, ey);
			return m_XlsCell;
		}

		//--------------------------------------------------
		// プロパティ（y）――ver1.2から
		//--------------------------------------------------

		/// <summary>
		/// PDF出力オプション
		/// </summary>
		[Browsable(false)]
		public XlsPDFOption PDF
		{
			get
			{
				// Returns the same object on every read; it was built in Initialize with this
				// component.
				return m_XlsPDFOption;
			}
		}

		//--------------------------------------------------
		// メソッド内部
		//--------------------------------------------------

		/// <summary>
		/// 進行状況ダイアログの有効化属性
		/// </summary>
		internal bool ProgressDialog
		{
			set
			{
				m_bProgressDialog = value;
			}
			get
			{
				return m_bProgressDialog;
			}
		}

		//--------------------------------------------------
		// コンストラクタ、デストラクタ
		//--------------------------------------------------

		/// <summary>
		///  XlsCrt の新しいインスタンスを初期化します。
		/// </summary>
		public XlsCreator(System.ComponentModel.IContainer container)
		{
			//
			// Windows.Forms コンポーネント デザイナ サポートに必要です。
			//
            container.Add(this);
            // container.Add has already sited the component, so DesignMode reflects the designer
            // when Initialize checks it. The parameterless constructor has no site, so DesignMode
            // is false there.
            InitializeComponent();

			//
			// InitializeComponent() 呼び出しの後に初期化処理を追加してください。
			//
            Initialize();
		}

		/// <summary>
		/// このエンティティのコンストラクタ
		/// </summary>
		public XlsCreator()
		{
			//
			// Windows.Forms コンポーネント デザイナ サポートに必要です。
			//
			InitializeComponent();

			//
			// InitializeComponent() 呼び出しの後に初期化処理を追加してください。
			//
			Initialize();
		}
		
		/// <summary>
		/// Component や Control を初期化します。インスタンス化された時に実行されます。
		/// </summary>
		private void Initialize()
		{
			// デザイン時にコンストラクタ内でメッセージボックスを表示させないため
			if (!base.DesignMode)
			{
				// Created only at run time, so m_XlsCrt stays null in the designer.
				this.m_XlsCrt = new XlsCrt(800912677, typeof(ExcelCreator.XlsCreator));
			}
            // The view, cell and PDF option objects are built in every mode, and each receives
            // this component.
            this.m_XlsView = new XlsView(this);
			this.m_XlsCell = new XlsCell(this);
			this.m_XlsPDFOption = new XlsPDFOption(this);

			this.m_bDoubleMode = false;
			this.m_bProgressDialog = false;
			this.m_bOverFit = false;
			this.m_strErrorMessage = "";
			this.m_nErrorNo = xlErrorNo.errNoError;
			// A value of -1 marks no tracked book, matching the guard in the non-Ex CloseBook
			// overloads.
			this.m_hBook = -1;
			this.m_strTempPath = "";
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Runs on both disposing paths, including finalization through Component's finalizer,
			// before the container is disposed.
			this.m_XlsView.AllClose();

			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		//--------------------------------------------------
		// カスタムメソッド
		//--------------------------------------------------

		/// <summary>
		/// エラーのチェックとエラーを通知する。
		/// </summary>
		/// <param name="nErrorNo"></param>
		internal void SetError(xlErrorNo nErrorNo)
		{
			// The code is stored even when it is errNoError, so a successful call clears an
			// earlier error. Only other codes raise Error.
			m_nErrorNo = nErrorNo;
			if (m_nErrorNo != xlErrorNo.errNoError)
			{		//エラーならば

				XlsCreatorEventArgs e = new XlsCreatorEventArgs(m_nErrorNo);

				this.OnError(e);
			}
		}

		/// <summary>
		/// 処理状況を通知する。
		/// </summary>
		/// <param name="nType"></param>
		/// <param name="nCount"></param>
		/// <param name="nTotal"></param>
		internal bool SetProgress(xlProgressType nType, int nCount, int nTotal)
		{
			// Starts false, so with no handler, or with a handler that leaves Stop alone, the work
			// continues.
			bool bStop = false;

			if (!m_bProgressDialog)
			{

				// In event mode, Stop is read back from the args after the handlers have run.
				XlsCreatorProgressArgs e = new XlsCreatorProgressArgs(nType, nCount, nTotal, bStop);

				this.OnProgress(e);

				bStop = e.Stop;
			}
			else
			{
				// Dialog mode relies on SavePDF having created m_Progress, and the total is passed
				// before the count. DoEvents then pumps pending window messages on this thread so
				// the dialog updates while rendering runs.
				m_Progress.SetPage(nTotal, nCount);
				bStop = m_Progress.GetState();
				Application.DoEvents();
			}

			return bStop;
		}

		/// <summary>
		/// シートのセット
		/// </summary>
		/// <param name="strFileName"></param>
		/// <param name="nSheetCount"></param>
		private void SetViewData(string strFileName, int nSheetCount)
		{
			// InitViewData(true) runs once, then InitViewData(false) runs once per sheet, all
			// before InitData. With 0 sheets, only the true call, InitData and TermData run.
			this.m_XlsView.InitViewData(true);		// 移行フラグのクリア
			for (int idraw=0;idraw<nSheetCount;idraw++)
			{
				this.m_XlsView.InitViewData(false);	// 個別フラグのクリア
			}

			this.m_XlsView.InitData();

			// Registers each sheet index from 0 to nSheetCount-1 under the closed book's file
			// name, with empty strings for the other two arguments.
			for (int idraw=0;idraw<nSheetCount;idraw++)
			{
				// 描画用ページのセット
				this.m_XlsView.SetData(strFileName, "", idraw, "");
			}

			this.m_XlsView.TermData(true);
		}

		//--------------------------------------------------
		// プライベートメソッド
		//--------------------------------------------------

		/// <summary>
		/// ブッククローズ
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="uiID"></param>
		/// <param name="PDFStream"></param>
		private void _CloseBook(bool mode, bool bDelete, uint uiID, 
			bool bID, System.IO.Stream PDFStream)
		{
			// ブックを選択
			m_XlsCrt.SelectBook(uiID);

			// Excel作成
			string strFileName = m_XlsCrt.GetFileName();
			// The file name, open mode and sheet count are read from the selected book before the
			// close, because they are used after it.
			int nMode = m_XlsCrt.GetOpenMode();
			int nSheetCount = m_XlsCrt.SheetCount;
			if (bID) 
				m_XlsCrt.CloseBookEx(mode, uiID);
			else
				m_XlsCrt.CloseBook(mode);

			// Checked after the close, so a null PDF stream still closes the book and then reports
			// errSaveAbort.
			if (PDFStream == null)
			{
				this.SetError(xlErrorNo.errSaveAbort);
				return;
			}

			// 出力
			SavePDF(strFileName, PDFStream, nSheetCount);

			// ファイル削除
			if (bDelete) 
			{
				// Only open modes 1 and 4 delete the file named by GetFileName. A failed delete
				// raises errSaveAbort, and the caller's final SetError then overwrites ErrorNo.
				if (nMode == 1 || nMode == 4) 
				{
					try { System.IO.File.Delete(strFileName); }
					catch { this.SetError(xlErrorNo.errSaveAbort); }
				}
			}
		}

		/// <summary>
		/// ブッククローズ
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="uiID"></param>
		/// <param name="ExcelStream"></param>
		private void _CloseBook(bool mode, uint uiID, bool bID, 
			System.IO.Stream ExcelStream, System.IO.Stream PDFStream)
		{
			// ブックを選択
			m_XlsCrt.SelectBook(uiID);

			// Excel作成
			string strFileName = m_XlsCrt.GetFileName();
			int nMode = m_XlsCrt.GetOpenMode();
			int nSheetCount = m_XlsCrt.SheetCount;
			if (bID) 
			{
				// Here the Excel data is written to ExcelStream, and no file is deleted afterward.
				m_XlsCrt.CloseBookEx(mode, uiID, ExcelStream);
			}
			else
			{
				m_XlsCrt.CloseBook(mode, ExcelStream);
			}

			if (PDFStream == null)
			{
				this.SetError(xlErrorNo.errSaveAbort);
				return;
			}

			// 出力
			SavePDF(strFileName, PDFStream, nSheetCount);
		}

		/// <summary>
		/// PDFを保存します。
		/// </summary>
		/// <param name="strFileName"></param>
		/// <param name="strm"></param>
		/// <param name="nSheetCount"></param>
		private void SavePDF(string strFileName, System.IO.Stream strm, int nSheetCount)
		{
			// ビューデータ作成
			SetViewData(strFileName, nSheetCount);
			
			// 描画
			if (m_bProgressDialog) { m_Progress = new frmProgress(); m_Progress.Show(); Application.DoEvents(); }
            // Rendering takes place while the optional dialog is shown, so dialog-mode progress
            // has a window to write to.
            m_XlsView.ViewSavePDF(strm, nSheetCount);
			// The dialog is closed and m_Progress reset to null right after rendering. The view's
			// work files are removed once the render call returns.
			if (m_Progress != null) { m_Progress.Close(); m_Progress.Dispose(); m_Progress = null; }

			m_XlsView.DeleteWorkFile();
		}

		/// <summary>
		/// The PDF settings are write-only and go straight to m_XlsView, which SavePDF uses when it
		/// renders.
		/// </summary>
		internal string PDFTitle
		{
			set
			{
				m_XlsView.PDFTitle = value;
			}
		}
		internal string PDFAuthor
		{
			set
			{
				m_XlsView.PDFAuthor = value;
			}
		}
		internal string PDFSubject
		{
			set
			{
				m_XlsView.PDFSubject = value;
			}
		}
		internal string PDFCreator
		{
			set
			{
				m_XlsView.PDFCreator = value;
			}
		}
		internal string PDFProducer
		{
			set
			{
				m_XlsView.PDFProducer = value;
			}
		}
		internal xlImageType PDFImageType
		{
			set
			{
				m_XlsView.PDFImageType = value;
			}
		}
		internal string[] PDFEmbedFonts
		{
			set
			{
				m_XlsView.PDFEmbedFonts = value;
			}
		}
		internal int PDFQuality
		{
			set
			{
				m_XlsView.PDFQuality = value;
			}
		}
		internal bool PDFIsReplaceYenSign
		{
			set
			{
				m_XlsView.PDFIsReplaceYenSign = value;
			}
		}
		internal bool PDFIsDrawingImage
		{
			set
			{
				m_XlsView.PDFIsDrawingImage = value;
			}
		}
	}
}
