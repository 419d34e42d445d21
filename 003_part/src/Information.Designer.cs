namespace 入札探偵 {
	partial class Information {
		/// <summary>
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を、破棄しない場合は false を指定します。</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナーで生成されたコード

		/// <summary>
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディターで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			System.Windows.Forms.Label lbl_LastUpdateDate;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Information));
			this.btn_Close = new System.Windows.Forms.Button();
			this.lbl_CompanyTtile = new System.Windows.Forms.Label();
			this.lbl_CompanyName = new System.Windows.Forms.Label();
			this.lbl_CompanyTel = new System.Windows.Forms.Label();
			this.txt_Information = new System.Windows.Forms.TextBox();
			this.btn_KojiAnkenBetsuJuchuOsatsuList = new System.Windows.Forms.Button();
			this.btn_KigyoBetsuJuchuBukkenDetailList = new System.Windows.Forms.Button();
			this.btn_NenkanTsukibetsuJuchuOsatsuShirabe = new System.Windows.Forms.Button();
			this.btn_HachushaGroupBetsuShukeiHyo = new System.Windows.Forms.Button();
			this.btn_HachushaBetsuShukeiHyo = new System.Windows.Forms.Button();
			this.btn_IchiranHyo = new System.Windows.Forms.Button();
			this.btn_SampleKojiAnkenBetsuJuchuOsatsuList = new System.Windows.Forms.Button();
			this.btn_SampleKigyoBetsuJuchuBukkenDetailList = new System.Windows.Forms.Button();
			this.btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe = new System.Windows.Forms.Button();
			this.btn_SampleHachushaGroupBetsuShukeiHyo = new System.Windows.Forms.Button();
			this.btn_SampleCreateIchiranHyo = new System.Windows.Forms.Button();
			this.btn_SampleHachushaBetsuShukeiHyo = new System.Windows.Forms.Button();
			this.lbl_Logo = new System.Windows.Forms.LinkLabel();
			lbl_LastUpdateDate = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lbl_LastUpdateDate
			// 
			lbl_LastUpdateDate.AutoSize = true;
			lbl_LastUpdateDate.Location = new System.Drawing.Point(435, 24);
			lbl_LastUpdateDate.Name = "lbl_LastUpdateDate";
			lbl_LastUpdateDate.Size = new System.Drawing.Size(187, 16);
			lbl_LastUpdateDate.TabIndex = 2;
			lbl_LastUpdateDate.Text = "更新: 2016/08/18 Ver.1.06";
			lbl_LastUpdateDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btn_Close
			// 
			this.btn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Close.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Close.Location = new System.Drawing.Point(540, 405);
			this.btn_Close.Name = "btn_Close";
			this.btn_Close.Size = new System.Drawing.Size(82, 36);
			this.btn_Close.TabIndex = 0;
			this.btn_Close.Text = "閉じる";
			this.btn_Close.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_Close.UseVisualStyleBackColor = false;
			this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
			// 
			// lbl_CompanyTtile
			// 
			this.lbl_CompanyTtile.AutoSize = true;
			this.lbl_CompanyTtile.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
			this.lbl_CompanyTtile.ForeColor = System.Drawing.Color.RoyalBlue;
			this.lbl_CompanyTtile.Location = new System.Drawing.Point(12, 375);
			this.lbl_CompanyTtile.Name = "lbl_CompanyTtile";
			this.lbl_CompanyTtile.Size = new System.Drawing.Size(133, 16);
			this.lbl_CompanyTtile.TabIndex = 16;
			this.lbl_CompanyTtile.Text = "【 問い合わせ先 】";
			// 
			// lbl_CompanyName
			// 
			this.lbl_CompanyName.AutoSize = true;
			this.lbl_CompanyName.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lbl_CompanyName.Location = new System.Drawing.Point(11, 397);
			this.lbl_CompanyName.Name = "lbl_CompanyName";
			this.lbl_CompanyName.Size = new System.Drawing.Size(177, 19);
			this.lbl_CompanyName.TabIndex = 17;
			this.lbl_CompanyName.Text = "サンプル商会";
			// 
			// lbl_CompanyTel
			// 
			this.lbl_CompanyTel.AutoSize = true;
			this.lbl_CompanyTel.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lbl_CompanyTel.Location = new System.Drawing.Point(12, 422);
			this.lbl_CompanyTel.Name = "lbl_CompanyTel";
			this.lbl_CompanyTel.Size = new System.Drawing.Size(240, 19);
			this.lbl_CompanyTel.TabIndex = 18;
			this.lbl_CompanyTel.Text = "電話番号 : 00-0000-0000";
			// 
			// txt_Information
			// 
			this.txt_Information.Location = new System.Drawing.Point(301, 66);
			this.txt_Information.Multiline = true;
			this.txt_Information.Name = "txt_Information";
			this.txt_Information.ReadOnly = true;
			this.txt_Information.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txt_Information.Size = new System.Drawing.Size(321, 282);
			this.txt_Information.TabIndex = 15;
			this.txt_Information.TabStop = false;
			// 
			// btn_KojiAnkenBetsuJuchuOsatsuList
			// 
			this.btn_KojiAnkenBetsuJuchuOsatsuList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_KojiAnkenBetsuJuchuOsatsuList.BackColor = System.Drawing.Color.LightGreen;
			this.btn_KojiAnkenBetsuJuchuOsatsuList.Font = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btn_KojiAnkenBetsuJuchuOsatsuList.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btn_KojiAnkenBetsuJuchuOsatsuList.Location = new System.Drawing.Point(12, 306);
			this.btn_KojiAnkenBetsuJuchuOsatsuList.Name = "btn_KojiAnkenBetsuJuchuOsatsuList";
			this.btn_KojiAnkenBetsuJuchuOsatsuList.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.btn_KojiAnkenBetsuJuchuOsatsuList.Size = new System.Drawing.Size(208, 42);
			this.btn_KojiAnkenBetsuJuchuOsatsuList.TabIndex = 13;
			this.btn_KojiAnkenBetsuJuchuOsatsuList.TabStop = false;
			this.btn_KojiAnkenBetsuJuchuOsatsuList.Text = "工事案件別受注応札一覧";
			this.btn_KojiAnkenBetsuJuchuOsatsuList.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_KojiAnkenBetsuJuchuOsatsuList.UseVisualStyleBackColor = false;
			this.btn_KojiAnkenBetsuJuchuOsatsuList.Click += new System.EventHandler(this.btn_KojiAnkenBetsuJuchuOsatsuList_Click);
			// 
			// btn_KigyoBetsuJuchuBukkenDetailList
			// 
			this.btn_KigyoBetsuJuchuBukkenDetailList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_KigyoBetsuJuchuBukkenDetailList.BackColor = System.Drawing.Color.LightGreen;
			this.btn_KigyoBetsuJuchuBukkenDetailList.Font = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btn_KigyoBetsuJuchuBukkenDetailList.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btn_KigyoBetsuJuchuBukkenDetailList.Location = new System.Drawing.Point(12, 258);
			this.btn_KigyoBetsuJuchuBukkenDetailList.Name = "btn_KigyoBetsuJuchuBukkenDetailList";
			this.btn_KigyoBetsuJuchuBukkenDetailList.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.btn_KigyoBetsuJuchuBukkenDetailList.Size = new System.Drawing.Size(208, 42);
			this.btn_KigyoBetsuJuchuBukkenDetailList.TabIndex = 11;
			this.btn_KigyoBetsuJuchuBukkenDetailList.TabStop = false;
			this.btn_KigyoBetsuJuchuBukkenDetailList.Text = "企業別受注物件詳細一覧";
			this.btn_KigyoBetsuJuchuBukkenDetailList.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_KigyoBetsuJuchuBukkenDetailList.UseVisualStyleBackColor = false;
			this.btn_KigyoBetsuJuchuBukkenDetailList.Click += new System.EventHandler(this.btn_KigyoBetsuJuchuBukkenDetailList_Click);
			// 
			// btn_NenkanTsukibetsuJuchuOsatsuShirabe
			// 
			this.btn_NenkanTsukibetsuJuchuOsatsuShirabe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_NenkanTsukibetsuJuchuOsatsuShirabe.BackColor = System.Drawing.Color.LightGreen;
			this.btn_NenkanTsukibetsuJuchuOsatsuShirabe.Font = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btn_NenkanTsukibetsuJuchuOsatsuShirabe.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btn_NenkanTsukibetsuJuchuOsatsuShirabe.Location = new System.Drawing.Point(12, 210);
			this.btn_NenkanTsukibetsuJuchuOsatsuShirabe.Name = "btn_NenkanTsukibetsuJuchuOsatsuShirabe";
			this.btn_NenkanTsukibetsuJuchuOsatsuShirabe.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.btn_NenkanTsukibetsuJuchuOsatsuShirabe.Size = new System.Drawing.Size(208, 42);
			this.btn_NenkanTsukibetsuJuchuOsatsuShirabe.TabIndex = 9;
			this.btn_NenkanTsukibetsuJuchuOsatsuShirabe.TabStop = false;
			this.btn_NenkanTsukibetsuJuchuOsatsuShirabe.Text = "年間月別受注応札調べ";
			this.btn_NenkanTsukibetsuJuchuOsatsuShirabe.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_NenkanTsukibetsuJuchuOsatsuShirabe.UseVisualStyleBackColor = false;
			this.btn_NenkanTsukibetsuJuchuOsatsuShirabe.Click += new System.EventHandler(this.btn_NenkanTsukibetsuJuchuOsatsuShirabe_Click);
			// 
			// btn_HachushaGroupBetsuShukeiHyo
			// 
			this.btn_HachushaGroupBetsuShukeiHyo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_HachushaGroupBetsuShukeiHyo.BackColor = System.Drawing.Color.LightGreen;
			this.btn_HachushaGroupBetsuShukeiHyo.Font = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btn_HachushaGroupBetsuShukeiHyo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btn_HachushaGroupBetsuShukeiHyo.Location = new System.Drawing.Point(12, 162);
			this.btn_HachushaGroupBetsuShukeiHyo.Name = "btn_HachushaGroupBetsuShukeiHyo";
			this.btn_HachushaGroupBetsuShukeiHyo.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.btn_HachushaGroupBetsuShukeiHyo.Size = new System.Drawing.Size(208, 42);
			this.btn_HachushaGroupBetsuShukeiHyo.TabIndex = 7;
			this.btn_HachushaGroupBetsuShukeiHyo.TabStop = false;
			this.btn_HachushaGroupBetsuShukeiHyo.Text = "発注者グループ別集計表";
			this.btn_HachushaGroupBetsuShukeiHyo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_HachushaGroupBetsuShukeiHyo.UseVisualStyleBackColor = false;
			this.btn_HachushaGroupBetsuShukeiHyo.Click += new System.EventHandler(this.btn_HachushaGroupBetsuShukeiHyo_Click);
			// 
			// btn_HachushaBetsuShukeiHyo
			// 
			this.btn_HachushaBetsuShukeiHyo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_HachushaBetsuShukeiHyo.BackColor = System.Drawing.Color.LightGreen;
			this.btn_HachushaBetsuShukeiHyo.Font = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btn_HachushaBetsuShukeiHyo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btn_HachushaBetsuShukeiHyo.Location = new System.Drawing.Point(12, 114);
			this.btn_HachushaBetsuShukeiHyo.Name = "btn_HachushaBetsuShukeiHyo";
			this.btn_HachushaBetsuShukeiHyo.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.btn_HachushaBetsuShukeiHyo.Size = new System.Drawing.Size(208, 42);
			this.btn_HachushaBetsuShukeiHyo.TabIndex = 5;
			this.btn_HachushaBetsuShukeiHyo.TabStop = false;
			this.btn_HachushaBetsuShukeiHyo.Text = "発注者別集計表";
			this.btn_HachushaBetsuShukeiHyo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_HachushaBetsuShukeiHyo.UseVisualStyleBackColor = false;
			this.btn_HachushaBetsuShukeiHyo.Click += new System.EventHandler(this.btn_HachushaBetsuShukeiHyo_Click);
			// 
			// btn_IchiranHyo
			// 
			this.btn_IchiranHyo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_IchiranHyo.BackColor = System.Drawing.Color.LightCyan;
			this.btn_IchiranHyo.Font = new System.Drawing.Font("メイリオ", 12F);
			this.btn_IchiranHyo.Location = new System.Drawing.Point(12, 66);
			this.btn_IchiranHyo.Name = "btn_IchiranHyo";
			this.btn_IchiranHyo.Size = new System.Drawing.Size(208, 42);
			this.btn_IchiranHyo.TabIndex = 3;
			this.btn_IchiranHyo.TabStop = false;
			this.btn_IchiranHyo.Text = "一覧表";
			this.btn_IchiranHyo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_IchiranHyo.UseVisualStyleBackColor = false;
			this.btn_IchiranHyo.Click += new System.EventHandler(this.btn_IchiranHyo_Click);
			// 
			// btn_SampleKojiAnkenBetsuJuchuOsatsuList
			// 
			this.btn_SampleKojiAnkenBetsuJuchuOsatsuList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_SampleKojiAnkenBetsuJuchuOsatsuList.BackColor = System.Drawing.Color.LightGreen;
			this.btn_SampleKojiAnkenBetsuJuchuOsatsuList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_SampleKojiAnkenBetsuJuchuOsatsuList.Image = global::入札探偵.Properties.Resources.sample;
			this.btn_SampleKojiAnkenBetsuJuchuOsatsuList.Location = new System.Drawing.Point(223, 306);
			this.btn_SampleKojiAnkenBetsuJuchuOsatsuList.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.btn_SampleKojiAnkenBetsuJuchuOsatsuList.Name = "btn_SampleKojiAnkenBetsuJuchuOsatsuList";
			this.btn_SampleKojiAnkenBetsuJuchuOsatsuList.Size = new System.Drawing.Size(72, 42);
			this.btn_SampleKojiAnkenBetsuJuchuOsatsuList.TabIndex = 14;
			this.btn_SampleKojiAnkenBetsuJuchuOsatsuList.TabStop = false;
			this.btn_SampleKojiAnkenBetsuJuchuOsatsuList.UseVisualStyleBackColor = false;
			this.btn_SampleKojiAnkenBetsuJuchuOsatsuList.Click += new System.EventHandler(this.btn_SampleKojiAnkenBetsuJuchuOsatsuList_Click);
			// 
			// btn_SampleKigyoBetsuJuchuBukkenDetailList
			// 
			this.btn_SampleKigyoBetsuJuchuBukkenDetailList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_SampleKigyoBetsuJuchuBukkenDetailList.BackColor = System.Drawing.Color.LightGreen;
			this.btn_SampleKigyoBetsuJuchuBukkenDetailList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_SampleKigyoBetsuJuchuBukkenDetailList.Image = global::入札探偵.Properties.Resources.sample;
			this.btn_SampleKigyoBetsuJuchuBukkenDetailList.Location = new System.Drawing.Point(223, 258);
			this.btn_SampleKigyoBetsuJuchuBukkenDetailList.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.btn_SampleKigyoBetsuJuchuBukkenDetailList.Name = "btn_SampleKigyoBetsuJuchuBukkenDetailList";
			this.btn_SampleKigyoBetsuJuchuBukkenDetailList.Size = new System.Drawing.Size(72, 42);
			this.btn_SampleKigyoBetsuJuchuBukkenDetailList.TabIndex = 12;
			this.btn_SampleKigyoBetsuJuchuBukkenDetailList.TabStop = false;
			this.btn_SampleKigyoBetsuJuchuBukkenDetailList.UseVisualStyleBackColor = false;
			this.btn_SampleKigyoBetsuJuchuBukkenDetailList.Click += new System.EventHandler(this.btn_SampleKigyoBetsuJuchuBukkenDetailList_Click);
			// 
			// btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe
			// 
			this.btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.BackColor = System.Drawing.Color.LightGreen;
			this.btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.Image = global::入札探偵.Properties.Resources.sample;
			this.btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.Location = new System.Drawing.Point(223, 210);
			this.btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.Name = "btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe";
			this.btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.Size = new System.Drawing.Size(72, 42);
			this.btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.TabIndex = 10;
			this.btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.TabStop = false;
			this.btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.UseVisualStyleBackColor = false;
			this.btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.Click += new System.EventHandler(this.btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe_Click);
			// 
			// btn_SampleHachushaGroupBetsuShukeiHyo
			// 
			this.btn_SampleHachushaGroupBetsuShukeiHyo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_SampleHachushaGroupBetsuShukeiHyo.BackColor = System.Drawing.Color.LightGreen;
			this.btn_SampleHachushaGroupBetsuShukeiHyo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_SampleHachushaGroupBetsuShukeiHyo.Image = global::入札探偵.Properties.Resources.sample;
			this.btn_SampleHachushaGroupBetsuShukeiHyo.Location = new System.Drawing.Point(223, 162);
			this.btn_SampleHachushaGroupBetsuShukeiHyo.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.btn_SampleHachushaGroupBetsuShukeiHyo.Name = "btn_SampleHachushaGroupBetsuShukeiHyo";
			this.btn_SampleHachushaGroupBetsuShukeiHyo.Size = new System.Drawing.Size(72, 42);
			this.btn_SampleHachushaGroupBetsuShukeiHyo.TabIndex = 8;
			this.btn_SampleHachushaGroupBetsuShukeiHyo.TabStop = false;
			this.btn_SampleHachushaGroupBetsuShukeiHyo.UseVisualStyleBackColor = false;
			this.btn_SampleHachushaGroupBetsuShukeiHyo.Click += new System.EventHandler(this.btn_SampleHachushaGroupBetsuShukeiHyo_Click);
			// 
			// btn_SampleCreateIchiranHyo
			// 
			this.btn_SampleCreateIchiranHyo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_SampleCreateIchiranHyo.BackColor = System.Drawing.Color.LightCyan;
			this.btn_SampleCreateIchiranHyo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_SampleCreateIchiranHyo.Image = global::入札探偵.Properties.Resources.sample;
			this.btn_SampleCreateIchiranHyo.Location = new System.Drawing.Point(223, 66);
			this.btn_SampleCreateIchiranHyo.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.btn_SampleCreateIchiranHyo.Name = "btn_SampleCreateIchiranHyo";
			this.btn_SampleCreateIchiranHyo.Size = new System.Drawing.Size(72, 42);
			this.btn_SampleCreateIchiranHyo.TabIndex = 4;
			this.btn_SampleCreateIchiranHyo.TabStop = false;
			this.btn_SampleCreateIchiranHyo.UseVisualStyleBackColor = false;
			this.btn_SampleCreateIchiranHyo.Click += new System.EventHandler(this.btn_SampleCreateIchiranHyo_Click);
			// 
			// btn_SampleHachushaBetsuShukeiHyo
			// 
			this.btn_SampleHachushaBetsuShukeiHyo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_SampleHachushaBetsuShukeiHyo.BackColor = System.Drawing.Color.LightGreen;
			this.btn_SampleHachushaBetsuShukeiHyo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_SampleHachushaBetsuShukeiHyo.Image = global::入札探偵.Properties.Resources.sample;
			this.btn_SampleHachushaBetsuShukeiHyo.Location = new System.Drawing.Point(223, 114);
			this.btn_SampleHachushaBetsuShukeiHyo.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.btn_SampleHachushaBetsuShukeiHyo.Name = "btn_SampleHachushaBetsuShukeiHyo";
			this.btn_SampleHachushaBetsuShukeiHyo.Size = new System.Drawing.Size(72, 42);
			this.btn_SampleHachushaBetsuShukeiHyo.TabIndex = 6;
			this.btn_SampleHachushaBetsuShukeiHyo.TabStop = false;
			this.btn_SampleHachushaBetsuShukeiHyo.UseVisualStyleBackColor = false;
			this.btn_SampleHachushaBetsuShukeiHyo.Click += new System.EventHandler(this.btn_SampleHachushaBetsuShukeiHyo_Click);
			// 
			// lbl_Logo
			// 
			this.lbl_Logo.Image = global::入札探偵.Properties.Resources.logo_neta;
			this.lbl_Logo.Location = new System.Drawing.Point(12, 9);
			this.lbl_Logo.Name = "lbl_Logo";
			this.lbl_Logo.Size = new System.Drawing.Size(77, 31);
			this.lbl_Logo.TabIndex = 1;
			// 
			// Information
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btn_Close;
			this.ClientSize = new System.Drawing.Size(634, 453);
			this.Controls.Add(this.btn_IchiranHyo);
			this.Controls.Add(this.btn_KojiAnkenBetsuJuchuOsatsuList);
			this.Controls.Add(this.btn_KigyoBetsuJuchuBukkenDetailList);
			this.Controls.Add(this.btn_NenkanTsukibetsuJuchuOsatsuShirabe);
			this.Controls.Add(this.btn_HachushaGroupBetsuShukeiHyo);
			this.Controls.Add(this.btn_HachushaBetsuShukeiHyo);
			this.Controls.Add(this.btn_SampleKojiAnkenBetsuJuchuOsatsuList);
			this.Controls.Add(this.btn_SampleKigyoBetsuJuchuBukkenDetailList);
			this.Controls.Add(this.btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe);
			this.Controls.Add(this.btn_SampleHachushaGroupBetsuShukeiHyo);
			this.Controls.Add(this.btn_SampleCreateIchiranHyo);
			this.Controls.Add(this.btn_SampleHachushaBetsuShukeiHyo);
			this.Controls.Add(lbl_LastUpdateDate);
			this.Controls.Add(this.txt_Information);
			this.Controls.Add(this.lbl_CompanyTel);
			this.Controls.Add(this.lbl_CompanyName);
			this.Controls.Add(this.lbl_CompanyTtile);
			this.Controls.Add(this.lbl_Logo);
			this.Controls.Add(this.btn_Close);
			this.Font = new System.Drawing.Font("MS UI Gothic", 12F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Information";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "入札探偵";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private System.Windows.Forms.Button btn_Close;
		private System.Windows.Forms.LinkLabel lbl_Logo;
		private System.Windows.Forms.Label lbl_CompanyTtile;
		private System.Windows.Forms.Label lbl_CompanyName;
		private System.Windows.Forms.Label lbl_CompanyTel;
		private System.Windows.Forms.TextBox txt_Information;
		private System.Windows.Forms.Button btn_KojiAnkenBetsuJuchuOsatsuList;
		private System.Windows.Forms.Button btn_KigyoBetsuJuchuBukkenDetailList;
		private System.Windows.Forms.Button btn_NenkanTsukibetsuJuchuOsatsuShirabe;
		private System.Windows.Forms.Button btn_HachushaGroupBetsuShukeiHyo;
		private System.Windows.Forms.Button btn_HachushaBetsuShukeiHyo;
		private System.Windows.Forms.Button btn_SampleKojiAnkenBetsuJuchuOsatsuList;
		private System.Windows.Forms.Button btn_SampleKigyoBetsuJuchuBukkenDetailList;
		private System.Windows.Forms.Button btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe;
		private System.Windows.Forms.Button btn_SampleHachushaGroupBetsuShukeiHyo;
		private System.Windows.Forms.Button btn_SampleHachushaBetsuShukeiHyo;
		private System.Windows.Forms.Button btn_IchiranHyo;
		private System.Windows.Forms.Button btn_SampleCreateIchiranHyo;
	}
}
