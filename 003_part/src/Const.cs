/*
 * Supplies the shared definitions the report and CSV code rely on: callback delegates for status
 * text and progress, enums that classify CSV files and pick sort orders, a place-name table, and
 * the catalogue of user-facing messages. OutputMessageExt turns one OutputMessage value into
 * everything a message box needs: the text (optionally formatted with arguments), the icon, the
 * button set and the default button. A new OutputMessage member therefore needs a text case in
 * GetMessage. It falls back to the Exclamation icon, the OK button and Button1 unless it is added
 * to the other switches.
 */
using System;

namespace 入札探偵
{
    /// <summary>
    /// Callback signatures for progress reporting: a status line of text, a progress start with
    /// minimum and maximum, a change to a current value, and an end with no arguments.
    /// </summary>
    public delegate void WriteStatusDelegate(String statusMessage);
    public delegate void ChangeProgressDelegate(int currentValue);
    public delegate void StartProgressDelegate(int minValue, int maxValue);
    public delegate void EndProgressDelegate();


    /// <summary>
    /// その他 is pinned to 0 and every later member counts up from 1 in declared order. Inserting or
    /// reordering members shifts the numeric value of all members after that point.
    /// </summary>
    public enum CsvType
    {
        その他 = 0,
        旧結果,
        旧結果2,
        旧指名,
        旧公告,
        新結果,
        新指名,
        新公告
    };

    /// <summary>
    /// None comes first, so it is the value (0) a field of this type holds before it is assigned.
    /// </summary>
    public enum CsvVersionType
    {
        None,
        Old,
        New
    }

    /// <summary>
    /// Uses the same numbering rule as CsvType, with 旧統計 in the slot where CsvType has 旧結果2.
    /// </summary>
    public enum CsvTitleType
    {
        その他 = 0,
        旧結果,
        旧統計,
        旧指名,
        旧公告,
        新結果,
        新指名,
        新公告
    };

    /// <summary>
    /// ReportCreateIchiranhyo computes the rakusatsu ratio only for Kekka, and uses Koukoku, Shimei
    /// and Kekka to choose the sheet header label. None gets no label.
    /// </summary>
    public enum CsvNyusatsuSeidoType
    {
        None,
        Koukoku,
        Shimei,
        Kekka
    }

    public enum ReportType
    {
        Ichiranhyo
    }

    /// <summary>
    /// Several templates in GetMessage contain a {0} placeholder and must be shown through the
    /// overload that takes arguments.
    /// </summary>
    public enum OutputMessage
    {
        Exception,              //例外エラー
        ChangeReadedFile,       //読み込み済みファイルはあるけど見るかい?
        ProcessRunning,         //直前の処理が実行中です
        ProcessRunningFormClosing, //処理を終了するけどいいかい
        CsvReadStart,           //処理開始
        CsvReadAnalysis,        //CSV解析中
        CsvReadSplit,           //CSV分割中
        CsvReadSuccess,         //読み込み完了
        CsvReadFail,            //読み込み失敗
        FileNotFound,           //ファイル検索失敗
        FileTypeFailed,         //ファイル形式失敗
        OutputColumnDelete,     //出力取対象削除
        KigyoGroupDelete,       //企業グループ削除
        DisposeChangeData,      //未更新データ存在
        OutputColulmnDupplicateName,    //出力対象項目の重複
        OutputColulmnNoName,    //出力対象項目の名称未入力
        OutputColulmnNoList,    //出力対象項目の項目未選択
        OutputColulmnNoList2,    //出力対象項目の項目未選択(1.0.5.0以降)
        KigyoGroupDupplicateName, //企業グループの重複
        KigyoGroupNoName,       //企業グループの名称未入力
        KigyoGroupNoList,       //企業グループの項目未選択
        KigyoGroupCustomTextNoInput, //独自企業名入力無し
        IchiranhyoInitialize,    //一覧表初期化中
        Ichiranhyo1stProcess,    //一覧表工程１
        Ichiranhyo2ndProcess,    //一覧表工程２
        IchiranhyoSuccess,       //編成完了
        IchiranhyoFail,          //編成失敗
        PageSizeNotSelect,      　//用紙サイズ未選択
        SortOrderNotSelect,     　//ソート順未選択
        OutputColulmnNotSelect, 　//出力対象項目未選択
        KigyoGroupNotSelect,    　//出力企業グループ未選択
        ShukeiHyoInitialize,
        ShukeiHyo1stProcess,
        ShukeiHyo2ndProcess,
        ShukeiHyoSuccess,
        ShukeiHyoFail,
        ShukeiDataNotFound,
        OutputColumnCustomTextNoInput //独自出力対象項目名未入力 
    }

    /// <summary>
    /// Grouping these extension methods lets a single enum value supply the text, icon, button set
    /// and default button of a message box.
    /// </summary>
    public static class OutputMessageExt
    {
        //表示メッセージ
        public static String GetMessage(this OutputMessage e, params Object[] param)
        {
            // Formats the template returned by the other overload. For example, Exception with
            // argument "x" gives "予期せぬエラーが発生しました(x)". Extra arguments are ignored, but a template
            // with {0} and no arguments makes String.Format throw a FormatException.
            return String.Format(e.GetMessage(), param);
        }

        public static String GetMessage(this OutputMessage e)
        {
            // Every declared member has a case here, so the default branch is reached only by
            // values outside the declared members, such as a cast integer.
            switch (e)
            {
                case OutputMessage.Exception:
                    return "予期せぬエラーが発生しました({0})";
                case OutputMessage.ChangeReadedFile:
                    return "既にファイルが読み込まれています。\n変更してよろしいですか？";
                case OutputMessage.ProcessRunning:
                    return "現在処理実行中です。しばらくお待ちください";
                case OutputMessage.ProcessRunningFormClosing:
                    return "現在処理実行中です\n終了してよろしいでしょうか？";
                case OutputMessage.CsvReadStart:
                    return "CSVの読み込みを開始しました";
                case OutputMessage.CsvReadSplit:
                    return "CSVの分解を行っています";
                case OutputMessage.CsvReadAnalysis:
                    return "CSVより情報を取得しています";
                case OutputMessage.CsvReadSuccess:
                    return "CSVの読み込みが完了しました";
                case OutputMessage.CsvReadFail:
                    return "CSVの読み込みに失敗しました";
                case OutputMessage.FileNotFound:
                    return "指定されたファイルが見つかりません";
                case OutputMessage.FileTypeFailed:
                    return "このファイルは入札情報のCSVファイルではありません";
                case OutputMessage.OutputColumnDelete:
                    return "出力一覧項目({0})を削除します\n削除を行うと元に戻す事ができません\n\n削除してよろしいでしょうか？";
                case OutputMessage.KigyoGroupDelete:
                    return "出力企業グループ({0})を削除します\n削除を行うと元に戻す事ができません\n\n削除してよろしいでしょうか？";
                case OutputMessage.DisposeChangeData:
                    return "保存を行っていません。このまま閉じると変更内容が破棄されます\n\n画面を閉じてよろしいでしょうか？";
                case OutputMessage.OutputColulmnDupplicateName:
                    return "出力一覧項目名({0})は、既に同じ名称で登録されています\n別の名称に変更し保存ボタンを押してください";
                case OutputMessage.OutputColulmnNoList:
                    return "出力対象の項目には最低でも1つの項目を指定する必要があります";
                case OutputMessage.OutputColulmnNoName:
                    return "出力一覧項目名は必ず指定する必要があります";
                case OutputMessage.KigyoGroupDupplicateName:
                    return "出力企業グループ({0})は、既に同じ名称で登録されています\n別の名称に変更し保存ボタンを押してください";
                case OutputMessage.KigyoGroupNoName:
                    return "出力企業グループ名は必ず指定する必要があります";
                case OutputMessage.KigyoGroupNoList:
                    return "出力対象企業には最低でも1つの項目を指定する必要があります";
                case OutputMessage.KigyoGroupCustomTextNoInput:
                    return "追加する企業名を入力してください\n※「、」もしくは空白で区切る事で複数の企業を同時に入力できます";
                case OutputMessage.IchiranhyoInitialize:
                    return "一覧表へ出力するための準備を行っています";
                case OutputMessage.Ichiranhyo1stProcess:
                    return "一覧表へ出力するための情報を集めています";
                case OutputMessage.Ichiranhyo2ndProcess:
                    return "一覧表の作成を行っています";
                case OutputMessage.IchiranhyoSuccess:
                    return "一覧表の作成が終了しました";
                case OutputMessage.IchiranhyoFail:
                    return "一覧表の作成に失敗しました";
                case OutputMessage.PageSizeNotSelect:
                    return "用紙サイズが未選択です";
                case OutputMessage.SortOrderNotSelect:
                    return "並び順が未選択です";
                case OutputMessage.OutputColulmnNotSelect:
                    return "一覧表の出力には出力項目を選択する必要があります";
                case OutputMessage.KigyoGroupNotSelect:
                    return "集計表の出力には出力企業グループを選択する必要があります";
                case OutputMessage.ShukeiHyoInitialize:
                    return "{0}へ出力するための準備を行っています";
                case OutputMessage.ShukeiHyo1stProcess:
                    return "{0}へ出力するための情報を集めています";
                case OutputMessage.ShukeiHyo2ndProcess:
                    return "{0}の作成を行っています";
                case OutputMessage.ShukeiHyoSuccess:
                    return "{0}の作成が終了しました";
                case OutputMessage.ShukeiHyoFail:
                    return "{0}の作成に失敗しました";
                case OutputMessage.ShukeiDataNotFound:
                    return "現在読み込まれているファイルに出力企業グループ({0})に設定されている企業は含まれていませんでした";
                case OutputMessage.OutputColumnCustomTextNoInput:
                    return "追加する独自項目名を入力してください";
                case OutputMessage.OutputColulmnNoList2:
                    return "出力対象の項目が独自項目のみとなっています\n出力対象の項目を最低でも１つ含めて下さい";
                default:
                    throw new ArgumentOutOfRangeException("e");
            }

        }

        public static System.Windows.Forms.MessageBoxIcon GetIconType(this OutputMessage e)
        {
            // Only Exception gets the Error icon and only ChangeReadedFile gets Question. Every
            // other message, including the YesNo confirmations, shows Exclamation.
            switch (e)
            {
                case OutputMessage.Exception:
                    return System.Windows.Forms.MessageBoxIcon.Error;
                case OutputMessage.ChangeReadedFile:
                    return System.Windows.Forms.MessageBoxIcon.Question;
            }
            return System.Windows.Forms.MessageBoxIcon.Exclamation;
        }

        public static System.Windows.Forms.MessageBoxButtons GetButtonType(this OutputMessage e)
        {
            // Five messages are questions and get Yes/No buttons. Every other message is
            // informational and gets a single OK.
            switch (e)
            {
                case OutputMessage.ChangeReadedFile:
                    return System.Windows.Forms.MessageBoxButtons.YesNo;
                case OutputMessage.OutputColumnDelete:
                    return System.Windows.Forms.MessageBoxButtons.YesNo;
                case OutputMessage.KigyoGroupDelete:
                    return System.Windows.Forms.MessageBoxButtons.YesNo;
                case OutputMessage.DisposeChangeData:
                    return System.Windows.Forms.MessageBoxButtons.YesNo;
                case OutputMessage.ProcessRunningFormClosing:
                    return System.Windows.Forms.MessageBoxButtons.YesNo;
            }
            return System.Windows.Forms.MessageBoxButtons.OK;
        }

        public static System.Windows.Forms.MessageBoxDefaultButton GetDefaultButtonType(this OutputMessage e)
        {
            // For the delete, discard-changes and close-while-running confirmations, the second
            // button (No) is the default, so pressing Enter declines. ChangeReadedFile is also
            // YesNo but falls through to Button1, so Yes is its default.
            switch (e)
            {
                case OutputMessage.OutputColumnDelete:
                    return System.Windows.Forms.MessageBoxDefaultButton.Button2;
                case OutputMessage.KigyoGroupDelete:
                    return System.Windows.Forms.MessageBoxDefaultButton.Button2;
                case OutputMessage.DisposeChangeData:
                    return System.Windows.Forms.MessageBoxDefaultButton.Button2;
                case OutputMessage.ProcessRunningFormClosing:
                    return System.Windows.Forms.MessageBoxDefaultButton.Button2;
            }
            return System.Windows.Forms.MessageBoxDefaultButton.Button1;
        }
    }



    /// <summary>
    /// Area is a public static array, so any code can replace its elements. Empty strings fill
    /// positions that have no name: indexing one of them returns "", and an index past the last
    /// element throws IndexOutOfRangeException.
    /// </summary>
    public class Const
    {
        public static String[] Area = new String[] {
            "","","","","","","",
            "茨城",
            "栃木",
            "群馬",
            "埼玉",
            "千葉",
            "東京",
            "神奈川",
            "新潟",
             "","","",
            "山梨",
            "長野",
             "","","","","","","","","","","","","","","","","",
            "福岡",
            "佐賀",
             "","","","","","","","","",
            "国"
        };
    }

    /// <summary>
    /// Chooses the value CreateIchiranhyoData places at position 0 of each row, which
    /// CreateExcelFile then sorts by as plain text. The two date orders normalise dates to
    /// yyyy/MM/dd so text order is chronological. RakusatsuRitsu uses an inverted key so the
    /// highest ratio comes first.
    /// </summary>
    public enum SortOrder
    {
        HachuSha,
        HappyoDate,
        NyusatsuDate,
        RakusatsuSha,
        RakusatsuRitsu
    }
}
