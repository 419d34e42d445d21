/*
 * Main window of the program. It loads a bidding CSV through the CsvProcess singleton, which can
 * come from a dialog, a drag-and-drop or a constructor argument, and shows the file's row count
 * and bidding date range. After a load it enables two tabs. The first builds an ichiran report
 * from a column template, a paper size and a sort order. The second builds five group-based
 * reports and only accepts Kekka files. Templates live in ListGroups.Instance and groups in
 * Groups.Instance; the two list boxes mirror them, and every delete, reorder or import writes back
 * through Write. A ProgramRunning flag, paired ProgramRunningStart/ProgramRunningEnd calls and a
 * ProgramDispose flag set on closing keep long operations from overlapping and from touching
 * controls after the window closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace 入札探偵
{
	/// <summary>
	/// NewMenu_Load registers each instance as CsvProcess.MainForm, and the report creators receive
	/// it as a parameter. That is how they reach the public progress, status and list-update
	/// methods below.
	/// </summary>
	public class NewMenu : Form
	{
		/// <summary>
		/// Owns the two context menus and the tooltip, which are created with it in
		/// InitializeComponent; Dispose releases them.
		/// </summary>
		private IContainer components;

		private StatusStrip staInformation;

		private ToolStripProgressBar toolStripProgressBar;

		private ToolStripStatusLabel toolStripStatusInformation;

		private Panel pnl_Base;

		private GroupBox grp_FileSelect;

		private Label lbl_InputDate2;

		private Label lbl_DateCountAfter;

		private Label lbl_DataCount;

		private Label lbl_InputDate;

		private Button btn_FileOpen;

		private TextBox txt_DataCount;

		private TextBox txt_InputDateTo;

		private TextBox txt_InputDateFrom;

		private TextBox txt_FileName;

		/// <summary>
		/// Owner-drawn and disabled at start; OutputTabSetting enables it only while a file is
		/// loaded.
		/// </summary>
		private TabControl tab_Output;

		private TabPage tabPage_IchiranHyo;

		private Button btn_OutputColumnSettingListEdit;

		private Button btn_OutputColumnSettingListDelete;

		private Button btn_OutputColumnSettingListAdd;

		private Label lbl_OutputColumnSettingList;

		private GroupBox grp_SortOrder;

		private RadioButton rdo_SortOrderRakusatsuRitsu;

		private RadioButton rdo_SortOrderRakusatsuSha;

		private RadioButton rdo_SortOrderNyusatsuDate;

		private RadioButton rdo_SortOrderHappyoDate;

		private RadioButton rdo_SortOrderHachuSha;

		private GroupBox grp_SelectPaperSize;

		private RadioButton rdo_SelectPaperSizeA3;

		private RadioButton rdo_SelectPaperSizeB4;

		private RadioButton rdo_SelectPaperSizeA4;

		private Button btn_CreateIchiranHyo;

		private ListBox lst_OutputColumnSettingList;

		private TabPage tabPage_ShukeiHyo;

		private Button btn_KojiAnkenBetsuJuchuOsatsuList;

		private Button btn_KigyoBetsuJuchuBukkenDetailList;

		private Button btn_NenkanTsukibetsuJuchuOsatsuShirabe;

		private Button btn_HachushaGroupBetsuShukeiHyo;

		private Button btn_HachushaBetsuShukeiHyo;

		private Button btn_OutputKigyoGroupEdit;

		private Button btn_OutputKigyoGroupDelete;

		private Button btn_SampleKojiAnkenBetsuJuchuOsatsuList;

		private Button btn_SampleKigyoBetsuJuchuBukkenDetailList;

		private Button btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe;

		private Button btn_SampleHachushaGroupBetsuShukeiHyo;

		private Button btn_SampleHachushaBetsuShukeiHyo;

		private Button btn_OutputKigyoGroupAdd;

		private Label lbl_OutputKigyoGroup;

		private ListBox lst_OutputKigyoGroup;

		private PictureBox pic_ProgramInformation;

		private ToolTip ttp_Information;

		/// <summary>
		/// Hidden until LoadCsvFile recognises the file's bidding type and writes 結果, 公告 or 指名 into
		/// it.
		/// </summary>
		private Label lbl_FileType;

		private Button btn_OutputColumnSettingListDown;

		private Button btn_OutputColumnSettingListUp;

		private ContextMenuStrip menu_OutputColumnSettingList;

		private ToolStripMenuItem mni_OutputColumnSettingListAdd;

		private ToolStripMenuItem mni_OutputColumnSettingListEdit;

		private ToolStripMenuItem mni_OutputColumnSettingListDelete;

		private ToolStripSeparator mni_OutputColumnSettingListSeparator;

		private ToolStripMenuItem mni_OutputColumnSettingListImport;

		private ToolStripMenuItem mni_OutputColumnSettingListExport;

		private Button btn_OutputKigyoGroupDown;

		private Button btn_OutputKigyoGroupUp;

		private ContextMenuStrip menu_OutputKigyoGroup;

		private ToolStripMenuItem mni_OutputKigyoGroupAdd;

		private ToolStripMenuItem mni_OutputKigyoGroupEdit;

		private ToolStripMenuItem mni_OutputKigyoGroupDelete;

		private ToolStripSeparator mni_OutputKigyoGroupSeparator;

		private ToolStripMenuItem mni_OutputKigyoGroupImport;

		private ToolStripMenuItem mni_OutputKigyoGroupExport;

		/// <summary>
		/// Red warning in the status strip, outside pnl_Base; CheckListItemsWarning shows or hides
		/// it from the template's column count and the paper size.
		/// </summary>
		private ToolStripStatusLabel toolStripStatusAlert;

		/// <summary>
		/// True only after LoadCsvFile has loaded a file. It decides whether the replace-file
		/// prompt appears, whether the text boxes are cleared and whether the tabs are enabled.
		/// </summary>
		private bool _readFile;

		/// <summary>
		/// True when the loaded file's bidding type is Kekka; the tab drawing code and the
		/// Selecting handler both read it to gray out and block the ShukeiHyo tab.
		/// </summary>
		private bool _kekkaFile;

		/// <summary>
		/// Set once closing has been accepted. After that, ProgramRunningEnd and the progress and
		/// status methods leave the controls alone while a running operation unwinds.
		/// </summary>
		private bool _programDispose;

		/// <summary>
		/// Guard that allows one long operation at a time. It is needed because
		/// Application.DoEvents in the progress methods keeps the window responsive during work.
		/// </summary>
		private bool _programRunning;

		/// <summary>
		/// Stays null unless the one-argument constructor was used; NewMenu_Load loads it.
		/// </summary>
		private string _commandLineFilename;

		public bool ReadFile
		{
			get
			{
				return _readFile;
			}
			set
			{
				_readFile = value;
			}
		}

		public bool KekkaFile
		{
			get
			{
				return _kekkaFile;
			}
			set
			{
				_kekkaFile = value;
			}
		}

		public bool ProgramDispose
		{
			get
			{
				return _programDispose;
			}
			set
			{
				_programDispose = value;
			}
		}

		public bool ProgramRunning
		{
			get
			{
				return _programRunning;
			}
			set
			{
				_programRunning = value;
			}
		}

		/// <summary>
		/// Standard designer disposal; the components container releases the menus and tooltip
		/// before the base form disposes its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds every control and wires every handler. tab_Output starts disabled, A4 and
		/// HachuSha start checked, the form accepts drops, each list box gets its context menu, and
		/// both list boxes display the DisplayName member of their items.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewMenu));
			staInformation = new System.Windows.Forms.StatusStrip();
			toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
			toolStripStatusInformation = new System.Windows.Forms.ToolStripStatusLabel();
			toolStripStatusAlert = new System.Windows.Forms.ToolStripStatusLabel();
			pnl_Base = new System.Windows.Forms.Panel();
			lbl_FileType = new System.Windows.Forms.Label();
			pic_ProgramInformation = new System.Windows.Forms.PictureBox();
			grp_FileSelect = new System.Windows.Forms.GroupBox();
			lbl_InputDate2 = new System.Windows.Forms.Label();
			lbl_DateCountAfter = new System.Windows.Forms.Label();
			lbl_DataCount = new System.Windows.Forms.Label();
			lbl_InputDate = new System.Windows.Forms.Label();
			btn_FileOpen = new System.Windows.Forms.Button();
			txt_DataCount = new System.Windows.Forms.TextBox();
			txt_InputDateTo = new System.Windows.Forms.TextBox();
			txt_InputDateFrom = new System.Windows.Forms.TextBox();
			txt_FileName = new System.Windows.Forms.TextBox();
			tab_Output = new System.Windows.Forms.TabControl();
			tabPage_IchiranHyo = new System.Windows.Forms.TabPage();
			btn_OutputColumnSettingListDown = new System.Windows.Forms.Button();
			btn_OutputColumnSettingListUp = new System.Windows.Forms.Button();
			btn_OutputColumnSettingListEdit = new System.Windows.Forms.Button();
			btn_OutputColumnSettingListDelete = new System.Windows.Forms.Button();
			btn_OutputColumnSettingListAdd = new System.Windows.Forms.Button();
			lbl_OutputColumnSettingList = new System.Windows.Forms.Label();
			grp_SortOrder = new System.Windows.Forms.GroupBox();
			rdo_SortOrderRakusatsuRitsu = new System.Windows.Forms.RadioButton();
			rdo_SortOrderRakusatsuSha = new System.Windows.Forms.RadioButton();
			rdo_SortOrderNyusatsuDate = new System.Windows.Forms.RadioButton();
			rdo_SortOrderHappyoDate = new System.Windows.Forms.RadioButton();
			rdo_SortOrderHachuSha = new System.Windows.Forms.RadioButton();
			grp_SelectPaperSize = new System.Windows.Forms.GroupBox();
			rdo_SelectPaperSizeA3 = new System.Windows.Forms.RadioButton();
			rdo_SelectPaperSizeB4 = new System.Windows.Forms.RadioButton();
			rdo_SelectPaperSizeA4 = new System.Windows.Forms.RadioButton();
			btn_CreateIchiranHyo = new System.Windows.Forms.Button();
			lst_OutputColumnSettingList = new System.Windows.Forms.ListBox();
			menu_OutputColumnSettingList = new System.Windows.Forms.ContextMenuStrip(components);
			mni_OutputColumnSettingListAdd = new System.Windows.Forms.ToolStripMenuItem();
			mni_OutputColumnSettingListEdit = new System.Windows.Forms.ToolStripMenuItem();
			mni_OutputColumnSettingListDelete = new System.Windows.Forms.ToolStripMenuItem();
			mni_OutputColumnSettingListSeparator = new System.Windows.Forms.ToolStripSeparator();
			mni_OutputColumnSettingListImport = new System.Windows.Forms.ToolStripMenuItem();
			mni_OutputColumnSettingListExport = new System.Windows.Forms.ToolStripMenuItem();
			tabPage_ShukeiHyo = new System.Windows.Forms.TabPage();
			btn_OutputKigyoGroupDown = new System.Windows.Forms.Button();
			btn_OutputKigyoGroupUp = new System.Windows.Forms.Button();
			btn_KojiAnkenBetsuJuchuOsatsuList = new System.Windows.Forms.Button();
			btn_KigyoBetsuJuchuBukkenDetailList = new System.Windows.Forms.Button();
			btn_NenkanTsukibetsuJuchuOsatsuShirabe = new System.Windows.Forms.Button();
			btn_HachushaGroupBetsuShukeiHyo = new System.Windows.Forms.Button();
			btn_HachushaBetsuShukeiHyo = new System.Windows.Forms.Button();
			btn_OutputKigyoGroupEdit = new System.Windows.Forms.Button();
			btn_OutputKigyoGroupDelete = new System.Windows.Forms.Button();
			btn_SampleKojiAnkenBetsuJuchuOsatsuList = new System.Windows.Forms.Button();
			btn_SampleKigyoBetsuJuchuBukkenDetailList = new System.Windows.Forms.Button();
			btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe = new System.Windows.Forms.Button();
			btn_SampleHachushaGroupBetsuShukeiHyo = new System.Windows.Forms.Button();
			btn_SampleHachushaBetsuShukeiHyo = new System.Windows.Forms.Button();
			btn_OutputKigyoGroupAdd = new System.Windows.Forms.Button();
			lbl_OutputKigyoGroup = new System.Windows.Forms.Label();
			lst_OutputKigyoGroup = new System.Windows.Forms.ListBox();
			menu_OutputKigyoGroup = new System.Windows.Forms.ContextMenuStrip(components);
			mni_OutputKigyoGroupAdd = new System.Windows.Forms.ToolStripMenuItem();
			mni_OutputKigyoGroupEdit = new System.Windows.Forms.ToolStripMenuItem();
			mni_OutputKigyoGroupDelete = new System.Windows.Forms.ToolStripMenuItem();
			mni_OutputKigyoGroupSeparator = new System.Windows.Forms.ToolStripSeparator();
			mni_OutputKigyoGroupImport = new System.Windows.Forms.ToolStripMenuItem();
			mni_OutputKigyoGroupExport = new System.Windows.Forms.ToolStripMenuItem();
			ttp_Information = new System.Windows.Forms.ToolTip(components);
			staInformation.SuspendLayout();
			pnl_Base.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)pic_ProgramInformation).BeginInit();
			grp_FileSelect.SuspendLayout();
			tab_Output.SuspendLayout();
			tabPage_IchiranHyo.SuspendLayout();
			grp_SortOrder.SuspendLayout();
			grp_SelectPaperSize.SuspendLayout();
			menu_OutputColumnSettingList.SuspendLayout();
			tabPage_ShukeiHyo.SuspendLayout();
			menu_OutputKigyoGroup.SuspendLayout();
			SuspendLayout();
			staInformation.Items.AddRange(new System.Windows.Forms.ToolStripItem[3] { toolStripProgressBar, toolStripStatusInformation, toolStripStatusAlert });
			staInformation.Location = new System.Drawing.Point(0, 419);
			staInformation.Name = "staInformation";
			staInformation.Padding = new System.Windows.Forms.Padding(2, 0, 21, 0);
			staInformation.Size = new System.Drawing.Size(624, 23);
			staInformation.SizingGrip = false;
			staInformation.TabIndex = 1;
			toolStripProgressBar.Name = "toolStripProgressBar";
			toolStripProgressBar.Size = new System.Drawing.Size(100, 17);
			toolStripStatusInformation.Font = new System.Drawing.Font("メイリオ", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
			toolStripStatusInformation.Name = "toolStripStatusInformation";
			toolStripStatusInformation.Size = new System.Drawing.Size(0, 18);
			toolStripStatusInformation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			toolStripStatusAlert.Font = new System.Drawing.Font("メイリオ", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
			toolStripStatusAlert.ForeColor = System.Drawing.Color.Red;
			toolStripStatusAlert.Name = "toolStripStatusAlert";
			toolStripStatusAlert.Size = new System.Drawing.Size(334, 18);
			toolStripStatusAlert.Text = "※指定された項目数が多く1ページに収まらない可能性があります";
			toolStripStatusAlert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			toolStripStatusAlert.Visible = false;
			pnl_Base.Controls.Add(lbl_FileType);
			pnl_Base.Controls.Add(pic_ProgramInformation);
			pnl_Base.Controls.Add(grp_FileSelect);
			pnl_Base.Controls.Add(tab_Output);
			pnl_Base.Dock = System.Windows.Forms.DockStyle.Fill;
			pnl_Base.Location = new System.Drawing.Point(0, 0);
			pnl_Base.Name = "pnl_Base";
			pnl_Base.Size = new System.Drawing.Size(624, 442);
			pnl_Base.TabIndex = 0;
			lbl_FileType.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
			lbl_FileType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			lbl_FileType.Location = new System.Drawing.Point(551, 102);
			lbl_FileType.Name = "lbl_FileType";
			lbl_FileType.Size = new System.Drawing.Size(60, 24);
			lbl_FileType.TabIndex = 6;
			lbl_FileType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			lbl_FileType.Visible = false;
			pic_ProgramInformation.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			pic_ProgramInformation.Image = global::入札探偵.Properties.Resources.help;
			pic_ProgramInformation.Location = new System.Drawing.Point(564, 35);
			pic_ProgramInformation.Name = "pic_ProgramInformation";
			pic_ProgramInformation.Size = new System.Drawing.Size(48, 48);
			pic_ProgramInformation.TabIndex = 5;
			pic_ProgramInformation.TabStop = false;
			ttp_Information.SetToolTip(pic_ProgramInformation, "お問い合わせ先の確認をされる場合はこちらをクリックしてください");
			pic_ProgramInformation.Click += new System.EventHandler(pic_ProgramInformation_Click);
			grp_FileSelect.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			grp_FileSelect.Controls.Add(lbl_InputDate2);
			grp_FileSelect.Controls.Add(lbl_DateCountAfter);
			grp_FileSelect.Controls.Add(lbl_DataCount);
			grp_FileSelect.Controls.Add(lbl_InputDate);
			grp_FileSelect.Controls.Add(btn_FileOpen);
			grp_FileSelect.Controls.Add(txt_DataCount);
			grp_FileSelect.Controls.Add(txt_InputDateTo);
			grp_FileSelect.Controls.Add(txt_InputDateFrom);
			grp_FileSelect.Controls.Add(txt_FileName);
			grp_FileSelect.Location = new System.Drawing.Point(12, 12);
			grp_FileSelect.Name = "grp_FileSelect";
			grp_FileSelect.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
			grp_FileSelect.Size = new System.Drawing.Size(546, 82);
			grp_FileSelect.TabIndex = 0;
			grp_FileSelect.TabStop = false;
			grp_FileSelect.Text = "入札ファイル(CSV)";
			lbl_InputDate2.AutoSize = true;
			lbl_InputDate2.Location = new System.Drawing.Point(173, 56);
			lbl_InputDate2.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			lbl_InputDate2.Name = "lbl_InputDate2";
			lbl_InputDate2.Size = new System.Drawing.Size(24, 16);
			lbl_InputDate2.TabIndex = 4;
			lbl_InputDate2.Text = "～";
			lbl_InputDate2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			lbl_DateCountAfter.AutoSize = true;
			lbl_DateCountAfter.Location = new System.Drawing.Point(494, 56);
			lbl_DateCountAfter.Name = "lbl_DateCountAfter";
			lbl_DateCountAfter.Size = new System.Drawing.Size(24, 16);
			lbl_DateCountAfter.TabIndex = 8;
			lbl_DateCountAfter.Text = "件";
			lbl_DateCountAfter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			lbl_DataCount.AutoSize = true;
			lbl_DataCount.Location = new System.Drawing.Point(325, 56);
			lbl_DataCount.Name = "lbl_DataCount";
			lbl_DataCount.Size = new System.Drawing.Size(77, 16);
			lbl_DataCount.TabIndex = 6;
			lbl_DataCount.Text = "データ件数";
			lbl_DataCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lbl_InputDate.AutoSize = true;
			lbl_InputDate.Location = new System.Drawing.Point(13, 56);
			lbl_InputDate.Name = "lbl_InputDate";
			lbl_InputDate.Size = new System.Drawing.Size(56, 16);
			lbl_InputDate.TabIndex = 2;
			lbl_InputDate.Text = "入札日";
			lbl_InputDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			btn_FileOpen.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			btn_FileOpen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btn_FileOpen.Image = resources.GetObject("btn_FileOpen.Image") as System.Drawing.Image;
			btn_FileOpen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			btn_FileOpen.Location = new System.Drawing.Point(497, 24);
			btn_FileOpen.Name = "btn_FileOpen";
			btn_FileOpen.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			btn_FileOpen.Size = new System.Drawing.Size(36, 23);
			btn_FileOpen.TabIndex = 1;
			btn_FileOpen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			ttp_Information.SetToolTip(btn_FileOpen, "入札情報を含んだのCSVファイルを開きます\r\n\r\nファイルを入札探偵へDrag&Dropで\r\nドロップしていただく事でCSVファイルを開くこともできます");
			btn_FileOpen.UseVisualStyleBackColor = true;
			btn_FileOpen.Click += new System.EventHandler(btn_FileOpen_Click);
			txt_DataCount.BackColor = System.Drawing.SystemColors.Window;
			txt_DataCount.Location = new System.Drawing.Point(408, 53);
			txt_DataCount.Name = "txt_DataCount";
			txt_DataCount.ReadOnly = true;
			txt_DataCount.Size = new System.Drawing.Size(80, 23);
			txt_DataCount.TabIndex = 7;
			txt_DataCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			txt_InputDateTo.BackColor = System.Drawing.SystemColors.Window;
			txt_InputDateTo.Location = new System.Drawing.Point(200, 53);
			txt_InputDateTo.Name = "txt_InputDateTo";
			txt_InputDateTo.ReadOnly = true;
			txt_InputDateTo.Size = new System.Drawing.Size(92, 23);
			txt_InputDateTo.TabIndex = 5;
			txt_InputDateFrom.BackColor = System.Drawing.SystemColors.Window;
			txt_InputDateFrom.Location = new System.Drawing.Point(75, 53);
			txt_InputDateFrom.Name = "txt_InputDateFrom";
			txt_InputDateFrom.ReadOnly = true;
			txt_InputDateFrom.Size = new System.Drawing.Size(92, 23);
			txt_InputDateFrom.TabIndex = 3;
			txt_InputDateFrom.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			txt_FileName.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			txt_FileName.BackColor = System.Drawing.SystemColors.Window;
			txt_FileName.Location = new System.Drawing.Point(13, 24);
			txt_FileName.Name = "txt_FileName";
			txt_FileName.ReadOnly = true;
			txt_FileName.Size = new System.Drawing.Size(478, 23);
			txt_FileName.TabIndex = 0;
			tab_Output.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			tab_Output.Controls.Add(tabPage_IchiranHyo);
			tab_Output.Controls.Add(tabPage_ShukeiHyo);
			tab_Output.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			tab_Output.Enabled = false;
			tab_Output.ItemSize = new System.Drawing.Size(125, 28);
			tab_Output.Location = new System.Drawing.Point(13, 101);
			tab_Output.Margin = new System.Windows.Forms.Padding(4);
			tab_Output.Multiline = true;
			tab_Output.Name = "tab_Output";
			tab_Output.SelectedIndex = 0;
			tab_Output.Size = new System.Drawing.Size(599, 314);
			tab_Output.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			tab_Output.TabIndex = 1;
			tab_Output.DrawItem += new System.Windows.Forms.DrawItemEventHandler(tab_Output_DrawItem);
			tab_Output.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(tab_Output_Selecting);
			tabPage_IchiranHyo.Controls.Add(btn_OutputColumnSettingListDown);
			tabPage_IchiranHyo.Controls.Add(btn_OutputColumnSettingListUp);
			tabPage_IchiranHyo.Controls.Add(btn_OutputColumnSettingListEdit);
			tabPage_IchiranHyo.Controls.Add(btn_OutputColumnSettingListDelete);
			tabPage_IchiranHyo.Controls.Add(btn_OutputColumnSettingListAdd);
			tabPage_IchiranHyo.Controls.Add(lbl_OutputColumnSettingList);
			tabPage_IchiranHyo.Controls.Add(grp_SortOrder);
			tabPage_IchiranHyo.Controls.Add(grp_SelectPaperSize);
			tabPage_IchiranHyo.Controls.Add(btn_CreateIchiranHyo);
			tabPage_IchiranHyo.Controls.Add(lst_OutputColumnSettingList);
			tabPage_IchiranHyo.Location = new System.Drawing.Point(4, 32);
			tabPage_IchiranHyo.Margin = new System.Windows.Forms.Padding(4);
			tabPage_IchiranHyo.Name = "tabPage_IchiranHyo";
			tabPage_IchiranHyo.Padding = new System.Windows.Forms.Padding(4);
			tabPage_IchiranHyo.Size = new System.Drawing.Size(591, 278);
			tabPage_IchiranHyo.TabIndex = 0;
			tabPage_IchiranHyo.Text = "一覧表の作成";
			btn_OutputColumnSettingListDown.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			btn_OutputColumnSettingListDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btn_OutputColumnSettingListDown.Image = global::入札探偵.Properties.Resources._1385654015_arrow_down__;
			btn_OutputColumnSettingListDown.Location = new System.Drawing.Point(247, 159);
			btn_OutputColumnSettingListDown.Name = "btn_OutputColumnSettingListDown";
			btn_OutputColumnSettingListDown.Size = new System.Drawing.Size(32, 32);
			btn_OutputColumnSettingListDown.TabIndex = 9;
			ttp_Information.SetToolTip(btn_OutputColumnSettingListDown, "選択されている出力一覧項目の順番を下に移動します");
			btn_OutputColumnSettingListDown.UseVisualStyleBackColor = true;
			btn_OutputColumnSettingListDown.Click += new System.EventHandler(btn_OutputColumnSettingListDown_Click);
			btn_OutputColumnSettingListUp.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			btn_OutputColumnSettingListUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btn_OutputColumnSettingListUp.Image = global::入札探偵.Properties.Resources._1385654041_arrow_up__;
			btn_OutputColumnSettingListUp.Location = new System.Drawing.Point(247, 121);
			btn_OutputColumnSettingListUp.Name = "btn_OutputColumnSettingListUp";
			btn_OutputColumnSettingListUp.Size = new System.Drawing.Size(32, 32);
			btn_OutputColumnSettingListUp.TabIndex = 8;
			ttp_Information.SetToolTip(btn_OutputColumnSettingListUp, "選択されている出力一覧項目の順番を上に移動します");
			btn_OutputColumnSettingListUp.UseVisualStyleBackColor = true;
			btn_OutputColumnSettingListUp.Click += new System.EventHandler(btn_OutputColumnSettingListUp_Click);
			btn_OutputColumnSettingListEdit.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			btn_OutputColumnSettingListEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btn_OutputColumnSettingListEdit.Image = global::入札探偵.Properties.Resources._1385655821_settings;
			btn_OutputColumnSettingListEdit.Location = new System.Drawing.Point(247, 71);
			btn_OutputColumnSettingListEdit.Name = "btn_OutputColumnSettingListEdit";
			btn_OutputColumnSettingListEdit.Size = new System.Drawing.Size(32, 32);
			btn_OutputColumnSettingListEdit.TabIndex = 3;
			ttp_Information.SetToolTip(btn_OutputColumnSettingListEdit, "出力一覧項目の編集を行います");
			btn_OutputColumnSettingListEdit.UseVisualStyleBackColor = true;
			btn_OutputColumnSettingListEdit.Click += new System.EventHandler(btn_OutputColumnSettingListEdit_Click);
			btn_OutputColumnSettingListDelete.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			btn_OutputColumnSettingListDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btn_OutputColumnSettingListDelete.Image = global::入札探偵.Properties.Resources._1385654076_file_delete__1;
			btn_OutputColumnSettingListDelete.Location = new System.Drawing.Point(247, 229);
			btn_OutputColumnSettingListDelete.Name = "btn_OutputColumnSettingListDelete";
			btn_OutputColumnSettingListDelete.Size = new System.Drawing.Size(32, 32);
			btn_OutputColumnSettingListDelete.TabIndex = 4;
			ttp_Information.SetToolTip(btn_OutputColumnSettingListDelete, "出力一覧項目の削除を行います");
			btn_OutputColumnSettingListDelete.UseVisualStyleBackColor = true;
			btn_OutputColumnSettingListDelete.Click += new System.EventHandler(btn_OutputColumnSettingListDelete_Click);
			btn_OutputColumnSettingListAdd.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			btn_OutputColumnSettingListAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btn_OutputColumnSettingListAdd.Image = global::入札探偵.Properties.Resources._1385653965_file_addー青追加;
			btn_OutputColumnSettingListAdd.Location = new System.Drawing.Point(247, 33);
			btn_OutputColumnSettingListAdd.Name = "btn_OutputColumnSettingListAdd";
			btn_OutputColumnSettingListAdd.Size = new System.Drawing.Size(32, 32);
			btn_OutputColumnSettingListAdd.TabIndex = 2;
			ttp_Information.SetToolTip(btn_OutputColumnSettingListAdd, "出力一覧項目の追加を行います");
			btn_OutputColumnSettingListAdd.UseVisualStyleBackColor = true;
			btn_OutputColumnSettingListAdd.Click += new System.EventHandler(btn_OutputColumnSettingListAdd_Click);
			lbl_OutputColumnSettingList.AutoSize = true;
			lbl_OutputColumnSettingList.Location = new System.Drawing.Point(14, 14);
			lbl_OutputColumnSettingList.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
			lbl_OutputColumnSettingList.Name = "lbl_OutputColumnSettingList";
			lbl_OutputColumnSettingList.Size = new System.Drawing.Size(192, 16);
			lbl_OutputColumnSettingList.TabIndex = 0;
			lbl_OutputColumnSettingList.Text = "一覧表出力項目テンプレート";
			grp_SortOrder.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			grp_SortOrder.Controls.Add(rdo_SortOrderRakusatsuRitsu);
			grp_SortOrder.Controls.Add(rdo_SortOrderRakusatsuSha);
			grp_SortOrder.Controls.Add(rdo_SortOrderNyusatsuDate);
			grp_SortOrder.Controls.Add(rdo_SortOrderHappyoDate);
			grp_SortOrder.Controls.Add(rdo_SortOrderHachuSha);
			grp_SortOrder.Location = new System.Drawing.Point(398, 14);
			grp_SortOrder.Name = "grp_SortOrder";
			grp_SortOrder.Size = new System.Drawing.Size(184, 110);
			grp_SortOrder.TabIndex = 6;
			grp_SortOrder.TabStop = false;
			grp_SortOrder.Text = "並び順";
			rdo_SortOrderRakusatsuRitsu.AutoSize = true;
			rdo_SortOrderRakusatsuRitsu.Location = new System.Drawing.Point(100, 48);
			rdo_SortOrderRakusatsuRitsu.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
			rdo_SortOrderRakusatsuRitsu.Name = "rdo_SortOrderRakusatsuRitsu";
			rdo_SortOrderRakusatsuRitsu.Size = new System.Drawing.Size(74, 20);
			rdo_SortOrderRakusatsuRitsu.TabIndex = 4;
			rdo_SortOrderRakusatsuRitsu.TabStop = true;
			rdo_SortOrderRakusatsuRitsu.Text = "落札率";
			rdo_SortOrderRakusatsuRitsu.UseVisualStyleBackColor = true;
			rdo_SortOrderRakusatsuSha.AutoSize = true;
			rdo_SortOrderRakusatsuSha.Location = new System.Drawing.Point(100, 22);
			rdo_SortOrderRakusatsuSha.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
			rdo_SortOrderRakusatsuSha.Name = "rdo_SortOrderRakusatsuSha";
			rdo_SortOrderRakusatsuSha.Size = new System.Drawing.Size(74, 20);
			rdo_SortOrderRakusatsuSha.TabIndex = 3;
			rdo_SortOrderRakusatsuSha.TabStop = true;
			rdo_SortOrderRakusatsuSha.Text = "落札者";
			rdo_SortOrderRakusatsuSha.UseVisualStyleBackColor = true;
			rdo_SortOrderNyusatsuDate.AutoSize = true;
			rdo_SortOrderNyusatsuDate.Location = new System.Drawing.Point(13, 76);
			rdo_SortOrderNyusatsuDate.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
			rdo_SortOrderNyusatsuDate.Name = "rdo_SortOrderNyusatsuDate";
			rdo_SortOrderNyusatsuDate.Size = new System.Drawing.Size(74, 20);
			rdo_SortOrderNyusatsuDate.TabIndex = 2;
			rdo_SortOrderNyusatsuDate.TabStop = true;
			rdo_SortOrderNyusatsuDate.Text = "入札日";
			rdo_SortOrderNyusatsuDate.UseVisualStyleBackColor = true;
			rdo_SortOrderHappyoDate.AutoSize = true;
			rdo_SortOrderHappyoDate.Location = new System.Drawing.Point(13, 48);
			rdo_SortOrderHappyoDate.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
			rdo_SortOrderHappyoDate.Name = "rdo_SortOrderHappyoDate";
			rdo_SortOrderHappyoDate.Size = new System.Drawing.Size(74, 20);
			rdo_SortOrderHappyoDate.TabIndex = 1;
			rdo_SortOrderHappyoDate.TabStop = true;
			rdo_SortOrderHappyoDate.Text = "発表日";
			rdo_SortOrderHappyoDate.UseVisualStyleBackColor = true;
			rdo_SortOrderHachuSha.AutoSize = true;
			rdo_SortOrderHachuSha.Checked = true;
			rdo_SortOrderHachuSha.Location = new System.Drawing.Point(13, 22);
			rdo_SortOrderHachuSha.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
			rdo_SortOrderHachuSha.Name = "rdo_SortOrderHachuSha";
			rdo_SortOrderHachuSha.Size = new System.Drawing.Size(74, 20);
			rdo_SortOrderHachuSha.TabIndex = 0;
			rdo_SortOrderHachuSha.TabStop = true;
			rdo_SortOrderHachuSha.Text = "発注者";
			rdo_SortOrderHachuSha.UseVisualStyleBackColor = true;
			grp_SelectPaperSize.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			grp_SelectPaperSize.Controls.Add(rdo_SelectPaperSizeA3);
			grp_SelectPaperSize.Controls.Add(rdo_SelectPaperSizeB4);
			grp_SelectPaperSize.Controls.Add(rdo_SelectPaperSizeA4);
			grp_SelectPaperSize.Location = new System.Drawing.Point(292, 14);
			grp_SelectPaperSize.Name = "grp_SelectPaperSize";
			grp_SelectPaperSize.Size = new System.Drawing.Size(100, 110);
			grp_SelectPaperSize.TabIndex = 5;
			grp_SelectPaperSize.TabStop = false;
			grp_SelectPaperSize.Text = "用紙サイズ";
			rdo_SelectPaperSizeA3.AutoSize = true;
			rdo_SelectPaperSizeA3.Location = new System.Drawing.Point(13, 74);
			rdo_SelectPaperSizeA3.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
			rdo_SelectPaperSizeA3.Name = "rdo_SelectPaperSizeA3";
			rdo_SelectPaperSizeA3.Size = new System.Drawing.Size(44, 20);
			rdo_SelectPaperSizeA3.TabIndex = 2;
			rdo_SelectPaperSizeA3.TabStop = true;
			rdo_SelectPaperSizeA3.Text = "A3";
			rdo_SelectPaperSizeA3.UseVisualStyleBackColor = true;
			rdo_SelectPaperSizeA3.CheckedChanged += new System.EventHandler(rdo_SelectPaperSize_CheckedChanged);
			rdo_SelectPaperSizeB4.AutoSize = true;
			rdo_SelectPaperSizeB4.Location = new System.Drawing.Point(13, 48);
			rdo_SelectPaperSizeB4.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
			rdo_SelectPaperSizeB4.Name = "rdo_SelectPaperSizeB4";
			rdo_SelectPaperSizeB4.Size = new System.Drawing.Size(44, 20);
			rdo_SelectPaperSizeB4.TabIndex = 1;
			rdo_SelectPaperSizeB4.TabStop = true;
			rdo_SelectPaperSizeB4.Text = "B4";
			rdo_SelectPaperSizeB4.UseVisualStyleBackColor = true;
			rdo_SelectPaperSizeB4.CheckedChanged += new System.EventHandler(rdo_SelectPaperSize_CheckedChanged);
			rdo_SelectPaperSizeA4.AutoSize = true;
			rdo_SelectPaperSizeA4.Checked = true;
			rdo_SelectPaperSizeA4.Location = new System.Drawing.Point(13, 22);
			rdo_SelectPaperSizeA4.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
			rdo_SelectPaperSizeA4.Name = "rdo_SelectPaperSizeA4";
			rdo_SelectPaperSizeA4.Size = new System.Drawing.Size(60, 20);
			rdo_SelectPaperSizeA4.TabIndex = 0;
			rdo_SelectPaperSizeA4.TabStop = true;
			rdo_SelectPaperSizeA4.Text = "A4横";
			rdo_SelectPaperSizeA4.UseVisualStyleBackColor = true;
			rdo_SelectPaperSizeA4.CheckedChanged += new System.EventHandler(rdo_SelectPaperSize_CheckedChanged);
			btn_CreateIchiranHyo.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			btn_CreateIchiranHyo.BackColor = System.Drawing.Color.LightCyan;
			btn_CreateIchiranHyo.Font = new System.Drawing.Font("メイリオ", 20.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			btn_CreateIchiranHyo.Image = global::入札探偵.Properties.Resources.base_floppydisk_32;
			btn_CreateIchiranHyo.Location = new System.Drawing.Point(292, 130);
			btn_CreateIchiranHyo.Name = "btn_CreateIchiranHyo";
			btn_CreateIchiranHyo.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
			btn_CreateIchiranHyo.Size = new System.Drawing.Size(290, 131);
			btn_CreateIchiranHyo.TabIndex = 7;
			btn_CreateIchiranHyo.Text = "一覧表 作成";
			btn_CreateIchiranHyo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			ttp_Information.SetToolTip(btn_CreateIchiranHyo, "一覧表の作成を開始します");
			btn_CreateIchiranHyo.UseVisualStyleBackColor = false;
			btn_CreateIchiranHyo.Click += new System.EventHandler(btn_CreateIchiranHyo_Click);
			lst_OutputColumnSettingList.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			lst_OutputColumnSettingList.ContextMenuStrip = menu_OutputColumnSettingList;
			lst_OutputColumnSettingList.DisplayMember = "DisplayName";
			lst_OutputColumnSettingList.FormattingEnabled = true;
			lst_OutputColumnSettingList.ItemHeight = 16;
			lst_OutputColumnSettingList.Location = new System.Drawing.Point(14, 33);
			lst_OutputColumnSettingList.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
			lst_OutputColumnSettingList.Name = "lst_OutputColumnSettingList";
			lst_OutputColumnSettingList.Size = new System.Drawing.Size(227, 228);
			lst_OutputColumnSettingList.TabIndex = 1;
			lst_OutputColumnSettingList.SelectedIndexChanged += new System.EventHandler(lst_OutputColumnSettingList_SelectedIndexChanged);
			menu_OutputColumnSettingList.Items.AddRange(new System.Windows.Forms.ToolStripItem[6] { mni_OutputColumnSettingListAdd, mni_OutputColumnSettingListEdit, mni_OutputColumnSettingListDelete, mni_OutputColumnSettingListSeparator, mni_OutputColumnSettingListImport, mni_OutputColumnSettingListExport });
			menu_OutputColumnSettingList.Name = "menu_OutputColumnSettingList";
			menu_OutputColumnSettingList.Size = new System.Drawing.Size(149, 120);
			menu_OutputColumnSettingList.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(menu_OutputColumnSettingList_ItemClicked);
			mni_OutputColumnSettingListAdd.Name = "mni_OutputColumnSettingListAdd";
			mni_OutputColumnSettingListAdd.Size = new System.Drawing.Size(148, 22);
			mni_OutputColumnSettingListAdd.Text = "追加";
			mni_OutputColumnSettingListAdd.ToolTipText = "出力一覧項目の追加を行います";
			mni_OutputColumnSettingListEdit.Name = "mni_OutputColumnSettingListEdit";
			mni_OutputColumnSettingListEdit.Size = new System.Drawing.Size(148, 22);
			mni_OutputColumnSettingListEdit.Text = "編集";
			mni_OutputColumnSettingListEdit.ToolTipText = "出力一覧項目の編集を行います";
			mni_OutputColumnSettingListDelete.Name = "mni_OutputColumnSettingListDelete";
			mni_OutputColumnSettingListDelete.Size = new System.Drawing.Size(148, 22);
			mni_OutputColumnSettingListDelete.Text = "削除";
			mni_OutputColumnSettingListDelete.ToolTipText = "出力一覧項目の削除を行います";
			mni_OutputColumnSettingListSeparator.Name = "mni_OutputColumnSettingListSeparator";
			mni_OutputColumnSettingListSeparator.Size = new System.Drawing.Size(145, 6);
			mni_OutputColumnSettingListImport.Name = "mni_OutputColumnSettingListImport";
			mni_OutputColumnSettingListImport.Size = new System.Drawing.Size(148, 22);
			mni_OutputColumnSettingListImport.Text = "インポート";
			mni_OutputColumnSettingListImport.ToolTipText = "出力一覧項目のインポートを行います";
			mni_OutputColumnSettingListExport.Name = "mni_OutputColumnSettingListExport";
			mni_OutputColumnSettingListExport.Size = new System.Drawing.Size(148, 22);
			mni_OutputColumnSettingListExport.Text = "エクスポート";
			mni_OutputColumnSettingListExport.ToolTipText = "出力一覧項目のエクスポートを行います";
			tabPage_ShukeiHyo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			tabPage_ShukeiHyo.Controls.Add(btn_OutputKigyoGroupDown);
			tabPage_ShukeiHyo.Controls.Add(btn_OutputKigyoGroupUp);
			tabPage_ShukeiHyo.Controls.Add(btn_KojiAnkenBetsuJuchuOsatsuList);
			tabPage_ShukeiHyo.Controls.Add(btn_KigyoBetsuJuchuBukkenDetailList);
			tabPage_ShukeiHyo.Controls.Add(btn_NenkanTsukibetsuJuchuOsatsuShirabe);
			tabPage_ShukeiHyo.Controls.Add(btn_HachushaGroupBetsuShukeiHyo);
			tabPage_ShukeiHyo.Controls.Add(btn_HachushaBetsuShukeiHyo);
			tabPage_ShukeiHyo.Controls.Add(btn_OutputKigyoGroupEdit);
			tabPage_ShukeiHyo.Controls.Add(btn_OutputKigyoGroupDelete);
			tabPage_ShukeiHyo.Controls.Add(btn_SampleKojiAnkenBetsuJuchuOsatsuList);
			tabPage_ShukeiHyo.Controls.Add(btn_SampleKigyoBetsuJuchuBukkenDetailList);
			tabPage_ShukeiHyo.Controls.Add(btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe);
			tabPage_ShukeiHyo.Controls.Add(btn_SampleHachushaGroupBetsuShukeiHyo);
			tabPage_ShukeiHyo.Controls.Add(btn_SampleHachushaBetsuShukeiHyo);
			tabPage_ShukeiHyo.Controls.Add(btn_OutputKigyoGroupAdd);
			tabPage_ShukeiHyo.Controls.Add(lbl_OutputKigyoGroup);
			tabPage_ShukeiHyo.Controls.Add(lst_OutputKigyoGroup);
			tabPage_ShukeiHyo.Location = new System.Drawing.Point(4, 32);
			tabPage_ShukeiHyo.Margin = new System.Windows.Forms.Padding(4);
			tabPage_ShukeiHyo.Name = "tabPage_ShukeiHyo";
			tabPage_ShukeiHyo.Padding = new System.Windows.Forms.Padding(4);
			tabPage_ShukeiHyo.Size = new System.Drawing.Size(591, 278);
			tabPage_ShukeiHyo.TabIndex = 1;
			tabPage_ShukeiHyo.Text = "集計表の作成";
			btn_OutputKigyoGroupDown.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			btn_OutputKigyoGroupDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btn_OutputKigyoGroupDown.Image = global::入札探偵.Properties.Resources._1385654015_arrow_down__;
			btn_OutputKigyoGroupDown.Location = new System.Drawing.Point(206, 161);
			btn_OutputKigyoGroupDown.Name = "btn_OutputKigyoGroupDown";
			btn_OutputKigyoGroupDown.Size = new System.Drawing.Size(32, 32);
			btn_OutputKigyoGroupDown.TabIndex = 16;
			ttp_Information.SetToolTip(btn_OutputKigyoGroupDown, "選択されている出力企業グループ項目の順番を下に移動します");
			btn_OutputKigyoGroupDown.UseVisualStyleBackColor = true;
			btn_OutputKigyoGroupDown.Click += new System.EventHandler(btn_OutputKigyoGroupDown_Click);
			btn_OutputKigyoGroupUp.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			btn_OutputKigyoGroupUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btn_OutputKigyoGroupUp.Image = global::入札探偵.Properties.Resources._1385654041_arrow_up__;
			btn_OutputKigyoGroupUp.Location = new System.Drawing.Point(206, 123);
			btn_OutputKigyoGroupUp.Name = "btn_OutputKigyoGroupUp";
			btn_OutputKigyoGroupUp.Size = new System.Drawing.Size(32, 32);
			btn_OutputKigyoGroupUp.TabIndex = 15;
			ttp_Information.SetToolTip(btn_OutputKigyoGroupUp, "選択されている出力企業グループ項目の順番を上に移動します");
			btn_OutputKigyoGroupUp.UseVisualStyleBackColor = true;
			btn_OutputKigyoGroupUp.Click += new System.EventHandler(btn_OutputKigyoGroupUp_Click);
			btn_KojiAnkenBetsuJuchuOsatsuList.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			btn_KojiAnkenBetsuJuchuOsatsuList.BackColor = System.Drawing.Color.LightGreen;
			btn_KojiAnkenBetsuJuchuOsatsuList.Font = new System.Drawing.Font("メイリオ", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			btn_KojiAnkenBetsuJuchuOsatsuList.Image = global::入札探偵.Properties.Resources.base_floppydisk_32;
			btn_KojiAnkenBetsuJuchuOsatsuList.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			btn_KojiAnkenBetsuJuchuOsatsuList.Location = new System.Drawing.Point(247, 219);
			btn_KojiAnkenBetsuJuchuOsatsuList.Name = "btn_KojiAnkenBetsuJuchuOsatsuList";
			btn_KojiAnkenBetsuJuchuOsatsuList.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			btn_KojiAnkenBetsuJuchuOsatsuList.Size = new System.Drawing.Size(290, 42);
			btn_KojiAnkenBetsuJuchuOsatsuList.TabIndex = 9;
			btn_KojiAnkenBetsuJuchuOsatsuList.Text = "工事案件別受注応札一覧 作成";
			btn_KojiAnkenBetsuJuchuOsatsuList.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			ttp_Information.SetToolTip(btn_KojiAnkenBetsuJuchuOsatsuList, "工事案件別受注応札一覧の作成を開始します");
			btn_KojiAnkenBetsuJuchuOsatsuList.UseVisualStyleBackColor = false;
			btn_KojiAnkenBetsuJuchuOsatsuList.Click += new System.EventHandler(btn_KojiAnkenBetsuJuchuOsatsuList_Click);
			btn_KigyoBetsuJuchuBukkenDetailList.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			btn_KigyoBetsuJuchuBukkenDetailList.BackColor = System.Drawing.Color.LightGreen;
			btn_KigyoBetsuJuchuBukkenDetailList.Font = new System.Drawing.Font("メイリオ", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			btn_KigyoBetsuJuchuBukkenDetailList.Image = global::入札探偵.Properties.Resources.base_floppydisk_32;
			btn_KigyoBetsuJuchuBukkenDetailList.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			btn_KigyoBetsuJuchuBukkenDetailList.Location = new System.Drawing.Point(247, 171);
			btn_KigyoBetsuJuchuBukkenDetailList.Name = "btn_KigyoBetsuJuchuBukkenDetailList";
			btn_KigyoBetsuJuchuBukkenDetailList.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			btn_KigyoBetsuJuchuBukkenDetailList.Size = new System.Drawing.Size(290, 42);
			btn_KigyoBetsuJuchuBukkenDetailList.TabIndex = 8;
			btn_KigyoBetsuJuchuBukkenDetailList.Text = "企業別受注物件詳細一覧 作成";
			btn_KigyoBetsuJuchuBukkenDetailList.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			ttp_Information.SetToolTip(btn_KigyoBetsuJuchuBukkenDetailList, "企業別受注物件詳細一覧の作成を開始します");
			btn_KigyoBetsuJuchuBukkenDetailList.UseVisualStyleBackColor = false;
			btn_KigyoBetsuJuchuBukkenDetailList.Click += new System.EventHandler(btn_KigyoBetsuJuchuBukkenDetailList_Click);
			btn_NenkanTsukibetsuJuchuOsatsuShirabe.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			btn_NenkanTsukibetsuJuchuOsatsuShirabe.BackColor = System.Drawing.Color.LightGreen;
			btn_NenkanTsukibetsuJuchuOsatsuShirabe.Font = new System.Drawing.Font("メイリオ", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			btn_NenkanTsukibetsuJuchuOsatsuShirabe.Image = global::入札探偵.Properties.Resources.base_floppydisk_32;
			btn_NenkanTsukibetsuJuchuOsatsuShirabe.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			btn_NenkanTsukibetsuJuchuOsatsuShirabe.Location = new System.Drawing.Point(247, 123);
			btn_NenkanTsukibetsuJuchuOsatsuShirabe.Name = "btn_NenkanTsukibetsuJuchuOsatsuShirabe";
			btn_NenkanTsukibetsuJuchuOsatsuShirabe.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			btn_NenkanTsukibetsuJuchuOsatsuShirabe.Size = new System.Drawing.Size(290, 42);
			btn_NenkanTsukibetsuJuchuOsatsuShirabe.TabIndex = 7;
			btn_NenkanTsukibetsuJuchuOsatsuShirabe.Text = "年間月別受注応札調べ 作成";
			btn_NenkanTsukibetsuJuchuOsatsuShirabe.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			ttp_Information.SetToolTip(btn_NenkanTsukibetsuJuchuOsatsuShirabe, "年間月別受注応札調べの作成を開始します");
			btn_NenkanTsukibetsuJuchuOsatsuShirabe.UseVisualStyleBackColor = false;
			btn_NenkanTsukibetsuJuchuOsatsuShirabe.Click += new System.EventHandler(btn_NenkanTsukibetsuJuchuOsatsuShirabe_Click);
			btn_HachushaGroupBetsuShukeiHyo.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			btn_HachushaGroupBetsuShukeiHyo.BackColor = System.Drawing.Color.LightGreen;
			btn_HachushaGroupBetsuShukeiHyo.Font = new System.Drawing.Font("メイリオ", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			btn_HachushaGroupBetsuShukeiHyo.Image = global::入札探偵.Properties.Resources.base_floppydisk_32;
			btn_HachushaGroupBetsuShukeiHyo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			btn_HachushaGroupBetsuShukeiHyo.Location = new System.Drawing.Point(247, 75);
			btn_HachushaGroupBetsuShukeiHyo.Name = "btn_HachushaGroupBetsuShukeiHyo";
			btn_HachushaGroupBetsuShukeiHyo.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			btn_HachushaGroupBetsuShukeiHyo.Size = new System.Drawing.Size(290, 42);
			btn_HachushaGroupBetsuShukeiHyo.TabIndex = 6;
			btn_HachushaGroupBetsuShukeiHyo.Text = "発注者グループ別集計表 作成";
			btn_HachushaGroupBetsuShukeiHyo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			ttp_Information.SetToolTip(btn_HachushaGroupBetsuShukeiHyo, "発注者グループ別集計表の作成を開始します");
			btn_HachushaGroupBetsuShukeiHyo.UseVisualStyleBackColor = false;
			btn_HachushaGroupBetsuShukeiHyo.Click += new System.EventHandler(btn_HachushaGroupBetsuShukeiHyo_Click);
			btn_HachushaBetsuShukeiHyo.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			btn_HachushaBetsuShukeiHyo.BackColor = System.Drawing.Color.LightGreen;
			btn_HachushaBetsuShukeiHyo.Font = new System.Drawing.Font("メイリオ", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			btn_HachushaBetsuShukeiHyo.Image = global::入札探偵.Properties.Resources.base_floppydisk_32;
			btn_HachushaBetsuShukeiHyo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			btn_HachushaBetsuShukeiHyo.Location = new System.Drawing.Point(247, 27);
			btn_HachushaBetsuShukeiHyo.Name = "btn_HachushaBetsuShukeiHyo";
			btn_HachushaBetsuShukeiHyo.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			btn_HachushaBetsuShukeiHyo.Size = new System.Drawing.Size(290, 42);
			btn_HachushaBetsuShukeiHyo.TabIndex = 5;
			btn_HachushaBetsuShukeiHyo.Text = "発注者別集計表 作成";
			btn_HachushaBetsuShukeiHyo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			ttp_Information.SetToolTip(btn_HachushaBetsuShukeiHyo, "発注者別集計表の作成を開始します");
			btn_HachushaBetsuShukeiHyo.UseVisualStyleBackColor = false;
			btn_HachushaBetsuShukeiHyo.Click += new System.EventHandler(btn_HachushaBetsuShukeiHyo_Click);
			btn_OutputKigyoGroupEdit.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			btn_OutputKigyoGroupEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btn_OutputKigyoGroupEdit.Image = global::入札探偵.Properties.Resources._1385655821_settings;
			btn_OutputKigyoGroupEdit.Location = new System.Drawing.Point(206, 71);
			btn_OutputKigyoGroupEdit.Margin = new System.Windows.Forms.Padding(3, 3, 6, 3);
			btn_OutputKigyoGroupEdit.Name = "btn_OutputKigyoGroupEdit";
			btn_OutputKigyoGroupEdit.Size = new System.Drawing.Size(32, 32);
			btn_OutputKigyoGroupEdit.TabIndex = 3;
			ttp_Information.SetToolTip(btn_OutputKigyoGroupEdit, "出力企業グループの編集を行います");
			btn_OutputKigyoGroupEdit.UseVisualStyleBackColor = true;
			btn_OutputKigyoGroupEdit.Click += new System.EventHandler(btn_OutputKigyoGroupEdit_Click);
			btn_OutputKigyoGroupDelete.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			btn_OutputKigyoGroupDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btn_OutputKigyoGroupDelete.Image = global::入札探偵.Properties.Resources._1385654076_file_delete__1;
			btn_OutputKigyoGroupDelete.Location = new System.Drawing.Point(206, 229);
			btn_OutputKigyoGroupDelete.Margin = new System.Windows.Forms.Padding(3, 3, 6, 3);
			btn_OutputKigyoGroupDelete.Name = "btn_OutputKigyoGroupDelete";
			btn_OutputKigyoGroupDelete.Size = new System.Drawing.Size(32, 32);
			btn_OutputKigyoGroupDelete.TabIndex = 4;
			ttp_Information.SetToolTip(btn_OutputKigyoGroupDelete, "出力企業グループの削除を行います");
			btn_OutputKigyoGroupDelete.UseVisualStyleBackColor = true;
			btn_OutputKigyoGroupDelete.Click += new System.EventHandler(btn_OutputKigyoGroupDelete_Click);
			btn_SampleKojiAnkenBetsuJuchuOsatsuList.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			btn_SampleKojiAnkenBetsuJuchuOsatsuList.BackColor = System.Drawing.Color.LightGreen;
			btn_SampleKojiAnkenBetsuJuchuOsatsuList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btn_SampleKojiAnkenBetsuJuchuOsatsuList.Image = global::入札探偵.Properties.Resources.sample;
			btn_SampleKojiAnkenBetsuJuchuOsatsuList.Location = new System.Drawing.Point(540, 219);
			btn_SampleKojiAnkenBetsuJuchuOsatsuList.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			btn_SampleKojiAnkenBetsuJuchuOsatsuList.Name = "btn_SampleKojiAnkenBetsuJuchuOsatsuList";
			btn_SampleKojiAnkenBetsuJuchuOsatsuList.Size = new System.Drawing.Size(42, 42);
			btn_SampleKojiAnkenBetsuJuchuOsatsuList.TabIndex = 14;
			ttp_Information.SetToolTip(btn_SampleKojiAnkenBetsuJuchuOsatsuList, "工事案件別受注応札一覧の作成をサンプルを表示します");
			btn_SampleKojiAnkenBetsuJuchuOsatsuList.UseVisualStyleBackColor = false;
			btn_SampleKojiAnkenBetsuJuchuOsatsuList.Click += new System.EventHandler(btn_SampleKojiAnkenBetsuJuchuOsatsuList_Click);
			btn_SampleKigyoBetsuJuchuBukkenDetailList.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			btn_SampleKigyoBetsuJuchuBukkenDetailList.BackColor = System.Drawing.Color.LightGreen;
			btn_SampleKigyoBetsuJuchuBukkenDetailList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btn_SampleKigyoBetsuJuchuBukkenDetailList.Image = global::入札探偵.Properties.Resources.sample;
			btn_SampleKigyoBetsuJuchuBukkenDetailList.Location = new System.Drawing.Point(540, 171);
			btn_SampleKigyoBetsuJuchuBukkenDetailList.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			btn_SampleKigyoBetsuJuchuBukkenDetailList.Name = "btn_SampleKigyoBetsuJuchuBukkenDetailList";
			btn_SampleKigyoBetsuJuchuBukkenDetailList.Size = new System.Drawing.Size(42, 42);
			btn_SampleKigyoBetsuJuchuBukkenDetailList.TabIndex = 13;
			ttp_Information.SetToolTip(btn_SampleKigyoBetsuJuchuBukkenDetailList, "企業別受注物件詳細一覧のサンプルを表示します");
			btn_SampleKigyoBetsuJuchuBukkenDetailList.UseVisualStyleBackColor = false;
			btn_SampleKigyoBetsuJuchuBukkenDetailList.Click += new System.EventHandler(btn_SampleKigyoBetsuJuchuBukkenDetailList_Click);
			btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.BackColor = System.Drawing.Color.LightGreen;
			btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.Image = global::入札探偵.Properties.Resources.sample;
			btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.Location = new System.Drawing.Point(540, 123);
			btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.Name = "btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe";
			btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.Size = new System.Drawing.Size(42, 42);
			btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.TabIndex = 12;
			ttp_Information.SetToolTip(btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe, "年間月別受注応札調べのサンプルを表示します");
			btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.UseVisualStyleBackColor = false;
			btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe.Click += new System.EventHandler(btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe_Click);
			btn_SampleHachushaGroupBetsuShukeiHyo.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			btn_SampleHachushaGroupBetsuShukeiHyo.BackColor = System.Drawing.Color.LightGreen;
			btn_SampleHachushaGroupBetsuShukeiHyo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btn_SampleHachushaGroupBetsuShukeiHyo.Image = global::入札探偵.Properties.Resources.sample;
			btn_SampleHachushaGroupBetsuShukeiHyo.Location = new System.Drawing.Point(540, 75);
			btn_SampleHachushaGroupBetsuShukeiHyo.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			btn_SampleHachushaGroupBetsuShukeiHyo.Name = "btn_SampleHachushaGroupBetsuShukeiHyo";
			btn_SampleHachushaGroupBetsuShukeiHyo.Size = new System.Drawing.Size(42, 42);
			btn_SampleHachushaGroupBetsuShukeiHyo.TabIndex = 11;
			ttp_Information.SetToolTip(btn_SampleHachushaGroupBetsuShukeiHyo, "発注者グループ別集計表のサンプルを表示します");
			btn_SampleHachushaGroupBetsuShukeiHyo.UseVisualStyleBackColor = false;
			btn_SampleHachushaGroupBetsuShukeiHyo.Click += new System.EventHandler(btn_SampleHachushaGroupBetsuShukeiHyo_Click);
			btn_SampleHachushaBetsuShukeiHyo.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			btn_SampleHachushaBetsuShukeiHyo.BackColor = System.Drawing.Color.LightGreen;
			btn_SampleHachushaBetsuShukeiHyo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btn_SampleHachushaBetsuShukeiHyo.Image = global::入札探偵.Properties.Resources.sample;
			btn_SampleHachushaBetsuShukeiHyo.Location = new System.Drawing.Point(540, 27);
			btn_SampleHachushaBetsuShukeiHyo.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			btn_SampleHachushaBetsuShukeiHyo.Name = "btn_SampleHachushaBetsuShukeiHyo";
			btn_SampleHachushaBetsuShukeiHyo.Size = new System.Drawing.Size(42, 42);
			btn_SampleHachushaBetsuShukeiHyo.TabIndex = 10;
			ttp_Information.SetToolTip(btn_SampleHachushaBetsuShukeiHyo, "発注者別集計表のサンプルを表示します");
			btn_SampleHachushaBetsuShukeiHyo.UseVisualStyleBackColor = false;
			btn_SampleHachushaBetsuShukeiHyo.Click += new System.EventHandler(btn_SampleHachushaBetsuShukeiHyo_Click);
			btn_OutputKigyoGroupAdd.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			btn_OutputKigyoGroupAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			btn_OutputKigyoGroupAdd.Image = global::入札探偵.Properties.Resources._1385653965_file_addー緑追加;
			btn_OutputKigyoGroupAdd.Location = new System.Drawing.Point(206, 33);
			btn_OutputKigyoGroupAdd.Margin = new System.Windows.Forms.Padding(3, 3, 6, 3);
			btn_OutputKigyoGroupAdd.Name = "btn_OutputKigyoGroupAdd";
			btn_OutputKigyoGroupAdd.Size = new System.Drawing.Size(32, 32);
			btn_OutputKigyoGroupAdd.TabIndex = 2;
			ttp_Information.SetToolTip(btn_OutputKigyoGroupAdd, "出力企業グループの追加を行います");
			btn_OutputKigyoGroupAdd.UseVisualStyleBackColor = true;
			btn_OutputKigyoGroupAdd.Click += new System.EventHandler(btn_OutputKigyoGroupAdd_Click);
			lbl_OutputKigyoGroup.AutoSize = true;
			lbl_OutputKigyoGroup.Location = new System.Drawing.Point(14, 14);
			lbl_OutputKigyoGroup.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
			lbl_OutputKigyoGroup.Name = "lbl_OutputKigyoGroup";
			lbl_OutputKigyoGroup.Size = new System.Drawing.Size(122, 16);
			lbl_OutputKigyoGroup.TabIndex = 0;
			lbl_OutputKigyoGroup.Text = "出力企業グループ";
			lst_OutputKigyoGroup.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			lst_OutputKigyoGroup.ContextMenuStrip = menu_OutputKigyoGroup;
			lst_OutputKigyoGroup.DisplayMember = "DisplayName";
			lst_OutputKigyoGroup.FormattingEnabled = true;
			lst_OutputKigyoGroup.ItemHeight = 16;
			lst_OutputKigyoGroup.Location = new System.Drawing.Point(14, 33);
			lst_OutputKigyoGroup.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
			lst_OutputKigyoGroup.Name = "lst_OutputKigyoGroup";
			lst_OutputKigyoGroup.Size = new System.Drawing.Size(186, 228);
			lst_OutputKigyoGroup.TabIndex = 1;
			lst_OutputKigyoGroup.SelectedIndexChanged += new System.EventHandler(lst_OutputKigyoGroup_SelectedIndexChanged);
			menu_OutputKigyoGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[6] { mni_OutputKigyoGroupAdd, mni_OutputKigyoGroupEdit, mni_OutputKigyoGroupDelete, mni_OutputKigyoGroupSeparator, mni_OutputKigyoGroupImport, mni_OutputKigyoGroupExport });
			menu_OutputKigyoGroup.Name = "menu_OutputColumnSettingList";
			menu_OutputKigyoGroup.Size = new System.Drawing.Size(149, 120);
			menu_OutputKigyoGroup.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(menu_OutputKigyoGroup_ItemClicked);
			mni_OutputKigyoGroupAdd.Name = "mni_OutputKigyoGroupAdd";
			mni_OutputKigyoGroupAdd.Size = new System.Drawing.Size(148, 22);
			mni_OutputKigyoGroupAdd.Text = "追加";
			mni_OutputKigyoGroupAdd.ToolTipText = "出力企業グループの追加を行います";
			mni_OutputKigyoGroupEdit.Name = "mni_OutputKigyoGroupEdit";
			mni_OutputKigyoGroupEdit.Size = new System.Drawing.Size(148, 22);
			mni_OutputKigyoGroupEdit.Text = "編集";
			mni_OutputKigyoGroupEdit.ToolTipText = "出力企業グループの編集を行います";
			mni_OutputKigyoGroupDelete.Name = "mni_OutputKigyoGroupDelete";
			mni_OutputKigyoGroupDelete.Size = new System.Drawing.Size(148, 22);
			mni_OutputKigyoGroupDelete.Text = "削除";
			mni_OutputKigyoGroupDelete.ToolTipText = "出力企業グループの削除を行います";
			mni_OutputKigyoGroupSeparator.Name = "mni_OutputKigyoGroupSeparator";
			mni_OutputKigyoGroupSeparator.Size = new System.Drawing.Size(145, 6);
			mni_OutputKigyoGroupImport.Name = "mni_OutputKigyoGroupImport";
			mni_OutputKigyoGroupImport.Size = new System.Drawing.Size(148, 22);
			mni_OutputKigyoGroupImport.Text = "インポート";
			mni_OutputKigyoGroupImport.ToolTipText = "出力企業グループのインポートを行います";
			mni_OutputKigyoGroupExport.Name = "mni_OutputKigyoGroupExport";
			mni_OutputKigyoGroupExport.Size = new System.Drawing.Size(148, 22);
			mni_OutputKigyoGroupExport.Text = "エクスポート";
			mni_OutputKigyoGroupExport.ToolTipText = "出力企業グループのエクスポートを行います";
			base.AllowDrop = true;
			AutoScaleDimensions = new System.Drawing.SizeF(9f, 16f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(624, 442);
			base.Controls.Add(staInformation);
			base.Controls.Add(pnl_Base);
			base.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			base.Margin = new System.Windows.Forms.Padding(4);
			base.MaximizeBox = false;
			base.Name = "NewMenu";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "入札探偵";
			base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(NewMenu_FormClosing);
			base.Load += new System.EventHandler(NewMenu_Load);
			base.DragDrop += new System.Windows.Forms.DragEventHandler(NewMenu_DragDrop);
			base.DragEnter += new System.Windows.Forms.DragEventHandler(NewMenu_DragEnter);
			staInformation.ResumeLayout(false);
			staInformation.PerformLayout();
			pnl_Base.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)pic_ProgramInformation).EndInit();
			grp_FileSelect.ResumeLayout(false);
			grp_FileSelect.PerformLayout();
			tab_Output.ResumeLayout(false);
			tabPage_IchiranHyo.ResumeLayout(false);
			tabPage_IchiranHyo.PerformLayout();
			grp_SortOrder.ResumeLayout(false);
			grp_SortOrder.PerformLayout();
			grp_SelectPaperSize.ResumeLayout(false);
			grp_SelectPaperSize.PerformLayout();
			menu_OutputColumnSettingList.ResumeLayout(false);
			tabPage_ShukeiHyo.ResumeLayout(false);
			tabPage_ShukeiHyo.PerformLayout();
			menu_OutputKigyoGroup.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}

		public NewMenu()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only stores the path; the load waits until the Load event, after CsvProcess.MainForm has
		/// been set.
		/// </summary>
		public NewMenu(string filename)
		{
			InitializeComponent();
			_commandLineFilename = filename;
		}

		/// <summary>
		/// Registers this form with the CsvProcess singleton before any load, so the singleton
		/// already refers to this window when LoadCsvFile uses it.
		/// </summary>
		private void NewMenu_Load(object sender, EventArgs e)
		{
			CsvProcess csvProcess = CsvProcess.getInstance();
			csvProcess.MainForm = this;
			// The command-line load runs without ProgramRunningStart. On failure LoadCsvFile has
			// already reported the error and left the tabs disabled.
			if (_commandLineFilename != null)
			{
				LoadCsvFile(_commandLineFilename);
			}
		}

		/// <summary>
		/// Needed because tab_Output uses OwnerDrawFixed. A selected tab is drawn in
		/// SystemBrushes.Control with a gold band across its top edge, and an unselected tab in
		/// ControlLight with its text nudged down 1 px.
		/// </summary>
		private void tab_Output_DrawItem(object sender, DrawItemEventArgs e)
		{
			TabControl tabControl = (TabControl)sender;
			TabPage tabPage = tabControl.TabPages[e.Index];
			Font font = e.Font;
			Brush textBrush = Brushes.Black;
			Brush backBrush = SystemBrushes.ControlLight;
			int textOffset = 0;
			if (e.State == DrawItemState.Selected)
			{
				backBrush = SystemBrushes.Control;
				// Example with bounds Y=2 and Height=28: the body fills Y 5..30 and the gold strip
				// fills Y 0..7. The strip is drawn second, so it covers the top 2 px of the body.
				Rectangle bodyRectangle = new Rectangle(e.Bounds.X, e.Bounds.Y + 3, e.Bounds.Width, e.Bounds.Height - 3);
				Rectangle stripRectangle = new Rectangle(e.Bounds.X, e.Bounds.Y - 2, e.Bounds.Width, 7);
				e.Graphics.FillRectangle(backBrush, bodyRectangle);
				e.Graphics.FillRectangle(Brushes.Gold, stripRectangle);
			}
			else
			{
				e.Graphics.FillRectangle(backBrush, e.Bounds);
				textOffset = 1;
			}
			// Grays the ShukeiHyo caption for non-Kekka files, in step with tab_Output_Selecting,
			// which refuses that tab.
			if (!KekkaFile && tabPage == tabPage_ShukeiHyo)
			{
				textBrush = Brushes.Gray;
			}
			// Centres the caption both ways inside the same bounds that were filled, shifted by
			// textOffset.
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Center;
			stringFormat.LineAlignment = StringAlignment.Center;
			RectangleF layoutRectangle = new RectangleF(e.Bounds.X, e.Bounds.Y + textOffset, e.Bounds.Width, e.Bounds.Height);
			e.Graphics.DrawString(tabPage.Text, font, textBrush, layoutRectangle, stringFormat);
		}

		/// <summary>
		/// Takes the running guard, asks for one CSV and hands it to LoadCsvFile. Cancelling the
		/// dialog changes nothing, and the finally releases the guard on every path, including the
		/// early return.
		/// </summary>
		private void btn_FileOpen_Click(object sender, EventArgs e)
		{
			if (!ProgramRunningStart())
			{
				return;
			}
			try
			{
				OpenFileDialog openFileDialog = new OpenFileDialog();
				openFileDialog.DefaultExt = "*.csv";
				openFileDialog.Filter = "CSVファイル|*.csv|全てのファイル|*.*";
				openFileDialog.FilterIndex = 0;
				openFileDialog.Multiselect = false;
				openFileDialog.CheckPathExists = true;
				DialogResult result = openFileDialog.ShowDialog();
				string fileName = "";
				if (result == DialogResult.OK)
				{
					fileName = openFileDialog.FileName;
					// LoadCsvFile shows its own errors and prompts, so a false result needs
					// nothing further here.
					if (!LoadCsvFile(fileName))
					{
						return;
					}
				}
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
				return;
			}
			finally
			{
				ProgramRunningEnd();
			}
		}

		/// <summary>
		/// Only file drops get an effect; any other data keeps the default None, so the drop is
		/// refused.
		/// </summary>
		private void NewMenu_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Move;
			}
		}

		/// <summary>
		/// Only the first path of a multi-file drop is loaded, under the same running guard as the
		/// open button.
		/// </summary>
		private void NewMenu_DragDrop(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				return;
			}
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
			if (files != null && files.Count() > 0)
			{
				if (!ProgramRunningStart())
				{
					return;
				}
				try
				{
					string fileName = files[0];
					if (!LoadCsvFile(fileName))
					{
						return;
					}
				}
				catch (Exception ex)
				{
					AbstractCommon.OutputMessageBox(ex);
					return;
				}
				finally
				{
					ProgramRunningEnd();
				}
			}
			// Reached after a load attempt that returned true, or when the drop carried no paths.
			e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Loads a CSV and fills the window from the CsvProcess singleton. It returns false when
		/// the user declines to replace the current file, when LoadFile fails or when an exception
		/// is shown; the finally always updates the tab state.
		/// </summary>
		public bool LoadCsvFile(string fileName)
		{
			try
			{
				// The prompt appears only when a file is already loaded. Declining returns with
				// ReadFile still true, so the finally keeps the old file's fields and tabs.
				if (ReadFile && AbstractCommon.OutputMessageBox(OutputMessage.ChangeReadedFile, (Exception)null) != DialogResult.Yes)
				{
					return false;
				}
				// Cleared before loading. Any failure from here on leaves ReadFile false, so the
				// finally blanks the fields and disables the tabs instead of showing stale data.
				ReadFile = false;
				CsvProcess csvProcess = CsvProcess.getInstance();
				if (!csvProcess.LoadFile(fileName))
				{
					ReadFile = false;
					return false;
				}
				// Reset first so that a Kekka flag from an earlier file cannot carry over to a
				// file of another type.
				KekkaFile = false;
				if (csvProcess.CsvFileType.GetCsvNyusatsuSeidoType() == CsvNyusatsuSeidoType.Kekka)
				{
					KekkaFile = true;
				}
				// Set before the UI is filled. An exception in the steps below is shown and
				// returns false, but the fields are not blanked because ReadFile is already true.
				ReadFile = true;
				// Groups thousands, so 12345 rows display as "12,345".
				txt_DataCount.Text = csvProcess.CsvDatas.Count.ToString("#,##0");
				txt_InputDateFrom.Text = csvProcess.BiddingFromDate.ToString("yyyy/MM/dd");
				txt_InputDateTo.Text = csvProcess.BiddingToDate.ToString("yyyy/MM/dd");
				txt_FileName.Text = fileName;
				// Moves the caret to the end of the path in the read-only box.
				txt_FileName.SelectionStart = txt_FileName.Text.Length;
				lbl_FileType.Text = "";
				lbl_FileType.Visible = false;
				// Any other bidding type leaves the label empty and hidden.
				switch (csvProcess.CsvFileType.GetCsvNyusatsuSeidoType())
				{
				case CsvNyusatsuSeidoType.Kekka:
					lbl_FileType.Text = "結果";
					lbl_FileType.Visible = true;
					break;
				case CsvNyusatsuSeidoType.Koukoku:
					lbl_FileType.Text = "公告";
					lbl_FileType.Visible = true;
					break;
				case CsvNyusatsuSeidoType.Shimei:
					lbl_FileType.Text = "指名";
					lbl_FileType.Visible = true;
					break;
				}
				// Order matters: SetIchiranhyoPrintOutParameter checks paper radio buttons, which
				// runs CheckListItemsWarning. That warning reads the template selected here, so
				// the template list must be rebuilt first.
				SetOutputColumnSettingList();
				SetOutputKigyoGroup();
				SetIchiranhyoPrintOutParameter();
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
				return false;
			}
			finally
			{
				if (!ReadFile)
				{
					txt_FileName.Text = "";
					txt_DataCount.Text = "";
					txt_InputDateFrom.Text = "";
					txt_InputDateTo.Text = "";
				}
				// Runs on every path, including a declined prompt, so the tabs always match
				// ReadFile and KekkaFile after the call.
				OutputTabSetting();
			}
			return true;
		}

		/// <summary>
		/// Always returns true. It resets to the first tab because ShukeiHyo may now be refused,
		/// and Refresh repaints the owner-drawn captions so their gray or black text follows the
		/// new KekkaFile.
		/// </summary>
		public bool OutputTabSetting()
		{
			if (ReadFile)
			{
				tab_Output.SelectedIndex = 0;
				tab_Output.Enabled = true;
				tab_Output.Refresh();
			}
			else
			{
				tab_Output.Enabled = false;
			}
			return true;
		}

		/// <summary>
		/// Cancels any switch to ShukeiHyo while the loaded file is not Kekka, whether the user
		/// clicks it or code sets it.
		/// </summary>
		private void tab_Output_Selecting(object sender, TabControlCancelEventArgs e)
		{
			if (!KekkaFile && e.TabPage == tabPage_ShukeiHyo)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// If an operation is running, asks before closing and cancels on anything but Yes.
		/// Otherwise it marks ProgramDispose, so the code still unwinding through DoEvents stops
		/// updating controls.
		/// </summary>
		private void NewMenu_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (ProgramRunning && AbstractCommon.OutputMessageBox(OutputMessage.ProcessRunningFormClosing, (Exception)null) != DialogResult.Yes)
			{
				e.Cancel = true;
			}
			else
			{
				ProgramDispose = true;
			}
		}

		/// <summary>
		/// Returns false, with a message, when another operation holds the guard, which DoEvents
		/// makes possible. Disabling pnl_Base locks every input control; the status strip is
		/// outside it and keeps updating.
		/// </summary>
		public bool ProgramRunningStart()
		{
			if (ProgramRunning)
			{
				AbstractCommon.OutputMessageBox(OutputMessage.ProcessRunning, (Exception)null);
				return false;
			}
			ProgramRunning = true;
			pnl_Base.Enabled = false;
			return true;
		}

		/// <summary>
		/// The panel is not re-enabled once the form is closing; the running flag is cleared in
		/// either case.
		/// </summary>
		public void ProgramRunningEnd()
		{
			if (!ProgramDispose)
			{
				pnl_Base.Enabled = true;
			}
			ProgramRunning = false;
		}

		/// <summary>
		/// A non-negative range gives a continuous bar starting at minValue; for example (0, 250)
		/// shows 0 of 250. A negative argument, such as (-1, -1), switches to a full 0..100 marquee
		/// instead.
		/// </summary>
		public void ProgressStart(int minValue, int maxValue)
		{
			if (!ProgramDispose)
			{
				if (minValue >= 0 && maxValue >= 0)
				{
					toolStripProgressBar.Minimum = minValue;
					toolStripProgressBar.Maximum = maxValue;
					toolStripProgressBar.Value = minValue;
					toolStripProgressBar.Style = ProgressBarStyle.Continuous;
				}
				else
				{
					toolStripProgressBar.Minimum = 0;
					toolStripProgressBar.Maximum = 100;
					toolStripProgressBar.Value = 100;
					toolStripProgressBar.Style = ProgressBarStyle.Marquee;
				}
				toolStripProgressBar.Visible = true;
				Application.DoEvents();
			}
		}

		/// <summary>
		/// currentValue must lie within the Minimum..Maximum set by ProgressStart, otherwise the
		/// progress bar throws ArgumentOutOfRangeException to the caller.
		/// </summary>
		public void ProgressChange(int currentValue)
		{
			if (!ProgramDispose)
			{
				toolStripProgressBar.Value = currentValue;
				Application.DoEvents();
			}
		}

		/// <summary>
		/// Returns the bar to Blocks style at 0 but leaves it visible.
		/// </summary>
		public void ProgressEnd()
		{
			if (!ProgramDispose)
			{
				toolStripProgressBar.Style = ProgressBarStyle.Blocks;
				toolStripProgressBar.Value = 0;
				Application.DoEvents();
			}
		}

		/// <summary>
		/// Writes to the left status label and pumps messages so the text appears while work
		/// continues on the UI thread.
		/// </summary>
		public void StatusWrite(string statusMessage)
		{
			if (!ProgramDispose)
			{
				toolStripStatusInformation.Text = statusMessage;
				Application.DoEvents();
			}
		}

		/// <summary>
		/// Lists only the templates whose Format, parsed as a CsvTitleType name, has the same
		/// bidding type as the loaded file. Enum.Parse throws on an unknown Format name, and that
		/// exception propagates to the caller.
		/// </summary>
		public void SetOutputColumnSettingList()
		{
			lst_OutputColumnSettingList.Items.Clear();
			CsvProcess csvProcess = CsvProcess.getInstance();
			CsvNyusatsuSeidoType csvNyusatsuSeidoType = csvProcess.CsvFileType.GetCsvNyusatsuSeidoType();
			ListGroups listGroups = ListGroups.Instance;
			foreach (ListGroup listGroup in listGroups.GroupList)
			{
				CsvTitleType type = (CsvTitleType)Enum.Parse(typeof(CsvTitleType), listGroup.Format);
				CsvNyusatsuSeidoType groupSeidoType = type.GetCsvNyusatsuSeidoType();
				if (groupSeidoType == csvNyusatsuSeidoType)
				{
					lst_OutputColumnSettingList.Items.Add(listGroup);
				}
			}
			// Selecting the first template raises SelectedIndexChanged, which also refreshes the
			// buttons and the column-count warning.
			if (lst_OutputColumnSettingList.Items.Count > 0)
			{
				lst_OutputColumnSettingList.SelectedIndex = 0;
			}
			SetOutputColumnSettingListButtons();
		}

		/// <summary>
		/// Add is always enabled, while Edit and Delete need at least one template. Up is disabled
		/// at index 0 and Down at the last index, checked in that order. With three items at index
		/// 2, only Up is enabled. With a single item, index 0 wins and Down stays enabled, but its
		/// handler moves nothing.
		/// </summary>
		public void SetOutputColumnSettingListButtons()
		{
			if (lst_OutputColumnSettingList.Items.Count == 0)
			{
				btn_OutputColumnSettingListAdd.Enabled = true;
				btn_OutputColumnSettingListEdit.Enabled = false;
				btn_OutputColumnSettingListDelete.Enabled = false;
				btn_OutputColumnSettingListUp.Enabled = false;
				btn_OutputColumnSettingListDown.Enabled = false;
				return;
			}
			btn_OutputColumnSettingListAdd.Enabled = true;
			btn_OutputColumnSettingListEdit.Enabled = true;
			btn_OutputColumnSettingListDelete.Enabled = true;
			if (lst_OutputColumnSettingList.SelectedIndex < 0)
			{
				btn_OutputColumnSettingListUp.Enabled = false;
				btn_OutputColumnSettingListDown.Enabled = false;
			}
			else if (lst_OutputColumnSettingList.SelectedIndex == 0)
			{
				btn_OutputColumnSettingListUp.Enabled = false;
				btn_OutputColumnSettingListDown.Enabled = true;
			}
			else if (lst_OutputColumnSettingList.SelectedIndex == lst_OutputColumnSettingList.Items.Count - 1)
			{
				btn_OutputColumnSettingListUp.Enabled = true;
				btn_OutputColumnSettingListDown.Enabled = false;
			}
			else
			{
				btn_OutputColumnSettingListUp.Enabled = true;
				btn_OutputColumnSettingListDown.Enabled = true;
			}
		}

		/// <summary>
		/// The list is always cleared but is filled only for Kekka files, which are the only files
		/// for which the ShukeiHyo tab can be opened. Every stored group is shown, unfiltered.
		/// </summary>
		public void SetOutputKigyoGroup()
		{
			lst_OutputKigyoGroup.Items.Clear();
			CsvProcess csvProcess = CsvProcess.getInstance();
			if (csvProcess.CsvFileType.GetCsvNyusatsuSeidoType() == CsvNyusatsuSeidoType.Kekka)
			{
				Groups groups = Groups.Instance;
				foreach (Group group in groups.GroupList)
				{
					lst_OutputKigyoGroup.Items.Add(group);
				}
				if (lst_OutputKigyoGroup.Items.Count > 0)
				{
					lst_OutputKigyoGroup.SelectedIndex = 0;
				}
				// The button refresh happens only in the Kekka branch.
				SetOutputKigyoGroupButtons();
			}
		}

		/// <summary>
		/// Only Add, Edit and Delete depend on the list; the up and down buttons are not changed
		/// here.
		/// </summary>
		public void SetOutputKigyoGroupButtons()
		{
			if (lst_OutputKigyoGroup.Items.Count == 0)
			{
				btn_OutputKigyoGroupAdd.Enabled = true;
				btn_OutputKigyoGroupEdit.Enabled = false;
				btn_OutputKigyoGroupDelete.Enabled = false;
				return;
			}
			btn_OutputKigyoGroupAdd.Enabled = true;
			btn_OutputKigyoGroupEdit.Enabled = true;
			btn_OutputKigyoGroupDelete.Enabled = true;
		}

		/// <summary>
		/// Resets the ichiran options to A4 and HachuSha, enables the sort orders that apply to the
		/// file's bidding type, and then restores the paper and sort stored for that type by a
		/// previous successful run.
		/// </summary>
		public void SetIchiranhyoPrintOutParameter()
		{
			rdo_SelectPaperSizeA4.Checked = true;
			rdo_SortOrderHachuSha.Checked = true;
			CsvProcess csvProcess = CsvProcess.getInstance();
			CsvNyusatsuSeidoType csvNyusatsuSeidoType = csvProcess.CsvFileType.GetCsvNyusatsuSeidoType();
			switch (csvNyusatsuSeidoType)
			{
			// HachuSha is enabled in every case, so the default checked above is always
			// selectable.
			case CsvNyusatsuSeidoType.Koukoku:
				rdo_SortOrderHachuSha.Enabled = true;
				rdo_SortOrderHappyoDate.Enabled = true;
				rdo_SortOrderNyusatsuDate.Enabled = false;
				rdo_SortOrderRakusatsuSha.Enabled = false;
				rdo_SortOrderRakusatsuRitsu.Enabled = false;
				break;
			case CsvNyusatsuSeidoType.Shimei:
				rdo_SortOrderHachuSha.Enabled = true;
				rdo_SortOrderHappyoDate.Enabled = false;
				rdo_SortOrderNyusatsuDate.Enabled = true;
				rdo_SortOrderRakusatsuSha.Enabled = false;
				rdo_SortOrderRakusatsuRitsu.Enabled = false;
				break;
			case CsvNyusatsuSeidoType.Kekka:
				rdo_SortOrderHachuSha.Enabled = true;
				rdo_SortOrderHappyoDate.Enabled = false;
				rdo_SortOrderNyusatsuDate.Enabled = true;
				rdo_SortOrderRakusatsuSha.Enabled = true;
				rdo_SortOrderRakusatsuRitsu.Enabled = true;
				break;
			}
			IchiranhyoPrintouts printouts = IchiranhyoPrintouts.Instance;
			foreach (IchiranhyoPrintout printout in printouts.IchiranhyoPrintoutList)
			{
				// Each stored Name must parse as a CsvNyusatsuSeidoType name, or Enum.Parse
				// throws. Only the first entry that matches the file's type is applied, because of
				// the break below.
				CsvNyusatsuSeidoType printoutSeidoType = (CsvNyusatsuSeidoType)Enum.Parse(typeof(CsvNyusatsuSeidoType), printout.Name);
				if (printoutSeidoType != csvNyusatsuSeidoType)
				{
					continue;
				}
				// These strings are the enum names written by btn_CreateIchiranHyo_Click through
				// ToString. A value that matches none of them keeps the default set above.
				if (PaperKind.A4.ToString().Equals(printout.SelectPaperSize))
				{
					rdo_SelectPaperSizeA4.Checked = true;
				}
				else if (PaperKind.B4.ToString().Equals(printout.SelectPaperSize))
				{
					rdo_SelectPaperSizeB4.Checked = true;
				}
				else if (PaperKind.A3.ToString().Equals(printout.SelectPaperSize))
				{
					rdo_SelectPaperSizeA3.Checked = true;
				}
				if (SortOrder.HachuSha.ToString().Equals(printout.SortOrder))
				{
					rdo_SortOrderHachuSha.Checked = true;
				}
				else if (SortOrder.HappyoDate.ToString().Equals(printout.SortOrder))
				{
					rdo_SortOrderHappyoDate.Checked = true;
				}
				else if (SortOrder.NyusatsuDate.ToString().Equals(printout.SortOrder))
				{
					rdo_SortOrderNyusatsuDate.Checked = true;
				}
				else if (SortOrder.RakusatsuRitsu.ToString().Equals(printout.SortOrder))
				{
					rdo_SortOrderRakusatsuRitsu.Checked = true;
				}
				else if (SortOrder.RakusatsuSha.ToString().Equals(printout.SortOrder))
				{
					rdo_SortOrderRakusatsuSha.Checked = true;
				}
				break;
			}
		}

		/// <summary>
		/// The dialog is given this form and no template. Any list update happens through
		/// UpdateOutputColumnSettingList, and the finally refreshes the buttons afterwards.
		/// </summary>
		private void btn_OutputColumnSettingListAdd_Click(object sender, EventArgs e)
		{
			try
			{
				// The using block disposes the modal dialog even on the early return when
				// Initialize fails.
				using (NewIchiranSetting newIchiranSetting = new NewIchiranSetting())
				{
					if (!newIchiranSetting.Initialize(this, null))
					{
						return;
					}
					newIchiranSetting.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
				return;
			}
			finally
			{
				SetOutputColumnSettingListButtons();
			}
		}

		/// <summary>
		/// Like Add, but passes the selected template; with an empty list nothing opens.
		/// </summary>
		private void btn_OutputColumnSettingListEdit_Click(object sender, EventArgs e)
		{
			if (lst_OutputColumnSettingList.Items.Count == 0)
			{
				return;
			}
			try
			{
				using (NewIchiranSetting newIchiranSetting = new NewIchiranSetting())
				{
					ListGroup targetGroup = (ListGroup)lst_OutputColumnSettingList.SelectedItem;
					if (!newIchiranSetting.Initialize(this, targetGroup))
					{
						return;
					}
					newIchiranSetting.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
				return;
			}
			finally
			{
				SetOutputColumnSettingListButtons();
			}
		}

		/// <summary>
		/// Deletes the selected template after confirmation, removing it from ListGroups.Instance
		/// and saving with an empty path, the same call used for every change to the working
		/// settings.
		/// </summary>
		private void btn_OutputColumnSettingListDelete_Click(object sender, EventArgs e)
		{
			if (lst_OutputColumnSettingList.Items.Count == 0)
			{
				return;
			}
			ListGroup listGroup = (ListGroup)lst_OutputColumnSettingList.SelectedItem;
			if (AbstractCommon.OutputMessageBox(OutputMessage.OutputColumnDelete, listGroup.DisplayName) != DialogResult.Yes)
			{
				return;
			}
			try
			{
				ListGroups listGroups = ListGroups.Instance;
				listGroups.GroupList.Remove(listGroup);
				ListGroups.Write(listGroups, "");
				// Read before Items.Remove, which clears the selection. Example: with 4 items,
				// deleting index 3 selects index 2, the new last item. Deleting index 1 keeps
				// index 1, which now holds the next template.
				int selectedIndex = lst_OutputColumnSettingList.SelectedIndex;
				lst_OutputColumnSettingList.Items.Remove(listGroup);
				if (lst_OutputColumnSettingList.Items.Count != 0)
				{
					if (lst_OutputColumnSettingList.Items.Count <= selectedIndex)
					{
						lst_OutputColumnSettingList.SelectedIndex = lst_OutputColumnSettingList.Items.Count - 1;
					}
					else
					{
						lst_OutputColumnSettingList.SelectedIndex = selectedIndex;
					}
				}
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
				return;
			}
			finally
			{
				SetOutputColumnSettingListButtons();
			}
		}

		/// <summary>
		/// Used from the settings dialogs through this form. A template not yet listed is appended;
		/// a listed one is removed and reinserted at its old index, so the list box re-reads its
		/// DisplayName. In both cases it ends up selected.
		/// </summary>
		public void UpdateOutputColumnSettingList(ListGroup targetGroup)
		{
			int index = lst_OutputColumnSettingList.Items.IndexOf(targetGroup);
			if (index == -1)
			{
				lst_OutputColumnSettingList.Items.Add(targetGroup);
				lst_OutputColumnSettingList.SelectedItem = targetGroup;
				return;
			}
			lst_OutputColumnSettingList.Items.Remove(targetGroup);
			lst_OutputColumnSettingList.Items.Insert(index, targetGroup);
			lst_OutputColumnSettingList.SelectedItem = targetGroup;
		}

		/// <summary>
		/// Same add-or-refresh behaviour as UpdateOutputColumnSettingList, for the group list.
		/// </summary>
		public void UpdateOutputKigyoGroupSettingList(Group targetGroup)
		{
			int index = lst_OutputKigyoGroup.Items.IndexOf(targetGroup);
			if (index == -1)
			{
				lst_OutputKigyoGroup.Items.Add(targetGroup);
				lst_OutputKigyoGroup.SelectedItem = targetGroup;
				return;
			}
			lst_OutputKigyoGroup.Items.Remove(targetGroup);
			lst_OutputKigyoGroup.Items.Insert(index, targetGroup);
			lst_OutputKigyoGroup.SelectedItem = targetGroup;
		}

		/// <summary>
		/// Creates the ichiran report from the chosen paper, sort order and template. When creation
		/// succeeds, it stores the paper and sort under the file's bidding type for
		/// SetIchiranhyoPrintOutParameter to restore later.
		/// </summary>
		private void btn_CreateIchiranHyo_Click(object sender, EventArgs e)
		{
			// The guard sits in its own try, so a refused or failed start returns without reaching
			// the finally that releases the guard.
			try
			{
				if (!ProgramRunningStart())
				{
					return;
				}
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
				return;
			}
			try
			{
				// Starting values only; each branch below overwrites them.
				PaperKind paperKind = PaperKind.A4;
				if (rdo_SelectPaperSizeA4.Checked)
				{
					paperKind = PaperKind.A4;
				}
				else if (rdo_SelectPaperSizeB4.Checked)
				{
					paperKind = PaperKind.B4;
				}
				else if (rdo_SelectPaperSizeA3.Checked)
				{
					paperKind = PaperKind.A3;
				}
				else
				{
					AbstractCommon.OutputMessageBox(OutputMessage.PageSizeNotSelect, (Exception)null);
					return;
				}
				SortOrder sortOrder = SortOrder.HachuSha;
				// sortColumnTitle is the column heading looked up in the template's ListNames to
				// confirm that the sort key is printed.
				string sortColumnTitle = "";
				if (rdo_SortOrderHachuSha.Checked)
				{
					sortOrder = SortOrder.HachuSha;
					sortColumnTitle = "発注者名";
				}
				else if (rdo_SortOrderHappyoDate.Checked)
				{
					sortOrder = SortOrder.HappyoDate;
					sortColumnTitle = "発表日";
				}
				else if (rdo_SortOrderNyusatsuDate.Checked)
				{
					sortOrder = SortOrder.NyusatsuDate;
					sortColumnTitle = "入札日";
				}
				else if (rdo_SortOrderRakusatsuRitsu.Checked)
				{
					sortOrder = SortOrder.RakusatsuRitsu;
					sortColumnTitle = "落札率";
				}
				else if (rdo_SortOrderRakusatsuSha.Checked)
				{
					sortOrder = SortOrder.RakusatsuSha;
					sortColumnTitle = "落札者名";
				}
				else
				{
					AbstractCommon.OutputMessageBox(OutputMessage.PageSizeNotSelect, (Exception)null);
					return;
				}
				ListGroup listGroup = (ListGroup)lst_OutputColumnSettingList.SelectedItem;
				// With no template selected, the message is shown and control falls through to the
				// finally.
				if (listGroup == null)
				{
					AbstractCommon.OutputMessageBox(OutputMessage.OutputColulmnNotSelect, (Exception)null);
				}
				else
				{
					// Exact, case-sensitive string match against the template's column headings.
					bool sortColumnListed = false;
					foreach (string listName in listGroup.ListNames)
					{
						if (sortColumnTitle.Equals(listName))
						{
							sortColumnListed = true;
							break;
						}
					}
					if (!sortColumnListed)
					{
						// Button2 is the default, so pressing Enter answers No and cancels.
						DialogResult answer = MessageBox.Show(string.Format("並び順に指定された「{0}」は出力項目に含まれておりません\nこのまま一覧表を作成してよろしいですか？", sortColumnTitle), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
						if (answer != DialogResult.Yes)
						{
							return;
						}
					}
					ReportCreateIchiranhyo reportCreateIchiranhyo = new ReportCreateIchiranhyo();
					// A failed creation returns before the settings are saved, so only successful
					// runs change the stored options.
					if (reportCreateIchiranhyo.CreateIchiranhyo(this, paperKind, sortOrder, listGroup))
					{
						StatusWrite(OutputMessageExt.GetMessage(OutputMessage.IchiranhyoSuccess));
					}
					else
					{
						StatusWrite(OutputMessageExt.GetMessage(OutputMessage.IchiranhyoFail));
						return;
					}
					CsvNyusatsuSeidoType seidoType = CsvProcess.getInstance().CsvFileType.GetCsvNyusatsuSeidoType();
					IchiranhyoPrintouts printouts = IchiranhyoPrintouts.Instance;
					IchiranhyoPrintout ichiranhyoPrintout = null;
					foreach (IchiranhyoPrintout printout in printouts.IchiranhyoPrintoutList)
					{
						if (seidoType.ToString().Equals(printout.Name))
						{
							ichiranhyoPrintout = printout;
							break;
						}
					}
					if (ichiranhyoPrintout == null)
					{
						ichiranhyoPrintout = new IchiranhyoPrintout(seidoType.ToString());
						printouts.IchiranhyoPrintoutList.Add(ichiranhyoPrintout);
					}
					// Example: a Kekka file printed on B4 sorted by RakusatsuRitsu saves the entry
					// named "Kekka" with SelectPaperSize "B4" and SortOrder "RakusatsuRitsu".
					ichiranhyoPrintout.Format = seidoType.ToString();
					ichiranhyoPrintout.SelectPaperSize = paperKind.ToString();
					ichiranhyoPrintout.SortOrder = sortOrder.ToString();
					IchiranhyoPrintouts.Write(printouts);
				}
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
				return;
			}
			finally
			{
				// Nested try so that an exception while releasing the guard is shown instead of
				// escaping the handler.
				try
				{
					ProgramRunningEnd();
				}
				catch (Exception ex2)
				{
					AbstractCommon.OutputMessageBox(ex2);
				}
			}
		}

		/// <summary>
		/// Same flow as the template Add, using the NewGyoshaSetti dialog and the group list.
		/// </summary>
		private void btn_OutputKigyoGroupAdd_Click(object sender, EventArgs e)
		{
			try
			{
				using (NewGyoshaSetti newGyoshaSetti = new NewGyoshaSetti())
				{
					if (!newGyoshaSetti.Initialize(this, null))
					{
						return;
					}
					newGyoshaSetti.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
				return;
			}
			finally
			{
				SetOutputKigyoGroupButtons();
			}
		}

		/// <summary>
		/// Opens NewGyoshaSetti for the selected group; an empty list returns at once.
		/// </summary>
		private void btn_OutputKigyoGroupEdit_Click(object sender, EventArgs e)
		{
			if (lst_OutputKigyoGroup.Items.Count == 0)
			{
				return;
			}
			try
			{
				using (NewGyoshaSetti newGyoshaSetti = new NewGyoshaSetti())
				{
					Group targetGroup = (Group)lst_OutputKigyoGroup.SelectedItem;
					if (!newGyoshaSetti.Initialize(this, targetGroup))
					{
						return;
					}
					newGyoshaSetti.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
				return;
			}
			finally
			{
				SetOutputKigyoGroupButtons();
			}
		}

		/// <summary>
		/// Same confirm, save and reselect steps as the template delete, applied to Groups.Instance
		/// and lst_OutputKigyoGroup.
		/// </summary>
		private void btn_OutputKigyoGroupDelete_Click(object sender, EventArgs e)
		{
			if (lst_OutputKigyoGroup.Items.Count == 0)
			{
				return;
			}
			Group group = (Group)lst_OutputKigyoGroup.SelectedItem;
			if (AbstractCommon.OutputMessageBox(OutputMessage.KigyoGroupDelete, group.DisplayName) != DialogResult.Yes)
			{
				return;
			}
			try
			{
				Groups groups = Groups.Instance;
				groups.GroupList.Remove(group);
				Groups.Write(groups, "");
				int selectedIndex = lst_OutputKigyoGroup.SelectedIndex;
				lst_OutputKigyoGroup.Items.Remove(group);
				if (lst_OutputKigyoGroup.Items.Count != 0)
				{
					if (lst_OutputKigyoGroup.Items.Count <= selectedIndex)
					{
						lst_OutputKigyoGroup.SelectedIndex = lst_OutputKigyoGroup.Items.Count - 1;
					}
					else
					{
						lst_OutputKigyoGroup.SelectedIndex = selectedIndex;
					}
				}
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
				return;
			}
			finally
			{
				SetOutputKigyoGroupButtons();
			}
		}

		/// <summary>
		/// Takes the running guard, requires a selected group, runs the report and writes a success
		/// or failure status. Exceptions are shown, and the finally releases the guard on every
		/// path, including the missing-group return. The four handlers below follow the same steps
		/// and differ only in report class and name.
		/// </summary>
		private void btn_HachushaBetsuShukeiHyo_Click(object sender, EventArgs e)
		{
			if (!ProgramRunningStart())
			{
				return;
			}
			try
			{
				Group group = (Group)lst_OutputKigyoGroup.SelectedItem;
				if (group == null)
				{
					AbstractCommon.OutputMessageBox(OutputMessage.KigyoGroupNotSelect, (Exception)null);
					return;
				}
				ReportCreateHachushaBetsuShukeiHyo reportCreateHachushaBetsuShukeiHyo = new ReportCreateHachushaBetsuShukeiHyo();
				if (reportCreateHachushaBetsuShukeiHyo.CreateHachushaBetsuShukeiHyo(this, group))
				{
					StatusWrite(OutputMessageExt.GetMessage(OutputMessage.ShukeiHyoSuccess, "発注者別集計表"));
				}
				else
				{
					StatusWrite(OutputMessageExt.GetMessage(OutputMessage.ShukeiHyoFail, "発注者別集計表"));
				}
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
			}
			finally
			{
				ProgramRunningEnd();
			}
		}

		/// <summary>
		/// Same steps as the handler above, for the 発注者グループ別集計表 report.
		/// </summary>
		private void btn_HachushaGroupBetsuShukeiHyo_Click(object sender, EventArgs e)
		{
			if (!ProgramRunningStart())
			{
				return;
			}
			try
			{
				Group group = (Group)lst_OutputKigyoGroup.SelectedItem;
				if (group == null)
				{
					AbstractCommon.OutputMessageBox(OutputMessage.KigyoGroupNotSelect, (Exception)null);
					return;
				}
				ReportCreateHachushaGroupBetsuShukeiHyo reportCreateHachushaGroupBetsuShukeiHyo = new ReportCreateHachushaGroupBetsuShukeiHyo();
				if (reportCreateHachushaGroupBetsuShukeiHyo.CreateHachushaGroupBetsuShukeiHyo(this, group))
				{
					StatusWrite(OutputMessageExt.GetMessage(OutputMessage.ShukeiHyoSuccess, "発注者グループ別集計表"));
				}
				else
				{
					StatusWrite(OutputMessageExt.GetMessage(OutputMessage.ShukeiHyoFail, "発注者グループ別集計表"));
				}
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
			}
			finally
			{
				ProgramRunningEnd();
			}
		}

		/// <summary>
		/// Same steps, for the 年間月別受注応札調べ report.
		/// </summary>
		private void btn_NenkanTsukibetsuJuchuOsatsuShirabe_Click(object sender, EventArgs e)
		{
			if (!ProgramRunningStart())
			{
				return;
			}
			try
			{
				Group group = (Group)lst_OutputKigyoGroup.SelectedItem;
				if (group == null)
				{
					AbstractCommon.OutputMessageBox(OutputMessage.KigyoGroupNotSelect, (Exception)null);
					return;
				}
				ReportCreateNenkanTsukibetsuJuchuOsatsuShirabeShukeiHyo reportCreateNenkanTsukibetsuJuchuOsatsuShirabeShukeiHyo = new ReportCreateNenkanTsukibetsuJuchuOsatsuShirabeShukeiHyo();
				if (reportCreateNenkanTsukibetsuJuchuOsatsuShirabeShukeiHyo.CreateNenkanTsukibetsuJuchuOsatsuShirabeShukeiHyo(this, group))
				{
					StatusWrite(OutputMessageExt.GetMessage(OutputMessage.ShukeiHyoSuccess, "年間月別受注応札調べ"));
				}
				else
				{
					StatusWrite(OutputMessageExt.GetMessage(OutputMessage.ShukeiHyoFail, "年間月別受注応札調べ"));
				}
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
			}
			finally
			{
				ProgramRunningEnd();
			}
		}

		/// <summary>
		/// Same steps, for the 企業別受注物件詳細一覧 report.
		/// </summary>
		private void btn_KigyoBetsuJuchuBukkenDetailList_Click(object sender, EventArgs e)
		{
			if (!ProgramRunningStart())
			{
				return;
			}
			try
			{
				Group group = (Group)lst_OutputKigyoGroup.SelectedItem;
				if (group == null)
				{
					AbstractCommon.OutputMessageBox(OutputMessage.KigyoGroupNotSelect, (Exception)null);
					return;
				}
				ReportCreateKigyoBetsuJuchuBukkenDetailListShukeiHyo reportCreateKigyoBetsuJuchuBukkenDetailListShukeiHyo = new ReportCreateKigyoBetsuJuchuBukkenDetailListShukeiHyo();
				if (reportCreateKigyoBetsuJuchuBukkenDetailListShukeiHyo.CreateKigyoBetsuJuchuBukkenDetailListShukeiHyo(this, group))
				{
					StatusWrite(OutputMessageExt.GetMessage(OutputMessage.ShukeiHyoSuccess, "企業別受注物件詳細一覧"));
				}
				else
				{
					StatusWrite(OutputMessageExt.GetMessage(OutputMessage.ShukeiHyoFail, "企業別受注物件詳細一覧"));
				}
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
			}
			finally
			{
				ProgramRunningEnd();
			}
		}

		/// <summary>
		/// Same steps, for the 工事案件別受注応札一覧 report.
		/// </summary>
		private void btn_KojiAnkenBetsuJuchuOsatsuList_Click(object sender, EventArgs e)
		{
			if (!ProgramRunningStart())
			{
				return;
			}
			try
			{
				Group group = (Group)lst_OutputKigyoGroup.SelectedItem;
				if (group == null)
				{
					AbstractCommon.OutputMessageBox(OutputMessage.KigyoGroupNotSelect, (Exception)null);
					return;
				}
				ReportCreateKojiAnkenBetsuJuchuOsatsuListShukeiHyo reportCreateKojiAnkenBetsuJuchuOsatsuListShukeiHyo = new ReportCreateKojiAnkenBetsuJuchuOsatsuListShukeiHyo();
				if (reportCreateKojiAnkenBetsuJuchuOsatsuListShukeiHyo.CreateKojiAnkenBetsuJuchuOsatsuListShukeiHyo(this, group))
				{
					StatusWrite(OutputMessageExt.GetMessage(OutputMessage.ShukeiHyoSuccess, "工事案件別受注応札一覧"));
				}
				else
				{
					StatusWrite(OutputMessageExt.GetMessage(OutputMessage.ShukeiHyoFail, "工事案件別受注応札一覧"));
				}
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
			}
			finally
			{
				ProgramRunningEnd();
			}
		}

		private void pic_ProgramInformation_Click(object sender, EventArgs e)
		{
			Information information = new Information();
			information.ShowDialog();
		}

		/// <summary>
		/// Each sample button opens one Sample window with a different one of its picture boxes
		/// made visible, and disposes the window after the modal dialog closes.
		/// </summary>
		private void btn_SampleHachushaBetsuShukeiHyo_Click(object sender, EventArgs e)
		{
			Sample sample = new Sample();
			sample.pictureBoxOrdererSample.Visible = true;
			sample.ShowDialog();
			sample.Dispose();
		}

		private void btn_SampleHachushaGroupBetsuShukeiHyo_Click(object sender, EventArgs e)
		{
			Sample sample = new Sample();
			sample.pictureBoxOrdererGroupSample.Visible = true;
			sample.ShowDialog();
			sample.Dispose();
		}

		private void btn_SampleNenkanTsukibetsuJuchuOsatsuShirabe_Click(object sender, EventArgs e)
		{
			Sample sample = new Sample();
			sample.pictureBoxMonthlySample.Visible = true;
			sample.ShowDialog();
			sample.Dispose();
		}

		private void btn_SampleKigyoBetsuJuchuBukkenDetailList_Click(object sender, EventArgs e)
		{
			Sample sample = new Sample();
			sample.pictureBoxCompanySample.Visible = true;
			sample.ShowDialog();
			sample.Dispose();
		}

		private void btn_SampleKojiAnkenBetsuJuchuOsatsuList_Click(object sender, EventArgs e)
		{
			Sample sample = new Sample();
			sample.pictureBoxWorksSample.Visible = true;
			sample.ShowDialog();
			sample.Dispose();
		}

		/// <summary>
		/// Moves the selected template up by removing it and inserting it one index earlier; index
		/// 2 goes to 1, for example. It then reselects it and saves the new order through
		/// writeGroupList. At index 0 or with no selection nothing moves.
		/// </summary>
		private void btn_OutputColumnSettingListUp_Click(object sender, EventArgs e)
		{
			try
			{
				int selectedIndex = lst_OutputColumnSettingList.SelectedIndex;
				if (selectedIndex > 0)
				{
					ListGroup listGroup = (ListGroup)lst_OutputColumnSettingList.SelectedItem;
					lst_OutputColumnSettingList.Items.Remove(listGroup);
					lst_OutputColumnSettingList.Items.Insert(selectedIndex - 1, listGroup);
					lst_OutputColumnSettingList.SelectedItem = listGroup;
					writeGroupList();
				}
				SetOutputColumnSettingListButtons();
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
			}
		}

		/// <summary>
		/// Moves the selected template down one place; the last item and an empty selection are
		/// left as they are.
		/// </summary>
		private void btn_OutputColumnSettingListDown_Click(object sender, EventArgs e)
		{
			try
			{
				int selectedIndex = lst_OutputColumnSettingList.SelectedIndex;
				if (selectedIndex == -1)
				{
					return;
				}
				if (selectedIndex + 1 != lst_OutputColumnSettingList.Items.Count)
				{
					ListGroup listGroup = (ListGroup)lst_OutputColumnSettingList.SelectedItem;
					lst_OutputColumnSettingList.Items.Remove(listGroup);
					lst_OutputColumnSettingList.Items.Insert(selectedIndex + 1, listGroup);
					lst_OutputColumnSettingList.SelectedItem = listGroup;
					writeGroupList();
				}
				SetOutputColumnSettingListButtons();
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
			}
		}

		/// <summary>
		/// Keeps the buttons and the column-count warning in step with the newly selected template.
		/// </summary>
		private void lst_OutputColumnSettingList_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetOutputColumnSettingListButtons();
			CheckListItemsWarning();
		}

		private void writeGroupList()
		{
			// The list box holds only the current file's templates (every Format of its bidding
			// type). Entries not shown there are kept, then the shown ones are appended in their
			// new order. Current-type templates therefore end up after all others in the saved
			// list.
			List<ListGroup> groupList = ListGroups.Instance.GroupList;
			List<ListGroup> list = new List<ListGroup>();
			foreach (ListGroup item in groupList)
			{
				// Contains compares each stored template with the shown entries, which are the
				// objects added from the same GroupList by SetOutputColumnSettingList.
				if (!lst_OutputColumnSettingList.Items.Contains(item))
				{
					list.Add(item);
				}
			}
			foreach (ListGroup item in lst_OutputColumnSettingList.Items)
			{
				list.Add(item);
			}
			// Replaces the singleton's list with the rebuilt one before saving, so later reads see
			// the new order.
			ListGroups.Instance.GroupList = list;
			ListGroups.Write(ListGroups.Instance, "");
		}

		/// <summary>
		/// The group list box holds every stored group, so its order simply becomes the whole saved
		/// list.
		/// </summary>
		private void writeKigyoGroupList()
		{
			List<Group> list = new List<Group>();
			foreach (Group item in lst_OutputKigyoGroup.Items)
			{
				list.Add(item);
			}
			Groups.Instance.GroupList = list;
			Groups.Write(Groups.Instance, "");
		}

		/// <summary>
		/// Dispatches on the item's Text, so the case strings must stay identical to the menu item
		/// texts. The sender passed on is the menu, and those handlers do not use it.
		/// </summary>
		private void menu_OutputColumnSettingList_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			switch (e.ClickedItem.Text)
			{
			case "追加":
				btn_OutputColumnSettingListAdd_Click(sender, new EventArgs());
				break;
			case "編集":
				btn_OutputColumnSettingListEdit_Click(sender, new EventArgs());
				break;
			case "削除":
				btn_OutputColumnSettingListDelete_Click(sender, new EventArgs());
				break;
			case "インポート":
				(sender as ContextMenuStrip).Close();
				LoadOutputColumnSetting();
				break;
			case "エクスポート":
				(sender as ContextMenuStrip).Close();
				SaveOutputColumnSetting();
				break;
			}
		}

		/// <summary>
		/// Shows the alert when the selected template has more columns than the paper allows: over
		/// 15 for A4, over 18 for B4 and over 25 for A3. Example: 17 columns raises the alert on A4
		/// but not on B4. With no template selected the count is 0.
		/// </summary>
		private void CheckListItemsWarning()
		{
			toolStripStatusAlert.Visible = false;
			int columnCount = 0;
			ListGroup listGroup = (ListGroup)lst_OutputColumnSettingList.SelectedItem;
			if (listGroup != null)
			{
				columnCount = listGroup.ListNames.Count;
			}
			if (rdo_SelectPaperSizeA4.Checked)
			{
				if (columnCount > 15)
				{
					toolStripStatusAlert.Visible = true;
				}
			}
			else if (rdo_SelectPaperSizeB4.Checked)
			{
				if (columnCount > 18)
				{
					toolStripStatusAlert.Visible = true;
				}
			}
			else if (rdo_SelectPaperSizeA3.Checked && columnCount > 25)
			{
				toolStripStatusAlert.Visible = true;
			}
		}

		/// <summary>
		/// All three paper radio buttons share this handler. It runs both for the button losing the
		/// check and for the one gaining it, and the result depends only on the final state.
		/// </summary>
		private void rdo_SelectPaperSize_CheckedChanged(object sender, EventArgs e)
		{
			CheckListItemsWarning();
		}

		/// <summary>
		/// Same move-up logic as the template list, saved through writeKigyoGroupList.
		/// </summary>
		private void btn_OutputKigyoGroupUp_Click(object sender, EventArgs e)
		{
			try
			{
				int selectedIndex = lst_OutputKigyoGroup.SelectedIndex;
				if (selectedIndex > 0)
				{
					Group group = (Group)lst_OutputKigyoGroup.SelectedItem;
					lst_OutputKigyoGroup.Items.Remove(group);
					lst_OutputKigyoGroup.Items.Insert(selectedIndex - 1, group);
					lst_OutputKigyoGroup.SelectedItem = group;
					writeKigyoGroupList();
				}
				SetOutputColumnSettingListButtons();
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
			}
		}

		/// <summary>
		/// Same move-down logic as the template list, saved through writeKigyoGroupList.
		/// </summary>
		private void btn_OutputKigyoGroupDown_Click(object sender, EventArgs e)
		{
			try
			{
				int selectedIndex = lst_OutputKigyoGroup.SelectedIndex;
				if (selectedIndex == -1)
				{
					return;
				}
				if (selectedIndex + 1 != lst_OutputKigyoGroup.Items.Count)
				{
					Group group = (Group)lst_OutputKigyoGroup.SelectedItem;
					lst_OutputKigyoGroup.Items.Remove(group);
					lst_OutputKigyoGroup.Items.Insert(selectedIndex + 1, group);
					lst_OutputKigyoGroup.SelectedItem = group;
					writeKigyoGroupList();
				}
				SetOutputColumnSettingListButtons();
			}
			catch (Exception ex)
			{
				AbstractCommon.OutputMessageBox(ex);
			}
		}

		private void lst_OutputKigyoGroup_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetOutputKigyoGroupButtons();
		}

		/// <summary>
		/// Same text-based dispatch as the template menu, for the group list.
		/// </summary>
		private void menu_OutputKigyoGroup_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			switch (e.ClickedItem.Text)
			{
			case "追加":
				btn_OutputKigyoGroupAdd_Click(sender, new EventArgs());
				break;
			case "編集":
				btn_OutputKigyoGroupEdit_Click(sender, new EventArgs());
				break;
			case "削除":
				btn_OutputKigyoGroupDelete_Click(sender, new EventArgs());
				break;
			case "インポート":
				(sender as ContextMenuStrip).Close();
				LoadOutputKigyoListSetting();
				break;
			case "エクスポート":
				(sender as ContextMenuStrip).Close();
				SaveOutputKigyoListSetting();
				break;
			}
		}

		/// <summary>
		/// Exports the whole ListGroups.Instance, including templates of other bidding types that
		/// the list box does not show. Any exception during the write ends in a single generic
		/// failure message.
		/// </summary>
		public void SaveOutputColumnSetting()
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = "Xmlファイル|*.xml|All File|*.*";
			saveFileDialog.FilterIndex = 0;
			saveFileDialog.Title = "一覧表出力項目テンプレート設定ファイルのエクスポート";
			saveFileDialog.OverwritePrompt = true;
			saveFileDialog.FileName = "入札探偵(一覧表出力項目)設定.xml";
			saveFileDialog.RestoreDirectory = true;
			DialogResult result = saveFileDialog.ShowDialog();
			if (result != DialogResult.OK)
			{
				return;
			}
			try
			{
				ListGroups.Write(ListGroups.Instance, saveFileDialog.FileName);
				MessageBox.Show("一覧表出力項目テンプレート設定ファイルをエクスポートしました");
			}
			catch
			{
				MessageBox.Show("ファイルの保存に失敗しました\n出力を確認し再度エクスポートを実施してください");
			}
		}

		/// <summary>
		/// Reads the chosen XML, saves it as the working settings through the empty-path Write, and
		/// rebuilds the template list from ListGroups.Instance. Any exception gives the failure
		/// message and returns false; the menu caller ignores the result.
		/// </summary>
		public bool LoadOutputColumnSetting()
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "Xmlファイル|*.xml|All File|*.*";
			openFileDialog.FilterIndex = 0;
			openFileDialog.Title = "一覧表出力項目テンプレート設定ファイルのインポート";
			openFileDialog.FileName = "入札探偵(一覧表出力項目)設定.xml";
			openFileDialog.RestoreDirectory = true;
			DialogResult result = openFileDialog.ShowDialog();
			if (result != DialogResult.OK)
			{
				return false;
			}
			try
			{
				ListGroups imported = ListGroups.Read(openFileDialog.FileName);
				ListGroups.Write(imported, "");
				SetOutputColumnSettingList();
				MessageBox.Show("一覧表出力項目テンプレート設定ファイルをインポートしました");
				return true;
			}
			catch
			{
				MessageBox.Show("一覧表出力項目テンプレート設定ファイルのインポートに失敗しました\n指定されたファイルを確認し再度インポートを実施してください");
				return false;
			}
		}

		/// <summary>
		/// Exports every stored group to the chosen file; a failed write shows one generic message.
		/// </summary>
		public void SaveOutputKigyoListSetting()
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = "Xmlファイル|*.xml|All File|*.*";
			saveFileDialog.FilterIndex = 0;
			saveFileDialog.Title = "出力企業グループ設定ファイルのエクスポート";
			saveFileDialog.OverwritePrompt = true;
			saveFileDialog.FileName = "入札探偵(出力企業グループ)設定.xml";
			saveFileDialog.RestoreDirectory = true;
			DialogResult result = saveFileDialog.ShowDialog();
			if (result != DialogResult.OK)
			{
				return;
			}
			try
			{
				Groups.Write(Groups.Instance, saveFileDialog.FileName);
				MessageBox.Show("出力企業グループ設定ファイルをエクスポートしました");
			}
			catch
			{
				MessageBox.Show("ファイルの保存に失敗しました\n出力を確認し再度エクスポートを実施してください");
			}
		}

		/// <summary>
		/// Imports groups the same way templates are imported, then rebuilds the group list, which
		/// is filled only while a Kekka file is loaded.
		/// </summary>
		public bool LoadOutputKigyoListSetting()
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "Xmlファイル|*.xml|All File|*.*";
			openFileDialog.FilterIndex = 0;
			openFileDialog.Title = "出力企業グループ設定ファイルのインポート";
			openFileDialog.FileName = "入札探偵(出力企業グループ)設定.xml";
			openFileDialog.RestoreDirectory = true;
			DialogResult result = openFileDialog.ShowDialog();
			if (result != DialogResult.OK)
			{
				return false;
			}
			try
			{
				Groups imported = Groups.Read(openFileDialog.FileName);
				Groups.Write(imported, "");
				SetOutputKigyoGroup();
				MessageBox.Show("出力企業グループ設定ファイルをインポートしました");
				return true;
			}
			catch
			{
				MessageBox.Show("出力企業グループ設定ファイルのインポートに失敗しました\n指定されたファイルを確認し再度インポートを実施してください");
				return false;
			}
		}
	}
}
