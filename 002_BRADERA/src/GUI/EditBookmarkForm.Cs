namespace BRADERA.GUI {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using BRADERA.DOC;

	public class EditBookmarkForm : System.Windows.Forms.Form {

    #region member

		private System.Windows.Forms.ListView BookmarkView;
		private System.Windows.Forms.Button AddBtn;
		private System.Windows.Forms.Button DeleteBtn;
		private System.Windows.Forms.Button EditBtn;
		private System.Windows.Forms.Button OpenFolderBtn;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ImageList IconImage;

		private App app;

		private System.Windows.Forms.Button CloseBtn;
		private System.Windows.Forms.Button ReloadBtn;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem AddMenu;
		private System.Windows.Forms.MenuItem EditMenu;
		private System.Windows.Forms.MenuItem DeleteMenu;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem OpenFolderMenu;
		private BRADERA.DOC.BookmarkManager manager;
    #endregion 

    #region method

		public EditBookmarkForm(App app) {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this.app = app;
			this.manager = new BRADERA.DOC.BookmarkManager(this.BookmarkView ,this.app);
			this.manager.InitializeList();
			this.BookmarkView.Columns[0].Width = this.BookmarkView.Width - 20;

			//設定に書き込みが行われた際に呼び出してもらう
			this.app.Setting.OnShowInTasBarCheck += new BRADERA.DOC.SettingManager.SettingChangeEvent(OnOptionChanged);
			ChangeShowInTaskBar();
		}

		public void ChangeShowInTaskBar() {
			if (this.app.Setting.ShowInTaskBarCheck){
				this.ShowInTaskbar = false;
				this.app.MainForm.AddOwned(this);
			}else{
				this.ShowInTaskbar = true;
				this.app.MainForm.RemoveOwnedForm(this);
			}
		}
		public void OnOptionChanged() {
			this.ChangeShowInTaskBar();
		}

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}

			app.Setting.OnShowInTasBarCheck -= new BRADERA.DOC.SettingManager.SettingChangeEvent(OnOptionChanged);	
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent(){
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditBookmarkForm));
			this.BookmarkView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.AddMenu = new System.Windows.Forms.MenuItem();
			this.EditMenu = new System.Windows.Forms.MenuItem();
			this.DeleteMenu = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.OpenFolderMenu = new System.Windows.Forms.MenuItem();
			this.IconImage = new System.Windows.Forms.ImageList(this.components);
			this.AddBtn = new System.Windows.Forms.Button();
			this.DeleteBtn = new System.Windows.Forms.Button();
			this.EditBtn = new System.Windows.Forms.Button();
			this.OpenFolderBtn = new System.Windows.Forms.Button();
			this.CloseBtn = new System.Windows.Forms.Button();
			this.ReloadBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// BookmarkView
			// 
			this.BookmarkView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.BookmarkView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.columnHeader1});
			this.BookmarkView.ContextMenu = this.contextMenu1;
			this.BookmarkView.FullRowSelect = true;
			this.BookmarkView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.BookmarkView.HideSelection = false;
			this.BookmarkView.LabelEdit = true;
			this.BookmarkView.LargeImageList = this.IconImage;
			this.BookmarkView.Name = "BookmarkView";
			this.BookmarkView.Size = new System.Drawing.Size(200, 300);
			this.BookmarkView.SmallImageList = this.IconImage;
			this.BookmarkView.TabIndex = 0;
			this.BookmarkView.View = System.Windows.Forms.View.Details;
			this.BookmarkView.SizeChanged += new System.EventHandler(this.BookmarkView_SizeChanged);
			this.BookmarkView.SelectedIndexChanged += new System.EventHandler(this.BookmarkView_SelectedIndexChanged);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.AddMenu,
																						  this.EditMenu,
																						  this.DeleteMenu,
																						  this.menuItem4,
																						  this.OpenFolderMenu});
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// AddMenu
			// 
			this.AddMenu.Index = 0;
			this.AddMenu.Text = "追加(&A)";
			this.AddMenu.Click += new System.EventHandler(this.AddMenu_Click);
			// 
			// EditMenu
			// 
			this.EditMenu.Index = 1;
			this.EditMenu.Text = "編集(&E)";
			this.EditMenu.Click += new System.EventHandler(this.EditMenu_Click);
			// 
			// DeleteMenu
			// 
			this.DeleteMenu.Index = 2;
			this.DeleteMenu.Text = "削除(&D)";
			this.DeleteMenu.Click += new System.EventHandler(this.DeleteMenu_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 3;
			this.menuItem4.Text = "-";
			// 
			// OpenFolderMenu
			// 
			this.OpenFolderMenu.Index = 4;
			this.OpenFolderMenu.Text = "フォルダ開く(&O)";
			this.OpenFolderMenu.Click += new System.EventHandler(this.OpenFolderMenu_Click);
			// 
			// IconImage
			// 
			this.IconImage.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.IconImage.ImageSize = new System.Drawing.Size(16, 16);
			this.IconImage.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IconImage.ImageStream")));
			this.IconImage.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// AddBtn
			// 
			this.AddBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.AddBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AddBtn.Location = new System.Drawing.Point(208, 8);
			this.AddBtn.Name = "AddBtn";
			this.AddBtn.TabIndex = 1;
			this.AddBtn.Text = "追加";
			this.AddBtn.Click += new System.EventHandler(this.AddBtn_Click);
			// 
			// DeleteBtn
			// 
			this.DeleteBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.DeleteBtn.Enabled = false;
			this.DeleteBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DeleteBtn.Location = new System.Drawing.Point(208, 48);
			this.DeleteBtn.Name = "DeleteBtn";
			this.DeleteBtn.TabIndex = 2;
			this.DeleteBtn.Text = "削除";
			this.DeleteBtn.Click += new System.EventHandler(this.DeleteBtn_Click);
			// 
			// EditBtn
			// 
			this.EditBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.EditBtn.Enabled = false;
			this.EditBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.EditBtn.Location = new System.Drawing.Point(208, 88);
			this.EditBtn.Name = "EditBtn";
			this.EditBtn.TabIndex = 3;
			this.EditBtn.Text = "編集";
			this.EditBtn.Click += new System.EventHandler(this.EditBtn_Click);
			// 
			// OpenFolderBtn
			// 
			this.OpenFolderBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.OpenFolderBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OpenFolderBtn.Location = new System.Drawing.Point(208, 128);
			this.OpenFolderBtn.Name = "OpenFolderBtn";
			this.OpenFolderBtn.TabIndex = 4;
			this.OpenFolderBtn.Text = "フォルダ開く";
			this.OpenFolderBtn.Click += new System.EventHandler(this.OpenFolderBtn_Click);
			// 
			// CloseBtn
			// 
			this.CloseBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.CloseBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CloseBtn.Location = new System.Drawing.Point(208, 272);
			this.CloseBtn.Name = "CloseBtn";
			this.CloseBtn.TabIndex = 5;
			this.CloseBtn.Text = "閉じる";
			this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
			// 
			// ReloadBtn
			// 
			this.ReloadBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.ReloadBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ReloadBtn.Location = new System.Drawing.Point(208, 224);
			this.ReloadBtn.Name = "ReloadBtn";
			this.ReloadBtn.TabIndex = 6;
			this.ReloadBtn.Text = "再読み込み";
			this.ReloadBtn.Click += new System.EventHandler(this.ReloadBtn_Click);
			// 
			// EditBookmarkForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(288, 301);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ReloadBtn,
																		  this.CloseBtn,
																		  this.OpenFolderBtn,
																		  this.EditBtn,
																		  this.DeleteBtn,
																		  this.AddBtn,
																		  this.BookmarkView});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(0, 328);
			this.Name = "EditBookmarkForm";
			this.Text = "お気に入りの編集";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.EditBookmarkForm_Closing);
			this.Load += new System.EventHandler(this.EditBookmarkForm_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void BookmarkView_SizeChanged(object sender, System.EventArgs e) {
			this.BookmarkView.Columns[0].Width = this.BookmarkView.Width - 20;
		}

		private void AddBtn_Click(object sender, System.EventArgs e) {
			SaveBookmarkForm addForm = new SaveBookmarkForm("","","",this.app);
			addForm.ShowDialog();
			this.manager.InitializeList();
			this.app.MainForm.ReloadBookmarkMenu_Click(this,System.EventArgs.Empty);
		
		}		

		private void DeleteBtn_Click(object sender, System.EventArgs e) {
			try {
				ListViewItem[] list = new ListViewItem[this.BookmarkView.SelectedItems.Count];
				for (int i = 0;i < this.BookmarkView.SelectedItems.Count;i++){
					list[i] = this.BookmarkView.SelectedItems[i];
				}
				this.manager.DeleteBookmark(list);
			}catch(Exception) {
				
			}
			this.app.MainForm.ReloadBookmarkMenu_Click(this,System.EventArgs.Empty);
		}

		private void OpenFolderBtn_Click(object sender, System.EventArgs e) {
			try {
				System.Diagnostics.Process.Start(this.app.Setting.FavoriteFolder);
			}catch(Exception) {
				
			}
		}

		private void CloseBtn_Click(object sender, System.EventArgs e) {
			this.Close();
		}

		private void EditBtn_Click(object sender, System.EventArgs e) {
			try {
				BookmarkFile bmFile = new BookmarkFile(this.app);

				foreach (ListViewItem item in this.BookmarkView.SelectedItems) {
					string host,portNumber,hostName;
					bmFile.LoadBookMark(item.Text,out host,out portNumber,out hostName);
					new SaveBookmarkForm(item.Text,hostName,host,portNumber,this.app).Show();
				}
			}catch(Exception){
				
			}
		}

		private void BookmarkView_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (this.BookmarkView.SelectedItems.Count > 0) {
				this.DeleteBtn.Enabled = true;
				this.EditBtn.Enabled = true;
			}else {
				this.DeleteBtn.Enabled = false;
				this.EditBtn.Enabled = false;
			}
		}

		private void ReloadBtn_Click(object sender, System.EventArgs e) {
			this.manager.InitializeList();
		}

		private void EditBookmarkForm_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			if (this.WindowState != FormWindowState.Maximized) {
				this.WindowState = FormWindowState.Normal;
			}
			WindowPositionSetting.Save(this.Location,this.Size,"EditBookmarkForm");	
			this.app.MainForm.RemoveOwnedForm(this);
		}

		private void EditBookmarkForm_Load(object sender, System.EventArgs e) {
			this.Bounds = BRADERA.DOC.WindowPositionSetting.Load("EditBookmarkForm");
		}

		private void contextMenu1_Popup(object sender, System.EventArgs e) {
			if (this.BookmarkView.SelectedItems.Count > 0) {
				this.EditMenu.Enabled = true;
				this.DeleteMenu.Enabled = true;
			}else {
				this.EditMenu.Enabled = false;
				this.DeleteMenu.Enabled = false;
			}
		}

		private void AddMenu_Click(object sender, System.EventArgs e) {
			this.AddBtn_Click(this,System.EventArgs.Empty);			
		}

		private void EditMenu_Click(object sender, System.EventArgs e) {
			this.EditBtn_Click(this,System.EventArgs.Empty);			
		}

		private void DeleteMenu_Click(object sender, System.EventArgs e) {
			this.DeleteBtn_Click(this,System.EventArgs.Empty);			
		}

		private void OpenFolderMenu_Click(object sender, System.EventArgs e) {
			this.OpenFolderBtn_Click(this,System.EventArgs.Empty);			
		}

    #endregion      
	}
}
