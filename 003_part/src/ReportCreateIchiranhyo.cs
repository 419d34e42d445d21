/*
 * Builds the 一覧表 Excel sheet from the CSV rows held by the CsvProcess singleton in two phases.
 * CreateIchiranhyoData turns each CSV row into a list of strings: a sort key first, then one value
 * per selected column, with the rakusatsu ratio computed for result files. CreateExcelFile then
 * fits the column widths to the chosen paper size and writes a header row. It writes the rows
 * sorted by that key and moves the finished book to its final location. CreateIchiranhyo runs both
 * phases in order and reports progress between them. The two converters translate between Excel
 * column widths and pixels for the width calculation.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;

namespace 入札探偵
{
    /// <summary>
    /// State set by CreateIchiranhyo is read by both phases, so the phases must run after it
    /// assigns MainForm, PaperKind, SortOrder and ListGroup.
    /// </summary>
    public class ReportCreateIchiranhyo : ReportAbstract
    {
        /// <summary>
        /// Width in pixels given to a custom column. 56 pixels converts to an Excel width of 8.5:
        /// 56 minus 5 is 51, the remainder modulo 6 is 3, 48 divided by 6 is 8, and remainder 3
        /// adds 0.50.
        /// </summary>
        public const int CustomColumnSize = 56;

        /// <summary>
        /// Pixels reserved for each ratio-sized text column before the leftover width is shared
        /// out, and the floor of its final width.
        /// </summary>
        public const int MinimumColumnSize = 56;

        private PaperKind _paperKind = PaperKind.A4;
        public PaperKind PaperKind
        {
            get { return _paperKind; }
            set { _paperKind = value; }
        }

        private SortOrder _sortOrder;
        public SortOrder SortOrder
        {
            get { return _sortOrder; }
            set { _sortOrder = value; }
        }

        private ListGroup _listGroup;
        public ListGroup ListGroup
        {
            get { return _listGroup; }
            set { _listGroup = value; }
        }

        /// <summary>
        /// Each inner list holds the sort key at index 0, followed by one string per ListNames
        /// entry that matched a format, in ListNames order. Custom columns have no entry. It is
        /// assigned only when CreateIchiranhyoData finishes without being cancelled.
        /// </summary>
        private List<List<string>> _ichiranhyoData;
        public List<List<string>> IchiranhyoData
        {
            get { return _ichiranhyoData; }
            set { _ichiranhyoData = value; }
        }

        public bool CreateIchiranhyo(NewMenu menu, PaperKind paperKind, SortOrder sortOrder, ListGroup listGroup)
        {
            try
            {
                MainForm = menu;
                this.PaperKind = paperKind;
                this.SortOrder = sortOrder;
                this.ListGroup = listGroup;

                //CSV初期化
                StatusWrite(OutputMessage.IchiranhyoInitialize.GetMessage());
                // The instance must be fetched before ProgressStart, which reads its CsvDatas
                // count for the progress maximum.
                CsvProcess = CsvProcess.getInstance();

                ProgressStart(2, CsvProcess.CsvDatas.Count());

                StatusWrite(OutputMessage.Ichiranhyo1stProcess.GetMessage());
                // The sheet phase reads IchiranhyoData produced here, so a failed or cancelled
                // first phase stops before any workbook is opened.
                if (!CreateIchiranhyoData())
                {
                    return false;
                }
                

                StatusWrite(OutputMessage.Ichiranhyo2ndProcess.GetMessage());
                if (!CreateExcelFile())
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
                // Runs on every exit path, including early false returns and caught exceptions, so
                // the progress display is always closed.
                ProgressEnd();
            }
            return true;
        }

        /// <summary>
        /// Excel一覧表に出力するデータを作成する
        /// </summary>
        /// <returns></returns>
        public bool CreateIchiranhyoData()
        {
            List<List<string>> ichiranhyoData = new List<List<string>>();
            // Stays -1 unless a selected column has format Column -1. In that case it holds the
            // row position of the ratio, which is the same in every row because all rows are built
            // from the same ListNames and formats.
            int rakusatsuRitsuIndex = -1;
            try
            {

                int processCount = 1;
                // The bidder column is the start of a run of cells that continues to the end of
                // the row.
                int osatsushaColumnIndex = CsvProcess.CsvFileType.GetOsatsushaColumnIndex();

                IchiranFormat[] ichiranFormats = CsvProcess.CsvFileType.GetIchiranFormat();

                foreach (List<string> csvSplitData in CsvProcess.CsvSplitDatas)
                {
                    List<string> ichiranhyoItem = new List<string>();
                    string rakusatsuRitsu = "";
                    string rakusatsuRitsuSortKey = "";

                    // Only result files get a ratio. For other types both the ratio and the sort
                    // key stay empty, so RakusatsuRitsu ordering leaves the rows in their original
                    // order.
                    if (CsvProcess.CsvFileType.GetCsvNyusatsuSeidoType() == CsvNyusatsuSeidoType.Kekka)
                    {
                        //落札率項目を算出
                        string rakusatsugaku = csvSplitData[NewSampling.落札価格Index].Trim();
                        decimal rakusatsugakuValue = 0;
                        string yoteikakaku = csvSplitData[NewSampling.予定価格Index].Trim();
                        decimal yoteikakakuValue = 0;
                        // Blank or non-numeric prices count as 0, which leads to an empty ratio
                        // rather than an error.
                        if (!decimal.TryParse(rakusatsugaku, out rakusatsugakuValue))
                        {
                            rakusatsugakuValue = 0;
                        }

                        if (!decimal.TryParse(yoteikakaku, out yoteikakakuValue))
                        {
                            yoteikakakuValue = 0;
                        }
                        decimal rakusatsuRitsuValue = 0;
                        // Guards against division by zero. A planned price of 0 or less leaves the
                        // ratio at 0.
                        if (yoteikakakuValue > 0)
                        {
                            rakusatsuRitsuValue = rakusatsugakuValue / yoteikakakuValue;
                        }

                        rakusatsuRitsu = rakusatsuRitsuValue.ToString();	//フォーマットは後ほど

                        //ソート用キーを作成
                        rakusatsuRitsuSortKey = ((99999.9999m - rakusatsuRitsuValue)).ToString("00000.0000");

                        // A ratio of zero is shown as a blank cell rather than 0.
                        if ("0".Equals(rakusatsuRitsu))
                        {
                            rakusatsuRitsu = "";
                        }
                    }

                    //ソート用項目を追加
                    string wkDate = "";
                    // The key is always inserted at index 0. CreateExcelFile sorts on it and skips
                    // it when writing, by reading values from index 1.
                    switch (SortOrder)
                    {
                        case SortOrder.HachuSha:
                            ichiranhyoItem.Add(csvSplitData[NewSampling.発注者コードIndex]);
                            break;
                        case SortOrder.HappyoDate:
                            // Dates that parse are rewritten as yyyy/MM/dd so text sorting is
                            // chronological. Unparseable text is kept unchanged as the key.
                            wkDate = csvSplitData[30];
                            if (!String.IsNullOrEmpty(wkDate))
                            {
                                DateTime date;
                                if (DateTime.TryParse(wkDate, out date))
                                {
                                    wkDate = date.ToString("yyyy/MM/dd");
                                }
                            }
                            ichiranhyoItem.Add(wkDate);
                            break;
                        case SortOrder.NyusatsuDate:
                            wkDate = csvSplitData[NewSampling.入札日Index];
                            if (!String.IsNullOrEmpty(wkDate))
                            {
                                DateTime date;
                                if (DateTime.TryParse(wkDate, out date))
                                {
                                    wkDate = date.ToString("yyyy/MM/dd");
                                }
                            }
                            ichiranhyoItem.Add(wkDate);
                            break;
                        case SortOrder.RakusatsuSha:
                            ichiranhyoItem.Add(csvSplitData[NewSampling.落札者名Index]);
                            break;
                        case SortOrder.RakusatsuRitsu:
                            ichiranhyoItem.Add(rakusatsuRitsuSortKey);
                            break;
                    }


                    //データ設定
                    foreach (String name in ListGroup.ListNames)
                    {
                        // Columns are matched by title. A name with no matching format adds
                        // nothing to the row; custom columns are handled only when the sheet is
                        // written.
                        var f = from fm in ichiranFormats where fm.Title == name select fm;

                        if (f.FirstOrDefault() != null)
                        {
                            var format = f.FirstOrDefault();
                            // Negative columns are not CSV positions. Column -1 takes the ratio
                            // computed above, and any other negative column adds no entry.
                            if (format.Column < 0)
                            {
                                //落札率項目
                                if (format.Column == -1)
                                {
                                    rakusatsuRitsuIndex = ichiranhyoItem.Count();
                                    ichiranhyoItem.Add(rakusatsuRitsu);
                                }
                                continue;
                            }

                            // A CSV row shorter than the format's column still gets an empty
                            // entry, so later values keep their positions.
                            if (csvSplitData.Count() > format.Column)
                            {
                                if (format.Column == osatsushaColumnIndex)
                                {
                                    //複数あるカラムは全て検索して追加する
                                    List<string> osatsushaNames = new List<string>();
                                    // Collects every non-empty cell from the bidder column to the
                                    // end of the row. For example, cells "A社", "", "B社" become
                                    // "A社、B社".
                                    for (int i = format.Column; i < csvSplitData.Count(); i++)
                                    {
                                        if (!String.IsNullOrEmpty(csvSplitData[i]))
                                        {
                                            osatsushaNames.Add(csvSplitData[i]);
                                        }
                                    }
                                    ichiranhyoItem.Add(String.Join("、", osatsushaNames.ToArray()));
                                }
                                else
                                {
                                    ichiranhyoItem.Add(csvSplitData[format.Column]);
                                }
                            }
                            else
                            {
                                ichiranhyoItem.Add("");
                            }
                        }
                    }
                    ichiranhyoData.Add(ichiranhyoItem);

                    // Cancellation is checked after each row. Returning here leaves IchiranhyoData
                    // unchanged and skips the sheet phase.
                    ProgressChange(1, processCount);
                    processCount++;
                    if (MainForm.ProgramDispose)
                    {
                        return false;
                    }
                }
                // The ratio was stored as raw decimal text. This pass rewrites it with four
                // decimals, so 0.95 becomes "0.9500". Empty or unparseable values end up as an
                // empty cell because the cell is cleared first.
                if (rakusatsuRitsuIndex != -1)
                {
                    foreach (List<string> ichiranhyoItem in ichiranhyoData)
                    {
                        string rakusatsuRitsu = ichiranhyoItem[rakusatsuRitsuIndex];
                        decimal rakusatsuRitsuValue = 0;
                        ichiranhyoItem[rakusatsuRitsuIndex] = "";
                        if (!"".Equals(rakusatsuRitsu))
                        {
                            if (decimal.TryParse(rakusatsuRitsu, out rakusatsuRitsuValue))
                            {
                                ichiranhyoItem[rakusatsuRitsuIndex] = rakusatsuRitsuValue.ToString("0.0000");
                            }
                            else
                            {
                                rakusatsuRitsuValue = 0;
                            }
                        }
                    }
                }

                this.IchiranhyoData = ichiranhyoData;
            }
            catch (Exception ex)
            {
                AbstractCommon.OutputMessageBox(ex);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Excel一覧表を作成する
        /// </summary>
        /// <returns></returns>
        public bool CreateExcelFile()
        {
            try
            {
                // Chooses the bracketed label for the page header. CsvNyusatsuSeidoType.None
                // leaves it empty.
                CsvNyusatsuSeidoType nyusatsuSeidoType = CsvProcess.CsvFileType.GetCsvNyusatsuSeidoType();
                string shubetuDesc = "";
                switch (nyusatsuSeidoType)
                {
                    case CsvNyusatsuSeidoType.Koukoku:
                        shubetuDesc = "【公告】";
                        break;
                    case CsvNyusatsuSeidoType.Shimei:
                        shubetuDesc = "【指名】";
                        break;
                    case CsvNyusatsuSeidoType.Kekka:
                        shubetuDesc = "【結果】";
                        break;
                }

                // Total pixel width the columns are fitted into for each supported paper size. Any
                // other paper kind falls back to 160.
                int maxFormatPixel = 160;
                switch (PaperKind)
                {
                    case System.Drawing.Printing.PaperKind.A4: //A4 210 × 297 mm
                        maxFormatPixel = 970;
                        break;
                    case System.Drawing.Printing.PaperKind.B4: //B4 257 × 364 mm
                        maxFormatPixel = 1211;
                        break;
                    case System.Drawing.Printing.PaperKind.A3: //A3 297 × 420 mm
                        maxFormatPixel = 1429;
                        break;
                }

                // XlsCreator needs a component container; a new one is created when the form has
                // none.
                System.ComponentModel.IContainer container = MainForm.Container;
                if (container == null)
                {
                    container = new System.ComponentModel.Container();
                }

                // Disposal at the end of this block releases the Excel creator even when an
                // exception is thrown.
                using (ExcelCreator.XlsCreator excel = new ExcelCreator.XlsCreator(container))
                {
                    String excelOutputFile = Common.GetOutputFile("一覧表", "");
                    excel.OpenBook(excelOutputFile, "");
                    excel.SheetNo = 1;
                    excel.Size(ExcelCreator.xlOrientation.Landscape, PaperKind);
                    excel.Header("入札探偵 一覧表 " + shubetuDesc, "", "");
                    // &D, &P and &N are Excel header/footer codes for the date, page number and
                    // page count.
                    excel.Footer("&D", "公共工事入札情報サイト：『入札ネット』", "&P/&N");
                    excel.DefFontPoint = 9;


                    IchiranFormat[] ichiranFormats = CsvProcess.CsvFileType.GetIchiranFormat();

                    double minimumColumnRatio = 0;

                    int minimumSize = 0;

                    //最小カラムサイズ並びに倍率計算

                    String maxColumnName = "";
                    // First pass: fixed-width and custom columns use their real pixel widths.
                    // Ratio columns reserve only MinimumColumnSize and add their WidthRatio to the
                    // total used for sharing.
                    foreach (String name in ListGroup.ListNames)
                    {
                        var f = from fm in ichiranFormats where fm.Title == name select fm;

                        if (f.FirstOrDefault() != null)
                        {
                            var format = f.FirstOrDefault();
                            if (format.InputType == IchiranFormat.ValueType.Text && format.WidthRatio > 0)
                            {
                                minimumSize += MinimumColumnSize;
                                minimumColumnRatio += format.WidthRatio;
                                // Ends up holding the last ratio column in ListNames order, which
                                // later receives the rounding remainder.
                                maxColumnName = name;
                            }
                            else
                            {
                                minimumSize += ConvertExcelColumnWidthToPixel(format.Width);
                            }
                        }
                        else if (ListGroups.IsCustomColumn(name))
                        {
                            minimumSize += CustomColumnSize;
                        }
                    }

                    //倍率計算
                    int ratioSize = maxFormatPixel - minimumSize;
                    int useRatioSize = 0;
                    int setColumnWidth = 0;

                    double minimumColumnWidth = this.ConvertPixelToExcelColumnWidth(CustomColumnSize);

                    foreach (String name in ListGroup.ListNames)
                    {
                        var f = from fm in ichiranFormats where fm.Title == name select fm;

                        if (f.FirstOrDefault() != null)
                        {
                            var format = f.FirstOrDefault();
                            String title = format.Title;
                            excel.Pos(setColumnWidth, 0).Str = title;
                            if (format.InputType == IchiranFormat.ValueType.Text && format.WidthRatio > 0)
                            {
                                int createCustomWidth = 0;
                                if (name.Equals(maxColumnName))
                                {
                                    //最後のカラムサイズは誤差の発生を防ぐ為最大”まで”の計算とする
                                    createCustomWidth = ratioSize - useRatioSize;
                                    useRatioSize += ratioSize - useRatioSize;
                                }
                                else
                                {
                                    createCustomWidth = (int)Math.Floor(ratioSize * (format.WidthRatio / minimumColumnRatio));
                                    useRatioSize += createCustomWidth;
                                }
                                double customWidth = ConvertPixelToExcelColumnWidth(createCustomWidth + MinimumColumnSize);
                                // Adds back the reserved 56 pixels before converting; 123 + 56 =
                                // 179 pixels gives width 29. The Max keeps a negative share from
                                // shrinking a column below 8.5.
                                excel.Pos(setColumnWidth, 0).ColWidth = (Math.Max(customWidth, minimumColumnWidth));
                            }
                            else
                            {
                                excel.Pos(setColumnWidth, 0).ColWidth = format.Width;
                            }
                            excel.Pos(setColumnWidth, 0).Attr.PosVert = ExcelCreator.xlPosVert.Top;
                            excel.Pos(setColumnWidth, 0).Attr.PosTurn = ExcelCreator.xlPosTurn.Vertical;
                            excel.Pos(setColumnWidth, 0).Attr.OverReturn = true;
                            setColumnWidth++;
                        }
                        else if (ListGroups.IsCustomColumn(name))
                        {
                            // Custom columns get a header and a fixed width only. Their data cells
                            // are left blank for manual entry.
                            excel.Pos(setColumnWidth, 0).Str = ListGroups.GetCustomColumn(name);
                            excel.Pos(setColumnWidth, 0).ColWidth = ConvertPixelToExcelColumnWidth(CustomColumnSize);
                            excel.Pos(setColumnWidth, 0).Attr.PosVert = ExcelCreator.xlPosVert.Top;
                            excel.Pos(setColumnWidth, 0).Attr.PosTurn = ExcelCreator.xlPosTurn.Vertical;
                            setColumnWidth++;
                        }
                    }

                    // Index of the rightmost written column, used as the right edge of the header,
                    // font and grid ranges.
                    int lastColumn = setColumnWidth - 1;

                    // ヘッダ部分のフォーマットを決定します。
                    excel.Pos(0, 0, lastColumn, 0).Attr.FontName = "ＭＳ　ゴシック";
                    excel.Pos(0, 0, lastColumn, 0).Attr.FontPoint = 9;
                    excel.Pos(0, 0, lastColumn, 0).Attr.PosHorz = ExcelCreator.xlPosHorz.xlCenter;

                    int lastRow = 1;

                    // Rows are ordered by the index-0 key as text, so keys must be comparable as
                    // strings; the date and ratio keys are normalised for that reason.
                    var ichiranhyoData = from l in IchiranhyoData orderby l[0] select l;

                    foreach (List<string> ichiranhyoItem in ichiranhyoData)
                    {
                        setColumnWidth = 0;

                        int ichiranhyoItemCount = 0;
                        foreach (String name in ListGroup.ListNames)
                        {
                            var f = from fm in ichiranFormats where fm.Title == name select fm;

                            if (f.FirstOrDefault() != null)
                            {
                                var setIchiranFormat = f.FirstOrDefault();

                                // Rows at index 65536 or beyond, the .xls sheet row limit, get no
                                // cells written.
                                if (lastRow >= 65536)
                                {
                                    break;
                                }

                                // Values start at index 1 because index 0 is the sort key. A row
                                // with fewer values leaves the cell empty but still applies its
                                // formatting.
                                if (ichiranhyoItem.Count() > (ichiranhyoItemCount + 1))
                                {
                                    Object itemValue = ichiranhyoItem[ichiranhyoItemCount + 1];
                                    // Values are converted to numbers or dates so Excel applies
                                    // the format. Text that fails to parse is written as the
                                    // original string; Percent values have "%" removed first.
                                    if (setIchiranFormat.InputType == IchiranFormat.ValueType.Numeric)
                                    {
                                        decimal valueOut = 0;
                                        if (Decimal.TryParse(itemValue.ToString(), out valueOut))
                                        {
                                            itemValue = valueOut;
                                        }
                                    }
                                    else if (setIchiranFormat.InputType == IchiranFormat.ValueType.DateTime)
                                    {
                                        DateTime valueOut = new DateTime();
                                        if (DateTime.TryParse(itemValue.ToString(), out valueOut))
                                        {
                                            itemValue = valueOut;
                                        }
                                    }
                                    else if (setIchiranFormat.InputType == IchiranFormat.ValueType.Percent)
                                    {
                                        itemValue = itemValue.ToString().Replace("%", "");
                                        decimal valueOut = 0;
                                        if (Decimal.TryParse(itemValue.ToString(), out valueOut))
                                        {
                                            itemValue = valueOut;
                                        }
                                    }

                                    excel.Pos(setColumnWidth, lastRow).Value = itemValue;
                                }
                                excel.Pos(setColumnWidth, lastRow).Attr.Format = setIchiranFormat.Fromat;
                                excel.Pos(setColumnWidth, lastRow).Attr.PosHorz = setIchiranFormat.Alignment;
                                excel.Pos(setColumnWidth, lastRow).Attr.PosVert = ExcelCreator.xlPosVert.Top;
                                excel.Pos(setColumnWidth, lastRow).Attr.PosTurn = ExcelCreator.xlPosTurn.Vertical;
                                excel.Pos(setColumnWidth, lastRow).Attr.OverReturn = true;
                                setColumnWidth++;
                                ichiranhyoItemCount++;
                            }
                            else if (ListGroups.IsCustomColumn(name))
                            {
                                // Custom columns have no entry in the row data, so only the sheet
                                // column advances and ichiranhyoItemCount stays in step with the
                                // data.
                                setColumnWidth++;
                            }
                        }

                        // Cancellation is checked after each written row. Returning false skips
                        // CloseBook and the file move.
                        ProgressChange(2, lastRow);
                        lastRow++;
                        if (MainForm.ProgramDispose)
                        {
                            return false;
                        }
                    }

                    int lastRowNumber = lastRow - 1;
                    // The body font applies from row 1 down, while the grid box also covers header
                    // row 0.
                    excel.Pos(0, 1, lastColumn, lastRowNumber).Attr.FontName = "ＭＳ Ｐ明朝";
                    excel.Pos(0, 1, lastColumn, lastRowNumber).Attr.FontPoint = 9;
                    excel.Pos(0, 0, lastColumn, lastRowNumber).Attr.Box(ExcelCreator.xlBoxType.Grid, ExcelCreator.xlLineStyle.Thin);

                    // The book is saved to the output path, then moved by MoveTemporaryFile. It is
                    // opened only when the move returns a non-empty destination path.
                    excel.CloseBook(true);

                    String destFile = Common.MoveTemporaryFile(excelOutputFile, "一覧表");
                    if (!"".Equals(destFile))
                    {
                        Common.FileOpen(destFile);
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
        /// エクセルの列幅をピクセルサイズに変換する
        /// </summary>
        /// <param name="columnWidth"></param>
        /// <returns></returns>
        public int ConvertExcelColumnWidthToPixel(double columnWidth)
        {

            // Each whole unit of width adds 6 pixels on a base of 5, and the hundredths of the
            // fraction add 0 to 5 pixels. For example, 8.5 gives 8 × 6 + 5 = 53, and suffix 50
            // adds 3 for 56, the inverse of ConvertPixelToExcelColumnWidth(56).
            int decimalPreview = (int)Math.Floor(columnWidth);
            int decimalSuffix = (int)Math.Floor((columnWidth - decimalPreview) * 100);

            int pixel = decimalPreview * 6;
            pixel += 5;

            if (decimalSuffix < 17)
            {
                //サフィックスが17より小さい場合は補正は無いものと見なす
                return pixel;
            }
            if (decimalSuffix < 33)
            {
                return pixel + 1;
            }
            if (decimalSuffix < 50)
            {
                return pixel + 2;
            }
            if (decimalSuffix < 67)
            {
                return pixel + 3;
            }
            if (decimalSuffix < 83)
            {
                return pixel + 4;
            }
            return pixel + 5;
        }

        /// <summary>
        /// ピクセルサイズをエクセルの列幅に変換する
        /// </summary>
        /// <param name="pixel"></param>
        /// <returns></returns>
        public double ConvertPixelToExcelColumnWidth(int pixel)
        {
            // Inverse of ConvertExcelColumnWidthToPixel. Pixels beyond the base of 5 are split
            // into whole units of 6, and the remainder of 1 to 5 maps to the fractions 0.17 to
            // 0.83. For example, 179 pixels gives 174 / 6 = 29 with remainder 0, so the width is
            // 29.
            int remain = (pixel - 5) % 6;
            double ret = (pixel - 5 - remain) / 6;
            double retRemain = ret;
            switch (remain)
            {
                case 1:
                    return retRemain + 0.17;
                case 2:
                    return retRemain + 0.33;
                case 3:
                    return retRemain + 0.50;
                case 4:
                    return retRemain + 0.67;
                case 5:
                    return retRemain + 0.83;
            }
            return retRemain;
        }
    }
}
