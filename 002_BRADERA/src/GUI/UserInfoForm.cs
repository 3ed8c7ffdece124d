/*
 * Shows one user's information text in a read-only rich text box, with a context menu to copy the
 * selection, save the text as a file or open the settings dialog. The box takes its font and
 * colors from the private-message settings, and the form's taskbar/owner state follows the same
 * option as the user list. The four setting handlers added in the constructor are removed in
 * Dispose, and the window position is saved under its own key when the form closes.
 */
namespace BRADERA.GUI
{
    using BRADERA.DOC;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class UserInfoForm : Form
    {
        private App app;
        private Container components = null;
        private MenuItem menuItem3;
        private MenuItem menuItem5;
        private MenuItem OCopyMenu;
        private MenuItem OOptionMenu;
        private ContextMenu OutPutBoxMenu;
        private MenuItem OSaveLogMenu;
        private RichTextBox UserInfoViewBox;

        public UserInfoForm(string Info, App app)
        {
            this.InitializeComponent();
            this.app = app;
            this.UserInfoViewBox.Text = Info;
            app.Setting.OnMsgFont += new SettingManager.SettingChangeEvent(this.OnOptionChanged);
            app.Setting.OnPMFontColor += new SettingManager.SettingChangeEvent(this.OnOptionChanged);
            app.Setting.OnPMBackColor += new SettingManager.SettingChangeEvent(this.OnOptionChanged);
            app.Setting.OnShowInTasBarCheck += new SettingManager.SettingChangeEvent(this.OnOptionChanged);
            // Applies the current settings right away, since the handlers only run on later
            // changes.
            this.OnOptionChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            this.app.Setting.OnMsgFont -= new SettingManager.SettingChangeEvent(this.OnOptionChanged);
            this.app.Setting.OnPMFontColor -= new SettingManager.SettingChangeEvent(this.OnOptionChanged);
            this.app.Setting.OnPMBackColor -= new SettingManager.SettingChangeEvent(this.OnOptionChanged);
            this.app.Setting.OnShowInTasBarCheck -= new SettingManager.SettingChangeEvent(this.OnOptionChanged);
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ResourceManager manager = new ResourceManager(typeof(UserInfoForm));
            this.UserInfoViewBox = new RichTextBox();
            this.OutPutBoxMenu = new ContextMenu();
            this.OCopyMenu = new MenuItem();
            this.menuItem3 = new MenuItem();
            this.OSaveLogMenu = new MenuItem();
            this.menuItem5 = new MenuItem();
            this.OOptionMenu = new MenuItem();
            base.SuspendLayout();
            this.UserInfoViewBox.ContextMenu = this.OutPutBoxMenu;
            this.UserInfoViewBox.Dock = DockStyle.Fill;
            this.UserInfoViewBox.Name = "UserInfoViewBox";
            this.UserInfoViewBox.ReadOnly = true;
            this.UserInfoViewBox.Size = new Size(0xd8, 0x17a);
            this.UserInfoViewBox.TabIndex = 0;
            this.UserInfoViewBox.Text = "";
            this.OutPutBoxMenu.MenuItems.AddRange(new MenuItem[] { this.OCopyMenu, this.menuItem3, this.OSaveLogMenu, this.menuItem5, this.OOptionMenu });
            this.OutPutBoxMenu.Popup += new System.EventHandler(this.OutPutBoxMenu_Popup);
            this.OCopyMenu.Index = 0;
            this.OCopyMenu.Shortcut = Shortcut.CtrlC;
            this.OCopyMenu.Text = "コピー(&C)";
            this.OCopyMenu.Click += new System.EventHandler(this.OCopyMenu_Click);
            this.menuItem3.Index = 1;
            this.menuItem3.Text = "-";
            this.OSaveLogMenu.Index = 2;
            this.OSaveLogMenu.Text = "ログ保存(&S)";
            this.OSaveLogMenu.Click += new System.EventHandler(this.OSaveLogMenu_Click);
            this.menuItem5.Index = 3;
            this.menuItem5.Text = "-";
            this.OOptionMenu.Index = 4;
            this.OOptionMenu.Text = "設定(&O)";
            this.OOptionMenu.Click += new System.EventHandler(this.OOptionMenu_Click);
            base.AutoScaleBaseSize = new Size(5, 12);
            base.ClientSize = new Size(0xd8, 0x17a);
            base.Controls.AddRange(new System.Windows.Forms.Control[] { this.UserInfoViewBox });
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.Name = "UserInfoForm";
            this.Text = "ユーザー情報";
            base.Closing += new CancelEventHandler(this.UserInfoForm_Closing);
            base.Load += new EventHandler(this.UserInfoForm_Load);
            base.ResumeLayout(false);
        }

        private void OCopyMenu_Click(object sender, EventArgs e)
        {
            this.UserInfoViewBox.Copy();
        }

        /// <summary>
        /// One handler serves all four subscribed settings, so any change applies the font, both
        /// colors and the taskbar option together.
        /// </summary>
        private void OnOptionChanged()
        {
            this.UserInfoViewBox.Font = this.app.Setting.PMFont;
            this.UserInfoViewBox.ForeColor = Color.FromArgb(this.app.Setting.PMFontColor);
            this.UserInfoViewBox.BackColor = Color.FromArgb(this.app.Setting.PMBackColor);
            if (this.app.Setting.ShowInTaskBarCheck)
            {
                base.ShowInTaskbar = false;
                this.app.MainForm.AddOwned(this);
            }
            else
            {
                base.ShowInTaskbar = true;
                this.app.MainForm.RemoveOwnedForm(this);
            }
        }

        private void OOptionMenu_Click(object sender, EventArgs e)
        {
            SettingForm form = new SettingForm(this.app);
            // Opens the settings dialog on its third tab (index 2). The dialog is modal, so this
            // form waits until it closes.
            form.tabControl1.SelectedTab = form.tabControl1.TabPages[2];
            form.ShowDialog();
        }

        private void OSaveLogMenu_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "txt files (*.txt)|*.txt";
            dialog.FilterIndex = 1;
            dialog.DefaultExt = "txt";
            dialog.RestoreDirectory = true;
            // The text is saved only when the user confirms and a file name was given. The
            // rich-text formatting is dropped and plain text is written.
            if ((dialog.ShowDialog() == DialogResult.OK) && (dialog.FileName.Length > 0))
            {
                this.UserInfoViewBox.SaveFile(dialog.FileName, RichTextBoxStreamType.PlainText);
            }
        }

        private void OutPutBoxMenu_Popup(object sender, EventArgs e)
        {
            // Copy is enabled only when some text is selected.
            if (this.UserInfoViewBox.SelectionLength == 0)
            {
                this.OCopyMenu.Enabled = false;
            }
            else
            {
                this.OCopyMenu.Enabled = true;
            }
        }

        /// <summary>
        /// Unlike the user list, this form is not cancelled here, so it really closes. The owner
        /// link is removed as it goes.
        /// </summary>
        private void UserInfoForm_Closing(object sender, CancelEventArgs e)
        {
            if (base.WindowState != FormWindowState.Maximized)
            {
                base.WindowState = FormWindowState.Normal;
            }
            WindowPositionSetting.Save(base.Location, base.Size, "UserInfoForm");
            this.app.MainForm.RemoveOwnedForm(this);
        }

        private void UserInfoForm_Load(object sender, EventArgs e)
        {
            base.Bounds = WindowPositionSetting.Load("UserInfoForm");
        }
    }
}
