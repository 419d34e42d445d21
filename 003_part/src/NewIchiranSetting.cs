/*
 * Runs a dialog where the user builds a named, ordered list of output columns for the current CSV
 * format and saves it as a ListGroup. After construction the caller runs Initialize with the menu
 * form and, when editing, an existing group. InitializeListBox then fills the left checked list
 * with the format's column titles and fills the right list from the group or from a default
 * setting, removing any duplicates from the left. The buttons move items between and within the
 * two lists and set ChangeData, and the name box sets ChangeTextData; closing asks for
 * confirmation only when both flags are set. Saving validates the input, writes every group
 * through SaveDataCreate, notifies the menu form and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace 入札探偵
{
	/// <summary>
	/// 出力一覧項目設定画面
	/// </summary>
	public class NewIchiranSetting : Form
	{
		#region コントロール

		/// <summary>
		/// Owns the tooltip component, so disposing this container in Dispose also releases the
		/// tooltip.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.CheckedListBox chk_AllOutputColumn;
		private System.Windows.Forms.Button btn_Save;
		private System.Windows.Forms.Button btn_MoveUpOutputColumn;
		private System.Windows.Forms.Button btn_MoveDownOutputColumn;
		private System.Windows.Forms.Button btn_AddOutputColumn;
		private System.Windows.Forms.Button btn_RemoveOutputColumn;
		private System.Windows.Forms.Label lbl_AllOutputColumn;
		private System.Windows.Forms.Button btn_Close;
		private System.Windows.Forms.ListBox lst_SelectedOutputColumn;
		private System.Windows.Forms.Label lbl_SelectedOutputColumn;
		private System.Windows.Forms.Button btn_CheckAllSelect;
		private System.Windows.Forms.Button btn_CheckAllUnSelect;
		private System.Windows.Forms.TextBox txt_OutputColumnName;
		private System.Windows.Forms.Label lbl_OutputColumnName;
		private System.Windows.Forms.Label lbl_CustomText;
		private System.Windows.Forms.TextBox txt_CustomText;
		private System.Windows.Forms.Button btn_AddCustomText;
		private System.Windows.Forms.ToolTip ttp_Information;
		private System.Windows.Forms.Button btnClear;
		#endregion

		#region フィールド

		/// <summary>全てのフォームをクリアーしたかの判定</summary>
		private bool _allCleared = false;

		/// <summary>変更したかの判定</summary>
		private bool _changeData = false;

		/// <summary>変更したかの判定</summary>
		private bool _changeTextData = false;

		/// <summary>選択されている出力一覧項目</summary>
		private ListGroup _targetListGroup;

		/// <summary>CSVのフォーマットを行う</summary>
		private CsvTitleType _csvTitleType;

		/// <summary>メインのフォーム</summary>
		private NewMenu _mainForm;
		#endregion
		#region プロパティ
		/// <summary>全てのフォームをクリアーしたかの判定</summary>
		public bool AllCleared
		{
			get { return this._allCleared; }
			set { this._allCleared = value; }
		}
		/// <summary>変更したかの判定</summary>
		public bool ChangeData
		{
			get { return this._changeData; }
			set { this._changeData = value; }
		}
		/// <summary>変更したかの判定</summary>
		public bool ChangeTextData
		{
			get { return this._changeTextData; }
			set { this._changeTextData = value; }
		}
		/// <summary>変更したかの判定</summary>
		public bool IsChangeData
		{
			// True only when both a list edit and a name edit have been recorded; FormClosing uses
			// it to decide whether to ask before discarding.
			get { return ChangeData && ChangeTextData; }
		}
		/// <summary>選択されている出力一覧項目</summary>
		public ListGroup TargetListGroup
		{
			// Null while a new group is being created; SaveDataCreate assigns the newly built
			// group here, so a later save edits it instead of adding it again.
			get { return this._targetListGroup; }
			set { this._targetListGroup = value; }
		}
		/// <summary>CSVのフォーマットを行う</summary>
		public CsvTitleType CsvTitleType
		{
			get { return this._csvTitleType; }
			set { this._csvTitleType = value; }
		}
		/// <summary>メインのフォーム</summary>
		public NewMenu MainForm
		{
			get { return this._mainForm; }
			set { this._mainForm = value; }
		}
		#endregion

		#region コンストラクタ

		/// <summary>
		/// イベントを定義する
		/// </summary>
		public NewIchiranSetting()
		{
			// Only the controls are built here; the lists stay empty until Initialize is called.
			InitializeComponent();
		}
		#endregion

		#region デザイナ

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true</param>
		protected override void Dispose(bool disposing)
		{
			// The components container is null if InitializeComponent never ran, so it is checked
			// before being disposed.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// コントロールの初期化
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewIchiranSetting));
			this.chk_AllOutputColumn = new System.Windows.Forms.CheckedListBox();
			this.lbl_AllOutputColumn = new System.Windows.Forms.Label();
			this.btn_Close = new System.Windows.Forms.Button();
			this.lst_SelectedOutputColumn = new System.Windows.Forms.ListBox();
			this.lbl_SelectedOutputColumn = new System.Windows.Forms.Label();
			this.btn_CheckAllSelect = new System.Windows.Forms.Button();
			this.btn_CheckAllUnSelect = new System.Windows.Forms.Button();
			this.txt_OutputColumnName = new System.Windows.Forms.TextBox();
			this.lbl_OutputColumnName = new System.Windows.Forms.Label();
			this.btn_MoveDownOutputColumn = new System.Windows.Forms.Button();
			this.btn_RemoveOutputColumn = new System.Windows.Forms.Button();
			this.btn_AddOutputColumn = new System.Windows.Forms.Button();
			this.btn_MoveUpOutputColumn = new System.Windows.Forms.Button();
			this.btn_Save = new System.Windows.Forms.Button();
			this.lbl_CustomText = new System.Windows.Forms.Label();
			this.txt_CustomText = new System.Windows.Forms.TextBox();
			this.btn_AddCustomText = new System.Windows.Forms.Button();
			this.ttp_Information = new System.Windows.Forms.ToolTip(this.components);
			this.btnClear = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// chk_AllOutputColumn
			// 
			this.chk_AllOutputColumn.CheckOnClick = true;
			this.chk_AllOutputColumn.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.chk_AllOutputColumn.FormattingEnabled = true;
			this.chk_AllOutputColumn.Location = new System.Drawing.Point(12, 74);
			this.chk_AllOutputColumn.Name = "chk_AllOutputColumn";
			this.chk_AllOutputColumn.Size = new System.Drawing.Size(180, 256);
			this.chk_AllOutputColumn.TabIndex = 3;
			// 
			// lbl_AllOutputColumn
			// 
			this.lbl_AllOutputColumn.AutoSize = true;
			this.lbl_AllOutputColumn.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lbl_AllOutputColumn.Location = new System.Drawing.Point(9, 50);
			this.lbl_AllOutputColumn.Name = "lbl_AllOutputColumn";
			this.lbl_AllOutputColumn.Size = new System.Drawing.Size(118, 16);
			this.lbl_AllOutputColumn.TabIndex = 2;
			this.lbl_AllOutputColumn.Text = "出力可能な項目";
			// 
			// btn_Close
			// 
			this.btn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Close.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Close.Location = new System.Drawing.Point(530, 9);
			this.btn_Close.Name = "btn_Close";
			this.btn_Close.Size = new System.Drawing.Size(82, 36);
			this.btn_Close.TabIndex = 16;
			this.btn_Close.Text = "閉じる";
			this.btn_Close.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_Close.UseVisualStyleBackColor = false;
			this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
			// 
			// lst_SelectedOutputColumn
			// 
			this.lst_SelectedOutputColumn.FormattingEnabled = true;
			this.lst_SelectedOutputColumn.ItemHeight = 16;
			this.lst_SelectedOutputColumn.Location = new System.Drawing.Point(290, 74);
			this.lst_SelectedOutputColumn.Name = "lst_SelectedOutputColumn";
			this.lst_SelectedOutputColumn.Size = new System.Drawing.Size(180, 356);
			this.lst_SelectedOutputColumn.TabIndex = 12;
			// 
			// lbl_SelectedOutputColumn
			// 
			this.lbl_SelectedOutputColumn.AutoSize = true;
			this.lbl_SelectedOutputColumn.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lbl_SelectedOutputColumn.Location = new System.Drawing.Point(287, 50);
			this.lbl_SelectedOutputColumn.Name = "lbl_SelectedOutputColumn";
			this.lbl_SelectedOutputColumn.Size = new System.Drawing.Size(117, 16);
			this.lbl_SelectedOutputColumn.TabIndex = 11;
			this.lbl_SelectedOutputColumn.Text = "出力対象の項目";
			// 
			// btn_CheckAllSelect
			// 
			this.btn_CheckAllSelect.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btn_CheckAllSelect.Location = new System.Drawing.Point(12, 340);
			this.btn_CheckAllSelect.Name = "btn_CheckAllSelect";
			this.btn_CheckAllSelect.Size = new System.Drawing.Size(78, 24);
			this.btn_CheckAllSelect.TabIndex = 4;
			this.btn_CheckAllSelect.Text = "全て選択";
			this.ttp_Information.SetToolTip(this.btn_CheckAllSelect, "全ての項目のチェックを付けます");
			this.btn_CheckAllSelect.UseVisualStyleBackColor = true;
			this.btn_CheckAllSelect.Click += new System.EventHandler(this.btn_CheckAllSelect_Click);
			// 
			// btn_CheckAllUnSelect
			// 
			this.btn_CheckAllUnSelect.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btn_CheckAllUnSelect.Location = new System.Drawing.Point(114, 340);
			this.btn_CheckAllUnSelect.Name = "btn_CheckAllUnSelect";
			this.btn_CheckAllUnSelect.Size = new System.Drawing.Size(78, 24);
			this.btn_CheckAllUnSelect.TabIndex = 5;
			this.btn_CheckAllUnSelect.Text = "全て解除";
			this.ttp_Information.SetToolTip(this.btn_CheckAllUnSelect, "全ての項目からチェックを外します");
			this.btn_CheckAllUnSelect.UseVisualStyleBackColor = true;
			this.btn_CheckAllUnSelect.Click += new System.EventHandler(this.btn_CheckAllUnSelect_Click);
			// 
			// txt_OutputColumnName
			// 
			this.txt_OutputColumnName.Location = new System.Drawing.Point(138, 9);
			this.txt_OutputColumnName.MaxLength = 128;
			this.txt_OutputColumnName.Name = "txt_OutputColumnName";
			this.txt_OutputColumnName.Size = new System.Drawing.Size(332, 23);
			this.txt_OutputColumnName.TabIndex = 1;
			this.txt_OutputColumnName.TextChanged += new System.EventHandler(this.txt_OutputColumnName_TextChanged);
			// 
			// lbl_OutputColumnName
			// 
			this.lbl_OutputColumnName.AutoSize = true;
			this.lbl_OutputColumnName.Location = new System.Drawing.Point(9, 12);
			this.lbl_OutputColumnName.Name = "lbl_OutputColumnName";
			this.lbl_OutputColumnName.Size = new System.Drawing.Size(120, 16);
			this.lbl_OutputColumnName.TabIndex = 0;
			this.lbl_OutputColumnName.Text = "出力一覧項目名";
			// 
			// btn_MoveDownOutputColumn
			// 
			this.btn_MoveDownOutputColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_MoveDownOutputColumn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_MoveDownOutputColumn.Image = Properties.Resources._112_DownArrowShort_Blue_24x24_72;
			this.btn_MoveDownOutputColumn.Location = new System.Drawing.Point(476, 112);
			this.btn_MoveDownOutputColumn.Name = "btn_MoveDownOutputColumn";
			this.btn_MoveDownOutputColumn.Size = new System.Drawing.Size(32, 32);
			this.btn_MoveDownOutputColumn.TabIndex = 14;
			this.ttp_Information.SetToolTip(this.btn_MoveDownOutputColumn, "選択されている出力対象の項目の\r\n順番を下に移動します");
			this.btn_MoveDownOutputColumn.UseVisualStyleBackColor = true;
			this.btn_MoveDownOutputColumn.Click += new System.EventHandler(this.btn_MoveDownOutputColumn_Click);
			// 
			// btn_RemoveOutputColumn
			// 
			this.btn_RemoveOutputColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_RemoveOutputColumn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_RemoveOutputColumn.Image = Properties.Resources._112_LeftArrowLong_Blue_32x42_72;
			this.btn_RemoveOutputColumn.Location = new System.Drawing.Point(198, 202);
			this.btn_RemoveOutputColumn.Name = "btn_RemoveOutputColumn";
			this.btn_RemoveOutputColumn.Size = new System.Drawing.Size(86, 36);
			this.btn_RemoveOutputColumn.TabIndex = 7;
			this.ttp_Information.SetToolTip(this.btn_RemoveOutputColumn, "右側の出力対象の項目より\r\n選択されいている項目を\r\n一覧表の出力対象の項目から除外します");
			this.btn_RemoveOutputColumn.UseVisualStyleBackColor = true;
			this.btn_RemoveOutputColumn.Click += new System.EventHandler(this.btb_RemoveOutputColumn_Click);
			// 
			// btn_AddOutputColumn
			// 
			this.btn_AddOutputColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_AddOutputColumn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_AddOutputColumn.Image = Properties.Resources._112_RightArrowLong_Blue_48x48_72;
			this.btn_AddOutputColumn.Location = new System.Drawing.Point(198, 148);
			this.btn_AddOutputColumn.Name = "btn_AddOutputColumn";
			this.btn_AddOutputColumn.Size = new System.Drawing.Size(86, 48);
			this.btn_AddOutputColumn.TabIndex = 6;
			this.ttp_Information.SetToolTip(this.btn_AddOutputColumn, "左側にある出力可能な項目のうち\r\nチェックされている項目を\r\n一覧表の出力対象へ加えます");
			this.btn_AddOutputColumn.UseVisualStyleBackColor = true;
			this.btn_AddOutputColumn.Click += new System.EventHandler(this.btn_AddOutputColumn_Click);
			// 
			// btn_MoveUpOutputColumn
			// 
			this.btn_MoveUpOutputColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_MoveUpOutputColumn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_MoveUpOutputColumn.Image = Properties.Resources._112_UpArrowShort_Blue_24x24_72;
			this.btn_MoveUpOutputColumn.Location = new System.Drawing.Point(476, 74);
			this.btn_MoveUpOutputColumn.Name = "btn_MoveUpOutputColumn";
			this.btn_MoveUpOutputColumn.Size = new System.Drawing.Size(32, 32);
			this.btn_MoveUpOutputColumn.TabIndex = 13;
			this.ttp_Information.SetToolTip(this.btn_MoveUpOutputColumn, "選択されている出力対象の項目の\r\n順番を上に移動します");
			this.btn_MoveUpOutputColumn.UseVisualStyleBackColor = true;
			this.btn_MoveUpOutputColumn.Click += new System.EventHandler(this.btn_MoveUpOutputColumn_Click);
			// 
			// btn_Save
			// 
			this.btn_Save.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Save.BackColor = System.Drawing.Color.LightCyan;
			this.btn_Save.Font = new System.Drawing.Font("メイリオ", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btn_Save.Image = Properties.Resources.base_floppydisk_32;
			this.btn_Save.Location = new System.Drawing.Point(476, 370);
			this.btn_Save.Name = "btn_Save";
			this.btn_Save.Padding = new System.Windows.Forms.Padding(16, 1, 0, 0);
			this.btn_Save.Size = new System.Drawing.Size(136, 60);
			this.btn_Save.TabIndex = 15;
			this.btn_Save.Text = "保存";
			this.btn_Save.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_Save.UseVisualStyleBackColor = false;
			this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
			// 
			// lbl_CustomText
			// 
			this.lbl_CustomText.AutoSize = true;
			this.lbl_CustomText.Location = new System.Drawing.Point(9, 388);
			this.lbl_CustomText.Name = "lbl_CustomText";
			this.lbl_CustomText.Size = new System.Drawing.Size(117, 16);
			this.lbl_CustomText.TabIndex = 8;
			this.lbl_CustomText.Text = "独自項目の追加";
			// 
			// txt_CustomText
			// 
			this.txt_CustomText.Location = new System.Drawing.Point(12, 407);
			this.txt_CustomText.Name = "txt_CustomText";
			this.txt_CustomText.Size = new System.Drawing.Size(180, 23);
			this.txt_CustomText.TabIndex = 9;
			// 
			// btn_AddCustomText
			// 
			this.btn_AddCustomText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_AddCustomText.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_AddCustomText.Image = Properties.Resources._112_RightArrowLong_Blue_48x48_72;
			this.btn_AddCustomText.Location = new System.Drawing.Point(198, 382);
			this.btn_AddCustomText.Name = "btn_AddCustomText";
			this.btn_AddCustomText.Size = new System.Drawing.Size(86, 48);
			this.btn_AddCustomText.TabIndex = 10;
			this.btn_AddCustomText.TabStop = false;
			this.ttp_Information.SetToolTip(this.btn_AddCustomText, "独自で一覧表に追加したい項目を追加します\r\n左側にある独自項目の追加にて、\r\n追加する項目名を入力してください");
			this.btn_AddCustomText.UseVisualStyleBackColor = true;
			this.btn_AddCustomText.Click += new System.EventHandler(this.btn_AddCustomText_Click);
			// 
			// btnClear
			// 
			this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClear.BackColor = System.Drawing.SystemColors.Control;
			this.btnClear.Location = new System.Drawing.Point(530, 51);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(82, 36);
			this.btnClear.TabIndex = 18;
			this.btnClear.Text = "クリア";
			this.btnClear.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnClear.UseVisualStyleBackColor = false;
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// NewIchiranSetting
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.ClientSize = new System.Drawing.Size(624, 442);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.lbl_CustomText);
			this.Controls.Add(this.txt_CustomText);
			this.Controls.Add(this.btn_AddCustomText);
			this.Controls.Add(this.lbl_OutputColumnName);
			this.Controls.Add(this.txt_OutputColumnName);
			this.Controls.Add(this.btn_CheckAllUnSelect);
			this.Controls.Add(this.btn_CheckAllSelect);
			this.Controls.Add(this.lst_SelectedOutputColumn);
			this.Controls.Add(this.lbl_SelectedOutputColumn);
			this.Controls.Add(this.lbl_AllOutputColumn);
			this.Controls.Add(this.btn_MoveDownOutputColumn);
			this.Controls.Add(this.btn_RemoveOutputColumn);
			this.Controls.Add(this.btn_AddOutputColumn);
			this.Controls.Add(this.btn_MoveUpOutputColumn);
			this.Controls.Add(this.btn_Close);
			this.Controls.Add(this.btn_Save);
			this.Controls.Add(this.chk_AllOutputColumn);
			this.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewIchiranSetting";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "入札探偵 - 出力一覧項目設定";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NewIchiranSetting_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region イベントハンドル

		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <returns></returns>
		public Boolean Initialize(NewMenu menu, ListGroup listGroup = null)
		{
			// Any exception while filling the lists is shown in a message box and reported as
			// false, so the caller can avoid showing a half-filled dialog.
			try
			{
				this.MainForm = menu;
				InitializeListBox(listGroup);

				// Reset after loading, because filling the lists must not count as a user edit.
				this.ChangeData = false;
			}
			catch (Exception e)
			{
				AbstractCommon.OutputMessageBox(e);
				return false;
			}
			return true;
		}
		#region コントロールのイベント

		/// <summary>
		/// 項目を初期化する
		/// </summary>
		private void InitializeListBox(ListGroup listGroup, bool clear = false)
		{
			// 全ての項目を削除
			this.chk_AllOutputColumn.Items.Clear();

			// 選択されいている出力対象の列の削除
			this.lst_SelectedOutputColumn.Items.Clear();

			// The column set comes from whichever CSV type the shared CsvProcess instance
			// currently holds, and that type is also kept for saving and for the default-list
			// switch below.
			CsvProcess csvProcess = CsvProcess.getInstance();

			this.CsvTitleType = csvProcess.CsvFileType;
			CsvTitleTypeExt.GetCsvNyusatsuSeidoType(csvProcess.CsvFileType);

			// Every title of the format starts in the left list; titles that are already selected
			// are removed from it below.
			var formats = CsvTitleTypeExt.GetIchiranFormat(csvProcess.CsvFileType);
			foreach (var f in formats)
				this.chk_AllOutputColumn.Items.Add(f.Title);
            

            int index;
            if (listGroup != null)
            {
                // When this value differs from the current text, assigning it raises TextChanged,
                // which sets ChangeTextData.
                this.txt_OutputColumnName.Text = listGroup.Name;
                // Saved names are added to the right list in their stored order; a name not found
                // on the left, such as a custom column, is added on the right only.
                foreach (string item in listGroup.ListNames)
                {
                    this.lst_SelectedOutputColumn.Items.Add(item);
                    index = this.chk_AllOutputColumn.Items.IndexOf(item);
                    if(index >= 0)
                    {
                        this.chk_AllOutputColumn.Items.RemoveAt(index);
                    }
                }
                // Keeping the group here makes a later save update it in place and lets Clear
                // revert to it.
                this.TargetListGroup = listGroup;
            }
            else
            {

                // With no group, the defaults come from a comma-separated setting chosen by CSV
                // type: both result types and the statistics type share one setting, the two
                // notice types share another, and the two nomination types share a third. When
                // clear is true, every case adds nothing, so all columns stay on the left and the
                // right list stays empty. Other types also add nothing.
                switch (this.CsvTitleType)
                {
                    case CsvTitleType.旧結果:
                        string kekka1 = Properties.Settings.Default.KekkaIchiranKomoku;
						if (!clear) AddSelectedOutput(kekka1);
                        break;
                    case CsvTitleType.新結果:
                        var kekka2 = Properties.Settings.Default.KekkaIchiranKomoku;
						if (!clear) AddSelectedOutput(kekka2);
                        break;
                    case CsvTitleType.旧統計:
                        var tokei = Properties.Settings.Default.KekkaIchiranKomoku;
						if (!clear) AddSelectedOutput(tokei);
                        break;
                    case CsvTitleType.旧公告:
                        var koukoku1 = Properties.Settings.Default.KokokuIchiranKomoku;
						if (!clear) AddSelectedOutput(koukoku1);
                        break;
                    case CsvTitleType.新公告:
                        var koukoku2 = Properties.Settings.Default.KokokuIchiranKomoku;
						if (!clear) AddSelectedOutput(koukoku2);
                        break;
                    case CsvTitleType.旧指名:
                        var shimei1 = Properties.Settings.Default.ShimeiIchiranKomoku;
						if (!clear) AddSelectedOutput(shimei1);
                        break;
                    case CsvTitleType.新指名:
                        var shimei2 = Properties.Settings.Default.ShimeiIchiranKomoku;
						if (!clear) AddSelectedOutput(shimei2);
                        break;
                }
            }

            // Button states depend on whether the right list has items, so they are refreshed
            // after every refill.
            lst_SelectedOutputColumnButtonChanges();

        }
		
		/// <summary>
		/// Splits the comma-separated text and moves each name to the right list. For example,
		/// "A,B" adds A then B on the right and removes A and B from the left if they are there. An
		/// empty string splits into one empty name, which is still added.
		/// </summary>
		private void AddSelectedOutput(string text)
		{
			var ss = text.Split(',');
			int index;
			foreach (string item in ss)
			{
				this.lst_SelectedOutputColumn.Items.Add(item);
				index = this.chk_AllOutputColumn.Items.IndexOf(item);
				if (index >= 0)
				{
					this.chk_AllOutputColumn.Items.RemoveAt(index);
				}
			}
		}

        /// <summary>
        /// btn_MoveUpOutputColumn_Click イベントの処理
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベントデータ</param>
        /// <remarks>指定されている項目を上に移動</remarks>
        private void btn_MoveUpOutputColumn_Click(object sender, EventArgs e)
        {
            try
            {
                var index = this.lst_SelectedOutputColumn.SelectedIndex;
                // Index -1 (no selection) and 0 (already first) are both skipped, so this never
                // inserts at -1.
                if (index > 0)
                {
                    string selectedValue = (string)this.lst_SelectedOutputColumn.SelectedItem;
                    this.lst_SelectedOutputColumn.Items.RemoveAt(index);
                    // For example, index 2 is removed and reinserted at 1, swapping it with the
                    // item above, and the selection follows it to index 1.
                    this.lst_SelectedOutputColumn.Items.Insert(index - 1, selectedValue);
                    this.lst_SelectedOutputColumn.SelectedIndex = index - 1;
                    this.ChangeData = true;

                }

                lst_SelectedOutputColumnButtonChanges();
            }
            catch (Exception ex)
            {
                AbstractCommon.OutputMessageBox(ex);
            }
        }

        /// <summary>
        /// btn_MoveDownOutputColumn_Click イベントの処理
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベントデータ</param>
        /// <remarks>指定されている項目を下に移動</remarks>
        private void btn_MoveDownOutputColumn_Click(object sender, EventArgs e)
        {
            try
            {
                var index = this.lst_SelectedOutputColumn.SelectedIndex;
                // With no selection, the method returns before the button refresh below.
                if(index == -1)
                {
                    return;
                }
                // The last item cannot move down; for example, with 5 items, index 4 gives 4 + 1
                // == 5 and nothing changes.
                if (index + 1 != this.lst_SelectedOutputColumn.Items.Count)
                {
                    string selectedValue = (string)this.lst_SelectedOutputColumn.SelectedItem;
                    this.lst_SelectedOutputColumn.Items.RemoveAt(index);
                    this.lst_SelectedOutputColumn.Items.Insert(index + 1, selectedValue);
                    this.lst_SelectedOutputColumn.SelectedIndex = index + 1;
                    this.ChangeData = true;

                }
                lst_SelectedOutputColumnButtonChanges();
            }
            catch (Exception ex)
            {
                AbstractCommon.OutputMessageBox(ex);
            }
        }

        /// <summary>
        /// btn_AddOutputColumn_Click イベントの処理
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベントデータ</param>
        /// <remarks>選択された項目を出力対象の項目へ追加</remarks>
        private void btn_AddOutputColumn_Click(object sender, EventArgs e)
        {
            try
            {
                bool changed = false;
                List<int> removeItems = new List<int>();
                // CheckedIndices are visited in ascending order; the indices are collected and
                // removed only after the loop, because removing items while enumerating would
                // shift the remaining indices.
                foreach (int index in this.chk_AllOutputColumn.CheckedIndices)
                {
                    removeItems.Add(index);

                    string value = (string)this.chk_AllOutputColumn.Items[index];
                    // A title already on the right is not added twice, but it is still removed
                    // from the left below.
                    if (!this.lst_SelectedOutputColumn.Items.Contains(value))
                    {
                        this.lst_SelectedOutputColumn.Items.Add(value);
                    }
                    changed = true;
                }
                // Selects the last right-hand item; when the right list is empty this sets -1,
                // which clears the selection.
                this.lst_SelectedOutputColumn.SelectedIndex = this.lst_SelectedOutputColumn.Items.Count - 1;

                int[] removeItemz = removeItems.ToArray();
                // Removing from the highest index down keeps lower indices valid; for example,
                // checked indices 1 and 3 remove 3 first, then 1.
                Array.Reverse(removeItemz);
                foreach (int nextValue in removeItemz)
                {
                    this.chk_AllOutputColumn.Items.RemoveAt(nextValue);
                }

                lst_SelectedOutputColumnButtonChanges();
                if (changed)
                {
                    this.ChangeData = true;
                }
            }
            catch (Exception ex)
            {
                AbstractCommon.OutputMessageBox(ex);
            }
        }

        /// <summary>
        /// btb_RemoveOutputColumn_Click イベントの処理
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベントデータ</param>
        /// <remarks>選択された出力対象の項目を削除</remarks>
        private void btb_RemoveOutputColumn_Click(object sender, EventArgs e)
        {
            try
            {
                int index = this.lst_SelectedOutputColumn.SelectedIndex;
                if (index == -1)
                {
                    return;
                }

                var removeValue = (string)this.lst_SelectedOutputColumn.SelectedItem;
                // Removes the first item equal to the selected text.
                this.lst_SelectedOutputColumn.Items.Remove(removeValue);

                // Keeps the selection near the removed position: with 5 items and index 4
                // selected, 4 remain, so index drops to 3; removing the only item gives -1, and no
                // item is selected.
                if (index >= this.lst_SelectedOutputColumn.Items.Count)
                {
                    index--;
                }
                
                if (index >= 0)
                {
                    this.lst_SelectedOutputColumn.SelectedIndex = index;
                }

                // Custom columns exist only on the right, so they are dropped; other titles go
                // back to the end of the left list, not to their original position.
                if (!ListGroups.IsCustomColumn(removeValue))
                {
                    this.chk_AllOutputColumn.Items.Add(removeValue);
				    this.chk_AllOutputColumn.SelectedIndex = this.chk_AllOutputColumn.Items.Count - 1;
				}

                lst_SelectedOutputColumnButtonChanges();

                this.ChangeData = true;
            }
            catch (Exception ex)
            {
                AbstractCommon.OutputMessageBox(ex);
            }
        }

        /// <summary>
        /// btn_Close_Click イベントの処理
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベントデータ</param>
        /// <remarks>画面を閉じる</remarks>
        private void btn_Close_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                AbstractCommon.OutputMessageBox(ex);
            }
        }

        /// <summary>
        /// btn_Save_Click イベントの処理
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベントデータ</param>
        /// <remarks>データを登録して画面を閉じる</remarks>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            try
            {
                // The name is trimmed, so a name made only of spaces fails the empty check below.
                var targetName = this.txt_OutputColumnName.Text.Trim();

                CsvNyusatsuSeidoType type = this.CsvTitleType.GetCsvNyusatsuSeidoType();

                // A name check is needed only for a new group or a renamed one; keeping the
                // existing name skips it.
                bool dupplicate = false;
                if (TargetListGroup != null)
                {
                    if (!targetName.Equals(this.TargetListGroup.Name))
                        dupplicate = true;
                }
                else
                {
                    dupplicate = true;
                }

                if("".Equals(targetName))
                {
                    AbstractCommon.OutputMessageBox(OutputMessage.OutputColulmnNoName);
                    return;
                }

				// CheckDupplicateName returning false is treated as a name clash within the same
				// bidding-system type; the current group is passed as well.
				if (dupplicate && !ListGroups.Instance.CheckDupplicateName(TargetListGroup, targetName, type))
                {
                    AbstractCommon.OutputMessageBox(OutputMessage.OutputColulmnDupplicateName, targetName);
                    return;
                }

				// ListBox2が空の場合
				if (lst_SelectedOutputColumn.Items.Count == 0)
				{
					AbstractCommon.OutputMessageBox(OutputMessage.OutputColulmnNoList);
					return;
				}

				bool hasNonCustom = false;
				foreach(var item in lst_SelectedOutputColumn.Items)
				{
					if (!ListGroups.IsCustomColumn(item.ToString()))
					{
						hasNonCustom = true;
						break;
					}
				}

				if (!hasNonCustom)
				{
					AbstractCommon.OutputMessageBox(OutputMessage.OutputColulmnNoList2);
					return;
				}

                // SaveDataCreate shows its own error and rolls back, so on failure this only
                // returns and leaves the dialog open.
                if (!SaveDataCreate())
                {
                    return;
                }
				this.MainForm.UpdateOutputColumnSettingList(TargetListGroup);
                // Cleared before Close so that FormClosing does not ask about discarding changes
                // that were just saved.
                this.ChangeData = false;
                this.Close();
            }
            catch (Exception ex)
            {
                AbstractCommon.OutputMessageBox(ex);
            }
        }

        /// <summary>
        /// btn_CheckAllSelect_Click イベントの処理
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベントデータ</param>
        /// <remarks>表示されているチェックボックス項目を選択する</remarks>
        private void btn_CheckAllSelect_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks only the titles still on the left; nothing moves until the add button is
                // pressed.
                for (int i = 0; i < this.chk_AllOutputColumn.Items.Count; i++)
                {
                    this.chk_AllOutputColumn.SetItemChecked(i, true);
                }
            }
            catch (Exception ex)
            {
                AbstractCommon.OutputMessageBox(ex);
            }

        }

        /// <summary>
        /// btn_CheckAllUnSelect_Click イベントの処理
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベントデータ</param>
        /// <remarks>選択されている項目を選択解除する</remarks>
        private void btn_CheckAllUnSelect_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < this.chk_AllOutputColumn.Items.Count; i++)
                {
                    this.chk_AllOutputColumn.SetItemChecked(i, false);
                }
            }
            catch (Exception ex)
            {
                AbstractCommon.OutputMessageBox(ex);
            }
        }

        /// <summary>
        /// 出力対象の項目に応じたボタンの状態を設定する
        /// </summary>
        /// <remarks>ボタンの有効非有効判定</remarks>
        public void lst_SelectedOutputColumnButtonChanges()
        {
            // ListBox2が空の場合
            if (this.lst_SelectedOutputColumn.Items.Count == 0)
            {
                this.btn_MoveUpOutputColumn.Enabled = false;
                this.btn_MoveDownOutputColumn.Enabled = false;
                this.btn_RemoveOutputColumn.Enabled = false;
                return;
            }
            this.btn_MoveUpOutputColumn.Enabled = true;
            this.btn_MoveDownOutputColumn.Enabled = true;
            this.btn_RemoveOutputColumn.Enabled = true;
        }

        /// <summary>
        /// NewIchiranSetting_FormClosing イベントの処理
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベントデータ</param>
        /// <remarks>データを変更したかの判定</remarks>
        private void NewIchiranSetting_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (IsChangeData)
            {
                // Any answer other than Yes cancels the close, so the dialog stays open with its
                // edits.
                var result = AbstractCommon.OutputMessageBox(OutputMessage.DisposeChangeData);
                if (result != System.Windows.Forms.DialogResult.Yes)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// txt_OutputColumnName_TextChanged イベントの処理
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベントデータ</param>
        /// <remarks>文字列の変更を検知する</remarks>
        private void txt_OutputColumnName_TextChanged(object sender, EventArgs e)
        {
            // Any change to the name, including one made by code, counts as a name edit.
            this.ChangeTextData = true;
        }

        #endregion
        #endregion
        #region メソッド

        /// <summary>
        /// データ作成
        /// </summary>
        /// <returns></returns>
        public Boolean SaveDataCreate()
        {
            bool newCreate = true;

            // The old name and list are captured before the try block so the catch can restore the
            // group in memory if writing fails.
            var oldName = "";
            List<string> oldListName = null;

            if (this.TargetListGroup != null)
            {
                 oldName = TargetListGroup.Name;
                 oldListName = TargetListGroup.ListNames;
                 newCreate = false;
            }

            try
            {
                var item = this.TargetListGroup;
				if (newCreate)
				{
					// A new group takes the trimmed name and the current CSV type as its format
					// string.
					item = new ListGroup(this.txt_OutputColumnName.Text.Trim());
					item.Format = this.CsvTitleType.ToString();
				}

				// A fresh list is built from the right-hand items in display order, so the saved
				// order matches what the user arranged.
				List<string> list = new List<string>();
                foreach (string columnValue in this.lst_SelectedOutputColumn.Items)
                {
                    list.Add(columnValue);
                }

                item.Name = this.txt_OutputColumnName.Text.Trim();
                item.ListNames = list;

				if (newCreate)
				{
					this.TargetListGroup = item;
					// The new group must be in the shared collection before Write so that it is
					// saved with the others.
					ListGroups.Instance.GroupList.Add(item);
				}

				// Writes the whole ListGroups instance, not just this group.
				ListGroups.Write(ListGroups.Instance, "");

				return true;
            }
            catch (Exception e)
            {
                AbstractCommon.OutputMessageBox(e);

				// Rollback: an edited group gets its old name and list back, and a new group is
				// taken out of the collection and forgotten, so a retry creates it again.
				if (!newCreate)
				{
					this.TargetListGroup.Name = oldName;
					this.TargetListGroup.ListNames = oldListName;
				}
				else
				{
					ListGroups.Instance.GroupList.Remove(this.TargetListGroup);
					this.TargetListGroup = null;
				}
			}
			return false;
        }
		#endregion

		private void btn_AddCustomText_Click(object sender, EventArgs e)
		{
			// Blank or space-only input is rejected after trimming, but the untrimmed text is
			// placed inside the brackets.
			if ("".Equals(this.txt_CustomText.Text.Trim()))
			{
				AbstractCommon.OutputMessageBox(OutputMessage.OutputColumnCustomTextNoInput);
				return;
			}

			try
			{
				// The wrapped "●:[…]" text is added at the end without a duplicate check, and it
				// is never added to the left list.
				lst_SelectedOutputColumn.Items.Add(string.Format("●:[{0}]", this.txt_CustomText.Text));
				this.lst_SelectedOutputColumn.SelectedIndex = this.lst_SelectedOutputColumn.Items.Count - 1;
				this.lst_SelectedOutputColumnButtonChanges();
				this.txt_CustomText.Text = "";
				this.ChangeData = true;

			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
			}

		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			// An empty right list gives nothing to revert or clear, so no prompt is shown.
			if (lst_SelectedOutputColumn.Items.Count == 0)
				return;

			// After list edits to an existing group, and before any full clear, Clear first offers
			// to reload the group's stored columns. Otherwise it offers to empty the right list.
			// Both prompts default to No.
			if (ChangeData && TargetListGroup != null && !AllCleared)
			{
				var result = MessageBox.Show("修正をもとに戻します\nよろしいでしょうか？", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (result == DialogResult.Yes)
				{
					// TargetListGroup still holds the last saved name and columns, because it
					// changes only when SaveDataCreate runs.
					InitializeListBox(TargetListGroup);
					ChangeData = false;
				}
			}
			else
			{
				var result = MessageBox.Show("全てをクリアします\nよろしいでしょうか？", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (result == DialogResult.Yes)
				{
					// With a null group and clear set, every column returns to the left and the
					// right list stays empty; the name box and TargetListGroup are left unchanged.
					InitializeListBox(null, true);
					// Once set, later Clear clicks go straight to the full-clear prompt instead of
					// offering a revert.
					AllCleared = true;
				}
			}
		}
	}
}
