/*
 * Serves as a help dialog for the report features. Each of the six description buttons writes a
 * Japanese explanation of one report into the read-only text box. Each paired sample button opens
 * a new Sample dialog with a single picture box made visible. The contact labels are filled from
 * application settings once the designer layout exists.
 */
using System;
using System.Windows.Forms;

namespace 入札探偵 {
	public partial class Information : Form {
		public Information() {
			InitializeComponent();

			// This must run after InitializeComponent, which creates the labels and sets their
			// designer placeholder text; assigning earlier would hit null fields.
			lbl_CompanyName.Text = 入札探偵.Properties.Settings.Default.CompanyName;
			lbl_CompanyTel.Text = 入札探偵.Properties.Settings.Default.CompanyTel;
		}

		private void btn_IchiranHyo_Click(object sender, EventArgs e) {
			txt_Information.Text
				= "『一覧表』"
				+ "\r\n\r\n指定された項目のみの一覧表を作成できます。"
				+ "\r\n出力する際に、発注者順，発表日順，入札日順，落札者順，"
				+ "落札率順での並び替えが可能です。";
		}

		private void btn_SampleCreateIchiranHyo_Click(object sender, EventArgs e) {
			// A fresh Sample is built on every click, so only the one picture box set visible here
			// shows. Visibility is set before ShowDialog so it applies when the dialog opens.
			var sample = new Sample();
			sample.pictureBoxListSample.Visible = true;
			sample.ShowDialog();
			// A form shown with ShowDialog is only hidden when it closes, not disposed, so it is
			// disposed explicitly once the modal call returns.
			sample.Dispose();
		}

		private void btn_HachushaBetsuShukeiHyo_Click(object sender, EventArgs e) {
			txt_Information.Text
				= "『発注者別集計表』"
				+ "\r\n\r\n縦軸は任意の企業グループ（複数社）、横軸は発注者（単体）とし、"
				+ "発注者毎に各社の落札回数、落札金額、応札回数を集計します。";
		}

		private void btn_SampleHachushaBetsuShukeiHyo_Click(object sender, EventArgs e) {
			var sample = new Sample();
			sample.pictureBoxOrdererSample.Visible = true;
			sample.ShowDialog();
			sample.Dispose();
		}

		private void btn_HachushaGroupBetsuShukeiHyo_Click(object sender, EventArgs e) {
			txt_Information.Text
				= "『発注者グループ別集計表』"
				+ "\r\n\r\n縦軸は任意の企業グループ（複数社）、横軸は県（都）"
				+ "、市、町村とし、発注者グループ毎に各社の落札回数、落札金額、"
				+ "応札回数を集計します。";
		}

		private void btn_SampleHachushaGroupBetsuShukeiHyo_Click(object sender, EventArgs e) {
			var sample = new Sample();
			sample.pictureBoxOrdererGroupSample.Visible = true;
			sample.ShowDialog();
			sample.Dispose();
		}

		private void btn_NenkanTsukibetsuJuchuOsatsuShirabe_Click(object sender, EventArgs e) {
			txt_Information.Text
				= "『年間月別集計表』"
				+ "\r\n\r\n縦軸に任意の企業グループ（複数社）、横軸に"
				+ "４月～３月（１年間・１２ヶ月）とし、年間合計および月別に"
				+ "落札／応札（回数）、落札金額を集計します。";
		}

		private void btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe_Click(object sender, EventArgs e) {
			var sample = new Sample();
			sample.pictureBoxMonthlySample.Visible = true;
			sample.ShowDialog();
			sample.Dispose();
		}

		private void btn_KigyoBetsuJuchuBukkenDetailList_Click(object sender, EventArgs e) {
			txt_Information.Text
				= "『企業別受注一覧集計表』"
				+ "\r\n\r\n任意に設定した企業グループ（複数社）を対象に、各社毎の"
				+ "受注案件詳細一覧表を作成します。";
		}

		private void btn_SampleKigyoBetsuJuchuBukkenDetailList_Click(object sender, EventArgs e) {
			var sample = new Sample();
			sample.pictureBoxCompanySample.Visible = true;
			sample.ShowDialog();
			sample.Dispose();
		}

		private void btn_KojiAnkenBetsuJuchuOsatsuList_Click(object sender, EventArgs e) {
			txt_Information.Text
				= "『工事案件別受注・応札一覧』"
				+ "\r\n\r\n縦軸に工事案件、横軸に任意の企業グループ（複数社）"
				+ "とし、各社毎に、落札した場合は●、応札した場合は○で表記した"
				+ "一覧表を作成します。";
		}

		private void btn_SampleKojiAnkenBetsuJuchuOsatsuList_Click(object sender, EventArgs e) {
			var sample = new Sample();
			sample.pictureBoxWorksSample.Visible = true;
			sample.ShowDialog();
			sample.Dispose();
		}

		/// <summary>
		/// The designer also makes this button the form's CancelButton, so pressing Escape closes
		/// the dialog as well.
		/// </summary>
		private void btn_Close_Click(object sender, EventArgs e) {
			this.Close();
		}
	}
}
