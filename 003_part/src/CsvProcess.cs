/*
 * Loads a Shift-JIS CSV export into one shared instance that other code reads through getInstance
 * once LoadFile has returned true. LoadFile first trims the header line with AdjustmentCsvLine and
 * classifies it with CompareTitles, and it stops if the format is not recognised. SplitCsvDataLine
 * then joins physical lines into records using the format's data-line pattern, and SplitCsvColumns
 * splits each record into fields while keeping quoted commas. The main loop stores the fields,
 * tracks the earliest and latest parseable bidding dates, and counts company names found from the
 * bidder column to the end of each row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace 入札探偵
{
    /// <summary>
    /// CSVデータの読取処理を定義したクラスです。
    /// </summary>
    public class CsvProcess : AbstractCommon
    {
        /// <summary>
        /// シングルトンインスタンス
        /// </summary>
        private static CsvProcess _singleton = null;

        /// <summary>
        /// CSVデータのフォーマットタイプを保持します。
        /// </summary>
        private CsvTitleType _csvFileType;

        /// <summary>
        /// CSVデータ行のListです。
        /// </summary>
        private List<String> _csvDatas;

        /// <summary>
        /// CSVデータを列毎に分割管理した二重Listです。
        /// </summary>
        private List<List<String>> _csvSplitDatas;

        /// <summary>
        /// 入札日の下限値
        /// </summary>
        private DateTime _biddingFromDate = DateTime.MaxValue;

        /// <summary>
        /// 入札日の上限値
        /// </summary>
        private DateTime _biddingToDate = DateTime.MinValue;

        /// <summary>
        /// 指名願提出者並びに応札者・ＪＶに含まれる企業一覧を保持します。
        /// </summary>
        private Dictionary<String, Int32> _companiesList;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public CsvProcess() : base() { }

        /// <summary>
        /// 静的コンストラクタ。
        /// </summary>
        static CsvProcess() { }

        /// <summary>
        /// シングルトンインスタンスを取得します。
        /// </summary>
        /// <returns>シングルトンインスタンス</returns>
        public static CsvProcess getInstance()
        {
            // The instance is created on the first call, and every later call returns that same
            // object, so all readers share whatever state the last LoadFile left.
            if (_singleton == null)
            {
                _singleton = new CsvProcess();
            }
            return _singleton;
        }

        /// <summary>
        /// CSVデータのフォーマットタイプを保持します。
        /// </summary>
        public CsvTitleType CsvFileType
        {
            get { return _csvFileType; }
            set { _csvFileType = value; }
        }

        /// <summary>
        /// CSVデータ行のListです。
        /// </summary>
        public List<String> CsvDatas
        {
            get { return _csvDatas; }
            set { _csvDatas = value; }
        }

        /// <summary>
        /// CSVデータを列毎に分割管理した二重Listです。
        /// </summary>
        public List<List<String>> CsvSplitDatas
        {
            get { return _csvSplitDatas; }
            set { _csvSplitDatas = value; }
        }

        /// <summary>
        /// 入札日の下限値
        /// </summary>
        public DateTime BiddingFromDate
        {
            // The backing field starts at DateTime.MaxValue and BiddingToDate starts at
            // DateTime.MinValue, and LoadFile only narrows them. If no row has a parseable date,
            // From stays later than To.
            get { return _biddingFromDate; }
            set { _biddingFromDate = value; }
        }

        /// <summary>
        /// 入札日の上限値
        /// </summary>
        public DateTime BiddingToDate
        {
            get { return _biddingToDate; }
            set { _biddingToDate = value; }
        }

        /// <summary>
        /// 指名願提出者並びに応札者・ＪＶに含まれる企業一覧を保持します。
        /// </summary>
        public Dictionary<String, Int32> CompaniesList
        {
            // Each key is a company name and each value is the number of times that name appeared
            // across the bidder columns of all rows. It stays null until a LoadFile reaches the
            // end of its row loop.
            get { return _companiesList; }
            set { _companiesList = value; }
        }

        /// <summary>
        /// 指定したCSVファイルを読み込みます。
        /// </summary>
        /// <param name="fileName">読込むファイル名</param>
        /// <returns>ファイルの読込処理結果</returns>
        public bool LoadFile(string fileName)
        {
            try
            {

                // ファイルが存在しない場合
                if (!File.Exists(fileName))
                {
                    // This early return happens before any status or progress call, but the
                    // finally block still runs CallEndProgress.
                    AbstractCommon.OutputMessageBox(OutputMessage.FileNotFound);
                    return false;
                }

                CallWriteStatus(OutputMessage.CsvReadStart.GetMessage());

                // 前回情報
                if (CsvDatas != null)
                {
                    // The previous rows are released before the new file is read. The date range,
                    // CompaniesList and CsvSplitDatas keep their old values until this load
                    // reaches the points where it reassigns them.
                    CsvDatas.Clear();
                    CsvDatas = null;
                }

                List<String> csvSplitDatas = null;

                // ファイルをStreamReaderで文字コードを指定して開く
                using (TextReader reader = new StreamReader(fileName, Encoding.GetEncoding("SHIFT-JIS")))
                {
                    // 1行目の情報を初期化
                    string line = reader.ReadLine();

                    // 1行目の情報を格納
                    line = AdjustmentCsvLine(line);

                    // The header must be trimmed first because CompareTitles tests 旧結果 with an
                    // exact Equals, and trailing tabs or commas would make that comparison fail.
                    CsvTitleType fileType = CompareTitles(line);
                    if (fileType == CsvTitleType.その他)
                    {
                        AbstractCommon.OutputMessageBox(OutputMessage.FileTypeFailed);
                        CallWriteStatus(OutputMessage.CsvReadFail.GetMessage());
                        return false;
                    }
                    // CsvFileType must be set before SplitCsvDataLine runs, because that method
                    // reads its record-start pattern from CsvFileType.
                    this.CsvFileType = fileType;

                    CallWriteStatus(OutputMessage.CsvReadSplit.GetMessage());

                    // 読込んだCSVデータを1行(1データ)毎に分割したリストを取得
                    csvSplitDatas = SplitCsvDataLine(reader);

                    // CsvDatas holds the merged logical records with the header line excluded, and
                    // the report code later uses its count for progress.
                    this.CsvDatas = csvSplitDatas;

                    // プログラムが終了された場合は処理を終了
                    if (MainForm.ProgramDispose)
                    {
                        // When the program is shutting down, the load is abandoned and returns
                        // false without writing any status message.
                        return false;
                    }
                }

                // SplitCsvDataLine returns null after a read or regex error, and it has already
                // shown the message.
                if (csvSplitDatas == null)
                {
                    return false;
                }

                CallWriteStatus(OutputMessage.CsvReadAnalysis.GetMessage());

                int nyusatsubiIndex = this.CsvFileType.GetNyusatsubiColumnIndex();
                // The bidder column index can be negative for formats that have no bidder column,
                // and the aggregation below checks for that case.
                int osatsushaIndex = this.CsvFileType.GetOsatsushaColumnIndex();
                // These locals collect the results and are copied to the properties only after
                // every row succeeds, so an aborted load leaves the earlier values in place.
                DateTime biddingFromDate = DateTime.MaxValue;
                DateTime biddingToDate = DateTime.MinValue;
                Dictionary<String, Int32> companiesList = new Dictionary<String, Int32>();

                CsvSplitDatas = new List<List<String>>();

                // The progress bar runs from 0 to the record count and advances once per record
                // before that record is parsed.
                CallStartProgress(0, csvSplitDatas.Count);

                Int32 currentValue = 0;

                // データ行をカンマで分割
                foreach (var line in csvSplitDatas)
                {
                    currentValue++;
                    CallbackChangeProgress(currentValue);

                    // プログラムが終了された場合は処理を終了
                    if (MainForm.ProgramDispose)
                    {
                        return false;
                    }

                    // カンマ区切りのデータ行をListに格納
                    List<string> items = SplitCsvColumns(line);
                    if (items == null)
                    {
                        // A null result means SplitCsvColumns hit an exception, so the whole load
                        // fails and CsvSplitDatas is left partly filled.
                        return false;
                    }

                    // 次段処理用リストへ格納
                    CsvSplitDatas.Add(items);

                    // 入札日が存在する場合
                    if (items.Count > nyusatsubiIndex)
                    {
                        // 入札日
                        DateTime nyusatsubi;
                        // Blank or unparseable dates are skipped rather than failing the row. For
                        // rows with dates D1 < D2 < D3 in any order, the range ends as From = D1
                        // and To = D3.
                        if (DateTime.TryParse(items[nyusatsubiIndex], out nyusatsubi))
                        {
                            if (nyusatsubi < biddingFromDate)
                            {
                                biddingFromDate = nyusatsubi;
                            }
                            if (nyusatsubi > biddingToDate)
                            {
                                biddingToDate = nyusatsubi;
                            }
                        }
                    }

                    // 応札者・ＪＶが存在する場合
                    if (osatsushaIndex >= 0 && items.Count > osatsushaIndex)
                    {
                        // 応札者・ＪＶに含まれる企業を集計
                        Boolean isFirstYear = false;
                        // The Split branches below pass the same two separators in a different
                        // order. String.Split breaks on any character in the array regardless of
                        // order.
                        if ((this.CsvFileType.GetCsvVersionType() == CsvVersionType.New))
                        {
                            isFirstYear = true;
                        }
                        // This matches a value that ends in a bracketed number with ASCII or
                        // full-width brackets, digits and commas, and keeps only the text before
                        // the bracket. For example, "X（1,200）" becomes "X".
                        Regex matchRegex = new Regex(@"^(.*)[（\(][0-9,０-９]+?[\)）]$");
                        Regex jvRegex = new Regex(@"^(.*)ＪＶ$");
                        // Every column from the bidder index to the end of the row is treated as
                        // one bidder entry.
                        for (int innerIndex = osatsushaIndex; innerIndex < items.Count; innerIndex++)
                        {
                            string value = items[innerIndex];
                            // （　）内の文言を削除
                            if (matchRegex.Match(value).Success)
                            {
                                value = matchRegex.Replace(value, "$1");
                            }

                            // ＪＶの場合には、末尾のＪＶを削除
                            Match jvMatch = null;
                            Boolean jv = false;
                            // A trailing full-width ＪＶ marks a joint venture. For example, "A・BＪＶ"
                            // becomes "A・B" and is then split, so A and B are each counted once.
                            // Non-JV values are counted whole, even when they contain ・.
                            if ((jvMatch = jvRegex.Match(value)).Success)
                            {
                                value = jvMatch.Groups[1].Value.ToString();
                                jv = true;
                            }

                            String[] bunkatsu = null;
                            if (!jv)
                            {
                                bunkatsu = new String[] { value };
                            }
                            else if (isFirstYear)
                            {
                                bunkatsu = value.Split(new char[] { '、', '・' });
                            }
                            else
                            {
                                bunkatsu = value.Split(new char[] { '・', '、' });
                            }

                            foreach (var b in bunkatsu)
                            {
                                // Empty pieces are skipped, which covers empty columns and
                                // consecutive separators.
                                if (!String.IsNullOrEmpty(b))
                                {
                                    // Occurrences are counted, not rows, so a company listed twice
                                    // in one row adds 2.
                                    if (companiesList.ContainsKey(b))
                                    {
                                        companiesList[b]++;
                                    }
                                    else
                                    {
                                        companiesList.Add(b, 1);
                                    }
                                }
                            }
                        }
                    }
                }

                // 入札日の下限、上限をプロパティに保持
                this.BiddingFromDate = biddingFromDate;
                this.BiddingToDate = biddingToDate;
                // 指名願提出者、応札者・ＪＶリストをプロパティに保持
                this.CompaniesList = companiesList;
                
                CallWriteStatus(OutputMessage.CsvReadSuccess.GetMessage());
            }
            catch (Exception ex)
            {
                // On any exception the message is shown and CsvFileType is reset to その他 so callers
                // see an unknown format. The finally block ends progress on every return path.
                AbstractCommon.OutputMessageBox(ex);
                CallWriteStatus(OutputMessage.CsvReadFail.GetMessage());
                this.CsvFileType = CsvTitleType.その他;
                return false;
            }
            finally
            {
                CallEndProgress();
            }
            return true;
        }

        /// <summary>
        /// CSVの項目名を判定し、項目タイプを判定します。
        /// </summary>
        /// <param name="title">	判定対象となる項目名の文字列</param>
        /// <returns>						CSVの項目タイプ</returns>
        public CsvTitleType CompareTitles(String title)
        {
            // The first matching branch wins: 旧結果 needs an exact match and the other types only a
            // prefix match. If a header starts with more than one title, the order of the checks
            // decides its type.
            CsvTitleType csvTitleType = CsvTitleType.その他;

            // エラーが発生した場合には、本処理内エラーとして「その他」を返却し、
            // この処理の戻り値を見て呼出元で処理を行う。
            try
            {

                // 旧結果
                if (title.Equals(CsvTitleType.旧結果.GetTitle()))
                {
                    csvTitleType = CsvTitleType.旧結果;
                }

                // 旧統計
                else if (title.StartsWith(CsvTitleType.旧統計.GetTitle()))
                {
                    csvTitleType = CsvTitleType.旧統計;
                }

                // 旧指名
                else if (title.StartsWith(CsvTitleType.旧指名.GetTitle()))
                {
                    csvTitleType = CsvTitleType.旧指名;
                }

                // 旧公告
                else if (title.StartsWith(CsvTitleType.旧公告.GetTitle()))
                {
                    csvTitleType = CsvTitleType.旧公告;
                }

                // 新結果
                else if (title.StartsWith(CsvTitleType.新結果.GetTitle()))
                {
                    csvTitleType = CsvTitleType.新結果;
                }

                // 新指名
                else if (title.StartsWith(CsvTitleType.新指名.GetTitle()))
                {
                    csvTitleType = CsvTitleType.新指名;
                }

                // 新公告
                else if (title.StartsWith(CsvTitleType.新公告.GetTitle()))
                {
                    csvTitleType = CsvTitleType.新公告;
                }

            }
            catch (Exception ex)
            {
                // A null title throws when Equals is called on it and ends up here, shows the
                // message and returns その他.
                AbstractCommon.OutputMessageBox(ex);
                return CsvTitleType.その他;
            }
            return csvTitleType;
        }

        /// <summary>
        /// CSVフォーマットタイプに応じて、CSVの1行データを整形します。
        /// </summary>
        /// <param name="lineData">	整形するデータ行</param>
        /// <returns>					整形された1行データ</returns>
        public String AdjustmentCsvLine(string lineData)
        {
            // 処理結果格納用
            string sResult = "";

            try
            {
                // The lazy group followed by [\t、,]*$ removes every trailing tab, ideographic
                // comma and comma, including trailing empty columns. For example, "a,b,,\t"
                // becomes "a,b". A null input throws, shows a message and returns "".
                sResult = Regex.Replace(lineData, "^(.*?)[\t、,]*$",
                    "$1", RegexOptions.None);
            }
            catch (Exception ex)
            {
                AbstractCommon.OutputMessageBox(ex);
                return "";
            }
            return sResult;
        }

        /// <summary>
        /// 読込んだCSVデータを1行(1データ)毎に分割したリストを取得する。
        /// </summary>
        /// <param name="reader">	データが格納されているStreamReader</param>
        /// <returns>					指定したStreamReader以降のデータ</returns>
        public List<String> SplitCsvDataLine(TextReader reader)
        {

            // Stringのリスト
            List<string> list = new List<string>();

            try
            {
                // チェック用正規表現
                String dataLineCheck = CsvFileType.GetDataLineCheck();

                // CSVファイルから1行読み込む(文言の途中に改行があるものに対応するため)
                string line = "";
                string newline = "";

                // A physical line that matches the format's pattern starts a new record, and any
                // other line is appended to the current record with no separator, which rejoins
                // fields broken by embedded newlines. For example, lines "R1", "x", "R2", where R1
                // and R2 match, give the records "R1x" and "R2".
                while ((newline = reader.ReadLine()) != null)
                {
                    if (Regex.IsMatch(newline, dataLineCheck))
                    {
                        // A blank accumulated record is dropped, including the initial empty
                        // string before the first match. Any lines read before the first matching
                        // line are concatenated and still emitted if they are not blank.
                        if (!"".Equals(line.Trim()))
                        {
                            list.Add(AdjustmentCsvLine(line));
                        }
                        line = newline;
                    }
                    else
                    {
                        line += newline;
                    }
                }

                // The last record has no following match to flush it, so it is added after the
                // loop ends.
                if (!"".Equals(line.Trim()))
                {
                    list.Add(AdjustmentCsvLine(line));
                }
            }
            catch (Exception ex)
            {
                // On any error the partly built list is discarded, and the caller receives null.
                AbstractCommon.OutputMessageBox(ex);
                // 取得したリストをすべて破棄
                return null;
            }

            return list;
        }

        /// <summary>
        /// 列単位のCSVデータ行を、カンマで区切って分割したリストを取得する。
        /// </summary>
        /// <param name="line">列単位のCSVデータ行</param>
        /// <returns>分割したリスト</returns>
        public List<String> SplitCsvColumns(string line)
        {
            List<string> splitList = new List<string>();

            // quotedField matches a whole quoted fragment, quoteOpened matches a fragment that
            // opens a quote without closing it, and quoteClosed matches a fragment that ends in a
            // quote.
            Regex quotedField = new Regex("^\"(.*)\"$");
            Regex quoteOpened = new Regex("^\"(.*[^\"])$");
            Regex quoteClosed = new Regex("^(.*)\"$");

            try
            {
                char[] separator = { ',' };
                // The line is split on every comma first, and quoted pieces are glued back
                // together below. For example, a,"b,c",d gives the fragments a | "b | c" | d and
                // ends as [a, b,c, d].
                string[] fragments =
                    line.Split(separator);

                string str = "";
                Boolean embedded = false;

                foreach (string s in fragments)
                {
                    if (!embedded)
                    {
                        Match om = null;
                        // 埋込済みでないかつ、"〜"の場合
                        if ((om = quotedField.Match(s)).Success)
                        {
                            // The outer quotes are removed, but doubled quotes inside the field
                            // are kept as they are.
                            splitList.Add(om.Groups[1].ToString());
                        }
                        // 埋込済みでないかつ、"〜の場合
                        else if ((om = quoteOpened.Match(s)).Success)
                        {
                            // The fragment opens a quoted field that continues in later fragments,
                            // so its text is buffered until a fragment ending in a quote arrives.
                            str = om.Groups[1].ToString();
                            embedded = true;
                        }
                        // 埋込済みでないかつ、""の場合
                        else if ("\"\"".Equals(s))
                        {
                            splitList.Add("");
                        }
                        else
                        {
                            splitList.Add(s);
                        }
                    }
                    else
                    {
                        Match cm = null;
                        // 埋込み済みかつ、〜"の場合
                        if ((cm = quoteClosed.Match(s)).Success)
                        {
                            // Each comma consumed by the initial Split is restored between the
                            // joined pieces.
                            str = str + "," + cm.Groups[1].ToString();
                            splitList.Add(str);
                            str = "";
                            embedded = false;
                        }
                        else
                        {
                            str = str + "," + s;
                        }
                    }
                }

                // If a quote is never closed, the buffered text becomes the last field with its
                // opening quote already removed.
                if (embedded && !"".Equals(str))
                {
                    splitList.Add(str);
                }
            }
            catch (Exception ex)
            {
                // A null line throws on Split, so the method returns null and LoadFile then fails.
                AbstractCommon.OutputMessageBox(ex);
                return null;
            }

            return splitList;
        }
    }
}
