/*
 * Builds an Excel summary of one company group, with one row per company and column blocks per
 * orderer category. CreateHachushaGroupBetsuShukeiHyo needs a prior successful
 * CsvProcess.LoadFile, because it sizes progress from that singleton. It then runs
 * NewSampling.GetData for the group and, if data exists, calls
 * CreateHachushaGroupBetsuShukeiHyoExcelFile. That method lays out the headers and the company
 * rows, adds each sample's win count, win amount and bid count into the block chosen from its
 * orderer code and into the 合計 block, then styles, saves, moves and opens the workbook.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using ExcelCreator;

namespace 入札探偵
{
    /// <summary>
    /// A named company group. CompanyNames decides which companies get rows in the report and in
    /// what order.
    /// </summary>
    public class Group
    {
        /// <summary>
        /// This is the group's label, returned by DisplayName and shown in the no-data message.
        /// </summary>
        public String Name;
        /// <summary>
        /// Each name gets its own sheet row in list order, and samples for companies that are not
        /// listed are not written anywhere.
        /// </summary>
        public List<String> CompanyNames = new List<String>();

        public Group()
        {
        }

        public Group(String name)
        {
            this.Name = name;
        }

        public string DisplayName
        {
            get { return Name; }
        }
    }

    /// <summary>
    /// 発注者グループ別集計表作成処理を定義したReportAbstractを継承したクラスです。
    /// </summary>
    public class ReportCreateHachushaGroupBetsuShukeiHyo : ReportAbstract
    {
        /// <summary>
        /// 集計対象発注者グループ
        /// </summary>
        private Group _group;

        /// <summary>
        /// 集計対象発注者グループを保持します。
        /// </summary>
        public Group Group
        {
            get { return _group; }
            set { _group = value; }
        }

        /// <summary>
        /// 発注者グループ別集計表を作成します。
        /// </summary>
        /// <param name="menu">	画面インスタンス</param>
        /// <param name="group">    集計対象となる発注者グループ</param>
        /// <returns>作成処理結果</returns>
        public Boolean CreateHachushaGroupBetsuShukeiHyo(NewMenu menu, Group group)
        {
            try
            {
                MainForm = menu;
                this.Group = group;

                StatusWrite(OutputMessage.ShukeiHyoInitialize.GetMessage("発注者グループ別集計表"));

                // シングルトンコンポーネント取得
                this.CsvProcess = 入札探偵.CsvProcess.getInstance();

                // 進捗ステータス初期化
                ProgressStart(1, CsvProcess.CsvDatas.Count());

                // 1stデータ取得
                StatusWrite(OutputMessage.ShukeiHyo1stProcess.GetMessage("発注者グループ別集計表"));

                NewSampling ns = new NewSampling();
                ns.MainForm = MainForm;

                // サンプリング処理を行う
                List<NewSample> samplingList = ns.GetData(group, 1);
                if (samplingList == null)
                {
                    // A null result means sampling failed, and this method returns false without
                    // adding a message of its own.
                    return false;
                }

                // サンプリングしたデータが存在しない場合は処理を終了する
                if (samplingList.Count() == 0)
                {
                    // An empty result is reported with the group's display name before returning
                    // false.
                    AbstractCommon.OutputMessageBox(OutputMessage.ShukeiDataNotFound, group.DisplayName);
                    return false;
                }

                // 2ndデータ取得
                StatusWrite(OutputMessage.ShukeiHyo2ndProcess.GetMessage("発注者グループ別集計表"));

                // サンプリングした情報を格納し発注者グループ別集計表を出力
                if (!CreateHachushaGroupBetsuShukeiHyoExcelFile(ns, group))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                AbstractCommon.OutputMessageBox(ex);
                return false;
            }
            finally
            {
                ProgressEnd();
            }
            return true;
        }

        /// <summary>
        /// 発注者グループ別集計表を出力する。
        /// </summary>
        /// <param name="samplingList">	対象となるサンプリングリスト</param>
        /// <param name="group">	集計対象となる発注者グループ</param>
        /// <returns>出力処理結果</returns>
        public Boolean CreateHachushaGroupBetsuShukeiHyoExcelFile(NewSampling samplingList, Group group)
        {
            try
            {

                // シングルトンインスタンスの生成
                CsvProcess csvProcess = 入札探偵.CsvProcess.getInstance();

                // 旧フォーマットか新フォーマットか
                CsvVersionType csvVersionType = csvProcess.CsvFileType.GetCsvVersionType();

                // The form's component container is reused when it exists, and otherwise a new
                // Container is made for the XlsCreator.
                IContainer iContainer = MainForm.Container;

                if (iContainer == null)
                {
                    iContainer = new Container();
                }

                using (XlsCreator xlsCreator = new XlsCreator(iContainer))
                {
                    // The samples are read from the NewSampling instance's SamplingData and
                    // ordered by orderer code, and the sums below do not depend on that order.
                    NewSample[] sortSample = (samplingList.SamplingData
                        .OrderBy(d => d.HachuushaCode))
                        .ToArray();

                    string outputFile = Common.GetOutputFile("発注者グループ別集計表", "");
                    xlsCreator.OpenBook(outputFile, "");

                    xlsCreator.SheetNo = 1;

                    xlsCreator.Size(xlOrientation.Portrait, PaperKind.A4);
                    xlsCreator.DefFontPoint = 10;

                    Int32 startRow = 0;
                    Int32 devCol = 0;

                    // In Pos, the first argument selects the column and the second the row. This
                    // sets the width of the name column 0, and the three columns after it get
                    // widths for count, amount and count.
                    xlsCreator.Pos(0, 0).ColWidth = 23.0;
                    xlsCreator.Pos(1, 0).ColWidth = 5.71;
                    xlsCreator.Pos(2, 0).ColWidth = 11.00;
                    xlsCreator.Pos(3, 0).ColWidth = 5.71;

                    xlsCreator.Pos(0, 0).Str = "発注者名";
                    xlsCreator.Pos(0, 0).Attr.PosHorz = xlPosHorz.xlCenter;
                    xlsCreator.Pos(0, 0).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);
                    xlsCreator.Pos(0, 0).Attr.FontStyle = xlFontStyle.Bold;

                    xlsCreator.Pos(0, 2).Str = "企業名";
                    xlsCreator.Pos(0, 2).Attr.PosHorz = xlPosHorz.xlCenter;
                    // The "企業名" heading box covers rows 1 to 2 of column 0, under the "発注者名"
                    // header in row 0.
                    xlsCreator.Pos(0, 1, 0, 2).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);
                    xlsCreator.Pos(0, 1, 0, 2).Attr.FontStyle = xlFontStyle.Bold;

                    startRow = 1;
                    // Each call writes a three-column block header, starting at columns 1, 4, 7,
                    // 10 and 13. The same offsets of 0, 1 and 2 inside a block later receive win
                    // count, win amount and bid count.
                    MakeOrdererGroupTitle(xlsCreator, startRow, "合計");
                    startRow += 3;
                    MakeOrdererGroupTitle(xlsCreator, startRow, "都・県（計）");
                    startRow += 3;
                    MakeOrdererGroupTitle(xlsCreator, startRow, "区・市（計）");
                    startRow += 3;
                    MakeOrdererGroupTitle(xlsCreator, startRow, "町・村・その他（計）");
                    startRow += 3;
                    MakeOrdererGroupTitle(xlsCreator, startRow, "国・公団・事業団（計）");

                    // 合計行フラグ
                    Int32 flgTOTAL = startRow + 2;

                    // 企業名を列名に設定
                    devCol = 3;
                    // Company rows start at row 3 and take two rows each: the name row and a
                    // "うちＪＶ" row for joint-venture amounts. With two names, the rows are 3, 4, 5
                    // and 6, and endCol ends as 7, the totals row.
                    for (Int32 i = 0; i < group.CompanyNames.Count; i++)
                    {
                        // The loop stops adding companies once the row index reaches 65535, so any
                        // later names get no row.
                        if (devCol >= 65535)
                        {
                            break;
                        }
                        // 企業名
                        String key = group.CompanyNames[i];

                        xlsCreator.Pos(0, devCol).Str = key;
                        xlsCreator.Pos(0, devCol + 1).Str = "うちＪＶ";
                        xlsCreator.Pos(0, devCol + 1).Attr.PosHorz = xlPosHorz.xlRight;
                        xlsCreator.Pos(0, devCol + 1).Attr.BackColor = xlColor.Coral;
                        devCol += 2;
                    }
                    // 合計列
                    Int32 endCol = devCol;
                    xlsCreator.Pos(0, endCol).Str = "合計";

                    startRow = 0;
                    // Inside each block, the count columns use the general format and the amount
                    // column uses a thousands separator, from row 3 down to the totals row. Each
                    // step of 3 moves to the next block: columns 1 to 3, then 4 to 6, and so on up
                    // to 13 to 15.
                    xlsCreator.Pos(1, 3, 1, endCol).Attr.Format = "G/標準";
                    xlsCreator.Pos(2, 3, 2, endCol).Attr.Format = "#,##0";
                    xlsCreator.Pos(3, 3, 3, endCol).Attr.Format = "G/標準";
                    startRow += 3;
                    xlsCreator.Pos(startRow + 1, 3, startRow + 1, endCol).Attr.Format = "G/標準";
                    xlsCreator.Pos(startRow + 2, 3, startRow + 2, endCol).Attr.Format = "#,##0";
                    xlsCreator.Pos(startRow + 3, 3, startRow + 3, endCol).Attr.Format = "G/標準";
                    startRow += 3;
                    xlsCreator.Pos(startRow + 1, 3, startRow + 1, endCol).Attr.Format = "G/標準";
                    xlsCreator.Pos(startRow + 2, 3, startRow + 2, endCol).Attr.Format = "#,##0";
                    xlsCreator.Pos(startRow + 3, 3, startRow + 3, endCol).Attr.Format = "G/標準";
                    startRow += 3;
                    xlsCreator.Pos(startRow + 1, 3, startRow + 1, endCol).Attr.Format = "G/標準";
                    xlsCreator.Pos(startRow + 2, 3, startRow + 2, endCol).Attr.Format = "#,##0";
                    xlsCreator.Pos(startRow + 3, 3, startRow + 3, endCol).Attr.Format = "G/標準";
                    startRow += 3;
                    xlsCreator.Pos(startRow + 1, 3, startRow + 1, endCol).Attr.Format = "G/標準";
                    xlsCreator.Pos(startRow + 2, 3, startRow + 2, endCol).Attr.Format = "#,##0";
                    xlsCreator.Pos(startRow + 3, 3, startRow + 3, endCol).Attr.Format = "G/標準";


                    String area = null;
                    // 発注者コードの上2桁から、該当の企業一覧に存在しない企業については、スルーしている。
                    foreach (NewSample ns in sortSample)
                    {
                        // 都道府県を取得
                        if (area == null)
                        {
                            // area is filled only from the first sample whose code parses. Codes
                            // 00 and 90 map to the last entry of Const.Area.
                            String prefecture = ns.HachuushaCode.Substring(1, 2);
                            Int32 prefectureValue = 0;
                            if (Int32.TryParse(prefecture, out prefectureValue))
                            {
                                if (prefectureValue == 0 || prefectureValue == 90)
                                {
                                    prefectureValue = Const.Area.Length - 1;
                                }
                                area = Const.Area[prefectureValue];
                            }
                        }

                        // 行番号
                        Int32 row = 10;
                        // The variable row holds the first column of the target block. Characters
                        // 2 and 3 equal to 00 or 90 give column 13. Otherwise, characters 4 and 5
                        // equal to 01 give column 4, and 02 or the prefix 1306 give column 7. Any
                        // other code defaults to column 10. For example, a code "X1306…" goes to
                        // column 7.
                        switch (ns.HachuushaCode.Substring(1, 2))
                        {
                            case "00":
                            case "90":
                                row = 13;
                                break;
                            default:
                                switch (ns.HachuushaCode.Substring(3, 2))
                                {
                                    case "01":
                                        row = 4;
                                        break;
                                    case "02":
                                        row = 7;
                                        break;
                                    default:
                                        if (ns.HachuushaCode.Substring(1, 4) == "1306")
                                        {
                                            row = 7;
                                        }
                                        break;
                                }
                                break;
                        }

                        if (row > 0)
                        {
                            // 発注者
                            for (Int32 i = 3; i < endCol; i += 2)
                            {
                                // A sample is matched to a company row by exact name comparison
                                // with the text in column 0. Samples with no matching name add
                                // nothing, and a duplicated name only fills its first row.
                                if (xlsCreator.Pos(0, i).Str == ns.Gyousha)
                                {
                                    // Each matched sample is added to its category block and to
                                    // the 合計 block in columns 1 to 3, both on the company row and
                                    // on the totals row. The amount is added only when the win
                                    // count is nonzero.
                                    xlsCreator.Pos(row + 0, i + 0).Long += ns.RakusatsuKaisu;
                                    xlsCreator.Pos(row + 1, i + 0).Double += (ns.RakusatsuKaisu == 0 ? 0 : (double)ns.Kingaku);
                                    xlsCreator.Pos(row + 2, i + 0).Long += ns.OusatsuKaisu;
                                    xlsCreator.Pos(1, i + 0).Long += ns.RakusatsuKaisu;
                                    xlsCreator.Pos(2, i + 0).Double += (ns.RakusatsuKaisu == 0 ? 0 : (double)ns.Kingaku);
                                    xlsCreator.Pos(3, i + 0).Long += ns.OusatsuKaisu;

                                    xlsCreator.Pos(row + 0, endCol).Long += ns.RakusatsuKaisu;
                                    xlsCreator.Pos(row + 1, endCol).Double += (ns.RakusatsuKaisu == 0 ? 0 : (double)ns.Kingaku);
                                    xlsCreator.Pos(row + 2, endCol).Long += ns.OusatsuKaisu;
                                    xlsCreator.Pos(1, endCol).Long += ns.RakusatsuKaisu;
                                    xlsCreator.Pos(2, endCol).Double += (ns.RakusatsuKaisu == 0 ? 0 : (double)ns.Kingaku);
                                    xlsCreator.Pos(3, endCol).Long += ns.OusatsuKaisu;

                                    // JVでない場合は次のデータへ
                                    if (!ns.JV)
                                    {
                                        // Non-JV samples stop here, after the company row and the
                                        // totals row are updated.
                                        break;
                                    }

                                    // 発注者のＪＶ
                                    xlsCreator.Pos(row + 0, i + 1).Long += ns.RakusatsuKaisu;
                                    xlsCreator.Pos(row + 1, i + 1).Double += (ns.RakusatsuKaisu == 0 ? 0 : (double)ns.Kingaku);
                                    xlsCreator.Pos(row + 2, i + 1).Long += ns.OusatsuKaisu;
                                    xlsCreator.Pos(1, i + 1).Long += ns.RakusatsuKaisu;
                                    xlsCreator.Pos(2, i + 1).Double += (ns.RakusatsuKaisu == 0 ? 0 : (double)ns.Kingaku);
                                    xlsCreator.Pos(3, i + 1).Long += ns.OusatsuKaisu;
                                    break;
                                }
                            }
                        }
                    }

                    // 列外名
                    xlsCreator.Pos(0, 0, flgTOTAL, 2).Attr.BackColor = xlColor.LightBlue;

                    for (Int32 i = 3; i < endCol; i += 2)
                    {
                        // Every "うちＪＶ" row is shaded coral across the full width so that JV shares
                        // stand out from the company totals.
                        xlsCreator.Pos(0, i + 1, flgTOTAL, i + 1).Attr.BackColor = xlColor.Coral;
                    }

                    // 枠線一括
                    xlsCreator.Pos(0, 3, flgTOTAL, endCol).Attr.Box(
                        xlBoxType.Grid,
                        xlLineStyle.Hair);
                    // The border calls run in order, and each later call redraws its lines over
                    // the earlier ones. A hairline grid is drawn first, then thin horizontal and
                    // vertical lines over the data rows, then a thin outer box around the whole
                    // table.
                    xlsCreator.Pos(0, 3, flgTOTAL, endCol).Attr.Box(
                        xlBoxType.Horizontal,
                        xlLineStyle.Thin);
                    xlsCreator.Pos(0, 3, flgTOTAL, endCol).Attr.Box(
                        xlBoxType.Vertical,
                        xlLineStyle.Thin);
                    // After this thin outer box, the 合計 block in columns 1 to 3 gets a double-line
                    // box, so the overall totals stand apart from the category blocks.
                    xlsCreator.Pos(0, 0, flgTOTAL, endCol).Attr.Box(
                        xlBoxType.Box,
                        xlLineStyle.Thin);
                    // 延伸線
                    xlsCreator.Pos(1, 0, 3, endCol).Attr.Box(
                        xlBoxType.Box,
                        xlLineStyle.Double);

                    // 見出し行
                    xlsCreator.Pos(0, 3, 0, endCol).Attr.FontStyle = xlFontStyle.Bold;

                    // The centre of the header shows the bidding date range that the last LoadFile
                    // stored on the CsvProcess singleton.
                    xlsCreator.Header("入札探偵 発注者グループ別集計表",
                        $"入札日:{csvProcess.BiddingFromDate.ToString("yyyy/MM/dd")}～{csvProcess.BiddingToDate.ToString("yyyy/MM/dd")}",
                        "単位千円");
                    // &D and &P/&N are Excel header and footer codes that print the date and the
                    // page number out of the total pages.
                    xlsCreator.Footer("&D", "公共工事入札情報サイト：『入札ネット』", "&P/&N");

                    // CloseBook(true) saves the workbook before the file is moved.
                    xlsCreator.CloseBook(true);

                    string temporaryFilePath = Common.MoveTemporaryFile(outputFile, "発注者グループ別集計表");
                    // An empty path from MoveTemporaryFile skips opening the report, and the
                    // method still returns true.
                    if (!"".Equals(temporaryFilePath))
                    {
                        Common.FileOpen(temporaryFilePath);
                    }
                }

            }
            catch (Exception ex)
            {
                AbstractCommon.OutputMessageBox(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The parameter x is the first column of a three-column block. The title is merged across
        /// row 0 of those columns, the labels "落札回数", "落札金額" and "応札回数" go in rows 1 to 2, and the
        /// widths 5.71, 11 and 5.71 fit the count, amount and count data written at offsets 0, 1
        /// and 2.
        /// </summary>
        private void MakeOrdererGroupTitle(XlsCreator xlsCreator, Int32 x, String title)
        {
            xlsCreator.Pos(x, 0, x + 2, 0).Str = title;
            xlsCreator.Pos(x, 0, x + 2, 0).Attr.Joint = true;
            xlsCreator.Pos(x, 0, x + 2, 0).Attr.PosHorz = xlPosHorz.xlCenter;
            xlsCreator.Pos(x, 0, x + 2, 0).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);
            xlsCreator.Pos(x, 0).ColWidth = 5.71;
            xlsCreator.Pos(x + 1, 0).ColWidth = 11.00;
            xlsCreator.Pos(x + 2, 0).ColWidth = 5.71;

            xlsCreator.Pos(x, 1).Str = "落札";
            xlsCreator.Pos(x, 1).Attr.PosHorz = xlPosHorz.xlCenter;
            xlsCreator.Pos(x, 2).Str = "回数";
            xlsCreator.Pos(x, 2).Attr.PosHorz = xlPosHorz.xlCenter;
            xlsCreator.Pos(x, 1, x, 2).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);

            xlsCreator.Pos(x + 1, 2).Str = "落札金額";
            xlsCreator.Pos(x + 1, 2).Attr.PosHorz = xlPosHorz.xlCenter;
            xlsCreator.Pos(x + 1, 1, x + 1, 2).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);

            xlsCreator.Pos(x + 2, 1).Str = "応札";
            xlsCreator.Pos(x + 2, 1).Attr.PosHorz = xlPosHorz.xlCenter;
            xlsCreator.Pos(x + 2, 2).Str = "回数";
            xlsCreator.Pos(x + 2, 2).Attr.PosHorz = xlPosHorz.xlCenter;
            xlsCreator.Pos(x + 2, 1, x + 2, 2).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);

            xlsCreator.Pos(x, 0, x + 2, 2).Attr.FontStyle = xlFontStyle.Bold;
        }
    }
}
