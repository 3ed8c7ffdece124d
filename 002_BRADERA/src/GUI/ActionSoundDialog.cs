/*
 * Edits keyword-triggered sound and dialog actions stored as SAListItem rows in a ListView that
 * the caller owns. The constructor reads the list's current selection to pick a mode. With one
 * item selected it pre-fills the fields, with several it locks the keyword box behind a
 * placeholder, and with none it switches to add mode with default values. Apply writes the fields
 * back to every selected item, or appends a new item when nothing is selected, then closes. Test
 * previews the sound and message the checkboxes enable.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BRADERA.Win32API;

namespace BRADERA.GUI
{
	public class ActionSoundDialog : System.Windows.Forms.Form
	{
        #region 定数
        /// <summary>
        /// In multi-select mode the keyword box holds this text, and ApplyBtn_Click compares
        /// against it to leave each item's own keyword unchanged.
        /// </summary>
        private const string MULTI_KEYWORD = "<< 各キーワード >>";        // 複数選択時に表示
        #endregion


        private App app;
        /// <summary>
        /// Resolved from the startup folder when the dialog is built; ClearBtn_Click puts it into
        /// the sound file box.
        /// </summary>
        private readonly string DEFAULT_SOUND_FILE =
            Application.StartupPath + @"\Sound\Match_Sound.wav";
        private System.Windows.Forms.Button ClearBtn;
        private System.Windows.Forms.Button ApplyBtn;
        private System.Windows.Forms.CheckBox DialogCheck;
        private System.Windows.Forms.CheckBox SoundCheck;
        private System.Windows.Forms.Button SelectFileBtn;
        private System.Windows.Forms.TextBox SoundFileBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox KeywordBox;

		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button CancelBtn;
        /// <summary>
        /// The caller's ListView itself, so ApplyBtn_Click changes its items directly and the
        /// caller sees them after Close.
        /// </summary>
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Button SoundTestBtn;

        public ActionSoundDialog(App app,System.Windows.Forms.ListView listView1)
        {
            InitializeComponent();
            this.app = app;
            this.listView1 = listView1;
            if (null != this.listView1.SelectedItems)
            {
                if (this.listView1.SelectedItems.Count > 0)
                {
                    // The title chosen here is copied to the apply button's caption at the end of
                    // the constructor.
                    this.Text = "編集";
                    if (this.listView1.SelectedItems.Count == 1)
                    {
                        SAListItem sli = (SAListItem)this.listView1.SelectedItems[0];
                        // Setting a non-empty keyword fires textBox1_TextChanged, which enables
                        // the apply button.
                        this.KeywordBox.Text = sli.Keyword;
                        this.SoundFileBox.Text = sli.SoundFilePath;
                        this.SoundCheck.Checked = sli.Sound;
                        this.DialogCheck.Checked = sli.Dialog;
                    }
                    else
                    {
                        // Clear resets the checkboxes, then the sound path is blanked so that
                        // Apply keeps each item's own path; setting the placeholder text fires
                        // TextChanged and enables Apply.
                        ClearBtn_Click(this, EventArgs.Empty);
                        this.KeywordBox.Enabled = false;
                        this.KeywordBox.Text = MULTI_KEYWORD;
                        this.SoundFileBox.Text = "";
                    }
                }
                else {
					this.Text = "追加";
					// The keyword stays empty, so Apply stays disabled until the user types one.
					ClearBtn_Click(this,EventArgs.Empty);
				}
            }
            this.ApplyBtn.Text = this.Text;
        }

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

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.ClearBtn = new System.Windows.Forms.Button();
			this.ApplyBtn = new System.Windows.Forms.Button();
			this.DialogCheck = new System.Windows.Forms.CheckBox();
			this.SoundCheck = new System.Windows.Forms.CheckBox();
			this.SelectFileBtn = new System.Windows.Forms.Button();
			this.SoundFileBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.KeywordBox = new System.Windows.Forms.TextBox();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.SoundTestBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ClearBtn
			// 
			this.ClearBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ClearBtn.Location = new System.Drawing.Point(13, 89);
			this.ClearBtn.Name = "ClearBtn";
			this.ClearBtn.TabIndex = 18;
			this.ClearBtn.Text = "クリア";
			this.ClearBtn.Click += new System.EventHandler(this.ClearBtn_Click);
			// 
			// ApplyBtn
			// 
			this.ApplyBtn.Enabled = false;
			this.ApplyBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ApplyBtn.Location = new System.Drawing.Point(359, 89);
			this.ApplyBtn.Name = "ApplyBtn";
			this.ApplyBtn.TabIndex = 17;
			this.ApplyBtn.Text = "追加";
			this.ApplyBtn.Click += new System.EventHandler(this.ApplyBtn_Click);
			// 
			// DialogCheck
			// 
			this.DialogCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DialogCheck.Location = new System.Drawing.Point(235, 60);
			this.DialogCheck.Name = "DialogCheck";
			this.DialogCheck.Size = new System.Drawing.Size(113, 24);
			this.DialogCheck.TabIndex = 16;
			this.DialogCheck.Text = "ダイアログを表示";
			// 
			// SoundCheck
			// 
			this.SoundCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SoundCheck.Location = new System.Drawing.Point(14, 59);
			this.SoundCheck.Name = "SoundCheck";
			this.SoundCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SoundCheck.Size = new System.Drawing.Size(181, 24);
			this.SoundCheck.TabIndex = 15;
			this.SoundCheck.Text = "音を鳴らす";
			// 
			// SelectFileBtn
			// 
			this.SelectFileBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SelectFileBtn.Location = new System.Drawing.Point(359, 30);
			this.SelectFileBtn.Name = "SelectFileBtn";
			this.SelectFileBtn.TabIndex = 14;
			this.SelectFileBtn.Text = "選択";
			this.SelectFileBtn.Click += new System.EventHandler(this.SelectFileBtn_Click);
			// 
			// SoundFileBox
			// 
			this.SoundFileBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.SoundFileBox.Location = new System.Drawing.Point(101, 31);
			this.SoundFileBox.Name = "SoundFileBox";
			this.SoundFileBox.Size = new System.Drawing.Size(247, 19);
			this.SoundFileBox.TabIndex = 13;
			this.SoundFileBox.Text = "";
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(12, 35);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(84, 20);
			this.label2.TabIndex = 12;
			this.label2.Text = "サウンドファイル :";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(13, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(58, 20);
			this.label1.TabIndex = 11;
			this.label1.Text = "キーワード :";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// KeywordBox
			// 
			this.KeywordBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.KeywordBox.Location = new System.Drawing.Point(101, 6);
			this.KeywordBox.Name = "KeywordBox";
			this.KeywordBox.Size = new System.Drawing.Size(247, 19);
			this.KeywordBox.TabIndex = 10;
			this.KeywordBox.Text = "";
			this.KeywordBox.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CancelBtn.Location = new System.Drawing.Point(276, 90);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.TabIndex = 19;
			this.CancelBtn.Text = "キャンセル";
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// SoundTestBtn
			// 
			this.SoundTestBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SoundTestBtn.Location = new System.Drawing.Point(359, 59);
			this.SoundTestBtn.Name = "SoundTestBtn";
			this.SoundTestBtn.TabIndex = 20;
			this.SoundTestBtn.Text = "テスト";
			this.SoundTestBtn.Click += new System.EventHandler(this.SoundTestBtn_Click);
			// 
			// ActionSoundDialog
			// 
			this.AcceptButton = this.ApplyBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(441, 117);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.SoundTestBtn,
																		  this.CancelBtn,
																		  this.ClearBtn,
																		  this.ApplyBtn,
																		  this.DialogCheck,
																		  this.SoundCheck,
																		  this.SelectFileBtn,
																		  this.SoundFileBox,
																		  this.label2,
																		  this.label1,
																		  this.KeywordBox});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ActionSoundDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "アイテム設定";
			this.ResumeLayout(false);

		}
		#endregion


        /// <summary>
        /// The apply button is usable only while the keyword box is non-empty; it starts disabled.
        /// </summary>
        private void textBox1_TextChanged(object sender, System.EventArgs e)
        {
            if(this.KeywordBox.Text.Equals(String.Empty))
            {
                this.ApplyBtn.Enabled = false;
            }else{
                this.ApplyBtn.Enabled = true;
            }
        }

		private void ClearBtn_Click(object sender, System.EventArgs e){
			this.KeywordBox.Text = String.Empty;
			this.SoundFileBox.Text = DEFAULT_SOUND_FILE;
			this.SoundCheck.Checked = true;
			this.DialogCheck.Checked = false;
        }

        private void ApplyBtn_Click(object sender, System.EventArgs e)
        {
            try
            {
                SAListItem sli = null;
                // The selection is read again at apply time to choose between updating and adding.
                if (this.listView1.SelectedIndices.Count > 0)
                {
                    for (int i = 0;i < this.listView1.SelectedIndices.Count; i++)
                    {
                        sli = (SAListItem)this.listView1.Items[this.listView1.SelectedIndices[i]];
                        // The placeholder means several items are being edited, so their keywords
                        // are kept.
                        if (!this.KeywordBox.Text.Equals(MULTI_KEYWORD))
                        {
                            sli.Keyword = this.KeywordBox.Text;
                        }
                        // An empty path, as set up for multi-select, leaves each item's current
                        // file in place.
                        if (!this.SoundFileBox.Text.Equals(String.Empty))
                        {
                            sli.SoundFilePath = this.SoundFileBox.Text;
                        }
                        // The checkbox states always overwrite every selected item, including in
                        // multi-select mode.
                        sli.Sound = this.SoundCheck.Checked;
                        sli.Dialog = this.DialogCheck.Checked;
                    }
                }
                else
                {
                    sli = new SAListItem();
                    sli.Keyword = this.KeywordBox.Text;
                    sli.SoundFilePath = this.SoundFileBox.Text;
                    sli.Sound = this.SoundCheck.Checked;
                    sli.Dialog = this.DialogCheck.Checked;
                    this.listView1.Items.Add(sli);
                }
            }catch(Exception){}
            this.Close();
        }

        private void CancelBtn_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void SoundTestBtn_Click(object sender, System.EventArgs e)
        {
            if (this.SoundCheck.Checked)
            {
                // The box text is passed as the file path and only when sounding is checked; it
                // may be the default file or a user pick.
                PLAYSOUND.PlayAsync(this.SoundFileBox.Text);
            }
            if (this.DialogCheck.Checked)
            {
                // Shows the sample detection message with the current keyword text, which is the
                // placeholder in multi-select mode.
                MessageBox.Show("キーワード「" + this.KeywordBox.Text + "」を検出しました。",
                    "BELREMEX - キーワード", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #region SelectFileBtn_Click
        private void SelectFileBtn_Click(object sender, System.EventArgs e)
        {
		    OpenFileDialog dlg = new OpenFileDialog();
		    dlg.Filter = "Wav File (*.wav)|*.wav";
		    dlg.RestoreDirectory = true;
		    dlg.Multiselect = false;
		    if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog())
		    {
			    if( dlg.FileNames.Length > 0 ) {
					// Multiselect is off, so only the first returned name is used.
					string[] filename = (string[])dlg.FileNames.Clone();
				    this.SoundFileBox.Text = filename[0];
			    }
			    dlg.Dispose();
		    }
        }
        #endregion
    }
}
