/*
 * Builds the per-orderer summary workbook for a group: how many times each company won, the
 * amounts won and how many times it bid, broken down by orderer. CreateHachushaBetsuShukeiHyo
 * binds the form's progress and status callbacks, extracts samples with NewSampling in a single
 * progress pass, and hands the NewSampling instance to CreateHachushaBetsuShukeiHyoExcelFile. That
 * method sorts the samples by orderer code and lays out the heading cells. It then accumulates
 * counts and amounts into cells with +=, saves the workbook, moves it and opens the result.
 */
using ExcelCreator;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;

namespace 入札探偵 {
	/// <summary>
	/// 発注者別集計表
	/// </summary>
	public class ReportCreateHachushaBetsuShukeiHyo : ReportAbstract {

		private Group _group = null;
		public Group Group {
			get { return _group; }
			set { _group = value; }
		}
		/// <summary>
		/// メイン処理
		/// </summary>
		public bool CreateHachushaBetsuShukeiHyo(NewMenu menu, Group group) {
			try {
				// MainForm must be assigned before StatusWrite and ProgressStart, since those only
				// reach the form once the callbacks are bound.
				MainForm = menu;
				Group = group;
				StatusWrite(OutputMessage.ShukeiHyoInitialize.GetMessage("発注者別集計表"));

				//CSVデータを取得
				CsvProcess = CsvProcess.getInstance();

				// This sets up a single pass sized by the CSV record count; GetData is called with
				// pass 1, so its per-row progress maps directly onto this range.
				ProgressStart(1, CsvProcess.CsvDatas.Count());

				StatusWrite(OutputMessage.ShukeiHyo1stProcess.GetMessage("発注者別集計表"));
				NewSampling sampling = new NewSampling();
				// The sampler gets the same form, so its per-row progress reaches the same bar.
				sampling.MainForm = MainForm;
				List<NewSample> samplingList = sampling.GetData(group, 1);
				// Null means GetData already showed an error box; an empty list instead gets the
				// no-data message naming the group.
				if (samplingList == null) {
					return false;
				}
				if (samplingList.Count() == 0) {
					OutputMessageBox(OutputMessage.ShukeiDataNotFound, group.DisplayName);
					return false;
				}
				StatusWrite(OutputMessage.ShukeiHyo2ndProcess.GetMessage("発注者別集計表"));

				//Excelの作成
				if (!CreateHachushaBetsuShukeiHyoExcelFile(sampling, group)) {
					return false;
				}

			} catch (Exception e) {
				OutputMessageBox(e);
				return false;
			} finally {
				// This runs on every return path, including the early false returns, so the
				// progress display is always ended.
				ProgressEnd();
			}
			return true;
		}
		/// <summary>
		/// 発注者別集計表の作成
		/// </summary>
		/// <param name="samplingList">抽出結果</param>
		/// <param name="group">対象グループ</param>
		public bool CreateHachushaBetsuShukeiHyoExcelFile(NewSampling samplingList, Group group) {
			try {
				//CSV読込
				CsvProcess csv = CsvProcess.getInstance();
				CsvVersionType csvVersion = csv.CsvFileType.GetCsvVersionType();

				// The workbook component needs a container; a new one is made when the form has
				// none.
				System.ComponentModel.IContainer container = MainForm.Container;
				if (container == null) {
					container = new System.ComponentModel.Container();
				}
				using (XlsCreator excelbook = new XlsCreator(container)) {
					// Sorting by orderer code keeps each orderer's samples together, which the
					// block logic below relies on, because a code gets a new block only when it
					// differs from the previous sample's code. OrderBy is stable, so the samples
					// of one orderer stay in CSV order.
					NewSample[] list = samplingList.SamplingData.OrderBy<NewSample, string>(d => d.HachuushaCode).ToArray();
					string outputFile = Common.GetOutputFile("発注者別集計表");
					//Excelの作成
					excelbook.OpenBook(outputFile, "");

					excelbook.SheetNo = 1;						//出力シート番号
					excelbook.Size(xlOrientation.Portrait, PaperKind.A4);	//印刷方向 用紙サイズ
					excelbook.DefFontPoint = 10.0;				//フォントポイント
					excelbook.Header(
						"入札探偵 発注者別集計表", 
						String.Format("入札日:{0}～{1}",  csv.BiddingFromDate.ToString("yyyy/MM/dd"), csv.BiddingToDate.ToString("yyyy/MM/dd")),
						"単位千円"); //ヘッダ
					// &D, &P and &N are Excel footer codes for the print date, page number and
					// page count.
					excelbook.Footer(
						"&D", 
						"公共工事入札情報サイト：『入札ネット』", 
						"&P/&N"); //フッタ
					// Pos takes a first and a second coordinate, and four-argument calls give a
					// range from one pair to the other; ColWidth is set through the first
					// coordinate. Below, row steps the first coordinate and index steps the
					// second.
					int row = 0;
					int index = 0;
					int maxOsatsuCol = 0;

					// 見出し作成
					//発注者名
					excelbook.Pos(0, 0).ColWidth = 16.86;
					// First-coordinate slots 1 to 3 form the overall total block for win count,
					// amount won and bid count, the same three-slot pattern every orderer block
					// repeats.
					excelbook.Pos(1, 0).ColWidth = 5.00;
					excelbook.Pos(2, 0).ColWidth = 9.86;
					excelbook.Pos(3, 0).ColWidth = 5.00;
					excelbook.Pos(0, 0).Str = "発注者名";
					excelbook.Pos(0, 0).Attr.PosHorz = xlPosHorz.xlCenter;
					excelbook.Pos(0, 0).Attr.Box(xlBoxType.Box, xlLineStyle.Medium);
					//企業名
					excelbook.Pos(0, 2).Str = "企業名";
					excelbook.Pos(0, 2).Attr.PosHorz = xlPosHorz.xlCenter;
					excelbook.Pos(0, 1, 0, 2).Attr.Box(xlBoxType.Box, xlLineStyle.Medium);
					//合計
					excelbook.Pos(1, 0, 3, 0).Str = "合計";
					excelbook.Pos(1, 0, 3, 0).Attr.Joint = true;
					excelbook.Pos(1, 0, 3, 0).Attr.PosHorz = xlPosHorz.xlCenter;
					excelbook.Pos(1, 0, 3, 0).Attr.Box(xlBoxType.Box, xlLineStyle.Medium);
					//  落札
					excelbook.Pos(1, 1).Str = "落札";
					excelbook.Pos(1, 1).Attr.PosHorz = xlPosHorz.xlCenter;
					//  回数
					excelbook.Pos(1, 2).Str = "回数";
					excelbook.Pos(1, 2).Attr.PosHorz = xlPosHorz.xlCenter;
					excelbook.Pos(1, 1, 1, 2).Attr.Box(xlBoxType.Box, xlLineStyle.Medium);
					//  落札金額
					excelbook.Pos(2, 2).Str = "落札金額";
					excelbook.Pos(2, 2).Attr.PosHorz = xlPosHorz.xlCenter;
					excelbook.Pos(2, 1, 2, 2).Attr.Box(xlBoxType.Box, xlLineStyle.Medium);
					//  応札
					excelbook.Pos(3, 1).Str = "応札";
					excelbook.Pos(3, 1).Attr.PosHorz = xlPosHorz.xlCenter;
					//  回数
					excelbook.Pos(3, 2).Str = "回数";
					excelbook.Pos(3, 2).Attr.PosHorz = xlPosHorz.xlCenter;
					excelbook.Pos( 3, 1, 3, 2).Attr.Box(xlBoxType.Box, xlLineStyle.Medium);
					//太文字
					excelbook.Pos(0, 0, 3, 2).Attr.FontStyle = xlFontStyle.Bold;
					//グループ企業列見出し作成

					index = 3;
					// Each company takes two second-coordinate slots starting at 3: its own totals
					// and the うちＪＶ share. With two companies these are 3/4 and 5/6, and
					// maxOsatsuCol becomes 7 for the sum over all companies.
					for (int i = 0; i < group.CompanyNames.Count; i++) {
						if (index >= 65535) break; //EXCELの列数制限
						string name = group.CompanyNames[i];
						excelbook.Pos(0, index).Str = name;
						excelbook.Pos(0, index).Attr.Fit = true;
						excelbook.Pos(0, index).Attr.FontStyle = xlFontStyle.Bold;
						excelbook.Pos(0, index + 1).Str = "うちＪＶ";
						excelbook.Pos(0, index + 1).Attr.PosHorz = xlPosHorz.xlRight;
						excelbook.Pos(0, index + 1).Attr.BackColor = xlColor.PaleBlue;
						excelbook.Pos(0, index + 1).Attr.FontStyle = xlFontStyle.Bold;
						index += 2;
					}

					// 合計列追加
					maxOsatsuCol = index;
					excelbook.Pos(0, maxOsatsuCol).Str = "合計";
					excelbook.Pos( 1, 3, 1, maxOsatsuCol ).Attr.Format = "G/標準";
					excelbook.Pos( 2, 3, 2, maxOsatsuCol ).Attr.Format = "#,##0";
					excelbook.Pos( 3, 3, 3, maxOsatsuCol ).Attr.Format = "G/標準";
					excelbook.Pos(0, 3, 0, maxOsatsuCol).Attr.FontStyle = xlFontStyle.Bold;

					// 行見出し作成
					string beforeHachuushaCode = "";
					// row starts at 1, so after the += 3 below the first orderer block lands at 4,
					// right after the total block at 1 to 3.
					row = 1;
					foreach (NewSample sample in list) {
						if (sample.HachuushaCode != beforeHachuushaCode) {
							// The limit is checked only when a new orderer starts. Blocks begin at
							// 4, 7, ..., 253, so at most 84 orderers are written and the samples
							// of any later orderer are skipped.
							if( row > 250) {
								break;
							}
							row += 3; // 発注行ずれ対応

							excelbook.Pos(row, 0).ColWidth = 5.00;
							excelbook.Pos(row + 1, 0).ColWidth = 9.86;
							excelbook.Pos(row + 2, 0).ColWidth = 5.00;
							// The orderer label is taken from the first sample with that code and
							// spans the block's three slots.
							excelbook.Pos(row, 0, row + 2, 0).Str = sample.Hachuusha;
							excelbook.Pos(row, 0, row + 2, 0).Attr.Joint = true;
							excelbook.Pos(row, 0, row + 2, 0).Attr.PosHorz = xlPosHorz.xlCenter;
							excelbook.Pos(row, 0, row + 2, 0).Attr.Fit = true;
							excelbook.Pos(row, 0, row + 2, 0).Attr.Box(xlBoxType.Box, xlLineStyle.Medium);
							excelbook.Pos(row, 0).Attr.PosHorz = xlPosHorz.xlCenter;
							//  落札
							excelbook.Pos(row, 1).Str = "落札";
							excelbook.Pos(row, 1).Attr.PosHorz = xlPosHorz.xlCenter;
							//  回数
							excelbook.Pos(row, 2).Str = "回数";
							excelbook.Pos(row, 2).Attr.PosHorz = xlPosHorz.xlCenter;
							excelbook.Pos(row, 1, row, 2).Attr.Box(xlBoxType.Box, xlLineStyle.Medium);
							//  落札金額
							excelbook.Pos(row + 1, 2).Str = "落札金額";
							excelbook.Pos(row + 1, 2).Attr.PosHorz = xlPosHorz.xlCenter;
							excelbook.Pos(row + 1, 1, row + 1, 2).Attr.Box(xlBoxType.Box, xlLineStyle.Medium);
							//  応札
							excelbook.Pos(row + 2, 1).Str = "応札";
							excelbook.Pos(row + 2, 1).Attr.PosHorz = xlPosHorz.xlCenter;
							//  回数
							excelbook.Pos(row + 2, 2).Str = "回数";
							excelbook.Pos(row + 2, 2).Attr.PosHorz = xlPosHorz.xlCenter; 
							excelbook.Pos(row, 3, row, maxOsatsuCol).Attr.Format = "G/標準";
							excelbook.Pos(row + 1, 3, row + 1, maxOsatsuCol).Attr.Format = "#,##0";
							excelbook.Pos(row + 2, 3, row + 2, maxOsatsuCol).Attr.Format = "G/標準";
							excelbook.Pos(row + 2, 1, row + 2, 2).Attr.Box(xlBoxType.Box, xlLineStyle.Medium);
							beforeHachuushaCode = sample.HachuushaCode;
						}
						// The company slot is found by comparing the heading text written above
						// with the sample's company name. The first match ends the search, and a
						// name with no heading slot adds nothing.
						for (index = 3; index < maxOsatsuCol; index += 2 ) {
							if (excelbook.Pos(0, index).Str == sample.Gyousha) {
								//落札
								excelbook.Pos(row, index).Long += sample.RakusatsuKaisu;
								//	金額
								excelbook.Pos(row + 1, index).Double += sample.RakusatsuKaisu == 0 ? 0 : (double)sample.Kingaku;
								excelbook.Pos(row + 1, index).Attr.Fit = true;
								//	回数
								excelbook.Pos(row + 2, index).Long += sample.OusatsuKaisu;
								//計
								//	落札
								excelbook.Pos(1, index).Long += sample.RakusatsuKaisu;
								//	金額
								excelbook.Pos(2, index).Double += sample.RakusatsuKaisu == 0 ? 0 : (double)sample.Kingaku;
								excelbook.Pos(2, index).Attr.Fit = true;
								//	回数
								excelbook.Pos(3, index).Long += sample.OusatsuKaisu;
								//合計欄追加
								//落札
								excelbook.Pos(row, maxOsatsuCol).Long += sample.RakusatsuKaisu;
								//	金額
								excelbook.Pos(row + 1, maxOsatsuCol).Double += sample.RakusatsuKaisu == 0 ? 0 : (double)sample.Kingaku;
								excelbook.Pos(row + 1, maxOsatsuCol).Attr.Fit = true;
								//	回数
								excelbook.Pos(row + 2, maxOsatsuCol).Long += sample.OusatsuKaisu;
								//計
								//	落札
								excelbook.Pos(1, maxOsatsuCol).Long += sample.RakusatsuKaisu;
								//	金額
								excelbook.Pos(2, maxOsatsuCol).Double += sample.RakusatsuKaisu == 0 ? 0 : (double)sample.Kingaku;
								excelbook.Pos(2, maxOsatsuCol).Attr.Fit = true;
								//	回数
								excelbook.Pos(3, maxOsatsuCol).Long += sample.OusatsuKaisu;

								if(sample.JV) {
									//落札
									excelbook.Pos(row, index + 1).Long += sample.RakusatsuKaisu;
									//	金額
									excelbook.Pos(row + 1, index + 1).Double += sample.RakusatsuKaisu == 0 ? 0 : (double)sample.Kingaku;
									excelbook.Pos(row + 1, index + 1).Attr.Fit = true;
									//	回数
									excelbook.Pos(row + 2, index + 1).Long += sample.OusatsuKaisu;
									//計
									//	落札
									excelbook.Pos(1, index + 1).Long += sample.RakusatsuKaisu;
									//	金額
									excelbook.Pos(2, index + 1).Double += sample.RakusatsuKaisu == 0 ? 0 : (double)sample.Kingaku;
									excelbook.Pos(2, index + 1).Attr.Fit = true;
									//	回数
									excelbook.Pos(3, index + 1).Long += sample.OusatsuKaisu;
								}
								break;
							}
						}
					}
					// 見出しの罫線描画
					int osatsuLastCol = row + 2;
					excelbook.Pos(0, 0, osatsuLastCol, 2).Attr.BackColor = xlColor.LightGreen;
					for (index = 3; index < maxOsatsuCol; index += 2) {
						excelbook.Pos(0, index + 1, osatsuLastCol, index + 1).Attr.BackColor = xlColor.PaleBlue;

					}
					// Borders are drawn after all values are in place, over the full used range;
					// the double box on slots 1 to 3 sets off the overall total block.
					excelbook.Pos(0, 3, osatsuLastCol, maxOsatsuCol).Attr.Box(xlBoxType.Bottom, xlLineStyle.Medium | xlLineStyle.Double);
					excelbook.Pos(0, 3, osatsuLastCol, maxOsatsuCol).Attr.Box(xlBoxType.Right, xlLineStyle.Medium);
					excelbook.Pos(0, 3, osatsuLastCol, maxOsatsuCol).Attr.Box(xlBoxType.Left, xlLineStyle.Medium);
					excelbook.Pos(0, 0, osatsuLastCol, maxOsatsuCol).Attr.Box(xlBoxType.Box, xlLineStyle.Medium);
					excelbook.Pos(1, 0, 3, maxOsatsuCol).Attr.Box(xlBoxType.Box, xlLineStyle.Double);

					//Excel閉じる
					excelbook.CloseBook(true);
					string tmpFile = Common.MoveTemporaryFile(outputFile, "発注者別集計表");
					if( !"".Equals(tmpFile)) {
						Common.FileOpen(tmpFile);
					}
				}
			} catch (Exception e) {
				OutputMessageBox(e);
				return false;
			}
			return true;
		}
	}
}
