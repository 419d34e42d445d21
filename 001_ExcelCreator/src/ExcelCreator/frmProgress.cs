/*
 * Shows a small fixed dialog that reports page progress during PDF output and records whether the
 * user asked to stop. The code driving the output calls SetPage after each page and polls
 * GetState, stopping when it returns true. The Cancel button, the Esc key and the window's close
 * box all set the same flag; nothing here halts the output by itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelCreator
{
	/// <summary>
	/// PDF 出力の進行状況ダイアログ（XlsPDFOption.ProgressDialog の時に表示する）
	/// </summary>
	internal class frmProgress : Form
	{
		private Label m_lblPage;
		private ProgressBar m_barPage;
		private Button m_btnCancel;
		private bool m_bCancel;

		public frmProgress()
		{
			m_bCancel = false;

			this.Text = "PDF出力";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ClientSize = new Size(320, 110);

			m_lblPage = new Label();
			m_lblPage.Location = new Point(12, 12);
			m_lblPage.Size = new Size(296, 20);
			m_lblPage.Text = "出力中...";

			m_barPage = new ProgressBar();
			m_barPage.Location = new Point(12, 38);
			m_barPage.Size = new Size(296, 20);
			m_barPage.Minimum = 0;

			m_btnCancel = new Button();
			m_btnCancel.Location = new Point(120, 70);
			m_btnCancel.Size = new Size(80, 28);
			m_btnCancel.Text = "キャンセル";
			m_btnCancel.Click += new EventHandler(this.btnCancel_Click);

			this.Controls.Add(m_lblPage);
			this.Controls.Add(m_barPage);
			this.Controls.Add(m_btnCancel);
			this.CancelButton = m_btnCancel;
		}

		/// <summary>
		/// 出力したページを表示する
		/// </summary>
		/// <param name="nTotal">総ページ数</param>
		/// <param name="nCount">出力したページ数</param>
		public void SetPage(int nTotal, int nCount)
		{
			m_barPage.Maximum = Math.Max(1, nTotal);
			// ProgressBar throws when Value leaves Minimum..Maximum, so the count is clamped.
			// Maximum is at least 1, so SetPage(0, 0) gives an empty bar and the label 0 / 0.
			m_barPage.Value = Math.Max(0, Math.Min(nCount, m_barPage.Maximum));
			m_lblPage.Text = nCount + " / " + nTotal + " ページ";
			// Refresh repaints the label at once instead of waiting for the next paint message.
			m_lblPage.Refresh();
		}

		/// <summary>
		/// キャンセルされたか（true で出力を中止する）
		/// </summary>
		public bool GetState()
		{
			return m_bCancel;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			m_bCancel = true;
			// Disabling the button keeps a second click from running this again; once set, the
			// flag is never cleared.
			m_btnCancel.Enabled = false;
			m_lblPage.Text = "中止しています...";
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// 閉じるボタンもキャンセルとする
			if (e.CloseReason == CloseReason.UserClosing)
				m_bCancel = true;
			base.OnFormClosing(e);
		}
	}
}
