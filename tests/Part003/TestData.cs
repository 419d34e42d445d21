using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Tests.Part003
{
	/// <summary>
	/// Writes bidding CSVs (Shift-JIS) of type 結果, 指名 and 公告 with the headers the program
	/// recognises. Row i is built from a fixed pattern (k = i % 6 for the bidders, i % 5 for the
	/// orderer), so the tests know every value:
	///   orderer   C130100 東京都 / C130201 八王子市 / C130601 港区 / C133001 檜原村 / C000101 国土交通省
	///   入札日    2024/04/05 + 37*i days (row 8 falls in January 2025)
	///   予定価格  10000 + 1000*i, 落札価格 = 予定価格 * (80 + 7*i % 16) / 100 (結果 only; the ratios
	///             0.80 0.87 0.94 0.85 0.92 0.83 0.90 0.81 0.88 0.95 for rows 0-9)
	///   winner / bidders (one bidder per column, from 応札者 on): see Winners and Bidders.
	/// Row 2 writes its 概要 quoted with a comma inside ("舗装,延長1200m") and its 備考 broken over
	/// two physical lines ("特記" + newline + "事項"); the program reads them back as "舗装,延長1200m"
	/// and "特記事項". Rows() returns the values as the program should read them.
	/// </summary>
	public static class TestData
	{
		public static readonly string[] Orderers = { "東京都", "八王子市", "港区", "檜原村", "国土交通省" };
		public static readonly string[] OrdererCodes = { "C130100", "C130201", "C130601", "C133001", "C000101" };

		/// <summary>落札者名 for k = i % 6.</summary>
		public static readonly string[] Winners = {
			"山田建設", "田中組・佐藤建設ＪＶ", "鈴木工業", "山田建設・高橋土木ＪＶ", "佐藤建設", "高橋土木" };

		/// <summary>応札者 columns for k = i % 6 (the winner first; some with a bracketed count).</summary>
		public static readonly string[][] Bidders = {
			new[] { "山田建設", "鈴木工業（2）", "田中組" },
			new[] { "田中組・佐藤建設ＪＶ", "山田建設", "高橋土木（1）" },
			new[] { "鈴木工業", "山田建設・高橋土木ＪＶ（2）", "佐藤建設" },
			new[] { "山田建設・高橋土木ＪＶ", "鈴木工業", "田中組" },
			new[] { "佐藤建設", "山田建設", "鈴木工業", "伊藤工務店" },
			new[] { "高橋土木", "田中組（3）", "佐藤建設・鈴木工業ＪＶ" },
		};

		/// <summary>The companies that win; 伊藤工務店 only bids (row k = 4).</summary>
		public static readonly string[] Companies = { "山田建設", "鈴木工業", "田中組", "佐藤建設", "高橋土木" };

		static Encoding SJis
		{
			get { return Encoding.GetEncoding("shift_jis"); }
		}

		/// <summary>The header line of a 結果 / 指名 / 公告 file, new (No.) or old (№) layout.</summary>
		public static string Header(string type, bool old = false)
		{
			string no = old ? "№" : "No.";
			string h = (old ? "シーケンシャル№,リンク№," : "シーケンシャルNo.,グループNo.,") +
				"発注者表示順,発注者コード,発注者名,入札日,提出期間開始日,提出期間終了日,受付時期,契約担当,工事番号," +
				"工種区分１,工種区分１名,工種区分２,工種区分２名,入札方式区分１,入札方式区分１名,入札方式区分２,入札方式区分２名," +
				"工事件名,工事場所,業種,業種参加条件,";
			if (type == "結果")
				h += "落札者許可" + no + ",落札者名,落札者電話番号,落札価格（千円）,";
			h += "設計価格（千円）,予定価格（千円）,最低価格（千円）," + (old ? "調査標準価格（千円）," : "調査基準価格（千円）,") +
				"概要,工期,備考,発表日";
			if (type == "結果") h += ",応札者";
			else if (type == "指名") h += ",指名業者";
			else if (type != "公告") throw new ArgumentException("type");
			return h;
		}

		public static DateTime NyusatsuBi(int i) { return new DateTime(2024, 4, 5).AddDays(37 * i); }
		public static int Yotei(int i) { return 10000 + 1000 * i; }
		public static int Rakusatsu(int i) { return Yotei(i) * (80 + 7 * i % 16) / 100; }
		public static string KoujiKenmei(int i) { return "道路改良工事" + (i + 1); }

		/// <summary>The fields of each data row, as the program should read them.</summary>
		public static List<List<string>> Rows(string type, int rows)
		{
			var list = new List<List<string>>();
			for (int i = 0; i < rows; i++)
			{
				int o = i % 5, k = i % 6;
				DateTime d = NyusatsuBi(i);
				var f = new List<string> {
					(i + 1).ToString(), (1000 + i).ToString(), "S" + (o + 1), OrdererCodes[o], Orderers[o],
					d.ToString("yyyy/MM/dd"), d.AddDays(-20).ToString("yyyy/MM/dd"), d.AddDays(-10).ToString("yyyy/MM/dd"),
					"随時", "契約課", "第" + (i + 1) + "号",
					"01", "土木", "02", "舗装", "1", "一般競争", "2", "総合評価",
					KoujiKenmei(i), "東京都内" + (i + 1), "土木", "Ａ等級" };
				if (type == "結果")
					f.AddRange(new[] { "(13)" + (10000 + i), Winners[k], "03-0000-" + (1000 + i), Rakusatsu(i).ToString() });
				f.AddRange(new[] { (Yotei(i) + 500).ToString(), Yotei(i).ToString(), (Yotei(i) * 8 / 10).ToString(), (Yotei(i) * 9 / 10).ToString(),
					i == 2 ? "舗装,延長1200m" : "概要" + (i + 1), d.AddMonths(6).ToString("yyyy/MM/dd"),
					i == 2 ? "特記事項" : "", d.AddDays(-30).ToString("yyyy/MM/dd") });
				if (type != "公告")
					f.AddRange(Bidders[k]);
				list.Add(f);
			}
			return list;
		}

		/// <summary>Writes a Shift-JIS bidding CSV of the type 結果, 指名 or 公告 with the given number of rows.</summary>
		public static void WriteCsv(string path, string type, int rows, bool old = false)
		{
			Write(path, type, Rows(type, rows), old);
		}

		/// <summary>Writes the given rows (e.g. Rows() with some values changed) under the header of the type.</summary>
		public static void Write(string path, string type, IEnumerable<List<string>> rows, bool old = false)
		{
			var sb = new StringBuilder();
			sb.Append(Header(type, old)).Append("\r\n");
			foreach (var f in rows)
			{
				var cells = f.Select(v => v == "特記事項" ? "特記\r\n事項" : v.Contains(",") ? "\"" + v + "\"" : v);
				sb.Append(string.Join(",", cells)).Append("\r\n");
			}
			File.WriteAllText(path, sb.ToString(), SJis);
		}

		/// <summary>Writes any text as Shift-JIS (for files that are not bidding exports).</summary>
		public static void WriteText(string path, string text)
		{
			File.WriteAllText(path, text, SJis);
		}
	}
}
