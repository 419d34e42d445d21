/*
 * Builds the 工事案件別受注・応札一覧 Excel sheet for one company group. The entry method loads sample data
 * through NewSampling, reports progress and status, and hands the data to the sheet builder. The
 * sheet lists one row per project with orderer, date, name, site, winner and amount, then one
 * narrow column per group company marked ● for a win or ○ for a bid, and a final 応札者 column
 * listing the bidders. The builder takes its company list from the Group property, which the entry
 * method sets before calling it. The two conversion methods translate between Excel column widths
 * and pixels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Drawing.Printing;
using System.ComponentModel;

using ExcelCreator;

namespace 入札探偵
{
    public class ReportCreateKojiAnkenBetsuJuchuOsatsuListShukeiHyo : ReportAbstract
    {
        private Group _group;
        public Group Group
        {
            get
            {
                return _group;
            }
            set
            {
                _group = value;
            }
        }

        /// <summary>
        /// 工事案件別受注応札一覧集計表を作成します
        /// </summary>
        /// <param name="menu">呼出元フォーム</param>
        /// <param name="group">集計対象企業グループ</param>
        public bool CreateKojiAnkenBetsuJuchuOsatsuListShukeiHyo(NewMenu menu, Group group)
        {
            // Every outcome passes through the finally block, so the progress bar is closed
            // whether sampling fails, finds nothing or throws.
            try
            {
                this.MainForm = menu;
                this.Group = group;

                // 初期化
                StatusWrite(OutputMessage.ShukeiHyoInitialize.GetMessage("工事案件別受注応札一覧"));

                // ファイルデータ
                CsvProcess = CsvProcess.getInstance();

                // プログレスバーの表示（総ステップ数、総処理件数を指定）
                ProgressStart(1, CsvProcess.CsvDatas.Count());

                // 1次集計処理
                StatusWrite(OutputMessage.ShukeiHyo1stProcess.GetMessage("工事案件別受注応札一覧"));

                NewSampling samplingList = new NewSampling();
                samplingList.MainForm = MainForm;
                // A null result ends the report with no further message here, while an empty list
                // shows a not-found message with the group's display name.
                List<NewSample> newSampleList = samplingList.GetData(group, 1);
                if (newSampleList == null) return false;

                if (newSampleList.Count() == 0)
                {
                    // 該当するデータがありませんでした
                    OutputMessageBox(OutputMessage.ShukeiDataNotFound, group.DisplayName);
                    return false;
                }

                // 2次集計処理
                StatusWrite(OutputMessage.ShukeiHyo2ndProcess.GetMessage("工事案件別受注応札一覧"));

                // 印刷処理
                if (!CreateKojiAnkenBetsuJuchuOsatsuListShukeiHyoExcelFile(samplingList, group)) return false;

            }
            catch (Exception e)
            {
                // Exceptions from any step become a message box and a false result instead of
                // propagating.
                OutputMessageBox(e);
                return false;
            }
            finally
            {
                ProgressEnd();
            }

            return true;

        }

        /// <summary>
        /// 工事案件別受注応札一覧集計表ファイルを出力します。
        /// </summary> 
        public bool CreateKojiAnkenBetsuJuchuOsatsuListShukeiHyoExcelFile(NewSampling samplingList, Group group)
        {
            try
            {
                CsvProcess csvProcess = CsvProcess.getInstance();
                CsvTitleTypeExt.GetCsvVersionType(csvProcess.CsvFileType);

                // The spreadsheet component needs a container; a fresh one is used when the form
                // has none.
                System.ComponentModel.IContainer container = MainForm.Container;
                if (container == null) container = new System.ComponentModel.Container();
                using (XlsCreator xlsCreator = new ExcelCreator.XlsCreator(container))
                {
                    Group targetGroup = this.Group;

                    // Sorting by orderer code, then bid date, then project name puts each
                    // project's per-company records next to each other, which the row loop relies
                    // on since it starts a new row only when KoujiKenmei differs from the previous
                    // item.
                    NewSample[] list = samplingList.SamplingData
                        .OrderBy(d => d.HachuushaCode)
                        .ThenBy(d => d.NyusatsuBi)
                        .ThenBy(d => d.KoujiKenmei).ToArray();

                    // Excelブックのオープンと基本設定
                    string outputFilename = Common.GetOutputFile("工事案件別受注・応札一覧", "");
                    xlsCreator.OpenBook(outputFilename, "");
                    xlsCreator.SheetNo = 1;
                    xlsCreator.Size(xlOrientation.Portrait, PaperKind.A4);
                    xlsCreator.DefFontPoint = 9;

                    int w = 0;
                    int l = 0;

                    // Columns 0 to 5 hold the project details; column 6 is a narrow unlabeled
                    // spacer left outside both bordered blocks, and company columns begin at 7.
                    xlsCreator.Pos(0, 0).ColWidth = 18.67;
                    xlsCreator.Pos(1, 0).ColWidth = 11.33;
                    xlsCreator.Pos(2, 0).ColWidth = 26.67;
                    xlsCreator.Pos(3, 0).ColWidth = 18.67;
                    xlsCreator.Pos(4, 0).ColWidth = 18.67;
                    xlsCreator.Pos(5, 0).ColWidth = 10.83;
                    xlsCreator.Pos(6, 0).ColWidth = 2.67;

                    xlsCreator.Pos(0, 0).Str = "発注者名";
                    xlsCreator.Pos(1, 0).Str = "入札日";
                    xlsCreator.Pos(2, 0).Str = "工事件名";
                    xlsCreator.Pos(3, 0).Str = "工事場所";
                    xlsCreator.Pos(4, 0).Str = "落札者";
                    xlsCreator.Pos(5, 0).Str = "落札金額";

                    xlsCreator.Pos(0, 0, 6, 0).Attr.PosHorz = xlPosHorz.xlCenter;
                    xlsCreator.Pos(0, 0, 6, 0).Attr.PosVert = xlPosVert.Top;

                    w = 7;
                    // With this cap at most 248 companies get columns, numbered 7 through 254.
                    for (int i = 0; i < targetGroup.CompanyNames.Count; i++)
                    {
                        // The .xls format holds 256 columns. Column 255 is kept for 応札者, so
                        // companies that would reach it get no header and no mark.
                        if (w >= 255) break; // 列数256制限に到達

                        string companyName = targetGroup.CompanyNames[i];
                        xlsCreator.Pos(w, 0).Str = companyName;
                        xlsCreator.Pos(w, 0).ColWidth = 2.67;
                        xlsCreator.Pos(w, 0).Attr.PosTurn = xlPosTurn.Up45;
                        xlsCreator.Pos(w, 0).Attr.PosHorz = xlPosHorz.xlCenter;
                        xlsCreator.Pos(w, 0).Attr.PosVert = xlPosVert.Top;
                        xlsCreator.Pos(w, 0).Attr.FontStyle = xlFontStyle.Bold;

                        w = w + 1;
                    }

                    // l1 is the 応札者 column, just after the last company column; with 3 companies
                    // it is 10, and l1 - 7 is the number of companies actually given a column.
                    int l1 = w;
                    int fixedWidth = 293;

                    xlsCreator.Pos(l1, 0).ColWidth = ConvertPixelToExcelColumnWidth(fixedWidth);
                    xlsCreator.Pos(l1, 0).Str = "応札者";
                    xlsCreator.Pos(l1, 0).Attr.FontPoint = 10;
                    xlsCreator.Pos(l1, 0).Attr.PosHorz = xlPosHorz.xlCenter;
                    xlsCreator.Pos(l1, 0).Attr.PosVert = xlPosVert.Top;
                    xlsCreator.Pos(l1, 0).Attr.OverReturn = true;

                    // 「応札者」列のサイズをシート印刷可能域にあわせて動的に変更
                    if (targetGroup.CompanyNames.Count >= 9)
                    {
                        // Nine or more companies fix 応札者 at 125 pixels, which converts to width
                        // 20.0.
                        xlsCreator.Pos(l1, 0).ColWidth = ConvertPixelToExcelColumnWidth(125);
                    }
                    else
                    {
                        // Otherwise each company beyond the first takes 21 pixels off 293: 8
                        // companies give 146 pixels, remainder 3 after removing 5, so width 23 +
                        // 0.50 = 23.5; a group with no companies gets 314 pixels, width 51.5.
                        int _pixelOffset = (targetGroup.CompanyNames.Count - 1) * 21;
                        double _w = ConvertPixelToExcelColumnWidth(fixedWidth - _pixelOffset);
                        xlsCreator.Pos(l1, 0).ColWidth = _w;
                    }

                    // Holds the previous item's project name; starting from an empty string means
                    // the first item opens row 1 unless its own name is also empty.
                    string beforeKoujiKenmei = "";


                    // w is reused as the target column for marks; l is the current row, with row 0
                    // the header.
                    w = 7;
                    l = 0;

                    foreach (NewSample item in list)
                    {
                        // Only the first record of a project writes the detail cells; later
                        // records with the same name add marks to the same row.
                        if (item.KoujiKenmei != beforeKoujiKenmei)
                        {
                            l = l + 1;
                            xlsCreator.Pos(0, l).Str = item.Hachuusha;
                            xlsCreator.Pos(0, l).Attr.PosHorz = xlPosHorz.xlCenter;
                            xlsCreator.Pos(0, l).Attr.PosVert = xlPosVert.Top;

                            xlsCreator.Pos(1, l).Str = item.NyusatsuBi;
                            xlsCreator.Pos(1, l).Attr.PosHorz = xlPosHorz.xlCenter;
                            xlsCreator.Pos(1, l).Attr.PosVert = xlPosVert.Top;
                            xlsCreator.Pos(1, l).Attr.Format = "YYYY/MM/DD";

                            xlsCreator.Pos(2, l).Attr.PosVert = xlPosVert.Top;
                            xlsCreator.Pos(2, l).Str = item.KoujiKenmei;

                            xlsCreator.Pos(3, l).Attr.PosVert = xlPosVert.Top;
                            xlsCreator.Pos(3, l).Str = item.KoujiBasho;

                            xlsCreator.Pos(4, l).Attr.PosVert = xlPosVert.Top;
                            xlsCreator.Pos(4, l).Str = item.Rakusatsusha;

                            xlsCreator.Pos(5, l).Attr.PosVert = xlPosVert.Top;
                            xlsCreator.Pos(5, l).Long = (int)item.RakusatsuKingaku;
                            xlsCreator.Pos(5, l).Attr.Format = "#,###";

                            // The regex removes any trailing 、 separators, so "A、B、、" becomes
                            // "A、B".
                            xlsCreator.Pos(l1, l).Str = Regex.Replace(item.Ousatsusha, @"^(.*?)[、]*$",
                                @"$1");

                            // 高さを揃えるためにデフォルトの書式設定を初期化する
                            xlsCreator.Pos(0, l, l1, l).Attr.PosVert = xlPosVert.Top;
                            xlsCreator.Pos(0, l, l1, l).Attr.OverReturn = true;
                            // The row-wide setting above turns on wrapping for every cell, so the
                            // date cell is switched back off afterwards; reversing these two lines
                            // would leave dates wrapping.
                            xlsCreator.Pos(1, l).Attr.OverReturn = false;

                            beforeKoujiKenmei = item.KoujiKenmei;
                        }

                        // Only companies that received a column are checked, and the first exact
                        // name match wins.
                        for (int j = 0; j < l1 - 7; j++)
                        {
                            string companyName = targetGroup.CompanyNames[j];
                            if (item.Gyousha == companyName)
                            {
                                w = 7 + j;
                                // A win (nonzero RakusatsuKaisu) is marked ● ahead of a bid
                                // (nonzero OusatsuKaisu) marked ○; if both counts are zero the
                                // cell stays empty but is still centred.
                                if (item.RakusatsuKaisu != 0)
                                {
                                    xlsCreator.Pos(w, l).Str = "●";
                                }
                                else if (item.OusatsuKaisu != 0)
                                {
                                    xlsCreator.Pos(w, l).Str = "○";
                                }
                                xlsCreator.Pos(w, l).Attr.PosHorz = xlPosHorz.xlCenter;
                                break;
                            }
                        }
                    }

                    // l2 is the last row written, which bounds the borders below.
                    int l2 = l;

                    // Both blocks get thin inner vertical and horizontal lines and then an
                    // outline, leaving spacer column 6 without borders.
                    xlsCreator.Pos(0, 0, 5, l2).Attr.Box(xlBoxType.Left, xlLineStyle.Thin);
                    xlsCreator.Pos(0, 0, 5, l2).Attr.Box(xlBoxType.Right, xlLineStyle.Thin);
                    xlsCreator.Pos(0, 0, 5, l2).Attr.Box(xlBoxType.Horizontal, xlLineStyle.Thin);

                    xlsCreator.Pos(7, 0, l1, l2).Attr.Box(xlBoxType.Left, xlLineStyle.Thin);
                    xlsCreator.Pos(7, 0, l1, l2).Attr.Box(xlBoxType.Right, xlLineStyle.Thin);
                    xlsCreator.Pos(7, 0, l1, l2).Attr.Box(xlBoxType.Horizontal, xlLineStyle.Thin);

                    xlsCreator.Pos(0, 0, 5, l2).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);
                    xlsCreator.Pos(7, 0, l1, l2).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);

                    // ヘッダ、フッタ
                    xlsCreator.Header("入札探偵 工事案件別受注・応札一覧", string.Format("入札日:{0}～{1}",
                        csvProcess.BiddingFromDate.ToString("yyyy/MM/dd"),
                        csvProcess.BiddingToDate.ToString("yyyy/MM/dd")
                        ), "単位千円");
                    xlsCreator.Footer("&D", "公共工事入札情報サイト：『入札ネット』", "&P/&N");

                    xlsCreator.Margin(15, 15, 25, 25, 13, 13);

                    // The book is closed before MoveTemporaryFile relocates it, and the result is
                    // opened only when a destination path comes back.
                    xlsCreator.CloseBook(true);

                    string destFile = Common.MoveTemporaryFile(outputFilename, "工事案件別受注・応札一覧");
                    if (!"".Equals(destFile))
                    {
                        // ファイルを開く
                        Common.FileOpen(destFile);
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                // Any failure while building the sheet is reported and turned into false, which
                // the entry method then returns as well.
                OutputMessageBox(e);
                return false;
            }
        }


        /// <summary>
        /// Excelの列幅をピクセル幅に変換します。
        /// </summary>
        public int ConvertExcelColumnWidthToPixel(double columnWidth)
        {
            // The whole part costs 6 pixels each plus 5, and the fractional hundredths add one
            // pixel per sixth, so 10.5 gives 50 hundredths and 60 + 5 + 3 = 68 pixels.
            int excelColumnWidthInteger = (int)Math.Floor(columnWidth);
            // The fraction is truncated, not rounded, to hundredths before the band checks.
            int excelColumnWidthDecimal = (int)Math.Floor((columnWidth - excelColumnWidthInteger) * 100);
            int columnWidthPixel = excelColumnWidthInteger * 6 + 5;

            if (excelColumnWidthDecimal < 17)
            {
                return columnWidthPixel;
            }
            else if (excelColumnWidthDecimal < 33)
            {
                return columnWidthPixel + 1;
            }
            else if (excelColumnWidthDecimal < 50)
            {
                return columnWidthPixel + 2;
            }
            else if (excelColumnWidthDecimal < 67)
            {
                return columnWidthPixel + 3;
            }
            else if (excelColumnWidthDecimal < 83)
            {
                return columnWidthPixel + 4;
            }
            else
            {
                return columnWidthPixel + 5;
            }
        }

        /// <summary>
        /// ピクセル幅をExcelの列幅に変換します。
        /// </summary>
        public double ConvertPixelToExcelColumnWidth(int pixel)
        {
            // Reverses the mapping above: after removing the 5-pixel base, the remainder modulo 6
            // picks the fraction and the rest divided by 6 is the whole part, so 68 pixels gives
            // remainder 3, whole 10 and width 10.5.
            int excelColumnWidthDecimalPixel = (pixel - 5) % 6;
            // The remainder is subtracted first, so the integer division is exact.
            double excelColumnWidthInteger = (pixel - 5 - excelColumnWidthDecimalPixel) / 6;
            double excelColumnWidth = excelColumnWidthInteger;

            switch (excelColumnWidthDecimalPixel)
            {
                case 0: // 5, 11, 17, 23
                    break;
                case 1:
                    return excelColumnWidth + 0.17;
                case 2:
                    return excelColumnWidth + 0.33;
                case 3:
                    return excelColumnWidth + 0.50;
                case 4:
                    return excelColumnWidth + 0.67;
                case 5:
                    return excelColumnWidth + 0.83;
            }

            // Remainder 0 reaches here, and so do the negative remainders C# produces for pixels 0
            // through 4, which match no case; those small inputs return 0.
            return excelColumnWidth;
        }
    }
}
