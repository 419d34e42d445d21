/*
 * Works out which of seven known bid-data CSV layouts a Shift-JIS file uses by testing its header
 * line against fixed title strings. It then scans the whole file once and records that layout's
 * column positions and display table, the record count, the earliest and latest 入札日, and the
 * distinct company names in the 応札者 columns. All of this is kept in static fields, so one file is
 * loaded at a time and every getter reflects the latest CheckFile call. CheckFile must run first
 * because it sets the file name and titles that the reading methods depend on. Later passes open a
 * fresh reader with OpenReader, call ReadData for one record at a time until it returns null, and
 * release the reader with CloseReader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using ExcelCreator;

namespace 入札探偵
{
    /// <summary>
    /// Every member is static, so all callers share one loaded file. A second CheckFile call
    /// replaces the state that the first call set.
    /// </summary>
    public class Csv
    {
        //落札方式（指名競争は除く）
        //（ＪＶは１段目が設計施工にもかかわらず、２段目は２～３社で構成されることがあるので、件数が２倍近くとなる事がある）
        //入札日，提出期間開始日，提出期間終了日，受付時期，契約担当，工事番号，工種区分１，工種区分１名，工種区分２，工種区分２名，
        //入札方式区分１，入札方式区分１名，入札方式区分２，入札方式区分２名，工事件名，工事場所，落札者許可№，
        //落札者名，落札者電話番号，落札価格（千円），設計価格（千円），予定価格（千円），最低価格（千円），
        //調査標準価格（千円），概要，工期，備考，発表日，応札者
        private const int OldKekkaNyusatsubi = 5;
        /// <summary>
        /// This is the 0-based index of 応札者 in the old result header, counting シーケンシャル№ as 0. It is
        /// the last of that header's 36 titles. The 入札日 index above is 5 and points at the sixth
        /// title. CheckFile reads company names from this index through to the end of each record.
        /// </summary>
        private const int OldKekkaOusatsusha = 35;
        /// <summary>
        /// CheckFile tests the header with StartsWith, so a matching file must begin with exactly
        /// this text, and extra trailing columns still match. This title differs from
        /// OldKekka2Title only at index 30 (調査標準価格 here, 調査基準価格 there). Neither title is a prefix
        /// of the other, so the order of their two tests does not matter.
        /// </summary>
        private const string OldKekkaTitle = "シーケンシャル№,リンク№,発注者表示順,発注者コード,発注者名,入札日,提出期間開始日,提出期間終了日,受付時期,契約担当,工事番号,工種区分１,工種区分１名,工種区分２,工種区分２名,入札方式区分１,入札方式区分１名,入札方式区分２,入札方式区分２名,工事件名,工事場所,業種,業種参加条件,落札者許可№,落札者名,落札者電話番号,落札価格（千円）,設計価格（千円）,予定価格（千円）,最低価格（千円）,調査標準価格（千円）,概要,工期,備考,発表日,応札者";
        //指名競争方式
        //（ＪＶは１段目が設計施工にもかかわらず、２段目は２～３社で構成されることがあるので、件数が２倍近くとなる事がある）
        //入札日，提出期間開始日，提出期間終了日，受付時期，契約担当，工事番号，工種区分１，工種区分１名，工種区分２，工種区分２名，
        //入札方式区分１，入札方式区分１名，入札方式区分２，入札方式区分２名，工事件名，工事場所，落札者許可№，
        //落札者名，落札者電話番号，落札価格（千円），設計価格（千円），予定価格（千円），最低価格（千円），
        //調査基準価格（千円），概要，工期，備考，発表日，応札者
        private const int OldKekka2Nyusatsubi = 5;
        /// <summary>
        /// Same positions as the first old result layout: the two headers differ in one title text,
        /// not in column order or count.
        /// </summary>
        private const int OldKekka2Ousatsusha = 35;
        /// <summary>
        /// Besides the single index-30 title, this string is identical to OldKekkaTitle, so both
        /// layouts share the same index constants and display columns.
        /// </summary>
        private const string OldKekka2Title = "シーケンシャル№,リンク№,発注者表示順,発注者コード,発注者名,入札日,提出期間開始日,提出期間終了日,受付時期,契約担当,工事番号,工種区分１,工種区分１名,工種区分２,工種区分２名,入札方式区分１,入札方式区分１名,入札方式区分２,入札方式区分２名,工事件名,工事場所,業種,業種参加条件,落札者許可№,落札者名,落札者電話番号,落札価格（千円）,設計価格（千円）,予定価格（千円）,最低価格（千円）,調査基準価格（千円）,概要,工期,備考,発表日,応札者";
        //発注予定の工事
        //（ＪＶは１段目が設計施工にもかかわらず、２段目は２～３社で構成されることがあるので、件数が２倍近くとなる事がある）
        //入札日，提出期間開始日，提出期間終了日，受付時期，契約担当，工事番号，工種区分１，工種区分１名，工種区分２，工種区分２名，
        //入札方式区分１，入札方式区分１名，入札方式区分２，入札方式区分２名，工事件名，工事場所，
        //設計価格（千円），予定価格（千円），最低価格（千円），調査標準価格（千円），概要，工期，備考，発表日
        private const int OldKokokuNyusatsubi = 5;
        /// <summary>
        /// -1 marks a layout with no bidder column. CheckFile's `&gt; 0` test then skips company
        /// collection entirely for this type.
        /// </summary>
        private const int OldKokokuOusatsusha = -1;
        /// <summary>
        /// This header has 31 titles, so ReadData waits for at least 30 fields per record. It is an
        /// exact prefix of OldShimeiTitle, which only appends ",指名業者". For that reason CheckFile
        /// must test the 指名 title before this one, otherwise every 指名 file would be classified as
        /// 公告.
        /// </summary>
        private const string OldKokokuTitle = "シーケンシャル№,リンク№,発注者表示順,発注者コード,発注者名,入札日,提出期間開始日,提出期間終了日,受付時期,契約担当,工事番号,工種区分１,工種区分１名,工種区分２,工種区分２名,入札方式区分１,入札方式区分１名,入札方式区分２,入札方式区分２名,工事件名,工事場所,業種,業種参加条件,設計価格（千円）,予定価格（千円）,最低価格（千円）,調査標準価格（千円）,概要,工期,備考,発表日";
        //指名通知になっている業務
        //（ＪＶは１段目が設計施工にもかかわらず、２段目は２～３社で構成されることがあるので、件数が２倍近くとなる事がある）
        //入札日，提出期間開始日，提出期間終了日，受付時期，契約担当，工事番号，工種区分１，工種区分１名，工種区分２，工種区分２名，
        //入札方式区分１，入札方式区分１名，入札方式区分２，入札方式区分２名，工事件名，工事場所，
        //設計価格（千円），予定価格（千円），最低価格（千円），調査標準価格（千円），概要，工期，備考，発表日，指名業者
        private const int OldShimeiNyusatsubi = 5;
        /// <summary>
        /// Although this layout has a 指名業者 column at index 31, the value -1 means CheckFile
        /// collects no names from it, and Companies stays empty for these files.
        /// </summary>
        private const int OldShimeiOusatsusha = -1;
        /// <summary>
        /// This header has 32 titles, ending in 指名業者 at index 31, which OldShimeiIchiran shows as
        /// its last display column.
        /// </summary>
        private const string OldShimeiTitle = "シーケンシャル№,リンク№,発注者表示順,発注者コード,発注者名,入札日,提出期間開始日,提出期間終了日,受付時期,契約担当,工事番号,工種区分１,工種区分１名,工種区分２,工種区分２名,入札方式区分１,入札方式区分１名,入札方式区分２,入札方式区分２名,工事件名,工事場所,業種,業種参加条件,設計価格（千円）,予定価格（千円）,最低価格（千円）,調査標準価格（千円）,概要,工期,備考,発表日,指名業者";
        //-------------
        //落札方式（指名競争は除く）
        //（ＪＶは１段目が設計施工にもかかわらず、２段目は２～３社で構成されることがあるので、件数が２倍近くとなる事がある）
        //入札日，提出期間開始日，提出期間終了日，受付時期，契約担当，工事番号，工種区分１，工種区分１名，工種区分２，工種区分２名，
        //入札方式区分１，入札方式区分１名，入札方式区分２，入札方式区分２名，工事件名，工事場所，落札者許可No.，
        //落札者名，落札者電話番号，落札価格（千円），設計価格（千円），予定価格（千円），最低価格（千円），
        //調査標準価格（千円），概要，工期，備考，発表日，応札者
        private const int NewKekkaNyusatsubi = 5;
        /// <summary>
        /// The new result layout keeps every index of the old one, 入札日 at 5 and 応札者 at 35. Its
        /// header text differs, so each file matches at most one of the old and new titles.
        /// </summary>
        private const int NewKekkaOusatsusha = 35;
        /// <summary>
        /// This title differs from OldKekkaTitle in its first two titles (シーケンシャルNo., グループNo.) and
        /// in 落札者許可No. at index 23. Because of these differences an old-format header never starts
        /// with this text, and a new-format header never starts with the old one.
        /// </summary>
        private const string NewKekkaTitle = "シーケンシャルNo.,グループNo.,発注者表示順,発注者コード,発注者名,入札日,提出期間開始日,提出期間終了日,受付時期,契約担当,工事番号,工種区分１,工種区分１名,工種区分２,工種区分２名,入札方式区分１,入札方式区分１名,入札方式区分２,入札方式区分２名,工事件名,工事場所,業種,業種参加条件,落札者許可No.,落札者名,落札者電話番号,落札価格（千円）,設計価格（千円）,予定価格（千円）,最低価格（千円）,調査標準価格（千円）,概要,工期,備考,発表日,応札者";
        //発注予定の工事
        //（ＪＶは１段目が設計施工にもかかわらず、２段目は２～３社で構成されることがあるので、件数が２倍近くとなる事がある）
        //入札日，提出期間開始日，提出期間終了日，受付時期，契約担当，工事番号，工種区分１，工種区分１名，工種区分２，工種区分２名，
        //入札方式区分１，入札方式区分１名，入札方式区分２，入札方式区分２名，工事件名，工事場所，
        //設計価格（千円），予定価格（千円），最低価格（千円），調査標準価格（千円），概要，工期，備考，発表日
        private const int NewKokokuNyusatsubi = 5;
        /// <summary>
        /// As in the old layout, -1 disables bidder-name collection for announcement files.
        /// </summary>
        private const int NewKokokuOusatsusha = -1;
        /// <summary>
        /// This title is a prefix of NewShimeiTitle, so CheckFile must test the new 指名 title before
        /// it, just as it does for the old pair.
        /// </summary>
        private const string NewKokokuTitle = "シーケンシャルNo.,グループNo.,発注者表示順,発注者コード,発注者名,入札日,提出期間開始日,提出期間終了日,受付時期,契約担当,工事番号,工種区分１,工種区分１名,工種区分２,工種区分２名,入札方式区分１,入札方式区分１名,入札方式区分２,入札方式区分２名,工事件名,工事場所,業種,業種参加条件,設計価格（千円）,予定価格（千円）,最低価格（千円）,調査標準価格（千円）,概要,工期,備考,発表日";
        //指名通知になっている業務
        //（ＪＶは１段目が設計施工にもかかわらず、２段目は２～３社で構成されることがあるので、件数が２倍近くとなる事がある）
        //入札日，提出期間開始日，提出期間終了日，受付時期，契約担当，工事番号，工種区分１，工種区分１名，工種区分２，工種区分２名，
        //入札方式区分１，入札方式区分１名，入札方式区分２，入札方式区分２名，工事件名，工事場所，
        //設計価格（千円），予定価格（千円），最低価格（千円），調査標準価格（千円），概要，工期，備考，発表日，指名業者
        private const int NewShimeiNyusatsubi = 5;
        /// <summary>
        /// -1 leaves the 指名業者 column at index 31 out of company collection.
        /// </summary>
        private const int NewShimeiOusatsusha = -1;
        /// <summary>
        /// This title has 32 titles, the same count and positions as OldShimeiTitle. Only the first
        /// two titles differ.
        /// </summary>
        private const string NewShimeiTitle = "シーケンシャルNo.,グループNo.,発注者表示順,発注者コード,発注者名,入札日,提出期間開始日,提出期間終了日,受付時期,契約担当,工事番号,工種区分１,工種区分１名,工種区分２,工種区分２名,入札方式区分１,入札方式区分１名,入札方式区分２,入札方式区分２名,工事件名,工事場所,業種,業種参加条件,設計価格（千円）,予定価格（千円）,最低価格（千円）,調査標準価格（千円）,概要,工期,備考,発表日,指名業者";

        /// <summary>
        /// Set on every CheckFile call, including その他 when the header matches none of the seven
        /// titles.
        /// </summary>
        private static CsvType _csvtype;
        /// <summary>
        /// Counts logical records as returned by ReadData, not physical lines, so a record spread
        /// over two lines counts once.
        /// </summary>
        private static int _linecount;
        /// <summary>
        /// Starts at the largest possible value so that the first parsed 入札日 replaces it.
        /// _biddingToDate starts at the smallest value for the same reason.
        /// </summary>
        private static DateTime _biddingFromDate = DateTime.MaxValue;
        private static DateTime _biddingToDate = DateTime.MinValue;
        /// <summary>
        /// Assigned at the start of CheckFile, even when the header is then rejected. OpenReader
        /// reopens whatever path is stored here.
        /// </summary>
        private static string _filename;
        /// <summary>
        /// These are the header fields split on plain commas. Their length minus one is the number
        /// of fields ReadData waits for before it returns a record.
        /// </summary>
        private static String[] _titles;
        /// <summary>
        /// Distinct company names in order of first appearance. CheckFile clears the list at its
        /// start, before it even tests the header.
        /// </summary>
        private static List<String> _companies = new List<string>();
        /// <summary>
        /// Points to one of the six shared display tables, chosen by the header. The first argument
        /// of each entry is a column index into a record: 4 is 発注者名 and 26 is 落札価格 in the result
        /// layouts. The announcement and nomination tables use 23 to 26 for their price columns,
        /// because those headers have no 落札者 columns. The result tables end with a -1 entry that
        /// names columns 26 and 28 (落札価格 and 予定価格) instead of a single source column.
        /// </summary>
        private static IchiranFormat[] _ichiranFormats;
        /// <summary>
        /// Index of 入札日 for the current layout; it is 5 for all seven layouts.
        /// </summary>
        private static int _colunmNyusatsubi;
        /// <summary>
        /// Index of 応札者 for the current layout. It is 35 for the result layouts and -1 where no
        /// bidder column exists.
        /// </summary>
        private static int _colunmOusatsusha;

        public static CsvType Type
        {
            get { return _csvtype; }
        }

        /// <summary>
        /// True once the latest successful scan counted at least one record, so a file with only a
        /// header leaves it false. A rejected header does not reset the count, so the value from an
        /// earlier file remains.
        /// </summary>
        public static bool IsEnable
        {
            get { return _linecount != 0; }
        }

        /// <summary>
        /// Delegates to GetTypeName on the current enum value, so after a rejected header this
        /// reflects その他.
        /// </summary>
        public static String CsvTypeName
        {
            get { return _csvtype.GetTypeName(); }
        }

        /// <summary>
        /// The number of logical records read by the latest successful CheckFile, with header
        /// excluded.
        /// </summary>
        public static int LineCount
        {
            get { return _linecount; }
        }

        /// <summary>
        /// When no record had a parseable 入札日, this returns DateTime.MaxValue and BiddingToDate
        /// returns DateTime.MinValue, so From is later than To.
        /// </summary>
        public static DateTime BiddingFromDate
        {
            get { return _biddingFromDate; }
        }

        /// <summary>
        /// The latest 入札日 seen. Unparseable or missing dates are ignored and do not widen the
        /// range.
        /// </summary>
        public static DateTime BiddingToDate
        {
            get { return _biddingToDate; }
        }

        /// <summary>
        /// Returns the field's own list rather than a copy, so it is cleared and refilled by the
        /// next CheckFile call.
        /// </summary>
        public static List<String> Companies
        {
            get { return _companies; }
        }

        /// <summary>
        /// Includes any columns a file adds after the known title prefix, because the header is
        /// matched by prefix only.
        /// </summary>
        public static String[] Titles
        {
            get { return _titles; }
        }

        /// <summary>
        /// Returns one of the public static tables itself, so changing an entry changes the table
        /// for every later file of that layout.
        /// </summary>
        public static IchiranFormat[] IchiranFormats
        {
            get { return _ichiranFormats; }
        }

        /// <summary>
        /// Returns -1 for the announcement and nomination layouts, which tells callers that the
        /// file has no bidder column.
        /// </summary>
        public static int ColunmOusatsusha
        {
            get { return _colunmOusatsusha; }
        }


        //一覧表出力フォーマット
        public static IchiranFormat[] OldKekkaIchiran = new IchiranFormat[]
            {
                new IchiranFormat(4,   "発注者名",               0.0, 12.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(5,   "入札日",                 0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(6,   "提出期間開始日",         0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(7,   "提出期間終了日",         0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(8,   "受付時期",               2.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(9,   "契約担当",               3.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(10,  "工事番号",               2.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(12,  "工種区分１名",           0.0,  4.50, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(14,  "工種区分２名",           0.0,  4.50, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(16,  "入札方式１名",           1.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(18,  "入札方式２名",           1.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(19,  "工事件名",              10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(20,  "工事場所",               5.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(21,  "業種",                   0.0,  6.60, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(22,  "業種参加条件",          10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(24,  "落札者名",               7.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(25,  "落札者電話番号",         2.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(26,  "落札価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(27,  "設計価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(28,  "予定価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(29,  "最低価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(30,  "調査基準価格",           0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(31,  "概要",                  10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(32,  "工期",                   0.0, 13.25, "[$-411]ggge\"年\"m\"月\"d\"日\"",        IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(33,  "備考",                   3.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(34,  "発表日",                 0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(35,  "応札者",                10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(-1,  "落札率",                 0.0,  8.25, "#,##0.00%",                              IchiranFormat.ValueType.Percent,   xlPosHorz.xlRight, new List<int>{26, 28})
            };

        //一覧表出力フォーマット
        public static IchiranFormat[] OldKekka2Ichiran = new IchiranFormat[]
            {
                new IchiranFormat(4,   "発注者名",               0.0, 12.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(5,   "入札日",                 0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(6,   "提出期間開始日",         0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(7,   "提出期間終了日",         0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(8,   "受付時期",               2.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(9,   "契約担当",               3.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(10,  "工事番号",               2.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(12,  "工種区分１名",           0.0,  4.50, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(14,  "工種区分２名",           0.0,  4.50, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(16,  "入札方式１名",           1.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(18,  "入札方式２名",           1.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(19,  "工事件名",              10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(20,  "工事場所",               5.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(21,  "業種",                   0.0,  6.60, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(22,  "業種参加条件",          10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(24,  "落札者名",               7.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(25,  "落札者電話番号",         2.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(26,  "落札価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(27,  "設計価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(28,  "予定価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(29,  "最低価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(30,  "調査基準価格",           0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(31,  "概要",                  10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(32,  "工期",                   0.0, 13.25, "[$-411]ggge\"年\"m\"月\"d\"日\"",        IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(33,  "備考",                   3.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(34,  "発表日",                 0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(35,  "応札者",                10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(-1,  "落札率",                 0.0,  8.25, "#,##0.00%",                              IchiranFormat.ValueType.Percent,   xlPosHorz.xlRight, new List<int>{26, 28})
            };

        //一覧表出力フォーマット
        public static IchiranFormat[] OldKokokuIchiran = new IchiranFormat[]
            {
                new IchiranFormat(4,   "発注者名",               0.0,  12.0, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(5,   "入札日",                 0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(6,   "提出期間開始日",         0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(7,   "提出期間終了日",         0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(8,   "受付時期",               2.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(9,   "契約担当",               3.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(10,  "工事番号",               2.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(12,  "工種区分１名",           0.0,  4.50, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(14,  "工種区分２名",           0.0,  4.50, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(16,  "入札方式１名",           1.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(18,  "入札方式２名",           1.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(19,  "工事件名",              10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(20,  "工事場所",               5.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(21,  "業種",                   0.0,  6.60, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(22,  "業種参加条件",          10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(23,  "設計価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(24,  "予定価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(25,  "最低価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(26,  "調査基準価格",           0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(27,  "概要",                  10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(28,  "工期",                   0.0, 13.25, "[$-411]ggge\"年\"m\"月\"d\"日\"",        IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(29,  "備考",                   3.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(30,  "発表日",                 0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen)
            };

        //一覧表出力フォーマット
        public static IchiranFormat[] OldShimeiIchiran = new IchiranFormat[]
            {
                new IchiranFormat(4,   "発注者名",               0.0, 12.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(5,   "入札日",                 0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(6,   "提出期間開始日",         0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(7,   "提出期間終了日",         0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(8,   "受付時期",               2.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(9,   "契約担当",               3.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(10,  "工事番号",               2.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(12,  "工種区分１名",           0.0,  4.50, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(14,  "工種区分２名",           0.0,  4.50, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(16,  "入札方式１名",           1.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(18,  "入札方式２名",           1.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(19,  "工事件名",              10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(20,  "工事場所",               5.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(21,  "業種",                   0.0,  6.60, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(22,  "業種参加条件",          10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(23,  "設計価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(24,  "予定価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(25,  "最低価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(26,  "調査基準価格",           0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(27,  "概要",                  10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(28,  "工期",                   0.0, 13.25, "[$-411]ggge\"年\"m\"月\"d\"日\"",        IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(29,  "備考",                   3.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(30,  "発表日",                 0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(31,  "指名業者",              10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen)
            };

        //一覧表出力フォーマット
        public static IchiranFormat[] NewKekkaIchiran = new IchiranFormat[]
            {
                new IchiranFormat(4,   "発注者名",               0.0, 12.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(5,   "入札日",                 0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(6,   "提出期間開始日",         0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(7,   "提出期間終了日",         0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(8,   "受付時期",               2.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(9,   "契約担当",               3.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(10,  "工事番号",               2.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(12,  "工種区分１名",           0.0,  4.50, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(14,  "工種区分２名",           0.0,  4.50, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(16,  "入札方式１名",           1.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(18,  "入札方式２名",           1.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(19,  "工事件名",              10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(20,  "工事場所",               5.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(21,  "業種",                   0.0,  6.60, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(22,  "業種参加条件",          10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(24,  "落札者名",               7.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(25,  "落札者電話番号",         2.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(26,  "落札価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(27,  "設計価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(28,  "予定価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(29,  "最低価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(30,  "調査基準価格",           0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(31,  "概要",                  10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(32,  "工期",                   0.0, 13.25, "[$-411]ggge\"年\"m\"月\"d\"日\"",        IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(33,  "備考",                   3.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(34,  "発表日",                 0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(35,  "応札者",                10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(-1,  "落札率",                 0.0,  8.25, "#,##0.00%",                              IchiranFormat.ValueType.Percent,   xlPosHorz.xlRight, new List<int>{26, 28})
            };

        //一覧表出力フォーマット
        public static IchiranFormat[] NewKokokuIchiran = new IchiranFormat[]
            {
                new IchiranFormat(4,   "発注者名",               0.0, 12.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(5,   "入札日",                 0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(6,   "提出期間開始日",         0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(7,   "提出期間終了日",         0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(8,   "受付時期",               2.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(9,   "契約担当",               3.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(10,  "工事番号",               2.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(12,  "工種区分１名",           0.0,  4.50, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(14,  "工種区分２名",           0.0,  4.50, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(16,  "入札方式１名",           1.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(18,  "入札方式２名",           1.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(19,  "工事件名",              10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(20,  "工事場所",               5.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(21,  "業種",                   0.0,  6.60, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(22,  "業種参加条件",          10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(23,  "設計価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(24,  "予定価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(25,  "最低価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(26,  "調査基準価格",           0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(27,  "概要",                  10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(28,  "工期",                   0.0, 13.25, "[$-411]ggge\"年\"m\"月\"d\"日\"",        IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(29,  "備考",                   3.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(30,  "発表日",                 0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen)
            };

        //一覧表出力フォーマット
        public static IchiranFormat[] NewShimeiIchiran = new IchiranFormat[]
            {
                new IchiranFormat(4,   "発注者名",               0.0, 12.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(5,   "入札日",                 0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(6,   "提出期間開始日",         0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(7,   "提出期間終了日",         0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(8,   "受付時期",               2.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(9,   "契約担当",               3.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(10,  "工事番号",               2.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(12,  "工種区分１名",           0.0,  4.50, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(14,  "工種区分２名",           0.0,  4.50, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(16,  "入札方式１名",           1.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(18,  "入札方式２名",           1.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(19,  "工事件名",              10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(20,  "工事場所",               5.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(21,  "業種",                   0.0,  6.60, "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(22,  "業種参加条件",          10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(23,  "設計価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(24,  "予定価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(25,  "最低価格",               0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(26,  "調査基準価格",           0.0,  8.25, "#,##0",                                  IchiranFormat.ValueType.Numeric,   xlPosHorz.xlRight),
                new IchiranFormat(27,  "概要",                  10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(28,  "工期",                   0.0, 13.25, "[$-411]ggge\"年\"m\"月\"d\"日\"",        IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(29,  "備考",                   3.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen),
                new IchiranFormat(30,  "発表日",                 0.0,  8.50, "yyyy/mm/dd",                             IchiranFormat.ValueType.DateTime,  xlPosHorz.xlPosHorzGen),
                new IchiranFormat(31,  "指名業者",              10.0,  0.0,  "",                                       IchiranFormat.ValueType.String,    xlPosHorz.xlPosHorzGen)
            };

        /// <summary>
        /// Takes no arguments. CheckFile invokes it once per record, after that record's dates and
        /// names have been processed.
        /// </summary>
        public delegate void CheckFileCallback();

        /// <summary>
        /// Returns false only when the header matches none of the known titles, and it then reads
        /// no data. A recognised header returns true even if the file has no records. Exceptions
        /// from opening or reading the file, or from the callback, propagate, and the using block
        /// still closes the reader.
        /// </summary>
        public static bool CheckFile(String filename, CheckFileCallback callback)
        {
            // Stored before the file is opened so that OpenReader can reopen the same path for
            // later passes.
            _filename = filename;
            // Cleared before the header test, so a rejected file leaves Companies empty rather
            // than holding names from the previous file.
            _companies.Clear();
            // Records whether a new-style header matched. Only the splitting of bidder text reads
            // this flag.
            bool newType = false;
            // The file is decoded as Shift-JIS. A missing or locked file throws from the
            // StreamReader constructor before any state other than the file name and companies has
            // changed.
            using (TextReader reader = new StreamReader(filename, Encoding.GetEncoding("SHIFT-JIS")))
            {
                //タイトル読込
                String line = reader.ReadLine() ?? "";  // An empty file matches no title.
                // The order of these tests matters: each 公告 title is a prefix of the 指名 title of
                // the same generation, so 指名 is tested first. A file whose header merely starts
                // with a known title, with extra columns after it, is still accepted.
                if (line.StartsWith(OldKekkaTitle))
                {
                    // These four assignments must be kept together: the type, both column indices
                    // and the display table all describe the same layout.
                    _csvtype = CsvType.旧結果;
                    _colunmNyusatsubi = OldKekkaNyusatsubi;
                    _colunmOusatsusha = OldKekkaOusatsusha;
                    _ichiranFormats = OldKekkaIchiran;
                }
                else if (line.StartsWith(OldKekka2Title))
                {
                    _csvtype = CsvType.旧結果2;
                    _colunmNyusatsubi = OldKekka2Nyusatsubi;
                    _colunmOusatsusha = OldKekka2Ousatsusha;
                    _ichiranFormats = OldKekka2Ichiran;
                }
                else if (line.StartsWith(OldShimeiTitle))
                {
                    // Tested before OldKokokuTitle, because a 指名 header also starts with the 公告
                    // title and would otherwise be taken as 公告.
                    _csvtype = CsvType.旧指名;
                    _colunmNyusatsubi = OldShimeiNyusatsubi;
                    _colunmOusatsusha = OldShimeiOusatsusha;
                    _ichiranFormats = OldShimeiIchiran;
                }
                else if (line.StartsWith(OldKokokuTitle))
                {
                    // Reached only when the header is not a 指名 header, so a match here means the
                    // line starts with the 公告 title and does not continue with ",指名業者".
                    _csvtype = CsvType.旧公告;
                    _colunmNyusatsubi = OldKokokuNyusatsubi;
                    _colunmOusatsusha = OldKokokuOusatsusha;
                    _ichiranFormats = OldKokokuIchiran;
                }
                else if (line.StartsWith(NewKekkaTitle))
                {
                    // The new titles start differently from the old ones (シーケンシャルNo. instead of
                    // シーケンシャル№), so no old header can reach these branches by prefix.
                    _csvtype = CsvType.新結果;
                    _colunmNyusatsubi = NewKekkaNyusatsubi;
                    _colunmOusatsusha = NewKekkaOusatsusha;
                    _ichiranFormats = NewKekkaIchiran;
                    // Marks that the bidder text comes from a new-style file.
                    newType = true;
                }
                else if (line.StartsWith(NewShimeiTitle))
                {
                    // Checked before NewKokokuTitle for the same prefix reason as the old pair.
                    _csvtype = CsvType.新指名;
                    _colunmNyusatsubi = NewShimeiNyusatsubi;
                    _colunmOusatsusha = NewShimeiOusatsusha;
                    _ichiranFormats = NewShimeiIchiran;
                    newType = true;
                }
                else if (line.StartsWith(NewKokokuTitle))
                {
                    // As in the old branches, this is reached only when the header is not the
                    // longer 指名 header.
                    _csvtype = CsvType.新公告;
                    _colunmNyusatsubi = NewKokokuNyusatsubi;
                    _colunmOusatsusha = NewKokokuOusatsusha;
                    _ichiranFormats = NewKokokuIchiran;
                    newType = true;
                }
                else
                {
                    // On an unknown header only the type changes. The titles, display table, line
                    // count and date range keep whatever an earlier call left, and the companies
                    // list is already empty.
                    _csvtype = CsvType.その他;
                    return false;
                }
                // Splits on plain commas, not with ReadData's quote-aware pattern. With the
                // 36-title result header this gives 36 titles, so ReadData waits for 35 fields.
                _titles = line.Split(',');

                //データ読込
                _linecount = 0;
                // Both sentinels are reset here, after the header has been accepted, so a rejected
                // file does not disturb the previous range.
                _biddingFromDate = DateTime.MaxValue;
                _biddingToDate = DateTime.MinValue;

                // Holds one logical record at a time. Each list is fresh from ReadData and is not
                // kept after the iteration.
                List<String> data;
                // The loop ends when ReadData returns null at end of file. Any fields gathered for
                // an unfinished last record are dropped.
                while ((data = ReadData(reader)) != null)
                {
                    // Counted before any field checks, so a record with a short or unparseable row
                    // still adds to LineCount.
                    _linecount++;

                    //入札日（最古、最新）を求める
                    DateTime date;
                    // The length test guards against records too short to reach the 入札日 column.
                    // TryParse uses the current culture, and a value it cannot parse leaves the
                    // range unchanged.
                    if (data.Count > _colunmNyusatsubi && DateTime.TryParse(data[_colunmNyusatsubi], out date))
                    {
                        // Two independent ifs, not else-if: the first parsed date must set both
                        // ends. For example, a single record dated day D makes From and To both D.
                        if (date < _biddingFromDate) _biddingFromDate = date;
                        if (date > _biddingToDate) _biddingToDate = date;
                    }

                    //応札者
                    if (_colunmOusatsusha > 0 && data.Count > _colunmOusatsusha)
                    {
                        // Every field from the 応札者 index to the end of the record is treated as
                        // bidder text. With the 36-title layouts this is normally index 35 alone,
                        // plus any further fields a record happens to carry.
                        for (int i = _colunmOusatsusha; i < data.Count; i++)
                        {
                            // Removes the full-width ＪＶ marker wherever it appears, before
                            // parentheses are stripped.
                            String str = data[i].Replace("ＪＶ", "");
                            // The lazy pattern matches from a full-width （ to the nearest
                            // following full-width ）, so each bracketed note is matched
                            // separately.
                            Regex re = new Regex("（.*?）");
                            // Matches come from the text as it was before any removal. Replace
                            // deletes every copy of the matched text, so a repeated note is
                            // removed on its first match.
                            for (Match match = re.Match(str); match.Success; match = match.NextMatch())
                            {
                                // Example: "Ａ社・Ｂ社ＪＶ（代表）、Ｃ社" becomes "Ａ社・Ｂ社（代表）、Ｃ社" after the ＪＶ
                                // removal, then "Ａ社・Ｂ社、Ｃ社" here.
                                str = str.Replace(match.Value, "");
                            }

                            // Splitting on 、 and ・ turns the cleaned example "Ａ社・Ｂ社、Ｃ社" into Ａ社,
                            // Ｂ社 and Ｃ社.
                            String[] companies = null;
                            if (newType)
                                companies = str.Split('、', '・');
                            else
                                companies = str.Split('・', '、');

                            // Each piece is added once. An empty piece, which comes from adjacent
                            // separators or from a separator at either end, is skipped.
                            foreach (String company in companies)
                            {
                                if (string.IsNullOrEmpty(company)) continue;
                                // Contains compares whole strings exactly, so "Ａ社" and "Ａ社 " count
                                // as different names. Each lookup scans the whole list.
                                if (!_companies.Contains(company))
                                {
                                    _companies.Add(company);
                                }
                            }
                        }
                    }

                    // Runs after the record is fully processed, so LineCount, the date range and
                    // Companies already include this record when the callback reads them.
                    callback();
                }
            }
            // Reached for every recognised header, including a file whose only line is the header.
            return true;
        }

        /// <summary>
        /// Each call opens a new, independent reader on the file chosen by the latest CheckFile.
        /// The caller owns the reader and should pass it to CloseReader when done.
        /// </summary>
        public static TextReader OpenReader()
        {
            TextReader reader = new StreamReader(_filename, Encoding.GetEncoding("SHIFT-JIS"));
            // The header is discarded so that the first ReadData call on this reader returns the
            // first data record.
            reader.ReadLine();  //ヘッダ部は読み飛ばし
            return reader;
        }

        /// <summary>
        /// Builds one logical record by reading physical lines and appending each line's fields,
        /// until at least one field fewer than the title count has been collected. It returns null
        /// at end of file. It needs _titles from an earlier successful CheckFile.
        /// </summary>
        public static List<String> ReadData(TextReader reader, String type = "")
        {
            // Fields are appended across lines, so a record broken over two lines comes back as
            // one list holding the fields of both lines.
            List<String> lst = new List<string>();

            // An unquoted field is any run of characters other than a comma, including the empty
            // run. An empty line therefore still yields one empty field.
            String noQuotePattern = "(?<value>[^,]*)";
            // A quoted field may contain commas and doubled quotes. The lazy repetition still
            // reaches the closing quote that the line pattern needs before the next comma or the
            // line end.
            String quotePattern = "\"(?<value>(\"\"|[^\"])*?)\"";
            // The quoted alternative is tried first. Example: the line a,"b,c","d""e" yields the
            // captures a, then b,c, then d""e.
            String valuePattern = String.Format("({0}|{1})", quotePattern, noQuotePattern);
            // Anchoring both ends forces the fields to cover the whole line. Every repetition's
            // capture lands in the single "value" group, in field order.
            String linePattern = String.Format("^{0}(,{0})*$", valuePattern);
            var re = new Regex(linePattern);
            // One less than the title count. For example, 36 titles give 35, so a one-line record
            // of 36 fields ends after that line, and so does a row that lacks only its last
            // column.
            int max = _titles.Length - 1;
            // The counter advances inside the capture loop. A line can overshoot the threshold,
            // and all of that line's fields are still kept.
            for (int count = 0; count < max; /*nothing*/ )
            {
                string data = reader.ReadLine();
                // End of file returns null even when some fields of a record were already
                // gathered, and those fields are discarded.
                if (data == null)
                {
                    return null;
                }
                Match m = re.Match(data);
                if (m.Success)
                {
                    // Captures arrive left to right, so the list order matches the header's column
                    // order for a one-line record.
                    foreach (Capture cap in m.Groups["value"].Captures)
                    {
                        // Trim also applies to the inside of a quoted field, so spaces just within
                        // the quotes are removed as well.
                        String temp = cap.Value.Trim();
                        // The quoted alternative already leaves the enclosing quotes out of its
                        // capture. This strips them when the unquoted alternative took them in,
                        // for example a quoted field with spaces before its opening quote. Doubled
                        // quotes are unescaped in either case.
                        if (temp.StartsWith("\"") && temp.EndsWith("\""))
                        {
                            temp = temp.Substring(1, temp.Length - 2);
                        }
                        temp = temp.Replace("\"\"", "\"");
                        temp = temp.Replace("\r", "");
                        temp = temp.Replace("\n", "");
                        // Every capture is added, including empty ones, so a record keeps its
                        // column positions when fields are blank.
                        lst.Add(temp);
                        count++;
                    }
                }
            }
            // The returned list has at least the threshold number of fields, and it may have more.
            return lst;
        }
                
        /// <summary>
        /// Close and Dispose both release the underlying file, so the reader cannot be used for
        /// ReadData afterwards.
        /// </summary>
        public static void CloseReader(TextReader reader)
        {
            reader.Close();
            reader.Dispose();
        }
    }
}
