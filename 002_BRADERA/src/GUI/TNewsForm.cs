/*
 * Implements the news window: a folder and board tree on the left, and a thread tree with an
 * article viewer on the right, all filled from server replies. User actions send requests through
 * app.NewsSender. The answers arrive as app.Eventchannel events and are posted back to the UI
 * thread with BeginInvoke before OnFolderList, OnThreadList, OnContent or OnTaskFailed touch any
 * control. The status bar text doubles as a busy flag: while it shows the loading text, several
 * click handlers do nothing, and the reply handlers replace it with the ready or error text.
 * CurrentTask, requestedFolderNode and requestedThreadPath carry context from a request to its
 * reply, and closing only hides the window unless App.ShutDown is set.
 */
namespace BRADERA.GUI
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Xml;
	using System.Windows.Forms;
	using System.ComponentModel;
	
	public class TNewsForm : System.Windows.Forms.Form 
	{
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.ContextMenu OutPutBoxMenu;
		private System.Windows.Forms.MenuItem OCopyMenu;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem OSaveLogMenu;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem OOptionMenu;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem VReplyMenu;
		
		/// <summary>
		/// Each *Async delegate pairs with a UI-thread handler; the event callbacks wrap their
		/// arguments and hand them to BeginInvoke, so network-side events never touch controls
		/// directly.
		/// </summary>
		private delegate void ThreadListAsync(int packetSerial,BRADERA.PacketProcess.PacketTNewsThreadData threadData);
		private ThreadListAsync threadListAsync;
		
		private System.Windows.Forms.ContextMenu FolderViewMenu;
		private System.Windows.Forms.MenuItem CreateFolderMenu;
		private System.Windows.Forms.MenuItem CreateGroupMenu;
		private System.Windows.Forms.RichTextBox NewsViewBox;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label NewsInfoLabel;
		private System.Windows.Forms.ToolBar toolBar2;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.TreeView ThreadView;
		private System.Windows.Forms.ToolBar toolBar3;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		/// <summary>
		/// Path of the board whose thread list was last requested; OnThreadList hands it to every
		/// TNewsThreadNode it builds.
		/// </summary>
		private BRADERA.PacketProcess.PacketTNewsFolderAndGroup[] requestedThreadPath;
		
		/// <summary>
		/// Folder node whose children the next folder-list reply fills; null means the reply
		/// replaces the top level of the tree. OnFolderList resets it after every reply.
		/// </summary>
		private System.Windows.Forms.TreeNode requestedFolderNode = null;
		
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.TreeView FolderListView;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton CreateFolderBtn;
		private System.Windows.Forms.ToolBarButton CreateGroupBtn;
		private System.Windows.Forms.Panel panel2;
		private App app;
		
		private delegate void FolderListAsync(int packetSerial,BRADERA.PacketProcess.PacketTNewsFolderAndGroup[] fdatas);
		private FolderListAsync folderListAsync;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.ImageList FolderViewImageList;
		private System.Windows.Forms.ImageList ThreadViewImageList;
		private System.Windows.Forms.ToolBarButton toolBarButton7;
		private System.Windows.Forms.MenuItem FDeleteMenu;
		private System.Windows.Forms.MenuItem FReloadMenu;
		private System.Windows.Forms.MenuItem TDeleteMenu;
		private System.Windows.Forms.ContextMenu ThreadListMenu;
		private System.Windows.Forms.MenuItem NewsPostMenu;
		private System.Windows.Forms.MenuItem TReplyMenu;
		private System.Windows.Forms.ImageList imageList1;
		
		private delegate void NewsContentAsync(int packetSerial,string content);
		private NewsContentAsync newsContentAsync;
		private delegate void TaskFailedAsync(int packetSerial);
		private TaskFailedAsync taskFailedAsync;

		private System.Windows.Forms.StatusBar statusBar;
		
		/// <summary>
		/// Serial returned by the most recent NewsSender request; only OnTaskFailed compares
		/// incoming serials with it.
		/// </summary>
		private int CurrentTask;
		
		/// <summary>
		/// Thread node whose article was last requested by a click; toolBar2 and VReplyMenu act on
		/// it rather than on the current tree selection.
		/// </summary>
		private TNewsThreadNode ViewingThread = null;
		/// <summary>
		/// Top-level node currently being processed by AddNewMark; it is kept in a field so the
		/// recursion into replies can raise the root's NewMark.
		/// </summary>
		private TNewsThreadNode processRootNode;

		/// <summary>
		/// Subscribes to the server reply events and the setting change events, and creates the
		/// marshalling delegates. Dispose removes every one of these subscriptions.
		/// </summary>
		public TNewsForm(App app)
		{
			InitializeComponent();
			this.app = app;
			app.Eventchannel.TNewsFolderListAndGroup += new BRADERA.PacketProcess.EventChannel.TNewsFolderListAndGroupEvent(OnFolderListAync);
			app.Eventchannel.TNewsThreadList += new BRADERA.PacketProcess.EventChannel.TNewsThreadEvent(OnThreadListAsync);
			app.Eventchannel.TNews += new BRADERA.PacketProcess.EventChannel.NewsEvent(OnContentAsync);
			app.Eventchannel.TaskFailed += new BRADERA.PacketProcess.EventChannel.TaskEvent(OnTaskFailedAsync);
			folderListAsync = new FolderListAsync(OnFolderList);
			threadListAsync = new ThreadListAsync(OnThreadList);
			newsContentAsync = new NewsContentAsync(OnContent);
			taskFailedAsync = new TaskFailedAsync(OnTaskFailed);
			this.Text = app.ServerName + " - ニュース";
			this.app.Setting.OnNewsFont += new BRADERA.DOC.SettingManager.SettingChangeEvent(OnNewsOptionChanged);
			this.app.Setting.OnNewsBackColor += new BRADERA.DOC.SettingManager.SettingChangeEvent(OnNewsOptionChanged);
			this.app.Setting.OnNewsFontColor += new BRADERA.DOC.SettingManager.SettingChangeEvent(OnNewsOptionChanged);
			this.app.ConnectionStateChange += new App.ConnectionChangeEvent(OnDisConnected);
			// A change of the taskbar setting also goes through OnNewsOptionChanged, which ends by
			// calling ChangeShowInTaskBar.
			app.Setting.OnShowInTasBarCheck += new BRADERA.DOC.SettingManager.SettingChangeEvent(this.OnNewsOptionChanged);
			this.ChangeShowInTaskBar();
		}

		/// <summary>
		/// When ShowInTaskBarCheck is set, the window is hidden from the taskbar and owned by the
		/// main form. Otherwise ownership is dropped and the window gets its own taskbar entry, and
		/// a window that was hidden before the change is set hidden again.
		/// </summary>
		public void ChangeShowInTaskBar()
		{
			if(this.app.Setting.ShowInTaskBarCheck)
			{
				this.ShowInTaskbar = false;
				this.app.MainForm.AddOwned(this);
				return;
			}
			bool state = this.Visible;
			app.MainForm.RemoveOwnedForm(this);
			this.ShowInTaskbar = true;
			if(!state)this.Visible = false;
		}
		
		
		/// <summary>
		/// Runs on whatever thread raises the event; errMsg and showErrMsg are not forwarded, only
		/// the serial.
		/// </summary>
		private void OnTaskFailedAsync(int packetSerial,string errMsg,bool showErrMsg)
		{
			this.BeginInvoke(taskFailedAsync,new object[]{packetSerial});
		}
	
		private void OnTaskFailed(int packetSerial)
		{
			// Only a failure of the latest request changes the status text, so a failure of an
			// older, superseded request is ignored.
			if(CurrentTask == packetSerial)
			{
				statusBar.Text = "読み込みエラー";
			}
		}
		
		private void OnContentAsync(int packetSerial,string news)
		{
			this.BeginInvoke(newsContentAsync,new object[]{packetSerial,news});
		}
		
		/// <summary>
		/// Rebuilds the article line by line so each line can get its own colour. Lines starting
		/// with "&gt;" use TNewsQouteColor and all others use NewsFontColor.
		/// </summary>
		private void OnContent(int packetSerial, string news)
		{
			NewsViewBox.Text = "";
			string text = news;
			using (StringReader reader = new StringReader(text)) 
			{
				while (true) 
				{
					string line = reader.ReadLine();
					if (line == null) 
					{
						break;
					}
					if(line.StartsWith(">"))
					{
						// Putting the empty selection at the end before setting SelectionColor
						// makes the colour apply to the text appended next. Every line is
						// re-terminated with "\r\n", so the box always ends with a line break.
						NewsViewBox.Select(NewsViewBox.Text.Length,0);
						NewsViewBox.SelectionColor = Color.FromArgb(app.Setting.TNewsQouteColor);
						NewsViewBox.AppendText(line + "\r\n");
					}
					else
					{
						NewsViewBox.Select(NewsViewBox.Text.Length,0);
						NewsViewBox.SelectionColor = Color.FromArgb(app.Setting.NewsFontColor);
						NewsViewBox.AppendText(line + "\r\n");
					}
				}
				// Moves the caret back to the top so the article is shown from its first line.
				NewsViewBox.Select(0,0);
				statusBar.Text = "レディ";
			}
		}
		
		/// <summary>
		/// Fetches the top level only when the folder tree is still empty, so reopening the window
		/// keeps the loaded tree.
		/// </summary>
		public void LoadNews()
		{
			if(FolderListView.Nodes.Count == 0)
				RequestFolderList(null);
		}
		
		/// <summary>
		/// Does not check the busy flag itself; FolderListView_MouseDown and FReloadMenu_Click
		/// check it before calling.
		/// </summary>
		public void RequestFolderList(BRADERA.PacketProcess.PacketTNewsFolderAndGroup[] pathData)
		{
			statusBar.Text = "読み込み中・・・";
			CurrentTask = app.NewsSender.RequestTNewsFolderListAndGroup(pathData,true);
		}
		
		private void OnFolderListAync(int packetSerial,BRADERA.PacketProcess.PacketTNewsFolderAndGroup[] fdatas)
		{
			this.BeginInvoke(folderListAsync,new object[]{packetSerial,fdatas});
		}

		/// <summary>
		/// Fills either the clicked folder node or the whole tree, depending on
		/// requestedFolderNode. BeginUpdate and EndUpdate suppress repainting while the nodes are
		/// replaced.
		/// </summary>
		private void OnFolderList(int packetSerial,BRADERA.PacketProcess.PacketTNewsFolderAndGroup[] fdatas)
		{
			FolderListView.BeginUpdate();
			if(requestedFolderNode != null)
			{
				requestedFolderNode.Nodes.Clear();
			}
			else
			{
				FolderListView.Nodes.Clear();
			}
			
			foreach(BRADERA.PacketProcess.PacketTNewsFolderAndGroup fNode in fdatas)
			{
				TNewsFolderAndGroupNode node = new TNewsFolderAndGroupNode(fNode.Name,fNode.Size,fNode);
				if(requestedFolderNode == null)
				   FolderListView.Nodes.Add(node);
				else
					requestedFolderNode.Nodes.Add(node);
			}
			FolderListView.EndUpdate();
			requestedFolderNode = null;
			statusBar.Text = "レディ";
		}
		
		/// <summary>
		/// Ignores clicks while a request is in progress. A click on a board loads its thread list
		/// and enables posting. A click on a folder loads that folder's children into it. A click
		/// on empty space clears the selection and the thread list and disables every folder and
		/// thread action. Any exception, for example from a node that is not a
		/// TNewsFolderAndGroupNode, is swallowed.
		/// </summary>
		private void FolderListView_MouseDown(object sender, MouseEventArgs e)
		{
			try{
				if(!statusBar.Text.Equals("読み込み中・・・"))
				{
					TNewsFolderAndGroupNode selectedNode = null;
					selectedNode = (TNewsFolderAndGroupNode)FolderListView.GetNodeAt(e.X,e.Y);
					if(selectedNode!=null)
					{
						FolderListView.SelectedNode = selectedNode;
						// Buttons[2] of toolBar1 is its delete button, the same action as
						// FDeleteMenu.
						toolBar1.Buttons[2].Enabled = true;
						FDeleteMenu.Enabled = true;
						if(selectedNode.isGroup)
						{
							RequestThreadList(selectedNode.RequestPathData);
							toolBar3.Buttons[0].Enabled = true;
							NewsPostMenu.Enabled = true;
						}
						else
						{
							// Must be set before the request so that OnFolderList attaches the
							// reply under this node.
							this.requestedFolderNode = selectedNode;
							BRADERA.PacketProcess.PacketTNewsFolderAndGroup[] requestFolderPathData = selectedNode.RequestPathData;
							RequestFolderList(requestFolderPathData);
							toolBar3.Buttons[0].Enabled = false;
							NewsPostMenu.Enabled = false;
						}
					}
					else
					{
						FolderListView.SelectedNode = null;
						ThreadView.Nodes.Clear();
						toolBar1.Buttons[2].Enabled = false;
						FDeleteMenu.Enabled = false;
						toolBar3.Buttons[0].Enabled = false;
						NewsPostMenu.Enabled = false;
						toolBar3.Buttons[1].Enabled = false;
						TReplyMenu.Enabled = false;
						toolBar3.Buttons[2].Enabled = false;
						TDeleteMenu.Enabled = false;
					}
					
				}
			}catch(Exception){
				
			}
		}
		
		private void OnThreadListAsync(int packetSerial,BRADERA.PacketProcess.PacketTNewsThreadData threadData)
		{
			this.BeginInvoke(threadListAsync,new object[]{packetSerial,threadData});
		}

		/// <summary>
		/// Builds the thread tree in two passes: first one TNewsThreadNode per entry, then linking.
		/// ParentIndex 0 marks a top-level thread; any other value is attached under the node whose
		/// ContentIndex matches. A reply whose parent has not already been placed, because it
		/// appears later in the list or not at all, is not added.
		/// </summary>
		private void OnThreadList(int packetSerial,BRADERA.PacketProcess.PacketTNewsThreadData threadData)
		{
			ThreadView.BeginUpdate();
			ThreadView.Nodes.Clear();
			// A reply without content data is treated as a load error and leaves the thread view
			// empty.
			if(threadData.ContentDatas == null)
			{
				ThreadView.EndUpdate();
				statusBar.Text = "読み込みエラー";
				return;
			}
			TNewsThreadNode[] nodeList = new TNewsThreadNode[threadData.ContentLength];
			
			for(int i=0; i < nodeList.Length ;i++)
			{
				nodeList[i] = new TNewsThreadNode(threadData.ContentDatas[i],requestedThreadPath);
			}
			
			for(int i=0; i<nodeList.Length ;i++)
			{
				if(nodeList[i].ParentIndex == 0)
				{
					ThreadView.Nodes.Add(nodeList[i]);
				}
				else
				{
					this.AddChildrenTreadNode(ThreadView.Nodes,nodeList[i]);
				}
			}
			// Reply and delete stay disabled until a thread is clicked again, because the old
			// selection was cleared with the nodes.
			toolBar3.Buttons[1].Enabled = false;
			TReplyMenu.Enabled = false;
			toolBar3.Buttons[2].Enabled = false;
			TDeleteMenu.Enabled = false;
			if(app.Setting.FroatThreadNewsCheck)
			{
				NewSort(ThreadView);
			}
			
			ThreadView.EndUpdate();
			statusBar.Text = "レディ";
			// Expanding happens after EndUpdate. EnsureVisible on the first node scrolls back to
			// the top, and the exception it raises on an empty list is swallowed.
			if(app.Setting.ThreadExpandAllCheck)
			{
				ThreadView.ExpandAll();
				try{
					ThreadView.Nodes[0].EnsureVisible();
				}catch(Exception){
				
				}
			}
		}
		
		/// <summary>
		/// Orders the top-level threads by descending NewMark; replies keep their order. AddNewMark
		/// first gives each root the largest NewMark of its subtree. A bubble sort that stops on
		/// the first pass without swaps then sorts ascending, and the final loop reverses it.
		/// Example: marks [2,5,1] sort to [1,2,5], then j=0 moves 5 to the front giving [5,1,2],
		/// and j=1 moves 2 to index 1 giving [5,2,1].
		/// </summary>
		private void NewSort(TreeView treeView)
		{
			AddNewMark(treeView.Nodes);
			
			TNewsThreadNode tempNode;
			
			for(int i= treeView.Nodes.Count;i>0;i--)
			{
				int j=1;
				bool itemChanged = false;
				for(;j<i;j++)
				{
					if(((TNewsThreadNode)treeView.Nodes[j-1]).NewMark > ((TNewsThreadNode)treeView.Nodes[j]).NewMark)
					{
						// TreeView has no swap, so a swap is done by cloning the later node,
						// removing it and inserting the clone one place earlier.
						tempNode = (TNewsThreadNode)treeView.Nodes[j].Clone();
						treeView.Nodes[j].Remove();
						treeView.Nodes.Insert(j-1,tempNode);
						itemChanged = true;
					}
				}
				if(!itemChanged)
				{
					break;
				}
			}
			for(int j=0;j<treeView.Nodes.Count-1;j++)
			{
				tempNode = (TNewsThreadNode)treeView.Nodes[treeView.Nodes.Count-1].Clone();
				treeView.Nodes[treeView.Nodes.Count-1].Remove();
				treeView.Nodes.Insert(j,tempNode);
			}
		}
		
		/// <summary>
		/// Only nodes without a parent become processRootNode. Every node below a root can
		/// therefore raise only that root's NewMark: a root with mark 0 and a reply with mark 3
		/// ends with mark 3, and nodes between them are not changed.
		/// </summary>
		void AddNewMark(TreeNodeCollection treeNode)
		{
			foreach(TNewsThreadNode node in treeNode)
			{
				if(node.Parent == null)
				{
					processRootNode = node;
				}
				if(processRootNode.NewMark < node.NewMark)
				{
					processRootNode.NewMark = node.NewMark;
				}
				
				if(node.Nodes.Count > 0)
				{
					AddNewMark(node.Nodes);
				}
			}
		}
		
		/// <summary>
		/// Depth-first search for the parent among the nodes already in the tree. The return only
		/// ends the current level; a match found in a recursive call does not stop the outer loops.
		/// </summary>
		void AddChildrenTreadNode(TreeNodeCollection treeNode, TNewsThreadNode childrenNode)
		{
			foreach(TNewsThreadNode node in treeNode)
			{
				if(node.ContentIndex == childrenNode.ParentIndex)
				{
					node.Nodes.Add(childrenNode);
					return;
				}

				if(node.Nodes.Count > 0)
				{					
					AddChildrenTreadNode(node.Nodes,childrenNode);
				}
			}
		}

		/// <summary>
		/// Sets the busy flag and remembers the path before sending, so OnThreadList can label its
		/// nodes with it.
		/// </summary>
		private void RequestThreadList(BRADERA.PacketProcess.PacketTNewsFolderAndGroup[] pathData)
		{
			if(!statusBar.Text.Equals("読み込み中・・・"))
			{
				statusBar.Text = "読み込み中・・・";
				requestedThreadPath = pathData;
				CurrentTask = app.NewsSender.RequestThreadList(pathData,true);
			}
		}

		/// <summary>
		/// Unsubscribing matters because app outlives the form; the newly built delegates compare
		/// equal to the ones added in the constructor, so they remove those subscriptions.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
				components.Dispose();
			app.Eventchannel.TNewsFolderListAndGroup -= new BRADERA.PacketProcess.EventChannel.TNewsFolderListAndGroupEvent(OnFolderListAync);
			app.Eventchannel.TNewsThreadList -= new BRADERA.PacketProcess.EventChannel.TNewsThreadEvent(OnThreadListAsync);
			app.Eventchannel.TNews -= new BRADERA.PacketProcess.EventChannel.NewsEvent(OnContentAsync);
			app.Eventchannel.TaskFailed -= new BRADERA.PacketProcess.EventChannel.TaskEvent(OnTaskFailedAsync);
			this.app.Setting.OnNewsFont -= new BRADERA.DOC.SettingManager.SettingChangeEvent(OnNewsOptionChanged);
			this.app.Setting.OnNewsBackColor -= new BRADERA.DOC.SettingManager.SettingChangeEvent(OnNewsOptionChanged);
			this.app.Setting.OnNewsFontColor -= new BRADERA.DOC.SettingManager.SettingChangeEvent(OnNewsOptionChanged);
			this.app.ConnectionStateChange -= new App.ConnectionChangeEvent(OnDisConnected);
			app.Setting.OnShowInTasBarCheck -= new BRADERA.DOC.SettingManager.SettingChangeEvent(this.OnNewsOptionChanged);
			base.Dispose(disposing);
		}
		
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Creates and docks the controls: folder tree with its toolbar on the left, then thread
		/// toolbar, thread tree, info bar and article box on the right, and the status bar below.
		/// Delete, post and reply actions start disabled until a selection enables them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TNewsForm));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.FolderViewMenu = new System.Windows.Forms.ContextMenu();
			this.FReloadMenu = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.CreateFolderMenu = new System.Windows.Forms.MenuItem();
			this.CreateGroupMenu = new System.Windows.Forms.MenuItem();
			this.FDeleteMenu = new System.Windows.Forms.MenuItem();
			this.NewsViewBox = new System.Windows.Forms.RichTextBox();
			this.OutPutBoxMenu = new System.Windows.Forms.ContextMenu();
			this.VReplyMenu = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.OCopyMenu = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.OSaveLogMenu = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.OOptionMenu = new System.Windows.Forms.MenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.NewsInfoLabel = new System.Windows.Forms.Label();
			this.toolBar2 = new System.Windows.Forms.ToolBar();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.ThreadView = new System.Windows.Forms.TreeView();
			this.ThreadListMenu = new System.Windows.Forms.ContextMenu();
			this.NewsPostMenu = new System.Windows.Forms.MenuItem();
			this.TReplyMenu = new System.Windows.Forms.MenuItem();
			this.TDeleteMenu = new System.Windows.Forms.MenuItem();
			this.ThreadViewImageList = new System.Windows.Forms.ImageList(this.components);
			this.toolBar3 = new System.Windows.Forms.ToolBar();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.panel4 = new System.Windows.Forms.Panel();
			this.FolderListView = new System.Windows.Forms.TreeView();
			this.FolderViewImageList = new System.Windows.Forms.ImageList(this.components);
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.CreateFolderBtn = new System.Windows.Forms.ToolBarButton();
			this.CreateGroupBtn = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(127, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(1, 456);
			this.splitter1.TabIndex = 4;
			this.splitter1.TabStop = false;
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 456);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(496, 22);
			this.statusBar.TabIndex = 7;
			// 
			// FolderViewMenu
			// 
			this.FolderViewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                            this.FReloadMenu,
                                                                                            this.menuItem1,
                                                                                            this.CreateFolderMenu,
                                                                                            this.CreateGroupMenu,
                                                                                            this.FDeleteMenu});
			// 
			// FReloadMenu
			// 
			this.FReloadMenu.Index = 0;
			this.FReloadMenu.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.FReloadMenu.Text = "リロード(&R)";
			this.FReloadMenu.Click += new System.EventHandler(this.FReloadMenu_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "-";
			// 
			// CreateFolderMenu
			// 
			this.CreateFolderMenu.Index = 2;
			this.CreateFolderMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.CreateFolderMenu.Text = "フォルダ作成(&F)";
			this.CreateFolderMenu.Click += new System.EventHandler(this.CreateFolderMenu_Click);
			// 
			// CreateGroupMenu
			// 
			this.CreateGroupMenu.Index = 3;
			this.CreateGroupMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
			this.CreateGroupMenu.Text = "板作成(&G)";
			this.CreateGroupMenu.Click += new System.EventHandler(this.CreateGroupMenu_Click);
			// 
			// FDeleteMenu
			// 
			this.FDeleteMenu.Enabled = false;
			this.FDeleteMenu.Index = 4;
			this.FDeleteMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.FDeleteMenu.Text = "削除(&D)";
			this.FDeleteMenu.Click += new System.EventHandler(this.FDeleteMenu_Click);
			// 
			// NewsViewBox
			// 
			this.NewsViewBox.ContextMenu = this.OutPutBoxMenu;
			this.NewsViewBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.NewsViewBox.Location = new System.Drawing.Point(0, 162);
			this.NewsViewBox.MaxLength = 0;
			this.NewsViewBox.Name = "NewsViewBox";
			this.NewsViewBox.ReadOnly = true;
			this.NewsViewBox.Size = new System.Drawing.Size(368, 294);
			this.NewsViewBox.TabIndex = 3;
			this.NewsViewBox.Text = "";
			this.NewsViewBox.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.NewsViewBox_LinkClicked);
			// 
			// OutPutBoxMenu
			// 
			this.OutPutBoxMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                          this.VReplyMenu,
                                                                                          this.menuItem4,
                                                                                          this.OCopyMenu,
                                                                                          this.menuItem3,
                                                                                          this.OSaveLogMenu,
                                                                                          this.menuItem5,
                                                                                          this.OOptionMenu});
			this.OutPutBoxMenu.Popup += new System.EventHandler(this.OutPutBoxMenu_Popup);
			// 
			// VReplyMenu
			// 
			this.VReplyMenu.Index = 0;
			this.VReplyMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			this.VReplyMenu.Text = "これに返信(&R)";
			this.VReplyMenu.Click += new System.EventHandler(this.VReplyMenu_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.Text = "-";
			// 
			// OCopyMenu
			// 
			this.OCopyMenu.Index = 2;
			this.OCopyMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.OCopyMenu.Text = "コピー(&C)";
			this.OCopyMenu.Click += new System.EventHandler(this.OCopyMenu_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 3;
			this.menuItem3.Text = "-";
			// 
			// OSaveLogMenu
			// 
			this.OSaveLogMenu.Index = 4;
			this.OSaveLogMenu.Text = "ログ保存(&S)";
			this.OSaveLogMenu.Click += new System.EventHandler(this.OSaveLogMenu_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 5;
			this.menuItem5.Text = "-";
			// 
			// OOptionMenu
			// 
			this.OOptionMenu.Index = 6;
			this.OOptionMenu.Text = "設定(&O)";
			this.OOptionMenu.Click += new System.EventHandler(this.OOptionMenu_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.NewsInfoLabel,
                                                                                 this.toolBar2});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 135);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(368, 27);
			this.panel1.TabIndex = 6;
			// 
			// NewsInfoLabel
			// 
			this.NewsInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.NewsInfoLabel.Location = new System.Drawing.Point(5, -1);
			this.NewsInfoLabel.Name = "NewsInfoLabel";
			this.NewsInfoLabel.Size = new System.Drawing.Size(296, 28);
			this.NewsInfoLabel.TabIndex = 0;
			this.NewsInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolBar2
			// 
			this.toolBar2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.toolBar2.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar2.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                        this.toolBarButton2,
                                                                                        this.toolBarButton6});
			this.toolBar2.ButtonSize = new System.Drawing.Size(23, 22);
			this.toolBar2.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBar2.DropDownArrows = true;
			this.toolBar2.ImageList = this.imageList2;
			this.toolBar2.Location = new System.Drawing.Point(312, -2);
			this.toolBar2.Name = "toolBar2";
			this.toolBar2.ShowToolTips = true;
			this.toolBar2.Size = new System.Drawing.Size(53, 25);
			this.toolBar2.TabIndex = 1;
			this.toolBar2.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar2_ButtonClick);
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 4;
			this.toolBarButton2.ToolTipText = "表示している記事に返信";
			// 
			// toolBarButton6
			// 
			this.toolBarButton6.ImageIndex = 3;
			this.toolBarButton6.ToolTipText = "表示している記事を削除";
			// 
			// imageList2
			// 
			this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point(0, 132);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(368, 3);
			this.splitter2.TabIndex = 7;
			this.splitter2.TabStop = false;
			// 
			// ThreadView
			// 
			this.ThreadView.ContextMenu = this.ThreadListMenu;
			this.ThreadView.Dock = System.Windows.Forms.DockStyle.Top;
			this.ThreadView.HideSelection = false;
			this.ThreadView.ImageIndex = 1;
			this.ThreadView.ImageList = this.ThreadViewImageList;
			this.ThreadView.Indent = 22;
			this.ThreadView.ItemHeight = 18;
			this.ThreadView.Location = new System.Drawing.Point(0, 25);
			this.ThreadView.Name = "ThreadView";
			this.ThreadView.SelectedImageIndex = 1;
			this.ThreadView.Size = new System.Drawing.Size(368, 107);
			this.ThreadView.TabIndex = 2;
			this.ThreadView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ThreadView_MouseDown);
			// 
			// ThreadListMenu
			// 
			this.ThreadListMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                           this.NewsPostMenu,
                                                                                           this.TReplyMenu,
                                                                                           this.TDeleteMenu});
			// 
			// NewsPostMenu
			// 
			this.NewsPostMenu.Enabled = false;
			this.NewsPostMenu.Index = 0;
			this.NewsPostMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.NewsPostMenu.Text = "新規投稿(&N)";
			this.NewsPostMenu.Click += new System.EventHandler(this.NewsPostMenu_Click);
			// 
			// TReplyMenu
			// 
			this.TReplyMenu.Enabled = false;
			this.TReplyMenu.Index = 1;
			this.TReplyMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			this.TReplyMenu.Text = "返信(&R)";
			this.TReplyMenu.Click += new System.EventHandler(this.TReplyMenu_Click);
			// 
			// TDeleteMenu
			// 
			this.TDeleteMenu.Enabled = false;
			this.TDeleteMenu.Index = 2;
			this.TDeleteMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.TDeleteMenu.Text = "削除(&D)";
			this.TDeleteMenu.Click += new System.EventHandler(this.TDeleteMenu_Click);
			// 
			// ThreadViewImageList
			// 
			this.ThreadViewImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.ThreadViewImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.ThreadViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ThreadViewImageList.ImageStream")));
			this.ThreadViewImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// toolBar3
			// 
			this.toolBar3.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar3.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                        this.toolBarButton1,
                                                                                        this.toolBarButton3,
                                                                                        this.toolBarButton5});
			this.toolBar3.ButtonSize = new System.Drawing.Size(23, 22);
			this.toolBar3.DropDownArrows = true;
			this.toolBar3.ImageList = this.imageList2;
			this.toolBar3.Name = "toolBar3";
			this.toolBar3.ShowToolTips = true;
			this.toolBar3.Size = new System.Drawing.Size(368, 25);
			this.toolBar3.TabIndex = 0;
			this.toolBar3.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar3_ButtonClick);
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Enabled = false;
			this.toolBarButton1.ImageIndex = 0;
			this.toolBarButton1.ToolTipText = "新規投稿";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Enabled = false;
			this.toolBarButton3.ImageIndex = 4;
			this.toolBarButton3.ToolTipText = "返信";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Enabled = false;
			this.toolBarButton5.ImageIndex = 3;
			this.toolBarButton5.ToolTipText = "スレッド削除";
			// 
			// panel4
			// 
			this.panel4.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.NewsViewBox,
                                                                                 this.panel1,
                                                                                 this.splitter2,
                                                                                 this.ThreadView,
                                                                                 this.toolBar3});
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(128, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(368, 456);
			this.panel4.TabIndex = 10;
			// 
			// FolderListView
			// 
			this.FolderListView.ContextMenu = this.FolderViewMenu;
			this.FolderListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FolderListView.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FolderListView.HideSelection = false;
			this.FolderListView.HotTracking = true;
			this.FolderListView.ImageList = this.FolderViewImageList;
			this.FolderListView.Indent = 22;
			this.FolderListView.ItemHeight = 18;
			this.FolderListView.Location = new System.Drawing.Point(0, 25);
			this.FolderListView.Name = "FolderListView";
			this.FolderListView.PathSeparator = "/";
			this.FolderListView.Size = new System.Drawing.Size(127, 431);
			this.FolderListView.TabIndex = 0;
			this.FolderListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FolderListView_MouseDown);
			// 
			// FolderViewImageList
			// 
			this.FolderViewImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.FolderViewImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.FolderViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("FolderViewImageList.ImageStream")));
			this.FolderViewImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                        this.CreateFolderBtn,
                                                                                        this.CreateGroupBtn,
                                                                                        this.toolBarButton4,
                                                                                        this.toolBarButton7});
			this.toolBar1.ButtonSize = new System.Drawing.Size(23, 22);
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(127, 25);
			this.toolBar1.TabIndex = 1;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// CreateFolderBtn
			// 
			this.CreateFolderBtn.ImageIndex = 0;
			this.CreateFolderBtn.ToolTipText = "新しいフォルダ作る";
			// 
			// CreateGroupBtn
			// 
			this.CreateGroupBtn.ImageIndex = 1;
			this.CreateGroupBtn.ToolTipText = "新しい板を作る";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Enabled = false;
			this.toolBarButton4.ImageIndex = 2;
			this.toolBarButton4.ToolTipText = "削除";
			// 
			// toolBarButton7
			// 
			this.toolBarButton7.ImageIndex = 3;
			this.toolBarButton7.ToolTipText = "再読み込み";
			// 
			// panel2
			// 
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.FolderListView,
                                                                                 this.toolBar1});
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(127, 456);
			this.panel2.TabIndex = 8;
			// 
			// TNewsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(496, 478);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.panel4,
                                                                          this.splitter1,
                                                                          this.panel2,
                                                                          this.statusBar});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TNewsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "News";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.TNewsForm_Closing);
			this.Load += new System.EventHandler(this.TNewsForm_Load);
			this.VisibleChanged += new System.EventHandler(this.TNewsForm_VisibleChanged);
			this.panel1.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		/// <summary>
		/// Reading Handle forces the window handle to exist, and BeginInvoke in the event callbacks
		/// needs one.
		/// </summary>
		private void TNewsForm_Load(object sender, System.EventArgs e)
		{
			this.LoadConfig();
			IntPtr hWnd = this.Handle;
		}
		
		/// <summary>
		/// A click on a thread shows its subject, poster and date in the info bar, marks it as the
		/// viewed thread and requests its article. Reply and delete become available from then on.
		/// </summary>
		private void ThreadView_MouseDown(object sender, MouseEventArgs e)
		{
			if(!statusBar.Text.Equals("読み込み中・・・"))
			{
				TNewsThreadNode selectedNode = null;
				if(ThreadView.GetNodeAt(e.X,e.Y)!=null){
					ThreadView.SelectedNode = ThreadView.GetNodeAt(e.X,e.Y);
					selectedNode = (TNewsThreadNode)ThreadView.SelectedNode;
					NewsInfoLabel.Text = "件名: " + selectedNode.RawText + " 投稿者: " + selectedNode.Name  + " 日付: " + selectedNode.PostTime.ToString();
					statusBar.Text = "読み込み中・・・";
					ViewingThread = selectedNode;
					CurrentTask = app.NewsSender.RequestTNewsContent(selectedNode.ContentIndex,selectedNode.ParentPaths,true);
					toolBar3.Buttons[1].Enabled = true;
					TReplyMenu.Enabled = true;
					toolBar3.Buttons[2].Enabled = true;
					TDeleteMenu.Enabled = true;
				}
			}
		}
		
		/// <summary>
		/// Opens only absolute http or https links; anything else is ignored. When IENewWindowCheck
		/// is set, the link is passed to IEXPLORE, otherwise to the shell's default handler. Start
		/// failures are swallowed.
		/// </summary>
		private void NewsViewBox_LinkClicked(object sender, LinkClickedEventArgs e)
		{
			try{
				Uri linkUri;
				if(!Uri.TryCreate(e.LinkText,UriKind.Absolute,out linkUri))
				{
					return;
				}
				if(linkUri.Scheme != Uri.UriSchemeHttp && linkUri.Scheme != Uri.UriSchemeHttps)
				{
					return;
				}
				string link = linkUri.AbsoluteUri;
				if(app.Setting.IENewWindowCheck)
				{
					System.Diagnostics.Process.Start("IEXPLORE",link);
				}
				else
				{
					System.Diagnostics.Process.Start(link);
				}	
			}catch(Exception){
				
			}
		}

		/// <summary>
		/// Maps toolBar1's buttons by position to create folder, create board, delete and reload,
		/// the same handlers as the context menu.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			switch(this.toolBar1.Buttons.IndexOf(e.Button)){
				case 0:
					CreateFolderMenu_Click(this,System.EventArgs.Empty);
					break;
				case 1:
					CreateGroupMenu_Click(this,System.EventArgs.Empty);
					break;
				case 2:
					this.FDeleteMenu_Click(this,System.EventArgs.Empty);
					break;
				case 3:
					this.FReloadMenu_Click(this,System.EventArgs.Empty);
					break;
				default:
					break;
			}

		}

		/// <summary>
		/// Chooses where the new folder goes: under the selected folder, or under the parent folder
		/// when a board is selected. Passes null, the top level, when nothing is selected or the
		/// board has no parent. CreateGroupMenu_Click uses the same choice with false as the last
		/// argument.
		/// </summary>
		private void CreateFolderMenu_Click(object sender, System.EventArgs e)
		{
			TNewsCreateFolderDIalog newFolderDialog = null;
				if(FolderListView.SelectedNode == null)
				{
					newFolderDialog = new TNewsCreateFolderDIalog(app,null,true);
					newFolderDialog.ShowDialog();
				}
				else
				{
					if(((TNewsFolderAndGroupNode)FolderListView.SelectedNode).isGroup)
					{
						if(((TNewsFolderAndGroupNode)FolderListView.SelectedNode.Parent) !=null)
						{
							newFolderDialog = new TNewsCreateFolderDIalog(app,((TNewsFolderAndGroupNode)FolderListView.SelectedNode.Parent).RequestPathData,true);
							newFolderDialog.ShowDialog();
						}
						else
						{
							newFolderDialog = new TNewsCreateFolderDIalog(app,null,true);
							newFolderDialog.ShowDialog();
						}

					}
					else
					{
						newFolderDialog = new TNewsCreateFolderDIalog(app,((TNewsFolderAndGroupNode)FolderListView.SelectedNode).RequestPathData,true);
						newFolderDialog.ShowDialog();
					}
				}
		}

		private void CreateGroupMenu_Click(object sender, System.EventArgs e)
		{
			TNewsCreateFolderDIalog createGroupDialog = null;
			if(FolderListView.SelectedNode == null)
			{
				createGroupDialog = new TNewsCreateFolderDIalog(app,null,false);
				createGroupDialog.ShowDialog();
			}
			else
			{
				if(((TNewsFolderAndGroupNode)FolderListView.SelectedNode).isGroup)
				{
					if(((TNewsFolderAndGroupNode)FolderListView.SelectedNode.Parent) !=null)
					{
						createGroupDialog = new TNewsCreateFolderDIalog(app,((TNewsFolderAndGroupNode)FolderListView.SelectedNode.Parent).RequestPathData,false);
						createGroupDialog.ShowDialog();
					}
					else
					{
						createGroupDialog = new TNewsCreateFolderDIalog(app,null,false);
						createGroupDialog.ShowDialog();
					}

				}
				else
				{
					createGroupDialog = new TNewsCreateFolderDIalog(app,((TNewsFolderAndGroupNode)FolderListView.SelectedNode).RequestPathData,false);
					createGroupDialog.ShowDialog();
				}
			}
		}

		/// <summary>
		/// Sends the delete request only after OK is pressed; the tree itself is not refreshed
		/// here.
		/// </summary>
		private void FDeleteMenu_Click(object sender, System.EventArgs e)
		{
			if(FolderListView.SelectedNode == null)
			{
				return;
			}
			DialogResult result = MessageBox.Show("選択項目を削除しますか？","確認",MessageBoxButtons.OKCancel,MessageBoxIcon.Exclamation);
			if(result == DialogResult.OK)
			{
				app.NewsSender.DeleteTNewsFolderAndGroup(((TNewsFolderAndGroupNode)FolderListView.SelectedNode).RequestPathData,true);
			}			
		}

		/// <summary>
		/// Reloads whatever is selected: a board's threads, a folder's children, or the whole top
		/// level when nothing is selected.
		/// </summary>
		private void FReloadMenu_Click(object sender, System.EventArgs e)
		{
			if(!statusBar.Text.Equals("読み込み中・・・"))
			{
				TNewsFolderAndGroupNode selectedNode = null;
				if(FolderListView.SelectedNode != null)
				{
					selectedNode = (TNewsFolderAndGroupNode)FolderListView.SelectedNode;
					if(selectedNode.isGroup)
					{
						RequestThreadList(selectedNode.RequestPathData);
					}
					else
					{
						requestedFolderNode = selectedNode;
						RequestFolderList(selectedNode.RequestPathData);
					}
				}
				else
				{
					requestedFolderNode = null;
					RequestFolderList(null);
				}
			}

		}
		
		/// <summary>
		/// The new-post form receives the selected board's path and text. The menu and button that
		/// lead here are enabled only for boards.
		/// </summary>
		private void NewsPostMenu_Click(object sender, System.EventArgs e)
		{
			if(!statusBar.Text.Equals("読み込み中・・・") && FolderListView.SelectedNode != null)
			{
				TNewsFolderAndGroupNode selectedNode = (TNewsFolderAndGroupNode)FolderListView.SelectedNode;

				TNewsNewPostForm newPostForm = new TNewsNewPostForm(app,this,selectedNode.RequestPathData,selectedNode.RawText);
				newPostForm.Show();
			}
		}

		private void toolBar3_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			switch(this.toolBar3.Buttons.IndexOf(e.Button))
			{
				case 0:
					NewsPostMenu_Click(this,System.EventArgs.Empty);
					break;
				case 1:
					TReplyMenu_Click(this,System.EventArgs.Empty);
					break;
				case 2:
					TDeleteMenu_Click(this,System.EventArgs.Empty);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Passes the displayed article text together with the selected thread, so the reply form
		/// has the content of the article shown.
		/// </summary>
		private void TReplyMenu_Click(object sender, System.EventArgs e)
		{
			if(!statusBar.Text.Equals("読み込み中・・・") && ThreadView.SelectedNode != null)
			{
				TNewsThreadNode selectedNode = (TNewsThreadNode)ThreadView.SelectedNode;

				TNewsReplyPostForm newReplyForm = new TNewsReplyPostForm(app,this,selectedNode.ContentIndex,selectedNode.ParentPaths,selectedNode.RawText,NewsViewBox.Text);
				newReplyForm.Show();
			}
		}

		/// <summary>
		/// Button 0 replies to and button 1 deletes the thread last clicked (ViewingThread),
		/// independent of the current selection.
		/// </summary>
		private void toolBar2_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			TNewsThreadNode viewingContent = null;
			switch(this.toolBar2.Buttons.IndexOf(e.Button))
			{
				case 0:
					if(ViewingThread != null)
					{
						viewingContent = (TNewsThreadNode)ViewingThread;
						TNewsReplyPostForm newReplyForm = new TNewsReplyPostForm(this.app,this,viewingContent.ContentIndex,viewingContent.ParentPaths,viewingContent.RawText,NewsViewBox.Text);
						newReplyForm.Show();
					}
					break;
				case 1:
					if(ViewingThread != null)
					{
						viewingContent = (TNewsThreadNode)ViewingThread;
						DeleteTNewsThread deleteTNewsThreadForm = new DeleteTNewsThread(this.app,viewingContent.ContentIndex,viewingContent.ParentPaths,viewingContent.Text);
						deleteTNewsThreadForm.ShowDialog();						
					}
					break;
				default:
					break;
			}
		}

		private void TDeleteMenu_Click(object sender, System.EventArgs e)
		{
			if(ThreadView.SelectedNode != null)
			{
				TNewsThreadNode selectedNode = (TNewsThreadNode)ThreadView.SelectedNode;
				DeleteTNewsThread deleteTNewsThreadForm = new DeleteTNewsThread(this.app,selectedNode.ContentIndex,selectedNode.ParentPaths,selectedNode.Text);
				deleteTNewsThreadForm.ShowDialog();
			}
		}

		/// <summary>
		/// Closing is turned into hiding unless App.ShutDown is set. A minimized window is restored
		/// first, so ConfigSave stores the normal bounds and not those of a minimized window.
		/// </summary>
		private void TNewsForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(WindowState != FormWindowState.Maximized)
			{
				WindowState = FormWindowState.Normal;
			}
			this.ConfigSave();
			Visible = false;
			if(!App.ShutDown)
				e.Cancel = true;
		}
		
		/// <summary>
		/// Stores the pane sizes in Option\TNewsWindowConfig.xml; any file error is ignored, and
		/// the window position is saved in every case.
		/// </summary>
		private void ConfigSave()
		{
			try{
				using (FileStream fs = new FileStream(System.Windows.Forms.Application.StartupPath + "\\Option\\TNewsWindowConfig.xml",FileMode.Create , FileAccess.Write ))
				{
					XmlTextWriter xmlw = new XmlTextWriter(fs,System.Text.Encoding.UTF8);
					xmlw.WriteStartElement("Config");
					xmlw.WriteElementString("FolderAndGroupWidth",XmlConvert.ToString(panel2.Width));
					xmlw.WriteElementString("ThreadListHeight",XmlConvert.ToString(ThreadView.Height));
					xmlw.WriteEndElement();
					xmlw.Close();
				}
			}
			catch(Exception)
			{
			}
			finally
			{
				BRADERA.DOC.WindowPositionSetting.Save(this.Location,this.Size,"TNewsWindow");
			}
		}
		
		/// <summary>
		/// Reads back the pane sizes saved by ConfigSave; a missing or unreadable file leaves the
		/// designer sizes. The finally block always restores the window bounds and applies the news
		/// font and colours.
		/// </summary>
		private void LoadConfig()
		{
			try{
				using (StreamReader reader = new StreamReader(System.Windows.Forms.Application.StartupPath + "\\Option\\TNewsWindowConfig.xml")) 
				{
					XmlTextReader xmlrp = new XmlTextReader(reader);
					while (xmlrp.Read()) {
						switch(xmlrp.Name)
						{
							case "FolderAndGroupWidth":
								// The first Read moves onto the text node holding the number. The
								// second skips the end tag, which has the same Name and would
								// otherwise be handled as another value.
								xmlrp.Read();
								int a = Convert.ToInt32(xmlrp.Value);
								// Negative stored values are ignored.
								if(a >= 0)panel2.Width = a;
								xmlrp.Read();
								break;
							case "ThreadListHeight":
								xmlrp.Read();
								int b = Convert.ToInt32(xmlrp.Value);
								if(b >= 0)ThreadView.Height = b;
								xmlrp.Read();
								break;
						}
					}
				}
			}
			catch(Exception)
			{
			}
			finally
			{
				this.Bounds = BRADERA.DOC.WindowPositionSetting.Load("TNewsWindow");
				this.OnNewsOptionChanged();
			}
		}

		/// <summary>
		/// Copy is offered only while some text is selected.
		/// </summary>
		private void OutPutBoxMenu_Popup(object sender, System.EventArgs e)
		{
			if(NewsViewBox.SelectionLength == 0){
				OCopyMenu.Enabled = false;
				return;
			}
			OCopyMenu.Enabled = true;
		}

		private void OCopyMenu_Click(object sender, System.EventArgs e)
		{
			NewsViewBox.Copy();
		}

		private void OSaveLogMenu_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = "txt files (*.txt)|*.txt";
			dialog.FilterIndex = 1;
			dialog.DefaultExt = "txt";
			dialog.RestoreDirectory = true;
			if(dialog.ShowDialog() == DialogResult.OK)
			{
				if(dialog.FileName.Length>0)
				{
					NewsViewBox.SaveFile(dialog.FileName,RichTextBoxStreamType.PlainText);
				}
			}
		}

		/// <summary>
		/// Opens the settings dialog on its third tab.
		/// </summary>
		private void OOptionMenu_Click(object sender, System.EventArgs e)
		{
			SettingForm optionForm = new SettingForm(this.app);
			optionForm.tabControl1.SelectedTab = optionForm.tabControl1.TabPages[2];
			optionForm.ShowDialog();
		}
		
		/// <summary>
		/// Applies the news font, background and text colour to all three views, then reapplies the
		/// taskbar mode, since the taskbar setting event also lands here.
		/// </summary>
		private void OnNewsOptionChanged()
		{
			FolderListView.Font = this.app.Setting.NewsFont;
			ThreadView.Font = this.app.Setting.NewsFont;
			NewsViewBox.Font = this.app.Setting.NewsFont;
			FolderListView.BackColor =Color.FromArgb(this.app.Setting.NewsBackColor);
			ThreadView.BackColor =Color.FromArgb(this.app.Setting.NewsBackColor);
			NewsViewBox.BackColor =Color.FromArgb(this.app.Setting.NewsBackColor);
			FolderListView.ForeColor =Color.FromArgb(this.app.Setting.NewsFontColor);
			ThreadView.ForeColor =Color.FromArgb(this.app.Setting.NewsFontColor);
			NewsViewBox.ForeColor =Color.FromArgb(this.app.Setting.NewsFontColor);
			this.ChangeShowInTaskBar();
		}
		
		/// <summary>
		/// A false state means the connection was lost. All trees, the article and the pending
		/// request context are cleared, and CurrentTask becomes -1.
		/// </summary>
		private void OnDisConnected(bool state)
		{
			if(state == false)
			{
				ThreadView.Nodes.Clear();
				FolderListView.Nodes.Clear();
				NewsViewBox.Text = "";
				CurrentTask = -1;
				ViewingThread = null;
				requestedFolderNode = null;
				requestedThreadPath = null;
				// Close only hides the window here, and the hide triggers VisibleChanged, which
				// sets the server title. The title is therefore reset after Close so the plain
				// title stays.
				this.Close();
				this.Text = "ニュース";
				NewsInfoLabel.Text ="";
			}
		}

		private void VReplyMenu_Click(object sender, System.EventArgs e)
		{
			TNewsThreadNode viewingContent = null;
			if(ViewingThread != null)
			{
				viewingContent = (TNewsThreadNode)ViewingThread;
				TNewsReplyPostForm newReplyForm = new TNewsReplyPostForm(this.app,this,viewingContent.ContentIndex,viewingContent.ParentPaths,viewingContent.RawText,NewsViewBox.Text);
				newReplyForm.Show();
			}
		}

		/// <summary>
		/// Refreshes the server name in the title on every show or hide, and reapplies the taskbar
		/// mode when shown.
		/// </summary>
		private void TNewsForm_VisibleChanged(object sender, System.EventArgs e)
		{
			this.Text = app.ServerName + " - ニュース";
				
			if(this.Visible)this.ChangeShowInTaskBar();
		}

		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				case 0x11://WM_QUERYENDSESSION
					// The flag is set before default processing, so a Closing raised during the
					// session end is not cancelled.
					App.ShutDown = true;
					base.WndProc(ref m);
					break;
				default:
					base.WndProc(ref m);
					break;
				
			}
		}
	}
}
