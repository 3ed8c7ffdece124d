/*
 * Shows a list of saved trackers, each a name and an address, above a tab control that holds one
 * TrackerTabPage per opened connection. On Load, LoadConfig reads column widths, the 2byte toggle
 * and the list height from TrackerConfig.xml, restores the window bounds, and deserializes the
 * list items from TrackerList.bin. On Closing, the same values go back to both files. The toolbar,
 * the context menu and double-clicking the list all route into the same handlers. Settings change
 * events re-apply font, colors and taskbar ownership while the form lives.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Text;
using System.Resources;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using BRADERA.DOC;

namespace BRADERA.GUI
{
	public class TrackerFormParent : System.Windows.Forms.Form, ITrackerList
	{
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.StatusBar statusBar1;
		/// <summary> 必要なデザイナ変数です。</summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		public System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Button SearchBtn;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.ListView TrackerListView;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ContextMenu TrackerMenu;
		private System.Windows.Forms.MenuItem TConnectMenu;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem AddMenu;
		private System.Windows.Forms.MenuItem EditMenu;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem DeleteMenu;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ImageList imageList3;
		private System.Windows.Forms.ImageList imageList4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.TextBox FilterBox;

		/// <summary>
		/// Source of settings and of the main form; used from the constructor through Dispose.
		/// </summary>
		App app;

		/// <summary>
		/// Shared with every tab created by ConnectToTracker; on close it is replaced by the
		/// selected tab's own configuration before being saved.
		/// </summary>
		public ServerViewConfing		serverViewConfing = new ServerViewConfing();


		#region コンストラクタ、デストラクタ

		public TrackerFormParent(App app)
		{
			InitializeComponent();

			this.app = app;

			// All four events run OnOptionChange; Dispose removes these same handlers.
			app.Setting.OnTrackerFont		+= new BRADERA.DOC.SettingManager.SettingChangeEvent(OnOptionChange);
			app.Setting.OnTrackerFontColor	+= new BRADERA.DOC.SettingManager.SettingChangeEvent(OnOptionChange);
			app.Setting.OnTrackerBackColor	+= new BRADERA.DOC.SettingManager.SettingChangeEvent(OnOptionChange);
			app.Setting.OnShowInTasBarCheck	+= new BRADERA.DOC.SettingManager.SettingChangeEvent(OnOptionChange);
			
			// Needs app.MainForm to exist already, because ChangeShowInTaskBar adds or removes
			// this form from its owned forms.
			ChangeShowInTaskBar();
		}

		#endregion


		#region サーバー接続

		public void ChangeShowInTaskBar()
		{
			// When the setting is on, the form leaves the taskbar and is handed to
			// app.MainForm.AddOwned; otherwise it returns to the taskbar and is detached from the
			// main form.
			if(app.Setting.ShowInTaskBarCheck)
			{
				this.ShowInTaskbar = false;
				app.MainForm.AddOwned(this);
			}
			else
			{
				this.ShowInTaskbar = true;
				app.MainForm.RemoveOwnedForm(this);
			}
		}


		public void ConnectToTracker(string address, string name)
		{
			// Each call opens a new tab, even if the same address is already open.
			TrackerTabPage newTab = new TrackerTabPage(app, name, tabControl1);

			newTab.StateView = statusBar1;
			// Takes the toggle's state at creation; later toggles reach existing tabs through
			// checkBox1_CheckedChanged.
			newTab.SortOutCheck = checkBox1.Checked;
			newTab.ImageIndex = 0;
			newTab.SetServerListConfig(serverViewConfing);

			tabControl1.Controls.Add(newTab);
			// Selects the new last tab before the connection starts, e.g. with two tabs open the
			// new one gets index 2.
			tabControl1.SelectedIndex = tabControl1.Controls.Count - 1;
			
			newTab.ConnectToTrackerAsync(address);
		}

		#endregion


		#region そのたのメソッド

		public void AddTracker(string Name, string Address)
		{
			// Image 0 plus the address as sub-item 1; TrackerListView_DoubleClick reads the
			// address from SubItems[1], so this order must hold.
			ListViewItem newItem = new ListViewItem(Name,0);
			newItem.SubItems.Add(Address);
			TrackerListView.Items.Add(newItem);
		}

		#endregion


		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				// Removing a freshly created delegate works because delegates compare equal by
				// target and method.
				app.Setting.OnTrackerFont		-= new BRADERA.DOC.SettingManager.SettingChangeEvent(OnOptionChange);
				app.Setting.OnTrackerFontColor	-= new BRADERA.DOC.SettingManager.SettingChangeEvent(OnOptionChange);
				app.Setting.OnTrackerBackColor	-= new BRADERA.DOC.SettingManager.SettingChangeEvent(OnOptionChange);
				app.Setting.OnShowInTasBarCheck	-= new BRADERA.DOC.SettingManager.SettingChangeEvent(OnOptionChange);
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
			this.components = new Container();
			ResourceManager resources = new ResourceManager(typeof(TrackerFormParent));
			this.imageList1 = new ImageList(this.components);
			this.statusBar1 = new StatusBar();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.SearchBtn = new System.Windows.Forms.Button();
			this.FilterBox = new System.Windows.Forms.TextBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.imageList3 = new System.Windows.Forms.ImageList(this.components);
			this.TrackerListView = new System.Windows.Forms.ListView();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.TrackerMenu = new System.Windows.Forms.ContextMenu();
			this.TConnectMenu = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.AddMenu = new System.Windows.Forms.MenuItem();
			this.EditMenu = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.DeleteMenu = new System.Windows.Forms.MenuItem();
			this.imageList4 = new System.Windows.Forms.ImageList(this.components);
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 405);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Size = new System.Drawing.Size(489, 22);
			this.statusBar1.TabIndex = 7;
			this.statusBar1.Text = "レディ";
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.toolBarButton3,
																						this.toolBarButton5,
																						this.toolBarButton4,
																						this.toolBarButton1,
																						this.toolBarButton2});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(489, 25);
			this.toolBar1.TabIndex = 9;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 8;
			this.toolBarButton3.ToolTipText = "トラッカーを追加";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Enabled = false;
			this.toolBarButton4.ImageIndex = 7;
			this.toolBarButton4.ToolTipText = "トラッカーを削除";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Enabled = false;
			this.toolBarButton2.ImageIndex = 9;
			this.toolBarButton2.ToolTipText = "接続";
			// 
			// checkBox1
			// 
			this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBox1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkBox1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkBox1.Location = new System.Drawing.Point(446, 4);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(38, 18);
			this.checkBox1.TabIndex = 12;
			this.checkBox1.Text = "2byte";
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// SearchBtn
			// 
			this.SearchBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.SearchBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.SearchBtn.Location = new System.Drawing.Point(394, 5);
			this.SearchBtn.Name = "SearchBtn";
			this.SearchBtn.Size = new System.Drawing.Size(48, 17);
			this.SearchBtn.TabIndex = 11;
			this.SearchBtn.Text = "検索";
			this.SearchBtn.Click += new System.EventHandler(this.SearchBtn_Click);
			// 
			// FilterBox
			// 
			this.FilterBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.FilterBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.FilterBox.Location = new System.Drawing.Point(227, 4);
			this.FilterBox.Name = "FilterBox";
			this.FilterBox.Size = new System.Drawing.Size(162, 19);
			this.FilterBox.TabIndex = 10;
			this.FilterBox.Text = "";
			// 
			// tabControl1
			// 
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tabControl1.ImageList = this.imageList3;
			this.tabControl1.Location = new System.Drawing.Point(0, 105);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(489, 300);
			this.tabControl1.TabIndex = 14;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// imageList3
			// 
			this.imageList3.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList3.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
			this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// TrackerListView
			// 
			this.TrackerListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.columnHeader5,
																							  this.columnHeader6});
			this.TrackerListView.ContextMenu = this.TrackerMenu;
			this.TrackerListView.Dock = System.Windows.Forms.DockStyle.Top;
			this.TrackerListView.FullRowSelect = true;
			this.TrackerListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.TrackerListView.HideSelection = false;
			this.TrackerListView.LargeImageList = this.imageList4;
			this.TrackerListView.Location = new System.Drawing.Point(0, 25);
			this.TrackerListView.Name = "TrackerListView";
			this.TrackerListView.Size = new System.Drawing.Size(489, 77);
			this.TrackerListView.SmallImageList = this.imageList4;
			this.TrackerListView.TabIndex = 15;
			this.TrackerListView.View = System.Windows.Forms.View.Details;
			this.TrackerListView.DoubleClick += new System.EventHandler(this.TrackerListView_DoubleClick);
			this.TrackerListView.SelectedIndexChanged += new System.EventHandler(this.TrackerListView_SelectedIndexChanged);
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "トラッカー名";
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "アドレス";
			// 
			// TrackerMenu
			// 
			this.TrackerMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.TConnectMenu,
																						 this.menuItem2,
																						 this.AddMenu,
																						 this.EditMenu,
																						 this.menuItem3,
																						 this.DeleteMenu});
			this.TrackerMenu.Popup += new System.EventHandler(this.TrackerMenu_Popup);
			// 
			// TConnectMenu
			// 
			this.TConnectMenu.Index = 0;
			this.TConnectMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
			this.TConnectMenu.Text = "接続(&C)";
			this.TConnectMenu.Click += new System.EventHandler(this.TConnectMenu_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "-";
			// 
			// AddMenu
			// 
			this.AddMenu.Index = 2;
			this.AddMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.AddMenu.Text = "追加(&A)";
			this.AddMenu.Click += new System.EventHandler(this.AddMenu_Click);
			// 
			// EditMenu
			// 
			this.EditMenu.Index = 3;
			this.EditMenu.Text = "編集(&E)";
			this.EditMenu.Click += new System.EventHandler(this.EditMenu_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 4;
			this.menuItem3.Text = "-";
			// 
			// DeleteMenu
			// 
			this.DeleteMenu.Index = 5;
			this.DeleteMenu.Shortcut = System.Windows.Forms.Shortcut.Del;
			this.DeleteMenu.Text = "削除(&D)";
			this.DeleteMenu.Click += new System.EventHandler(this.DeleteMenu_Click);
			// 
			// imageList4
			// 
			this.imageList4.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList4.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList4.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList4.ImageStream")));
			this.imageList4.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 102);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(489, 3);
			this.splitter1.TabIndex = 16;
			this.splitter1.TabStop = false;
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Enabled = false;
			this.toolBarButton5.ImageIndex = 10;
			this.toolBarButton5.ToolTipText = "選択項目を編集する";
			// 
			// TrackerFormParent
			// 
			this.AcceptButton = this.SearchBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(489, 427);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.TrackerListView);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.SearchBtn);
			this.Controls.Add(this.FilterBox);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.statusBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TrackerFormParent";
			this.Text = "トラッカー";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.TrackerFormParent_Closing);
			this.Load += new System.EventHandler(this.TrackerFormParent_Load);
			this.ResumeLayout(false);

		}
		#endregion


		#region イベントハンドラ

		/// <summary>
		/// Runs for Enter too, since SearchBtn is the AcceptButton. Each page is cast to
		/// TrackerTabPage, so only pages added through ConnectToTracker may live in tabControl1.
		/// </summary>
		private void SearchBtn_Click(object sender, System.EventArgs e)
		{
			for(int i=0; i < tabControl1.TabPages.Count; i++)
			{
				TrackerTabPage page = (TrackerTabPage)tabControl1.TabPages[i];
				page.SearchText(FilterBox.Text);
			}
		}

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			for(int i=0; i < tabControl1.TabPages.Count; i++)
			{	
				TrackerTabPage page = (TrackerTabPage)tabControl1.TabPages[i];
				page.Sort2byteOut(checkBox1.Checked);
			}
		}

		/// <summary>
		/// Positions follow the AddRange order: 0 add, 1 edit, 2 delete, 3 the separator (no case),
		/// 4 connect.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			switch(toolBar1.Buttons.IndexOf(e.Button))
			{
				case 0://追加
					AddMenu_Click(this, EventArgs.Empty);
					break;
				case 1://編集
					EditMenu_Click(this, EventArgs.Empty);
					break;
				case 2://削除
					DeleteMenu_Click(this, EventArgs.Empty);
					break;
				case 4://接続
					TrackerListView_DoubleClick(this, EventArgs.Empty);
					break;
			}
		}

		private void TrackerFormParent_Load(object sender, System.EventArgs e)
		{
			LoadConfig();
		}

		private void TrackerListView_DoubleClick(object sender, System.EventArgs e)
		{
			// Opens one tab per selected row, so a multi-row selection connects to several
			// trackers at once.
			if(TrackerListView.SelectedItems.Count > 0)
			{
				for(int i=0; i < TrackerListView.SelectedItems.Count ;i++)
				{
					ConnectToTracker(TrackerListView.SelectedItems[i].SubItems[1].Text, TrackerListView.SelectedItems[i].Text);
				}
			}
		}

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			// With no tab left, the status bar falls back to its initial text; otherwise the
			// selected tab writes its own state into it.
			if(tabControl1.SelectedTab == null)
			{
					statusBar1.Text = "レディ";
			}
			else	((TrackerTabPage)tabControl1.SelectedTab).SetStateView();
		}

		#endregion


		#region メニュー

		private void TrackerListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Edit, delete and connect need a selection; button 0 (add) stays enabled.
			if(TrackerListView.SelectedItems.Count > 0)
			{
				toolBar1.Buttons[1].Enabled = true;
				toolBar1.Buttons[2].Enabled = true;
				toolBar1.Buttons[4].Enabled = true;
			}
			else
			{
				toolBar1.Buttons[1].Enabled = false;
				toolBar1.Buttons[2].Enabled = false;
				toolBar1.Buttons[4].Enabled = false;
			}
		}

		private void TConnectMenu_Click(object sender, System.EventArgs e)
		{
			TrackerListView_DoubleClick(this, EventArgs.Empty);
		}

		private void AddMenu_Click(object sender, System.EventArgs e)
		{
			AddTrackerDialog add = new AddTrackerDialog(app, this as ITrackerList);
			add.ShowDialog();
		}

		/// <summary>
		/// Removes rows only from the view; the file is rewritten by SaveList when the form closes.
		/// Any exception is swallowed.
		/// </summary>
		private void DeleteMenu_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ( TrackerListView.SelectedItems.Count < 1 ) return;
				foreach (ListViewItem item in TrackerListView.SelectedItems )
				{
					item.Remove();
				}
			}
			catch (Exception)
			{
			}
		}

		private void TrackerMenu_Popup(object sender, System.EventArgs e)
		{
			// Same selection rule as the toolbar buttons, applied when the context menu opens.
			if(TrackerListView.SelectedItems.Count > 0)
			{
				EditMenu.Enabled   = true;
				DeleteMenu.Enabled = true;
				TConnectMenu.Enabled = true;
			}
			else
			{
				EditMenu.Enabled   = false;
				DeleteMenu.Enabled = false;
				TConnectMenu.Enabled = false;
			}

		}

		#endregion


		#region 設定の読み込み・書き込み

		/// <summary>
		/// Expects simple elements such as &lt;TrackerColumn0&gt;120&lt;/TrackerColumn0&gt;. On a
		/// matching element name, the first Read moves to the text node, whose value is parsed;
		/// here that sets column 0 to width 120. The second Read moves past it. A missing file or a
		/// parse error stops reading at that point and leaves earlier values applied.
		/// </summary>
		private void LoadConfig()
		{
			try
			{
				try
				{
					using(StreamReader reader = new StreamReader(Application.StartupPath + "\\Option\\TrackerConfig.xml"))
					{
						XmlTextReader xmlReader = new XmlTextReader(reader);
						// With no resolver, the reader fetches no external DTDs or entities.
						xmlReader.XmlResolver = null;
						
						while (xmlReader.Read())
						{
							switch(xmlReader.Name)
							{
								case "ServerColumn0":
									xmlReader.Read();
									this.serverViewConfing.ServerColumn0 = Convert.ToInt32(xmlReader.Value);
									xmlReader.Read();
									break;

								case "ServerColumn1":
									xmlReader.Read();
									this.serverViewConfing.ServerColumn1 = Convert.ToInt32(xmlReader.Value);
									xmlReader.Read();
									break;

								case "ServerColumn2":
									xmlReader.Read();
									this.serverViewConfing.ServerColumn2 = Convert.ToInt32(xmlReader.Value);
									xmlReader.Read();
									break;

								case "ServerColumn3":
									xmlReader.Read();
									this.serverViewConfing.ServerColumn3 = Convert.ToInt32(xmlReader.Value);
									xmlReader.Read();
									break;

								case "TrackerColumn0":
									xmlReader.Read();
									this.TrackerListView.Columns[0].Width = Convert.ToInt32(xmlReader.Value);
									xmlReader.Read();
									break;

								case "TrackerColumn1":
									xmlReader.Read();
									this.TrackerListView.Columns[1].Width = Convert.ToInt32(xmlReader.Value);
									xmlReader.Read();
									break;

								case "byte":
									xmlReader.Read();
									this.checkBox1.Checked = bool.Parse(xmlReader.Value);
									xmlReader.Read();
									break;

								case "TrackerViewHeight":
									xmlReader.Read();
									int h  = Convert.ToInt32(xmlReader.Value);
									// A negative stored height is ignored and the designer height
									// is kept.
									if(h >= 0) TrackerListView.Height = h;
									xmlReader.Read();
									break;
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}
			finally
			{
				// Runs even when the XML could not be read, so bounds, the list and colors are
				// always applied.
				this.Bounds = WindowPositionSetting.Load("TrackerForm");
				LoadList();

				// Chained assignment gives the list view and the shared tab configuration the same
				// font; the two lines below do the same with the colors.
				this.TrackerListView.Font = this.serverViewConfing.ListFont = app.Setting.TrackerFont;
				this.serverViewConfing.ForeColor = this.TrackerListView.ForeColor = Color.FromArgb(app.Setting.TrackerFontColor);
				this.TrackerListView.BackColor = serverViewConfing.BackColor = Color.FromArgb(app.Setting.TrackerBackColor);
			}
		}


		private void LoadList()
		{
			// Stays empty if the file is missing or fails to deserialize, so the list simply
			// starts empty.
			ArrayList items = new ArrayList();
			try
			{
				IFormatter formatter = new BinaryFormatter();
				// Restricts deserialization to the types listed in TrackerListBinder; anything
				// else throws and is caught below.
				formatter.Binder = new TrackerListBinder();
					
				using(Stream stream = new FileStream(Application.StartupPath + "\\Option\\TrackerList.bin",FileMode.Open,FileAccess.Read,FileShare.Read))
				{
					items = (ArrayList)formatter.Deserialize(stream);
				}
			}
			catch (Exception)
			{
			}

			
			TrackerListView.BeginUpdate();
			for(int i=0; i<items.Count; i++)
			{
				((ListViewItem)items[i]).ImageIndex = 0;
				TrackerListView.Items.Add((ListViewItem)items[i]);
			}
			TrackerListView.EndUpdate();
		}


		/// <summary>
		/// トラッカーリストに含まれる型だけを読み込みます。
		/// </summary>
		private sealed class TrackerListBinder : SerializationBinder
		{
			/// <summary>
			/// Container and drawing types that a serialized ListViewItem list is made of; the
			/// names must match exactly.
			/// </summary>
			static readonly string[] allowedTypes = new string[] {
				"System.Collections.ArrayList", "System.Object", "System.Object[]",
				"System.Drawing.Font", "System.Drawing.Color", "System.Drawing.FontStyle", "System.Drawing.GraphicsUnit" };

			/// <summary>
			/// Accepts a type only when its assembly is mscorlib, System.Windows.Forms or
			/// System.Drawing, and its name is either listed or begins with
			/// "System.Windows.Forms.ListView", which also matches nested names such as
			/// ListViewItem+ListViewSubItem. Returning null lets the formatter load the named type
			/// itself; every other type throws SerializationException.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				bool knownAssembly = assemblyName != null && (assemblyName.StartsWith("mscorlib,") || assemblyName.StartsWith("System.Windows.Forms,") || assemblyName.StartsWith("System.Drawing,"));
				if(knownAssembly && typeName != null && (Array.IndexOf(allowedTypes, typeName) >= 0 || typeName.StartsWith("System.Windows.Forms.ListView")))
				{
					return null;
				}
				throw new SerializationException("Unexpected type in tracker list.");
			}
		}


		void OnOptionChange()
		{
			// Repeats the styling from LoadConfig's finally block, then re-applies taskbar
			// ownership.
			this.TrackerListView.Font = this.serverViewConfing.ListFont = app.Setting.TrackerFont;
			this.serverViewConfing.ForeColor = this.TrackerListView.ForeColor = Color.FromArgb(app.Setting.TrackerFontColor);
			this.TrackerListView.BackColor = serverViewConfing.BackColor = Color.FromArgb(app.Setting.TrackerBackColor);
			
			ChangeShowInTaskBar();
		}


		private void SaveConfig()
		{
			try
			{
				try
				{
					// FileMode.Create truncates any existing file. The element names written here
					// must match the cases in LoadConfig.
					using(FileStream stream = new FileStream(Application.StartupPath + "\\Option\\TrackerConfig.xml",FileMode.Create,FileAccess.Write))
					{
					
						XmlTextWriter xmlWriter = new XmlTextWriter(stream,Encoding.UTF8);
						xmlWriter.WriteStartElement("TrackerConfig");

						xmlWriter.WriteElementString("ServerColumn0", XmlConvert.ToString(this.serverViewConfing.ServerColumn0) );
						xmlWriter.WriteElementString("ServerColumn1", XmlConvert.ToString(this.serverViewConfing.ServerColumn1) );
						xmlWriter.WriteElementString("ServerColumn2", XmlConvert.ToString(this.serverViewConfing.ServerColumn2) );
						xmlWriter.WriteElementString("ServerColumn3", XmlConvert.ToString(this.serverViewConfing.ServerColumn3) );

						xmlWriter.WriteElementString("TrackerColumn0", XmlConvert.ToString(this.TrackerListView.Columns[0].Width) );
						xmlWriter.WriteElementString("TrackerColumn1", XmlConvert.ToString(this.TrackerListView.Columns[1].Width) );
						xmlWriter.WriteElementString("byte",           XmlConvert.ToString(this.checkBox1.Checked) );

						xmlWriter.WriteElementString("TrackerViewHeight", XmlConvert.ToString(this.TrackerListView.Height) );
						
						xmlWriter.WriteEndElement();
						xmlWriter.Close();
					}
				}
				catch (Exception)
				{
				}
			}
			finally
			{
				// Runs even if writing the XML failed, so the window position and the list are
				// still saved.
				WindowPositionSetting.Save(this.Location, this.Size, "TrackerForm");
				SaveList();
			}
		}

		private void SaveList()
		{
			// Copies the current items. They are serialized without a binder, so every type they
			// contain must be accepted by TrackerListBinder, or the next LoadList reads an empty
			// list.
			ArrayList items = new ArrayList(this.TrackerListView.Items);
			try
			{
				IFormatter formatter = new BinaryFormatter();
					
				using(Stream stream = new FileStream(Application.StartupPath + "\\Option\\TrackerList.bin",FileMode.Create,FileAccess.Write))
				{
					formatter.Serialize( stream, items );
				}
			}
			catch (Exception)
			{
			}
		}


		#endregion


		private void TrackerFormParent_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A minimized form is set back to Normal before its Location and Size are saved. A
			// maximized one is left as it is.
			if(this.WindowState != FormWindowState.Maximized)
			{
				this.WindowState = FormWindowState.Normal;
			}

			if(this.tabControl1.SelectedTab != null)
			{
				// Only the selected tab's column settings are kept; other tabs' settings are
				// dropped.
				this.serverViewConfing = ((TrackerTabPage)this.tabControl1.SelectedTab).LoadServerListConfig();
			}

			SaveConfig();

			// Detaches from the main form whichever way the taskbar setting is set.
			app.MainForm.RemoveOwnedForm(this);
		}

		#region Menu

		private void EditMenu_Click(object sender, System.EventArgs e)
		{
			if(TrackerListView.SelectedItems.Count > 0)
			{
				// Opens one modeless dialog per selected item, each given the item to edit.
				for ( int i = 0; i < TrackerListView.SelectedItems.Count; i++ )
				{
					AddTrackerDialog dialog = new AddTrackerDialog( app, this as ITrackerList, TrackerListView.SelectedItems[i] );
					dialog.Show();
				}
			}
		}
		
		#endregion
	}



	/// <summary>
	/// Holds column widths for server lists, which are saved to and loaded from TrackerConfig.xml.
	/// The font and colors come from app.Setting and are not written to that file.
	/// </summary>
	public class ServerViewConfing
	{
		public int	ServerColumn0;
		public int	ServerColumn1;
		public int	ServerColumn2;
		public int	ServerColumn3;

		public Font	ListFont;
		public Color ForeColor;
		public Color BackColor;
	}
}
