/*
 * Builds the yearly month-by-month report of awards and bids for one group. It samples bid data
 * for the group and lays out a sheet from the embedded template, with a four-row block for each
 * company and a two-row totals block. It adds each sampled record into cells, then offers a save
 * dialog and opens the saved file. The entry method sets MainForm and Group, drives the progress
 * and status display, and then calls the Excel method. Months run in fiscal order, April to March,
 * and each month has three columns: award count, "/" and bid count.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Drawing.Printing;
using ExcelCreator;

namespace 入札探偵
{
    public class ReportCreateNenkanTsukibetsuJuchuOsatsuShirabeShukeiHyo : ReportAbstract
    {
        /// <summary>
        /// The Excel method takes its company list from this property, not from its group
        /// parameter, so the property must be set first; the entry method does this.
        /// </summary>
        private Group _group = null;
        public Group Group
        {
            get
            {
                return this._group;
            }
            set
            {
                this._group = value;
            }
        }
        /// <summary>
        /// Returns false in four cases: sampling gives null, sampling finds no rows (a message
        /// names the group), building the workbook fails, or any exception occurs. ProgressEnd runs
        /// in every case. The progress range is sized by the number of loaded CSV rows.
        /// </summary>
        public bool CreateNenkanTsukibetsuJuchuOsatsuShirabeShukeiHyo(NewMenu menu, Group group)
        {
            try
            {
                this.MainForm = menu;
                this.Group = group;
                StatusWrite(OutputMessage.ShukeiHyoInitialize.GetMessage("年間月別受注応札調べ"));
                this.CsvProcess = CsvProcess.getInstance();
                ProgressStart(1, this.CsvProcess.CsvDatas.Count());
                StatusWrite(OutputMessage.ShukeiHyo1stProcess.GetMessage("年間月別受注応札調べ"));
                NewSampling newSampling = new NewSampling();
                newSampling.MainForm = this.MainForm;
                var samplingList = newSampling.GetData(group, 1);
                if (samplingList == null)
                {
                    return false;
                }
                if (samplingList.Count() == 0)
                {
                    AbstractCommon.OutputMessageBox(OutputMessage.ShukeiDataNotFound, group.DisplayName);
                    return false;
                }
                StatusWrite(OutputMessage.ShukeiHyo2ndProcess.GetMessage("年間月別受注応札調べ"));
                if (!this.CreateNenkanTsukibetsuJuchuOsatsuShirabeShukeiHyoExcelFile(newSampling, group))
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
        public bool CreateNenkanTsukibetsuJuchuOsatsuShirabeShukeiHyoExcelFile(NewSampling samplingList, Group group)
        {
            try
            {
                CsvProcess csvProcess = CsvProcess.getInstance();
                CsvTitleTypeExt.GetCsvVersionType(csvProcess.CsvFileType);

                // XlsCreator is built on a component container. When the form has none, a new
                // container is used.
                IContainer Container = MainForm.Container;
                if (Container == null)
                {
                    Container = new System.ComponentModel.Container();
                }
                using (XlsCreator cr = new XlsCreator(Container))
                {
                    Group outputGroup = this.Group;
                    var outputList = samplingList.SamplingData.OrderBy(d => d.NyusatsuBi).ToArray();
                    int row = 0;
                    // Writes into a temporary copy of the template. The same type name is used
                    // again below to move that copy.
                    string outputFileName = Common.GetOutputFile("年間月別集計表");
                    cr.OpenBook(outputFileName, "");                        // ブック開く	
                    cr.SheetNo = 1;
                    cr.Size(xlOrientation.Portrait, PaperKind.A4);
                    cr.DefFontPoint = 8;
                    //罫線エリア
                    row = 0;
                    // Column 0 holds names, columns 1 to 3 hold the yearly award count, bid count
                    // and award amount, and column 4 holds row labels. Month m, counted from April
                    // as m=1, fills columns 3m+2 to 3m+4, so April is 5 to 7 and March is 38 to
                    // 40, which is why rowMaxCol is 40.
                    cr.Pos(0, 0).ColWidth = 19;
                    cr.Pos(1, 0).ColWidth = 4;
                    cr.Pos(2, 0).ColWidth = 4;
                    cr.Pos(3, 0).ColWidth = 12;
                    cr.Pos(4, 0).ColWidth = 9.67;
                    cr.Pos(0, 0).Str = "年間月別受注応札調べ";
                    cr.Pos(0, 0).Attr.FontStyle = xlFontStyle.Bold;
                    cr.Pos(3, 0).Str = string.Format("入札日:{0}～{1}", csvProcess.BiddingFromDate.ToString("yyyy/MM/dd"), csvProcess.BiddingToDate.ToString("yyyy/MM/dd"));
                    cr.Pos(3, 0).Attr.FontStyle = xlFontStyle.Bold;
                    // This prompt is placed at the right edge of the title row for the user to
                    // replace with a name of their own.
                    cr.Pos(40, 0).Str = "対象となる発注機関名（例えば東京都全体）など、任意に名前を入力して下さい（単位千円）";
                    cr.Pos(40, 0).Attr.PosHorz = xlPosHorz.xlRight;
                    cr.Pos(40, 0).Attr.FontStyle = xlFontStyle.Bold;
                    cr.Pos(0, 2).Str = "対象メンバー";
                    cr.Pos(1, 2).Str = "落札";
                    cr.Pos(2, 2).Str = "応札";
                    cr.Pos(3, 2).Str = "落札金額合計";
                    cr.Pos(4, 2).Str = "月別詳細";
                    cr.Pos(5, 2).Str = "４月";
                    cr.Pos(8, 2).Str = "５月";
                    cr.Pos(11, 2).Str = "６月";
                    cr.Pos(14, 2).Str = "７月";
                    cr.Pos(17, 2).Str = "８月";
                    cr.Pos(20, 2).Str = "９月";
                    cr.Pos(23, 2).Str = "１０月";
                    cr.Pos(26, 2).Str = "１１月";
                    cr.Pos(29, 2).Str = "１２月";
                    cr.Pos(32, 2).Str = "１月";
                    cr.Pos(35, 2).Str = "２月";
                    cr.Pos(38, 2).Str = "３月";
                    cr.Pos(0, 2, 38, 2).Attr.PosHorz = xlPosHorz.xlCenter;
                    cr.Pos(0, 2, 38, 2).Attr.FontStyle = xlFontStyle.Bold;
                    // Each month has two narrow count columns around a thin "/" column, and its
                    // header label is merged across all three.
                    for (int i = 1; i <= 12; i++)
                    {
                        cr.Pos(i * 3 + 2, 0).ColWidth = 3.83;
                        cr.Pos(i * 3 + 3, 0).ColWidth = 0.91;
                        cr.Pos(i * 3 + 4, 0).ColWidth = 3.83;
                        cr.Pos(i * 3 + 2, 2, i * 3 + 4, 2).Attr.Joint = true;
                    }

                    //会社名のマージ
                    int rowMaxCol = 40;
                    // Company blocks start below the title and header rows. Each company takes
                    // four rows: counts, amounts, JV counts and JV amounts.
                    row = 3;
                    for (int i = 0; i < outputGroup.CompanyNames.Count; i++)
                    {
                        // Stops adding companies once the next block would start at row 65535.
                        if (row >= 65535)
                        {
                            break;
                        }
                        string companyName = outputGroup.CompanyNames[i];
                        cr.Pos(0, row).Str = companyName;

                        cr.Pos(4, row).Str = "落札／応札";
                        cr.Pos(4, row + 1).Str = "落札金額";
                        cr.Pos(3, row).Attr.Format = "#,##0";
                        // The name cell and the three yearly-total cells are each merged down
                        // across the counts row and the amounts row.
                        cr.Pos(0, row, 0, row + 1).Attr.Joint = true;
                        cr.Pos(0, row, 0, row + 1).Attr.Fit = true;
                        cr.Pos(1, row, 1, row + 1).Attr.Joint = true;
                        cr.Pos(2, row, 2, row + 1).Attr.Joint = true;
                        cr.Pos(3, row, 3, row + 1).Attr.Joint = true;
                        cr.Pos(0, row, 3, row + 1).Attr.PosVert = xlPosVert.Center;

                        cr.Pos(0, row + 2).Str = "うちＪＶ";
                        cr.Pos(0, row + 2).Attr.PosHorz = xlPosHorz.xlRight;
                        cr.Pos(4, row + 2).Str = "落札／応札";
                        cr.Pos(4, row + 3).Str = "落札金額";
                        cr.Pos(3, row + 2).Attr.Format = "#,##0";
                        cr.Pos(0, row + 2, 0, row + 3).Attr.Joint = true;
                        cr.Pos(1, row + 2, 1, row + 3).Attr.Joint = true;
                        cr.Pos(2, row + 2, 2, row + 3).Attr.Joint = true;
                        cr.Pos(3, row + 2, 3, row + 3).Attr.Joint = true;
                        cr.Pos(0, row + 2, 3, row + 3).Attr.PosVert = xlPosVert.Center;
                        // In count rows the middle column holds "/" and the bid count is
                        // left-aligned after it. In amount rows the three month columns are merged
                        // into one cell.
                        for (int month = 1; month <= 12; month++)
                        {
                            cr.Pos(month * 3 + 3, row).Str = "/";
                            cr.Pos(month * 3 + 4, row).Attr.PosHorz = xlPosHorz.xlLeft;
                            cr.Pos(month * 3 + 2, row + 1).Attr.Format = "#,##0";
                            cr.Pos(month * 3 + 2, row + 1, month * 3 + 4, row + 1).Attr.Joint = true;
                            cr.Pos(month * 3 + 3, row + 2).Str = "/";
                            cr.Pos(month * 3 + 4, row + 2).Attr.PosHorz = xlPosHorz.xlLeft;
                            cr.Pos(month * 3 + 2, row + 3).Attr.Format = "#,##0";
                            cr.Pos(month * 3 + 2, row + 3, month * 3 + 4, row + 3).Attr.Joint = true;
                        }
                        cr.Pos(0, row + 2, 40, row + 3).Attr.BackColor = xlColor.PaleBlue;
                        row = row + 4;
                    }
                    // rowMaxRow is the first row after the last company block, and the totals take
                    // that row and the next. With two companies the blocks start at rows 3 and 7,
                    // so rowMaxRow is 11.
                    int rowMaxRow = row;

                    cr.Pos(0, rowMaxRow).Str = "合計";

                    cr.Pos(4, rowMaxRow).Str = "落札／応札";
                    cr.Pos(4, rowMaxRow + 1).Str = "落札金額";
                    // Here row equals rowMaxRow, so this formats the totals amount cell.
                    cr.Pos(3, row).Attr.Format = "#,##0";
                    cr.Pos(0, rowMaxRow, 0, rowMaxRow + 1).Attr.Joint = true;
                    cr.Pos(1, rowMaxRow, 1, rowMaxRow + 1).Attr.Joint = true;
                    cr.Pos(2, rowMaxRow, 2, rowMaxRow + 1).Attr.Joint = true;
                    cr.Pos(3, rowMaxRow, 3, rowMaxRow + 1).Attr.Joint = true;
                    cr.Pos(0, rowMaxRow, 3, rowMaxRow + 1).Attr.PosVert = xlPosVert.Center;
                    cr.Pos(0, 3, 4, rowMaxRow + 1).Attr.FontStyle = xlFontStyle.Bold;
                    for (int month = 1; month <= 12; month++)
                    {
                        cr.Pos(month * 3 + 3, rowMaxRow).Str = "/";
                        cr.Pos(month * 3 + 4, rowMaxRow).Attr.PosHorz = xlPosHorz.xlLeft;
                        cr.Pos(month * 3 + 2, rowMaxRow + 1).Attr.Format = "#,##0";
                        cr.Pos(month * 3 + 2, rowMaxRow + 1, month * 3 + 4, rowMaxRow + 1).Attr.Joint = true;
                    }
                    // For each record, the method searches the company blocks from row 3,
                    // comparing column 0 text with Gyousha, so the sheet itself serves as the
                    // lookup. A record with no matching name adds nothing. If two blocks share a
                    // name, only the first receives values.
                    foreach (var item in outputList)
                    {
                        row = 3;
                        while (row < rowMaxRow)
                        {
                            int month = 0;
                            if (cr.Pos(0, row).Str == item.Gyousha)
                            {
                                DateTime wkDate;
                                // A record whose date cannot be parsed ends the search and is
                                // skipped.
                                if (!DateTime.TryParse(item.NyusatsuBi, out wkDate))
                                {
                                    break;
                                }
                                // Turns the calendar month into the first column of its
                                // fiscal-order block. April gives 4*3-7=5, December 29, January
                                // 1*3+29=32 and March 38, matching the header cells.
                                if (wkDate.Month >= 4)
                                {
                                    month = wkDate.Month * 3 - 7;
                                }
                                else
                                {
                                    month = wkDate.Month * 3 + 29;
                                }
                                // The award count goes in the month's first column and the bid
                                // count two columns right, past the "/". The amount is added on
                                // the row below only when the award count is nonzero, so amounts
                                // of bids that did not win are not summed.
                                cr.Pos(month, row).Long += item.RakusatsuKaisu;
                                cr.Pos(month + 2, row).Long += item.OusatsuKaisu;
                                cr.Pos(month, row + 1).Double += item.RakusatsuKaisu == 0 ? 0 : (double)item.Kingaku;

                                // The same values are added to the company's yearly totals and
                                // then to the totals block's month and yearly cells.
                                cr.Pos(1, row).Long += item.RakusatsuKaisu;
                                cr.Pos(2, row).Long += item.OusatsuKaisu;
                                cr.Pos(3, row).Double += item.RakusatsuKaisu == 0 ? 0 : (double)item.Kingaku;

                                cr.Pos(month, rowMaxRow).Long += item.RakusatsuKaisu;
                                cr.Pos(month + 2, rowMaxRow).Long += item.OusatsuKaisu;
                                cr.Pos(month, rowMaxRow + 1).Double += item.RakusatsuKaisu == 0 ? 0 : (double)item.Kingaku;

                                cr.Pos(1, rowMaxRow).Long += item.RakusatsuKaisu;
                                cr.Pos(2, rowMaxRow).Long += item.OusatsuKaisu;
                                cr.Pos(3, rowMaxRow).Double += item.RakusatsuKaisu == 0 ? 0 : (double)item.Kingaku;
                                // A JV record stays counted in the company's main rows and is also
                                // added to its JV rows. The totals block has no separate JV rows.
                                if (item.JV)
                                {
                                    //JVの場合は、⇒単体として加算し、JVの個別マトリックスにも加算する
                                    cr.Pos(month, row + 2).Long += item.RakusatsuKaisu;
                                    cr.Pos(month + 2, row + 2).Long += item.OusatsuKaisu;
                                    cr.Pos(month, row + 3).Double += item.RakusatsuKaisu == 0 ? 0 : (double)item.Kingaku;

                                    cr.Pos(1, row + 2).Long += item.RakusatsuKaisu;
                                    cr.Pos(2, row + 2).Long += item.OusatsuKaisu;
                                    cr.Pos(3, row + 2).Double += item.RakusatsuKaisu == 0 ? 0 : (double)item.Kingaku;
                                }
                                // The break stops the search after the first matching block, so a
                                // record is counted once.
                                break;
                            }
                            else
                            {
                                row = row + 4;
                            }

                        }
                    }
                    cr.Pos(0, 0, rowMaxCol, rowMaxRow + 1).Attr.FontPoint = 8;
                    cr.Pos(0, 2, rowMaxCol, 2).Attr.BackColor = xlColor.Grey25Percent;
                    // Draws borders from the header row through the totals rows. The month loop
                    // below then removes the inner lines of each month block so the three columns
                    // read as one cell.
                    cr.Pos(0, 2, rowMaxCol, rowMaxRow + 1).Attr.Box(xlBoxType.Top, xlLineStyle.Double);
                    cr.Pos(0, 2, rowMaxCol, rowMaxRow + 1).Attr.Box(xlBoxType.Bottom, xlLineStyle.Thin);
                    cr.Pos(0, 2, rowMaxCol, rowMaxRow + 1).Attr.Box(xlBoxType.Left, xlLineStyle.Thin);
                    cr.Pos(0, 2, rowMaxCol, rowMaxRow + 1).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);

                    // A double box marks off the three yearly-total columns.
                    cr.Pos(1, 2, 3, rowMaxRow + 1).Attr.Box(xlBoxType.Box, xlLineStyle.Double);
                    cr.Pos(1, 2, 3, rowMaxRow + 1).Attr.Fit = true;

                    for (int month = 1; month <= 12; month++)
                    {
                        cr.Pos(month * 3 + 2, 3, month * 3 + 2, rowMaxRow + 1).Attr.Box(xlBoxType.Left, xlLineStyle.None);
                        cr.Pos(month * 3 + 3, 3, month * 3 + 3, rowMaxRow + 1).Attr.Box(xlBoxType.Bottom, xlLineStyle.None);
                        cr.Pos(month * 3 + 3, 3, month * 3 + 3, rowMaxRow + 1).Attr.Box(xlBoxType.Left, xlLineStyle.None);
                        cr.Pos(month * 3 + 3, 3, month * 3 + 4, rowMaxRow + 1).Attr.Box(xlBoxType.Bottom, xlLineStyle.None);
                    }

                    cr.Margin(15, 15, 25, 30, 13, 13);
                    cr.Header("入札探偵 年間月別集計表", string.Format("入札日:{0}～{1}", csvProcess.BiddingFromDate.ToString("yyyy/MM/dd"), csvProcess.BiddingToDate.ToString("yyyy/MM/dd")), "単位千円");
                    // &D and &P/&N are Excel header/footer codes for the date and for page number
                    // out of total pages.
                    cr.Footer("&D", "公共工事入札情報サイト：『入札ネット』", "&P/&N");

                    // The workbook is closed before MoveTemporaryFile moves its file.
                    cr.CloseBook(true);

                    // An empty result means the user cancelled and the temporary file was deleted,
                    // so nothing is opened.
                    string outputFile = Common.MoveTemporaryFile(outputFileName, "年間月別集計表");
                    if (!"".Equals(outputFile))
                    {
                        Common.FileOpen(outputFile);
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
    }
}
