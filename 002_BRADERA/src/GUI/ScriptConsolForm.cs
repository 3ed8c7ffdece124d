/*
 * Hosts an editor window for a single JScript .NET or Visual Basic .NET script that is compiled
 * and run through a ScriptManager. Text typed into the RichTextBox is what ScriptManager checks
 * and runs, and a compile error moves the caret to the failing line. Added assembly references are
 * kept twice: registered in the ScriptManager and shown as ReferenceNode children of the tree's
 * first root node. Saving writes the script text plus a sibling ".conf" file. The textChanged flag
 * links editing, reference changes and the save prompt on closing. Word wrap and reference-pane
 * visibility go to an XML file on close and are read back on load.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BRADERA.Script;
using System.IO;
using System.Xml;
using System.Text;
using System.Diagnostics;
using BRADERA.DOC;

namespace BRADERA.GUI
{
	/// <summary>
	/// Script editor form.
	/// </summary>
	internal class ScriptConsolForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem mnuEditCopy;
		private System.Windows.Forms.MenuItem mnuOptionWordWrap;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuFileSave;
		private System.Windows.Forms.MenuItem mnuFileSaveAs;
		private System.Windows.Forms.MenuItem mnuFileSeparator1;
		private System.Windows.Forms.MenuItem mnuFileClose;
		private System.Windows.Forms.MenuItem mnuFileExit;
		private System.Windows.Forms.MenuItem mnuEdit;
		private System.Windows.Forms.MenuItem mnuEditCut;
		private System.Windows.Forms.MenuItem mnuEditPaste;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem mnuEditSelectAll;
		private System.Windows.Forms.MenuItem mnuOption;
		private App app;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private BRADERA.Script.ScriptManager scriptMgr;
		public System.Windows.Forms.ToolBar toolBar2;
		private System.Windows.Forms.ToolBarButton tbFileSave;
		private System.Windows.Forms.ToolBarButton tbSeparator1;
		private System.Windows.Forms.ToolBarButton tbEditCut;
		private System.Windows.Forms.ToolBarButton tbEditCopy;
		private System.Windows.Forms.ToolBarButton tbEditPaste;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.RichTextBox textBox1;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.MenuItem mnuScriptCheck;
		private System.Windows.Forms.MenuItem mnuScriptRun;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem CCutMenu;
		private System.Windows.Forms.MenuItem CCopyMenu;
		private System.Windows.Forms.MenuItem CPasteMenu;
		private System.Windows.Forms.MenuItem CSelectAllMenu;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.TreeView ReferenceView;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem mnuReference;
		private System.Windows.Forms.MenuItem mnuAddReference;
		private System.Windows.Forms.ContextMenu CmnuRefTree;
		private System.Windows.Forms.MenuItem CmnuDelete;
		private System.Windows.Forms.MenuItem CmnuPropaty;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton CheckBtn;
		private System.Windows.Forms.ToolBarButton BuidBtn;
		private System.Windows.Forms.ToolBarButton ReferenceBtn;
		private System.Windows.Forms.ToolBarButton StopBtn;
		private System.Windows.Forms.MenuItem mnuScriptStop;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		/// <summary>
		/// Chooses the language: it is passed to ScriptManager, and it selects the title suffix and
		/// the save-dialog filter and extension.
		/// </summary>
		private bool jscript = false;
		/// <summary>
		/// Set by any edit, reference addition or boot-load toggle, and cleared only by a
		/// successful save or at the end of Load; ScriptConsolForm_Closing uses it to decide
		/// whether to ask about saving.
		/// </summary>
		private bool textChanged = false;
		private System.Windows.Forms.MenuItem mnuLoadScript;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton tbOpenFolder;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem CmnuAdd;
		/// <summary>
		/// Empty until the script has a file; while empty, an overwrite save falls through to the
		/// Save As dialog.
		/// </summary>
		private string savePath = string.Empty;

		/// <summary>
		/// Shared by the find dialog and "find next", so the F3 search continues from the state the
		/// find dialog left behind.
		/// </summary>
		private LogViewer.FindClass findClass;


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="app"></param>
		/// <param name="jscript"></param>
		public ScriptConsolForm(App app,bool jscript)
		{
			// Controls must exist before Initialize touches textBox1 and the form title.
			InitializeComponent();

			Initialize(app,jscript);	
			// All three font and colour events reuse OnOptionChanged, which reapplies every style
			// value at once, so one handler covers any of them.
			app.Setting.OnMsgFont += new SettingManager.SettingChangeEvent (OnOptionChanged);
			app.Setting.OnPMFontColor +=new SettingManager.SettingChangeEvent (OnOptionChanged);
			app.Setting.OnPMBackColor +=new SettingManager.SettingChangeEvent (OnOptionChanged);
		}


		/// <summary>
		/// When Event changed.
		/// </summary>
		private void OnOptionChanged()
		{
			// The editor and the reference tree get the same font and colours; Color.FromArgb
			// reads the stored int as a packed ARGB value.
			textBox1.Font = ReferenceView.Font = app.Setting.PMFont ;
			textBox1.ForeColor = ReferenceView.ForeColor = Color.FromArgb (app.Setting.PMFontColor) ;
			textBox1.BackColor = ReferenceView.BackColor = Color.FromArgb (app.Setting.PMBackColor) ;
		}

		/// <summary>
		/// Initialize form.
		/// </summary>
		/// <param name="app"></param>
		/// <param name="jscript"></param>
		private void Initialize(App app,bool jscript)
		{
			this.app = app;
			this.jscript = jscript;
	
			// ScriptManager supplies the starting script text, which goes into the editor on the
			// next line; that assignment raises TextChanged, so textChanged is reset later in
			// ScriptConsolForm_Load.
			scriptMgr = new ScriptManager(app,jscript);
			textBox1.Text = scriptMgr.Script ;
		
			findClass = new LogViewer.FindClass(textBox1);

			// The suffix is appended to whatever title the designer set, so this runs only once
			// per form, right after InitializeComponent.
			if(jscript == true)
				this.Text += " - JScript .NET";
			else
				this.Text += " - Visual Basic .NET";
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="app"></param>
		/// <param name="jscript"></param>
		/// <param name="src"></param>
		public ScriptConsolForm(App app,bool jscript,ScriptItem src)
		{
			InitializeComponent();

			// Initialize sets the default text and title first; both are overwritten below with
			// the stored item's source and name.
			Initialize(app,jscript);	
			textBox1.Text = src.Src;
			try
			{
				if(src.Reference != null)
				{
					// Each entry is expected as "name|path"; an entry without a '|' makes s[1]
					// throw, and the empty catch then skips that entry and every later one.
					for(int i=0;i<src.Reference.Length;i++)
					{
						string t = src.Reference[i];
						string[] s = t.Split('|');
						this.AddReference(s[0],s[1]);
					}
				}
			}
			catch(Exception ){}

			// Restores the boot-load check mark so that it is written back when SaveScriptConfig
			// runs.
			this.mnuLoadScript.Checked = src.BootLoad;
			// With SrcPath stored, Ctrl+S overwrites the original file instead of opening the Save
			// As dialog.
			this.savePath = src.SrcPath;
			
			this.Text = src.Name;

			if(jscript == true)
				this.Text += " - JScript .NET";
			else
				this.Text += " - Visual Basic .NET";
		}
		
		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the managed components container is released here; scriptMgr is disposed in the
			// Closing handler.
			if( disposing )
			{
				if(components != null)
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ScriptConsolForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.button3 = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.RichTextBox();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.CCutMenu = new System.Windows.Forms.MenuItem();
			this.CCopyMenu = new System.Windows.Forms.MenuItem();
			this.CPasteMenu = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.CSelectAllMenu = new System.Windows.Forms.MenuItem();
			this.ReferenceView = new System.Windows.Forms.TreeView();
			this.CmnuRefTree = new System.Windows.Forms.ContextMenu();
			this.CmnuAdd = new System.Windows.Forms.MenuItem();
			this.CmnuDelete = new System.Windows.Forms.MenuItem();
			this.CmnuPropaty = new System.Windows.Forms.MenuItem();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.mnuEditCut = new System.Windows.Forms.MenuItem();
			this.mnuEditCopy = new System.Windows.Forms.MenuItem();
			this.mnuEditPaste = new System.Windows.Forms.MenuItem();
			this.mnuEditSelectAll = new System.Windows.Forms.MenuItem();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.mnuOptionWordWrap = new System.Windows.Forms.MenuItem();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuFileSave = new System.Windows.Forms.MenuItem();
			this.mnuFileSaveAs = new System.Windows.Forms.MenuItem();
			this.mnuFileSeparator1 = new System.Windows.Forms.MenuItem();
			this.mnuFileClose = new System.Windows.Forms.MenuItem();
			this.mnuFileExit = new System.Windows.Forms.MenuItem();
			this.mnuEdit = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.mnuScriptCheck = new System.Windows.Forms.MenuItem();
			this.mnuScriptRun = new System.Windows.Forms.MenuItem();
			this.mnuScriptStop = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.mnuAddReference = new System.Windows.Forms.MenuItem();
			this.mnuLoadScript = new System.Windows.Forms.MenuItem();
			this.mnuOption = new System.Windows.Forms.MenuItem();
			this.mnuReference = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.toolBar2 = new System.Windows.Forms.ToolBar();
			this.tbFileSave = new System.Windows.Forms.ToolBarButton();
			this.tbSeparator1 = new System.Windows.Forms.ToolBarButton();
			this.tbEditCut = new System.Windows.Forms.ToolBarButton();
			this.tbEditCopy = new System.Windows.Forms.ToolBarButton();
			this.tbEditPaste = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.CheckBtn = new System.Windows.Forms.ToolBarButton();
			this.BuidBtn = new System.Windows.Forms.ToolBarButton();
			this.StopBtn = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.ReferenceBtn = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.tbOpenFolder = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Controls.Add(this.splitter1);
			this.panel1.Controls.Add(this.button3);
			this.panel1.Controls.Add(this.textBox1);
			this.panel1.Controls.Add(this.ReferenceView);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 3;
			this.panel1.Location = new System.Drawing.Point(0, 25);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(529, 411);
			this.panel1.TabIndex = 4;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(142, 3);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(2, 405);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			this.splitter1.Visible = false;
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(470, 140);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(1, 0);
			this.button3.TabIndex = 1;
			this.button3.Text = "button3";
			// 
			// textBox1
			// 
			this.textBox1.AcceptsTab = true;
			this.textBox1.AllowDrop = true;
			this.textBox1.ContextMenu = this.contextMenu1;
			this.textBox1.DetectUrls = false;
			this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox1.HideSelection = false;
			this.textBox1.Location = new System.Drawing.Point(142, 3);
			this.textBox1.MaxLength = 0;
			this.textBox1.Name = "textBox1";
			this.textBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.textBox1.Size = new System.Drawing.Size(384, 405);
			this.textBox1.TabIndex = 0;
			this.textBox1.TabStop = false;
			this.textBox1.Text = "";
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			this.textBox1.SelectionChanged += new System.EventHandler(this.textBox1_SelectionChanged);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
							this.CCutMenu,
							this.CCopyMenu,
							this.CPasteMenu,
							this.menuItem8,
							this.CSelectAllMenu});
			this.contextMenu1.Popup += new System.EventHandler(this.editContextMenu_Popup);
			// 
			// CCutMenu
			// 
			this.CCutMenu.Index = 0;
			this.CCutMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.CCutMenu.Text = "切り取り(&T)";
			this.CCutMenu.Click += new System.EventHandler(this.CCutMenu_Click);
			// 
			// CCopyMenu
			// 
			this.CCopyMenu.Index = 1;
			this.CCopyMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.CCopyMenu.Text = "コピー(&C)";
			this.CCopyMenu.Click += new System.EventHandler(this.CCopyMenu_Click);
			// 
			// CPasteMenu
			// 
			this.CPasteMenu.Index = 2;
			this.CPasteMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.CPasteMenu.Text = "貼り付け(&P)";
			this.CPasteMenu.Click += new System.EventHandler(this.CPasteMenu_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 3;
			this.menuItem8.Text = "-";
			// 
			// CSelectAllMenu
			// 
			this.CSelectAllMenu.Index = 4;
			this.CSelectAllMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.CSelectAllMenu.Text = "すべて選択(&A)";
			this.CSelectAllMenu.Click += new System.EventHandler(this.CSelectAllMenu_Click);
			// 
			// ReferenceView
			// 
			this.ReferenceView.ContextMenu = this.CmnuRefTree;
			this.ReferenceView.Dock = System.Windows.Forms.DockStyle.Left;
			this.ReferenceView.ImageIndex = 1;
			this.ReferenceView.ImageList = this.imageList2;
			this.ReferenceView.Location = new System.Drawing.Point(3, 3);
			this.ReferenceView.Name = "ReferenceView";
			this.ReferenceView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
																					  new System.Windows.Forms.TreeNode("追加した参照", 0, 0),
																					  new System.Windows.Forms.TreeNode("既定の参照", 0, 0, new System.Windows.Forms.TreeNode[] {
																																													new System.Windows.Forms.TreeNode("System", 1, 1),
																																													new System.Windows.Forms.TreeNode("System.Drawing", 1, 1),
																																													new System.Windows.Forms.TreeNode("System.Windows.Forms", 1, 1),
																																													new System.Windows.Forms.TreeNode("System.Xml", 1, 1),
																																													new System.Windows.Forms.TreeNode("BELREMEX", 1, 1)})});
			this.ReferenceView.Size = new System.Drawing.Size(139, 405);
			this.ReferenceView.TabIndex = 3;
			this.ReferenceView.Visible = false;
			this.ReferenceView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ReferenceView_MouseDown);
			this.ReferenceView.VisibleChanged += new System.EventHandler(this.ReferenceView_VisibleChanged);
			// 
			// CmnuRefTree
			// 
			this.CmnuRefTree.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.CmnuAdd,
																						this.CmnuDelete,
																						this.CmnuPropaty});
			this.CmnuRefTree.Popup += new System.EventHandler(this.CmnuRefTree_Popup);
			// 
			// CmnuAdd
			// 
			this.CmnuAdd.Index = 0;
			this.CmnuAdd.Text = "参照の追加(&A)";
			this.CmnuAdd.Click += new System.EventHandler(this.mnuAddReference_Click);
			// 
			// CmnuDelete
			// 
			this.CmnuDelete.Index = 1;
			this.CmnuDelete.Text = "削除(&D)";
			this.CmnuDelete.Click += new System.EventHandler(this.CmnuDelete_Click);
			// 
			// CmnuPropaty
			// 
			this.CmnuPropaty.Index = 2;
			this.CmnuPropaty.Text = "プロパティ";
			this.CmnuPropaty.Click += new System.EventHandler(this.CmnuPropaty_Click);
			// 
			// imageList2
			// 
			this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// mnuEditCut
			// 
			this.mnuEditCut.Index = 0;
			this.mnuEditCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.mnuEditCut.Text = "切り取り(&T)";
			this.mnuEditCut.Click += new System.EventHandler(this.CCutMenu_Click);
			// 
			// mnuEditCopy
			// 
			this.mnuEditCopy.Index = 1;
			this.mnuEditCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.mnuEditCopy.Text = "コピー(&C)";
			this.mnuEditCopy.Click += new System.EventHandler(this.CCopyMenu_Click);
			// 
			// mnuEditPaste
			// 
			this.mnuEditPaste.Index = 2;
			this.mnuEditPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.mnuEditPaste.Text = "貼り付け(&P)";
			this.mnuEditPaste.Click += new System.EventHandler(this.CPasteMenu_Click);
			// 
			// mnuEditSelectAll
			// 
			this.mnuEditSelectAll.Index = 4;
			this.mnuEditSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.mnuEditSelectAll.Text = "すべて選択(&A)";
			this.mnuEditSelectAll.Click += new System.EventHandler(this.CSelectAllMenu_Click);
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 436);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Size = new System.Drawing.Size(529, 22);
			this.statusBar1.TabIndex = 5;
			// 
			// mnuOptionWordWrap
			// 
			this.mnuOptionWordWrap.Index = 0;
			this.mnuOptionWordWrap.Text = "右端で折り返す(&W)";
			this.mnuOptionWordWrap.Click += new System.EventHandler(this.mnuOptionWordWrap_Click);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuFile,
																					  this.mnuEdit,
																					  this.menuItem5,
																					  this.mnuOption,
																					  this.menuItem6});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuFileSave,
																					this.mnuFileSaveAs,
																					this.mnuFileSeparator1,
																					this.mnuFileClose,
																					this.mnuFileExit});
			this.mnuFile.Text = "ファイル(&F)";
			// 
			// mnuFileSave
			// 
			this.mnuFileSave.Index = 0;
			this.mnuFileSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.mnuFileSave.Text = "上書き保存(&S)";
			this.mnuFileSave.Click += new System.EventHandler(this.mnuFileSave_Click);
			// 
			// mnuFileSaveAs
			// 
			this.mnuFileSaveAs.Index = 1;
			this.mnuFileSaveAs.Text = "名前を付けて保存(&A)";
			this.mnuFileSaveAs.Click += new System.EventHandler(this.mnuFileSaveAs_Click);
			// 
			// mnuFileSeparator1
			// 
			this.mnuFileSeparator1.Index = 2;
			this.mnuFileSeparator1.Text = "-";
			// 
			// mnuFileClose
			// 
			this.mnuFileClose.Index = 3;
			this.mnuFileClose.Shortcut = System.Windows.Forms.Shortcut.CtrlW;
			this.mnuFileClose.Text = "閉じる(&C)";
			this.mnuFileClose.Click += new System.EventHandler(this.mnuFileClose_Click);
			// 
			// mnuFileExit
			// 
			this.mnuFileExit.Index = 4;
			this.mnuFileExit.Text = "終了(&X)";
			this.mnuFileExit.Visible = false;
			// 
			// mnuEdit
			// 
			this.mnuEdit.Index = 1;
			this.mnuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuEditCut,
																					this.mnuEditCopy,
																					this.mnuEditPaste,
																					this.menuItem2,
																					this.mnuEditSelectAll,
																					this.menuItem4,
																					this.menuItem1,
																					this.menuItem3});
			this.mnuEdit.Text = "編集(&E)";
			this.mnuEdit.Popup += new System.EventHandler(this.mnuEdit_Popup);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 3;
			this.menuItem2.Text = "-";
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 5;
			this.menuItem4.Text = "-";
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 6;
			this.menuItem1.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.menuItem1.Text = "検索(&F)...";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 7;
			this.menuItem3.Shortcut = System.Windows.Forms.Shortcut.F3;
			this.menuItem3.Text = "次を検索(&N)";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 2;
			this.menuItem5.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuScriptCheck,
																					  this.mnuScriptRun,
																					  this.mnuScriptStop,
																					  this.menuItem9,
																					  this.mnuAddReference,
																					  this.mnuLoadScript});
			this.menuItem5.Text = "スクリプト(&S)";
			// 
			// mnuScriptCheck
			// 
			this.mnuScriptCheck.Index = 0;
			this.mnuScriptCheck.Shortcut = System.Windows.Forms.Shortcut.CtrlB;
			this.mnuScriptCheck.Text = "チェック(&B)";
			this.mnuScriptCheck.Click += new System.EventHandler(this.mnuScriptCheck_Click);
			// 
			// mnuScriptRun
			// 
			this.mnuScriptRun.Index = 1;
			this.mnuScriptRun.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.mnuScriptRun.Text = "実行(&R)";
			this.mnuScriptRun.Click += new System.EventHandler(this.mnuScriptRun_Click);
			// 
			// mnuScriptStop
			// 
			this.mnuScriptStop.Enabled = false;
			this.mnuScriptStop.Index = 2;
			this.mnuScriptStop.Shortcut = System.Windows.Forms.Shortcut.CtrlQ;
			this.mnuScriptStop.Text = "停止(&S)";
			this.mnuScriptStop.Click += new System.EventHandler(this.mnuScriptStop_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 3;
			this.menuItem9.Text = "-";
			// 
			// mnuAddReference
			// 
			this.mnuAddReference.Index = 4;
			this.mnuAddReference.Text = "参照の追加(&A)...";
			this.mnuAddReference.Click += new System.EventHandler(this.mnuAddReference_Click);
			// 
			// mnuLoadScript
			// 
			this.mnuLoadScript.Index = 5;
			this.mnuLoadScript.Text = "起動時にロードする(&L)";
			this.mnuLoadScript.Click += new System.EventHandler(this.mnuLoadScript_Click);
			// 
			// mnuOption
			// 
			this.mnuOption.Index = 3;
			this.mnuOption.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuOptionWordWrap,
																					  this.mnuReference});
			this.mnuOption.Text = "表示(&O)";
			this.mnuOption.Popup += new System.EventHandler(this.mnuOption_Popup);
			// 
			// mnuReference
			// 
			this.mnuReference.Index = 1;
			this.mnuReference.Text = "参照の表示切替(&R)";
			this.mnuReference.Click += new System.EventHandler(this.mnuReference_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 4;
			this.menuItem6.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.menuItem6.Text = "ヘルプ(&H)...";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// toolBar2
			// 
			this.toolBar2.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar2.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.tbFileSave,
																						this.tbSeparator1,
																						this.tbEditCut,
																						this.tbEditCopy,
																						this.tbEditPaste,
																						this.toolBarButton1,
																						this.CheckBtn,
																						this.BuidBtn,
																						this.StopBtn,
																						this.toolBarButton2,
																						this.ReferenceBtn,
																						this.toolBarButton3,
																						this.tbOpenFolder});
			this.toolBar2.DropDownArrows = true;
			this.toolBar2.ImageList = this.imageList1;
			this.toolBar2.Name = "toolBar2";
			this.toolBar2.ShowToolTips = true;
			this.toolBar2.Size = new System.Drawing.Size(529, 25);
			this.toolBar2.TabIndex = 6;
			this.toolBar2.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar2_ButtonClick);
			// 
			// tbFileSave
			// 
			this.tbFileSave.ImageIndex = 2;
			this.tbFileSave.ToolTipText = "上書き保存 (Ctrl+S)";
			// 
			// tbSeparator1
			// 
			this.tbSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbEditCut
			// 
			this.tbEditCut.Enabled = false;
			this.tbEditCut.ImageIndex = 3;
			this.tbEditCut.ToolTipText = "切り取り (Ctrl+X)";
			// 
			// tbEditCopy
			// 
			this.tbEditCopy.Enabled = false;
			this.tbEditCopy.ImageIndex = 4;
			this.tbEditCopy.ToolTipText = "コピー (Ctrl+C)";
			// 
			// tbEditPaste
			// 
			this.tbEditPaste.ImageIndex = 5;
			this.tbEditPaste.ToolTipText = "貼り付け (Ctrl+V)";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// CheckBtn
			// 
			this.CheckBtn.ImageIndex = 7;
			this.CheckBtn.ToolTipText = "スクリプトチェック";
			// 
			// BuidBtn
			// 
			this.BuidBtn.ImageIndex = 8;
			this.BuidBtn.ToolTipText = "スクリプトを実行";
			// 
			// StopBtn
			// 
			this.StopBtn.Enabled = false;
			this.StopBtn.ImageIndex = 9;
			this.StopBtn.ToolTipText = "スクリプトの実行を停止";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// ReferenceBtn
			// 
			this.ReferenceBtn.ImageIndex = 6;
			this.ReferenceBtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.ReferenceBtn.ToolTipText = "参照";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbOpenFolder
			// 
			this.tbOpenFolder.ImageIndex = 10;
			this.tbOpenFolder.ToolTipText = "スクリプトフォルダを開きます。";
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ScriptConsolForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(529, 458);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panel1,
																		  this.toolBar2,
																		  this.statusBar1});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "ScriptConsolForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "スクリプトエディタ";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ScriptConsolForm_Closing);
			this.Load += new System.EventHandler(this.ScriptConsolForm_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void ScriptConsolForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Unsaved changes lead to a Yes/No/Cancel prompt; Cancel keeps the form open.
			if(this.textChanged == true)
			{
				DialogResult dr = MessageBox.Show ("スクリプトが変更されています。保存しますか？","確認",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question);
				if(dr == DialogResult.Yes)
				{
					this.SaveOverrideScript ();
					// If the user cancelled the Save As dialog that SaveOverrideScript can open,
					// the flag is still set, so closing is cancelled rather than discarding the
					// text.
					if(this.textChanged == true)
					{
						e.Cancel = true;
						return;
					}
				}
				else if(dr == DialogResult.Cancel)
				{
					e.Cancel = true;
					return;
				}
			}


			// Reached only when closing goes ahead, so the script manager is released only once
			// the window is really going away.
			scriptMgr.Dispose ();

			WindowPositionSetting.Save (this,"ScriptConsolForm");

			try
			{
				// FileMode.Create truncates any existing settings file; any failure, such as a
				// missing Option folder, is swallowed and the settings are simply not kept.
				using(FileStream fs = new FileStream (Application.StartupPath +"\\Option\\SCConfig.xml",FileMode.Create,FileAccess.Write))
				{
					XmlTextWriter xmlTextWriter = new XmlTextWriter(fs, Encoding.UTF8);
					xmlTextWriter.Formatting = Formatting.Indented;
					xmlTextWriter.Indentation = 2;
					xmlTextWriter.WriteStartElement("SCSetting");
					xmlTextWriter.WriteStartElement("Config");
					// Booleans are written with ToString ("True"/"False"), which is the form
					// bool.Parse accepts when ScriptConsolForm_Load reads them back.
					xmlTextWriter.WriteElementString("WordWrap",this.textBox1.WordWrap.ToString ());
					xmlTextWriter.WriteElementString("RView",this.ReferenceView.Visible.ToString ());
					xmlTextWriter.WriteEndElement();
					xmlTextWriter.WriteEndElement();
					xmlTextWriter.Close();
				}
			}
			catch(Exception ){}

		}

		private void ScriptConsolForm_Load(object sender, System.EventArgs e)
		{
			// Bounds come from the position saved under the same key in ScriptConsolForm_Closing.
			this.Bounds = BRADERA.DOC.WindowPositionSetting.Load ("ScriptConsolForm");

			// Applies the current font and colours once, because the setting events only fire on
			// later changes.
			OnOptionChanged ();

			try
			{
				using(StreamReader sr = new StreamReader (Application.StartupPath +"\\Option\\SCConfig.xml"))
				{
					XmlTextReader xmlTextReader = new XmlTextReader(sr);
					// With no resolver, external resources referenced by the file are not fetched.
					xmlTextReader.XmlResolver = null;
		
					while(xmlTextReader.Read() == true)
					{	//Name="SCSetting"
						switch(xmlTextReader.NodeType)
						{
							case XmlNodeType.Element:
								switch(xmlTextReader.Name)
								{
									case "WordWrap":
										// Steps onto the element's text node to read its value,
										// then steps past it; a "WordWrap" element with no text
										// gives bool.Parse an empty string, it throws, and the
										// remaining settings are skipped.
										xmlTextReader.Read ();
										textBox1.WordWrap = bool.Parse (xmlTextReader.Value);
										xmlTextReader.Read ();
										break;
			
									case "RView":
										xmlTextReader.Read ();
										 // The splitter is shown and hidden together with the tree
										 // so that the two stay in step; mnuReference_Click
										 // toggles them as a pair too.
										 bool rview = bool.Parse (xmlTextReader.Value);
										splitter1.Visible = rview;
										this.ReferenceView.Visible = rview;
										xmlTextReader.Read ();
										break;
								}
								break;
							}
		
					}
					xmlTextReader.Close();
				}
			}
			catch(Exception ){}
		
			// Clears the flag raised by filling the editor and adding references during
			// construction, so a form opened without edits closes without a prompt.
			this.textChanged = false;
		}


		private void mnuEdit_Popup(object sender, System.EventArgs e)
		{
			// Cut and Copy are enabled only when there is a selection; Paste stays enabled because
			// CPasteMenu_Click itself checks CanPaste.
			if(this.textBox1.SelectedText.Length < 1)
			{
				this.mnuEditCopy.Enabled = false;
				this.mnuEditCut.Enabled = false;
			}
			else
			{
				this.mnuEditCopy.Enabled = true;	
				this.mnuEditCut.Enabled = true;	
			}
		}

		private void editContextMenu_Popup(object sender, System.EventArgs e)
		{
			if(this.textBox1.SelectedText.Length < 1)
			{
				this.CCopyMenu.Enabled = false;
				this.CCutMenu.Enabled = false;	
			}
			else
			{
				this.CCopyMenu.Enabled = true;
				this.CCutMenu.Enabled = true;	
			}
		}

		private void CCutMenu_Click(object sender, System.EventArgs e)
		{this.textBox1.Cut();}

		private void CCopyMenu_Click(object sender, System.EventArgs e)
		{this.textBox1.Copy();}
		private void CPasteMenu_Click(object sender, System.EventArgs e)
		{
			// Pastes only in plain-text format, so rich formatting from the clipboard does not get
			// into the script.
			DataFormats.Format myFormat = DataFormats.GetFormat(DataFormats.Text);
				if (this.textBox1.CanPaste(myFormat)){this.textBox1.Paste(myFormat);}
			}
		private void CSelectAllMenu_Click(object sender, System.EventArgs e)
		{this.textBox1.SelectAll();}

		private void mnuOptionWordWrap_Click(object sender, System.EventArgs e)
		{
			// Reads the box's real state rather than the check mark, so the mark and the wrapping
			// cannot drift apart.
			bool s = !this.textBox1.WordWrap;
			this.mnuOptionWordWrap.Checked = s;
			this.textBox1.WordWrap = s;
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			// The find dialog is non-modal and gets the shared findClass, which is bound to this
			// editor.
			LogViewer.FindForm frmFind = new LogViewer.FindForm(this.findClass,this);
			frmFind.Show();
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			findClass.NextFind();
		}


		private void mnuFileSave_Click(object sender, System.EventArgs e)
		{
			this.SaveOverrideScript ();
		}

		/// <summary>
		/// 上書き保存
		/// </summary>
		private void SaveOverrideScript()
		{
			// With no file chosen yet, the overwrite save becomes Save As; if that dialog is
			// cancelled, textChanged stays true.
			if(this.savePath.Equals (string.Empty))
			{
				this.SaveScript ();
				return;
			}
			// Saved in the code page ScriptLoader reads with (Mono's SaveFile writes plain text as ASCII).
			File.WriteAllText (this.savePath,this.textBox1.Text,Encoding.Default);
			// The .conf file is rewritten on every save, so the boot-load flag and the reference
			// list stay matched to the script file.
			this.SaveScriptConfig (this.savePath);
			this.textChanged = false;

			this.ChangeTitle (this.savePath);
		}

		/// <summary>
		/// フォーム名を変更します
		/// </summary>
		private void ChangeTitle(string savePath)
		{
			// Only the file name is shown; for example "C:\App\Script\a.js" gives "a.js - JScript
			// .NET".
			this.Text = Path.GetFileName (savePath);

			if(jscript == true)
				this.Text += " - JScript .NET";
			else
				this.Text += " - Visual Basic .NET";
		}

		/// <summary>
		/// スクリプトを名前をつけて保存
		/// </summary>
		public void SaveScript()
		{
			SaveFileDialog sfd = new SaveFileDialog();
			if(jscript == true)
			{
				sfd.Filter = "JScript files (*.js)|*.js";
				sfd.FilterIndex = 1;	
				sfd.DefaultExt = "js" ;				
			}
			else
			{
				sfd.Filter = "VBScript files (*.vbs)|*.vb";
				sfd.FilterIndex = 1;	
				sfd.DefaultExt = "vb" ;							
			}
			sfd.FilterIndex = 1 ;
			sfd.RestoreDirectory = true ;
			// Starts in the application's Script folder, the same folder the toolbar's open-folder
			// button opens.
			sfd.InitialDirectory = Application.StartupPath + "\\Script";

			if ( sfd.ShowDialog () == DialogResult.OK && sfd.FileName.Length > 0)
			{
				// Remembering the path makes later Ctrl+S saves overwrite this file directly.
				savePath = sfd.FileName;
				File.WriteAllText (sfd.FileName,this.textBox1.Text,Encoding.Default);
				this.SaveScriptConfig (sfd.FileName);
				this.textChanged = false;
				this.ChangeTitle (savePath);
			}
		}


		/// <summary>
		/// スクリプトコンフィグファイルを保存する
		/// </summary>
		/// <param name="scriptPath"></param>
		private void SaveScriptConfig(string scriptPath)
		{
			try
			{
				// The config file sits next to the script with its extension swapped: "a.js" gives
				// "a.conf".
				using(FileStream fs = new FileStream(Path.ChangeExtension (scriptPath,"conf"),FileMode.Create,FileAccess.Write))
				{
					StreamWriter sw = new StreamWriter (fs);
					// First line is the boot-load flag ("True"/"False"); every following line is
					// one added reference as "name|path".
					sw.WriteLine  (this.mnuLoadScript.Checked.ToString ());
					if(this.ReferenceView.Nodes[0].Nodes.Count > 0)
					{
						for(int i=0;i<this.ReferenceView.Nodes[0].Nodes.Count;i++)
						{
							// The cast relies on the first root node holding only ReferenceNode
							// children, which is true because AddReference is the only place that
							// adds them.
							ReferenceNode rn = (ReferenceNode)this.ReferenceView.Nodes[0].Nodes[i];
							sw.WriteLine  (rn.Text + "|" + rn.Path);														
						}			

					}
					sw.Close();
				}
			}
			catch(Exception ){}

		}


		/// <summary>
		/// スクリプトコンフィグファイルを読み込む
		/// </summary>
		/// <param name="scriptPath"></param>
		private void LoadConfig(string scriptPath)
		{
			try
			{
				// Opens the ".conf" next to the given script; a missing file ends up in the empty
				// catch and adds nothing.
				using(FileStream fs = new FileStream(Path.ChangeExtension (scriptPath,"conf"),FileMode.Open,FileAccess.Read))
				{
					StreamReader sr = new StreamReader (fs,Encoding.Default);
					string str = string.Empty;
			
					while(true)
					{
						str = sr.ReadLine ();
						if(str == null)break;
						string[] s = str.Split ('|');

						// Only lines that split into at least three fields are used, with fields 1
						// and 2 taken as name and path; shorter lines are skipped.
						if(s.Length >= 3)
							AddReference (s[1],s[2]);				
					}

					sr.Close();
				}
			}
			catch(Exception ){}

		}


		private void mnuFileSaveAs_Click(object sender, System.EventArgs e)
		{
			this.SaveScript ();
		}

		private void mnuFileClose_Click(object sender, System.EventArgs e)
		{
			this.Close ();
		}

		private void toolBar2_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are matched by their position in toolBar2.Buttons: 0 save, 2–4
			// cut/copy/paste, 6 check, 7 run, 8 stop, 10 references, 12 open folder; 1, 5, 9 and
			// 11 are separators. Reordering the buttons means changing these cases.
			switch(this.toolBar2.Buttons.IndexOf (e.Button))
			{
				case 0:
					this.SaveOverrideScript ();
					break;

				case 2:
					this.CCutMenu_Click (this ,EventArgs.Empty);
					break;

				case 3:
					this.CCopyMenu_Click (this ,EventArgs.Empty);
					break;

				case 4:
					this.CPasteMenu_Click (this ,EventArgs.Empty);
					break;

				case 6:
					this.mnuScriptCheck_Click (this ,EventArgs.Empty);
					break;

				case 7:
					this.mnuScriptRun_Click (this ,EventArgs.Empty);
					break;

				case 8:
					this.mnuScriptStop_Click (this ,EventArgs.Empty);
					break;

				case 10:
					this.mnuReference_Click (this ,EventArgs.Empty);
					break;

				case 12:
					// Opens the Script folder in the shell; a missing folder or a failed start is
					// ignored.
					try{Process.Start (Application.StartupPath + "\\Script");}catch(Exception ){}
					break;
			}
		}


		/// <summary>
		/// Check script
		/// </summary>
		private void mnuScriptCheck_Click(object sender, System.EventArgs e)
		{
			this.statusBar1.Text = " スクリプトをチェックしています。・・・";

			try
			{
				// Only CompileException is caught here; any other exception from ScriptManager
				// goes on to the caller.
				scriptMgr.CheckScript (this.textBox1.Text);				
			}
			catch (CompileException ex)
			{
				try{MessageBox.Show (ex.ToString (),"スクリプトエラー",MessageBoxButtons.OK,MessageBoxIcon.Stop);}
				catch(Exception ){}
				
				this.statusBar1.Text = " スクリプトに誤りが見つかりました。";
				// Moves the caret to the reported error line so that the user sees where the error
				// is.
				this.SelLine (ex.ErrorMsg.Line );
				this.StopBtn.Enabled = false;
				return;
			}
			this.StopBtn.Enabled = false;

			this.statusBar1.Text = " チェックは正常終了しました。";
		}

		/// <summary>
		/// Run script
		/// </summary>
		private void mnuScriptRun_Click(object sender, System.EventArgs e)
		{
			this.statusBar1.Text = " スクリプトをチェックしています。・・・";

			try
			{
				// On success the script keeps running, so the stop commands are enabled; on a
				// compile error they are turned off.
				scriptMgr.RunScript (this.textBox1.Text);				
			}
			catch (CompileException ex)
			{
				try{MessageBox.Show (ex.ToString (),"スクリプトエラー",MessageBoxButtons.OK,MessageBoxIcon.Stop);}
				catch(Exception ){}

				this.statusBar1.Text = " スクリプトに誤りが見つかりました。実行できませんでした。";
				this.StopBtn.Enabled = false;
				this.mnuScriptStop.Enabled = false;
				this.SelLine (ex.ErrorMsg.Line );				
				return;
			}
			this.statusBar1.Text = " スクリプトは正常に実行されています。";
			this.StopBtn.Enabled = true;
			this.mnuScriptStop.Enabled = true;
		}

		/// <summary>
		/// Select line
		/// </summary>
		/// <param name="line"></param>
		private void SelLine(int line)
		{
			int count = 0;
			for(int i=0;i<line - 1 ; i++)
			{
				// Past the line's own end: under Mono the box keeps "\r\n", two characters.
				count = textBox1.Text.IndexOf ('\n',count) + 1;
			}
			// Selects a single character, which scrolls the box to that position.
			this.textBox1.Select (count ,1);
		}


		private void textBox1_SelectionChanged(object sender, System.EventArgs e)
		{
			// Keeps the toolbar's cut/copy buttons in step with the selection; the menus are
			// updated in their own Popup handlers instead.
			if(this.textBox1.SelectedText.Length > 0)
			{
				this.tbEditCopy.Enabled = true;
				this.tbEditCut.Enabled = true;
			}
			else
			{
				this.tbEditCopy.Enabled = false;
				this.tbEditCut.Enabled = false;
			}
		}

		private void mnuReference_Click(object sender, System.EventArgs e)
		{
				this.splitter1.Visible =!this.splitter1.Visible;
			this.ReferenceView.Visible =!this.ReferenceView.Visible;
		}

		private void mnuAddReference_Click(object sender, System.EventArgs e)
		{
			// The dialog calls back into AddReference through the delegate for each reference the
			// user confirms.
			AddReferenceForm regForm = new AddReferenceForm(this.app,new AddReferenceDelegate (AddReference));
			regForm.ShowDialog ();
		}


		public delegate void AddReferenceDelegate(string name,string path);

		/// <summary>
		/// アセンブリ参照を追加する
		/// </summary>
		/// <param name="name"></param>
		/// <param name="path"></param>
		internal void AddReference(string name,string path)
		{
			// The reference is registered in the ScriptManager first, and the tree node then
			// records the same name and path so that SaveScriptConfig and CmnuDelete_Click can
			// rebuild the list.
			this.scriptMgr.AddReference ( name,path);
			this.ReferenceView.Nodes[0].Nodes.Add (new ReferenceNode (name,path,this.scriptMgr));
			this.textChanged = true;
		}

		private void ReferenceView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// Selects the node under the pointer on any button, so a right-click's context
				// menu acts on that node; clicking empty space clears the selection.
				if(this.ReferenceView.GetNodeAt (e.X ,e.Y) != null)
				{
					this.ReferenceView.SelectedNode = this.ReferenceView.GetNodeAt (e.X ,e.Y);
				}
				else
				{
					ReferenceView.SelectedNode = null;
				}
			}
			catch(Exception ){}
		}

		private void CmnuRefTree_Popup(object sender, System.EventArgs e)
		{
			if(this.ReferenceView.SelectedNode != null)
			{
				// Only added references are ReferenceNode instances; the default-reference nodes
				// are plain TreeNodes, so Delete and Properties are hidden for them.
				if(ReferenceView.SelectedNode is ReferenceNode)
				{
					this.CmnuDelete.Visible = true;		
					this.CmnuPropaty.Visible = true;	
				}
				else
				{
					this.CmnuDelete.Visible = false;	
					this.CmnuPropaty.Visible = false;	
				}
			}
			else
			{
				this.CmnuDelete.Visible = false;	
				this.CmnuPropaty.Visible = false;	
			}
		}

		private void CmnuDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				((ReferenceNode)ReferenceView.SelectedNode).Remove ();
				// Removing the node resets the ScriptManager host, so every remaining added
				// reference is registered with it again here.
				if(this.ReferenceView.Nodes[0].Nodes.Count > 0)
				{
					int count = this.ReferenceView.Nodes[0].Nodes.Count;
					for(int i=0;i<count;i++)
					{
						ReferenceNode rn = (ReferenceNode)this.ReferenceView.Nodes[0].Nodes[i];
						scriptMgr.AddReference (rn.Text,rn.Path);	
					}
				}
			}
			catch(Exception ){}
		}

		private void mnuOption_Popup(object sender, System.EventArgs e)
		{
			this.mnuOptionWordWrap.Checked = this.textBox1.WordWrap;
		}


		/// <summary>
		/// Tree node that carries an added reference's file path and the ScriptManager it was
		/// registered with.
		/// </summary>
		internal class ReferenceNode : TreeNode
		{
		
			public string Path
			{
				get{return this.path;}
			}
			private string path = string.Empty;
		
			private ScriptManager mgr = null;

			internal ReferenceNode(){}
			internal ReferenceNode(string name,string path,ScriptManager mgr) : base (name)
			{
				this.path = path;
				this.mgr = mgr;
				this.ImageIndex = 1;
				this.SelectedImageIndex =1;
			}

			/// <summary>
			/// Hides TreeNode.Remove rather than overriding it: the host reset runs only when the
			/// node is called through a ReferenceNode reference, which is why CmnuDelete_Click
			/// casts the node first.
			/// </summary>
			internal void Remove()
			{
				mgr.ResetHost ();
				base.Remove ();
			}
		}

		private void ReferenceView_VisibleChanged(object sender, System.EventArgs e)
		{
			// Keeps the toggle button's pressed look in step with the tree, whether the change
			// came from the menu, the toolbar or the saved settings.
			this.ReferenceBtn.Pushed = this.ReferenceView.Visible;
		}


		/// <summary>
		/// 実行を停止
		/// </summary>
		private void mnuScriptStop_Click(object sender, System.EventArgs e)
		{
			this.scriptMgr.Stop ();
			this.statusBar1.Text = " スクリプトは停止しました。";
			this.mnuScriptStop.Enabled = false;
			this.StopBtn.Enabled = false;

		}


		/// <summary>
		/// Edit append reference
		/// </summary>
		/// <param name="name"></param>
		/// <param name="path"></param>
		public void EditReference(string name,string path)
		{
			// Editing is done as delete-then-add: the selected node is removed and the others are
			// re-registered, then the edited name and path are added as a new node at the end of
			// the list.
			this.CmnuDelete_Click (this ,EventArgs.Empty);
			this.AddReference (name,path);
		}


		private void CmnuPropaty_Click(object sender, System.EventArgs e)
		{
			if(this.ReferenceView.SelectedNode != null)
				if(ReferenceView.SelectedNode is ReferenceNode)
			{
				// Opens the dialog filled with the selected reference, and EditReference is the
				// callback that replaces it.
				AddReferenceForm regForm = new AddReferenceForm(this.app,new AddReferenceDelegate (EditReference),((ReferenceNode)ReferenceView.SelectedNode).Text,((ReferenceNode)ReferenceView.SelectedNode).Path);
				regForm.ShowDialog ();
			}
		}

		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
			this.textChanged = true;
		}

		private void mnuLoadScript_Click(object sender, System.EventArgs e)
		{
			this.mnuLoadScript.Checked = !this.mnuLoadScript.Checked ;
			// The boot-load flag is saved in the .conf file, so toggling it counts as an unsaved
			// change.
			this.textChanged = true;
		}

		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			try{Process.Start ( Application.StartupPath + "\\Document\\BELREMEX_Script_HELP.chm");}
			catch(Exception ){}
		}

	}
}
