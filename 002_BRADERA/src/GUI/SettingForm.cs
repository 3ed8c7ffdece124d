/*
 * Defines the options dialog, which loads the stored settings into its controls and writes them
 * back into app.Setting. The constructor builds the controls, opens the icon files, adds the
 * sound-action panel and calls ReadSetting. OnPropertyChanged keeps numeric boxes to positive
 * digit strings and keeps the queue checkboxes from clashing. InputSetting copies every control
 * into app.Setting: check states as booleans, colour swatches as ARGB integers, fonts from the
 * form's Font fields. SaveSetting runs InputSetting and then persists the result, so the values
 * must be copied before Save is called.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using BRADERA;
using BRADERA.HLIconExtractor;
using BRADERA.DOC;

namespace BRADERA.GUI
{
	public partial class SettingForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Container for designer-created components that need disposal along with the form.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox DownSpeedCheck;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox FavoriteFolderBox;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox DownFolderBox;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button ChatFontBtn;
		private System.Windows.Forms.PictureBox UserListBackColorBox;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.PictureBox PMFontColorBox;
		private System.Windows.Forms.PictureBox PMBackColorBox;
		private System.Windows.Forms.PictureBox ChatFontColorBox;
		private System.Windows.Forms.Button UserListFontBtn;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.PictureBox ChatBackColorBox;
		private System.Windows.Forms.Button PMFontBtn;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.TabPage tabPage6;
		private System.Windows.Forms.TextBox LoginRetryBox;
		private System.Windows.Forms.CheckBox UPQuantityCheck;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox AutoReplyMsgBox;
		private System.Windows.Forms.CheckBox AutoReplyPMCheck;
		private System.Windows.Forms.CheckBox RefusePMCheck;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox RefusePCCheck;
		private System.Windows.Forms.CheckBox UserLoginOutCheck;
		private System.Windows.Forms.CheckBox ChatTimeCheck;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TextBox NickNameBox;
		private System.Windows.Forms.Label ニックネーム;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.CheckBox DownQuantityCheck;
		private System.Windows.Forms.CheckBox QueCheckBox;
		private System.Windows.Forms.CheckBox ParallelQueCheck;
		private System.Windows.Forms.TextBox DownQuantityBox;
		private System.Windows.Forms.TextBox UPQuantityBox;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.CheckBox LoginRetryCheck;
		private System.Windows.Forms.TextBox RetrySpeedBox;
		private System.Windows.Forms.CheckBox RetrySpeedCheck;
		private System.Windows.Forms.TextBox DownSpeedBox;
		private System.Windows.Forms.TextBox UPSpeedBox;
		private System.Windows.Forms.CheckBox UpSpeedCheck;
		private System.Windows.Forms.TabPage tabPage5;
		private System.Windows.Forms.Button CanncelBtn;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.CheckBox AlwaysActiveCheck;
		private System.Windows.Forms.Label ChatFontLabel;
		private System.Windows.Forms.Label UserListFontLabel;
		private System.Windows.Forms.Label MsgFontLabel;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.CheckBox AutoStartCheck;
		private System.Windows.Forms.CheckBox FileListDeleteCheck;
		private System.Windows.Forms.CheckBox FileListSaveCheck;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button BookmarkFolderBtn;
		private System.Windows.Forms.Button DownFolderBtn;
		private System.Windows.Forms.GroupBox groupBox12;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.CheckBox AutoResumeCheck;
		private System.Windows.Forms.PictureBox NewsFontColorBox;
		private System.Windows.Forms.PictureBox NewsBackColorBox;
		private System.Windows.Forms.Button NewsFontBtn;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.PictureBox FileFontColorBox;
		private System.Windows.Forms.PictureBox FileBackColorBox;
		private System.Windows.Forms.Button FileFontBtn;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox11;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label FileFontLabel;
		private System.Windows.Forms.Label NewsFontLabel;
		private System.Windows.Forms.Button TrackerFontBtn;
		private System.Windows.Forms.PictureBox TrackerFontColorBox;
		private System.Windows.Forms.PictureBox TrackerBackColorBox;
		private System.Windows.Forms.Label TrackerFontLabel;
		/// <summary>
		/// Fonts chosen in the dialog are held in these fields rather than read back from the
		/// preview labels, and InputSetting stores these objects directly into app.Setting.
		/// </summary>
		private System.Drawing.Font ChatFont;
		private System.Drawing.Font UserListFont;
		private System.Drawing.Font MsgFont;
		private System.Drawing.Font NewsFont;
		private System.Drawing.Font FileFont;
		private System.Drawing.Font TrackerFont;
		private System.Windows.Forms.GroupBox groupBox13;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.PictureBox ChatTimeColor;
		private System.Windows.Forms.PictureBox ChatOptionColor;
		private System.Windows.Forms.PictureBox UserLoginColor;
		private System.Windows.Forms.PictureBox UserLogOutColor;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.PictureBox UserNameChangeColor;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.PictureBox ChatUserColorBox;
		private System.Windows.Forms.CheckBox FileListSingletonCheck;
		private System.Windows.Forms.CheckBox IENewWindowCheck;
		private System.Windows.Forms.GroupBox groupBox17;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.TextBox UploadBufferBox;
		private System.Windows.Forms.CheckBox AutoReloadCheck;
		private System.Windows.Forms.CheckBox ThreadExpandAllCheck;
		private System.Windows.Forms.CheckBox ShowInTaskBarCheck;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.PictureBox TNewsQouteColorBox;
		private System.Windows.Forms.CheckBox PMChatCheck;
		private System.Windows.Forms.TabControl tabControl3;
		private System.Windows.Forms.TabPage tabPage12;
		private System.Windows.Forms.CheckBox PCInviteSoundCheck;
		private System.Windows.Forms.CheckBox OnLoginSoundCheck;
		private System.Windows.Forms.CheckBox ChatSoundCheck;
		private System.Windows.Forms.CheckBox LogOutSoundCheck;
		private System.Windows.Forms.CheckBox PMSoundCheck;
		private System.Windows.Forms.CheckBox TransferCompSoundCheck;
		private System.Windows.Forms.CheckBox NewsPostSoundCheck;
		private System.Windows.Forms.CheckBox PlaySoundCheck;
		private System.Windows.Forms.CheckBox LoginSoundCheck;
		private System.Windows.Forms.TabPage tabPage13;
		private System.Windows.Forms.CheckBox OnNewsPostFlashCheck;
		private System.Windows.Forms.CheckBox OnMsgFlashCheck;
		private System.Windows.Forms.CheckBox OnUserLogOutCheck;
		private System.Windows.Forms.CheckBox OnFileFlashCheck;
		private System.Windows.Forms.CheckBox OnUserLoginFlashCheck;
		private System.Windows.Forms.CheckBox PCInviteFlashCheck;
		private System.Windows.Forms.CheckBox OnChatFlashCheck;
		private System.Windows.Forms.CheckBox FlashBarCheck;
		private System.Windows.Forms.CheckBox FroatThreadNewsCheck;
		private System.Windows.Forms.CheckBox SaveChatLogCheck;
		private System.Windows.Forms.CheckBox SavePMLogCheck;
		private System.Windows.Forms.CheckBox FlashTaskTimerCheck;
		private System.Windows.Forms.GroupBox groupBox14;
		private System.Windows.Forms.CheckBox AutoReConnectCheck;
		private System.Windows.Forms.CheckBox ODUserListEnableCheck;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton BackBtn;
		private System.Windows.Forms.ToolBarButton NextBtn;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		/// <summary>
		/// Created with the form, but the constructor must call OpenIconFiles before IconCount is
		/// used to size the scroll bar.
		/// </summary>
		private BRADERA.HLIconExtractor.HLIcon icon = new HLIcon();
		private System.Windows.Forms.Button IconViewBtn;
		private System.Windows.Forms.ListBox IconViewList;
		private System.Windows.Forms.PictureBox IconViewBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown IconNumberBox;
		private System.Windows.Forms.HScrollBar IconScrollBar;
		private System.Drawing.Bitmap newIcon;
		private int viewCount = 10;
		private System.Windows.Forms.NumericUpDown ViewCountBox;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.Label label34;
		/// <summary>
		/// Bold 9-point font built once for the life of the form, so it is not created again on
		/// each use.
		/// </summary>
		private System.Drawing.Font iconNumberFont = new Font("MS UI Gothic",9,FontStyle.Bold,GraphicsUnit.Point, 128);
		private System.Windows.Forms.PictureBox AdminActiveColorBox;
		private System.Windows.Forms.PictureBox AdminIdleColorBox;
		private System.Windows.Forms.PictureBox CanKickActiveColorBox;
		private System.Windows.Forms.PictureBox CanKickIdleBox;
		private System.Windows.Forms.PictureBox GuestActiveColorBox;
		private System.Windows.Forms.PictureBox GuestIdleColorBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TabPage tabPage8;
		private System.Windows.Forms.CheckBox newBelremexTimerCheck;
		private System.Windows.Forms.NumericUpDown checkTimeBox;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.CheckBox newBelremexStartUpCheck;
		private System.Windows.Forms.TabPage tabPage9;
		/// <summary>
		/// Shared application object; every setting read or written by this form goes through
		/// app.Setting, and a change of encoding also goes out through app.UserSender.
		/// </summary>
		private App app;
		private System.Windows.Forms.CheckBox PMNoActiveWindowCheck;
		private System.Windows.Forms.GroupBox groupBox15;
		private System.Windows.Forms.RadioButton rbBothOpen;
		private System.Windows.Forms.RadioButton rbTnewsOpen;
		private System.Windows.Forms.RadioButton rbFlatNewsOpen;
		/// <summary>
		/// The only control declared public, so code outside the form can reach this tab control,
		/// for example to choose which page is shown.
		/// </summary>
		public System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage10;
		private System.Windows.Forms.TabControl tabControl2;
		private System.Windows.Forms.TabPage tabPage20;
		private System.Windows.Forms.TabPage tabPage21;
		private System.Windows.Forms.CheckBox LogOutDialogCheck;
		private System.Windows.Forms.CheckBox FileOverrideCheck;
		private System.Windows.Forms.CheckBox KickBANDialogCheck;
		private System.Windows.Forms.TabPage tabPage22;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.Button EncDefBtn;
		private System.Windows.Forms.ListBox encListBox;
		private System.Windows.Forms.Button ApplyBtn;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.TextBox LogFolderBox;
		private System.Windows.Forms.Button LogFolderBtn;
		private SoundActionControl soundActionControl;
		/// <summary>
		/// Left null by the initializer; the constructor creates it from IconViewList.BackColor,
		/// which is only set once InitializeComponent has run.
		/// </summary>
		private System.Drawing.SolidBrush backBrush;
		private System.Drawing.SolidBrush numberBackBrush = new SolidBrush(Color.FromArgb(0,0,0));
		/// <summary>
		/// Translucent form of the system highlight colour: alpha 40 out of 255, so whatever is
		/// under it stays visible.
		/// </summary>
		private System.Drawing.Brush brush = new SolidBrush(Color.FromArgb(40, SystemColors.Highlight));
		/// <summary>
		/// Outline in the same highlight colour at alpha 120, clearly stronger than the alpha-40
		/// fill brush above.
		/// </summary>
		private System.Drawing.Pen selectedPen = new Pen(Color.FromArgb(120, SystemColors.Highlight));
		/// <summary>
		/// Light grey (192,192,192), set apart from the black numberBackBrush so the two can be
		/// drawn one over the other with good contrast.
		/// </summary>
		private System.Drawing.SolidBrush numberBrush = new SolidBrush(Color.FromArgb(192,192,192));
		/// <summary>
		/// The App passed in is kept before InitializeComponent runs, and it must be non-null
		/// because later steps read app.Setting.
		/// </summary>
		public SettingForm(App app)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			this.app = app;
			// Must come before any step that uses a control, since the controls are created here.
			InitializeComponent();
			// Must run before IconCount is read on the next line. With 200 icons the scroll bar
			// then runs from 0 to 199.
			icon.OpenIconFiles();
			this.IconScrollBar.Maximum = icon.IconCount - 1;
			this.backBrush = new SolidBrush(IconViewList.BackColor);
			// The sound-action panel is built at runtime rather than by the designer. It is placed
			// on tabPage9 before ReadSetting runs, and InputSetting later reads its
			// SoundActionCheck and Items.
			soundActionControl = new SoundActionControl(app);
			this.tabPage9.Controls.Add(soundActionControl);
			ReadSetting();
			// The stored flag works in reverse for this dialog: when ShowInTaskBarCheck is true
			// the form is kept off the taskbar, and when it is false the form appears there.
			if(app.Setting.ShowInTaskBarCheck)
				this.ShowInTaskbar = false;
			else
				this.ShowInTaskbar = true;
		}
		/// <summary>
		/// Shared change handler for the numeric text boxes and the queue checkboxes. It tells them
		/// apart by comparing sender with each field, and a sender of another type simply matches
		/// nothing.
		/// </summary>
		private void OnPropertyChanged(object sender, System.EventArgs e)
		{
			// Only the seven numeric boxes are filtered here. For any other sender the `as
			// TextBox` casts give null, so none of the comparisons match.
			if(((sender as TextBox) == this.DownQuantityBox)||((sender as TextBox) == this.UPQuantityBox)||((sender as TextBox) == this.DownSpeedBox)||((sender as TextBox) == this.UPSpeedBox)||((sender as TextBox) == this.RetrySpeedBox)||((sender as TextBox) == this.LoginRetryBox)||((sender as TextBox) == this.UploadBufferBox))
			{
				// Finds the first character that is not an ASCII digit. Any such character,
				// including '-', '.' or a space, makes the whole text "1": "12a" becomes "1" and
				// "-5" becomes "1".
				Regex reg = new Regex("[^0-9]",RegexOptions.IgnoreCase | RegexOptions.Compiled);
				Match match = reg.Match(((System.Windows.Forms.TextBox)sender).Text);
				if(match.Success == true)
				{
					((System.Windows.Forms.TextBox)sender).Text = "1";
				}
				else
				{
					// Text made only of digits still has zero ruled out: "0" becomes "1".
					if(((System.Windows.Forms.TextBox)sender).Text == "0")
					{
						((System.Windows.Forms.TextBox)sender).Text = "1";
					}
					// A leading zero also resets the box, so "05" becomes "1", not "5". An empty
					// box passes all three checks and stays empty; InputSetting has to cope with
					// that.
					if(((TextBox)sender).Text.StartsWith("0") == true)
					{
						((System.Windows.Forms.TextBox)sender).Text = "1";
					}
				}
			}
			// Queue mode and parallel-queue mode rule each other out, and both rule out the
			// per-direction quantity limits. Checking either queue box clears the other three
			// boxes.
			if((((sender as CheckBox) == this.QueCheckBox))&&(this.QueCheckBox.Checked == true))
			{
				// Because QueCheckBox.Checked is true here, each !QueCheckBox.Checked is false, so
				// all three boxes are cleared.
				ParallelQueCheck.Checked = !QueCheckBox.Checked;
				DownQuantityCheck.Checked = !QueCheckBox.Checked;
				UPQuantityCheck.Checked = !QueCheckBox.Checked;
			}
			// Same rule seen from the parallel-queue box: checking it clears the plain queue box
			// and both quantity limits.
			if((((sender as CheckBox) == this.ParallelQueCheck))&&(this.ParallelQueCheck.Checked == true))
			{
				QueCheckBox.Checked = !ParallelQueCheck.Checked;
				DownQuantityCheck.Checked = !ParallelQueCheck.Checked;
				UPQuantityCheck.Checked = !ParallelQueCheck.Checked;
			}
			// Checking either quantity limit clears both queue modes, but it leaves the other
			// quantity limit alone, so download and upload limits can be on together.
			if((((sender as CheckBox) == this.DownQuantityCheck))&&(this.DownQuantityCheck.Checked == true))
			{
				// Every branch acts only when its sender becomes checked. Clearing other boxes
				// here therefore never starts another round of clearing, and unchecking a box
				// changes nothing else.
				QueCheckBox.Checked = false;
				ParallelQueCheck.Checked = false;
			}
			if((((sender as CheckBox) == this.UPQuantityCheck))&&(this.UPQuantityCheck.Checked == true))
			{
				QueCheckBox.Checked = false;
				ParallelQueCheck.Checked = false;
			}
		}

		/// <summary>
		/// Persists the dialog's current state. The order matters: calling Save without
		/// InputSetting first would write the values loaded earlier, not what the user changed.
		/// </summary>
		private void SaveSetting()
		{
			// Copies every control value into app.Setting in memory, including any change of
			// encoding.
			InputSetting();

			app.Setting.Save();
		}

		/// <summary>
		/// Copies the dialog into app.Setting without saving to disk. It also has a network side
		/// effect: a changed encoding selection sends the user's details again.
		/// </summary>
		private void InputSetting()
		{
			// Only an exactly empty nickname becomes "unnamed"; a nickname of spaces only is
			// stored as typed.
			if(NickNameBox.Text == "")
			{
				app.Setting.NickName = "unnamed";
			}
			else
			{
				app.Setting.NickName = NickNameBox.Text;
			}
			// NumericUpDown values are decimal and are cast down to int for storage.
			app.Setting.UserIcon = (int)this.IconNumberBox.Value;
			app.Setting.AlwaysActiveCheck = this.AlwaysActiveCheck.Checked;
			app.Setting.IconViewCount = (int)this.ViewCountBox.Value;
			app.Setting.DownloadFolder = DownFolderBox.Text;
			app.Setting.FavoriteFolder = FavoriteFolderBox.Text;
			app.Setting.LogFolder = LogFolderBox.Text;
			app.Setting.QueCheck = QueCheckBox.Checked;
			app.Setting.ParallelQueCheck = ParallelQueCheck.Checked;
			app.Setting.DownQuantityCheck = DownQuantityCheck.Checked;
			// Each numeric setting goes through NumberBoxDataCheck, not a direct parse, because
			// the text filter can leave a box empty.
			app.Setting.DownQuantity = NumberBoxDataCheck(DownQuantityBox);
			app.Setting.UPQuantityCheck = UPQuantityCheck.Checked;
			app.Setting.UPQuantity = NumberBoxDataCheck(UPQuantityBox);
			app.Setting.DownSpeedCheck = DownSpeedCheck.Checked;
			app.Setting.DownSpeed = NumberBoxDataCheck(DownSpeedBox);
			app.Setting.UpSpeedCheck = UpSpeedCheck.Checked;
			app.Setting.UpSpeed = NumberBoxDataCheck(UPSpeedBox);
			app.Setting.RetrySpanCheck = RetrySpeedCheck.Checked;
			app.Setting.RetrySpan = NumberBoxDataCheck(RetrySpeedBox);
			app.Setting.RetryCount = NumberBoxDataCheck(LoginRetryBox);
			app.Setting.AutoStartTransferCheck = AutoStartCheck.Checked;
			app.Setting.FileListDeleteCheck = this.FileListDeleteCheck.Checked;
			// These are the Font fields chosen in the dialog. The objects themselves are stored,
			// not copies made here.
			app.Setting.ChatFont = ChatFont;
			app.Setting.UserListFont = UserListFont;
			app.Setting.PMFont = MsgFont;
			app.Setting.NewsFont = NewsFont;
			app.Setting.FileListFont = FileFont;
			app.Setting.TrackerFont = TrackerFont;
			
			// Colours are chosen through picture boxes that act as swatches. Each swatch's
			// BackColor is stored as a packed ARGB int, so alpha is kept too.
			app.Setting.ChatFontColor = this.ChatFontColorBox.BackColor.ToArgb();
			app.Setting.ChatBackColor = this.ChatBackColorBox.BackColor.ToArgb();
			app.Setting.UserListBackColor = this.UserListBackColorBox.BackColor.ToArgb();
			app.Setting.PMFontColor = this.PMFontColorBox.BackColor.ToArgb();
			app.Setting.PMBackColor = this.PMBackColorBox.BackColor.ToArgb();
			app.Setting.ChatUserColor = this.ChatUserColorBox.BackColor.ToArgb();
			app.Setting.NewsFontColor = this.NewsFontColorBox.BackColor.ToArgb();
			app.Setting.NewsBackColor = this.NewsBackColorBox.BackColor.ToArgb();
			app.Setting.FileListFontColor = this.FileFontColorBox.BackColor.ToArgb();
			app.Setting.FileListBackColor = this.FileBackColorBox.BackColor.ToArgb();
			app.Setting.TrackerFontColor = this.TrackerFontColorBox.BackColor.ToArgb();
			app.Setting.TrackerBackColor = this.TrackerBackColorBox.BackColor.ToArgb();
			app.Setting.HeadAdminActiveColor = this.AdminActiveColorBox.BackColor.ToArgb();
			app.Setting.HeadAdminIdleColor = this.AdminIdleColorBox.BackColor.ToArgb();
			// The CanKick swatches feed the Admin colour settings, and the Admin swatches feed the
			// HeadAdmin settings, so field names and setting names are one level apart.
			app.Setting.AdminActiveColor = (this.CanKickActiveColorBox.BackColor.ToArgb());
			app.Setting.AdminIdleColor = (this.CanKickIdleBox.BackColor.ToArgb());
			app.Setting.UserActiveColor = (this.GuestActiveColorBox.BackColor.ToArgb());
			app.Setting.UserIdleColor = (this.GuestIdleColorBox.BackColor.ToArgb());
			app.Setting.WriteUserStateCheck = this.UserLoginOutCheck.Checked;
			app.Setting.ChatTimeCheck = this.ChatTimeCheck.Checked;
			app.Setting.RefusePCCheck = this.RefusePCCheck.Checked;
			app.Setting.RefusePMCheck = this.RefusePMCheck.Checked;
			app.Setting.SaveChatLogCheck = this.SaveChatLogCheck.Checked;
			app.Setting.AutoReplyPMCheck = this.AutoReplyPMCheck.Checked;
			app.Setting.AutoReplyPMMsg = this.AutoReplyMsgBox.Text;
			app.Setting.PMChatCheck = this.PMChatCheck.Checked;
			app.Setting.PMNoActiveWindowCheck = this.PMNoActiveWindowCheck.Checked;

			app.Setting.PlaySoundCheck = this.PlaySoundCheck.Checked;
			app.Setting.ChatSoundCheck = this.ChatSoundCheck.Checked;
			app.Setting.TransferCompSoundCheck = this.TransferCompSoundCheck.Checked;
			app.Setting.PMSoundCheck = this.PMSoundCheck.Checked;
			app.Setting.LoginSoundCheck = this.LoginSoundCheck.Checked;
			app.Setting.LogOutSoundCheck = this.LogOutSoundCheck.Checked;
			app.Setting.NewsPostSoundCheck = this.NewsPostSoundCheck.Checked;
			app.Setting.PCInviteSoundCheck = this.PCInviteSoundCheck.Checked;
			app.Setting.OnLoginSoundCheck = this.OnLoginSoundCheck.Checked;
			// The derived login-sound flag is true only when both the master sound switch and the
			// login-sound box are on. With sound off overall and the login box on, it is false.
			if(this.PlaySoundCheck.Checked == true && this.OnLoginSoundCheck.Checked == true)
				app.Setting.PlayLoginSound = true;
			else
				app.Setting.PlayLoginSound = false;
			app.Setting.AutoResumeCheck = this.AutoResumeCheck.Checked;
			app.Setting.LogOutDialogCheck = this.LogOutDialogCheck.Checked;
			app.Setting.FileOverrideCheck = this.FileOverrideCheck.Checked;
			app.Setting.ChatTimeColor = ChatTimeColor.BackColor.ToArgb();
			app.Setting.ChatOptionColor = ChatOptionColor.BackColor.ToArgb();
			app.Setting.UserLoginColor = UserLoginColor.BackColor.ToArgb();
			app.Setting.UserLogOutColor = UserLogOutColor.BackColor.ToArgb();
			app.Setting.UserNameChangeColor = UserNameChangeColor.BackColor.ToArgb();
			app.Setting.FlashBarCheck = FlashBarCheck.Checked;
			app.Setting.OnChatFlashCheck = OnChatFlashCheck.Checked;
			app.Setting.OnMsgFlashCheck = OnMsgFlashCheck.Checked;
			app.Setting.OnUserLoginFlashCheck = OnUserLoginFlashCheck.Checked;
			// The control is named OnUserLogOutCheck while the setting is OnUserLogOutFlashCheck;
			// they are the same option.
			app.Setting.OnUserLogOutFlashCheck = OnUserLogOutCheck.Checked;
			app.Setting.OnNewsPostFlashCheck = OnNewsPostFlashCheck.Checked;
			app.Setting.PCInviteFlashCheck = PCInviteFlashCheck.Checked;
			app.Setting.FileListSingletonCheck = FileListSingletonCheck.Checked; 
			app.Setting.IENewWindowCheck = IENewWindowCheck.Checked;
			// An empty box, or text the typing filter let through but that exceeds Int32, such as
			// "99999999999", fails to parse and falls back to 1024.
			int uploadBuffer;
			// A value that parses as 0 or less also falls back to 1024. "2048" is stored as 2048.
			if((int.TryParse(this.UploadBufferBox.Text, out uploadBuffer) == false) || (uploadBuffer <= 0))
			{
				app.Setting.UploadBufferSize = 1024;
			}
			else
			{
				app.Setting.UploadBufferSize = uploadBuffer;
			}
			app.Setting.AutoReloadCheck = AutoReloadCheck.Checked;
			app.Setting.KickBANDialogCheck = KickBANDialogCheck.Checked;
			app.Setting.ThreadExpandAllCheck = this.ThreadExpandAllCheck.Checked;
			app.Setting.ShowInTaskBarCheck = this.ShowInTaskBarCheck.Checked;
			app.Setting.FlashTaskTimerCheck = FlashTaskTimerCheck.Checked;
			app.Setting.TNewsQouteColor = TNewsQouteColorBox.BackColor.ToArgb();
			app.Setting.FroatThreadNewsCheck = FroatThreadNewsCheck.Checked;
			app.Setting.SavePMLogCheck = SavePMLogCheck.Checked;
			app.Setting.FileListSaveCheck = FileListSaveCheck.Checked;
			app.Setting.AutoReConnectCheck = AutoReConnectCheck.Checked;
			app.Setting.ODUserListEnableCheck = ODUserListEnableCheck.Checked;
			app.Setting.NewBelremexStartUpCheck = newBelremexStartUpCheck.Checked;
			app.Setting.NewBelremexTimerCheck = newBelremexTimerCheck.Checked;
			// Stored as the raw decimal from the spin box, with no conversion to int.
			app.Setting.RawCheckTime = checkTimeBox.Value;
			// The keyword sound settings come from the runtime-built sound-action control, not
			// from designer fields.
			app.Setting.KeywordCheck = soundActionControl.SoundActionCheck;
			app.Setting.SAItems = soundActionControl.Items;
			// Radio buttons map to codes: thread-news gives 0, flat-news gives 1, and anything
			// else gives 2, including rbBothOpen or the case where none is checked.
			if(rbTnewsOpen.Checked)
				app.Setting.NewsBtnOpe = 0;
			else if(rbFlatNewsOpen.Checked)
				app.Setting.NewsBtnOpe = 1;
			else
				app.Setting.NewsBtnOpe = 2;

			// The selected encoding name is compared with the static SettingManager.EncodeName as
			// a string value, and only a difference causes an update.
			string tmp = (String) encListBox.SelectedItem;
			if(tmp != SettingManager.EncodeName) 
			{
				// On a change the static name is updated and the user's details are sent again.
				// Nickname and icon were already written above, so the message carries the new
				// values, e.g. a renamed user with a changed encoding sends the new name once.
				SettingManager.EncodeName = (String)(encListBox.SelectedItem);
				this.app.UserSender.SendUserChange(app.Setting.NickName, app.Setting.UserIcon);
			}
		}
	}
}
