/*
 * Builds an Excel workbook with one sheet per contractor, listing each awarded bid from the
 * sampled data. The public entry method sets MainForm and Group, then reports status and progress.
 * It samples data through NewSampling.GetData and stops with false on null or empty results before
 * calling the Excel method. That method opens the output book, copies the "Original" template
 * sheet for each new contractor, and fills a header and one row per award. It then removes the
 * template, closes the book, moves any temporary file and opens the result. Each method shows
 * exceptions in a message box and returns false.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ExcelCreator;
using System.Drawing.Printing;

namespace 入札探偵
{
    public class ReportCreateKigyoBetsuJuchuBukkenDetailListShukeiHyo : ReportAbstract
    {
        /// <summary>
        /// Set by the entry method before the Excel step reads it.
        /// </summary>
        private Group _group;

        /// <summary>
        /// 帳票を作成するグループを取得、設定します。
        /// </summary>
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
        /// 出力する集計表を選択します。
        /// </summary>
        /// <returns>処理の結果、成功ならtrueを返します。 </returns>
        public bool CreateKigyoBetsuJuchuBukkenDetailListShukeiHyo(NewMenu menu, Group group)
        {
            try
            {
                // MainForm must be set first: the sampler and the Excel step's component container
                // both read it.
                this.MainForm = menu;
                this.Group = group;

                this.StatusWrite(OutputMessageExt.GetMessage(OutputMessage.ShukeiHyoInitialize, new object[] { "企業別受注物件詳細一覧" }));
                this.CsvProcess = CsvProcess.getInstance();

                // Progress runs from 1 to the number of loaded CSV rows.
                this.ProgressStart(1, this.CsvProcess.CsvDatas.Count());

                this.StatusWrite(OutputMessageExt.GetMessage(OutputMessage.ShukeiHyo1stProcess, new object[] { "企業別受注物件詳細一覧" }));
                //集計表入札情報の取得
                NewSampling sampling = new NewSampling();
                sampling.MainForm = this.MainForm;
                var dataList = sampling.GetData(group, 1);
                // A null result returns false without a message here; an empty result shows
                // ShukeiDataNotFound with the group's display name.
                if (dataList == null)
                {
                    return false;
                }

                if (dataList.Count() == 0)
                {
                    //統計するデータがありません。処理を中止します。(34)
                    AbstractCommon.OutputMessageBox(OutputMessage.ShukeiDataNotFound, new object[] { group.DisplayName });
                    return false;
                }

                //集計表の作成
                this.StatusWrite(OutputMessageExt.GetMessage(OutputMessage.ShukeiHyo2ndProcess, new object[] { "企業別受注物件詳細一覧" }));
                if (!CreateKigyoBetsuJuchuBukkenDetailListShukeiHyoExcelFile(sampling, group) ) 
                {
                    return false;
                }

            }
            catch (Exception e)
            {
                AbstractCommon.OutputMessageBox(e);
                return false;
            }
            finally
            {
                // Runs on every path, including early returns and caught exceptions.
                this.ProgressEnd();
            }

            return true;
        }

        /// <summary>
        /// Reads rows from samplingList.SamplingData, not from the list that GetData returned. It
        /// catches its own exceptions, so the caller sees only false.
        /// </summary>
        public bool CreateKigyoBetsuJuchuBukkenDetailListShukeiHyoExcelFile(NewSampling samplingList, Group group)
        {
            CsvProcess CsvProcess;
            string bfDate;
            string ltDate;

            try
            {
                
                CsvProcess = CsvProcess.getInstance();
                CsvVersionType csvVer = CsvTitleTypeExt.GetCsvVersionType(CsvProcess.CsvFileType);
                //年を入れる
                bfDate = CsvProcess.BiddingFromDate.ToString("yyyy/MM/dd");
                //年を入れる2
                ltDate = CsvProcess.BiddingToDate.ToString("yyyy/MM/dd");

                System.ComponentModel.IContainer Container = this.MainForm.Container;
                // Falls back to a new container when the form has none.
                if (Container == null) Container = new System.ComponentModel.Container();
                ExcelCreator.XlsCreator XlsCreator = new ExcelCreator.XlsCreator(Container);

            // The inner finally disposes XlsCreator on every path; the outer catch then reports
            // any failure.
            try
            {
                var fGroup = this.Group;

                // インポート情報のデータを（発注者）並び順を(企業)並び順にして取得する
                var dataList = samplingList.SamplingData.OrderBy(d => d.GyoushaOrder).ToArray();

                string filename;
                int rows;         // 企業則で集計した時の出力行
                // Holds the previous row's GyoushaOrder; -1 means no contractor has been seen yet.
                int Old;          // 比較用の工種区分コード

                int countForGyousya = 0;         // 企業ごとに行うカウント値
                decimal kingakuForGyousya = 0;   // 企業ごとの受注金額
                var sheetNo = 0;
                filename = Common.GetOutputFile("企業別受注一覧集計表", "");
                XlsCreator.OpenBook(filename, "");

                int originalSheet = XlsCreator.SheetNo2("Original");
                XlsCreator.CopySheet(originalSheet, originalSheet, "New");

                XlsCreator.SheetNo = 0;
                XlsCreator.Size(xlOrientation.Portrait, PaperKind.A4);

                XlsCreator.DefFontPoint = 9;

                //重複する受注者名の情報の出力処理に必要
                Old = -1;

                //表示行の設定
                rows = 2;

                foreach (var dr in dataList)
                {

                    if (Old != dr.GyoushaOrder)
                    {
                        // Adds a sheet only if the current one already holds data and the book has
                        // fewer than GyoushaOrder + 2 sheets. Otherwise an empty sheet is reused
                        // and renamed for the next contractor.
                        if (XlsCreator.SheetCount < dr.GyoushaOrder + 2 && rows != 2)
                        {
                                originalSheet = XlsCreator.SheetNo2("Original");
                                XlsCreator.CopySheet(originalSheet, originalSheet, "New");
                                sheetNo++;
                        }
                        //各ファイル終端線を描く
                        if (Old >= 0 && rows > 2)
                        {
                            XlsCreator.Pos(0, rows - 1, 9, rows - 1).Attr.Box(xlBoxType.Bottom, xlLineStyle.Thin);
                        }

                        XlsCreator.SheetNo = sheetNo;
                        XlsCreator.SheetName = dr.Gyousha;

                        //集計行の初期化
                        countForGyousya = 0;         // 企業ごとに行うカウント値
                        kingakuForGyousya = 0;   // 企業ごとの受注金額
                        // Restarts the count, the total and the row cursor for the new contractor.
                        rows = 2;

                        XlsCreator.Pos(0, 0).ColWidth = 14.5;
                        XlsCreator.Pos(1, 0).ColWidth = 11.33;
                        XlsCreator.Pos(2, 0).ColWidth = 6;
                        XlsCreator.Pos(3, 0).ColWidth = 32;
                        XlsCreator.Pos(4, 0).ColWidth = 14;
                        XlsCreator.Pos(5, 0).ColWidth = 14;
                        XlsCreator.Pos(6, 0).ColWidth = 9.83;
                        XlsCreator.Pos(7, 0).ColWidth = 7.67;
                        XlsCreator.Pos(8, 0).ColWidth = 9.83;
                        XlsCreator.Pos(9, 0).ColWidth = 38;
                        XlsCreator.Pos(0, 0).Str = "企業別受注物件詳細一覧";
                        XlsCreator.Pos(9, 0).Str = string.Format("入札日:{0}～{1}", bfDate, ltDate); 
                        XlsCreator.Pos(0, 1).Str = "発注者名";
                        XlsCreator.Pos(1, 1).Str = "入札日";
                        XlsCreator.Pos(2, 1).Str = "工種区分";
                        XlsCreator.Pos(3, 1).Str = "工事件名";
                        XlsCreator.Pos(4, 1).Str = "工事場所";
                        XlsCreator.Pos(5, 1).Str = "落札者";
                        XlsCreator.Pos(6, 1).Str = "落札金額";
                        XlsCreator.Pos(7, 1).Str = "落札率";
                        XlsCreator.Pos(8, 1).Str = "予定価格";
                        XlsCreator.Pos(9, 1).Str = "工事概要";
                        XlsCreator.Pos(0, 1, 9, 1).Attr.FontStyle = xlFontStyle.Bold;
                        XlsCreator.Pos(0, 0, 9, 1).Attr.FontPoint = 9;
                        XlsCreator.Pos(0, 1, 9, 1).Attr.PosHorz = xlPosHorz.xlCenter;
                        XlsCreator.Pos(0, 1, 9, 1).Attr.PosVert = xlPosVert.Center;
                        XlsCreator.Pos(0, 1, 9, 1).Attr.OverReturn = true;
                        //罫線の設定
                        XlsCreator.Pos(0, 1, 0, 1).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);
                        XlsCreator.Pos(1, 1, 1, 1).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);
                        XlsCreator.Pos(2, 1, 2, 1).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);
                        XlsCreator.Pos(3, 1, 3, 1).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);
                        XlsCreator.Pos(4, 1, 4, 1).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);
                        XlsCreator.Pos(5, 1, 5, 1).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);
                        XlsCreator.Pos(6, 1, 6, 1).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);
                        XlsCreator.Pos(7, 1, 7, 1).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);
                        XlsCreator.Pos(8, 1, 8, 1).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);
                        XlsCreator.Pos(9, 1, 9, 1).Attr.Box(xlBoxType.Box, xlLineStyle.Thin);
                        XlsCreator.Header("入札探偵 企業別受注一覧集計表", string.Format("入札日:{0}～{1}", bfDate, ltDate), "単位千円");
                        XlsCreator.Footer("&D", "公共工事入札情報サイト：『入札ネット』", "&P/&N");
                        XlsCreator.Margin(15, 15, 25, 25, 13, 13);

                        Old = dr.GyoushaOrder;

                    }
                    // Rows with zero RakusatsuKaisu are skipped, though their contractor still
                    // gets a sheet set up.
                    if (dr.RakusatsuKaisu != 0)
                    {
                        XlsCreator.Pos(0, rows).Str = dr.Hachuusha;
                        XlsCreator.Pos(1, rows).Str = dr.NyusatsuBi;
                        XlsCreator.Pos(1, rows).Attr.Format = "YYYY/MM/DD";
                        XlsCreator.Pos(2, rows).Str = dr.KoushuKubun;
                        XlsCreator.Pos(3, rows).Str = dr.KoujiKenmei;
                        XlsCreator.Pos(4, rows).Str = dr.KoujiBasho;
                        XlsCreator.Pos(5, rows).Str = dr.Rakusatsusha;
                        // The cast drops any fraction; an amount outside the int range throws
                        // OverflowException, which the outer catch turns into false.
                        XlsCreator.Pos(6, rows).Long = (int)dr.Kingaku;
                        XlsCreator.Pos(6, rows).Attr.Format = "#,##0";
                        XlsCreator.Pos(7, rows).Double = Convert.ToDouble(dr.RakusatsuRitsu);
                        // Positive and negative values show as percentages; the third section
                        // shows zero as blank.
                        XlsCreator.Pos(7, rows).Attr.Format = "0.00%;0.00%;#";
                        XlsCreator.Pos(8, rows).Double = Convert.ToDouble(dr.YoteiKingaku);
                        // "#,###" also shows a zero estimate as blank.
                        XlsCreator.Pos(8, rows).Attr.Format = "#,###";

                        XlsCreator.Pos(9, rows).Str = dr.KoujiGaiyou;
                        XlsCreator.Pos(0, rows, 9, rows).Attr.OverReturn = true;
                        XlsCreator.Pos(0, rows, 9, rows).Attr.PosVert = xlPosVert.Center;
                        XlsCreator.Pos(0, rows, 9, rows).Attr.Box(xlBoxType.Bottom, xlLineStyle.Hair);
                        XlsCreator.Pos(0, rows, 9, rows).Attr.Box(xlBoxType.Horizontal, xlLineStyle.Thin);
                        XlsCreator.Pos(0, rows, 9, rows).Attr.Box(xlBoxType.Vertical, xlLineStyle.Thin);

                        rows++;

                        countForGyousya++;
                        kingakuForGyousya = kingakuForGyousya + dr.Kingaku;
                        // Rewritten after every row, so the final value holds the totals: rows of
                        // 1,000 and 2,500 give "受注回数 2回 受注金額 3,500".
                        XlsCreator.Pos(2, 0).Str = dr.Gyousha + " 受注回数 " + countForGyousya.ToString() + "回 受注金額 " + kingakuForGyousya.ToString("#,##0") + "（単位千円）";
                        XlsCreator.Pos(2, 0).Attr.FontPoint = 12;

                    }
                }
                //読み込まれたシートが0の場合は無駄なシートを削除
                if (rows == 2)
                {
                    XlsCreator.DelSheet(sheetNo, 1);
                }

                //各ファイル終端線を描く
                if (Old >= 0 && rows > 2)
                {
                    XlsCreator.Pos(0, rows - 1, 9, rows - 1).Attr.Box(xlBoxType.Bottom, xlLineStyle.Thin);
                }

                // Removes the template sheet so that only contractor sheets remain.
                originalSheet = XlsCreator.SheetNo2("Original");
                XlsCreator.DelSheet(originalSheet, 1);

                XlsCreator.CloseBook(true);

                //タンポラリーにファイルがある場合は実ファイルと入れ替える
                string fname = Common.MoveTemporaryFile(filename,"企業別受注一覧集計表");
                // Opens the file only when MoveTemporaryFile returns a non-empty name.
                if (!"".Equals(fname))
                {
                    Common.FileOpen(fname);
                }
            }
            finally
            {
                if (XlsCreator != null) ((IDisposable)XlsCreator).Dispose();
            }

            }
            catch (Exception e)
            {
                AbstractCommon.OutputMessageBox(e);
                return false;
            }

            return true;
        }
    }
}
