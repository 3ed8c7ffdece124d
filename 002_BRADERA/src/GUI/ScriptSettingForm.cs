/*
 * Shows the scripts that a ScriptLoader finds in a checkable list, and lets the user add, delete,
 * reload and open them or open the script folder, then save which ones are checked. The
 * constructor stops the running scripts, and the Closing handler starts them again and saves the
 * window bounds, so the dialog edits scripts only while they are stopped. Added files are copied
 * by a shell copy into the Script folder under the startup path, and each change on disk is
 * followed by a full reload of the list. The list font and colours follow three setting events.
 */
#region Imports
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using BRADERA.Script;
using BRADERA.DOC;
using ShellLib;
#endregion


namespace BRADERA.GUI
{
    /// <summary>
    /// Dialog for choosing which scripts run; its list items are ScriptViewItem objects that save
    /// their own check state and can delete or open their script.
    /// </summary>
    public class ScriptSettingForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ImageList imageList3;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CanncelBtn;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Label label2;
        private GroupBox groupBox1;
        private Label label3;
        private ListView ScriptView;
        /// <summary>
        /// Supplies the setting events, the script boot manager and each ScriptViewItem.
        /// </summary>
        private App app;
        private ToolBarButton tbAddScriptBtn;
        private ToolBarButton tbDeleteScriptBtn;
        private ToolBarButton tbReLoadBtn;
        private ToolBarButton toolBarButton4;
        private ToolBarButton tbOpenFolderBtn;
        private ContextMenu mnuScriptList;
        private MenuItem mnuAddScript;
        private MenuItem mnuDeleteScript;
        private MenuItem menuItem2;
        private MenuItem mnuOpenScript;
        private ToolBarButton tbOpenScript;
        /// <summary>
        /// Built once per dialog; every add, delete or reload calls its Load again through
        /// InitializeList.
        /// </summary>
        private ScriptLoader loader;

		#region Constructor
        /// <summary>
        /// ScriptSettingFormクラスのコンストラクタです。
		/// </summary>
        public ScriptSettingForm(App app)
        {
            // Must run first, because InitializeList fills ScriptView, which is created here.
            InitializeComponent();
            this.app = app;
            // Scripts stay stopped while this dialog is open. Closing it, by any path, starts
            // them again.
            this.app.ScriptBootMgr.StopScript();
            // The loader has to exist before InitializeList, which calls its Load.
            this.loader = new ScriptLoader(app);
            InitializeList();
            // The same handler serves all three events and reapplies the font and both colours
            // each time, whichever one changed.
            this.app.Setting.OnMsgFont += new SettingManager.SettingChangeEvent(OnOptionChanged);
            this.app.Setting.OnPMFontColor += new SettingManager.SettingChangeEvent(OnOptionChanged);
            this.app.Setting.OnPMBackColor += new SettingManager.SettingChangeEvent(OnOptionChanged);
        }
        /// <summary>
        /// Optionが変更された場合イベント
        /// </summary>
        private void OnOptionChanged(){
            // The colour settings are packed ARGB integers, so they pass through Color.FromArgb.
            this.ScriptView.Font = this.app.Setting.PMFont;
            this.ScriptView.ForeColor = Color.FromArgb(this.app.Setting.PMFontColor);
            this.ScriptView.BackColor = Color.FromArgb(this.app.Setting.PMBackColor);
        }
		#endregion

		#region Methods
        /// <summary>
        /// ロードしたスクリプト情報をリストに表示する
        /// </summary>
        internal void InitializeList()
       {
            // Rebuilds the whole list from disk; if Load returns null the current items are left
            // as they were.
            ScriptItem[] si = this.loader.Load();
            if(si != null){
                // BeginUpdate and EndUpdate wrap the clear and refill so the list redraws once
                // rather than once per item.
                ScriptView.BeginUpdate();
                ScriptView.Items.Clear();
                for (int i = 0; i < si.Length; i++)
                {
                    // The list sorts ascending, so items do not keep the loader's order.
                    ScriptView.Items.Add(new ScriptViewItem(si[i], app));
                }
                ScriptView.EndUpdate();
            }
        }
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ScriptSettingForm));
            this.ScriptView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.mnuScriptList = new System.Windows.Forms.ContextMenu();
            this.mnuAddScript = new System.Windows.Forms.MenuItem();
            this.mnuDeleteScript = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnuOpenScript = new System.Windows.Forms.MenuItem();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.tbAddScriptBtn = new System.Windows.Forms.ToolBarButton();
            this.tbOpenScript = new System.Windows.Forms.ToolBarButton();
            this.tbDeleteScriptBtn = new System.Windows.Forms.ToolBarButton();
            this.tbReLoadBtn = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.tbOpenFolderBtn = new System.Windows.Forms.ToolBarButton();
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.OKBtn = new System.Windows.Forms.Button();
            this.CanncelBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScriptView
            // 
            this.ScriptView.AllowDrop = true;
            this.ScriptView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ScriptView.CheckBoxes = true;
            this.ScriptView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.ScriptView.ContextMenu = this.mnuScriptList;
            this.ScriptView.FullRowSelect = true;
            this.ScriptView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ScriptView.HideSelection = false;
            this.ScriptView.Location = new System.Drawing.Point(-1, 107);
            this.ScriptView.MultiSelect = false;
            this.ScriptView.Name = "ScriptView";
            this.ScriptView.Size = new System.Drawing.Size(415, 157);
            this.ScriptView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.ScriptView.TabIndex = 0;
            this.ScriptView.View = System.Windows.Forms.View.Details;
            this.ScriptView.SizeChanged += new System.EventHandler(this.ScriptView_SizeChanged);
            this.ScriptView.DoubleClick += new System.EventHandler(this.ScriptView_DoubleClick);
            this.ScriptView.DragDrop += new System.Windows.Forms.DragEventHandler(this.ScriptView_DragDrop);
            this.ScriptView.DragEnter += new System.Windows.Forms.DragEventHandler(this.ScriptView_DragEnter);
            this.ScriptView.SelectedIndexChanged += new System.EventHandler(this.ScriptView_SelectedIndexChanged);
            this.ScriptView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ScriptView_ItemCheck);
            // 
            // mnuScriptList
            // 
            this.mnuScriptList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuAddScript,
            this.mnuDeleteScript,
            this.menuItem2,
            this.mnuOpenScript});
            this.mnuScriptList.Popup += new System.EventHandler(this.mnuScriptList_Popup);
            // 
            // mnuAddScript
            // 
            this.mnuAddScript.Index = 0;
            this.mnuAddScript.Text = "スプリプトの追加(&A)";
            this.mnuAddScript.Click += new System.EventHandler(this.mnuAddScript_Click);
            // 
            // mnuDeleteScript
            // 
            this.mnuDeleteScript.Enabled = false;
            this.mnuDeleteScript.Index = 1;
            this.mnuDeleteScript.Text = "スクリプトの削除(&D)";
            this.mnuDeleteScript.Click += new System.EventHandler(this.mnuDeleteScript_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 2;
            this.menuItem2.Text = "-";
            // 
            // mnuOpenScript
            // 
            this.mnuOpenScript.Enabled = false;
            this.mnuOpenScript.Index = 3;
            this.mnuOpenScript.Text = "スクリプトエディタで開く(&E)";
            this.mnuOpenScript.Click += new System.EventHandler(this.mnuOpenScript_Click);
            // 
            // toolBar1
            // 
            this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbAddScriptBtn,
            this.tbOpenScript,
            this.tbDeleteScriptBtn,
            this.tbReLoadBtn,
            this.toolBarButton4,
            this.tbOpenFolderBtn});
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.ImageList = this.imageList3;
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(416, 25);
            this.toolBar1.TabIndex = 1;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // tbAddScriptBtn
            // 
            this.tbAddScriptBtn.ImageIndex = 8;
            this.tbAddScriptBtn.ToolTipText = "スクリプトを追加します。";
            // 
            // tbOpenScript
            // 
            this.tbOpenScript.Enabled = false;
            this.tbOpenScript.ImageIndex = 4;
            this.tbOpenScript.ToolTipText = "スクリプトエディタで開きます。";
            // 
            // tbDeleteScriptBtn
            // 
            this.tbDeleteScriptBtn.Enabled = false;
            this.tbDeleteScriptBtn.ImageIndex = 6;
            this.tbDeleteScriptBtn.ToolTipText = "選択中のスクリプトを削除します。";
            // 
            // tbReLoadBtn
            // 
            this.tbReLoadBtn.ImageIndex = 0;
            this.tbReLoadBtn.ToolTipText = "スクリプトを再読み込みします。";
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbOpenFolderBtn
            // 
            this.tbOpenFolderBtn.ImageIndex = 3;
            this.tbOpenFolderBtn.ToolTipText = "スクリプトフォルダーを開きます。";
            // 
            // imageList3
            // 
            this.imageList3.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList3.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 279);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Size = new System.Drawing.Size(416, 22);
            this.statusBar1.TabIndex = 2;
            // 
            // OKBtn
            // 
            this.OKBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.OKBtn.Location = new System.Drawing.Point(333, 273);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.TabIndex = 3;
            this.OKBtn.Text = "設定";
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // CanncelBtn
            // 
            this.CanncelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CanncelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.CanncelBtn.Location = new System.Drawing.Point(5, 273);
            this.CanncelBtn.Name = "CanncelBtn";
            this.CanncelBtn.TabIndex = 4;
            this.CanncelBtn.Text = "キャンセル";
            this.CanncelBtn.Click += new System.EventHandler(this.CanncelBtn_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(14, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(389, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "1) ORTA起動中に常駐するスクリプトにチェックします。";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(14, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(389, 14);
            this.label2.TabIndex = 6;
            this.label2.Text = "2) イベントをフックするスクリプトはこちらで起動しなければ動作しません。";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.label3,
            this.label2,
            this.label1});
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 25);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(416, 80);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "説明";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(13, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(389, 11);
            this.label3.TabIndex = 7;
            this.label3.Text = "3) リストにスクリプトファイルをドラッグしてスクリプトを追加できます。";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ScriptSettingForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(416, 301);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.groupBox1,
            this.CanncelBtn,
            this.OKBtn,
            this.statusBar1,
            this.toolBar1,
            this.ScriptView});
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(177, 177);
            this.Name = "ScriptSettingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "スクリプト設定";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ScriptSettingForm_Closing);
            this.Load += new System.EventHandler(this.ScriptSettingForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

        private void ScriptView_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the one header-less column nearly as wide as the list; a view 415 wide gives a
            // column 411 wide.
            this.columnHeader1.Width = this.ScriptView.Width - 4;
        }

        private void ScriptSettingForm_Load(object sender, EventArgs e)
        {
            this.columnHeader1.Width = this.ScriptView.Width - 4;
            // Restores the bounds kept under the same key that the Closing handler saves.
            this.Bounds = WindowPositionSetting.Load("ScriptSettingForm");
        }

        private void CanncelBtn_Click(object sender, EventArgs e)
        {
            // Closes without saving, so the last saved check states apply when the scripts restart.
            this.Close();
        }

        /// <summary>
        /// Delete and open act on a selected item, so all four commands are on only while something
        /// is selected.
        /// </summary>
        private void ScriptView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ScriptView.SelectedItems.Count > 0)
            {
                this.tbDeleteScriptBtn.Enabled = true;
                this.mnuDeleteScript.Enabled = true;
                this.tbOpenScript.Enabled = true;
                this.mnuOpenScript.Enabled = true;
            }
            else
            {
                this.tbDeleteScriptBtn.Enabled = false;
                this.mnuDeleteScript.Enabled = false;
                this.tbOpenScript.Enabled = false;
                this.mnuOpenScript.Enabled = false;
            }
        }

        private void mnuAddScript_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "All files (*.*)|*.*";
            dialog.RestoreDirectory = true;
            dialog.Multiselect = true;
            // Stays null when the dialog is cancelled or no file is picked, which ends the method
            // after the dialog is disposed.
            string[] s = null;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (dialog.FileNames.Length > 0)
                {
                    s = new string[dialog.FileNames.Length];
                    for (int i = 0; i < dialog.FileNames.Length; i++)
                    {
                        s[i] = dialog.FileNames[i];
                    }
                }
            }
            dialog.Dispose();
            if (s == null)
            {
                return;
            }
            ShellFileOperation fo = new ShellFileOperation();
            string[] dest = new string[s.Length];
            for (int i = 0; i < dest.Length; i++)
            {
                // Each target keeps only the file name, so C:\a\x.txt becomes
                // StartupPath\Script\x.txt and two files with the same name from different folders
                // map to one target.
                dest[i] = Application.StartupPath + "\\Script\\" + Path.GetFileName(s[i]);
            }
            fo.Operation = ShellFileOperation.FileOperations.FO_COPY;
            fo.OwnerWindow = this.Handle;
            fo.SourceFiles = s;
            fo.DestFiles = dest;
            // The list is reloaded only when the shell copy returns true.
            bool result = fo.DoOperation();
            if (result)
            {
                this.InitializeList();
            }

        }

        private void mnuDeleteScript_Click(object sender, EventArgs e)
        {
            if (this.ScriptView.SelectedItems.Count > 0)
            {
                // The file is removed from disk, not just from the list, hence the OK/Cancel
                // question first.
                DialogResult dr = MessageBox.Show("選択項目のスクリプトは完全に削除されます。削除しますか？", "削除の確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.OK)
                {
                    ((ScriptViewItem)this.ScriptView.SelectedItems[0]).DeleteScript();
                    this.InitializeList();
                }
            }
        }

        private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // The case numbers are button positions in toolBar1: 0 add, 1 open, 2 delete, 3
            // reload, 4 separator, 5 folder; reordering the buttons changes which command runs.
            int index = this.toolBar1.Buttons.IndexOf(e.Button);
            switch (index)
            {
                case 0: //script Add
                    mnuAddScript_Click(this, EventArgs.Empty);
                    break;
                case 1: //script Open
                    mnuOpenScript_Click(this, EventArgs.Empty);
                    break;
                case 2: //script Delete
                    mnuDeleteScript_Click(this, EventArgs.Empty);
                    break;
                case 3: //script reload
                    this.InitializeList();
                    break;
                case 5: //directory open
                    try
                    {
                        // Opens the Script folder with the shell; any exception from the start is
                        // caught and dropped, so the dialog stays open.
                        System.Diagnostics.Process.Start(Application.StartupPath + "\\Script");
                    }
                    catch (Exception) { }
                    break;
                case 4:
                    break;
            }
        }

        private void mnuScriptList_Popup(object sender, EventArgs e)
        {
            // Refreshes the same four command states as a selection change, just before the menu
            // appears.
            if (this.ScriptView.SelectedItems.Count > 0)
            {
                this.tbDeleteScriptBtn.Enabled = true;
                this.mnuDeleteScript.Enabled = true;
                this.tbOpenScript.Enabled = true;
                this.mnuOpenScript.Enabled = true;
            }
            else
            {
                this.tbDeleteScriptBtn.Enabled = false;
                this.mnuDeleteScript.Enabled = false;
                this.tbOpenScript.Enabled = false;
                this.mnuOpenScript.Enabled = false;
            }
        }

        private void ScriptView_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts any drag as a copy; the drop handler reads only the file-drop data.
            e.Effect = DragDropEffects.Copy;
        }

        private void ScriptView_DragDrop(object sender, DragEventArgs e)
        {
            // Drops without file-drop data are ignored; dropped files take the same copy path as
            // the add menu.
            if ((string[])e.Data.GetData(DataFormats.FileDrop) != null)
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                ArrayList list = new ArrayList();
                for (int i = 0; i < files.Length; i++)
                {
                    if (Path.GetExtension(files[i]) != null)
                    {
                        list.Add(files[i]);
                    }
                }
                if (list.Count < 0)
                {
                    return;
                }
                string[] s = new string[list.Count];
                for (int i = 0; i < list.Count; i++)
                {
                    s[i] = (string)list[i];
                }
                ShellFileOperation fo = new ShellFileOperation();
                string[] dest = new string[s.Length];
                for (int i = 0; i < dest.Length; i++)
                {
                    // Same target rule as the add menu: startup path, Script folder, source file
                    // name.
                    dest[i] = Application.StartupPath + "\\Script\\" + Path.GetFileName(s[i]);
                }
                fo.Operation = ShellFileOperation.FileOperations.FO_COPY;
                fo.OwnerWindow = this.Handle;
                fo.SourceFiles = s;
                fo.DestFiles = dest;
                bool result = fo.DoOperation();
                if (result)
                {
                    this.InitializeList();
                }
            }
        }

        private void mnuOpenScript_Click(object sender, EventArgs e)
        {
            if (this.ScriptView.SelectedItems.Count > 0)
            {
                ((ScriptViewItem)this.ScriptView.SelectedItems[0]).OpenScript();
            }
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {
            // Writes each item's check state through SaveConfig before the dialog closes.
            if (this.ScriptView.Items.Count > 0)
            {
                for (int i = 0; i < this.ScriptView.Items.Count; i++)
                {
                    ((ScriptViewItem)this.ScriptView.Items[i]).Checked = this.ScriptView.Items[i].Checked;
                    ((ScriptViewItem)this.ScriptView.Items[i]).SaveConfig();
                }
            }
            // Every item has saved its config before the close restarts the scripts, so the scripts
            // that start are the ones the user just checked.
            this.Close();
        }

        private void ScriptView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
        }

        private void ScriptView_DoubleClick(object sender, EventArgs e)
        {
            if (this.ScriptView.SelectedItems.Count > 0)
            {
                // Flips the check box and then opens the selected script in the editor.
                this.ScriptView.SelectedItems[0].Checked = !(this.ScriptView.SelectedItems[0].Checked);
                mnuOpenScript_Click(sender, e);
            }
        }

        private void ScriptSettingForm_Closing(object sender, CancelEventArgs e)
        {
            // Runs for every way of closing, so the window bounds are saved even on Cancel.
            WindowPositionSetting.Save(this, "ScriptSettingForm");
            // Restarts the scripts stopped in the constructor; after Cancel they start with the
            // last saved check states.
            this.app.ScriptBootMgr.RunScript();
        }
    }
}
