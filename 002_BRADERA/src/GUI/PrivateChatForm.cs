using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using BRADERA.DOC;
using BRADERA.PacketProcess;

namespace BRADERA.GUI
{
	/// <summary>
	/// プライベートチャットフォーム。CreatePrivateChat で作成、JoinPrivateChat で参加する。
	/// The chat view, input box and member list each take this form's PCID and PacketSerial to
	/// pick their own room's events out of the shared event channel.
	/// </summary>
	public class PrivateChatForm : System.Windows.Forms.Form, IPrivateChatForm
	{
		private App app;
		public System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton PMBtn;
		private System.Windows.Forms.ToolBarButton UserInfoBtn;
		private System.Windows.Forms.ToolBarButton PrivateChatBtn;
		private System.Windows.Forms.ToolBarButton Separator1;
		private System.Windows.Forms.ToolBarButton VUserListBtn;
		private System.Windows.Forms.ToolBarButton SubjectBtn;
		private System.Windows.Forms.TextBox SubjectBox;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter UserListSplit;
		private PCChatOutput ChatViewBox;
		private PCChatInput pcChatInput;
		private AbstractUserList userList;
		private ShowSubjectDelegate showSubject;

		private int pcid = 0;
		private int packetSerial = 0;

		/// <summary>
		/// 作成応答を受けたPCUserList側からも設定される。
		/// </summary>
		public int PCID
		{
			get{return pcid;}
			set{pcid = value;}
		}

		/// <summary>
		/// 作成または参加を要求したパケットのシリアル番号。その応答だけをこのフォームが受け取る。
		/// </summary>
		public int PacketSerial
		{
			get{return packetSerial;}
		}

		public PrivateChatForm(App app)
		{
			InitializeComponent();
			this.app = app;

			// アイコンはメインウィンドウのツールバーと同じもの
			toolBar1.ImageList = app.MainForm.toolBar1.ImageList;

			ChatViewBox = new PCChatOutput(app, this);

			// The lists wire themselves to this form: PCUserListBox takes components for its
			// tooltip and both switch toolBar1's first three buttons.
			if(app.Setting.ODUserListEnableCheck)
			{
				userList = new PCUserListBox(ChatViewBox, app, this);
			}
			else
			{
				userList = new PCUserlistView(ChatViewBox, app, this);
			}

			pcChatInput = new PCChatInput(this, app);
			pcChatInput.Dock = DockStyle.Bottom;

			// メインウィンドウと同じ順序で追加する(ドッキング順)
			Controls.AddRange(new Control[]{ChatViewBox, UserListSplit});
			userList.AddControl(this);
			Controls.AddRange(new Control[]{splitter1, pcChatInput, SubjectBox, toolBar1});

			userList.Visible = true;
			SubjectBox.Font = app.Setting.ChatFont;

			showSubject = new ShowSubjectDelegate(OnSubject);
			app.Eventchannel.PrivateChatSubject += new EventChannel.PrivateChatSubjectEvent(OnSubjectAsync);
			app.Setting.OnShowInTasBarCheck += new SettingManager.SettingChangeEvent(ChangeShowInTaskBar);
			ChangeShowInTaskBar();

			Text = app.loginInfo.ServerName + " - プライベートチャット";
		}

		/// <summary>
		/// sock のユーザーを招待してプライベートチャットを作成する。
		/// </summary>
		public void CreatePrivateChat(int sock)
		{
			app.ChatSender.RequestPrivateChatCreate(sock, out packetSerial, true);
		}

		/// <summary>
		/// 招待されたプライベートチャットに参加する。
		/// </summary>
		public void JoinPrivateChat(int pcid)
		{
			this.pcid = pcid;
			packetSerial = app.ChatSender.RequestPrivateChatJoin(pcid, true);
		}

		public void ChangeShowInTaskBar()
		{
			if(app.Setting.ShowInTaskBarCheck)
			{
				ShowInTaskbar = false;
				app.MainForm.AddOwned(this);
			}
			else
			{
				ShowInTaskbar = true;
				app.MainForm.RemoveOwnedForm(this);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			app.Eventchannel.PrivateChatSubject -= new EventChannel.PrivateChatSubjectEvent(OnSubjectAsync);
			app.Setting.OnShowInTasBarCheck -= new SettingManager.SettingChangeEvent(ChangeShowInTaskBar);
			// The view and the list stop listening to the event channel.
			ChatViewBox.Dispose();
			userList.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Windows Form Designer generated code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.PMBtn = new System.Windows.Forms.ToolBarButton();
			this.UserInfoBtn = new System.Windows.Forms.ToolBarButton();
			this.PrivateChatBtn = new System.Windows.Forms.ToolBarButton();
			this.Separator1 = new System.Windows.Forms.ToolBarButton();
			this.VUserListBtn = new System.Windows.Forms.ToolBarButton();
			this.SubjectBtn = new System.Windows.Forms.ToolBarButton();
			this.SubjectBox = new System.Windows.Forms.TextBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.UserListSplit = new System.Windows.Forms.Splitter();
			// 
			// toolBar1
			// 
			// Buttons 0 to 2 act on the selected member; the user lists enable them on selection.
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.PMBtn,
																						this.UserInfoBtn,
																						this.PrivateChatBtn,
																						this.Separator1,
																						this.VUserListBtn,
																						this.SubjectBtn});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(400, 25);
			this.toolBar1.TabIndex = 5;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// PMBtn
			// 
			this.PMBtn.Enabled = false;
			this.PMBtn.ImageIndex = 3;
			this.PMBtn.ToolTipText = "プライベートメッセージ";
			// 
			// UserInfoBtn
			// 
			this.UserInfoBtn.Enabled = false;
			this.UserInfoBtn.ImageIndex = 4;
			this.UserInfoBtn.ToolTipText = "ユーザー情報";
			// 
			// PrivateChatBtn
			// 
			this.PrivateChatBtn.Enabled = false;
			this.PrivateChatBtn.ImageIndex = 6;
			this.PrivateChatBtn.ToolTipText = "プライベートチャット";
			// 
			// Separator1
			// 
			this.Separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// VUserListBtn
			// 
			this.VUserListBtn.ImageIndex = 10;
			this.VUserListBtn.Pushed = true;
			this.VUserListBtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.VUserListBtn.ToolTipText = "ユーザー表示";
			// 
			// SubjectBtn
			// 
			this.SubjectBtn.Text = "話題";
			this.SubjectBtn.ToolTipText = "話題の設定";
			// 
			// SubjectBox
			// 
			this.SubjectBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.SubjectBox.Name = "SubjectBox";
			this.SubjectBox.ReadOnly = true;
			this.SubjectBox.TabIndex = 6;
			this.SubjectBox.TabStop = false;
			this.SubjectBox.Text = "";
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(400, 3);
			this.splitter1.TabIndex = 6;
			this.splitter1.TabStop = false;
			// 
			// UserListSplit
			// 
			this.UserListSplit.Dock = System.Windows.Forms.DockStyle.Right;
			this.UserListSplit.Name = "UserListSplit";
			this.UserListSplit.Size = new System.Drawing.Size(3, 190);
			this.UserListSplit.TabIndex = 7;
			this.UserListSplit.TabStop = false;
			// 
			// PrivateChatForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(440, 260);
			this.MinimumSize = new System.Drawing.Size(200, 150);
			this.Name = "PrivateChatForm";
			this.Text = "プライベートチャット";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PrivateChatForm_Closing);
			this.Load += new System.EventHandler(this.PrivateChatForm_Load);
		}
		#endregion

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			switch(toolBar1.Buttons.IndexOf(e.Button))
			{
				case 0: // PM button.
					userList.PMSend();
					break;

				case 1: // User info button.
					userList.RequestUserInfo();
					break;

				case 2: // Private chat button.
					userList.StartPrivateChat();
					break;

				case 4: // User List On/Off button.
					UserListSplit.Visible = VUserListBtn.Pushed;
					userList.Visible = VUserListBtn.Pushed;
					break;

				case 5: // Subject button.
					InputSubjectDialog dialog = new InputSubjectDialog(app, PCID);
					dialog.ShowDialog(this);
					break;
			}
		}

		private void OnSubjectAsync(int pcID, string subject)
		{
			try
			{
				BeginInvoke(showSubject, new object[]{pcID, subject});
			}
			catch(Exception){}
		}

		private void OnSubject(int pcID, string subject)
		{
			// 他のプライベートチャットの話題は無視
			if(pcID == PCID)
			{
				SubjectBox.Text = subject;
			}
		}

		/// <summary>
		/// 閉じるとプライベートチャットから退出し、設定によってログを保存する。
		/// </summary>
		private void PrivateChatForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			app.ChatSender.SendPrivateChatLeave(PCID);

			if(app.Setting.SaveChatLogCheck && !ChatViewBox.Text.Equals(""))
			{
				AutoLogSave logSave = new AutoLogSave(app);
				logSave.SavePC(ChatViewBox.Text, app.loginInfo.ServerName);
			}

			if(WindowState != FormWindowState.Maximized)
			{
				WindowState = FormWindowState.Normal;
			}
			WindowPositionSetting.Save(Location, Size, "PrivateChatForm");
			app.MainForm.RemoveOwnedForm(this);
		}

		private void PrivateChatForm_Load(object sender, System.EventArgs e)
		{
			Rectangle bounds = WindowPositionSetting.Load("PrivateChatForm");
			if(bounds.Width > 0)
			{
				Bounds = bounds;
			}
			pcChatInput.ChatInputBox.Focus();
		}

		private delegate void ShowSubjectDelegate(int pcID, string subject);
	}
}
