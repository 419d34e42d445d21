using System;

namespace ExcelCreator
{
	//--------------------------------------------------
	// 列挙型・デリゲート
	//--------------------------------------------------

	/// <summary>
	/// エラー番号（errNoError = 0、エラーは負の値。ブック操作の戻り値と共通）
	/// </summary>
	public enum xlErrorNo
	{
		errNoError = 0,
		errDontOpen = -1,			// ファイルが開けない
		errFileHandle = -2,			// ファイルハンドル不正
		errNotOpen = -3,			// ブックが開かれていない
		errSheetNo = -4,			// シート番号不正
		errWrite = -5,				// 書き込みエラー
		errAction = -6,				// 操作不正
		errDataCat = -7,			// データ種別不正
		errErrorValue = -8,			// 値不正
		errComboFile = -9,			// ファイルの組み合わせ不正
		errClear = -10,				// クリアエラー
		errCopy = -11,				// コピーエラー
		errPaste = -12,				// 貼り付けエラー
		errInsert = -13,			// 挿入エラー
		errDelete = -14,			// 削除エラー
		errLength = -15,			// 長さ不正
		errLocate = -16,			// 位置不正
		errAttr = -17,				// 属性エラー
		errParam = -18,				// 引数不正
		errNoData = -19,			// データなし
		errEndOfData = -20,			// データの終わり
		errVarPoint = -21,			// 変数・名前が見つからない
		errBreakCount = -22,		// 改ページ数超過
		errMemory1 = -23,			// メモリ不足
		errMemory2 = -24,			// メモリ不足
		errOther = -25,				// その他
		errFunction = -26,			// 関数エラー
		errDupOpen = -27,			// 多重オープン
		errNotSheet = -28,			// シートがない
		errAppError = -29,			// アプリケーションエラー
		errSaveAbort = -30,			// 保存中止
		errNotVariable = -31,		// 変数ではない
		errFileType = -32,			// ファイル形式不正
		errVersion = -33,			// バージョン不正
		errSaveStream = -34,		// ストリーム保存エラー
		errSaveDelete = -35,		// 保存後削除エラー
		errCreate = -36,			// 作成エラー
		errTempCreate = -37,		// 一時ファイル作成エラー
		errTempOpen = -38,			// 一時ファイルオープンエラー
		errStream = -39,			// ストリームエラー
		errProtect = -40,			// 保護されている
		errDoubleOpen = -41,		// 同じファイルを二重に開いた
		errMutex = -42,				// 排他エラー
		errMaxFileName = -43,		// ファイル名が長すぎる
		errInvalidFileName = -44,	// ファイル名不正
		errEmbedFile = -45,			// 埋め込みデータ不正
	}

	/// <summary>
	/// 進行状況の処理種別
	/// </summary>
	public enum xlProgressType
	{
		prgPrint = 0,
	}

	/// <summary>
	/// 作成するブックの形式（.xls = Excel 97-2003 BIFF8）
	/// </summary>
	public enum xlVersion
	{
		ver97 = 0,
	}

	/// <summary>
	/// MaxData / MaxArea の取得方法
	/// </summary>
	public enum xlPoint
	{
		ptMaxPoint = 0,		// 最大位置（0 起点の列・行）
		ptMaxCount = 1,		// 個数（列数・行数）
	}

	/// <summary>
	/// 用紙の向き
	/// </summary>
	public enum xlOrientation
	{
		Portrait = 1,
		Landscape = 2,
	}

	/// <summary>
	/// 用紙中央
	/// </summary>
	public enum xlPageCenter
	{
		None = 0,
		Horizontal = 1,
		Vertical = 2,
		Both = 3,
	}

	/// <summary>
	/// ページ順序
	/// </summary>
	public enum xlPageOrder
	{
		DownThenOver = 0,	// 左から右へ（下へ進んでから右へ）
		OverThenDown = 1,	// 上から下へ（右へ進んでから下へ）
	}

	/// <summary>
	/// 変数への書き込み方法
	/// </summary>
	public enum xlVarInsertMode
	{
		Overwrite = 0,		// セル全体を値で置き換える
		Insert = 1,			// セル文字列中の変数部分だけを値で置き換える
	}

	/// <summary>
	/// PDF 画像形式
	/// </summary>
	public enum xlImageType
	{
		Auto = 0,
		JPEG = 1,
		Flate = 2,
	}

	/// <summary>
	/// 図形の種類
	/// </summary>
	public enum xlShapeType
	{
		Line = 0,
	}

	/// <summary>
	/// 横位置（値は .xls の横位置番号）
	/// </summary>
	public enum xlPosHorz
	{
		xlPosHorzGen = 0,		// 標準
		xlLeft = 1,
		xlCenter = 2,
		xlRight = 3,
	}

	/// <summary>
	/// 縦位置（値は .xls の縦位置番号）
	/// </summary>
	public enum xlPosVert
	{
		Top = 0,
		Center = 1,
	}

	/// <summary>
	/// 文字の向き
	/// </summary>
	public enum xlPosTurn
	{
		Vertical = 1,		// 縦書き
		Up45 = 2,			// 左下から右上へ 45 度
	}

	/// <summary>
	/// 罫線の位置
	/// </summary>
	public enum xlBoxType
	{
		Box = 0,					// 外枠
		Left = 1,					// 左辺
		Right = 2,					// 右辺
		Top = 3,					// 上辺
		Bottom = 4,					// 下辺
		Horizontal = 5,				// 内側の横線
		Vertical = 6,				// 内側の縦線
		Grid = 7,					// 格子（外枠と内側すべて）
	}

	/// <summary>
	/// 罫線の種類（値は .xls の罫線番号：なし 0、細線 1、中線 2、…、二重線 6、極細線 7）
	/// </summary>
	public enum xlLineStyle
	{
		None = 0,
		Thin = 1,
		Medium = 2,
		Double = 6,
		Hair = 7,
	}

	/// <summary>
	/// フォントスタイル
	/// </summary>
	[Flags]
	public enum xlFontStyle
	{
		Bold = 1,
	}

	/// <summary>
	/// 色（値は .xls のカラーパレット番号）
	/// </summary>
	public enum xlColor
	{
		Grey25Percent = 22,		// 灰色 25%
		Coral = 29,				// コーラル
		LightGreen = 42,		// 薄い緑
		PaleBlue = 44,			// ペールブルー
		LightBlue = 48,			// ライトブルー
	}

	/// <summary>
	/// Xls作成エラーイベント
	/// </summary>
	public delegate void XlsCreatorEventHandler(object sender, XlsCreatorEventArgs e);

	/// <summary>
	/// Xls進行状況イベント
	/// </summary>
	public delegate void XlsCreatorProgressHandler(object sender, XlsCreatorProgressArgs e);

	/// <summary>
	/// 図形の線
	/// </summary>
	internal class ShapeLine
	{
		public int nStyle;		// 線の種類（なしは0）
	}

	/// <summary>
	/// 図形の塗りつぶし
	/// </summary>
	internal class ShapeFill
	{
		public int nStyle;		// 塗りつぶしの種類（なしは0）
	}

	/// <summary>
	/// 図形の文字
	/// </summary>
	internal class ShapeText
	{
		public int nPos;		// 文字の位置（なしは-1）
	}

	/// <summary>
	/// 図形の埋め込みオブジェクト
	/// </summary>
	internal class ShapeObject
	{
		public int nPos;		// オブジェクトの位置（なしは-1）
	}
}
