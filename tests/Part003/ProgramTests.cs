/*
 * Each test gets its own temporary folder, points the settings environment variables at it and
 * clears the cached setting singletons, so every settings file is read from and written to that
 * folder. Open builds and shows a NewMenu, while Click, Menu and the drag handlers drive it
 * through its non-public event methods by reflection. Dialogs raised during a step are answered by
 * the DialogHelper actions the test passes in, and their texts are checked through Seen. SaveAs
 * fills and saves the template and group editors. The last tests call the CSV parsing and
 * splitting methods directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using 入札探偵;
using static Tests.Part003.DialogHelper;

namespace Tests.Part003
{
	/// <summary>
	/// The program's jobs run through NewMenu as a user runs them
	/// (buttons clicked, dialogs answered by DialogHelper), then the CSV rules they rest on.
	/// Settings files go to a temporary XDG_DATA_HOME (Mono's LocalApplicationData).
	/// </summary>
	public class ProgramTests : IDisposable
	{
		/// <summary>
		/// A fresh Guid in "N" form gives each test instance its own folder, so no saved settings
		/// or CSVs are shared between tests.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "p003_" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// XDG_DATA_HOME points here, and SettingsFile(dataHome, ...) later finds the XML files
		/// that the program saved under it.
		/// </summary>
		readonly string dataHome;

		public ProgramTests()
		{
			dataHome = Path.Combine(dir, "data");
			Directory.CreateDirectory(dataHome);
			// The variables are process-wide, so they hold for every later test until the next
			// constructor sets them again.
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(dir, "config"));
			// Singletons created by an earlier test are still bound to that test's folder;
			// dropping them makes the next Instance read from this one.
			Restart();
		}

		public void Dispose()
		{
			// Dropping the singletons here keeps any instance that refers to the deleted folder
			// from reaching the next test.
			Restart();
			// A file that is still open makes the delete throw IOException; the folder is left
			// behind rather than failing the test.
			try { Directory.Delete(dir, true); } catch (IOException) { }
		}

		/// <summary>Drops the cached settings, so they are read from the files as after a restart.</summary>
		static void Restart()
		{
			ResetStatic(typeof(ListGroups), "_instance");
			ResetStatic(typeof(Groups), "_instance");
			ResetStatic(typeof(IchiranhyoPrintouts), "_instance");
		}

		string Csv(string type, int rows, bool old = false)
		{
			// The name carries type, row count and layout, for example Csv("結果", 2, true) gives
			// "結果2old.csv", so the new- and old-layout files of one test do not overwrite each
			// other.
			string path = Path.Combine(dir, type + rows + (old ? "old" : "") + ".csv");
			TestData.WriteCsv(path, type, rows, old);
			return path;
		}

		static NewMenu Open(string csv = null)
		{
			// With no path the window opens empty, as the file-button test needs; otherwise the
			// path is passed to the constructor, as a file named on the command line.
			NewMenu menu = csv == null ? new NewMenu() : new NewMenu(csv);
			menu.Show();
			// Lets queued window messages run before the test inspects the form.
			Application.DoEvents();
			return menu;
		}

		static string Text(Control form, string name)
		{
			return Get<Control>(form, name).Text;
		}

		/// <summary>
		/// Calling OnClick works for any Control type, including the PictureBox
		/// pic_ProgramInformation, which has no PerformClick.
		/// </summary>
		static void Click(Control form, string control)
		{
			// OnClick raises every handler the designer wired to the control.
			typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(Get<Control>(form, control), new object[] { EventArgs.Empty });
		}

		static void Menu(NewMenu menu, string strip, string item)
		{
			// The handler is found by the name strip + "_ItemClicked", for example
			// "menu_OutputKigyoGroup_ItemClicked", and called directly, so the context menu never
			// has to be opened.
			var e = new ToolStripItemClickedEventArgs(Get<ToolStripItem>(menu, item));
			typeof(NewMenu).GetMethod(strip + "_ItemClicked", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(menu, new object[] { Get<ContextMenuStrip>(menu, strip), e });
		}

		static List<string> Names(ListBox list)
		{
			// GetItemText gives the text the list displays for each item, which the tests compare
			// with template and group names.
			return list.Items.Cast<object>().Select(o => list.GetItemText(o)).ToList();
		}

		/// <summary>Answers a NewIchiranSetting / NewGyoshaSetti dialog: edits, names, saves; closes it if saving refused.</summary>
		static Action<Form> SaveAs<T>(string nameBox, string name, Action<T> edit) where T : Form
		{
			return On<T>(f =>
			{
				// The edit runs before the name is written, because some edits first check the
				// name the dialog opened with ("基本" when editing).
				if (edit != null) edit(f);
				Get<TextBox>(f, nameBox).Text = name;
				bool closing = false;
				// Records whether the close went through; when btn_Save refuses (an empty name),
				// the form stays open.
				f.FormClosing += (s, e) => closing = !e.Cancel;
				Click(f, "btn_Save");
				// An explicit close is needed in that case so the modal dialog returns control to
				// the test.
				if (!closing) f.Close();
			});
		}

		static Action<Form> TemplateDialog(string name, Action<NewIchiranSetting> edit = null)
		{
			return SaveAs("txt_OutputColumnName", name, edit);
		}

		static Action<Form> GroupDialog(string name, Action<NewGyoshaSetti> edit = null)
		{
			return SaveAs("txt_OutputKigyoGroupName", name, edit);
		}

		// ---- load a bidding CSV ----

		[Theory]
		[InlineData("結果", true)]
		[InlineData("指名", false)]
		[InlineData("公告", false)]
		public void CommandLineFileShowsCountDatesAndType(string type, bool summaryTab)
		{
			string csv = Csv(type, 7);
			using (var d = new DialogHelper())
			using (NewMenu menu = Open(csv))
			{
				// A file given at construction is loaded without showing any dialog.
				Assert.Empty(d.Seen);
				Assert.Equal(csv, Text(menu, "txt_FileName"));
				Assert.Equal("7", Text(menu, "txt_DataCount"));
				// Rows are written with dates from NyusatsuBi(0) to NyusatsuBi(6), so the range
				// shows the first and last of the seven rows.
				Assert.Equal(TestData.NyusatsuBi(0).ToString("yyyy/MM/dd"), Text(menu, "txt_InputDateFrom"));
				Assert.Equal(TestData.NyusatsuBi(6).ToString("yyyy/MM/dd"), Text(menu, "txt_InputDateTo"));
				Assert.Equal(type, Text(menu, "lbl_FileType"));
				var tab = Get<TabControl>(menu, "tab_Output");
				Assert.True(tab.Enabled);
				// The summary tab stays selected only for 結果 files; for 指名 and 公告 the selection
				// does not end at index 1.
				tab.SelectedTab = Get<TabPage>(menu, "tabPage_ShukeiHyo");
				Assert.Equal(summaryTab, tab.SelectedIndex == 1);
			}
		}

		[Fact]
		public void FileButtonAndDroppedFileAreLoaded()
		{
			// The two files differ in type and row count, so the assertions can tell which one was
			// loaded last.
			string kekka = Csv("結果", 3), shimei = Csv("指名", 4);
			using (NewMenu menu = Open())
			using (var d = new DialogHelper(FileName(kekka), Press(DialogResult.Yes)))
			{
				Assert.False(Get<TabControl>(menu, "tab_Output").Enabled);
				Click(menu, "btn_FileOpen");
				Assert.Equal(kekka, Text(menu, "txt_FileName"));
				Assert.Equal("結果", Text(menu, "lbl_FileType"));

				// The same DragEventArgs goes to DragEnter and then DragDrop, in the order a real
				// drop raises them, so anything DragEnter sets on it is seen by DragDrop.
				var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { shimei }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
				foreach (string handler in new[] { "NewMenu_DragEnter", "NewMenu_DragDrop" })
					typeof(NewMenu).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, new object[] { menu, drop });
				Assert.Equal(shimei, Text(menu, "txt_FileName"));
				Assert.Equal("4", Text(menu, "txt_DataCount"));
				Assert.Equal("指名", Text(menu, "lbl_FileType"));
				// The open dialog, then the question before the loaded file is replaced.
				Assert.Equal(2, d.Seen.Count);
				// Seen[0] is the open-file dialog; the drop raises only the replace question.
				Assert.Equal(OutputMessage.ChangeReadedFile.GetMessage(), d.Seen[1]);
			}
		}

		[Theory]
		[InlineData(false, "FileNotFound")]
		[InlineData(true, "FileTypeFailed")]
		public void MissingOrForeignFileGivesItsMessageAndEmptyFields(bool exists, string message)
		{
			string path = Path.Combine(dir, "other.csv");
			// A CSV with a foreign header gives FileTypeFailed; no file at all gives FileNotFound.
			if (exists) TestData.WriteText(path, "番号,名前,金額\r\n1,山田,100\r\n");
			// A valid file is loaded first so the test can show that a failed load clears the
			// fields. Yes answers the replace question and OK answers the error message.
			using (NewMenu menu = Open(Csv("結果", 3)))
			using (var d = new DialogHelper(Press(DialogResult.Yes), Press(DialogResult.OK)))
			{
				Assert.False(menu.LoadCsvFile(path));
				Assert.Equal(Parse<OutputMessage>(message).GetMessage(), d.Seen.Last());
				foreach (string field in new[] { "txt_FileName", "txt_DataCount", "txt_InputDateFrom", "txt_InputDateTo" })
					Assert.Equal("", Text(menu, field));
				Assert.False(Get<TabControl>(menu, "tab_Output").Enabled);
			}
		}

		// ---- 一覧表 column templates ----

		[Fact]
		public void TemplatesAreAddedEditedMovedDeletedAndKeptAfterRestart()
		{
			string csv = Csv("結果", 4);
			// The setting holds the default template columns as one comma-separated string.
			string[] defaults = 入札探偵Settings("KekkaIchiranKomoku").Split(',');
			using (NewMenu menu = Open(csv))
			{
				var list = Get<ListBox>(menu, "lst_OutputColumnSettingList");
				using (new DialogHelper(TemplateDialog("基本", f =>
				{
					// The dialog starts with the default columns of the settings on the right, each
					// taken out of the file's columns on the left.
					Assert.Equal(defaults, Get<ListBox>(f, "lst_SelectedOutputColumn").Items.Cast<string>());
					// The left list holds the layout's remaining columns: all 新結果 columns minus
					// the defaults.
					Assert.Equal(CsvTitleType.新結果.GetIchiranFormat().Length - defaults.Length, Get<CheckedListBox>(f, "chk_AllOutputColumn").Items.Count);
					Get<TextBox>(f, "txt_CustomText").Text = "確認欄";
					// The custom text is stored as "●:[確認欄]", as the ListNames assertion below
					// shows.
					Click(f, "btn_AddCustomText");
				}), TemplateDialog("予備")))
				{
					// Each Add click takes the next dialog answer: first 基本, then 予備.
					Click(menu, "btn_OutputColumnSettingListAdd");
					Click(menu, "btn_OutputColumnSettingListAdd");
				}
				Assert.Equal(new[] { "基本", "予備" }, Names(list));
				Assert.Equal(defaults.Concat(new[] { "●:[確認欄]" }), ((ListGroup)list.Items[0]).ListNames);

				// The template added last stays selected, so 予備 is at index 1 and can be moved up.
				Assert.Equal(1, list.SelectedIndex);
				Click(menu, "btn_OutputColumnSettingListUp");
				Assert.Equal(new[] { "予備", "基本" }, Names(list));
				Assert.False(Get<Button>(menu, "btn_OutputColumnSettingListUp").Enabled);

				list.SelectedIndex = 1;
				using (new DialogHelper(TemplateDialog("基本2", f =>
				{
					var chosen = Get<ListBox>(f, "lst_SelectedOutputColumn");
					Assert.Equal("基本", Text(f, "txt_OutputColumnName"));
					chosen.SelectedIndex = 0;
					// Removing the first chosen column puts it back on the left; after the restart
					// the template is expected to be the defaults without their first entry.
					Click(f, "btn_RemoveOutputColumn");
					Assert.Contains(defaults[0], Get<CheckedListBox>(f, "chk_AllOutputColumn").Items.Cast<string>());
				})))
					Click(menu, "btn_OutputColumnSettingListEdit");

				list.SelectedIndex = 0;
				using (var d = new DialogHelper(Press(DialogResult.Yes)))
					Click(menu, "btn_OutputColumnSettingListDelete");
				Assert.Equal(new[] { "基本2" }, Names(list));
			}
			Assert.NotNull(SettingsFile(dataHome, "ListGroups.xml"));

			// Only the saved file can supply the list from here on, so what follows checks
			// persistence.
			Restart();
			using (NewMenu menu = Open(csv))
			{
				var list = Get<ListBox>(menu, "lst_OutputColumnSettingList");
				Assert.Equal(new[] { "基本2" }, Names(list));
				Assert.Equal(defaults.Skip(1).Concat(new[] { "●:[確認欄]" }), ((ListGroup)list.Items[0]).ListNames);
			}
			// A template shows only for files of its bidding type.
			Restart();
			// No template shows for a 公告 file, because each template is kept only for the layout
			// it was made for.
			using (NewMenu menu = Open(Csv("公告", 2)))
				Assert.Empty(Get<ListBox>(menu, "lst_OutputColumnSettingList").Items);
		}

		[Fact]
		public void TemplatesExportImportAndEmptyNameMessage()
		{
			string xml = Path.Combine(dir, "templates.xml");
			using (NewMenu menu = Open(Csv("指名", 3)))
			{
				var list = Get<ListBox>(menu, "lst_OutputColumnSettingList");
				// The empty name is refused with a message (answered OK), and the second Add then
				// saves 指名用.
				using (var d = new DialogHelper(TemplateDialog(""), Press(DialogResult.OK), TemplateDialog("指名用")))
				{
					Click(menu, "btn_OutputColumnSettingListAdd");
					Assert.Equal(OutputMessage.OutputColulmnNoName.GetMessage(), d.Seen[1]);
					Assert.Empty(list.Items);
					Click(menu, "btn_OutputColumnSettingListAdd");
				}
				using (var d = new DialogHelper(FileName(xml), Press(DialogResult.OK)))
					Menu(menu, "menu_OutputColumnSettingList", "mni_OutputColumnSettingListExport");
				Assert.Contains("指名用", File.ReadAllText(xml));

				// The list is emptied first so that the import visibly brings the template back.
				using (new DialogHelper(Press(DialogResult.Yes)))
					Click(menu, "btn_OutputColumnSettingListDelete");
				Assert.Empty(list.Items);

				using (var d = new DialogHelper(FileName(xml), Press(DialogResult.OK)))
				{
					Menu(menu, "menu_OutputColumnSettingList", "mni_OutputColumnSettingListImport");
					Assert.Equal("一覧表出力項目テンプレート設定ファイルをインポートしました", d.Seen[1]);
				}
				Assert.Equal(new[] { "指名用" }, Names(list));
			}
			// An imported template is also written to the program's own settings file.
			Assert.Contains("指名用", File.ReadAllText(SettingsFile(dataHome, "ListGroups.xml")));
		}

		[Fact]
		public void MovingTemplatesOfAnOlderLayoutKeepsEachOnce()
		{
			using (NewMenu menu = Open(Csv("結果", 2)))
			using (new DialogHelper(TemplateDialog("新1"), TemplateDialog("新2")))
			{
				Click(menu, "btn_OutputColumnSettingListAdd");
				Click(menu, "btn_OutputColumnSettingListAdd");
			}
			// The old-layout file opens with the two templates saved while a new-layout file was
			// loaded.
			using (NewMenu menu = Open(Csv("結果", 2, true)))
			{
				var list = Get<ListBox>(menu, "lst_OutputColumnSettingList");
				list.SelectedIndex = 1;
				Click(menu, "btn_OutputColumnSettingListUp");
				Assert.Equal(new[] { "新2", "新1" }, Names(list));
			}
			Restart();
			// Reading GroupList after a restart shows that the saved order holds exactly these two
			// entries, with no duplicates.
			Assert.Equal(new[] { "新2", "新1" }, ListGroups.Instance.GroupList.Select(g => g.Name));
		}

		// ---- company groups ----

		[Fact]
		public void GroupsAreAddedEditedMovedDeletedExportedImportedAndKept()
		{
			string csv = Csv("結果", 6), xml = Path.Combine(dir, "groups.xml");
			using (NewMenu menu = Open(csv))
			{
				var list = Get<ListBox>(menu, "lst_OutputKigyoGroup");
				using (var d = new DialogHelper(GroupDialog(""), Press(DialogResult.OK), GroupDialog("主要", f =>
				{
					var bidders = Get<CheckedListBox>(f, "chk_OsatsuKigyoList");
					// Every bidder of the file, most often named first.
					var counts = CsvProcess.getInstance().CompaniesList;
					// The bidder list is ordered by falling bid count, so counts read in list
					// order must match the counts sorted in descending order.
					Assert.Equal(counts.Values.OrderByDescending(c => c), bidders.Items.Cast<string>().Select(b => counts[b]));
					Assert.Equal(new[] { "鈴木工業", "山田建設" }, bidders.Items.Cast<string>().Take(2));
					bidders.SetItemChecked(0, true);
					bidders.SetItemChecked(1, true);
					Click(f, "btn_OutputKigyo");
					// This text becomes three names: the space and ・ split it, and ＪＶ is removed,
					// giving 新興建設, 大和 and 東和.
					Get<TextBox>(f, "txt_CustomText").Text = "新興建設 大和・東和ＪＶ";
					Click(f, "btn_AddCustomText");
					// Moving the two checked bidders takes them off the left list.
					Assert.Equal(counts.Count - 2, bidders.Items.Count);
					Assert.DoesNotContain("山田建設", bidders.Items.Cast<string>());
				}), GroupDialog("その他", f =>
				{
					Get<CheckedListBox>(f, "chk_OsatsuKigyoList").SetItemChecked(0, true);
					Click(f, "btn_OutputKigyo");
				})))
				{
					Click(menu, "btn_OutputKigyoGroupAdd");
					Assert.Equal(OutputMessage.KigyoGroupNoName.GetMessage(), d.Seen[1]);
					Click(menu, "btn_OutputKigyoGroupAdd");
					Click(menu, "btn_OutputKigyoGroupAdd");
				}
				Assert.Equal(new[] { "主要", "その他" }, Names(list));
				Assert.Equal(new[] { "鈴木工業", "山田建設", "新興建設", "大和", "東和" }, ((入札探偵.Group)list.Items[0]).CompanyNames);

				list.SelectedIndex = 0;
				// Down on the top group swaps it with the one below.
				Click(menu, "btn_OutputKigyoGroupDown");
				Assert.Equal(new[] { "その他", "主要" }, Names(list));

				using (new DialogHelper(GroupDialog("主要2", f =>
				{
					var chosen = Get<ListBox>(f, "lst_OutputKigyo");
					// Index 4 is 東和; moving it up swaps it with 大和, and the saved order after the
					// restart shows that.
					chosen.SelectedIndex = 4;
					Click(f, "btn_MoveUpOutputKigyoGroup");
					Assert.Equal("東和", chosen.Items[3]);
				})))
					Click(menu, "btn_OutputKigyoGroupEdit");

				// The export runs before the delete, so the file still holds both groups, and the
				// later import restores その他 ahead of 主要2.
				using (new DialogHelper(FileName(xml), Press(DialogResult.OK)))
					Menu(menu, "menu_OutputKigyoGroup", "mni_OutputKigyoGroupExport");
				list.SelectedIndex = 0;
				using (new DialogHelper(Press(DialogResult.Yes)))
					Click(menu, "btn_OutputKigyoGroupDelete");
				Assert.Equal(new[] { "主要2" }, Names(list));
			}

			Restart();
			using (NewMenu menu = Open(csv))
			{
				var list = Get<ListBox>(menu, "lst_OutputKigyoGroup");
				Assert.Equal(new[] { "主要2" }, Names(list));
				Assert.Equal(new[] { "鈴木工業", "山田建設", "新興建設", "東和", "大和" }, ((入札探偵.Group)list.Items[0]).CompanyNames);
				using (new DialogHelper(FileName(xml), Press(DialogResult.OK)))
					Menu(menu, "menu_OutputKigyoGroup", "mni_OutputKigyoGroupImport");
				Assert.Equal(new[] { "その他", "主要2" }, Names(list));
			}
			Assert.Contains("その他", File.ReadAllText(SettingsFile(dataHome, "Groups.xml")));
		}

		// ---- sample pictures, information dialog ----

		static Action<Form> Picture(List<string> shown)
		{
			// Records the name of each visible PictureBox that has an image, then closes the
			// sample window.
			return On<Sample>(s =>
			{
				foreach (PictureBox p in s.Controls.OfType<PictureBox>().Where(p => p.Visible && p.Image != null))
					shown.Add(p.Name);
				s.Close();
			});
		}

		[Fact]
		public void SamplesAndInformationDialog()
		{
			var shown = new List<string>();
			string company = null, tel = null, description = null;
			using (NewMenu menu = Open(Csv("結果", 2)))
			{
				using (new DialogHelper(Picture(shown), Picture(shown)))
				{
					// Each sample button opens one Sample window, answered by one Picture action.
					Click(menu, "btn_SampleHachushaBetsuShukeiHyo");
					Click(menu, "btn_SampleKojiAnkenBetsuJuchuOsatsuList");
				}
				using (new DialogHelper(On<Information>(i =>
				{
					company = Text(i, "lbl_CompanyName");
					tel = Text(i, "lbl_CompanyTel");
					Click(i, "btn_HachushaGroupBetsuShukeiHyo");
					description = Text(i, "txt_Information");
					// The second Picture action answers the sample opened from inside the
					// information dialog.
					Click(i, "btn_SampleCreateIchiranHyo");
					Click(i, "btn_Close");
				}), Picture(shown)))
					Click(menu, "pic_ProgramInformation");
			}
			Assert.Equal(new[] { "pictureBoxOrdererSample", "pictureBoxWorksSample", "pictureBoxListSample" }, shown);
			Assert.Equal("サンプル商会", company);
			Assert.Equal("電話番号 : 00-0000-0000", tel);
			Assert.StartsWith("『発注者グループ別集計表』", description);
		}

		// ---- closing while an action runs ----

		[Fact]
		public void ClosingWhileAnActionRunsAsksFirst()
		{
			// Not in a using block, because the test itself checks when the form gets disposed.
			NewMenu menu = Open(Csv("公告", 2));
			Assert.True(menu.ProgramRunningStart());
			using (var d = new DialogHelper(Press(DialogResult.No), Press(DialogResult.Yes)))
			{
				// No keeps the form open and undisposed; the second close, answered Yes, disposes
				// it.
				menu.Close();
				Assert.False(menu.IsDisposed);
				Assert.False(menu.ProgramDispose);
				menu.Close();
				// Both closes showed the same question, so the distinct texts reduce to one.
				Assert.Equal(new[] { OutputMessage.ProcessRunningFormClosing.GetMessage() }, d.Seen.Distinct());
			}
			Assert.True(menu.ProgramDispose);
			Assert.True(menu.IsDisposed);
		}

		// ---- the rules the load rests on ----

		[Theory]
		[InlineData("結果", false, "", "新結果")]
		[InlineData("指名", false, "", "新指名")]
		[InlineData("公告", false, "", "新公告")]
		[InlineData("結果", true, ",,\t", "旧結果")]
		[InlineData("指名", true, ",備考2", "旧指名")]
		[InlineData("公告", true, "", "旧公告")]
		[InlineData("結果", true, "基準", "旧統計")]
		[InlineData("結果", false, "|", "その他")]
		public void HeaderDecidesTheLayout(string type, bool old, string suffix, string expected)
		{
			// "基準" swaps 調査標準価格 for 調査基準価格 (旧統計), "|" puts an extra column in front (その他), and any
			// other suffix is appended, such as ",,\t" or ",備考2", which still leave the old
			// layouts.
			string header = TestData.Header(type, old);
			if (suffix == "基準") header = header.Replace("調査標準価格", "調査基準価格");
			else if (suffix == "|") header = "番号," + header;
			else header += suffix;
			var csv = new CsvProcess();
			Assert.Equal(Parse<CsvTitleType>(expected), csv.CompareTitles(csv.AdjustmentCsvLine(header)));
		}

		[Fact]
		public void LoadJoinsBrokenLinesAndSplitsQuotedFields()
		{
			// The loaded rows must equal TestData.Rows exactly, so any line breaks or quoting that
			// WriteCsv puts in the file must be undone by the load.
			using (Open(Csv("結果", 6)))
				Assert.Equal(TestData.Rows("結果", 6), CsvProcess.getInstance().CsvSplitDatas);
		}

		[Fact]
		public void BiddersCountOncePerNamingWithJvMembersApartAndCountsCut()
		{
			string[][] bidders = {
				new[] { "Ａ建設", "Ｂ工業（2）", "Ｃ組・Ｄ建設ＪＶ" },
				new[] { "Ｃ組・Ｄ建設ＪＶ（1,200）", "Ａ建設", "Ｅ・Ｆ商事" },
				new[] { "Ｂ工業ＪＶ", "Ｃ組、Ｇ技研ＪＶ（３）" } };
			// CSV rows 0 and 1 of two rows, and row 3 of four rows, each take one of the bidder
			// lines above.
			var rows = TestData.Rows("結果", 2).Concat(TestData.Rows("結果", 4).Skip(3)).ToList();
			string path = Path.Combine(dir, "bidders.csv");
			TestData.WriteText(path, TestData.Header("結果") + "\r\n" + string.Join("\r\n",
				rows.Select((r, i) => string.Join(",", r.Take(35).Concat(bidders[i]).Select(v => v.Contains(",") ? "\"" + v + "\"" : v)))) + "\r\n");
			using (Open(path))
			{
				// Ｂ工業 counts 2 (once with "（2）" cut, once from "Ｂ工業ＪＶ"), Ｃ組 counts 3 (in all three
				// rows, as a JV member each time), and "Ｅ・Ｆ商事" stays one name because it has no
				// ＪＶ.
				var expected = new Dictionary<string, int> { { "Ａ建設", 2 }, { "Ｂ工業", 2 }, { "Ｃ組", 3 }, { "Ｄ建設", 2 }, { "Ｅ・Ｆ商事", 1 }, { "Ｇ技研", 1 } };
				Assert.Equal(expected.OrderBy(c => c.Key), CsvProcess.getInstance().CompaniesList.OrderBy(c => c.Key));
			}
		}

		[Fact]
		public void CsvCheckFileDropsEachBracketedPartButNotTheNamesBetween()
		{
			var row = TestData.Rows("結果", 1)[0].Take(35).Select(v => v == "特記事項" ? "" : v).Concat(new[] { "Ａ建設（1）、Ｂ工業（2）" }).ToList();
			string path = Path.Combine(dir, "check.csv");
			TestData.Write(path, "結果", new[] { row }, true);
			// A valid file passes; the empty callback is what CheckFile gets to call.
			Assert.True(入札探偵.Csv.CheckFile(path, () => { }));
			Assert.Equal(new[] { "Ａ建設", "Ｂ工業" }, 入札探偵.Csv.Companies);
		}

		[Theory]
		[InlineData("a,\"b,c\",d", "a|b,c|d")]
		[InlineData("\"\",x,,\"q\"", "|x||q")]
		[InlineData("1,\"1,200,000\"", "1|1,200,000")]
		[InlineData("x,\"open,end", "x|open,end")]
		public void QuotedFieldsKeepTheirCommas(string line, string fields)
		{
			// An empty quoted field gives "", and a quote left open keeps the rest of the line,
			// commas included, as one field.
			Assert.Equal(fields.Split('|'), new CsvProcess().SplitCsvColumns(line));
		}

		[Theory]
		[InlineData("Ａ建設・Ｂ工業ＪＶ、Ｃ組", "New", "Ａ建設|Ｂ工業|Ｃ組")]
		[InlineData("Ａ建設 Ｂ工業", "Old", "Ａ建設|Ｂ工業")]
		[InlineData("Ａ・Ｂ商事", "New", "Ａ・Ｂ商事")]
		[InlineData("ＪＶ技研、、Ｄ社", "New", "ＪＶ技研|Ｄ社")]
		public void TypedNamesSplitAtSeparatorsAndJvMembers(string names, string version, string expected)
		{
			// New splits at 、 and at ・ only within a ＪＶ name, while Old splits at the space. A
			// leading ＪＶ as in "ＪＶ技研" stays, and the empty piece between 、、 is dropped.
			Assert.Equal(expected.Split('|'), Common.SplitOsatsusha(names, Parse<CsvVersionType>(version)));
		}

		static T Parse<T>(string name)
		{
			// Enum values are passed to the theories by name: Mono cannot decode an attribute
			// argument whose enum type lives in the assembly named 入札探偵.
			return (T)Enum.Parse(typeof(T), name);
		}

		static string 入札探偵Settings(string name)
		{
			// The generated Settings class is found by name through reflection, and its static
			// Default property is read with a null target.
			Type settings = typeof(NewMenu).Assembly.GetType("入札探偵.Properties.Settings");
			object value = settings.GetProperty("Default").GetValue(null);
			return (string)settings.GetProperty(name).GetValue(value);
		}
	}
}
