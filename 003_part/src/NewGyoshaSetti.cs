/*
 * A Windows Forms dialog for editing one output company group, which is a name plus an ordered
 * list of company names. InitializeListBox fills the left checked list with bidder companies from
 * the CsvProcess singleton. When a group is being edited, it also loads that group's name and
 * companies into the right list and removes those names from the left list. The add, remove, move
 * and direct-input handlers move names between the two lists and set ChangeData. Save checks the
 * name, its uniqueness and that the list is not empty, then SaveDataCreate writes to the Groups
 * singleton and its file, and the group is passed to the main form. FormClosing asks before
 * discarding changes only when ChangeData and ChangeTextData are both set.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

#endregion

namespace 入札探偵
{
    /// <summary>
    ///     出力企業グループ設定画面クラス
    /// </summary>
    public class NewGyoshaSetti : Form
    {
        /// <summary>
        /// Set by btnClear_Click after a full clear. While it is true, later Clear presses always
        /// take the full-clear branch instead of reverting to TargetGroup.
        /// </summary>
        private bool _allCleared;
        /// <summary>
        /// Set by the list-editing handlers. Reset to false by Initialize, by a successful save and
        /// by a revert in btnClear_Click.
        /// </summary>
        private bool _changeData;

        /// <summary>
        /// Set by any TextChanged on the group name box. This includes the programmatic assignment
        /// in InitializeListBox when the loaded name differs from the current text.
        /// </summary>
        private bool _changeTextData;

        /// <summary>
        /// Null while a new group is being created. SaveDataCreate points it at the new group on
        /// success and resets it to null if saving a new group fails.
        /// </summary>
        private Group _targetGroup;

        public bool AllCleared
        {
            get { return _allCleared; }
            set { _allCleared = value; }
        }

        public bool ChangeData
        {
            get { return _changeData; }
            set { _changeData = value; }
        }

        public bool ChangeTextData
        {
            get { return _changeTextData; }
            set { _changeTextData = value; }
        }

        /// <summary>
        /// The closing prompt uses this property, so it needs both a list change and a name-text
        /// change. Editing only the list does not make it true.
        /// </summary>
        public bool IsChangeData
        {
            get { return ChangeData && ChangeTextData; }
        }

        public Group TargetGroup
        {
            get { return _targetGroup; }
            set { _targetGroup = value; }
        }

        /// <summary>
        /// Captured from CsvProcess when the lists are built, and read again by btn_Save_Click.
        /// </summary>
        private CsvTitleType _csvTitleType;

        public CsvTitleType CsvTitleType
        {
            get { return _csvTitleType; }
            set { _csvTitleType = value; }
        }

        private NewMenu _mainForm;

        public NewMenu MainForm
        {
            get { return _mainForm; }
            set { _mainForm = value; }
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btn_CheckAllUnSelect;
        private System.Windows.Forms.Button btn_CheckAllSelect;
        private System.Windows.Forms.ListBox lst_OutputKigyo;
        private System.Windows.Forms.Label lbl_OutputKigyo;
        private System.Windows.Forms.Label lbl_OsatsuKigyoList;
        private System.Windows.Forms.Button btn_MoveDownOutputKigyoGroup;
        private System.Windows.Forms.Button btn_RemoveOutputKigyo;
        private System.Windows.Forms.Button btn_OutputKigyo;
        private System.Windows.Forms.Button btn_MoveUpOutputKigyoGroup;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.CheckedListBox chk_OsatsuKigyoList;
        private System.Windows.Forms.Label lbl_OutputKigyoGroupName;
        private System.Windows.Forms.TextBox txt_OutputKigyoGroupName;
        private System.Windows.Forms.Button btn_AddCustomText;
        private System.Windows.Forms.TextBox txt_CustomText;
        private System.Windows.Forms.Label lbl_CustomText;
        private System.Windows.Forms.ToolTip ttp_Information;
        private System.Windows.Forms.Button btnClear;

        /// <summary>
        ///     出力企業グループ設定画面クラスのインスタンスを初期化します
        /// </summary>
        public NewGyoshaSetti()
        {
            // Builds the controls and wires every event handler. Initialize must still be called
            // to fill the lists.
            InitializeComponent();
        }

        /// <summary>
        ///     出力企業グループ設定画面を初期化します
        /// </summary>
        /// <param name="menu"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public bool Initialize(NewMenu menu, Group group = null)
        {            
            // Any failure is shown to the user and reported as false instead of being thrown to
            // the caller.
            try
            {
                MainForm = menu;
                //リストボックスを初期化
                InitializeListBox(group);
                //表示フラグオフ
                ChangeData = false;
            }
            catch (Exception err)
            {
                AbstractCommon.OutputMessageBox(err);
                return false;
            }
            return true;
        }
        /// <summary>
        /// LISTBOXを初期化します
        /// </summary>
        /// <param name="group"></param>
        private void InitializeListBox(Group group)
        {
            // Both lists are emptied first because btnClear_Click calls this method again to
            // revert or clear. When group is null, the name text box is left as it is.
            chk_OsatsuKigyoList.Items.Clear();
            lst_OutputKigyo.Items.Clear();
            
            CsvProcess CsvProcess = CsvProcess.getInstance();
            CsvTitleType = CsvProcess.CsvFileType;

            CsvNyusatsuSeidoType CsvNyusatsuSeidoType = CsvTitleTypeExt.GetCsvNyusatsuSeidoType(CsvProcess.CsvFileType);

            //応札企業一覧をセット
            foreach (KeyValuePair<string, int> Comp in (from x in CsvProcess.CompaniesList orderby x.Value select x).Reverse())
            {
                // Names arrive sorted by descending Value: orderby sorts ascending and Reverse
                // flips the result. For example, {A:3, B:5, C:1} gives B, A, C.
                chk_OsatsuKigyoList.Items.Add(Comp.Key);
            }            

            //設定済みのデータをセット
            if (group != null)
            {
                this.txt_OutputKigyoGroupName.Text = group.Name;
                foreach (string CompanyName in group.CompanyNames)
                {
                    lst_OutputKigyo.Items.Add(CompanyName);
                    // Each saved name is removed from the left list so that it appears in only one
                    // list. A saved name that is not among the bidders, such as one typed in by
                    // hand, appears only on the right.
                    int index = chk_OsatsuKigyoList.Items.IndexOf(CompanyName);
                    if (0 <= index)
                    {
                        chk_OsatsuKigyoList.Items.RemoveAt(index);
                    }
                }
                TargetGroup = group;
            }

            //ボタン切り替え
            lst_OutputKigyoButtonChanges();
        }

        /// <summary>
        ///     出力対象業者一つ上げるボタン押下時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">発生したイベント</param>
        private void btn_MoveUpOutputKigyoGroup_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing when the first item (0) or no item (-1) is selected. For example,
                // index 2 is removed and reinserted at 1, and the selection follows the name.
                int index = lst_OutputKigyo.SelectedIndex;
                if (0 < index)
                {
                    string name = (string) lst_OutputKigyo.SelectedItem;

                    //choose the new index
                    lst_OutputKigyo.Items.Remove(name);
                    // Remove deletes the first match by value. This works because the add paths
                    // keep names in the right list unique.
                    lst_OutputKigyo.Items.Insert(index - 1, name);
                    lst_OutputKigyo.SelectedItem = name;
                    //表示フラグオン
                    ChangeData = true;
                }
                //ボタン切り替え
                lst_OutputKigyoButtonChanges();
            }
            catch (Exception err)
            {
                AbstractCommon.OutputMessageBox(err);
            }
        }

        /// <summary>
        ///     出力対象業者一つ下げるボタン押下時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">発生したイベント</param>
        private void btn_MoveDownOutputKigyoGroup_Click(object sender, EventArgs e)
        {
            try
            {
                int index = lst_OutputKigyo.SelectedIndex;
                // No selection means there is nothing to move.
                if (index == -1)
                {
                    return;
                }
                // The last item cannot move down. For example, with 3 items and index 2, 2+1
                // equals 3, so nothing changes.
                if (index + 1 != lst_OutputKigyo.Items.Count)
                {
                    string name = (string) lst_OutputKigyo.SelectedItem;

                    //choose the new index
                    lst_OutputKigyo.Items.Remove(name);
                    lst_OutputKigyo.Items.Insert(index + 1, name);
                    lst_OutputKigyo.SelectedItem = name;
                    //表示フラグオン
                    ChangeData = true;
                }
                //ボタン切り替え
                lst_OutputKigyoButtonChanges();
            }
            catch (Exception err)
            {
                AbstractCommon.OutputMessageBox(err);
            }
        }

        /// <summary>
        ///     応札企業一覧からチェック項目を出力対象業者一覧へコピーします
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">発生したイベント</param>
        private void btn_AddOutputKigyoGroup_Click(object sender, EventArgs e)
        {
            try
            {
                bool dirty = false;
                List<int> removeIndex = new List<int>();
                // CheckedIndices are collected in ascending order and removed later, so the
                // checked collection is not changed while it is being enumerated.
                foreach (int i in chk_OsatsuKigyoList.CheckedIndices)
                {
                    removeIndex.Add(i);
                    string text = (string) chk_OsatsuKigyoList.Items[i];
                    // A checked name that is already on the right is not added twice, but it is
                    // still removed from the left.
                    if (!lst_OutputKigyo.Items.Contains(text))
                    {
                        lst_OutputKigyo.Items.Add(text);
                    }
                    dirty = true;
                }

                //Set the selection index.
                lst_OutputKigyo.SelectedIndex = lst_OutputKigyo.Items.Count - 1;

                //remove all selected items, starting
                //at the highest index number.
                int[] arr = removeIndex.ToArray();
                // Indices are removed from highest to lowest so earlier removals do not shift
                // later ones. For example, with checked 1 and 3, removing 1 first would make the
                // old index 4 sit at 3.
                Array.Reverse(arr);

                foreach (int index in arr)
                {
                    chk_OsatsuKigyoList.Items.RemoveAt(index);
                }

                //ボタン切り替え
                lst_OutputKigyoButtonChanges();

                //表示フラグオン
                if (dirty)
                {
                    ChangeData = true;
                }
            }
            catch (Exception err)
            {
                AbstractCommon.OutputMessageBox(err);
            }
        }

        /// <summary>
        ///     出力対象業者一覧から削除ボタン押下時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">発生したイベント</param>
        private void btb_RemoveOutputKigyoGroup_Click(object sender, EventArgs e)
        {
            try
            {
                int index = lst_OutputKigyo.SelectedIndex;
                if (index == -1)
                {
                    return;
                }
                string name = (string) lst_OutputKigyo.SelectedItem;
                lst_OutputKigyo.Items.Remove(name);
                // Keeps the selection on the item that took the removed item's place. For example,
                // with 3 items, removing index 2 leaves 2 items, so the index drops to 1. Removing
                // the only item gives -1, and nothing is selected.
                if (index >= lst_OutputKigyo.Items.Count)
                {
                    index--;
                }
                if (0 <= index)
                {
                    lst_OutputKigyo.SelectedIndex = index;
                }
                // The name goes back to the end of the left list, not to its sorted position. This
                // includes hand-typed names that were never bidders.
                chk_OsatsuKigyoList.Items.Add(name);
                chk_OsatsuKigyoList.SelectedIndex = chk_OsatsuKigyoList.Items.Count - 1;

                //ボタン切り替え
                lst_OutputKigyoButtonChanges();
                //表示フラグオン
                ChangeData = true;
            }
            catch (Exception err)
            {
                AbstractCommon.OutputMessageBox(err);
            }
        }

        /// <summary>
        ///     終了ボタンを押下時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">発生したイベント</param>
        private void btn_Close_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which may ask about unsaved changes and cancel.
            try
            {
                //終了
                Close();
            }
            catch (Exception err)
            {
                AbstractCommon.OutputMessageBox(err);
            }
        }

        /// <summary>
        ///     保存ボタンを押下時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">発生したイベント</param>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            try
            {
                string OutputKigyoGroupName = this.txt_OutputKigyoGroupName.Text.Trim();
                CsvNyusatsuSeidoType CsvNyusatsuSeidoType = CsvTitleTypeExt.GetCsvNyusatsuSeidoType(CsvTitleType);
                bool bReNameCheck = false;

                // The uniqueness check runs only for a new group or a renamed one. For example,
                // editing group "A" and saving it as "A" skips the check.
                if (TargetGroup != null)
                {
                    if (!OutputKigyoGroupName.Equals(TargetGroup.Name))
                    {
                        bReNameCheck = true;
                    }
                }
                else
                {
                    bReNameCheck = true;
                }

                //出力企業グループ名が、入力されていない場合
                if ("".Equals(OutputKigyoGroupName))
                {
                    AbstractCommon.OutputMessageBox(OutputMessage.KigyoGroupNoName, (Exception) null);
                    return;
                }
                //名称重複チェック
                if (bReNameCheck && !Groups.Instance.CheckDupplicateName(TargetGroup, OutputKigyoGroupName))
                {
                    //別の名前で保存してください
                    AbstractCommon.OutputMessageBox(OutputMessage.KigyoGroupDupplicateName, new object[] {OutputKigyoGroupName});
                    return;
                }
                //出力対象が選ばれていない場合
                if (lst_OutputKigyo.Items.Count == 0)
                {
                    AbstractCommon.OutputMessageBox(OutputMessage.KigyoGroupNoList, (Exception) null);
                    return;
                }
                //保存
                if (!SaveDataCreate())
                {
                    return;
                }
                // At this point TargetGroup refers to the saved group, including a group that was
                // just created.
                MainForm.UpdateOutputKigyoGroupSettingList(TargetGroup);
                //表示フラグオフ
                ChangeData = false;
                //終了する
                Close();
            }
            catch (Exception err)
            {
                AbstractCommon.OutputMessageBox(err);
            }
        }

        /// <summary>
        ///     全て選択ボタンを押下時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">発生したイベント</param>
        private void btn_CheckAllSelect_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the check marks change. Nothing moves until the add button is pressed.
                for (int i = 0; i < chk_OsatsuKigyoList.Items.Count; ++i)
                {
                    chk_OsatsuKigyoList.SetItemChecked(i, true);
                }
            }
            catch (Exception err)
            {
                AbstractCommon.OutputMessageBox(err);
            }
        }

        /// <summary>
        ///     全て解除ボタンを押下時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">発生したイベント</param>
        private void btn_CheckAllUnSelect_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < chk_OsatsuKigyoList.Items.Count; ++i)
                {
                    chk_OsatsuKigyoList.SetItemChecked(i, false);
                }
            }
            catch (Exception err)
            {
                AbstractCommon.OutputMessageBox(err);
            }
        }

        /// <summary>
        ///     出力対象業者リストの件数によりボタンの有効・無効を切り替えます
        /// </summary>
        public void lst_OutputKigyoButtonChanges()
        {
            // Buttons are enabled by item count alone, not by selection. The move and remove
            // handlers check for -1 themselves.
            if (lst_OutputKigyo.Items.Count == 0)
            {
                btn_MoveUpOutputKigyoGroup.Enabled = false;
                btn_MoveDownOutputKigyoGroup.Enabled = false;
                btn_RemoveOutputKigyo.Enabled = false;
            }
            else
            {
                btn_MoveUpOutputKigyoGroup.Enabled = true;
                btn_MoveDownOutputKigyoGroup.Enabled = true;
                btn_RemoveOutputKigyo.Enabled = true;
            }
        }

        private void NewGyoshaSetti_FormClosing(object sender, FormClosingEventArgs e)
        {
            //変更がある場合
            if (IsChangeData)
            {
                // はい：終了する
                // いいえ：終了をキャンセルする
                DialogResult result = AbstractCommon.OutputMessageBox(OutputMessage.DisposeChangeData, (Exception) null);
                // Any answer other than Yes cancels the close and keeps the dialog open.
                if (result != DialogResult.Yes)
                {
                    e.Cancel = true;
                }
            }
        }

        private void txt_OutputKigyoGroupName_TextChanged(object sender, EventArgs e)
        {
            ChangeTextData = true;
        }

        /// <summary>
        ///   出力企業グループ設定を作成する
        /// </summary>
        /// <returns></returns>
        public bool SaveDataCreate()
        {
            // The old name and list reference are kept for rollback. Because the group gets a new
            // list instead of having its list mutated, restoring the reference restores the old
            // contents.
            string name = "";
            List<string> outputKigyoGroupNames = null;
            // 新規作成時
            bool isNew = true;
            // 修正時
            if (TargetGroup != null)
            {
                name = TargetGroup.Name;
                outputKigyoGroupNames = TargetGroup.CompanyNames;
                isNew = false;
            }
            try
            {
                Group group = TargetGroup;
                // For an existing group, the same object is modified in place rather than
                // replaced.
                if (isNew)
                {
                    //出力企業グループ設定を作成
                    group = new Group(this.txt_OutputKigyoGroupName.Text.Trim());
                }
                //出力対象の企業を処理
                List<string> datas = new List<string>();
                // The right list's order becomes the saved company order.
                foreach (string dataTag in lst_OutputKigyo.Items)
                {
                    datas.Add(dataTag);
                }
                group.Name = this.txt_OutputKigyoGroupName.Text.Trim();
                group.CompanyNames = datas;

                // A new group is added to the Groups list before writing, so it is included in the
                // written file.
                if (isNew)
                {
                    //出力企業グループ設定を設定
                    TargetGroup = group;
                    //出力企業グループ設定一覧へ登録
                    Groups.Instance.GroupList.Add(group);
                }

                //出力企業グループ設定一覧から設定ファイルを作成する
                Groups.Write(Groups.Instance, "");
            }
            catch (Exception err)
            {
                AbstractCommon.OutputMessageBox(err);
                // On failure, an existing group gets its old name and list back, and a new group
                // is taken out of Groups again. The caller then sees false.
                if (!isNew)
                {
                    TargetGroup.Name = name;
                    TargetGroup.CompanyNames = outputKigyoGroupNames;
                }
                else
                {
                    Groups.Instance.GroupList.Remove(TargetGroup);
                    TargetGroup = null;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// direct input
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_AddCustomText_Click(object sender, EventArgs e)
        {
            // Text made only of spaces is rejected before any splitting.
            if ("".Equals(this.txt_CustomText.Text.Trim()))
            {
                AbstractCommon.OutputMessageBox(OutputMessage.KigyoGroupCustomTextNoInput, (Exception) null);
                return;
            }
            try
            {
                // Common.SplitOsatsusha may return several names from one entry, depending on the
                // CSV version type. Each name not already on the right is appended, and the
                // selection moves to it.
                string[] targetCompanies = Common.SplitOsatsusha(this.txt_CustomText.Text.Trim(), CsvTitleTypeExt.GetCsvVersionType(CsvProcess.getInstance().CsvFileType));
                foreach (string targetCompany in targetCompanies)
                {
                    if(lst_OutputKigyo.Items.IndexOf(targetCompany) == -1)
                    {
                        lst_OutputKigyo.Items.Add(targetCompany);
                        lst_OutputKigyo.SelectedIndex = lst_OutputKigyo.Items.Count - 1;
                    }
                    // A typed name that matches a bidder is removed from the left so it does not
                    // appear in both lists.
                    int index = chk_OsatsuKigyoList.Items.IndexOf(targetCompany);
                    if (index != -1)
                    {
                        chk_OsatsuKigyoList.Items.Remove(targetCompany);
                    }
                }
                //ボタン切り替え
                lst_OutputKigyoButtonChanges();
                // The input box is cleared only after every name has been processed without an
                // exception.
                this.txt_CustomText.Text = "";
                this.ChangeData = true;
            }
            catch (Exception ex)
            {
                AbstractCommon.OutputMessageBox(ex);
            }
        }
        /// <summary>
        /// clear screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, EventArgs e)
        {
            // When the right list is empty, Clear does nothing, even if the name box has text.
            if(lst_OutputKigyo.Items.Count == 0)
            {
                return;
            }
            // Revert branch: an existing group has list changes and no full clear has happened.
            // Unsaved edits never touch TargetGroup, so reloading from it restores the last saved
            // state. Otherwise, a full clear rebuilds the left list and empties the right, while
            // TargetGroup stays set.
            if(ChangeData&&TargetGroup!=null&&(!AllCleared))
            {
                DialogResult rslt = MessageBox.Show("修正をもとに戻します\nよろしいでしょうか？", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (rslt == DialogResult.Yes)
                {
                    // The form is disabled while the lists are rebuilt and enabled again
                    // afterwards.
                    this.Enabled = false;
                    InitializeListBox(this.TargetGroup);
                    this.Enabled = true;
                    ChangeData = false;
                }
            }
            else
            {
                DialogResult rslt = MessageBox.Show("全てをクリアします\nよろしいでしょうか？", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (rslt == DialogResult.Yes)
                {
                    this.Enabled = false;
                    InitializeListBox(null);
                    this.Enabled = true;
                    // From now on, Clear offers only the full clear. ChangeData is left as it was.
                    AllCleared = true;
                }
            }
        }

        /// <summary>
        ///     使用中のリソースをすべてクリーンアップします
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the container that owns the tooltip before the base form is disposed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls and wires the handlers. btn_OutputKigyo triggers the add handler
        /// and btn_RemoveOutputKigyo triggers the remove handler. The name box is limited to 128
        /// characters, and the FormClosing handler is attached.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewGyoshaSetti));
            this.btn_CheckAllUnSelect = new System.Windows.Forms.Button();
            this.btn_CheckAllSelect = new System.Windows.Forms.Button();
            this.lst_OutputKigyo = new System.Windows.Forms.ListBox();
            this.lbl_OutputKigyo = new System.Windows.Forms.Label();
            this.lbl_OsatsuKigyoList = new System.Windows.Forms.Label();
            this.btn_Close = new System.Windows.Forms.Button();
            this.chk_OsatsuKigyoList = new System.Windows.Forms.CheckedListBox();
            this.lbl_OutputKigyoGroupName = new System.Windows.Forms.Label();
            this.txt_OutputKigyoGroupName = new System.Windows.Forms.TextBox();
            this.txt_CustomText = new System.Windows.Forms.TextBox();
            this.lbl_CustomText = new System.Windows.Forms.Label();
            this.btn_MoveDownOutputKigyoGroup = new System.Windows.Forms.Button();
            this.btn_RemoveOutputKigyo = new System.Windows.Forms.Button();
            this.btn_AddCustomText = new System.Windows.Forms.Button();
            this.btn_OutputKigyo = new System.Windows.Forms.Button();
            this.btn_MoveUpOutputKigyoGroup = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.ttp_Information = new System.Windows.Forms.ToolTip(this.components);
            this.btnClear = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_CheckAllUnSelect
            // 
            this.btn_CheckAllUnSelect.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn_CheckAllUnSelect.Location = new System.Drawing.Point(114, 340);
            this.btn_CheckAllUnSelect.Name = "btn_CheckAllUnSelect";
            this.btn_CheckAllUnSelect.Size = new System.Drawing.Size(78, 24);
            this.btn_CheckAllUnSelect.TabIndex = 5;
            this.btn_CheckAllUnSelect.TabStop = false;
            this.btn_CheckAllUnSelect.Text = "全て解除";
            this.ttp_Information.SetToolTip(this.btn_CheckAllUnSelect, "全ての企業からチェックを外します");
            this.btn_CheckAllUnSelect.UseVisualStyleBackColor = true;
            this.btn_CheckAllUnSelect.Click += new System.EventHandler(this.btn_CheckAllUnSelect_Click);
            // 
            // btn_CheckAllSelect
            // 
            this.btn_CheckAllSelect.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn_CheckAllSelect.Location = new System.Drawing.Point(12, 340);
            this.btn_CheckAllSelect.Name = "btn_CheckAllSelect";
            this.btn_CheckAllSelect.Size = new System.Drawing.Size(78, 24);
            this.btn_CheckAllSelect.TabIndex = 4;
            this.btn_CheckAllSelect.TabStop = false;
            this.btn_CheckAllSelect.Text = "全て選択";
            this.ttp_Information.SetToolTip(this.btn_CheckAllSelect, "全ての企業のチェックを付けます");
            this.btn_CheckAllSelect.UseVisualStyleBackColor = true;
            this.btn_CheckAllSelect.Click += new System.EventHandler(this.btn_CheckAllSelect_Click);
            // 
            // lst_OutputKigyo
            // 
            this.lst_OutputKigyo.FormattingEnabled = true;
            this.lst_OutputKigyo.ItemHeight = 16;
            this.lst_OutputKigyo.Location = new System.Drawing.Point(290, 74);
            this.lst_OutputKigyo.Name = "lst_OutputKigyo";
            this.lst_OutputKigyo.Size = new System.Drawing.Size(180, 356);
            this.lst_OutputKigyo.TabIndex = 12;
            // 
            // lbl_OutputKigyo
            // 
            this.lbl_OutputKigyo.AutoSize = true;
            this.lbl_OutputKigyo.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl_OutputKigyo.Location = new System.Drawing.Point(287, 50);
            this.lbl_OutputKigyo.Name = "lbl_OutputKigyo";
            this.lbl_OutputKigyo.Size = new System.Drawing.Size(117, 16);
            this.lbl_OutputKigyo.TabIndex = 11;
            this.lbl_OutputKigyo.Text = "出力対象の企業";
            // 
            // lbl_OsatsuKigyoList
            // 
            this.lbl_OsatsuKigyoList.AutoSize = true;
            this.lbl_OsatsuKigyoList.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl_OsatsuKigyoList.Location = new System.Drawing.Point(9, 50);
            this.lbl_OsatsuKigyoList.Name = "lbl_OsatsuKigyoList";
            this.lbl_OsatsuKigyoList.Size = new System.Drawing.Size(104, 16);
            this.lbl_OsatsuKigyoList.TabIndex = 2;
            this.lbl_OsatsuKigyoList.Text = "応札企業一覧";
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
            // chk_OsatsuKigyoList
            // 
            this.chk_OsatsuKigyoList.CheckOnClick = true;
            this.chk_OsatsuKigyoList.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chk_OsatsuKigyoList.FormattingEnabled = true;
            this.chk_OsatsuKigyoList.Location = new System.Drawing.Point(12, 74);
            this.chk_OsatsuKigyoList.Name = "chk_OsatsuKigyoList";
            this.chk_OsatsuKigyoList.Size = new System.Drawing.Size(180, 256);
            this.chk_OsatsuKigyoList.TabIndex = 3;
            // 
            // lbl_OutputKigyoGroupName
            // 
            this.lbl_OutputKigyoGroupName.AutoSize = true;
            this.lbl_OutputKigyoGroupName.Location = new System.Drawing.Point(9, 12);
            this.lbl_OutputKigyoGroupName.Name = "lbl_OutputKigyoGroupName";
            this.lbl_OutputKigyoGroupName.Size = new System.Drawing.Size(138, 16);
            this.lbl_OutputKigyoGroupName.TabIndex = 0;
            this.lbl_OutputKigyoGroupName.Text = "出力企業グループ名";
            // 
            // txt_OutputKigyoGroupName
            // 
            this.txt_OutputKigyoGroupName.Location = new System.Drawing.Point(156, 9);
            this.txt_OutputKigyoGroupName.MaxLength = 128;
            this.txt_OutputKigyoGroupName.Name = "txt_OutputKigyoGroupName";
            this.txt_OutputKigyoGroupName.Size = new System.Drawing.Size(314, 23);
            this.txt_OutputKigyoGroupName.TabIndex = 1;
            this.txt_OutputKigyoGroupName.TextChanged += new System.EventHandler(this.txt_OutputKigyoGroupName_TextChanged);
            // 
            // txt_CustomText
            // 
            this.txt_CustomText.Location = new System.Drawing.Point(12, 407);
            this.txt_CustomText.Name = "txt_CustomText";
            this.txt_CustomText.Size = new System.Drawing.Size(180, 23);
            this.txt_CustomText.TabIndex = 9;
            // 
            // lbl_CustomText
            // 
            this.lbl_CustomText.AutoSize = true;
            this.lbl_CustomText.Location = new System.Drawing.Point(9, 388);
            this.lbl_CustomText.Name = "lbl_CustomText";
            this.lbl_CustomText.Size = new System.Drawing.Size(145, 16);
            this.lbl_CustomText.TabIndex = 8;
            this.lbl_CustomText.Text = "手入力で企業を追加";
            // 
            // btn_MoveDownOutputKigyoGroup
            // 
            this.btn_MoveDownOutputKigyoGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_MoveDownOutputKigyoGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_MoveDownOutputKigyoGroup.Image = global::入札探偵.Properties.Resources._112_DownArrowShort_Green_24x24_72;
            this.btn_MoveDownOutputKigyoGroup.Location = new System.Drawing.Point(476, 112);
            this.btn_MoveDownOutputKigyoGroup.Name = "btn_MoveDownOutputKigyoGroup";
            this.btn_MoveDownOutputKigyoGroup.Size = new System.Drawing.Size(32, 32);
            this.btn_MoveDownOutputKigyoGroup.TabIndex = 14;
            this.btn_MoveDownOutputKigyoGroup.TabStop = false;
            this.ttp_Information.SetToolTip(this.btn_MoveDownOutputKigyoGroup, "選択されている出力対象の企業の\r\n順番を下に移動します");
            this.btn_MoveDownOutputKigyoGroup.UseVisualStyleBackColor = true;
            this.btn_MoveDownOutputKigyoGroup.Click += new System.EventHandler(this.btn_MoveDownOutputKigyoGroup_Click);
            // 
            // btn_RemoveOutputKigyo
            // 
            this.btn_RemoveOutputKigyo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_RemoveOutputKigyo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_RemoveOutputKigyo.Image = global::入札探偵.Properties.Resources._112_LeftArrowLong_Green_32x32_72;
            this.btn_RemoveOutputKigyo.Location = new System.Drawing.Point(198, 202);
            this.btn_RemoveOutputKigyo.Name = "btn_RemoveOutputKigyo";
            this.btn_RemoveOutputKigyo.Size = new System.Drawing.Size(86, 36);
            this.btn_RemoveOutputKigyo.TabIndex = 7;
            this.btn_RemoveOutputKigyo.TabStop = false;
            this.ttp_Information.SetToolTip(this.btn_RemoveOutputKigyo, "右側にある出力対象の企業より\r\n選択されている企業を\r\n集計表の出力対象から除外します");
            this.btn_RemoveOutputKigyo.UseVisualStyleBackColor = true;
            this.btn_RemoveOutputKigyo.Click += new System.EventHandler(this.btb_RemoveOutputKigyoGroup_Click);
            // 
            // btn_AddCustomText
            // 
            this.btn_AddCustomText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_AddCustomText.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_AddCustomText.Image = global::入札探偵.Properties.Resources._112_RightArrowLong_Green_48x48_72;
            this.btn_AddCustomText.Location = new System.Drawing.Point(198, 382);
            this.btn_AddCustomText.Name = "btn_AddCustomText";
            this.btn_AddCustomText.Size = new System.Drawing.Size(86, 48);
            this.btn_AddCustomText.TabIndex = 10;
            this.btn_AddCustomText.TabStop = false;
            this.ttp_Information.SetToolTip(this.btn_AddCustomText, "出力対象の企業に手入力で企業名を追加します");
            this.btn_AddCustomText.UseVisualStyleBackColor = true;
            this.btn_AddCustomText.Click += new System.EventHandler(this.btn_AddCustomText_Click);
            // 
            // btn_OutputKigyo
            // 
            this.btn_OutputKigyo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OutputKigyo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_OutputKigyo.Image = global::入札探偵.Properties.Resources._112_RightArrowLong_Green_48x48_72;
            this.btn_OutputKigyo.Location = new System.Drawing.Point(199, 148);
            this.btn_OutputKigyo.Name = "btn_OutputKigyo";
            this.btn_OutputKigyo.Size = new System.Drawing.Size(86, 48);
            this.btn_OutputKigyo.TabIndex = 6;
            this.btn_OutputKigyo.TabStop = false;
            this.ttp_Information.SetToolTip(this.btn_OutputKigyo, "左側にある応札企業一覧のうち\r\nチェックされている企業を\r\n集計表の出力対象へ加えます\r\n");
            this.btn_OutputKigyo.UseVisualStyleBackColor = true;
            this.btn_OutputKigyo.Click += new System.EventHandler(this.btn_AddOutputKigyoGroup_Click);
            // 
            // btn_MoveUpOutputKigyoGroup
            // 
            this.btn_MoveUpOutputKigyoGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_MoveUpOutputKigyoGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_MoveUpOutputKigyoGroup.Image = global::入札探偵.Properties.Resources._112_UpArrowShort_Green_24x24_72;
            this.btn_MoveUpOutputKigyoGroup.Location = new System.Drawing.Point(476, 74);
            this.btn_MoveUpOutputKigyoGroup.Name = "btn_MoveUpOutputKigyoGroup";
            this.btn_MoveUpOutputKigyoGroup.Size = new System.Drawing.Size(32, 32);
            this.btn_MoveUpOutputKigyoGroup.TabIndex = 13;
            this.btn_MoveUpOutputKigyoGroup.TabStop = false;
            this.ttp_Information.SetToolTip(this.btn_MoveUpOutputKigyoGroup, "選択されている出力対象の企業の\r\n順番を上に移動します");
            this.btn_MoveUpOutputKigyoGroup.UseVisualStyleBackColor = true;
            this.btn_MoveUpOutputKigyoGroup.Click += new System.EventHandler(this.btn_MoveUpOutputKigyoGroup_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Save.BackColor = System.Drawing.Color.LightGreen;
            this.btn_Save.Font = new System.Drawing.Font("メイリオ", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn_Save.Image = global::入札探偵.Properties.Resources.base_floppydisk_32;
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
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.BackColor = System.Drawing.SystemColors.Control;
            this.btnClear.Location = new System.Drawing.Point(530, 51);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(82, 36);
            this.btnClear.TabIndex = 17;
            this.btnClear.Text = "クリア";
            this.btnClear.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // NewGyoshaSetti
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(624, 442);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.lbl_CustomText);
            this.Controls.Add(this.lbl_OutputKigyoGroupName);
            this.Controls.Add(this.txt_CustomText);
            this.Controls.Add(this.txt_OutputKigyoGroupName);
            this.Controls.Add(this.btn_CheckAllUnSelect);
            this.Controls.Add(this.btn_CheckAllSelect);
            this.Controls.Add(this.lst_OutputKigyo);
            this.Controls.Add(this.lbl_OutputKigyo);
            this.Controls.Add(this.lbl_OsatsuKigyoList);
            this.Controls.Add(this.btn_MoveDownOutputKigyoGroup);
            this.Controls.Add(this.btn_RemoveOutputKigyo);
            this.Controls.Add(this.btn_AddCustomText);
            this.Controls.Add(this.btn_OutputKigyo);
            this.Controls.Add(this.btn_MoveUpOutputKigyoGroup);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.btn_Save);
            this.Controls.Add(this.chk_OsatsuKigyoList);
            this.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewGyoshaSetti";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "入札探偵 - 出力企業グループ設定";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NewGyoshaSetti_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
