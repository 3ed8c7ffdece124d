/*
 * A dialog for composing a reply to one TNews post: it shows the source post read-only with quoted
 * lines coloured, lets the user copy source lines into the body with a ">" prefix, and hands the
 * title and body to app.NewsSender. The constructor stores the post index and folder path, renders
 * the source, prefills the title with "Re: " plus the target, and subscribes to settings and
 * connection events that Dispose removes again. On Load the saved source-pane height, window
 * bounds and news settings are applied and the source is rendered again. Closing writes the height
 * and bounds back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	/// <summary>
	/// TNewsReplyForm の概要の説明
	/// </summary>
	/// \addtogroup GUI_TNews TNewsハンドリング
	/// \ingroup GUI
	/// @{
	public class TNewsReplyPostForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox SouceViewBox;
		private System.Windows.Forms.MenuItem AllQuoteMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox TargetViewBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox TitleInputBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Button	CancelBtn;
		private System.Windows.Forms.Button	OKBtn;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TextBox NewsMsgBox;
		private System.Windows.Forms.ContextMenu OutPutBoxMenu;
		private System.Windows.Forms.MenuItem QuotationMenu;
		private System.Windows.Forms.MenuItem OCopyMenu;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem OSaveLogMenu;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem OOptionMenu;
		private System.Windows.Forms.Splitter splitter1;

		/// <summary>
		/// 必須のデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		//引数
		private App app;
		/// <summary>
		/// Post index passed unchanged to PostTNews when the reply is sent.
		/// </summary>
		private int index;
		private BRADERA.PacketProcess.PacketTNewsFolderAndGroup[] TNewsPath;
		/// <summary>
		/// Kept so TNewsReplyPostForm_Load can render the source again after the config and
		/// settings are applied.
		/// </summary>
		string souceText;
	
		public TNewsReplyPostForm(App app,System.Windows.Forms.Form parentForm,int index,BRADERA.PacketProcess.PacketTNewsFolderAndGroup[] TNewsPath,string target,string souceText)
		{
			InitializeComponent();
			this.app = app;
			this.TNewsPath = TNewsPath;
			this.index = index;
			this.souceText = souceText;
			// AddSouce reads SouceViewBox and app.Setting, so it must run after
			// InitializeComponent and after app is assigned.
			AddSouce(souceText);
			TargetViewBox.Text = target;    //<---対象
			TitleInputBox.Text = "Re: " + target;	//<---件名
			this.app.Setting.OnNewsFont	+= new DOC.SettingManager.SettingChangeEvent(this.OnNewsOptionChanged);
			this.app.Setting.OnNewsBackColor += new DOC.SettingManager.SettingChangeEvent(this.OnNewsOptionChanged);			
			this.app.Setting.OnNewsFontColor += new DOC.SettingManager.SettingChangeEvent(this.OnNewsOptionChanged);
			this.app.ConnectionStateChange += new App.ConnectionChangeEvent(this.OnDisConnected);		
			// The same handler serves every news setting and the taskbar option, because
			// OnNewsOptionChanged reapplies them all and calls ChangeShowInTaskBar.
			app.Setting.OnShowInTasBarCheck += new DOC.SettingManager.SettingChangeEvent(this.OnNewsOptionChanged);		
			ChangeShowInTaskBar();		
		}
		/// <summary>
		/// ShowInTaskBarの省略形
		/// </summary>
		public void ChangeShowInTaskBar()
		{
			// When ShowInTaskBarCheck is set, the form leaves the taskbar and is registered with
			// app.MainForm as an owned window. When it is clear, the form shows in the taskbar and
			// the ownership is dropped.
			if(app.Setting.ShowInTaskBarCheck)
			{
				this.ShowInTaskbar = false;					
				app.MainForm.AddOwned(this);				
			}
			else
			{			
				ShowInTaskbar = true;
				app.MainForm.RemoveOwnedForm(this);				
			}
		}
		/// <summary>
		/// 発言元を追加します。
		/// </summary>
		/// <param name="text"></param>
		private void AddSouce(string text)
		{
			// Clears the box first, so calling this twice (constructor and Load) yields one copy
			// of the text, not two.
			SouceViewBox.Text = "";

			using(System.IO.StringReader reader = new System.IO.StringReader(text))
			{
				string str;
				while((str = reader.ReadLine()) != null)
				{
					if(str.StartsWith(">"))
					{
						// A zero-length selection at the end moves the caret there, so the
						// SelectionColor set next applies to the text appended after it. Every
						// line, the last included, gets a trailing CRLF.
						this.SouceViewBox.Select(SouceViewBox.Text.Length, 0);
						this.SouceViewBox.SelectionColor = Color.FromArgb(this.app.Setting.TNewsQouteColor);
						this.SouceViewBox.AppendText(str + "\r\n");
					}
					else
					{
						this.SouceViewBox.Select(SouceViewBox.Text.Length, 0);			
						this.SouceViewBox.SelectionColor = Color.FromArgb(this.app.Setting.NewsFontColor);
						this.SouceViewBox.AppendText(str + "\r\n");
					}
				}
			}
		}
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Each -= builds a new delegate, which still removes the earlier subscription because
			// delegates compare by target and method. Without these lines app.Setting and app
			// would keep this disposed form alive and call into its controls.
			app.Setting.OnNewsFont -= new DOC.SettingManager.SettingChangeEvent(this.OnNewsOptionChanged);
			app.Setting.OnNewsBackColor -= new DOC.SettingManager.SettingChangeEvent(this.OnNewsOptionChanged);
			app.Setting.OnNewsFontColor -= new DOC.SettingManager.SettingChangeEvent(this.OnNewsOptionChanged);
			app.ConnectionStateChange -= new App.ConnectionChangeEvent(this.OnDisConnected);		
			app.Setting.OnShowInTasBarCheck -= new DOC.SettingManager.SettingChangeEvent(this.OnNewsOptionChanged);		
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BRADERA.GUI.TNewsReplyPostForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.TargetViewBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.TitleInputBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.OKBtn = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.NewsMsgBox = new System.Windows.Forms.TextBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.SouceViewBox = new System.Windows.Forms.RichTextBox();
			this.OutPutBoxMenu = new System.Windows.Forms.ContextMenu();
			this.AllQuoteMenu = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.QuotationMenu = new System.Windows.Forms.MenuItem();
			this.OCopyMenu = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.OSaveLogMenu = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.OOptionMenu = new System.Windows.Forms.MenuItem();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.TargetViewBox,
																				 this.label1,
																				 this.TitleInputBox,
																				 this.label2});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(330, 59);
			this.panel1.TabIndex = 15;
			// 
			// TargetViewBox
			// 
			this.TargetViewBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.TargetViewBox.Location = new System.Drawing.Point(46, 32);
			this.TargetViewBox.Name = "TargetViewBox";
			this.TargetViewBox.ReadOnly = true;
			this.TargetViewBox.Size = new System.Drawing.Size(279, 19);
			this.TargetViewBox.TabIndex = 10;
			this.TargetViewBox.TabStop = false;
			this.TargetViewBox.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 16);
			this.label1.TabIndex = 7;
			this.label1.Text = "件名:";
			// 
			// TitleInputBox
			// 
			this.TitleInputBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.TitleInputBox.Location = new System.Drawing.Point(46, 8);
			this.TitleInputBox.Name = "TitleInputBox";
			this.TitleInputBox.Size = new System.Drawing.Size(280, 19);
			this.TitleInputBox.TabIndex = 1;
			this.TitleInputBox.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 35);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(33, 17);
			this.label2.TabIndex = 8;
			this.label2.Text = "宛先:";
			// 
			// panel3
			// 
			this.panel3.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.CancelBtn,
																				 this.OKBtn});
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 235);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(330, 36);
			this.panel3.TabIndex = 18;
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CancelBtn.Location = new System.Drawing.Point(8, 11);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.TabIndex = 5;
			this.CancelBtn.Text = "キャンセル";
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// OKBtn
			// 
			this.OKBtn.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.OKBtn.Enabled = false;
			this.OKBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKBtn.Location = new System.Drawing.Point(248, 11);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 4;
			this.OKBtn.Text = "投稿";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.NewsMsgBox,
																				 this.splitter1,
																				 this.SouceViewBox});
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 59);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(330, 176);
			this.panel2.TabIndex = 19;
			// 
			// NewsMsgBox
			// 
			this.NewsMsgBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.NewsMsgBox.Location = new System.Drawing.Point(0, 67);
			this.NewsMsgBox.MaxLength = 0;
			this.NewsMsgBox.Multiline = true;
			this.NewsMsgBox.Name = "NewsMsgBox";
			this.NewsMsgBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.NewsMsgBox.Size = new System.Drawing.Size(330, 109);
			this.NewsMsgBox.TabIndex = 3;
			this.NewsMsgBox.Text = "";
			this.NewsMsgBox.TextChanged += new System.EventHandler(this.TitleInputBox_TextChanged);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 64);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(330, 3);
			this.splitter1.TabIndex = 13;
			this.splitter1.TabStop = false;
			// 
			// SouceViewBox
			// 
			this.SouceViewBox.ContextMenu = this.OutPutBoxMenu;
			this.SouceViewBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.SouceViewBox.Name = "SouceViewBox";
			this.SouceViewBox.ReadOnly = true;
			this.SouceViewBox.Size = new System.Drawing.Size(330, 64);
			this.SouceViewBox.TabIndex = 2;
			this.SouceViewBox.Text = "";
			this.SouceViewBox.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.SouceViewBox_LinkClicked);
			// 
			// OutPutBoxMenu
			// 
			this.OutPutBoxMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.AllQuoteMenu,
																						  this.menuItem1,
																						  this.menuItem2,
																						  this.QuotationMenu,
																						  this.OCopyMenu,
																						  this.menuItem3,
																						  this.OSaveLogMenu,
																						  this.menuItem5,
																						  this.OOptionMenu});
			this.OutPutBoxMenu.Popup += new System.EventHandler(this.OutPutBoxMenu_Popup_1);
			// 
			// AllQuoteMenu
			// 
			this.AllQuoteMenu.Index = 0;
			this.AllQuoteMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.AllQuoteMenu.Text = "全て引用(&E)";
			this.AllQuoteMenu.Click += new System.EventHandler(this.AllQuoteMenu_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Shortcut = System.Windows.Forms.Shortcut.CtrlW;
			this.menuItem1.Text = "引用(&W)";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 2;
			this.menuItem2.Text = "-";
			// 
			// QuotationMenu
			// 
			this.QuotationMenu.Index = 3;
			this.QuotationMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
			this.QuotationMenu.Text = "引用コピー(&M)";
			this.QuotationMenu.Click += new System.EventHandler(this.QuotationMenu_Click);
			// 
			// OCopyMenu
			// 
			this.OCopyMenu.Index = 4;
			this.OCopyMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.OCopyMenu.Text = "コピー(&C)";
			this.OCopyMenu.Click += new System.EventHandler(this.OCopyMenu_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 5;
			this.menuItem3.Text = "-";
			// 
			// OSaveLogMenu
			// 
			this.OSaveLogMenu.Index = 6;
			this.OSaveLogMenu.Text = "ログ保存(&S)";
			this.OSaveLogMenu.Click += new System.EventHandler(this.OSaveLogMenu_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 7;
			this.menuItem5.Text = "-";
			// 
			// OOptionMenu
			// 
			this.OOptionMenu.Index = 8;
			this.OOptionMenu.Text = "設定(&O)";
			this.OOptionMenu.Click += new System.EventHandler(this.OOptionMenu_Click);
			// 
			// TNewsReplyPostForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(330, 271);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panel2,
																		  this.panel3,
																		  this.panel1});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TNewsReplyPostForm";
			this.Text = "返信";
			this.Load += new System.EventHandler(this.TNewsReplyPostForm_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.TNewsReplyPostForm_Closing);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// The form closes right after the call whatever PostTNews does.
			app.NewsSender.PostTNews(index,TitleInputBox.Text,NewsMsgBox.Text,TNewsPath,true);			
			Close();
		}
		//TextBox変更
		private void TitleInputBox_TextChanged(object sender, System.EventArgs e)
		{
			// Wired only to NewsMsgBox.TextChanged. Posting is allowed only when both the title
			// and the body are non-empty. The title starts as "Re: " plus the target, so typing a
			// body is normally what enables the button.
			if(TitleInputBox.Text.Length > 0 && NewsMsgBox.Text.Length > 0)
				OKBtn.Enabled = true;
			else
				OKBtn.Enabled = false;
		}		

		private void OutPutBoxMenu_Popup(object sender, System.EventArgs e)
		{
			if(SouceViewBox.SelectionLength == 0){
				OCopyMenu.Enabled = false;
				QuotationMenu.Enabled = false;
			}
			else{
				OCopyMenu.Enabled = true;
				QuotationMenu.Enabled = true;
			}
		}

		private void OCopyMenu_Click(object sender, System.EventArgs e)
		{
			SouceViewBox.Copy();
		}

		/// <summary>
		/// ログ保存Menu:ログファイルに保存する
		/// </summary>
		private void OSaveLogMenu_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = "txt files (*.txt)|*.txt";
			saveFileDialog.FilterIndex = 1;
			saveFileDialog.DefaultExt = "txt";
			saveFileDialog.RestoreDirectory = true;
			if(saveFileDialog.ShowDialog() == DialogResult.OK && saveFileDialog.FileName.Length > 0)
			{
				// Writes the source view's text as plain text, so the quote colours are not kept.
				SouceViewBox.SaveFile (saveFileDialog.FileName, RichTextBoxStreamType.PlainText);
			}
		}

		private void OOptionMenu_Click(object sender, System.EventArgs e)
		{
			SettingForm frm = new SettingForm(this.app);
			// Opens the settings dialog modally on its third tab (index 2).
			frm.tabControl1.SelectedTab = frm.tabControl1.TabPages[ 2 ];
			frm.ShowDialog();
		}

		private void QuotationMenu_Click(object sender, System.EventArgs e)
		{
			string str = this.SouceViewBox.SelectedText;

			using(System.IO.StringReader reader = new System.IO.StringReader(str))
			{
				string buf, writestr = "";
				while((buf = reader.ReadLine()) != null)
				{
					// Each line gets ">" and CRLF. For example, a selection "a\nb" becomes
					// ">a\r\n>b\r\n".
					writestr = writestr + ">" + buf + "\r\n";
				}
				// The false argument leaves the text on the clipboard only while this application
				// runs.
				System.Windows.Forms.Clipboard.SetDataObject(writestr, false);
			}
		}

		/// <summary>
		/// This is the Popup handler wired in InitializeComponent. Copy, quote-copy and quote items
		/// are enabled only while text is selected in the source view.
		/// </summary>
		private void OutPutBoxMenu_Popup_1(object sender, System.EventArgs e)
		{
			if(SouceViewBox.SelectionLength == 0){
				OCopyMenu.Enabled = false;
				QuotationMenu.Enabled = false;
				menuItem1.Enabled = false;
			}
			else{
				OCopyMenu.Enabled = true;
				QuotationMenu.Enabled = true;
				menuItem1.Enabled = true;
			}
		}

		private void TNewsReplyPostForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{ 
			// A minimized window is set back to Normal, so the Location and Size saved by
			// ConfigSave are its restored bounds. A maximized one is left as is.
			if(this.WindowState != FormWindowState.Maximized)
				this.WindowState = FormWindowState.Normal;
			ConfigSave();
			app.MainForm.RemoveOwnedForm(this);
		}
			
		/// <summary>
		/// 窓の位置とかセーブする
		/// </summary>
		private void ConfigSave()
		{
			try
			{
				// Produces <Config><NewsSourceHeight>n</NewsSourceHeight></Config> in Option under
				// the startup path, replacing any earlier file. Any I/O or XML failure is
				// swallowed.
				using(System.IO.FileStream fs = new System.IO.FileStream(System.Windows.Forms.Application.StartupPath + @"\Option\TNewsReplyConfig.xml",System.IO.FileMode.Create,System.IO.FileAccess.Write))
				{
					System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(fs,System.Text.Encoding.UTF8);
					writer.WriteStartElement("Config");
	                writer.WriteElementString("NewsSourceHeight",System.Xml.XmlConvert.ToString(this.SouceViewBox.Height));
					writer.WriteEndElement();
					writer.Close();
				}
			}
			catch(System.Exception)
			{
			}
			finally
			{
				// Runs in finally, so the window position is stored even when the XML write
				// failed.
				DOC.WindowPositionSetting.Save(
					this.Location,this.Size,"TNewsReplyWindow");
			}
		}

		/// <summary>
		/// コンフィグのロード
		/// </summary>
		private void LoadConfig()
		{
			try
			{
				using(System.IO.StreamReader reader = new System.IO.StreamReader(System.Windows.Forms.Application.StartupPath + @"\Option\TNewsReplyConfig.xml")	)
				{
					System.Xml.XmlTextReader textReader = new System.Xml.XmlTextReader(reader);
					while (textReader.Read())
					{
						switch (textReader.Name)
						{
							case "NewsSourceHeight":
							{
								// The first Read moves to the text node holding the number. The
								// second moves onto the end tag, which also has the name
								// NewsSourceHeight, so the outer loop's next Read moves past it
								// instead of matching it again. Negative heights are ignored.
								textReader.Read();
								int height = System.Convert.ToInt32(textReader.Value);
								if(height >= 0)
									this.SouceViewBox.Height = height;
								textReader.Read();
								break;
							}
						}
					}
				}
			}
			catch(System.Exception)
			{
			}
			finally
			{
				// Runs even when the file is missing or malformed. Bounds come from the shared
				// position store, then fonts and colours are applied.
				this.Bounds = DOC.WindowPositionSetting.Load("TNewsReplyWindow");
				OnNewsOptionChanged();
			}
		}		
		
		/// <summary>
		/// ロード時の処理
		/// </summary>
		private void TNewsReplyPostForm_Load(object sender, System.EventArgs e)
		{
			LoadConfig();
			// Renders the source again so its line colours follow the settings just applied by
			// LoadConfig.
			AddSouce(souceText);
		}
		/// <summary>
		/// 全て引用
		/// </summary>
		private void AllQuoteMenu_Click(object sender, System.EventArgs e)
		{
			// Quotes the whole source view, not only the selection, and appends the result to the
			// end of the body.
			string str = this.SouceViewBox.Text;

			using(System.IO.StringReader reader = new System.IO.StringReader(str))
			{
				string buf, writestr = "";
				while((buf = reader.ReadLine()) != null)
				{
					writestr = writestr + ">" + buf + "\r\n";
				}
				this.NewsMsgBox.AppendText(writestr);
			}
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			// Same quoting as QuotationMenu_Click, but the result is appended to the body instead
			// of the clipboard.
			string str = this.SouceViewBox.SelectedText;

			using(System.IO.StringReader reader = new System.IO.StringReader(str))
			{
				string buf, writestr = "";
				while((buf = reader.ReadLine()) != null)
				{
					writestr = writestr + ">" + buf + "\r\n";
				}
				this.NewsMsgBox.AppendText(writestr);
			}		
		}
		/// <summary>
		/// TNews関係の全ての設定が変わったらよぶやつ
		/// </summary>
		private void OnNewsOptionChanged()
		{
			NewsMsgBox.Font = app.Setting.NewsFont;
			NewsMsgBox.BackColor = Color.FromArgb(app.Setting.NewsBackColor);
			NewsMsgBox.ForeColor = Color.FromArgb(app.Setting.NewsFontColor);	

			SouceViewBox.Font = app.Setting.NewsFont;
			SouceViewBox.BackColor = Color.FromArgb(app.Setting.NewsBackColor);
			SouceViewBox.ForeColor = Color.FromArgb(app.Setting.NewsFontColor);			
			ChangeShowInTaskBar();		
		}

		private void OnDisConnected(bool state)
		{
			// Only a lost connection is handled: the post button is hidden and the title marked. A
			// later true state leaves both as they are.
			if(!state)
			{
				this.OKBtn.Visible = false;				
				this.Text = "返信 - 接続していません。";
			}
		}

		/// <summary>
		/// リンクを開く
		/// </summary>
		private void SouceViewBox_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
		{
			try
			{
				// ToLinkUri returns null for text that does not resolve to an allowed scheme, so
				// such links do nothing. Any failure starting the process is swallowed.
				Uri uri = ToLinkUri(e.LinkText);
				if(uri == null)
					return;
				if(this.app.Setting.IENewWindowCheck)
					System.Diagnostics.Process.Start("IEXPLORE", uri.AbsoluteUri);
				else
					System.Diagnostics.Process.Start(uri.AbsoluteUri);
			}
			catch(System.Exception)
			{
			}						
		}

		/// <summary>
		/// リンク文字列をURLとして解釈する(ブラウザ・メーラで開くもの以外はnull)
		/// </summary>
		private static Uri ToLinkUri(string linkText)
		{
			Uri uri;
			if(linkText == null)
				return null;
			if(!Uri.TryCreate(linkText, UriKind.Absolute, out uri))
			{
				if(!Uri.TryCreate(Uri.UriSchemeHttp + Uri.SchemeDelimiter + linkText, UriKind.Absolute, out uri))
					return null;
			}
			string scheme = uri.Scheme;
			if(scheme == Uri.UriSchemeHttp || scheme == Uri.UriSchemeHttps || scheme == Uri.UriSchemeFtp
				|| scheme == Uri.UriSchemeMailto || scheme == Uri.UriSchemeNews || scheme == Uri.UriSchemeNntp)
				return uri;
			return null;
		}
	}
	/// @}
}
