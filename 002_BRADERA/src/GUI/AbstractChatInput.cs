/*
 * Base chat input control: pressing the send button records non-empty text in a history list and
 * hands it to SendChat, which passes it through the app's before-send event for subclasses to
 * deliver; the box is then cleared. Up and Down walk that history through a wrapping cursor,
 * PageDown sends an action chat, and dropped string arrays are appended.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	public abstract class AbstractChatInput : System.Windows.Forms.UserControl
	{
		protected System.Windows.Forms.Form parentForm;
		protected System.Windows.Forms.Button sendChatBtn;
		protected System.Windows.Forms.TextBox chatInputBox;
		protected App app;

		public System.Windows.Forms.TextBox ChatInputBox
		{
			get
			{
				return chatInputBox;
			}
		}
		private System.ComponentModel.Container components = null;
		protected string inputText = String.Empty;

		/// <summary> 一つ前の発言を呼び出したものを覚えておくやつ </summary>
		protected ArrayList ChatHistory = new ArrayList();
		/// <summary> カレント </summary>
		protected int currentChatHistory = 0;

		public AbstractChatInput( System.Windows.Forms.Form parentForm ,App app) : base()
		{
			InitializeComponent();
			this.app = app;
			chatInputBox.ContextMenu = new ChatInputMenu( this ,app );

			this.parentForm = parentForm;

			// Because the box leaves AcceptsReturn at its default, Enter in the form clicks this
			// button.
			this.parentForm.AcceptButton = this.sendChatBtn;

			// Dispose removes these handlers, so the settings object stops referencing this
			// control.
			this.app.Setting.OnChatFont += new DOC.SettingManager.SettingChangeEvent( this.OnChatFontChanged );
			this.app.Setting.OnChatFontColor += new DOC.SettingManager.SettingChangeEvent( this.OnChatFontColorChanged );
			this.app.Setting.OnChatBackColor += new DOC.SettingManager.SettingChangeEvent( this.OnChatViewBackColorChanged );

			this.chatInputBox.Font = this.app.Setting.ChatFont;
			this.chatInputBox.ForeColor = Color.FromArgb( app.Setting.ChatFontColor );
			this.chatInputBox.BackColor = Color.FromArgb( app.Setting.ChatBackColor );

			this.chatInputBox.MaxLength = 0;
		}

		public void sendChatBtn_Click(object sender, System.EventArgs e)
		{
			// History is updated before SendChat runs, and the box is cleared only afterwards
			// because SendChat reads chatInputBox.Text.
			if( this.chatInputBox.Text != "" ){
				ChatHistory.Add( this.chatInputBox.Text );
				CurrentChatHistory = ChatHistory.Count -1;
				SendChat();
				this.chatInputBox.ResetText();
			}
		}

		protected abstract void SendActionChat();

		/// <summary>
		/// inputText is passed by reference so the event can rewrite it; overrides call this first
		/// and then test inputText.
		/// </summary>
		protected virtual void SendChat(){
			this.inputText = chatInputBox.Text;
			this.app.Eventchannel.OnBeforSendChat( ref inputText );
		}

		protected void chatInputBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( e.KeyData == Keys.PageDown ){
				this.SendChatAction();
				
			};
			if( e.KeyData == Keys.Escape ){
				this.chatInputBox.ResetText();
			}
			// Each key shows the entry at the cursor and then moves the cursor. With three entries
			// and the cursor at 2, repeated Up shows entries 2, 1 and 0, then wraps back to 2.
			// With no history the lookup throws, and the catch leaves the box unchanged.
			try{
				if( e.KeyData == Keys.Up ){
					this.chatInputBox.Text =  (string)ChatHistory[CurrentChatHistory];
					CurrentChatHistory--;
				}else if( e.KeyData == Keys.Down ){
					this.chatInputBox.Text =  (string)ChatHistory[CurrentChatHistory];
					CurrentChatHistory++;
				}
			}catch( Exception ){
			}
		}

		/// <summary>
		/// Unlike the send button, this adds nothing to history and skips the before-send event.
		/// </summary>
		public void SendChatAction(){
			if( this.chatInputBox.Text != "" ){
				this.SendActionChat();
				this.chatInputBox.ResetText();
			}
			
		}
		/// <summary>
		/// self filtering GET SET
		/// </summary>
		protected int CurrentChatHistory{
			// Reading repairs the field: a value below 0 wraps to the last index, and a value past
			// the end wraps to 0.
			get{
				if( currentChatHistory < 0 ){
					currentChatHistory = ChatHistory.Count -1;
				}
				if( currentChatHistory > (ChatHistory.Count -1 ) ){
					currentChatHistory = 0;
				}
				return currentChatHistory;
			}
			set{
				currentChatHistory = value;
			}
		}

		private void chatInputBox_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Fewer than three elements appends the first one; otherwise the even-indexed elements
			// are joined with trailing spaces, so {"a","x","b","y","c"} appends "a b c ".
			if( e.Data.GetData( "System.String[]" ) != null ){
				string[] vstring = (string[]) e.Data.GetData( "System.String[]" );
				if( vstring.Length < 3 ){
					this.chatInputBox.AppendText( vstring[0] );
				} else {
					string query = "";
					for( int i=0 ; i < vstring.Length ; i += 2 )
					{
						query = query + vstring[i] + " ";
					}
					this.chatInputBox.AppendText( query );
				}
				this.chatInputBox.Focus();
			}
		}

		private void chatInputBox_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Every drag is offered as a copy; DragDrop then filters the data.
			e.Effect = DragDropEffects.Copy;
		}

		#region "外部からのイベント通知 --------------------------------------------"
		private void OnChatFontChanged(){
			this.chatInputBox.Font = app.Setting.ChatFont;
		}

		private void OnChatFontColorChanged(){
			this.chatInputBox.ForeColor = Color.FromArgb( app.Setting.ChatFontColor );
		}

		private void OnChatViewBackColorChanged(){
			this.chatInputBox.BackColor = Color.FromArgb( app.Setting.ChatBackColor );
		}
		#endregion"外部からのイベント通知 --------------------------------------------"

		/// <summary> 使用されているすべてのリソースをクリーンアップします。 </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}

			app.Setting.OnChatFont -= new DOC.SettingManager.SettingChangeEvent( this.OnChatFontChanged );
			app.Setting.OnChatFontColor -= new DOC.SettingManager.SettingChangeEvent( this.OnChatFontColorChanged );
			app.Setting.OnChatBackColor -= new DOC.SettingManager.SettingChangeEvent( this.OnChatViewBackColorChanged );
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.sendChatBtn = new System.Windows.Forms.Button();
			this.chatInputBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// sendChatBtn
			// 
			this.sendChatBtn.Location = new System.Drawing.Point(435, 8);
			this.sendChatBtn.Name = "sendChatBtn";
			this.sendChatBtn.Size = new System.Drawing.Size(75, 32);
			this.sendChatBtn.TabIndex = 2;
			this.sendChatBtn.Text = "button1";
			this.sendChatBtn.Click += new System.EventHandler(this.sendChatBtn_Click);
			// 
			// chatInputBox
			// 
			this.chatInputBox.AllowDrop = true;
			this.chatInputBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chatInputBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chatInputBox.MaxLength = 0;
			this.chatInputBox.Multiline = true;
			this.chatInputBox.Name = "chatInputBox";
			this.chatInputBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.chatInputBox.Size = new System.Drawing.Size(301, 39);
			this.chatInputBox.TabIndex = 1;
			this.chatInputBox.Text = "";
			this.chatInputBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chatInputBox_KeyDown);
			this.chatInputBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.chatInputBox_DragDrop);
			this.chatInputBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.chatInputBox_DragEnter);
			// 
			// AbstractChatInput
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.chatInputBox,
																		  this.sendChatBtn});
			this.Name = "AbstractChatInput";
			this.Size = new System.Drawing.Size(301, 39);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
