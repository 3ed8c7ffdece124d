/*
 * Shows one remote folder listing in a window with a list view, an optional folder tree and an
 * address box, and turns user actions into requests through app.FileSender. Navigation goes
 * through RequesFileList, which records the request serial. Replies arrive from app.Eventchannel
 * and are passed to the form's thread with BeginInvoke. Only the reply matching the latest serial
 * rebuilds the items, the tree, the back/forward history and the status bar. Remote paths are
 * colon-separated with ":" as the root and are turned into slash form only for display and
 * clipboard text. Moves, renames and aliases record their serials in reloadRequest so a later task
 * event reloads the listing, the static OpenForms table maps shown paths to windows, layout is
 * kept in an XML file, and the nested FolderDownLoad walks a remote folder recursively to queue
 * its files.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using BRADERA.PacketProcess;
using BRADERA.Helper;
using BRADERA;

namespace BRADERA.GUI
{
	public class FileListForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ListView FileViewBox;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.ComponentModel.IContainer components;

		#region フィールド

		#region プロパティ

		/// <summary>
		/// Setting ThisDirectry also adds the slash form of the path to the address box list (once
		/// per distinct text), shows it in the box and writes it after app.ServerName in the title,
		/// so app must be assigned before the first assignment. Example: ":docs:img" is shown as
		/// "/docs/img".
		/// </summary>
		private string ThisDirectry
		{
			get
			{ return thisDirectry; }
			set
			{
				thisDirectry = value;

				if(OldRequestBox.FindStringExact(ConvertToWinPath(thisDirectry)) < 0)
				{
					OldRequestBox.Items.Add(ConvertToWinPath(thisDirectry));
				}

				OldRequestBox.Text = ConvertToWinPath(thisDirectry);

				this.Text = app.ServerName + ConvertToWinPath(thisDirectry);
			}
		}
		/// <summary>
		/// Prefix for building child paths: the root ":" becomes "" so requestPath + ":" + name
		/// gives ":name" rather than "::name", while a folder such as ":docs" gives ":docs:name".
		/// </summary>
		private string requestPath
		{
			get
			{ 
				if(thisDirectry.Equals(":"))
				{ return ""; }

				return thisDirectry;
			}
		}
		#endregion
//-------------------------------------------------------
		private string thisDirectry;
		
		/// <summary>
		/// Key under which this form is registered in OpenForms; it stays "" when another window
		/// already held the starting path, and Closing then removes nothing.
		/// </summary>
		private string AddOpenForms = "";

		private string targetPath;
		
		/// <summary>
		/// Serial of the latest file-list request; OnGetFileList and OnReadErr ignore replies with
		/// any other serial, so a slower earlier reply cannot replace the listing of a later
		/// navigation.
		/// </summary>
		private int ThisTrans;
		
		private App app;
		
		/// <summary>
		/// Entries of the current listing in the same order as the FileViewBox items, so an item's
		/// Index finds its data; rebuilt on every accepted reply.
		/// </summary>
		private ArrayList fileList = new ArrayList();
		/// <summary>
		/// The same entries keyed by FileName, used where only an item's text is at hand, as in
		/// drops and item paste; a repeated name keeps the last entry.
		/// </summary>
		private Hashtable fileLists = new Hashtable();
		/// <summary>
		/// Navigation history with the newest path at index 0; Back moves towards higher indexes
		/// and Forward towards 0.
		/// </summary>
		private ArrayList oldrequestPath = new ArrayList();
		private int CurrentPosition = 0;

		/// <summary>
		/// Sum of FileSize over the plain file entries of the current listing; folders and aliases
		/// are left out.
		/// </summary>
		private long allFileSize = 0;
		/// <summary>
		/// Tree node whose children are replaced by the folders of the next listing; null while the
		/// tree is empty.
		/// </summary>
		private TreeNode AddNode = null;

		private FileListEventHandler fileListEventHandler;
		private TaskEventHandler taskEventHandler;
		private TaskEventHandler readErrEventHandler;


		private static Hashtable OpenFormsTemp = new Hashtable();
		/// <summary>
		/// Shared by all windows and maps a remote path to the window showing it; the code uses
		/// only the synchronized wrapper.
		/// </summary>
		public static Hashtable OpenForms = Hashtable.Synchronized(OpenFormsTemp);


		/// <summary>
		/// Pending reload triggers for OnTask: the key is the serial returned by a move, alias or
		/// rename request, or -1 after an item drag started here. The value is "0", or the moved
		/// path for tree drops.
		/// </summary>
		public Hashtable reloadRequest = new Hashtable();


		private System.Windows.Forms.ToolBarButton 表示ボタン;
		private System.Windows.Forms.ToolBarButton Separator1;
		private System.Windows.Forms.ToolBarButton Separator2;
		private System.Windows.Forms.ImageList imageList3;
		private System.Windows.Forms.ToolBarButton BackButton;
		private System.Windows.Forms.ToolBarButton ForwordButton;
		private System.Windows.Forms.ToolBarButton UpperButton;
		private System.Windows.Forms.ToolBarButton NewWindow;
		private System.Windows.Forms.ContextMenu AppearanceMenu;
		private System.Windows.Forms.MenuItem DetailMenu;
		private System.Windows.Forms.MenuItem SmallIconMenu;
		private System.Windows.Forms.MenuItem LargeIconMenu;
		private System.Windows.Forms.MenuItem ListMenu;
		private System.Windows.Forms.ComboBox OldRequestBox;
		private System.Windows.Forms.ToolBarButton FolderButton;
		private System.Windows.Forms.TreeView FileTreeView;
		private System.Windows.Forms.ContextMenu FileListViewMenu;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.ContextMenu ComboBoxMenu;
		private System.Windows.Forms.MenuItem CSelectAllMenu;
		private System.Windows.Forms.MenuItem CCutMenu;
		private System.Windows.Forms.MenuItem CCopyMenu;
		private System.Windows.Forms.MenuItem CPasteMenu;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem CHXDCopyMenu;
		private System.Windows.Forms.MenuItem CClearMenu;
		private System.Windows.Forms.MenuItem FBackMenu;
		private System.Windows.Forms.MenuItem FForwardMenu;
		private System.Windows.Forms.MenuItem FCopyMenu;
		private System.Windows.Forms.MenuItem FPasteMenu;
		private System.Windows.Forms.MenuItem FReloadMenu;
		private System.Windows.Forms.MenuItem FNewFolderMenu;
		private System.Windows.Forms.MenuItem FDeleteMenu;
		private System.Windows.Forms.MenuItem FDownLoadMenu;
		private System.Windows.Forms.MenuItem FUPLoadMenu;
		private System.Windows.Forms.MenuItem FFileInfoMenu;
		private System.Windows.Forms.MenuItem FOptionMenu;
		private System.Windows.Forms.MenuItem FItemCutMenu;
		private System.Windows.Forms.MenuItem FItemPasteMenu;
		private System.Windows.Forms.ContextMenu FireTreeMenu;
		private System.Windows.Forms.MenuItem TBackMenu;
		private System.Windows.Forms.MenuItem TForwordMenu;
		private System.Windows.Forms.MenuItem TReloadMenu;
		private System.Windows.Forms.MenuItem TNewFolder;
		private System.Windows.Forms.MenuItem TItemCutMenu;
		private System.Windows.Forms.MenuItem TItemPasteMenu;
		private System.Windows.Forms.MenuItem TDeleteFileMenu;
		private System.Windows.Forms.MenuItem TDownLoadMenu;
		private System.Windows.Forms.MenuItem TUPLoadMenu;
		private System.Windows.Forms.MenuItem TItemInfoMenu;
		private System.Windows.Forms.MenuItem TOptionMenu;
		private System.Windows.Forms.MenuItem menuItem18;
		private System.Windows.Forms.MenuItem menuItem19;
		private System.Windows.Forms.MenuItem menuItem20;
		private System.Windows.Forms.MenuItem TCopyMenu;
		private System.Windows.Forms.MenuItem FPathCopyMenu;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem FHXDPathCopyMenu;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.StatusBarPanel ItemPanel;
		private System.Windows.Forms.StatusBarPanel SizePanel;
		private System.Windows.Forms.MenuItem FDownLoadToMenu;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ToolBar toolBar2;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.Button ComobReturnBtn;
		private System.Windows.Forms.ImageList imageList6;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Splitter splitter1;

		#endregion フィールド

		#region コンストラクタ

		/// <summary>
		/// Wires the form to the shared event channel and settings; the first listing is requested
		/// in FileListForm_Load, not here.
		/// </summary>
		public FileListForm(string targetPath , App app)
		{
			InitializeComponent();

			// Kept as fields so the Async handlers can hand them to BeginInvoke.
			this.fileListEventHandler = new FileListEventHandler(this.OnGetFileList);
			this.readErrEventHandler = new TaskEventHandler(this.OnReadErr);

			// Handlers named Async only forward list replies and task results to the form's thread
			// through BeginInvoke.
			app.Eventchannel.FileList += new BRADERA.PacketProcess.EventChannel.FileListEvent(this.OnGetAsyncFileList);

			taskEventHandler = new TaskEventHandler(this.OnTask);
			app.Eventchannel.TaskFailed += new BRADERA.PacketProcess.EventChannel.TaskEvent(this.OnTaskAsync);
			app.Eventchannel.TaskFailed += new BRADERA.PacketProcess.EventChannel.TaskEvent(this.OnReadErrAsync);
			app.Eventchannel.TaskSucceeded += new BRADERA.PacketProcess.EventChannel.TaskEvent(this.OnTaskAsync);

			app.ConnectionStateChange += new App.ConnectionChangeEvent(this.OnConnectionChanged);
			app.Setting.OnFileFont += new BRADERA.DOC.SettingManager.SettingChangeEvent(this.OnOptionChanged);
			app.Setting.OnFileFontColor += new BRADERA.DOC.SettingManager.SettingChangeEvent(this.OnOptionChanged);
			app.Setting.OnFileBackColor += new BRADERA.DOC.SettingManager.SettingChangeEvent(this.OnOptionChanged);
			app.Setting.OnShowInTasBarCheck += new BRADERA.DOC.SettingManager.SettingChangeEvent(this.OnOptionChanged);

			// Must come before the ThisDirectry assignment below, whose setter reads
			// app.ServerName for the title.
			this.app = app;

			this.ThisDirectry = targetPath;
			
			// Back and Forward (buttons 0 and 1) stay off until a listing builds history.
			this.toolBar1.Buttons[0].Enabled = false;
			this.toolBar1.Buttons[1].Enabled = false;


			this.FileViewBox.Focus();

			// The small and large image lists are static, so icons cached by one window are reused
			// by all windows.
			LargeImageList.ImageSize = new Size(32,32);

			SmallImageList.ColorDepth = ColorDepth.Depth8Bit;
			LargeImageList.ColorDepth = ColorDepth.Depth8Bit;

			this.FileViewBox.SmallImageList = SmallImageList;
			this.FileViewBox.LargeImageList = LargeImageList;

			// Leaves 120 pixels of the status bar for SizePanel; FileListForm_SizeChanged keeps
			// this on resize.
			ItemPanel.Width = this.Width - 120;

			// A second window on the same path leaves the first registration in place and keeps
			// AddOpenForms empty.
			if(!OpenForms.Contains(ThisDirectry))
			{
				OpenForms.Add(ThisDirectry , this);
				AddOpenForms = ThisDirectry;
			}


			OnOptionChanged();

			ChangeShowInTaskBar();
		}

		/// <summary>
		/// With ShowInTaskBarCheck set, the window leaves the taskbar and becomes owned by the main
		/// form; otherwise it gets its own taskbar entry and is released from the main form. Runs
		/// again on every settings change through OnOptionChanged.
		/// </summary>
		public void ChangeShowInTaskBar()
		{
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

		/// <summary>
		/// Failure handler for requests; any exception from the status update is swallowed.
		/// </summary>
		private void OnReadErrAsync( int packetSerial , string errMsg, bool showErrMsg )
		{
			try
			{
				OnReadErr(packetSerial);
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// When the current list request fails, empties the children of the node that was to
		/// receive them and shows a read error text in the status bar.
		/// </summary>
		private void OnReadErr( int packetSerial )
		{
			if(ThisTrans == packetSerial)
			{
				if(AddNode != null)
				{ AddNode.Nodes.Clear(); }
				ItemPanel.Text = "読み込みエラー";
			}
		}

		/// <summary>
		/// Starts loading targetPath: clears the items, shows the loading text that
		/// FileTreeView_MouseDown checks, selects the matching tree node as AddNode and stores the
		/// request serial in ThisTrans. Upload, new folder and reload (buttons 9, 11 and 12) stay
		/// off until OnGetFileList accepts the reply.
		/// </summary>
		private void RequesFileList(string targetPath)
		{
			FileViewBox.Items.Clear();

			ItemPanel.Text = "読み込み中・・・";
			SizePanel.Text = "";

			// Read back when the reply arrives, to update history and the OpenForms key.
			this.targetPath = targetPath;
			SelectNode( targetPath , FileTreeView.Nodes , FileTreeView );
			SelectedStateButtons(false);


			// Folders of the reply become children of this node; if SelectNode found no match, it
			// is whatever node was selected before.
			AddNode = FileTreeView.SelectedNode;

			toolBar1.Buttons[9].Enabled = false;
			toolBar1.Buttons[11].Enabled = false;
			toolBar1.Buttons[12].Enabled = false;

			ThisTrans = app.FileSender.RequestFileList(targetPath , true);
		}

		/// <summary>
		/// Rebuilds the whole view from one accepted reply on the form's thread: moves the
		/// OpenForms key to the new path, clears both collections and AddNode's children, updates
		/// history and buttons, then adds one list item per entry with a cached icon and adds
		/// folder entries to the tree.
		/// </summary>
		private void OnGetFileList(int SerialNumber,PacketFileListData[] _fileList)
		{
			if(ThisTrans != SerialNumber)
			{ return; }

			FileViewBox.BeginUpdate();
			FileTreeView.BeginUpdate();

			// Add throws when another window already holds targetPath; that is swallowed, so the
			// other window keeps the key.
			try
			{ OpenForms.Remove(AddOpenForms); }
			catch(Exception){}

			AddOpenForms = targetPath;

			try
			{ OpenForms.Add(targetPath , this); }
			catch(Exception){}

			fileList.Clear();
			fileLists.Clear();

			if(AddNode == null)
			{ FileTreeView.Nodes.Clear(); }
			else
			{ AddNode.Nodes.Clear(); }

			FileViewBox.Items.Clear();

			this.allFileSize = 0;

			// Worked example: history [C, B, A] with CurrentPosition 1 (showing B). Going to D
			// inserts at 1, giving [C, D, B, A], then RemoveRange(0, 1) drops the forward entry C,
			// leaving [D, B, A] at position 0. A path already in history only moves the position,
			// so Back and Forward keep their entries.
			int currentPathPosition = -1;

			for(int i = 0 ; i < this.oldrequestPath.Count ; i++)
			{
				if(((string)oldrequestPath[i] == this.targetPath))
				{
					currentPathPosition = i;
					break;
				}
			}

			if(currentPathPosition >= 0)
			{
				CurrentPosition = currentPathPosition;
			}
			else if(CurrentPosition == 0)
			{
				oldrequestPath.Insert(0 , targetPath);
			}
			else
			{
				oldrequestPath.Insert(CurrentPosition , targetPath);
				oldrequestPath.RemoveRange(0 , CurrentPosition);
				CurrentPosition = 0;
			}

			// Back is possible while an older entry lies past the current position, Forward while
			// the position is above 0.
			if(oldrequestPath.Count > 1 && CurrentPosition != oldrequestPath.Count - 1)
			{
				toolBar1.Buttons[0].Enabled = true;
				FBackMenu.Enabled = true;
			}
			else
			{
				toolBar1.Buttons[0].Enabled = false;
				FBackMenu.Enabled = false;
			}

			if(CurrentPosition != 0)
			{
				toolBar1.Buttons[1].Enabled = true;
				FForwardMenu.Enabled = true;
			}
			else
			{
				toolBar1.Buttons[1].Enabled = false;
				FForwardMenu.Enabled = false;
			}

			ThisDirectry = targetPath;

			// Up (button 2) is off at the root ":".
			if(ThisDirectry.Equals(":"))
			{
				toolBar1.Buttons[2].Enabled = false;
			}
			else
			{
				toolBar1.Buttons[2].Enabled = true;
			}


			toolBar1.Buttons[9].Enabled = true;
			toolBar1.Buttons[11].Enabled = true;
			toolBar1.Buttons[12].Enabled = true;
			

			// Per entry: store it in both collections, make sure the fixed icons and the icon for
			// its extension are cached in AddedIcons, choose an icon index, then build the list
			// item.
			for ( int i = 0 ; i < _fileList.Length ; i++ )
			{
				fileLists[_fileList[i].FileName] = _fileList[i];
				
				fileList.Add(_fileList[i]);

				// The folder icon is the first image added while the shared lists are empty, so
				// its index is 0; the iconNo == 0 test below relies on this.
				if(AddedIcons["Folder"] == null)
				{
					SmallImageList.Images.Add(BRADERA.Win32API.SHGETFILEINFO.GetSmallFolderIcon());
					LargeImageList.Images.Add(BRADERA.Win32API.SHGETFILEINFO.GetLargeFolderIcon());
					AddedIcons["Folder"] = SmallImageList.Images.Count - 1;
				}
				if(AddedIcons[""] == null)
				{
					SmallImageList.Images.Add(BRADERA.Win32API.SHGETFILEINFO.GetSmallIcon(""));
					LargeImageList.Images.Add(BRADERA.Win32API.SHGETFILEINFO.GetLargeIcon(""));
					AddedIcons[""] = SmallImageList.Images.Count - 1;
				}
				if(AddedIcons[".hpf"] == null)
				{
					SmallImageList.Images.Add(BRADERA.Win32API.SHGETFILEINFO.GetSmallIcon(".hpf"));
					LargeImageList.Images.Add(BRADERA.Win32API.SHGETFILEINFO.GetLargeIcon(".hpf"));
					AddedIcons[".hpf"] = SmallImageList.Images.Count - 1;
				}

				string extention = "";

				// GetExtension throws on characters that are invalid in local paths; such names
				// fall back to "" and share the icon for no extension.
				try
				{ extention = System.IO.Path.GetExtension(_fileList[i].FileName); }
				catch(Exception){}

				if(AddedIcons[extention] == null)
				{
					SmallImageList.Images.Add(BRADERA.Win32API.SHGETFILEINFO.GetSmallIcon(extention));
					LargeImageList.Images.Add(BRADERA.Win32API.SHGETFILEINFO.GetLargeIcon(extention));
					AddedIcons[extention] = SmallImageList.Images.Count - 1;
				}

				int iconNo;


				string fileType = _fileList[i].FileType;

				// Entries of type "alis" get a second cached image per extension, built from the
				// base icon by CreateTransImage with 0.3 and white, under the key extension +
				// "Alias".
				if(fileType.Equals("alis"))
				{
					if(AddedIcons[extention + "Alias"] == null)
					{
						SmallImageList.Images.Add(Helper.CreateTransImage.GetImege(SmallImageList.Images[(int)AddedIcons[extention]],0.3f,Color.White));
						LargeImageList.Images.Add(Helper.CreateTransImage.GetImege(LargeImageList.Images[(int)AddedIcons[extention]],0.3f,Color.White));
						AddedIcons[extention + "Alias"] = SmallImageList.Images.Count - 1;
					}
					iconNo = (int)AddedIcons[extention + "Alias"];
				}
				else if(fileType.Equals("fldr"))
				{
					// Folders ("fldr") use the folder icon and, like aliases, add nothing to
					// allFileSize.
					iconNo = (int)AddedIcons["Folder"];
				}
				else
				{
					iconNo = (int)AddedIcons[extention];
					allFileSize += _fileList[i].FileSize;
				}

				// A FileCreator of "HTLC" replaces any earlier choice with the ".hpf" icon.
				if(_fileList[i].FileCreator.Equals("HTLC"))
				{
					iconNo = (int)AddedIcons[".hpf"];
				}

				ListViewItem p = new ListViewItem(_fileList[i].FileName , iconNo);


				// Index 0 marks a folder entry: the size column shows the raw FileSize in
				// parentheses and a tree node is added. When the tree is empty, the first folder
				// creates a "root" node with RawText ":" and is put under it; AddNode then points
				// at root, so later folders of the same reply go there too.
				if(iconNo == 0)
				{
					p.SubItems.Add("(" + _fileList[i].FileSize.ToString() + ")");

					if(AddNode == null)
					{
						FileTreeView.Nodes.Add(new FileNode("root"));
	
						FileNode fn = new FileNode(_fileList[i].FileName , _fileList[i].FileSize);
						FileTreeView.Nodes[0].Nodes.Add(fn);
						FileTreeView.SelectedNode = FileTreeView.Nodes[0];

						AddNode = FileTreeView.Nodes[0];
						FileTreeView.Nodes[0].Text = "root";
						((FileNode)FileTreeView.Nodes[0]).RawText = ":";
						FileTreeView.Nodes[0].Expand();
					}
					else
					{
						FileNode fileNode = new FileNode(_fileList[i].FileName , _fileList[i].FileSize);
						AddNode.Nodes.Add(fileNode);
					}
				}
				else
				{
					// Plain files and aliases show the size formatted by CalculateFileSize.
					p.SubItems.Add(Helper.SupportClass.CalculateFileSize(_fileList[i].FileSize));
				}

				FileViewBox.Items.Add(p);
			}

			if(AddNode != null)
			{
				FileTreeView.SelectedNode = AddNode;
			}
			else
			{
				try
				{ FileTreeView.SelectedNode = FileTreeView.Nodes[0]; }
				catch(Exception){}
			}
			// Passes the item count to the selected node; the cast fails silently when no node is
			// selected.
			try
			{ ((FileNode)FileTreeView.SelectedNode).ChangeContentsCount(FileViewBox.Items.Count); }
			catch(Exception){}

			ItemPanel.Text = FileViewBox.Items.Count.ToString() + " 個のオブジェクト";
			SizePanel.Text = SupportClass.CalculateFileSize(allFileSize);


			FileViewBox.EndUpdate();
			FileTreeView.EndUpdate();
		}

		/// <summary>
		/// For each selected item: a folder opens in a separate window when button 6 is pushed, or
		/// replaces this listing otherwise; a file is queued for download into the configured
		/// folder and the transfer window is shown.
		/// </summary>
		private void FileViewBox_DoubleClick(object sender, System.EventArgs e)
		{
			for(int i = 0 ; i < this.FileViewBox.SelectedItems.Count ; i++)
			{
				PacketFileListData selectFileInfo = (PacketFileListData)fileList[this.FileViewBox.SelectedItems[i].Index];
				if(selectFileInfo.FileType.Equals("fldr"))
				{
					if(toolBar1.Buttons[6].Pushed)
					{
						// OpenForms keeps one window per path; an existing window is brought to
						// the front instead.
						if(!OpenForms.Contains( requestPath + ":" + selectFileInfo.FileName ))
						{
							FileListForm fileListForm = new FileListForm(requestPath + ":" + selectFileInfo.FileName , this.app);
							// The new window starts with a copy of this tree and this window's
							// layout.
							foreach(FileNode fn in FileTreeView.Nodes)
							{
								fileListForm.FileTreeView.Nodes.Add((FileNode)fn.Clone());
							}
							fileListForm.SetFormPropaty(CreateFormPropaty());
							fileListForm.StartPosition = FormStartPosition.WindowsDefaultLocation;
							fileListForm.Show();
						}
						else
						{
							try
							{ ((FileListForm)OpenForms[requestPath + ":" + selectFileInfo.FileName]).Activate(); }
							catch(Exception){}
						}
					}
					else
					{
						RequesFileList(requestPath + ":" + selectFileInfo.FileName);
						// Updates the address box and title at once; OnGetFileList sets the same
						// value again when the reply arrives.
						ThisDirectry = requestPath + ":" + selectFileInfo.FileName;
					}
				}
				else
				{
					app.FiletransferForm.AddDownList(new string[]{requestPath + ":" + selectFileInfo.FileName} , app.Setting.DownloadFolder , selectFileInfo.FileSize);
					app.FiletransferForm.Show();
				}
			}
		}

		/// <summary>
		/// Display form of a remote path: ":a:b" becomes "/a/b", and "" becomes "/".
		/// </summary>
		private string ConvertToWinPath(string souce)
		{
			string path = "";
			path = souce.Replace(":","/");
			if(path.Equals(""))
			{
				path = @"/";
			}
			return path;
		}

		/// <summary>
		/// Reverse of ConvertToWinPath for typed addresses: "/a/b" becomes ":a:b", and "" becomes
		/// ":".
		/// </summary>
		private string ConvertToMacPath(string souce)
		{
			string path = "";
			path = souce.Replace("/",":");
			if(path.Equals(""))
			{
				path = @":";
			}
			return path;
		}

		/// <summary>
		/// Depth-first search that selects the node whose RequestPath equals fullPath; ":" selects
		/// the first top-level node. With an empty collection nothing is selected.
		/// </summary>
		private void SelectNode( string fullPath , TreeNodeCollection treeNode , TreeView treeView )
		{
			foreach(FileNode fn in treeNode)
			{
				if(fullPath.Equals(":"))
				{
					treeView.SelectedNode = treeView.Nodes[0];
					return;
				}
				if(fn.RequestPath == fullPath)
				{
					treeView.SelectedNode = fn;
					return;
				}
				if(fn.Nodes.Count > 0)
				{
					SelectNode(fullPath , fn.Nodes , treeView );
				}
			}
		}

		private delegate void FileListEventHandler(int SerialNumber,PacketFileListData[] _fileList);

		/// <summary>
		/// BeginInvoke queues OnGetFileList on the form's thread; an exception, as when the form
		/// has no window handle, is swallowed.
		/// </summary>
		private void OnGetAsyncFileList(int SerialNumber,PacketFileListData[] _fileList)
		{
			try
			{
				this.BeginInvoke(this.fileListEventHandler, new object[] {SerialNumber , _fileList});
			}
			catch(Exception){}
		}

		private delegate void TaskEventHandler( int packetSerialNumber );

		/// <summary>
		/// errMsg and showErrMsg are dropped; only the serial reaches OnTask.
		/// </summary>
		private void OnTaskAsync( int packetSerialNumber , string errMsg , bool showErrMsg )
		{
			try
			{
				this.BeginInvoke(this.taskEventHandler, new object[] { packetSerialNumber});
			}
			catch(Exception){}
		}

		/// <summary>
		/// Two payloads: a string[] of remote paths from an item or tree drag becomes server-side
		/// moves, or aliases with Ctrl+Shift held, and a local FileDrop becomes uploads. The target
		/// is the folder item under the cursor, or the shown folder.
		/// </summary>
		private void FileViewBox_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			bool isAlias = false;

			// In KeyState 4 is Shift and 8 is Ctrl; the mouse button is already released at drop
			// time, so 12 means exactly Ctrl+Shift.
			if(e.KeyState == 8 + 4)
			{ isAlias = true; }

			Point point = this.FileViewBox.PointToClient(new Point( e.X , e.Y ));

			if((string[])e.Data.GetData("System.String[]") != null)
			{
				string[] filePath = (string[])e.Data.GetData("System.String[]");

				if(this.FileViewBox.GetItemAt(point.X , point.Y) != null)
				{
					ListViewItem dropItem = (ListViewItem)this.FileViewBox.GetItemAt(point.X , point.Y).Clone();

					// Dropping onto a folder item sends to requestPath + ":" + its name; dropping
					// onto a file falls back to the shown folder.
					if(((PacketFileListData)fileLists[dropItem.Text]).FileType == "fldr")
					{
						foreach(string file in filePath)
						{
							if(isAlias)
							{
								app.FileSender.RequestFileMakeAlias(file , requestPath + ":" + dropItem.Text , true);
							}
							else
							{
								app.FileSender.RequestFileMove(file , requestPath + ":" + dropItem.Text , true);
							}
						}
					}
					else
					{
						foreach(string file in filePath)
						{
							if(isAlias)
							{
								try
								{ reloadRequest[app.FileSender.RequestFileMakeAlias(file , this.ThisDirectry , true)] = "0"; }
								catch(Exception){}
							}
							else if(!this.ThisDirectry.Equals(this.GetParentPath(file)))
							{
								try
								{ reloadRequest[app.FileSender.RequestFileMove(file , this.ThisDirectry , true)] = "0";	}
								catch(Exception){}
							}
						}
					}
				}
				else
				{
					foreach(string file in filePath)
					{
						if(isAlias)
						{
							try
							{ reloadRequest[app.FileSender.RequestFileMakeAlias(file , this.ThisDirectry , true)] = "0"; }
							catch(Exception){}
						}
						else if(!this.ThisDirectry.Equals(this.GetParentPath(file)))
						{
							try
							{ reloadRequest[app.FileSender.RequestFileMove(file , this.ThisDirectry , true)] = "0";	}
							catch(Exception){}
						}
					}
				}
			}

			// Local drop: GetFileInfo flattens directories into files, the full paths are sorted,
			// and the destination and current listing go to AddUPList.
			if((string[])e.Data.GetData(DataFormats.FileDrop) != null)
			{
				string[] UpPaths = (string[])e.Data.GetData(DataFormats.FileDrop);

				FileInfo[] UpFiles = this.GetFileInfo(UpPaths);

				// Array snapshot of the current listing for AddUPList.
				PacketFileListData[] CurrentShowFiles = new PacketFileListData[this.fileList.Count];

				for(int listCount = 0 ; listCount < this.fileList.Count ; listCount++)
				{
					CurrentShowFiles[listCount] = (PacketFileListData)this.fileList[listCount];
				}

				string[] UpPath = new string[UpFiles.Length];

				for(int i = 0 ; i < UpFiles.Length ; i++)
				{
					UpPath[i] = UpFiles[i].FullName;
				}

				Array.Sort(UpPath);

				if(this.FileViewBox.GetItemAt(point.X , point.Y) != null)
				{
					ListViewItem dropItem = (ListViewItem)this.FileViewBox.GetItemAt(point.X , point.Y).Clone();

					if(((PacketFileListData)fileLists[dropItem.Text]).FileType == "fldr")
					{
						this.app.FiletransferForm.AddUPList(UpPath , this.requestPath + ":" + dropItem.Text , CurrentShowFiles);
						this.app.FiletransferForm.Show();
					}
					else
					{
						this.app.FiletransferForm.AddUPList(UpPath , this.ThisDirectry , CurrentShowFiles);
						this.app.FiletransferForm.Show();
					}
				}
				else
				{
					this.app.FiletransferForm.AddUPList(UpPath , this.ThisDirectry , CurrentShowFiles);
					this.app.FiletransferForm.Show();
				}
			}
		}

		/// <summary>
		/// Flattens local paths into files: existing files are taken as they are, anything else is
		/// walked as a directory, recursively. Paths that throw, such as missing ones or unreadable
		/// directories, are skipped, and an empty directory adds nothing.
		/// </summary>
		private FileInfo[] GetFileInfo(string[] path)
		{
			ArrayList ret = new ArrayList();

			string curPath = "";

			for(int i = 0 ; i < path.Length ; i++)
			{
				curPath = path[i];
				
				try
				{
					if(File.Exists(curPath))
					{
						ret.Add(new FileInfo(curPath));
					}
					else
					{
						ret.AddRange(this.GetFileInfo(Directory.GetFileSystemEntries(curPath)));
					}
				}
				catch(Exception){}
			}

			FileInfo[] buf = new FileInfo[ret.Count];

			for(int i = 0 ; i < ret.Count ; i++)
			{
				buf[i] = (FileInfo)ret[i];
			}

			return buf;
		}

		/// <summary>
		/// Drags the selected items as full remote paths, allowing Move or Link. DoDragDrop returns
		/// when the drag ends, and the -1 key then tells OnTask to reload this listing on the next
		/// task event.
		/// </summary>
		private void FileViewBox_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			string[] filesPath = new string[FileViewBox.SelectedItems.Count];

			for(int count = 0 ; count < FileViewBox.SelectedItems.Count ; count++)
			{
				filesPath[count] = requestPath + ":" + FileViewBox.SelectedItems[count].Text;
			}

			this.FileViewBox.DoDragDrop(filesPath , DragDropEffects.Move | DragDropEffects.Link);

			try
			{ reloadRequest[-1] = "0"; }
			catch(Exception){}
		}

		/// <summary>
		/// Internal drags offer Move|Link and get Move, a Move-only source also gets Move, and
		/// other sources such as the shell get Copy.
		/// </summary>
		private void FileViewBox_DragEnter(object sender, DragEventArgs e)
		{
			if(e.AllowedEffect != DragDropEffects.Move)
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.Move;
			}

			if(e.AllowedEffect == (DragDropEffects.Move | DragDropEffects.Link))
			{
				e.Effect = DragDropEffects.Move;
			}
			
		}

		/// <summary>
		/// Effect by KeyState: 13 (Ctrl+Shift with the left button) gives Link, 1 (left button
		/// alone) gives Move, and a source offering Copy, Move and Link together is shown as Copy.
		/// The folder item under the cursor is then selected as drop feedback; a null item throws
		/// and is ignored.
		/// </summary>
		private void FileViewBox_DragOver( object sender , DragEventArgs e )
		{
			if(e.KeyState == 13)
			{
				e.Effect = DragDropEffects.Link;
			}
			if(e.KeyState == 1)
			{
				e.Effect = DragDropEffects.Move;
			}

			if(e.AllowedEffect == (DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link))
			{
				e.Effect = DragDropEffects.Copy;
			}

			Point pos = this.FileViewBox.PointToClient(new Point(e.X , e.Y));
			this.FileViewBox.SelectedItems.Clear();

			base.Activate();

			try
			{
				ListViewItem item = FileViewBox.GetItemAt(pos.X , pos.Y);
				if(((PacketFileListData)fileList[item.Index]).FileType.Equals("fldr"))
				{
					item.Selected = true;
				}
			}
			catch(Exception){}
		}

		/// <summary>
		/// Clicking a node loads its RequestPath, except while the loading text is shown, so a
		/// click cannot start a second request before the current one is answered.
		/// </summary>
		private void FileTreeView_MouseDown(object sender , MouseEventArgs e)
		{
			if(!ItemPanel.Text.Equals("読み込み中・・・"))
			{
				FileNode clickNode = null;
				
				if(FileTreeView.GetNodeAt(e.X , e.Y) != null)
				{
					FileTreeView.SelectedNode = FileTreeView.GetNodeAt(e.X , e.Y);
					clickNode = ((FileNode)FileTreeView.GetNodeAt(e.X , e.Y));
					this.RequesFileList(clickNode.RequestPath);
				}
			}
		}

		/// <summary>
		/// Drags the node's own path with the same allowed effects as list drags.
		/// </summary>
		private void FileTreeView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			string[] filePath = new string[1];
			this.FileTreeView.SelectedNode = (FileNode)e.Item;
			filePath[0] = ((FileNode)this.FileTreeView.SelectedNode).RequestPath;

			this.FileTreeView.DoDragDrop(filePath , DragDropEffects.Move | DragDropEffects.Link);
		}

		/// <summary>
		/// Like FileViewBox_DragDrop but the target is the node under the cursor, by DataFullPath,
		/// or the root ":" on empty space. Tree moves store the moved path as the reloadRequest
		/// value, so OnTask loads the parent when the shown folder itself was moved.
		/// </summary>
		private void FileTreeView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			bool isAlias = false;

			if(e.KeyState == 8 + 4)
			{ isAlias = true; }

			Point point = this.FileTreeView.PointToClient(new Point(e.X , e.Y));

			if((string[])e.Data.GetData("System.String[]") != null)
			{
				string[] filePath = (string[])e.Data.GetData("System.String[]");

				if((FileNode)this.FileTreeView.GetNodeAt(point.X , point.Y) != null)
				{
					FileNode dropNode = (FileNode)this.FileTreeView.GetNodeAt(point.X , point.Y);

					string requestPath = dropNode.DataFullPath;

					foreach(string file in filePath)
					{
						if(isAlias)
						{
							app.FileSender.RequestFileMakeAlias(file , requestPath , true);
						}
						else if(!requestPath.Equals(this.GetParentPath(file)))
						{
							try
							{ reloadRequest[app.FileSender.RequestFileMove(file , requestPath , true)] = file; }
							catch(Exception){}
						}
					}
				}
				else
				{
					foreach(string file in filePath)
					{
						if(isAlias)
						{
							app.FileSender.RequestFileMakeAlias(file , ":" , true);
						}
						else if(!"".Equals(this.GetParentPath(file)))
						{
							app.FileSender.RequestFileMove(file , ":" , true);
						}
					}
				}
			}
			else if((string[])e.Data.GetData(DataFormats.FileDrop) != null)
			{
				string[] UpPaths = (string[])e.Data.GetData(DataFormats.FileDrop);

				FileInfo[] UpFiles = this.GetFileInfo(UpPaths);

				PacketFileListData[] CurrentShowFiles = new PacketFileListData[this.fileList.Count];

				for(int listCount = 0 ; listCount < this.fileList.Count ; listCount++)
				{
					CurrentShowFiles[listCount] = (PacketFileListData)this.fileList[listCount];
				}

				string[] UpPath = new string[UpFiles.Length];

				for(int i = 0 ; i < UpFiles.Length ; i++)
				{
					UpPath[i] = UpFiles[i].FullName;
				}

				if(this.FileTreeView.GetNodeAt(point.X , point.Y) != null)
				{
					string UpPathPar = ((FileNode)this.FileTreeView.GetNodeAt(point.X , point.Y)).DataFullPath;

					this.app.FiletransferForm.AddUPList(UpPath , UpPathPar , CurrentShowFiles);
					this.app.FiletransferForm.Show();
				}
				else
				{
					this.app.FiletransferForm.AddUPList(UpPath , this.ThisDirectry, CurrentShowFiles);
					this.app.FiletransferForm.Show();
				}
			}
		}

		/// <summary>
		/// Same effect rules as FileViewBox_DragOver, without node highlighting.
		/// </summary>
		private void FileTreeView_DragOver(object sender, DragEventArgs e)
		{
			if(e.KeyState == 13)
			{
				e.Effect = DragDropEffects.Link;
			}
			if(e.KeyState == 1)
			{
				e.Effect = DragDropEffects.Move;
			}

			if(e.AllowedEffect == (DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		/// <summary>
		/// e.Label is null when the edit is cancelled; the old name is taken from fileList by item
		/// index.
		/// </summary>
		private void FileViewBox_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			string path = ((PacketFileListData)fileList[e.Item]).FileName;

			if(e.Label != null)
			{
				try
				{ reloadRequest[app.FileSender.RequestFileNameChange(requestPath + ":" + path , e.Label , true)] = "0"; }
				catch(Exception){}
			}
		}

		/// <summary>
		/// Runs for every task result, not only this window's. With auto reload off all pending
		/// triggers are dropped. A tracked serial loads the parent when its value equals the shown
		/// path and the shown path otherwise; failing that, a pending -1 reloads the shown path.
		/// Example: a tree drag moved ":a:b" while ":a:b" is shown, the value matches, and ":a" is
		/// loaded.
		/// </summary>
		private void OnTask(int packetSerialNumber)
		{
			if(!this.app.Setting.AutoReloadCheck)
			{
				reloadRequest.Clear();
				return;
			}

			bool reloaded = false;

			if(reloadRequest.Contains(packetSerialNumber))
			{
				if(((string)reloadRequest[packetSerialNumber]).Equals(ThisDirectry))
				{
					// Parent by cutting at the last colon: ":a:b" gives ":a", ":a" gives "".
					int cu = ThisDirectry.LastIndexOf(":");
					if(cu > -1)
					{
						int len = ThisDirectry.Length;
						string top = ThisDirectry.Remove(cu , len - cu);
						RequesFileList(top);
					}
					else
					{
						RequesFileList(ThisDirectry);
					}
					try
					{ reloadRequest.Remove(packetSerialNumber); }
					catch(Exception){}

					reloaded = true;
				}
				else
				{
					RequesFileList(ThisDirectry);
					try
					{ reloadRequest.Remove(packetSerialNumber); }
					catch(Exception){}

					reloaded = true;
				}
			}
			else if(reloadRequest.Contains(-1))
			{
				if(!reloaded)
				{
					RequesFileList(ThisDirectry);
				}
				try
				{ reloadRequest.Remove(-1); }
				catch(Exception){}
			}
		}

		/// <summary>
		/// ":" stays ":", ":a:b" gives ":a", ":a" gives "", and text without a colon comes back
		/// unchanged. Used to skip moves into the folder that already holds the item.
		/// </summary>
		private string GetParentPath(string path)
		{
			if(path.Equals(":"))
			{
				return path;
			}

			int cu = path.LastIndexOf(":");
			if(cu > -1)
			{
				int len = path.Length;
				string top = path.Remove(cu , len - cu);
				return top;
			}
			else
			{
				return path;
			}
		}
		
		#endregion コンストラクタ

		#region メソッド

		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ToolBarButton DownButton;
		private System.Windows.Forms.ToolBarButton UPButton;
		private System.Windows.Forms.ToolBarButton FilePropatyButton;
		private System.Windows.Forms.ToolBarButton NewFolderButton;
		private System.Windows.Forms.ToolBarButton ReloadButton;
		private System.Windows.Forms.ToolBarButton DeleteButton;
		private System.Windows.Forms.ToolBarButton TaskButton;
		private System.Windows.Forms.ToolBarButton Separator3;
		private System.Windows.Forms.ImageList imageList4;
		/// <summary>
		/// Static lists and icon cache shared by all windows; AddedIcons maps a key ("Folder", "",
		/// ".hpf", an extension or extension + "Alias") to an index valid in both lists, because
		/// each caching step adds one image to each list together.
		/// </summary>
		private static ImageList SmallImageList = new System.Windows.Forms.ImageList();
		private static ImageList LargeImageList = new System.Windows.Forms.ImageList();
		private static Hashtable temp = new Hashtable();
		private static Hashtable AddedIcons = Hashtable.Synchronized(temp);

		/// <summary>
		/// Steps to the older entry at CurrentPosition + 1 and loads it, doing nothing at the
		/// oldest entry; OnGetFileList then finds the path in history and leaves the list as it is.
		/// </summary>
		private void Back()
		{
			if(CurrentPosition + 1 >= oldrequestPath.Count)
			{ return; }

			CurrentPosition += 1;
			RequesFileList((string)oldrequestPath[CurrentPosition]);
		}

		/// <summary>
		/// Steps to the newer entry at CurrentPosition - 1; does nothing at position 0.
		/// </summary>
		private void Forword()
		{
			if(CurrentPosition <= 0)
			{ return; }

			CurrentPosition += -1;
			RequesFileList((string)oldrequestPath[CurrentPosition]);
		}

		private void CreateNewFolder()
		{
			NewFolderForm newFolderForm = new NewFolderForm(this , requestPath , app);
			newFolderForm.ShowDialog();
		}

		/// <summary>
		/// Builds full remote paths of the selected items and passes them to FileDeleteDialog,
		/// shown modally.
		/// </summary>
		private void DeleteFiles()
		{
			string path;

			string[] files = new string[FileViewBox.SelectedItems.Count];

			for(int i = 0 ; i < FileViewBox.SelectedItems.Count ; i++)
			{
				path = FileViewBox.SelectedItems[i].Text;
				files[i] = requestPath + ":" + path;
			}
			FileDeleteDialog fileDelete = new FileDeleteDialog(this, files , app , true);
			fileDelete.ShowDialog();
		}

		// 使用されているリソースに後処理を実行します。
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Removal with new delegates works because delegates compare by target and method;
			// without it the shared channel and settings would keep calling into the closed form.
			app.Eventchannel.FileList -= new BRADERA.PacketProcess.EventChannel.FileListEvent(this.OnGetAsyncFileList);
			app.Eventchannel.TaskFailed -= new BRADERA.PacketProcess.EventChannel.TaskEvent(this.OnTaskAsync);
			app.Eventchannel.TaskSucceeded -= new BRADERA.PacketProcess.EventChannel.TaskEvent(this.OnTaskAsync);
			app.ConnectionStateChange -= new App.ConnectionChangeEvent(this.OnConnectionChanged);
			app.Setting.OnFileFont -= new BRADERA.DOC.SettingManager.SettingChangeEvent(this.OnOptionChanged);
			app.Setting.OnFileFontColor -= new BRADERA.DOC.SettingManager.SettingChangeEvent(this.OnOptionChanged);
			app.Setting.OnFileBackColor -= new BRADERA.DOC.SettingManager.SettingChangeEvent(this.OnOptionChanged);
			app.Setting.OnShowInTasBarCheck -= new BRADERA.DOC.SettingManager.SettingChangeEvent(this.OnOptionChanged);

			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// The order of toolBar1.Buttons set here fixes the indexes used throughout: 0 back, 1
		/// forward, 2 up, 4 tree, 5 view, 6 new window, 8 download, 9 upload, 10 properties, 11 new
		/// folder, 12 reload, 13 delete, 15 tasks, with separators at 3, 7 and 14.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FileListForm));
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.BackButton = new System.Windows.Forms.ToolBarButton();
			this.ForwordButton = new System.Windows.Forms.ToolBarButton();
			this.UpperButton = new System.Windows.Forms.ToolBarButton();
			this.Separator3 = new System.Windows.Forms.ToolBarButton();
			this.FolderButton = new System.Windows.Forms.ToolBarButton();
			this.表示ボタン = new System.Windows.Forms.ToolBarButton();
			this.AppearanceMenu = new System.Windows.Forms.ContextMenu();
			this.DetailMenu = new System.Windows.Forms.MenuItem();
			this.SmallIconMenu = new System.Windows.Forms.MenuItem();
			this.LargeIconMenu = new System.Windows.Forms.MenuItem();
			this.ListMenu = new System.Windows.Forms.MenuItem();
			this.NewWindow = new System.Windows.Forms.ToolBarButton();
			this.Separator1 = new System.Windows.Forms.ToolBarButton();
			this.DownButton = new System.Windows.Forms.ToolBarButton();
			this.UPButton = new System.Windows.Forms.ToolBarButton();
			this.FilePropatyButton = new System.Windows.Forms.ToolBarButton();
			this.NewFolderButton = new System.Windows.Forms.ToolBarButton();
			this.ReloadButton = new System.Windows.Forms.ToolBarButton();
			this.DeleteButton = new System.Windows.Forms.ToolBarButton();
			this.Separator2 = new System.Windows.Forms.ToolBarButton();
			this.TaskButton = new System.Windows.Forms.ToolBarButton();
			this.imageList3 = new System.Windows.Forms.ImageList(this.components);
			this.FileViewBox = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.FileListViewMenu = new System.Windows.Forms.ContextMenu();
			this.FReloadMenu = new System.Windows.Forms.MenuItem();
			this.FBackMenu = new System.Windows.Forms.MenuItem();
			this.FForwardMenu = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.FNewFolderMenu = new System.Windows.Forms.MenuItem();
			this.FItemCutMenu = new System.Windows.Forms.MenuItem();
			this.FItemPasteMenu = new System.Windows.Forms.MenuItem();
			this.FDeleteMenu = new System.Windows.Forms.MenuItem();
			this.FDownLoadMenu = new System.Windows.Forms.MenuItem();
			this.FDownLoadToMenu = new System.Windows.Forms.MenuItem();
			this.FUPLoadMenu = new System.Windows.Forms.MenuItem();
			this.FFileInfoMenu = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.FCopyMenu = new System.Windows.Forms.MenuItem();
			this.FPasteMenu = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.FPathCopyMenu = new System.Windows.Forms.MenuItem();
			this.FHXDPathCopyMenu = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.FOptionMenu = new System.Windows.Forms.MenuItem();
			this.OldRequestBox = new System.Windows.Forms.ComboBox();
			this.ComboBoxMenu = new System.Windows.Forms.ContextMenu();
			this.CSelectAllMenu = new System.Windows.Forms.MenuItem();
			this.CCutMenu = new System.Windows.Forms.MenuItem();
			this.CCopyMenu = new System.Windows.Forms.MenuItem();
			this.CHXDCopyMenu = new System.Windows.Forms.MenuItem();
			this.CPasteMenu = new System.Windows.Forms.MenuItem();
			this.CClearMenu = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.FileTreeView = new System.Windows.Forms.TreeView();
			this.FireTreeMenu = new System.Windows.Forms.ContextMenu();
			this.TBackMenu = new System.Windows.Forms.MenuItem();
			this.TForwordMenu = new System.Windows.Forms.MenuItem();
			this.TReloadMenu = new System.Windows.Forms.MenuItem();
			this.menuItem18 = new System.Windows.Forms.MenuItem();
			this.TNewFolder = new System.Windows.Forms.MenuItem();
			this.TItemCutMenu = new System.Windows.Forms.MenuItem();
			this.TItemPasteMenu = new System.Windows.Forms.MenuItem();
			this.TDeleteFileMenu = new System.Windows.Forms.MenuItem();
			this.TDownLoadMenu = new System.Windows.Forms.MenuItem();
			this.TUPLoadMenu = new System.Windows.Forms.MenuItem();
			this.TItemInfoMenu = new System.Windows.Forms.MenuItem();
			this.menuItem19 = new System.Windows.Forms.MenuItem();
			this.TCopyMenu = new System.Windows.Forms.MenuItem();
			this.menuItem20 = new System.Windows.Forms.MenuItem();
			this.TOptionMenu = new System.Windows.Forms.MenuItem();
			this.imageList4 = new System.Windows.Forms.ImageList(this.components);
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.ItemPanel = new System.Windows.Forms.StatusBarPanel();
			this.SizePanel = new System.Windows.Forms.StatusBarPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.toolBar2 = new System.Windows.Forms.ToolBar();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.imageList6 = new System.Windows.Forms.ImageList(this.components);
			this.ComobReturnBtn = new System.Windows.Forms.Button();
			this.splitter1 = new System.Windows.Forms.Splitter();
			((System.ComponentModel.ISupportInitialize)(this.ItemPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SizePanel)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						 this.BackButton,
																						 this.ForwordButton,
																						 this.UpperButton,
																						 this.Separator3,
																						 this.FolderButton,
																						 this.表示ボタン,
																						 this.NewWindow,
																						 this.Separator1,
																						 this.DownButton,
																						 this.UPButton,
																						 this.FilePropatyButton,
																						 this.NewFolderButton,
																						 this.ReloadButton,
																						 this.DeleteButton,
																						 this.Separator2,
																						 this.TaskButton});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList3;
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(480, 25);
			this.toolBar1.TabIndex = 4;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// BackButton
			// 
			this.BackButton.ImageIndex = 14;
			this.BackButton.ToolTipText = "戻る";
			// 
			// ForwordButton
			// 
			this.ForwordButton.ImageIndex = 13;
			this.ForwordButton.ToolTipText = "進む";
			// 
			// UpperButton
			// 
			this.UpperButton.ImageIndex = 12;
			this.UpperButton.ToolTipText = "上へ";
			// 
			// Separator3
			// 
			this.Separator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// FolderButton
			// 
			this.FolderButton.ImageIndex = 5;
			this.FolderButton.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.FolderButton.ToolTipText = "フォルダ";
			// 
			// 表示ボタン
			// 
			this.表示ボタン.DropDownMenu = this.AppearanceMenu;
			this.表示ボタン.ImageIndex = 0;
			this.表示ボタン.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.表示ボタン.ToolTipText = "表示";
			// 
			// AppearanceMenu
			// 
			this.AppearanceMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.DetailMenu,
																							this.SmallIconMenu,
																							this.LargeIconMenu,
																							this.ListMenu});
			// 
			// DetailMenu
			// 
			this.DetailMenu.Index = 0;
			this.DetailMenu.Text = "詳細(&D)";
			this.DetailMenu.Click += new System.EventHandler(this.DetailMenu_Click);
			// 
			// SmallIconMenu
			// 
			this.SmallIconMenu.Index = 1;
			this.SmallIconMenu.Text = "一覧(&L)";
			this.SmallIconMenu.Visible = false;
			this.SmallIconMenu.Click += new System.EventHandler(this.SmallIconMenu_Click);
			// 
			// LargeIconMenu
			// 
			this.LargeIconMenu.Index = 2;
			this.LargeIconMenu.Text = "アイコン(&N)";
			this.LargeIconMenu.Click += new System.EventHandler(this.LargeIconMenu_Click);
			// 
			// ListMenu
			// 
			this.ListMenu.Index = 3;
			this.ListMenu.Text = "リスト(&S)";
			this.ListMenu.Click += new System.EventHandler(this.ListMenu_Click);
			// 
			// NewWindow
			// 
			this.NewWindow.ImageIndex = 11;
			this.NewWindow.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.NewWindow.ToolTipText = "常に新しいウィンドウを開く";
			// 
			// Separator1
			// 
			this.Separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// DownButton
			// 
			this.DownButton.Enabled = false;
			this.DownButton.ImageIndex = 16;
			this.DownButton.ToolTipText = "ダウンロード";
			// 
			// UPButton
			// 
			this.UPButton.ImageIndex = 15;
			this.UPButton.ToolTipText = "アップロード";
			// 
			// FilePropatyButton
			// 
			this.FilePropatyButton.Enabled = false;
			this.FilePropatyButton.ImageIndex = 2;
			this.FilePropatyButton.ToolTipText = "ファイルのプロパティ";
			// 
			// NewFolderButton
			// 
			this.NewFolderButton.ImageIndex = 7;
			this.NewFolderButton.ToolTipText = "新しいフォルダを作る";
			// 
			// ReloadButton
			// 
			this.ReloadButton.ImageIndex = 3;
			this.ReloadButton.ToolTipText = "リロード";
			// 
			// DeleteButton
			// 
			this.DeleteButton.Enabled = false;
			this.DeleteButton.ImageIndex = 4;
			this.DeleteButton.ToolTipText = "削除";
			// 
			// Separator2
			// 
			this.Separator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// TaskButton
			// 
			this.TaskButton.ImageIndex = 9;
			this.TaskButton.ToolTipText = "タスク";
			// 
			// imageList3
			// 
			this.imageList3.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList3.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
			this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// FileViewBox
			// 
			this.FileViewBox.AllowDrop = true;
			this.FileViewBox.BackColor = System.Drawing.Color.White;
			this.FileViewBox.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.columnHeader1,
																						  this.columnHeader2});
			this.FileViewBox.ContextMenu = this.FileListViewMenu;
			this.FileViewBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FileViewBox.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FileViewBox.FullRowSelect = true;
			this.FileViewBox.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.FileViewBox.HideSelection = false;
			this.FileViewBox.LabelEdit = true;
			this.FileViewBox.Location = new System.Drawing.Point(123, 56);
			this.FileViewBox.Name = "FileViewBox";
			this.FileViewBox.Size = new System.Drawing.Size(357, 459);
			this.FileViewBox.TabIndex = 1;
			this.FileViewBox.View = System.Windows.Forms.View.Details;
			this.FileViewBox.DoubleClick += new System.EventHandler(this.FileViewBox_DoubleClick);
			this.FileViewBox.SelectedIndexChanged += new System.EventHandler(this.FileViewBox_SelectedIndexChanged);
			this.FileViewBox.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.FileViewBox_AfterLabelEdit);
			this.FileViewBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.FileViewBox_DragDrop);
			this.FileViewBox.DragOver += new System.Windows.Forms.DragEventHandler(this.FileViewBox_DragOver);
			this.FileViewBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.FileViewBox_DragEnter);
			this.FileViewBox.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.FileViewBox_ItemDrag);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "名前";
			this.columnHeader1.Width = 350;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "サイズ";
			this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader2.Width = 100;
			// 
			// FileListViewMenu
			// 
			this.FileListViewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.FReloadMenu,
																							  this.FBackMenu,
																							  this.FForwardMenu,
																							  this.menuItem13,
																							  this.FNewFolderMenu,
																							  this.FItemCutMenu,
																							  this.FItemPasteMenu,
																							  this.FDeleteMenu,
																							  this.FDownLoadMenu,
																							  this.FDownLoadToMenu,
																							  this.FUPLoadMenu,
																							  this.FFileInfoMenu,
																							  this.menuItem15,
																							  this.FCopyMenu,
																							  this.FPasteMenu,
																							  this.menuItem2,
																							  this.FPathCopyMenu,
																							  this.FHXDPathCopyMenu,
																							  this.menuItem14,
																							  this.FOptionMenu});
			this.FileListViewMenu.Popup += new System.EventHandler(this.FileListViewMenu_Popup);
			// 
			// FReloadMenu
			// 
			this.FReloadMenu.Index = 0;
			this.FReloadMenu.Text = "リロード";
			this.FReloadMenu.Visible = false;
			this.FReloadMenu.Click += new System.EventHandler(this.FReloadMenu_Click);
			// 
			// FBackMenu
			// 
			this.FBackMenu.Index = 1;
			this.FBackMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlB;
			this.FBackMenu.Text = "戻る(&B)";
			this.FBackMenu.Click += new System.EventHandler(this.FBackMenu_Click);
			// 
			// FForwardMenu
			// 
			this.FForwardMenu.Index = 2;
			this.FForwardMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.FForwardMenu.Text = "進む(&O)";
			this.FForwardMenu.Click += new System.EventHandler(this.FForwardMenu_Click);
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 3;
			this.menuItem13.Text = "-";
			// 
			// FNewFolderMenu
			// 
			this.FNewFolderMenu.Index = 4;
			this.FNewFolderMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.FNewFolderMenu.Text = "新しいフォルダ作る(&F)";
			this.FNewFolderMenu.Click += new System.EventHandler(this.FNewFolderMenu_Click);
			// 
			// FItemCutMenu
			// 
			this.FItemCutMenu.Index = 5;
			this.FItemCutMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.FItemCutMenu.Text = "アイテムカット(&T)";
			this.FItemCutMenu.Click += new System.EventHandler(this.FItemCutMenu_Click);
			// 
			// FItemPasteMenu
			// 
			this.FItemPasteMenu.Index = 6;
			this.FItemPasteMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.FItemPasteMenu.Text = "アイテムペースト(&P)";
			this.FItemPasteMenu.Click += new System.EventHandler(this.FItemPasteMenu_Click);
			// 
			// FDeleteMenu
			// 
			this.FDeleteMenu.Index = 7;
			this.FDeleteMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.FDeleteMenu.Text = "削除(&D)";
			this.FDeleteMenu.Click += new System.EventHandler(this.FDeleteMenu_Click);
			// 
			// FDownLoadMenu
			// 
			this.FDownLoadMenu.Index = 8;
			this.FDownLoadMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			this.FDownLoadMenu.Text = "ダウンロード(&L)";
			this.FDownLoadMenu.Click += new System.EventHandler(this.FDownLoadMenu_Click);
			// 
			// FDownLoadToMenu
			// 
			this.FDownLoadToMenu.Index = 9;
			this.FDownLoadToMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
			this.FDownLoadToMenu.Text = "ダウンロードTO...(&M)";
			this.FDownLoadToMenu.Click += new System.EventHandler(this.FDownLoadToMenu_Click);
			// 
			// FUPLoadMenu
			// 
			this.FUPLoadMenu.Index = 10;
			this.FUPLoadMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
			this.FUPLoadMenu.Text = "アップロード(&U)";
			this.FUPLoadMenu.Click += new System.EventHandler(this.FUPLoadMenu_Click);
			// 
			// FFileInfoMenu
			// 
			this.FFileInfoMenu.Index = 11;
			this.FFileInfoMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			this.FFileInfoMenu.Text = "プロパティ(&R)";
			this.FFileInfoMenu.Click += new System.EventHandler(this.FFileInfoMenu_Click);
			// 
			// menuItem15
			// 
			this.menuItem15.Index = 12;
			this.menuItem15.Text = "-";
			// 
			// FCopyMenu
			// 
			this.FCopyMenu.Index = 13;
			this.FCopyMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.FCopyMenu.Text = "ファイル名をコピー(&C)";
			this.FCopyMenu.Click += new System.EventHandler(this.FCopyMenu_Click);
			// 
			// FPasteMenu
			// 
			this.FPasteMenu.Index = 14;
			this.FPasteMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.FPasteMenu.Text = "ファイル名をペースト(&V)";
			this.FPasteMenu.Click += new System.EventHandler(this.FPasteMenu_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 15;
			this.menuItem2.Text = "-";
			this.menuItem2.Visible = false;
			// 
			// FPathCopyMenu
			// 
			this.FPathCopyMenu.Index = 16;
			this.FPathCopyMenu.Text = "ファイルパスをコピー";
			this.FPathCopyMenu.Visible = false;
			this.FPathCopyMenu.Click += new System.EventHandler(this.FPathCopyMenu_Click);
			// 
			// FHXDPathCopyMenu
			// 
			this.FHXDPathCopyMenu.Index = 17;
			this.FHXDPathCopyMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.FHXDPathCopyMenu.Text = "ファイルパスをコピー(&G)";
			this.FHXDPathCopyMenu.Click += new System.EventHandler(this.FPathCopyMenu_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Index = 18;
			this.menuItem14.Text = "-";
			// 
			// FOptionMenu
			// 
			this.FOptionMenu.Index = 19;
			this.FOptionMenu.Text = "設定(&S)";
			this.FOptionMenu.Click += new System.EventHandler(this.FOptionMenu_Click);
			// 
			// OldRequestBox
			// 
			this.OldRequestBox.AllowDrop = true;
			this.OldRequestBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.OldRequestBox.ContextMenu = this.ComboBoxMenu;
			this.OldRequestBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.OldRequestBox.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.OldRequestBox.Location = new System.Drawing.Point(56, 3);
			this.OldRequestBox.MaxDropDownItems = 15;
			this.OldRequestBox.Name = "OldRequestBox";
			this.OldRequestBox.Size = new System.Drawing.Size(354, 23);
			this.OldRequestBox.TabIndex = 3;
			this.OldRequestBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OldRequestBox_DrawItem);
			this.OldRequestBox.SelectedIndexChanged += new System.EventHandler(this.OldRequestBox_SelectedIndexChanged);
			// 
			// ComboBoxMenu
			// 
			this.ComboBoxMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.CSelectAllMenu,
																						  this.CCutMenu,
																						  this.CCopyMenu,
																						  this.CHXDCopyMenu,
																						  this.CPasteMenu,
																						  this.CClearMenu,
																						  this.menuItem16});
			// 
			// CSelectAllMenu
			// 
			this.CSelectAllMenu.Index = 0;
			this.CSelectAllMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.CSelectAllMenu.Text = "すべて選択(&A)";
			this.CSelectAllMenu.Click += new System.EventHandler(this.CSelectAllMenu_Click);
			// 
			// CCutMenu
			// 
			this.CCutMenu.Index = 1;
			this.CCutMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.CCutMenu.Text = "カット(&X)";
			this.CCutMenu.Click += new System.EventHandler(this.CCutMenu_Click);
			// 
			// CCopyMenu
			// 
			this.CCopyMenu.Index = 2;
			this.CCopyMenu.Text = "コピー(&C)";
			this.CCopyMenu.Visible = false;
			this.CCopyMenu.Click += new System.EventHandler(this.CCopyMenu_Click);
			// 
			// CHXDCopyMenu
			// 
			this.CHXDCopyMenu.Index = 3;
			this.CHXDCopyMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.CHXDCopyMenu.Text = "コピー(&C)";
			this.CHXDCopyMenu.Click += new System.EventHandler(this.CHXDCopyMenu_Click);
			// 
			// CPasteMenu
			// 
			this.CPasteMenu.Index = 4;
			this.CPasteMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.CPasteMenu.Text = "ペースト(&V)";
			this.CPasteMenu.Click += new System.EventHandler(this.CPasteMenu_Click);
			// 
			// CClearMenu
			// 
			this.CClearMenu.Index = 5;
			this.CClearMenu.Text = "クリア(&D)";
			this.CClearMenu.Click += new System.EventHandler(this.CClearMenu_Click);
			// 
			// menuItem16
			// 
			this.menuItem16.Index = 6;
			this.menuItem16.Text = "-";
			this.menuItem16.Visible = false;
			// 
			// FileTreeView
			// 
			this.FileTreeView.AllowDrop = true;
			this.FileTreeView.ContextMenu = this.FireTreeMenu;
			this.FileTreeView.Dock = System.Windows.Forms.DockStyle.Left;
			this.FileTreeView.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FileTreeView.HideSelection = false;
			this.FileTreeView.HotTracking = true;
			this.FileTreeView.ImageIndex = 1;
			this.FileTreeView.ImageList = this.imageList4;
			this.FileTreeView.Location = new System.Drawing.Point(0, 56);
			this.FileTreeView.Name = "FileTreeView";
			this.FileTreeView.PathSeparator = ":";
			this.FileTreeView.Size = new System.Drawing.Size(120, 459);
			this.FileTreeView.TabIndex = 5;
			this.FileTreeView.Visible = false;
			this.FileTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FileTreeView_MouseDown);
			this.FileTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.FileTreeView_ItemDrag);
			this.FileTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.FileTreeView_DragDrop);
			this.FileTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.FileViewBox_DragEnter);
			this.FileTreeView.DragOver += new System.Windows.Forms.DragEventHandler(this.FileTreeView_DragOver);
			// 
			// FireTreeMenu
			// 
			this.FireTreeMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.TBackMenu,
																						  this.TForwordMenu,
																						  this.TReloadMenu,
																						  this.menuItem18,
																						  this.TNewFolder,
																						  this.TItemCutMenu,
																						  this.TItemPasteMenu,
																						  this.TDeleteFileMenu,
																						  this.TDownLoadMenu,
																						  this.TUPLoadMenu,
																						  this.TItemInfoMenu,
																						  this.menuItem19,
																						  this.TCopyMenu,
																						  this.menuItem20,
																						  this.TOptionMenu});
			this.FireTreeMenu.Popup += new System.EventHandler(this.FireTreeMenu_Popup);
			// 
			// TBackMenu
			// 
			this.TBackMenu.Index = 0;
			this.TBackMenu.Text = "戻る(&B)";
			this.TBackMenu.Click += new System.EventHandler(this.FBackMenu_Click);
			// 
			// TForwordMenu
			// 
			this.TForwordMenu.Index = 1;
			this.TForwordMenu.Text = "進む(&O)";
			this.TForwordMenu.Click += new System.EventHandler(this.FForwardMenu_Click);
			// 
			// TReloadMenu
			// 
			this.TReloadMenu.Index = 2;
			this.TReloadMenu.Text = "リロード";
			this.TReloadMenu.Visible = false;
			this.TReloadMenu.Click += new System.EventHandler(this.FReloadMenu_Click);
			// 
			// menuItem18
			// 
			this.menuItem18.Index = 3;
			this.menuItem18.Text = "-";
			// 
			// TNewFolder
			// 
			this.TNewFolder.Index = 4;
			this.TNewFolder.Text = "新しいフォルダ作る";
			this.TNewFolder.Visible = false;
			this.TNewFolder.Click += new System.EventHandler(this.FNewFolderMenu_Click);
			// 
			// TItemCutMenu
			// 
			this.TItemCutMenu.Index = 5;
			this.TItemCutMenu.Text = "アイテムカット(&T)";
			this.TItemCutMenu.Click += new System.EventHandler(this.TItemCutMenu_Click);
			// 
			// TItemPasteMenu
			// 
			this.TItemPasteMenu.Index = 6;
			this.TItemPasteMenu.Text = "アイテムペースト(&P)";
			this.TItemPasteMenu.Click += new System.EventHandler(this.TItemPasteMenu_Click);
			// 
			// TDeleteFileMenu
			// 
			this.TDeleteFileMenu.Index = 7;
			this.TDeleteFileMenu.Text = "削除(&D)";
			this.TDeleteFileMenu.Click += new System.EventHandler(this.TDeleteFileMenu_Click);
			// 
			// TDownLoadMenu
			// 
			this.TDownLoadMenu.Index = 8;
			this.TDownLoadMenu.Text = "フォルダをダウンロード(&L)";
			this.TDownLoadMenu.Click += new System.EventHandler(this.TDownLoadMenu_Click);
			// 
			// TUPLoadMenu
			// 
			this.TUPLoadMenu.Index = 9;
			this.TUPLoadMenu.Text = "アップロード(&U)";
			this.TUPLoadMenu.Click += new System.EventHandler(this.TUPLoadMenu_Click);
			// 
			// TItemInfoMenu
			// 
			this.TItemInfoMenu.Index = 10;
			this.TItemInfoMenu.Text = "プロパティ(&R)";
			this.TItemInfoMenu.Click += new System.EventHandler(this.TItemInfoMenu_Click);
			// 
			// menuItem19
			// 
			this.menuItem19.Index = 11;
			this.menuItem19.Text = "-";
			// 
			// TCopyMenu
			// 
			this.TCopyMenu.Index = 12;
			this.TCopyMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.TCopyMenu.Text = "フォルダ名コピー(&C)";
			this.TCopyMenu.Click += new System.EventHandler(this.TCopyMenu_Click);
			// 
			// menuItem20
			// 
			this.menuItem20.Index = 13;
			this.menuItem20.Text = "-";
			// 
			// TOptionMenu
			// 
			this.TOptionMenu.Index = 14;
			this.TOptionMenu.Text = "設定(&S)";
			this.TOptionMenu.Click += new System.EventHandler(this.FOptionMenu_Click);
			// 
			// imageList4
			// 
			this.imageList4.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList4.ImageSize = new System.Drawing.Size(16, 15);
			this.imageList4.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList4.ImageStream")));
			this.imageList4.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// statusBar1
			// 
			this.statusBar1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.statusBar1.Location = new System.Drawing.Point(0, 515);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.ItemPanel,
																						  this.SizePanel});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(480, 26);
			this.statusBar1.TabIndex = 7;
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.label1,
																				  this.toolBar2,
																				  this.OldRequestBox});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 25);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(480, 31);
			this.panel1.TabIndex = 8;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(2, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(50, 27);
			this.label1.TabIndex = 5;
			this.label1.Text = "アドレス";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolBar2
			// 
			this.toolBar2.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.toolBar2.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar2.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						 this.toolBarButton1});
			this.toolBar2.Divider = false;
			this.toolBar2.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBar2.DropDownArrows = true;
			this.toolBar2.ImageList = this.imageList6;
			this.toolBar2.Location = new System.Drawing.Point(411, 4);
			this.toolBar2.Name = "toolBar2";
			this.toolBar2.ShowToolTips = true;
			this.toolBar2.Size = new System.Drawing.Size(70, 23);
			this.toolBar2.TabIndex = 4;
			this.toolBar2.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.toolBar2.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar2_ButtonClick);
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 0;
			this.toolBarButton1.Text = "移動";
			// 
			// imageList6
			// 
			this.imageList6.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList6.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList6.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList6.ImageStream")));
			this.imageList6.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ComobReturnBtn
			// 
			this.ComobReturnBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.ComobReturnBtn.Location = new System.Drawing.Point(630, 96);
			this.ComobReturnBtn.Name = "ComobReturnBtn";
			this.ComobReturnBtn.Size = new System.Drawing.Size(85, 26);
			this.ComobReturnBtn.TabIndex = 9;
			this.ComobReturnBtn.Text = "ComobReturnBtn";
			this.ComobReturnBtn.Click += new System.EventHandler(this.ComobReturnBtn_Click);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(120, 56);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 459);
			this.splitter1.TabIndex = 10;
			this.splitter1.TabStop = false;
			// 
			// FileListForm
			// 
			this.AcceptButton = this.ComobReturnBtn;
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(480, 541);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.FileViewBox,
																		  this.splitter1,
																		  this.ComobReturnBtn,
																		  this.FileTreeView,
																		  this.statusBar1,
																		  this.panel1,
																		  this.toolBar1});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FileListForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ファイル";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FileListForm_Closing);
			this.Load += new System.EventHandler(this.FileListForm_Load);
			this.SizeChanged += new System.EventHandler(this.FileListForm_SizeChanged);
			((System.ComponentModel.ISupportInitialize)(this.ItemPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SizePanel)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FileListForm_SizeChanged(object sender, EventArgs e)
		{
			try
			{
				ItemPanel.Width = this.Width - 120;
			}
			catch(Exception)
			{

			}
		}

		/// <summary>
		/// Loads the first listing once the form loads; LoadConfig then applies the saved layout
		/// over the constructor's defaults.
		/// </summary>
		private void FileListForm_Load(object sender, System.EventArgs e)
		{
			this.ThisDirectry = ThisDirectry;
			this.OnOptionChanged();
			RequesFileList(this.ThisDirectry);
			LoadConfig();
			IntPtr H = this.Handle;
		}

		/// <summary>
		/// On disconnect all OpenForms entries are cleared and this window closes; each subscribed
		/// window gets the same event.
		/// </summary>
		private void OnConnectionChanged( bool connection )
		{
			try
			{
				if(!connection)
				{
					FileListForm.OpenForms.Clear();
					this.Close();
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Copies font and colours from settings to the tree, list and address box; colours are
		/// stored as ARGB integers.
		/// </summary>
		private void OnOptionChanged()
		{
			FileTreeView.Font = FileViewBox.Font = OldRequestBox.Font = app.Setting.FileListFont;
			FileTreeView.ForeColor = FileViewBox.ForeColor = OldRequestBox.ForeColor = Color.FromArgb(app.Setting.FileListFontColor);
			FileTreeView.BackColor = FileViewBox.BackColor = OldRequestBox.BackColor = Color.FromArgb(app.Setting.FileListBackColor);

			ChangeShowInTaskBar();
		}


		/// <summary>
		/// Snapshot of view mode, toggle states, tree and column widths and bounds, used for new
		/// windows and SaveConfig.
		/// </summary>
		private FileFormData CreateFormPropaty()
		{
			FileFormData ret = new FileFormData();

			ret.ViewStyle = FileViewBox.View;
			ret.OpenNewWindow = toolBar1.Buttons[6].Pushed;
			ret.ViewFileTree = toolBar1.Buttons[4].Pushed;
			ret.FileTreeWidth = FileTreeView.Width;
			ret.NameColumnWidth = FileViewBox.Columns[0].Width;
			ret.FileSizeColumnWidth = FileViewBox.Columns[1].Width;
			ret.FormBounds = this.Bounds;

			return ret;
		}

		/// <summary>
		/// Calling the view menu handlers keeps the check marks in step with View. The tree is only
		/// turned on here, never off, a negative tree width is ignored, and only the size of
		/// FormBounds is applied.
		/// </summary>
		public void SetFormPropaty( FileFormData data )
		{
			FileViewBox.View = data.ViewStyle;

			if(FileViewBox.View == System.Windows.Forms.View.Details)
			{
				DetailMenu_Click(this , EventArgs.Empty);
			}
			else if(FileViewBox.View == System.Windows.Forms.View.SmallIcon)
			{
				SmallIconMenu_Click(this , EventArgs.Empty);
			}
			else if(FileViewBox.View == System.Windows.Forms.View.LargeIcon)
			{
				LargeIconMenu_Click(this , EventArgs.Empty);
			}
			else if(FileViewBox.View == System.Windows.Forms.View.List)
			{
				ListMenu_Click(this, EventArgs.Empty);
			}


			toolBar1.Buttons[6].Pushed = data.OpenNewWindow;

			if(data.ViewFileTree)
			{
				toolBar1.Buttons[4].Pushed = true;
				FileTreeView.Visible = true;
				this.splitter1.Visible = true;
			}
			if(data.FileTreeWidth >= 0)
			{
				FileTreeView.Width = data.FileTreeWidth;
			}

			FileViewBox.Columns[0].Width = data.NameColumnWidth;
			FileViewBox.Columns[1].Width = data.FileSizeColumnWidth;

			this.Size = new Size( data.FormBounds.Width , data.FormBounds.Height);
		}

		/// <summary>
		/// Carrier of layout values between windows and the config file.
		/// </summary>
		public class FileFormData
		{
			public System.Windows.Forms.View ViewStyle;
			public bool OpenNewWindow;
			public bool ViewFileTree;
			public int FileTreeWidth;
			public int NameColumnWidth;
			public int FileSizeColumnWidth;
			public Rectangle FormBounds;
		}

		/// <summary>
		/// A minimized window is restored first so the saved position and size are those of a
		/// normal window; then the layout is saved, ownership released and the OpenForms key
		/// removed.
		/// </summary>
		private void FileListForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.WindowState != FormWindowState.Maximized)
			{
				this.WindowState = FormWindowState.Normal;
			}

			SaveConfig();

			app.MainForm.RemoveOwnedForm(this);

			if(!AddOpenForms.Equals(""))
			{
				try
				{ OpenForms.Remove(AddOpenForms); }
				catch(Exception){}
			}
		}

		/// <summary>
		/// Writes the layout as one FileViewConfig element under Option in the startup folder,
		/// overwriting any earlier file; the window position is saved separately. Any failure, such
		/// as a missing Option folder, is swallowed.
		/// </summary>
		private void SaveConfig()
		{
			FileFormData fileFormData = CreateFormPropaty();


			try
			{
				using(FileStream writer = new FileStream(Application.StartupPath + "\\Option\\FileViewConfig.xml" , FileMode.Create , FileAccess.Write))
				{
					System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(writer , System.Text.Encoding.Default);
				
					xmlWriter.WriteStartElement( "FileViewConfig" );
	
					xmlWriter.WriteElementString("ViewStyle" , this.ViewStyleToString(fileFormData.ViewStyle));
					xmlWriter.WriteElementString("OpenNewWindow" , System.Xml.XmlConvert.ToString(fileFormData.OpenNewWindow));
					xmlWriter.WriteElementString("ViewFileTree" , System.Xml.XmlConvert.ToString(fileFormData.ViewFileTree));
					xmlWriter.WriteElementString("FileTreeWidth" , System.Xml.XmlConvert.ToString(fileFormData.FileTreeWidth));
					xmlWriter.WriteElementString("NameColumnWidth" , System.Xml.XmlConvert.ToString(fileFormData.NameColumnWidth));
					xmlWriter.WriteElementString("FileSizeColumnWidth" , System.Xml.XmlConvert.ToString(fileFormData.FileSizeColumnWidth));
					xmlWriter.WriteEndElement();

					xmlWriter.Close();
					BRADERA.DOC.WindowPositionSetting.Save(this.Location , this.Size , "FileListForm");
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// "Err" for any other value; StringToView turns unknown text back into Details.
		/// </summary>
		private string ViewStyleToString( View view )
		{
			if(view == View.Details)
			{
				return "Details";
			}
			else if(view == View.LargeIcon)
			{
				return "LargeIcon";
			}
			else if(view == View.List)
			{
				return "List";
			}
			else if(view == View.SmallIcon)
			{
				return "SmallIcon";
			}
			else
			{
				return "Err";
			}
		}

		private View StringToView( string style )
		{
			if(style.Equals("Details"))
			{
				return System.Windows.Forms.View.Details;
			}
			if(style.Equals("LargeIcon"))
			{
				return System.Windows.Forms.View.LargeIcon;
			}
			if(style.Equals("List"))
			{
				return System.Windows.Forms.View.List;
			}
			if(style.Equals("SmallIcon"))
			{
				return System.Windows.Forms.View.SmallIcon;
			}
			else
			{
				return System.Windows.Forms.View.Details;
			}
		}

		/// <summary>
		/// For each known element, steps to its text node, converts it and steps over the end tag;
		/// other nodes are passed by. Any exception, from a missing file to a bad number, sets err
		/// and leaves the window unchanged; otherwise bounds and layout are applied. A null
		/// XmlResolver keeps the reader from fetching external resources.
		/// </summary>
		public void LoadConfig()
		{
			FileFormData fileFormData = new FileFormData();

			bool err = false;

			try
			{
				using(StreamReader streamReader = new StreamReader(Application.StartupPath + "\\Option\\FileViewConfig.xml"))
				{
					System.Xml.XmlTextReader xmlTextReader = new System.Xml.XmlTextReader(streamReader);
					xmlTextReader.XmlResolver = null;
					while (xmlTextReader.Read())
					{
						switch (xmlTextReader.Name)
						{
							case "ViewStyle":
								xmlTextReader.Read();
								fileFormData.ViewStyle = StringToView(xmlTextReader.Value);
								xmlTextReader.Read();
								break;
							case "OpenNewWindow":
								xmlTextReader.Read();
								fileFormData.OpenNewWindow = bool.Parse(xmlTextReader.Value);
								xmlTextReader.Read();
								break;
							case "ViewFileTree":
								xmlTextReader.Read();
								fileFormData.ViewFileTree = bool.Parse(xmlTextReader.Value);
								xmlTextReader.Read();
								break;
							case "FileTreeWidth":
								xmlTextReader.Read();
								fileFormData.FileTreeWidth = Convert.ToInt32(xmlTextReader.Value);
								xmlTextReader.Read();
								break;
							case "NameColumnWidth":
								xmlTextReader.Read();
								fileFormData.NameColumnWidth = Convert.ToInt32(xmlTextReader.Value);
								xmlTextReader.Read();
								break;
							case "FileSizeColumnWidth":
								xmlTextReader.Read();
								fileFormData.FileSizeColumnWidth = Convert.ToInt32(xmlTextReader.Value);
								xmlTextReader.Read();
								break;
							default:
								continue;
						}
					}
					// Bounds come from WindowPositionSetting, not from the XML.
					fileFormData.FormBounds = BRADERA.DOC.WindowPositionSetting.Load("FileListForm");
				}
			}
			catch(Exception)
			{
				err = true;
			}
			finally
			{
				if(!err)
				{
					this.Bounds = fileFormData.FormBounds;
					SetFormPropaty(fileFormData);
				}
			}
		}

		/// <summary>
		/// Asks for a local folder; an empty result becomes ".\", the current directory, before the
		/// selection is downloaded there.
		/// </summary>
		private void FDownLoadToMenu_Click(object sender, System.EventArgs e)
		{
			BRADERA.Win32API.ShellFolderBrowser fBrowserDlg = new BRADERA.Win32API.ShellFolderBrowser();
			BRADERA.Win32API.BrowseFlags flags = BRADERA.Win32API.BrowseFlags.ReturnOnlyFSDirs | BRADERA.Win32API.BrowseFlags.ShowStatusText | BRADERA.Win32API.BrowseFlags.EditBox | BRADERA.Win32API.BrowseFlags.Validate | BRADERA.Win32API.BrowseFlags.NewDialogStyle;

			fBrowserDlg.BrowseFlags = flags;

			fBrowserDlg.Title = "フォルダーを選択してください。";
		
			if(fBrowserDlg.ShowDialog(this))
			{
				string SaveFolder = fBrowserDlg.FolderPath;

				if(SaveFolder.Equals(""))
				{
					SaveFolder = @".\";
				}

				this.RequestDownLoad(SaveFolder);
			}
		}

		/// <summary>
		/// Files are queued into SaveFolder; folders get a local subfolder named through
		/// StringToFileName and a FolderDownLoad that fills it. If creating a subfolder throws, the
		/// method returns at once, skipping later items and the auto start.
		/// </summary>
		private void RequestDownLoad(string SaveFolder)
		{
			PacketFileListData selectFileInfo;
			
			for(int trans = 0 ; trans < this.FileViewBox.SelectedItems.Count ; trans++)
			{
				selectFileInfo = (PacketFileListData)fileList[this.FileViewBox.SelectedItems[trans].Index];
				
				if(selectFileInfo.FileType.Equals("fldr"))
				{
					DirectoryInfo dirInfo = new DirectoryInfo(SaveFolder);
			
					string newFolder = SaveFolder + @"\" + SupportClass.StringToFileName(selectFileInfo.FileName);

					try
					{
						dirInfo.CreateSubdirectory(SupportClass.StringToFileName(selectFileInfo.FileName));
					}
					catch(Exception)
					{
						return;
					}

					FolderDownLoad folderDown = new FolderDownLoad(this , this.requestPath + ":" + selectFileInfo.FileName , newFolder , app);
				}
				else
				{
					app.FiletransferForm.AddDownList(new string[]{this.requestPath + ":" + selectFileInfo.FileName} , SaveFolder , selectFileInfo.FileSize);
					app.FiletransferForm.Show();
				}
			}

			// With AutoStartTransferCheck set the transfer queue is started.
			if(app.Setting.AutoStartTransferCheck)
			{
				app.FiletransferForm.NextTransfer();
			}
		}

		/// <summary>
		/// Downloads one remote folder: the constructor requests its listing; the matching reply
		/// queues each file into saveFolder and, for each subfolder, creates it locally and starts
		/// another FolderDownLoad; then the instance stops listening. Instances stay reachable
		/// through their event subscriptions, not through a stored reference.
		/// </summary>
		public class FolderDownLoad
		{
			private delegate void FileListEventHandler(int SerialNumber,PacketFileListData[] _fileList);

			private App app;
			private string folderPath;
			private string saveFolder;
			private FileListForm form;

			private int packetSerial;

			private FileListEventHandler fileListEventHandler;

			/// <summary>
			/// Same root rule as the form's requestPath: ":" becomes "".
			/// </summary>
			private string requestPath
			{
				get
				{ 
					if(folderPath.Equals(":"))
					{ return ""; }

					return folderPath;
				}
			}

			public FolderDownLoad(FileListForm form , string folderPath , string saveFolder , App app)
			{
				this.form = form;
				this.folderPath = folderPath;
				this.saveFolder = saveFolder;
				this.app = app;

				fileListEventHandler = new FileListEventHandler(this.OnGetFileList);
				app.Eventchannel.FileList += new BRADERA.PacketProcess.EventChannel.FileListEvent(this.OnGetAsyncFileList);
				app.ConnectionStateChange += new App.ConnectionChangeEvent(this.OnConnectionChanged);
				// Subscribed before the request is sent, so a reply that comes at once still
				// reaches this instance.
				packetSerial = app.FileSender.RequestFileList(this.folderPath , true);
			}

			private void OnGetAsyncFileList(int SerialNumber,PacketFileListData[] _fileList)
			{
				// Replies are handled on the owning form's thread.
				this.form.BeginInvoke(this.fileListEventHandler, new object[] {SerialNumber , _fileList});
			}

			private void OnGetFileList(int SerialNumber,PacketFileListData[] _fileList)
			{
				PacketFileListData selectFileInfo;

				// Replies for other requests, including those of sibling FolderDownLoad instances,
				// are ignored.
				if(packetSerial != SerialNumber)
				{ return; }
				
				for ( int trans = 0 ; trans < _fileList.Length ; trans++ )
				{
					selectFileInfo = (PacketFileListData)_fileList[trans];
					
					if(selectFileInfo.FileType.Equals("fldr"))
					{
						DirectoryInfo dirInfo = new DirectoryInfo(saveFolder);
			
						string folderFileName = SupportClass.StringToFileName(selectFileInfo.FileName);
						string newFolder = saveFolder + @"\" + folderFileName;
						
						try
						{
							dirInfo.CreateSubdirectory(folderFileName);
						}
						catch(Exception)
						{
							return;
						}

						FolderDownLoad folderDown = new FolderDownLoad(form , requestPath + ":" + selectFileInfo.FileName , newFolder , app);
					}
					else
					{
						app.FiletransferForm.AddDownList(new string[]{requestPath + ":" + selectFileInfo.FileName} , saveFolder , selectFileInfo.FileSize);
						app.FiletransferForm.Show();
					}
				}

				// A finished folder starts the next transfer and stops listening.
				this.Dispose();
			}
			
			private void OnConnectionChanged( bool state )
			{
				Dispose();
			}

			/// <summary>
			/// Calls NextTransfer, then unsubscribes; exceptions in any of these are swallowed.
			/// </summary>
			private void Dispose()
			{
				try
				{
					app.FiletransferForm.NextTransfer();	
					app.Eventchannel.FileList -= new BRADERA.PacketProcess.EventChannel.FileListEvent(this.OnGetAsyncFileList);
					app.ConnectionStateChange -= new App.ConnectionChangeEvent(this.OnConnectionChanged);
				}
				catch(Exception){}
			}
		}

		#endregion メソッド

		private void OldRequestBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int s = OldRequestBox.Items.Count;
		}

		private void CSelectAllMenu_Click(object sender, System.EventArgs e)
		{
			this.OldRequestBox.SelectAll();
		}

		/// <summary>
		/// Cuts the whole address text, not only a selection.
		/// </summary>
		private void CCutMenu_Click(object sender, System.EventArgs e)
		{
			string s = (string)this.OldRequestBox.Text.Clone();
			Clipboard.SetDataObject(s , false);

			this.OldRequestBox.Text = ""; 
		}

		private void CCopyMenu_Click(object sender, System.EventArgs e)
		{
			Clipboard.SetDataObject(OldRequestBox.Text , false); 
		}

		/// <summary>
		/// Appends the clipboard text to the end of the address.
		/// </summary>
		private void CPasteMenu_Click(object sender, System.EventArgs e)
		{
			IDataObject iData = Clipboard.GetDataObject();
			if(iData.GetDataPresent(DataFormats.Text))
			{
				OldRequestBox.Text += (string)iData.GetData(DataFormats.Text); 
			}
		}

		/// <summary>
		/// Copies the address in square brackets; true keeps it on the clipboard after the program
		/// exits.
		/// </summary>
		private void CHXDCopyMenu_Click(object sender, System.EventArgs e)
		{
			Clipboard.SetDataObject("[" + OldRequestBox.Text + "]" , true );
		}

		private void CClearMenu_Click(object sender, System.EventArgs e)
		{
			this.OldRequestBox.Text = "";
		}

		/// <summary>
		/// Item entries need a selection, and new folder is offered only without one. Name paste
		/// needs text on the clipboard and a selection. The item paste entry ends up following only
		/// whether the clipboard holds a string[] of paths.
		/// </summary>
		private void FileListViewMenu_Popup(object sender, System.EventArgs e)
		{
			if(this.FileViewBox.SelectedItems.Count > 0)
			{
				FCopyMenu.Enabled = true;
				FFileInfoMenu.Enabled = true;
				FDeleteMenu.Enabled = true;
				FItemCutMenu.Enabled = true;
				FDownLoadMenu.Enabled = true;
				FPathCopyMenu.Enabled = true;
				FHXDPathCopyMenu.Enabled = true;
				FNewFolderMenu.Enabled = false;
				FDownLoadToMenu.Enabled = true;
			}
			else
			{
				FCopyMenu.Enabled = false;
				FFileInfoMenu.Enabled = false;
				FDeleteMenu.Enabled = false;
				FItemCutMenu.Enabled = false;
				FDownLoadMenu.Enabled = false;
				FPathCopyMenu.Enabled = false;
				FHXDPathCopyMenu.Enabled = false;
				FNewFolderMenu.Enabled = true;
				FDownLoadToMenu.Enabled = false;
			}

			// Mono gives null for an empty clipboard; an empty DataObject holds nothing, as on Windows.
			IDataObject iData = Clipboard.GetDataObject() ?? new DataObject();

			if(iData.GetDataPresent(DataFormats.Text , false) && FileViewBox.SelectedItems.Count > 0)
			{
				FPasteMenu.Enabled = true;
			}
			else
			{
				FPasteMenu.Enabled = false;
			}

			if(FileViewBox.SelectedItems.Count > 0)
			{
				FItemPasteMenu.Enabled = false;
				foreach(ListViewItem item in FileViewBox.SelectedItems)
				{
					if(((PacketFileListData)fileList[item.Index]).FileType == "fldr")
					{
						FItemPasteMenu.Enabled = true;
						break;
					}
				}
			}

			if(iData.GetDataPresent("System.String[]" , false))
			{
				FItemPasteMenu.Enabled = true;
			}
			else
			{
				FItemPasteMenu.Enabled = false;
			}
		}

		private void FBackMenu_Click(object sender, System.EventArgs e)
		{
			Back();
		}

		private void FForwardMenu_Click(object sender, System.EventArgs e)
		{
			Forword();
		}

		private void FReloadMenu_Click(object sender, System.EventArgs e)
		{
			RequesFileList(this.ThisDirectry);
		}

		private void FNewFolderMenu_Click(object sender, System.EventArgs e)
		{
			CreateNewFolder();
		}

		/// <summary>
		/// Puts full remote paths of the selected items on the clipboard under the
		/// "System.String[]" format that drags use, for a later item paste.
		/// </summary>
		private void FItemCutMenu_Click(object sender, System.EventArgs e)
		{
			string[] filesPath = new string[FileViewBox.SelectedItems.Count];
			
			string path = this.ThisDirectry;

			
			for(int count = 0 ; count < this.FileViewBox.SelectedItems.Count ; count++)
			{
				filesPath[count] = requestPath + ":" + FileViewBox.SelectedItems[count].Text;
			}
			Clipboard.SetDataObject(new DataObject("System.String[]" , filesPath) , false);
		}

		/// <summary>
		/// Moves the clipboard paths into each selected folder item, or into the shown folder when
		/// nothing is selected, skipping sources already there. Expects a string[] on the
		/// clipboard, which the popup checks.
		/// </summary>
		private void FItemPasteMenu_Click(object sender, System.EventArgs e)
		{
			IDataObject iData = Clipboard.GetDataObject();
				
			string[] filesPath = (string[])iData.GetData("System.String[]");

			if(FileViewBox.SelectedItems.Count > 0)
			{
				for(int i = 0 ; i < this.FileViewBox.SelectedItems.Count ; i++)
				{
					PacketFileListData dropFileInfo = (PacketFileListData)fileLists[this.FileViewBox.SelectedItems[i].Text];

					if(dropFileInfo.FileType == "fldr")
					{
						foreach(string file in filesPath)
						{
							try
							{ reloadRequest[app.FileSender.RequestFileMove(file , requestPath + ":" + FileViewBox.SelectedItems[i].Text , true)] = "0"; }
							catch(Exception){}
						}
					}
				}
			}
			else
			{
				foreach(string file in filesPath)
				{
					if(!ThisDirectry.Equals(GetParentPath(file)))
					{
						try
						{ reloadRequest[app.FileSender.RequestFileMove(file , ThisDirectry , true)] = "0"; }
						catch(Exception){}
					}
				}
			}
		}

		private void FDeleteMenu_Click(object sender, System.EventArgs e)
		{
			DeleteFiles();
		}

		/// <summary>
		/// Needs at least one selected item: the trailing "\r\n" is cut off, so with none Remove
		/// would get a negative index; the popup disables this entry then.
		/// </summary>
		private void FCopyMenu_Click(object sender, System.EventArgs e)
		{
			string data = "";
			foreach(ListViewItem item in FileViewBox.SelectedItems)
			{
				data += item.Text + "\r\n";
			}
			data = data.Remove( data.Length - 2 , 2);
			Clipboard.SetDataObject(data);
		}

		/// <summary>
		/// Renames the first selected item to the clipboard text, changing its label at once and
		/// sending the rename unless the text is empty.
		/// </summary>
		private void FPasteMenu_Click(object sender, System.EventArgs e)
		{
			if(FileViewBox.SelectedItems.Count > 0)
			{
				IDataObject iData = Clipboard.GetDataObject();
				if(iData.GetDataPresent(DataFormats.Text))
				{
					string s = (string)iData.GetData(DataFormats.Text);

					FileViewBox.SelectedItems[0].Text = s;

					string path = ((PacketFileListData)fileList[FileViewBox.SelectedItems[0].Index]).FileName;

					if(s != null && s != "")
					{
						try
						{ reloadRequest[app.FileSender.RequestFileNameChange(requestPath + ":" + path , s , true)] = "0"; }
						catch(Exception){}
					}
				}
			}
		}

		private void FOptionMenu_Click(object sender, System.EventArgs e)
		{
			SettingForm setting = new SettingForm(this.app);
			// Opens settings on the fifth tab page.
			setting.tabControl1.SelectedTab = setting.tabControl1.TabPages[4];
			setting.ShowDialog();
		}

		/// <summary>
		/// One line per selected item, bracketed when sent from FHXDPathCopyMenu, then turned into
		/// slash form. Example: ":a" with items "b" and "c" gives "/a/b\r\n/a/c", or
		/// "[/a/b]\r\n[/a/c]".
		/// </summary>
		private void FPathCopyMenu_Click(object sender, System.EventArgs e)
		{
			string fileName;

			string[] filesPath = new string[FileViewBox.SelectedItems.Count];
			string data = "";

			for(int i = 0 ; i < FileViewBox.SelectedItems.Count ; i++)
			{
				fileName = FileViewBox.SelectedItems[i].Text;
				filesPath[i] = requestPath + ":" + fileName;

				if(i != FileViewBox.SelectedItems.Count - 1)
				{
					if((sender as MenuItem) == FHXDPathCopyMenu)
					{
						data += "[" + filesPath[i] + "]" + "\r\n";
					}
					else
					{
						data += filesPath[i] + "\r\n";
					}
				}
				else
				{
					if((sender as MenuItem) == FHXDPathCopyMenu)
					{
						data += "[" + filesPath[i] + "]";
					}
					else
					{
						data += filesPath[i];
					}
				}
			}
			Clipboard.SetDataObject(ConvertToWinPath(data) , false);
		}

		private void FFileInfoMenu_Click(object sender, System.EventArgs e)
		{
			for(int trans = 0 ; trans < this.FileViewBox.SelectedItems.Count ; trans++)
			{
				app.FileSender.RequestFileInfo(requestPath + ":" + FileViewBox.SelectedItems[trans].Text , true);
			}
		}

		private void FDownLoadMenu_Click(object sender, System.EventArgs e)
		{
			RequestDownLoad(app.Setting.DownloadFolder);			
		}

		/// <summary>
		/// Uploads the chosen local files into the shown folder; the tree menu and toolbar button 9
		/// call this too.
		/// </summary>
		private void FUPLoadMenu_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog opDlg = new OpenFileDialog();
			opDlg.Filter = "All files (*.*)|*.*";
			opDlg.RestoreDirectory = true;
			opDlg.Multiselect = true;
			if(opDlg.ShowDialog() == DialogResult.OK)
			{
				PacketFileListData[] CurrentShowFiles = new PacketFileListData[this.fileList.Count];

				for(int listCount = 0 ; listCount < this.fileList.Count ; listCount++)
				{
					CurrentShowFiles[listCount] = (PacketFileListData)this.fileList[listCount];
				}

				if(opDlg.FileNames.Length > 0)
				{
					string[] UpPath = (string[])opDlg.FileNames.Clone();
					this.app.FiletransferForm.AddUPList(UpPath , this.ThisDirectry , CurrentShowFiles);
					this.app.FiletransferForm.Show();
				}
				
				opDlg.Dispose();
			}
		}

		private void FireTreeMenu_Popup(object sender, System.EventArgs e)
		{
			IDataObject iData = Clipboard.GetDataObject() ?? new DataObject();

			if(iData.GetDataPresent("System.String[]" , false))
			{
				TItemPasteMenu.Enabled = true;
			}
			else
			{
				TItemPasteMenu.Enabled = false;
			}

		}

		/// <summary>
		/// Puts the selected node's path on the clipboard in the item paste format.
		/// </summary>
		private void TItemCutMenu_Click(object sender, System.EventArgs e)
		{
			string[] file = new string[1] ;
			file[0] = ((FileNode)FileTreeView.SelectedNode).DataFullPath;
			Clipboard.SetDataObject(new DataObject("System.String[]" , file) , false);
		}

		/// <summary>
		/// Moves each clipboard path into the selected node's folder, unless requestPath equals the
		/// parent of that node.
		/// </summary>
		private void TItemPasteMenu_Click(object sender, System.EventArgs e)
		{
			IDataObject iData = Clipboard.GetDataObject();
				
			string[] filesPath = (string[])iData.GetData("System.String[]");

			foreach(string file in filesPath)
			{
				if(!this.requestPath.Equals(GetParentPath(((FileNode)FileTreeView.SelectedNode).DataFullPath)))
				{
					try
					{ reloadRequest[app.FileSender.RequestFileMove(file , ((FileNode)FileTreeView.SelectedNode).DataFullPath , true)] = "0"; }
					catch(Exception){}
				}
			}
		}

		private void TDeleteFileMenu_Click(object sender, System.EventArgs e)
		{
			FileDeleteDialog fileDelete = new FileDeleteDialog(this,new string[]{((FileNode)FileTreeView.SelectedNode).DataFullPath},app , false);
			fileDelete.ShowDialog();
		}

		/// <summary>
		/// Copies the node's RawText, which is ":" for the root.
		/// </summary>
		private void TCopyMenu_Click(object sender, System.EventArgs e)
		{
			Clipboard.SetDataObject(((FileNode)FileTreeView.SelectedNode).RawText , false);
		}

		/// <summary>
		/// Downloads the selected tree folder into a new subfolder of the configured download
		/// folder; if the subfolder cannot be created nothing is requested.
		/// </summary>
		private void TDownLoadMenu_Click(object sender, System.EventArgs e)
		{
			DirectoryInfo dirInfo = new DirectoryInfo(this.app.Setting.DownloadFolder);
			
			string newFolder = this.app.Setting.DownloadFolder + @"\" + SupportClass.StringToFileName(((FileNode)FileTreeView.SelectedNode).RawText);

			try
			{
				dirInfo.CreateSubdirectory(SupportClass.StringToFileName(((FileNode)FileTreeView.SelectedNode).RawText));
			}
			catch(Exception)
			{
				return;
			}

			FolderDownLoad folderDown = new FolderDownLoad(this , ((FileNode)FileTreeView.SelectedNode).DataFullPath , newFolder , app);
		
		}

		private void TUPLoadMenu_Click(object sender, System.EventArgs e)
		{
			FUPLoadMenu_Click(this , EventArgs.Empty);
		}

		private void TItemInfoMenu_Click(object sender, System.EventArgs e)
		{
			app.FileSender.RequestFileInfo(((FileNode)FileTreeView.SelectedNode).DataFullPath , true);
		}

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{

			// Dispatch by button position, in the order set in InitializeComponent.
			int buttonNo = toolBar1.Buttons.IndexOf(e.Button);

			switch(buttonNo)
			{
				case 0:
					Back();
					return;

				case 1:
					Forword();
					return;

				// Up one level by joining all but the last segment. Example: ":a:b" splits into
				// "", "a", "b"; joining the first two gives "::a", and removing the first
				// character gives ":a". For ":a" the result is "", which becomes the root ":".
				case 2:
					string drivePath = "";
					string path  = ThisDirectry;
					string[] splitData = path.Split(':');
					for(int i = 0 ; i < splitData.Length - 1 ; i++)
					{
						drivePath = drivePath + ":" + splitData[i];
					}
					drivePath = drivePath.Remove(0,1);

					if(drivePath.Equals(""))
					{
						drivePath = ":";
					}
					
					RequesFileList(drivePath);
					this.ThisDirectry = drivePath;
					return;

				case 3: // 分割線1
					return;

				// Tree and splitter visibility follow the toggle's pushed state.
				case 4:
					if(toolBar1.Buttons[4].Pushed)
					{
						FileTreeView.Visible = true;
						this.splitter1.Visible = true;
						return;
					}
					else
					{
						FileTreeView.Visible = false;
						this.splitter1.Visible = false;
						return;
					}

				// The view button cycles Details, LargeIcon, List and back to Details; SmallIcon
				// is left as it is.
				case 5:
					if(FileViewBox.View == System.Windows.Forms.View.Details)
					{
						LargeIconMenu_Click(this, EventArgs.Empty);
						return;
					}
					else if(FileViewBox.View == System.Windows.Forms.View.SmallIcon)
					{
						return;
					}
					else if(FileViewBox.View == System.Windows.Forms.View.LargeIcon)
					{
						ListMenu_Click(this, EventArgs.Empty);
						return;
					}
					else if(FileViewBox.View == System.Windows.Forms.View.List)
					{
						DetailMenu_Click(this, EventArgs.Empty);
						return;
					}
					return;

				// The new window toggle is read only in FileViewBox_DoubleClick and
				// CreateFormPropaty.
				case 6: // 新規ウインドウ
					return;

				case 7: // 分割線2
					return;

				case 8:
					FDownLoadMenu_Click(this, EventArgs.Empty);
					return;

				case 9:
					FUPLoadMenu_Click(this, EventArgs.Empty);
					return;

				case 10:
					FFileInfoMenu_Click(this, EventArgs.Empty);
					return;

				case 11:
					CreateNewFolder();
					return;

				case 12: // リロード
					this.RequesFileList(this.ThisDirectry);
					return;
				
				case 13:
					DeleteFiles();
					return;
				
				case 14: // 分割線3
					return;
				
				case 15:
					app.FiletransferForm.Show();
					app.FiletransferForm.Activate();
					break;
			}
		}

		/// <summary>
		/// Each view handler sets View and checks only its own menu entry.
		/// </summary>
		private void DetailMenu_Click(object sender, System.EventArgs e)
		{
			FileViewBox.View = System.Windows.Forms.View.Details;

			DetailMenu.Checked = true;
			SmallIconMenu.Checked = false;
			LargeIconMenu.Checked = false;
			ListMenu.Checked = false;
		}

		private void SmallIconMenu_Click(object sender, System.EventArgs e)
		{
			FileViewBox.View = System.Windows.Forms.View.SmallIcon;

			DetailMenu.Checked = false;
			SmallIconMenu.Checked = true;
			LargeIconMenu.Checked = false;
			ListMenu.Checked = false;
		}

		private void LargeIconMenu_Click(object sender, System.EventArgs e)
		{
			FileViewBox.View = System.Windows.Forms.View.LargeIcon;

			DetailMenu.Checked = false;
			SmallIconMenu.Checked = false;
			LargeIconMenu.Checked = true;
			ListMenu.Checked = false;
		}

		private void ListMenu_Click(object sender, System.EventArgs e)
		{
			FileViewBox.View = System.Windows.Forms.View.List;

			DetailMenu.Checked = false;
			SmallIconMenu.Checked = false;
			LargeIconMenu.Checked = false;
			ListMenu.Checked = true;
		}

		/// <summary>
		/// The status shows the selection count, or the item count and total size when nothing is
		/// selected.
		/// </summary>
		private void FileViewBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.FileViewBox.SelectedItems.Count > 0)
			{
				SelectedStateButtons(true);
				ItemPanel.Text = FileViewBox.SelectedItems.Count.ToString() + " 個のオブジェクトを選択";
			}
			else
			{
				SelectedStateButtons(false);
				ItemPanel.Text = FileViewBox.Items.Count.ToString() + " 個のオブジェクト";
				SizePanel.Text = SupportClass.CalculateFileSize(allFileSize);
			}
		}

		/// <summary>
		/// Download (8), properties (10) and delete (13) need a selection.
		/// </summary>
		private void SelectedStateButtons( bool state )
		{
			toolBar1.Buttons[8].Enabled = state;
			toolBar1.Buttons[10].Enabled = state;
			toolBar1.Buttons[13].Enabled = state;
		}

		private void OldRequestBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Marks each key press as handled, so typed characters do not reach the box.
			e.Handled = true;
		}

		/// <summary>
		/// Owner drawing: folder image from imageList4 at the left, text 17 pixels in, blue when
		/// selected.
		/// </summary>
		private void OldRequestBox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
			
			e.Graphics.DrawImage(imageList4.Images[1],e.Bounds.X,e.Bounds.Y,16,15);

			Color c = Color.Empty;
			if(selected)
			{
				c = Color.Blue;
			}
			else
			{
				c = OldRequestBox.ForeColor;
			}
			
			e.Graphics.DrawString(OldRequestBox.Items[e.Index].ToString(),OldRequestBox.Font,new SolidBrush(c),new Point(e.Bounds.X + 17, e.Bounds.Y + 1));
		}

		private void OldRequestBox_DoubleClick(object sender, System.EventArgs e)
		{
			OldRequestBox.DroppedDown = true;
		}

		private void toolBar2_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Loads the typed address after turning slashes into colons.
			RequesFileList(ConvertToMacPath(OldRequestBox.Text));
		}

		/// <summary>
		/// ComobReturnBtn sits outside the 480-pixel client width and is the form's AcceptButton,
		/// so pressing Enter loads the typed address.
		/// </summary>
		private void ComobReturnBtn_Click(object sender, System.EventArgs e)
		{
			RequesFileList(ConvertToMacPath(OldRequestBox.Text));
		}

	}
}
