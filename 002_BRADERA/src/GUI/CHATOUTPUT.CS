using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using BRADERA;
using BRADERA.DOC;
using BRADERA.Helper;
using BRADERA.Win32API;

namespace BRADERA.GUI {
	#region ChatOutine
	/// <summary>
	/// ChatOutput
	/// </summary>
	public abstract class AbstractChatOutput : System.Windows.Forms.RichTextBox {
		protected App app;
		private System.Text.RegularExpressions.Regex r;

		public AbstractChatOutput() {}

		public AbstractChatOutput(App app) {
			this.app = app;
			InitializeComponent();
		}

        
		private void InitializeComponent() {
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.HideSelection = false;
			this.Location = new System.Drawing.Point(0, 25);
			this.Name = "ChatViewBox";
			this.ReadOnly = true;
			this.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.Size = new System.Drawing.Size(397, 190);
			this.TabIndex = 2;
			this.Text = "";
			this.LinkClicked            += 
				new System.Windows.Forms.LinkClickedEventHandler(this.ChatViewBox_LinkClicked);
			this.TextChanged            +=
				new EventHandler(this.ChatViewBox_TextChanged);

			// SettingManager eventsの登録
			app.Setting.OnChatFont += new SettingManager.SettingChangeEvent(OnChatFontChanged);
			app.Setting.OnChatFontColor += new SettingManager.SettingChangeEvent(OnChatFontColorChanged);
			app.Setting.OnChatBackColor += new SettingManager.SettingChangeEvent(OnChatViewBackColorChanged);

			this.Font      = app.Setting.ChatFont;
			this.ForeColor = Color.FromArgb(app.Setting.ChatFontColor);
			this.BackColor = Color.FromArgb(app.Setting.ChatBackColor);

			this.ContextMenu = new ChatOutputMenu(this, app);

			r = new System.Text.RegularExpressions.Regex("\r\n");

			this.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;

			this.MaxLength = 0;
		}

		protected void OnChat(string msg) {
			if(app.Setting.PlaySoundCheck && app.Setting.ChatSoundCheck) {
				PLAYSOUND.PlayAsync(System.Windows.Forms.Application.StartupPath+@"\Sound\Chat.wav");
			}
				
			if(app.Setting.FlashBarCheck && 
				app.Setting.OnChatFlashCheck && 
				this.Parent != Form.ActiveForm) {
                    
				FLASHWINDOWEX.FlashTray_TIMER(this.Parent.Handle, app.Setting.FlashTaskTimerCheck);
			}

			if(ShowSoja(msg)) return;
			else if(ShowSojaAction(msg)) return;

			string[] array = r.Split(msg);
			bool f = false;
			bool optionMsg = false;

			for(int i = 1; i < array.Length; i++) {
				this.Select(this.Text.Length, 0);
				this.SelectionColor = Color.FromArgb(app.Setting.ChatFontColor);
				this.SelectionFont  = app.Setting.ChatFont;

				if(app.Setting.ChatTimeCheck) {
					this.Select(this.Text.Length, 0);
					this.SelectionFont = app.Setting.ChatFont;
					this.SelectionColor = Color.FromArgb(app.Setting.ChatTimeColor);
					this.AppendText("\r\n[" + DateTime.Now.ToString("T") + "]  ");

					this.Select(this.Text.Length, 0);
					this.SelectionColor = Color.FromArgb(app.Setting.ChatFontColor);

					f = true;
				}

				this.Select(this.Text.Length, 0);
				if(array[i].StartsWith(" ***")) {
					this.SelectionColor = Color.FromArgb(app.Setting.ChatOptionColor);
					this.SelectionFont  = new Font(this.SelectionFont.FontFamily,
                        this.SelectionFont.Size,
                        FontStyle.Italic);
					optionMsg = true;
				}
				else {
					this.SelectionColor = Color.FromArgb(app.Setting.ChatFontColor);
					this.SelectionFont  = app.Setting.ChatFont;
				}

				if(app.Setting.ChatTimeCheck) f = true;

				int index = 14;
				if(!f) {
					array[i]="\r\n"+array[i];
					index = 16;
				}

				if(optionMsg) {
					this.SelectionColor = Color.FromArgb(app.Setting.ChatOptionColor);
					this.SelectionFont  = new Font(this.SelectionFont.FontFamily,
                        this.SelectionFont.Size,
                        FontStyle.Italic);
					this.AppendText(array[i]);

					KeywordCheck(array[i]);

				} else {
					try {
						int c = index;
						byte[] MsgBytes = SupportClass.GetEncodedBytes(SettingManager.EncodeName, array[i]); 
						string userNameStr;
						userNameStr    =
							SupportClass.GetEncodedString(SettingManager.EncodeName,MsgBytes,0,c + 1);
						string chatMsg;
						chatMsg    = 
							SupportClass.GetEncodedString(SettingManager.EncodeName,MsgBytes,c + 1,MsgBytes.Length - (c + 1));
                    
						app.Eventchannel.OnChatBelremex(userNameStr, chatMsg);

						this.Select(this.Text.Length, 0);
						this.SelectionColor = Color.FromArgb(app.Setting.ChatUserColor);
						this.AppendText(userNameStr);

						this.Select(this.Text.Length, 0);
						this.SelectionColor = Color.FromArgb(app.Setting.ChatFontColor);
						this.AppendText(chatMsg);

						KeywordCheck(chatMsg);

					} catch(Exception) {}
				}
			}
		}

		private void KeywordCheck( string msg) {
			if(app.Setting.KeywordCheck) {
				if(app.Setting.SAItems == null) return;
				for(int i=0;i<app.Setting.SAItems.Length;i++) {
					if(msg.IndexOf(app.Setting.SAItems[i].Keyword) > 0) {
						if(app.Setting.SAItems[i].Sound)	PLAYSOUND.PlayAsync(app.Setting.SAItems[i].SoundFilePath);
						if(app.Setting.SAItems[i].Dialog)	MessageBox.Show("キーワード「"+app.Setting.SAItems[i].Keyword+"」を検出しました。","BELREMEX - キーワード",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
				}
			}
		}

		private void InitialFont() {
			this.Select(this.Text.Length, 0);
			this.SelectionColor = Color.FromArgb(app.Setting.ChatFontColor);
			this.SelectionFont  = app.Setting.ChatFont;
		}

		private void InputTime() {
			if(app.Setting.ChatTimeCheck) {
				InitialFont();
				this.SelectionColor = Color.FromArgb(app.Setting.ChatTimeColor);
				this.AppendText("\r\n[" + DateTime.Now.ToString("T") + "]  ");

				InitialFont();
			} else {
				InitialFont();
				this.AppendText("\r\n");
			}
		}

		private bool ShowSoja(string msg) {
			if(msg.StartsWith("\r\n<")) {
				System.IO.StringReader reader = new System.IO.StringReader(msg);
				string s = "";
				int flg = 0;
				string userNameStr = "";

				while((s = reader.ReadLine()) != null) {
					if(s.Equals("") && flg == 0) {
						flg++;
						continue;
					}

					InputTime();

					if(flg == 1) {
						userNameStr = s.Substring(0, s.IndexOf("> ")+1);
						string chatMsg = " " + s.Substring(s.IndexOf("> ")+2, s.Length - s.IndexOf("> ")-2);


						KeywordCheck(chatMsg);

						app.Eventchannel.OnChatBelremex(userNameStr, chatMsg);

						this.Select(this.Text.Length, 0);
						this.SelectionColor = Color.FromArgb(app.Setting.ChatUserColor);
						this.AppendText(userNameStr);

						InitialFont();
						this.AppendText(chatMsg);

						flg++;
						continue;
					} else {
						this.Select(this.Text.Length, 0);
						this.SelectionColor = Color.FromArgb(app.Setting.ChatUserColor);
						this.AppendText(userNameStr);

						InitialFont();
						if(!s.Equals("")) {
							this.AppendText(s);

							KeywordCheck(s);

							app.Eventchannel.OnChatBelremex(userNameStr, s);
						}
					}
				}

				if(reader != null) reader.Close();
				return true;
			}

			return false;
		}

		private bool ShowSojaAction(string msg) {
			if(msg.StartsWith("\r\n>>>")) {
				System.IO.StringReader reader = new System.IO.StringReader(msg);
				string s = "";
				int flg = 0;
				string userNameStr = "";

				while((s = reader.ReadLine()) != null) {
					if(s.Equals("") && flg == 0) {
						flg++;
						continue;
					}

					InputTime();

					if(flg == 1) {
						userNameStr = s.Substring(0, s.IndexOf(" ",4));

						this.SelectionColor = Color.FromArgb(app.Setting.ChatOptionColor);
						this.SelectionFont  = new Font(this.SelectionFont.FontFamily,
							this.SelectionFont.Size,
							FontStyle.Italic);
						this.AppendText(userNameStr);
						this.AppendText(s.Substring(s.IndexOf(" ",4), s.Length - s.IndexOf(" ",4)));

						flg++;
						continue;
					} else {
						this.SelectionColor = Color.FromArgb(app.Setting.ChatOptionColor);
						this.SelectionFont  = new Font(this.SelectionFont.FontFamily,
							this.SelectionFont.Size,
							FontStyle.Italic);
						this.AppendText(userNameStr);
						if(!s.Equals("")) {
							this.AppendText(" " + s);
						}
					}
				}

				if(reader != null) reader.Close();
				return true;
			}

			return false;
		}

		public void ChatViewBox_TextChanged(object sender, EventArgs e) {
			if(((Form)this.Parent).WindowState == System.Windows.Forms.FormWindowState.Minimized &&
				this.HideSelection == false) {
				this.HideSelection = true;
			}
		}
        
		private void ChatViewBox_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e) {
			try {
				if(app.Setting.IENewWindowCheck) System.Diagnostics.Process.Start("IEXPLORE", e.LinkText);
				else System.Diagnostics.Process.Start(e.LinkText);
			} catch (Exception) {}
		}

		#region SettingManager.eventsのハンドラ
		// ChatFontの変更通知のハンドラ
		private void OnChatFontChanged() {
			this.Font = app.Setting.ChatFont;
		}

		// ChatFontColorの変更通知のハンドラ
		private void OnChatFontColorChanged() {
			this.ForeColor = Color.FromArgb(app.Setting.ChatFontColor);
		}

		// ChatViewBackColorの変更通知のハンドラ
		private void OnChatViewBackColorChanged() {
			this.BackColor = Color.FromArgb(app.Setting.ChatBackColor);
		}
		#endregion

		new public void Dispose() {
			this.LinkClicked -= new System.Windows.Forms.LinkClickedEventHandler(this.ChatViewBox_LinkClicked);
			this.TextChanged -= new EventHandler(this.ChatViewBox_TextChanged);

			// SettingManager eventsのうち、登録済みのものを解除する
			app.Setting.OnChatFont -= new SettingManager.SettingChangeEvent(OnChatFontChanged);
			app.Setting.OnChatFontColor -= new SettingManager.SettingChangeEvent(OnChatFontColorChanged);
			app.Setting.OnChatBackColor -= new SettingManager.SettingChangeEvent(OnChatViewBackColorChanged);

			base.Dispose();
		}

		#region OnMouseDown
		protected override void OnMouseDown(MouseEventArgs e) {
		}
		#endregion

		#region OnGotFocus
		protected override void OnGotFocus(EventArgs e) {
			long ver  =-1;

			do {
				//Auto_ScrollVertical
				ver = MessageSend.SendMessage(this.Handle,
					EM_MsgList.EM_SETOPTIONS,
					EM_MsgList.ECOOP_XOR,
					EM_MsgList.ES_AUTOVSCROLL);
			} while((ver&(int)EM_MsgList.ES_AUTOVSCROLL)==(int)EM_MsgList.ES_AUTOVSCROLL);
		}
		#endregion

		#region OnLostFocus
		protected override void OnLostFocus(EventArgs e) {
			long ver  =-1;

			//Auto_ScrollVertical
			ver = MessageSend.SendMessage(this.Handle,
				EM_MsgList.EM_SETOPTIONS,
				EM_MsgList.ECOOP_OR,
				EM_MsgList.ES_AUTOVSCROLL);

		}
		#endregion
	}
	#endregion


	#region ChatOutputMenu
	/// <summary>
	/// AbstractChatOutput
	/// </summary>
	public class ChatOutputMenu : ContextMenu {
		protected AbstractChatOutput chatOutput;
		protected App app;

		private MenuItem CopyMenu        = new MenuItem();
		private MenuItem SaveChatLogMenu = new MenuItem();
		private MenuItem ChatViewOptionMenu = new MenuItem();
		private MenuItem menuItem7       = new MenuItem();
		private MenuItem menuItem8       = new MenuItem();

		#region ChatOutMenu
		public ChatOutputMenu() {}
		public ChatOutputMenu(System.Windows.Forms.MenuItem[] menuItems) : base (menuItems) {}

		public ChatOutputMenu(AbstractChatOutput chatOutput, App app) {
			this.chatOutput = chatOutput;
			this.app = app;
			InitalMenu();
		}
		#endregion

		#region InitalMenu
		public void InitalMenu() {
			this.MenuItems.AddRange(
				new System.Windows.Forms.MenuItem[]{
													   CopyMenu, 
													   menuItem7,
													   SaveChatLogMenu,
													   menuItem8,
													   ChatViewOptionMenu});
			this.Popup += new System.EventHandler(this.ChatOutPutMenu_Popup);

			CopyMenu.Index = 0;
			CopyMenu.Shortcut= Shortcut.CtrlC;
			CopyMenu.Text = "コピー(&C)";
			CopyMenu.Click +=
				new System.EventHandler(this.CopyMenu_Click);

			menuItem7.Index = 1;
			menuItem7.Text = "-";

			SaveChatLogMenu.Index = 2;
			SaveChatLogMenu.Text = "ログを保存(&S)";
			SaveChatLogMenu.Click +=
				new System.EventHandler(this.SaveChatLogMenu_Click);

			menuItem8.Index = 3;
			menuItem8.Text = "-";

			ChatViewOptionMenu.Index = 4;
			ChatViewOptionMenu.Text = "設定(&O)";
			ChatViewOptionMenu.Click +=
				new System.EventHandler(this.ChatViewOptionMenu_Click);
		}
		#endregion

		private void ChatOutPutMenu_Popup(object sender, EventArgs e) {
			if(chatOutput.SelectionLength == 0) {
				CopyMenu.Enabled = false;
			} else {
				CopyMenu.Enabled = true;
			}

		}

		private void CopyMenu_Click(object sender, EventArgs e) {
			chatOutput.Copy();
		}

		private void SaveChatLogMenu_Click(object sender, EventArgs e) {
			SaveChatLog();
		}

		private void SaveChatLog() {
			System.Windows.Forms.SaveFileDialog openFileDialog = new SaveFileDialog();

			openFileDialog.Filter           = "txt files (*.txt)|*.txt";
			openFileDialog.FilterIndex      = 1;
			openFileDialog.DefaultExt       = "txt files | *.txt";
			openFileDialog.RestoreDirectory = true;

			if(openFileDialog.ShowDialog() == DialogResult.OK &&
				openFileDialog.FileName.Length > 0) {
				// In the code page of the client's own chat logs (Mono's SaveFile writes plain text as ASCII).
				System.IO.File.WriteAllText(openFileDialog.FileName,chatOutput.Text,System.Text.Encoding.GetEncoding(932));
			}
		}

		private void ChatViewOptionMenu_Click(object sender, EventArgs e) {
			SettingForm settingForm = new SettingForm(app);
			settingForm.tabControl1.SelectedTab = settingForm.tabControl1.TabPages[1];
			settingForm.ShowDialog();
		}
	}
	#endregion


	#region MainChatOutput
	/// <summary>
	/// MainFormChatOutput
	/// </summary>
	public class MainChatOutput : AbstractChatOutput {
		private OnChatDelegate onChatDelegate;

		public MainChatOutput() {}

		public MainChatOutput(App app) : base(app) {
			onChatDelegate = new OnChatDelegate(base.OnChat);
			app.Eventchannel.Chat += 
				new BRADERA.PacketProcess.EventChannel.ChatEvent(OnChatAsync);
		}

		private void OnChatAsync(string msg) {
			try {
				this.Parent.BeginInvoke(onChatDelegate, new object[]{msg});
			} catch (Exception) {
			}
		}

		new public void Dispose() {
			app.Eventchannel.Chat -= 
				new BRADERA.PacketProcess.EventChannel.ChatEvent(OnChatAsync);
			base.Dispose();
		}
    
		private delegate void OnChatDelegate(string msg);
	}
	#endregion

	#region PCChatOutput
	/// <summary>
	/// PrivateChatOutput
	/// </summary>
	public class PCChatOutput : AbstractChatOutput {

		private ShowPCChat showPCChat;
		private IPrivateChatForm pcForm;

		public PCChatOutput() {}

		public PCChatOutput(App app, IPrivateChatForm pcForm) : base(app) {
			this.pcForm = pcForm;
			showPCChat = new ShowPCChat(OnPrivateChat);
			app.Eventchannel.PrivateChat += 
				new BRADERA.PacketProcess.EventChannel.PrivateChatEvent(OnPrivateChatAsync);
		}

		private void OnPrivateChatAsync(int PCID, string Msg) {
			try {
				this.Parent.BeginInvoke(showPCChat, new object[]{PCID, Msg});
			} catch (Exception) {
			}
		}

		private void OnPrivateChat(int PCID, string msg) {
			try {
				if(pcForm.PCID == PCID)	base.OnChat(msg);
			} catch(Exception){}
		}

		new public void Dispose() {
			app.Eventchannel.PrivateChat -= 
				new BRADERA.PacketProcess.EventChannel.PrivateChatEvent(OnPrivateChatAsync);
			base.Dispose();
		}

		private delegate void ShowPCChat(int PCID, string Msg);
	}
	#endregion
}
