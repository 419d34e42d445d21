/*
 * Scans the loaded CSV rows for a group's companies and turns each match into a NewSample, either
 * as winner or as bidder. GetData walks every row from CsvProcess, checks the winner column and
 * then the bidder columns for each company, and fills samples through GetSampleData. It also
 * counts matched rows per orderer code in HachushaCount and HachushaName. SamplingData is set to
 * the same list GetData returns, so report code can read the results from the instance after the
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace 入札探偵 {
	/// <summary>
	/// csv項目リスト
	/// </summary>
	public class NewSampling : ReportAbstract {
		#region 抽出に必要なインデックスはここに
		/// <summary>
		/// Zero-based column positions in each split CSV row; each column from 応札者Index to the end
		/// holds a bidder entry.
		/// </summary>
		public const int 発注者コードIndex = 3;
		public const int 発注者名Index = 4;
		public const int 入札日Index = 5;
		public const int 工種区分１名Index = 12;
		public const int 工事件名Index = 19;
		public const int 工事場所Index = 20;
		public const int 落札者名Index = 24;
		public const int 落札価格Index = 26;
		public const int 予定価格Index = 28;
		public const int 概要Index = 31;
		public const int 工期Index = 32;
		public const int 応札者Index = 35;
		#endregion

		#region 集計表作るのに必要なオブジェクト群
		private Dictionary<string, int> _hachushaCount = null;
		public Dictionary<string, int> HachushaCount { 
			get { return _hachushaCount; } 
			set { _hachushaCount = value; }
		}
		private Dictionary<string, string> _hachushaName = null;
		public Dictionary<string, string> HachushaName {
			get { return _hachushaName; }
			set { _hachushaName = value; }
		}
		private List<NewSample> _samplingData = null;
		/// <summary>
		/// 抽出データ
		/// </summary>
		public List<NewSample> SamplingData {
			get { return _samplingData; }
			set { _samplingData = value; }
		}
		#endregion


		#region データ取得処理
		/// <summary>
		/// データ抽出処理
		/// </summary>
		/// <param name="group">対象グループ</param>
		/// <param name="progressNo">進捗番号</param>
		public List<NewSample> GetData(Group group, int progressNo = 1) {
			List<NewSample> returnValues = new List<NewSample>();
			try {
				// Both dictionaries and SamplingData are replaced on every call, so results from
				// an earlier call are discarded.
				HachushaCount = new Dictionary<string, int>();
				HachushaName = new Dictionary<string, string>();
				SamplingData = returnValues;

				//CSVデータを取得
				CsvProcess csv = CsvProcess.getInstance();
				CsvVersionType csvVersion = csv.CsvFileType.GetCsvVersionType();
				List<string> companyNames = group.CompanyNames;
				List<List<string>> csvDatas = csv.CsvSplitDatas;
				int loopIndex = 0;
				bool findAll = false;
				foreach (List<string> data in csvDatas) {
					findAll = false;
					string rakusatsusha = data[落札者名Index];
					string[] rakusatsushaArray = Common.SplitOsatsusha(rakusatsusha, csvVersion);
					foreach (string companyName in companyNames) {
						// A company found among the winners is recorded once as a win; only
						// companies not among the winners are looked up in the bidder columns, so
						// a winner is not counted again as a bidder.
						if (rakusatsushaArray.Contains(companyName)) {
							//落札者
							NewSample sample = new NewSample();
							int companyOrder = companyNames.IndexOf(companyName);
							GetSampleData(sample, data, companyName, companyOrder, true);
							sample.JV = CheckJv(rakusatsusha);
							sample.RakusatsuKaisu = 1;
							sample.OusatsuKaisu = 1;
							returnValues.Add(sample);
							findAll = true;
						} else if (data.Count > 応札者Index) {
							//応札者
							for (int i = 応札者Index; i < data.Count; i++) {
								string ouosatsusha = data[i];
								string[] ousatsushaArray = Common.SplitOsatsusha(ouosatsusha, csvVersion);
								if (ousatsushaArray.Contains(companyName)) {
									NewSample sample = new NewSample();
									int companyOrder = companyNames.IndexOf(companyName);
									GetSampleData(sample, data, companyName, companyOrder, true);
									sample.JV = CheckJv(ouosatsusha);
									sample.RakusatsuKaisu = 0;
									sample.OusatsuKaisu = 1;
									returnValues.Add(sample);
									findAll = true;
								}
							}
						}
					}
					//検査数カウント
					if (findAll) {
						string hachushaCode = data[発注者コードIndex];
						string hachushaMei = data[発注者名Index];
						if (!HachushaName.ContainsKey(hachushaCode)) {
							HachushaName.Add(hachushaCode, hachushaMei);
						}
						if (!HachushaCount.ContainsKey(hachushaCode)) {
							HachushaCount.Add(hachushaCode, 0);
						}
						HachushaCount[hachushaCode] += 1;
					}
					loopIndex++;
					// Progress is reported once per row within pass progressNo.
					ProgressChange(progressNo, loopIndex);
				}
			} catch (Exception e) {
				// On failure the error is shown and null is returned, which callers must tell
				// apart from an empty list meaning no match.
				OutputMessageBox(e);
				return null;
			}
			return returnValues;
		}

		/// <summary>
		/// データ処理
		/// </summary>
		/// <param name="sample">抽出インスタンス</param>
		/// <param name="data">CSVからの取得データ</param>
		/// <param name="companyName">対象会社名</param>
		/// <param name="companyOrder">対象会社順序</param>
		private void GetSampleData(NewSample sample, List<string> data, string companyName, int companyOrder, bool addKingaku = true) {
			sample.Gyousha = companyName;
			sample.GyoushaOrder = companyOrder;
			sample.HachuushaCode = data[発注者コードIndex];
			sample.Hachuusha = data[発注者名Index];
			sample.NyusatsuBi = data[入札日Index];
			sample.KoushuKubun = data[工種区分１名Index];
			sample.KoujiKenmei = data[工事件名Index];
			sample.KoujiBasho = data[工事場所Index];
			sample.Rakusatsusha = data[落札者名Index];
			sample.KoujiGaiyou = data[概要Index];
			sample.Kouki = data[工期Index];

			if (addKingaku) {
				sample.Kingaku = GetDecimalValue(data[落札価格Index]);
				sample.RakusatsuKingaku = sample.Kingaku;
				sample.YoteiKingaku = GetDecimalValue(data[予定価格Index]);
			} else {
				sample.Kingaku = 0;
				sample.RakusatsuKingaku = 0;
				sample.YoteiKingaku = 0;
			}
			// The winning ratio is winning price over planned price, e.g. 9,000,000 / 10,000,000 =
			// 0.9; a zero or unparsable planned price gives 0.
			sample.RakusatsuRitsu = sample.YoteiKingaku == 0 ? 0 : sample.RakusatsuKingaku / sample.YoteiKingaku;
			// Every column from 応札者Index onward is joined with "、" into one bidder string; when
			// the joined text is empty, e.g. a row of exactly 35 columns, the winner name is used
			// instead.
			string[] ousatushaArray = new string[data.Count() - 応札者Index];
			Array.Copy(data.ToArray(), 応札者Index, ousatushaArray, 0, ousatushaArray.Count());
			string ousatsusha = string.Join("、", ousatushaArray).Trim();
			if("".Equals(ousatsusha)) {
				ousatsusha = sample.Rakusatsusha;
			}
			sample.Ousatsusha = ousatsusha;
		}
		#endregion

		#region 入札額処理
		/// <summary>
		/// 入札額取得処理
		/// </summary>
		public decimal GetDecimalValue(string originalValue) {
			decimal returnValue = 0;
			// Text that decimal.TryParse cannot read, such as an empty field, yields 0.
			if (!decimal.TryParse(originalValue, out returnValue)) {
				returnValue = 0;
			}
			return returnValue;
		}
		#endregion

		/// <summary>
		/// 企業名からJVかどうか判定する
		/// </summary>
		public bool CheckJv(string companyName) {
			// True only when the name ends with full-width ＪＶ; a half-width JV suffix does not
			// match.
			return Regex.IsMatch(companyName, "ＪＶ$");
		}
	}
}
