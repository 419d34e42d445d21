/*
 * Supplies, for each CsvTitleType value, the fixed facts needed to read one bid-data CSV layout
 * and turn it into an Excel list. These facts are the exact header line, a regular expression that
 * tells data rows from other lines, the layout kind and its old or new version, the positions of
 * the bid date and of the firm list, and the ordered column specifications for the list sheet.
 * Every method is a switch over the seven enum values. Each throws ArgumentOutOfRangeException
 * naming "e" for any other value, such as an integer cast to the enum. The column numbers returned
 * by the index methods and used in the IchiranFormat entries are zero-based positions in the
 * header from GetTitle, so the header text, the index methods and the format arrays must change
 * together.
 */
using System;
using System.Collections.Generic;
using ExcelCreator;

namespace 入札探偵
{
	//====================================================================================================
	//
	//	CsvTitleType列挙体の拡張メソッド
	//
	//====================================================================================================
	public static class CsvTitleTypeExt
	{
		/// <summary>
		/// Returns the full header line for the layout, with fields separated by commas and no
		/// spaces. The results layouts have 36 fields, ending with 応札者 at position 35; the
		/// nomination layouts have 32, ending with 指名業者 at 31; the announcement layouts have 31,
		/// ending with 発表日 at 30. GetOsatsushaColumnIndex and the IchiranFormat column numbers rely
		/// on these positions, counting シーケンシャル as position 0.
		/// </summary>
		public static String GetTitle(this CsvTitleType e)
		{
			switch (e) {
			case CsvTitleType.旧結果:
				return
					"シーケンシャル№,リンク№,発注者表示順,発注者コード,発注者名,入札日,提出期間開始日,提出期間終了日,受付時期,契約担当,工事番号," +
					"工種区分１,工種区分１名,工種区分２,工種区分２名,入札方式区分１,入札方式区分１名,入札方式区分２,入札方式区分２名," +
					"工事件名,工事場所,業種,業種参加条件,落札者許可№,落札者名,落札者電話番号," +
					"落札価格（千円）,設計価格（千円）,予定価格（千円）,最低価格（千円）,調査標準価格（千円）," +
					"概要,工期,備考,発表日,応札者";

			// 旧統計 differs from 旧結果 only at position 30, which reads 調査基準価格 here instead of 調査標準価格;
			// every other field and the field order are the same.
			case CsvTitleType.旧統計:
				return
					"シーケンシャル№,リンク№,発注者表示順,発注者コード,発注者名,入札日,提出期間開始日,提出期間終了日,受付時期,契約担当,工事番号," +
					"工種区分１,工種区分１名,工種区分２,工種区分２名,入札方式区分１,入札方式区分１名,入札方式区分２,入札方式区分２名," +
					"工事件名,工事場所,業種,業種参加条件,落札者許可№,落札者名,落札者電話番号," +
					"落札価格（千円）,設計価格（千円）,予定価格（千円）,最低価格（千円）,調査基準価格（千円）," +
					"概要,工期,備考,発表日,応札者";

			// Drops the four winner fields (落札者許可№, 落札者名, 落札者電話番号, 落札価格), so every later field
			// sits four positions earlier than in the results header: 設計価格 moves from 27 to 23,
			// and the list of nominated firms lands at 31.
			case CsvTitleType.旧指名:
				return
					"シーケンシャル№,リンク№,発注者表示順,発注者コード,発注者名,入札日,提出期間開始日,提出期間終了日,受付時期,契約担当,工事番号," +
					"工種区分１,工種区分１名,工種区分２,工種区分２名,入札方式区分１,入札方式区分１名,入札方式区分２,入札方式区分２名," +
					"工事件名,工事場所,業種,業種参加条件," +
					"設計価格（千円）,予定価格（千円）,最低価格（千円）,調査標準価格（千円）," +
					"概要,工期,備考,発表日,指名業者";

			// The same as 旧指名 without the trailing 指名業者 field, so the line ends at 発表日 and there
			// is no firm-list column at all.
			case CsvTitleType.旧公告:
				return
					"シーケンシャル№,リンク№,発注者表示順,発注者コード,発注者名,入札日,提出期間開始日,提出期間終了日,受付時期,契約担当,工事番号," +
					"工種区分１,工種区分１名,工種区分２,工種区分２名,入札方式区分１,入札方式区分１名,入札方式区分２,入札方式区分２名," +
					"工事件名,工事場所,業種,業種参加条件," +
					"設計価格（千円）,予定価格（千円）,最低価格（千円）,調査標準価格（千円）," +
					"概要,工期,備考,発表日";

			// 旧 headers write the number sign as № (リンク№, 落札者許可№), while the 新 headers use "No."
			// and name the second column グループNo. The text therefore differs even though the field
			// order matches 旧結果 position for position.
			case CsvTitleType.新結果:
				return
					"シーケンシャルNo.,グループNo.,発注者表示順,発注者コード,発注者名,入札日,提出期間開始日,提出期間終了日,受付時期,契約担当,工事番号," +
					"工種区分１,工種区分１名,工種区分２,工種区分２名,入札方式区分１,入札方式区分１名,入札方式区分２,入札方式区分２名," +
					"工事件名,工事場所,業種,業種参加条件,落札者許可No.,落札者名,落札者電話番号," +
					"落札価格（千円）,設計価格（千円）,予定価格（千円）,最低価格（千円）,調査基準価格（千円）," +
					"概要,工期,備考,発表日,応札者";

			// 新指名 and 新公告 keep the field order of their 旧 counterparts; apart from the No.
			// spelling, position 26 here reads 調査基準価格 rather than 調査標準価格.
			case CsvTitleType.新指名:
				return
					"シーケンシャルNo.,グループNo.,発注者表示順,発注者コード,発注者名,入札日,提出期間開始日,提出期間終了日,受付時期,契約担当,工事番号," +
					"工種区分１,工種区分１名,工種区分２,工種区分２名,入札方式区分１,入札方式区分１名,入札方式区分２,入札方式区分２名," +
					"工事件名,工事場所,業種,業種参加条件," +
					"設計価格（千円）,予定価格（千円）,最低価格（千円）,調査基準価格（千円）," +
					"概要,工期,備考,発表日,指名業者";

			case CsvTitleType.新公告:
				return
					"シーケンシャルNo.,グループNo.,発注者表示順,発注者コード,発注者名,入札日,提出期間開始日,提出期間終了日,受付時期,契約担当,工事番号," +
					"工種区分１,工種区分１名,工種区分２,工種区分２名,入札方式区分１,入札方式区分１名,入札方式区分２,入札方式区分２名," +
					"工事件名,工事場所,業種,業種参加条件," +
					"設計価格（千円）,予定価格（千円）,最低価格（千円）,調査基準価格（千円）," +
					"概要,工期,備考,発表日";
			}
			// Reached only when e matches none of the cases, because every case returns.
			throw new ArgumentOutOfRangeException("e");
		}

		// データ行チェック用文字列
		public static String GetDataLineCheck(this CsvTitleType e)
		{
			// The pattern is anchored only at the start. A line qualifies when it begins with two
			// runs of digits, then S followed by digits, then C followed by digits, each separated
			// by a comma, and anything after the fourth field is ignored. For example,
			// "12,3,S1,C100,..." matches, while a header line, which starts with text, does not.
			// These four fields are the first four header columns (シーケンシャル, リンク/グループ, 発注者表示順,
			// 発注者コード), which sit in the same place in all seven layouts, so one pattern serves
			// them all.
			switch (e) {
			case CsvTitleType.旧結果:
			case CsvTitleType.旧統計:
			case CsvTitleType.旧指名:
			case CsvTitleType.旧公告:
			case CsvTitleType.新結果:
			case CsvTitleType.新指名:
			case CsvTitleType.新公告:
				return @"^\d+,\d+,S\d+,C\d+";
			}
			throw new ArgumentOutOfRangeException("e");
		}

		// CSV入札制度タイプ
		public static CsvNyusatsuSeidoType GetCsvNyusatsuSeidoType(this CsvTitleType e) {
			// Groups the layouts by kind. 旧統計 counts as results together with 旧結果 and 新結果, while
			// nominations and announcements each map from their 旧 and 新 forms. The grouping is the
			// same as in GetOsatsushaColumnIndex, which gives one answer per group.
			switch (e) {
			case CsvTitleType.旧結果:
			case CsvTitleType.旧統計:
			case CsvTitleType.新結果:
				return CsvNyusatsuSeidoType.Kekka;
			case CsvTitleType.旧指名:
			case CsvTitleType.新指名:
				return CsvNyusatsuSeidoType.Shimei;
			case CsvTitleType.旧公告:
			case CsvTitleType.新公告:
				return CsvNyusatsuSeidoType.Koukoku;
			}
			throw new ArgumentOutOfRangeException("e");
		}

		// CSVバージョンタイプの取得
		public static CsvVersionType GetCsvVersionType(this CsvTitleType e) {
			// Splits on the 旧 or 新 prefix alone, without regard to the layout kind, so 旧統計 counts
			// as Old.
			switch (e) {
			case CsvTitleType.旧結果:
			case CsvTitleType.旧統計:
			case CsvTitleType.旧指名:
			case CsvTitleType.旧公告:
				return CsvVersionType.Old;
			case CsvTitleType.新結果:
			case CsvTitleType.新指名:
			case CsvTitleType.新公告:
				return CsvVersionType.New;
			}
			throw new ArgumentOutOfRangeException("e");
		}

		//今回に合ったインデックスを返す
		public static int GetNyusatsubiColumnIndex(this CsvTitleType e)
		{
			// Every layout keeps 入札日 at position 5 of its header, so all cases return the same
			// value. An enum value added without a case here raises the exception instead of
			// defaulting to 5.
			switch (e) {
			case CsvTitleType.旧結果:
			case CsvTitleType.旧統計:
			case CsvTitleType.旧指名:
			case CsvTitleType.旧公告:
			case CsvTitleType.新結果:
			case CsvTitleType.新指名:
			case CsvTitleType.新公告:
				return 5;
			}
			throw new ArgumentOutOfRangeException("e");
		}

		//今回に合ったインデックスを返す
		public static int GetOsatsushaColumnIndex(this CsvTitleType e)
		{
			// Returns the position of the header field that lists firms: 35 (応札者) for results and
			// 31 (指名業者) for nominations. Announcement layouts have no such field and return -1.
			// Indexing a split row with -1 throws, so the negative value has to be tested before
			// use.
			switch (e) {
			case CsvTitleType.旧結果:
			case CsvTitleType.旧統計:
			case CsvTitleType.新結果:
				return 35;
			case CsvTitleType.旧指名:
			case CsvTitleType.新指名:
				return 31;
			case CsvTitleType.旧公告:
			case CsvTitleType.新公告:
				return -1;
			}
			throw new ArgumentOutOfRangeException("e");
		}

		//今回の一覧表をつくるのに合った列を返す
		public static IchiranFormat[] GetIchiranFormat(this CsvTitleType e)
		{
			// Builds a new array on each call. The array lists, in sheet order, the CSV columns
			// that go into the list sheet, each with a heading, two numeric arguments, an Excel
			// number format, a value type, a horizontal alignment and an optional list of source
			// columns. Code columns 0–3, 11, 13, 15 and 17 are left out, and only the matching
			// name columns 12, 14, 16 and 18 appear. In every entry exactly one of the two numeric
			// arguments is non-zero. Headings are shorter than the header text: 区分 and （千円） are
			// dropped.
			switch (e) {
			//-----旧結果,旧統計----------
			case CsvTitleType.旧結果:
			case CsvTitleType.旧統計:
				// 旧結果 and 旧統計 share this list of 28 entries. Of these, 27 come straight from
				// columns 4 to 35, skipping 23 (落札者許可№) besides the code columns. The last entry,
				// 落札率, has -1 in place of a column number and names columns 26 and 28, which are
				// 落札価格 and 予定価格 in this header. Its format "#,##0.00%" shows a value of 0.9523 as
				// 95.23%. Prices use "#,##0" and right alignment, and dates use "yyyy/mm/dd". 工期
				// uses an era-year format with 年, 月 and 日 as literal text.
				return new IchiranFormat[]{
					new IchiranFormat(4,"発注者名",0.0,12.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(5,"入札日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(6,"提出期間開始日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(7,"提出期間終了日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(8,"受付時期",2.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(9,"契約担当",3.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(10,"工事番号",2.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(12,"工種区分１名",0.0,4.5,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(14,"工種区分２名",0.0,4.5,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(16,"入札方式１名",1.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(18,"入札方式２名",1.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(19,"工事件名",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(20,"工事場所",5.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(21,"業種",0.0,6.6,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(22,"業種参加条件",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					//-----結果のみ-----------
					new IchiranFormat(24,"落札者名",7.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(25,"落札者電話番号",2.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(26,"落札価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					//-----結果と公告-----------
					new IchiranFormat(27,"設計価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					new IchiranFormat(28,"予定価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					new IchiranFormat(29,"最低価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					new IchiranFormat(30,"調査基準価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					//-----------------
					new IchiranFormat(31,"概要",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(32,"工期",0.0,13.25,"[$-411]ggge\"年\"m\"月\"d\"日\"",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(33,"備考",3.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(34,"発表日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					//-----結果のみ-----------
					new IchiranFormat(35,"応札者",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					//-----------------
					new IchiranFormat(-1,"落札率",0.0,8.0,"#,##0.00%",IchiranFormat.ValueType.Percent, xlPosHorz.xlRight, new List<int> {26,28})
				};

			//-----旧指名-----------
			case CsvTitleType.旧指名:
				// 旧指名 list with 24 entries: the same first 15 entries as the results list, then
				// the price, summary and date columns four positions earlier (23–30), ending with
				// 31 指名業者. It has no winner columns and no 落札率 entry, so nothing in it refers to a
				// 落札価格 column.
				return new IchiranFormat[]{
					new IchiranFormat(4,"発注者名",0.0,12.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(5,"入札日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(6,"提出期間開始日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(7,"提出期間終了日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(8,"受付時期",2.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(9,"契約担当",3.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(10,"工事番号",2.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(12,"工種区分１名",0.0,4.5,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(14,"工種区分２名",0.0,4.5,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(16,"入札方式１名",1.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(18,"入札方式２名",1.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(19,"工事件名",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(20,"工事場所",5.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(21,"業種",0.0,6.6,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(22,"業種参加条件",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					//-----結果、公告-----------
					new IchiranFormat(23,"設計価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					new IchiranFormat(24,"予定価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					new IchiranFormat(25,"最低価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					new IchiranFormat(26,"調査基準価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					//-----------------
					new IchiranFormat(27,"概要",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(28,"工期",0.0,13.25,"[$-411]ggge\"年\"m\"月\"d\"日\"",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(29,"備考",3.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(30,"発表日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(31,"指名業者",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null)
				};

			//-----旧公告-----------
			case CsvTitleType.旧公告:
				// 旧公告 is the 旧指名 list without the final 指名業者 entry. Its 23 entries end at column
				// 30, the last field of the 31-field announcement header.
				return new IchiranFormat[]{
					new IchiranFormat(4,"発注者名",0.0,12.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(5,"入札日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(6,"提出期間開始日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(7,"提出期間終了日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(8,"受付時期",2.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(9,"契約担当",3.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(10,"工事番号",2.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(12,"工種区分１名",0.0,4.5,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(14,"工種区分２名",0.0,4.5,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(16,"入札方式１名",1.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(18,"入札方式２名",1.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(19,"工事件名",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(20,"工事場所",5.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(21,"業種",0.0,6.6,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(22,"業種参加条件",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					//-----結果、公告-----------
					new IchiranFormat(23,"設計価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					new IchiranFormat(24,"予定価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					new IchiranFormat(25,"最低価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					new IchiranFormat(26,"調査基準価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					//-----------------
					new IchiranFormat(27,"概要",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(28,"工期",0.0,13.25,"[$-411]ggge\"年\"m\"月\"d\"日\"",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(29,"備考",3.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(30,"発表日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null)
				};

			//-----新結果-----------
			case CsvTitleType.新結果:
				// 新結果 repeats the 旧結果 list entry for entry, column numbers included, because the 新
				// header keeps the same field positions. The 落札率 entry again names 26 and 28. The
				// heading at column 30 is 調査基準価格 in both, whatever the 旧 header calls that field.
				return new IchiranFormat[]{
					new IchiranFormat(4,"発注者名",0.0,12.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(5,"入札日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(6,"提出期間開始日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(7,"提出期間終了日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(8,"受付時期",2.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(9,"契約担当",3.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(10,"工事番号",2.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(12,"工種区分１名",0.0,4.5,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(14,"工種区分２名",0.0,4.5,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(16,"入札方式１名",1.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(18,"入札方式２名",1.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(19,"工事件名",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(20,"工事場所",5.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(21,"業種",0.0,6.6,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(22,"業種参加条件",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					//-----結果のみ-----------
					new IchiranFormat(24,"落札者名",7.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(25,"落札者電話番号",2.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(26,"落札価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					//-----結果と公告-----------
					new IchiranFormat(27,"設計価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					new IchiranFormat(28,"予定価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					new IchiranFormat(29,"最低価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					new IchiranFormat(30,"調査基準価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					//-----------------
					new IchiranFormat(31,"概要",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(32,"工期",0.0,13.25,"[$-411]ggge\"年\"m\"月\"d\"日\"",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(33,"備考",3.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(34,"発表日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					//-----結果のみ-----------
					new IchiranFormat(35,"応札者",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					//-----------------
					new IchiranFormat(-1,"落札率",0.0,8.0,"#,##0.00%",IchiranFormat.ValueType.Percent, xlPosHorz.xlRight, new List<int>{26,28})
				};

			//-----新指名-----------
			case CsvTitleType.新指名:
				// 新指名 matches 旧指名 entry for entry, and the nominated-firm column stays at 31, the
				// value GetOsatsushaColumnIndex returns for this layout.
				return new IchiranFormat[]{
					new IchiranFormat(4,"発注者名",0.0,12.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(5,"入札日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(6,"提出期間開始日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(7,"提出期間終了日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(8,"受付時期",2.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(9,"契約担当",3.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(10,"工事番号",2.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(12,"工種区分１名",0.0,4.5,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(14,"工種区分２名",0.0,4.5,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(16,"入札方式１名",1.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(18,"入札方式２名",1.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(19,"工事件名",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(20,"工事場所",5.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(21,"業種",0.0,6.6,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(22,"業種参加条件",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					//-----結果、公告-----------
					new IchiranFormat(23,"設計価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					new IchiranFormat(24,"予定価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					new IchiranFormat(25,"最低価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					new IchiranFormat(26,"調査基準価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					//-----------------
					new IchiranFormat(27,"概要",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(28,"工期",0.0,13.25,"[$-411]ggge\"年\"m\"月\"d\"日\"",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(29,"備考",3.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(30,"発表日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(31,"指名業者",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null)
				};

			//-----新公告-----------
			case CsvTitleType.新公告:
				// 新公告 matches 旧公告 and, like it, has no firm column, consistent with the -1 from
				// GetOsatsushaColumnIndex.
				return new IchiranFormat[]{
					new IchiranFormat(4,"発注者名",0.0,12.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(5,"入札日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(6,"提出期間開始日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(7,"提出期間終了日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(8,"受付時期",2.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(9,"契約担当",3.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(10,"工事番号",2.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(12,"工種区分１名",0.0,4.5,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(14,"工種区分２名",0.0,4.5,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(16,"入札方式１名",1.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(18,"入札方式２名",1.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(19,"工事件名",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(20,"工事場所",5.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(21,"業種",0.0,6.6,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(22,"業種参加条件",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					//-----結果、公告-----------
					new IchiranFormat(23,"設計価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					new IchiranFormat(24,"予定価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					new IchiranFormat(25,"最低価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					new IchiranFormat(26,"調査基準価格",0.0,10.0,"#,##0",IchiranFormat.ValueType.Numeric, xlPosHorz.xlRight, null),
					//-----------------
					new IchiranFormat(27,"概要",10.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(28,"工期",0.0,13.25,"[$-411]ggge\"年\"m\"月\"d\"日\"",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null),
					new IchiranFormat(29,"備考",3.0,0.0,"",IchiranFormat.ValueType.String, xlPosHorz.xlLeft, null),
					new IchiranFormat(30,"発表日",0.0,11.5,"yyyy/mm/dd",IchiranFormat.ValueType.DateTime, xlPosHorz.xlLeft, null)
				};
			}
			// Reached only for values outside the seven cases; each case above returns its own
			// newly built array.
			throw new ArgumentOutOfRangeException("e");
		}

	}	// cls
}	// ns
