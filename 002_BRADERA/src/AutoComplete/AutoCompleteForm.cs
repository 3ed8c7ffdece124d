/*
 * Shows a borderless popup list of completion candidates whose owning AutoComlBox fills it through
 * AddItems, moves the highlight through Select, and learns of a double-clicked choice through
 * SelectedItemEvent. Items are kept sorted by ItemComparer, so image index 0 entries come first
 * and then everything is ordered by text. Toolbar picture boxes and an owner-drawn context menu
 * send add, edit, switch, delete and settings actions back to the owning box. Holding the mouse
 * near the top or bottom edge of the list scrolls it on a timer. The form's height is written to a
 * text file under the startup path when it closes and read back each time it becomes visible.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Resources;


namespace BRADERA.AutoComplete
{
	/// <summary> 
	/// AutoCompleteForm の概要の説明です。
	/// </summary>
	public class AutoCompleteForm : System.Windows.Forms.Form {
		
		/// <summary>
		/// Used only by scrollTimer_Tick to send WM_VSCROLL to the list view's window handle.
		/// </summary>
		[DllImport("user32.dll",EntryPoint="SendMessage")] 
		public static extern IntPtr SendMessage(IntPtr hWnd,uint Msg,IntPtr wParam,IntPtr lParam);

		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.PictureBox SizeBtn;
		private System.Windows.Forms.Panel panel1;
		private PictureBox SettingBtn;
		private Timer scrollTimer;

		private const uint WM_VSCROLL = 0x115;
		private const long SB_LINEUP = 0;
		private const long SB_LINEDOWN = 1;
		public delegate void ItemChangeEvent(ListViewItem item);
		private PictureBox AddBtn;

		private ImageList imageList1;
		private const int WM_LBUTTONDOWN = 0x201;
		/// <summary>
		/// Scroll direction that listView1_MouseMove sets and scrollTimer_Tick reads; true scrolls
		/// up.
		/// </summary>
		bool up=true;
		private PictureBox RemoveBtn;
		private PictureBox LockBtn;
		private ContextMenu contextMenu1;
		private MenuItem menuItem4;
		private MenuItem AddItemMenu;
		private MenuItem LockMenu;
		private MenuItem DeleteItemMenu;
		private MenuItem SettingMenu;
		private PictureBox EditBtn;
		private MenuItem EditMenu;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// drag is set by SizeBtn_MouseDown and cleared by SizeBtn_MouseUp, and while it is true
		/// SizeBtn_MouseMove resizes the form.
		/// </summary>
		Point point=new Point();
		bool drag=false;

		private ToolTip toolTip1;
		/// <summary>
		/// Receives every action that changes stored items or settings (add, edit, remove, options)
		/// and produces the tooltip for the selected item.
		/// </summary>
		AutoComlBox parentBox;
		

		// implicitインターフェイス.
		public class ItemComparer : IComparer{
			public ItemComparer(){
			}
			// 実装メソッド.
			public int Compare(object a,object b) {
				// An item with image index 0 sorts before one with -1 whatever their text, so
				// "zeta" (0) comes before "alpha" (-1); any other pairing, including two items in
				// the same group, falls through to String.Compare on the text.
				if(((ListViewItem)a).ImageIndex==0 && ((ListViewItem)b).ImageIndex==-1){
					return -1;
				}else if(((ListViewItem)b).ImageIndex==0 && ((ListViewItem)a).ImageIndex==-1){
					return 1;
				}
				return String.Compare(((ListViewItem)a).Text,((ListViewItem)b).Text);
			}
			
		}
		public AutoCompleteForm(AutoComlBox parentBox)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// Toolbar images are picked from imageList1 by index; 7, 8 and 9 are the set used
			// while nothing is selected, and listView1_SelectedIndexChanged switches to 3, 4 and 5
			// when something is.
			this.listView1.Font = SystemInformation.MenuFont;
			this.SettingBtn.Image=this.imageList1.Images[1];
			this.AddBtn.Image=this.imageList1.Images[2];
			this.LockBtn.Image=this.imageList1.Images[7];
			this.EditBtn.Image=this.imageList1.Images[8];
			this.RemoveBtn.Image=this.imageList1.Images[9];
			// The comparer has to be in place before AddItems or LockBtn_Click call Sort.
			this.listView1.ListViewItemSorter=new ItemComparer();
			this.parentBox=parentBox;
			// Created with the components container so it is disposed along with the form; the
			// empty text only registers the list view, and the real text is supplied by
			// parentBox.ShowToolTip.
			this.toolTip1 = new System.Windows.Forms.ToolTip(components);
			this.toolTip1.AutoPopDelay = 1000;
			this.toolTip1.InitialDelay = 1;
			this.toolTip1.ShowAlways = true;
			this.toolTip1.SetToolTip(this.listView1, "");
		}

		public event ItemChangeEvent SelectedItemEvent{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add{
				selectedItemHandler+=value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove{
				selectedItemHandler-=value;
			}
		}
		ItemChangeEvent selectedItemHandler;

		/// <summary>
		/// アイテムを追加するメソッド.
		/// </summary>
		/// <param name="item">追加するアイテム.</param>
		public void AddItems(ListViewItem[] item){
			// Replaces the whole list; a null array keeps the current items, and an exception
			// while adding is swallowed before Sort runs, which can leave a partial, unsorted
			// list.
			try{
				if(item==null){
					return;
				}
				this.listView1.Items.Clear();
				for(int a=0;a<item.Length;a++){
					this.listView1.Items.Add(item[a]);
				}
				this.listView1.Sort();

			}catch(Exception){
			}			
		}

		/// <summary>
		/// リストビューの全てのアイテムを削除メソッド.
		/// </summary>
		public void RemoveAllItem(){
			this.listView1.Items.Clear();
		}

		/// <summary>
		/// MultiSelect is false, so there is at most one selected item; returns null when none is.
		/// </summary>
		public ListViewItem SelectedItem{
			get{
				if(listView1.SelectedItems.Count>0){
					return listView1.SelectedItems[0];
				}
				return null;
				
			}
		}

		/// <summary>
		/// add becomes -1 for up and +1 for down; with no selection, SelectedIndices[0] throws and
		/// s starts at 0. The result is clamped to 0..Count-1, so with 5 items and index 4
		/// selected, moving down stays on 4. In an empty list s ends at -1 and the failed selection
		/// is ignored.
		/// </summary>
		public void Select(bool down){
			int add=-1;
			if(down){
				add+=2;
			}
			int s=-1;
			try{
				s=this.listView1.SelectedIndices[0]+add;
			}catch(Exception e){
				s=0;
			}finally{
				if(s<0){
					s=0;
				}
				if(s>this.listView1.Items.Count-1){
					s=this.listView1.Items.Count-1;
				}
				try{
					this.listView1.Items[s].Selected=true;
					this.listView1.EnsureVisible(s);
				}catch(Exception e){
				}
			}			
		}

		/// <summary>
		/// リストビューで選択中のアイテムを削除するメソッド.
		/// </summary>
		public void DeleteItem(){
			if(listView1.SelectedItems.Count>0){
				listView1.Items.Remove(listView1.SelectedItems[0]);
			}
		}

		/// <summary>
		/// リストビューで選択中のアイテムをクリアするメソッド.
		/// </summary>
		public void ClearSelected(){
			// With no selection the indexer throws and nothing happens.
			try{
				this.listView1.SelectedItems[0].Selected=false;
			}catch(Exception e){
			}
		}		
		
		private void listView1_DoubleClick(object sender, System.EventArgs e)
		{
			if(listView1.SelectedItems.Count>0){
				try{
					// Each handler is called separately so that one throwing does not stop the
					// rest. With no subscribers, selectedItemHandler is null and the outer catch absorbs it. The
					// form closes either way.
					foreach(ItemChangeEvent d in this.selectedItemHandler.GetInvocationList()){
						try{
							d(this.listView1.SelectedItems[0]);
						}catch(Exception ee){
						}
					}
				}catch(Exception ee){
				}			
				this.Close();
			}
		}

		private void listView1_SizeChanged(object sender, System.EventArgs e)
		{
			// Keeps the only column 20 pixels narrower than the list as the form is resized.
			columnHeader1.Width=listView1.Width-20;
		}

		private void listView1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A 10-pixel band at each edge starts auto-scrolling, so with height 219 a Y of 215
			// scrolls down; anywhere in the middle stops it.
			if(e.Y<10 && e.Y>0){
				up=true;
				scrollTimer.Enabled=true;
			}else if(e.Y>listView1.Height-10 && e.Y<listView1.Height){
				up=false;
				scrollTimer.Enabled=true;
			}else{
				scrollTimer.Enabled=false;
			}
		}

		private void listView1_MouseLeave(object sender, System.EventArgs e)
		{
			scrollTimer.Enabled=false;
		}

		private void scrollTimer_Tick(object sender, System.EventArgs e)
		{
			// Every 200 ms tick sends SB_LINEUP (0) or SB_LINEDOWN (1) as wParam, moving the list
			// one line.
			long wparam=-1;
			if(up){
				wparam=SB_LINEUP;
			}else{
				wparam=SB_LINEDOWN;
			}
			SendMessage(listView1.Handle,WM_VSCROLL,new IntPtr(wparam),new IntPtr(10));
		}

		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Turns the three item buttons on or off together with their image sets, and shows or
			// clears the tooltip to match the selection.
			if(listView1.SelectedItems.Count>0){
				LockBtn.Enabled=true;
				EditBtn.Enabled=true;
				RemoveBtn.Enabled=true;
				LockBtn.Image=this.imageList1.Images[3];
				EditBtn.Image=this.imageList1.Images[4];
				RemoveBtn.Image=this.imageList1.Images[5];
				this.parentBox.ShowToolTip(this.toolTip1,this.SelectedItem);

			}else{
				LockBtn.Enabled=false;
				EditBtn.Enabled=false;
				RemoveBtn.Enabled=false;
				LockBtn.Image=this.imageList1.Images[7];
				EditBtn.Image=this.imageList1.Images[8];
				RemoveBtn.Image=this.imageList1.Images[9];
				toolTip1.RemoveAll();
			}
		}
		
		private void menuItem4_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			// Shared by all six menu items. The icon is the item index plus 2 when enabled and
			// plus 5 when disabled, so Edit at index 2 draws image 4 or 7, while the last item
			// (settings) always uses image 1. The "-" item draws a horizontal line instead of an
			// icon and text.
			if(e.Index != -1){
				int imageindex;
				bool separetor=false;
				if(contextMenu1.MenuItems[e.Index].Text.Equals("-")){
					separetor=true;
				}
				if(contextMenu1.MenuItems[e.Index].Enabled){
					imageindex=e.Index+2;
				}else{
					imageindex=e.Index+2+3;
				}
				if(e.Index==contextMenu1.MenuItems.Count-1){
					imageindex=1;
				}
				e.Graphics.FillRectangle(new SolidBrush(Color.White),e.Bounds);
				// A translucent strip 30 pixels wide sits behind the icon column; the highlight is
				// drawn only for enabled items.
				e.Graphics.FillRectangle(new SolidBrush(System.Drawing.Color.FromArgb(45,200,200,200)),e.Bounds.X,e.Bounds.Y,30,e.Bounds.Height);
				bool selected=((e.State & DrawItemState.Selected)==DrawItemState.Selected);
				if(!separetor){
					e.Graphics.DrawImage(this.imageList1.Images[imageindex],e.Bounds.X+6,e.Bounds.Y+6,16,16);
				}
				if(selected && contextMenu1.MenuItems[e.Index].Enabled){
					Brush b=new SolidBrush(Color.FromArgb(40,SystemColors.Highlight));
					e.Graphics.FillRectangle(b,e.Bounds.X+1,e.Bounds.Y+1,e.Bounds.Width-2,e.Bounds.Height-4);
					e.Graphics.DrawRectangle(new Pen(Color.FromArgb(120,SystemColors.Highlight)),e.Bounds.X+1,e.Bounds.Y+1,e.Bounds.Width-3,e.Bounds.Height-4);
				}
				if(!separetor){
					Color c=Color.Empty;
					if(contextMenu1.MenuItems[e.Index].Enabled){
						c=Color.Black;
					}else{
						c=Color.FromArgb(100,200,200,200);
					}
					e.Graphics.DrawString(contextMenu1.MenuItems[e.Index].Text,SystemInformation.MenuFont,new SolidBrush(c),new Point(e.Bounds.X+35,e.Bounds.Y+4));
				}else{
					e.Graphics.DrawLine(new Pen(Color.FromArgb(100,200,200,200),2),new Point(e.Bounds.X+40,e.Bounds.Y+e.Bounds.Height/2),new Point(e.Bounds.X+e.Bounds.Width-10,e.Bounds.Y+e.Bounds.Height/2));
				}
			}
		}

		private void menuItem4_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
		{
			if(e.Index!=-1){
				// The width of the text plus 35 matches the X+35 offset DrawItem uses for the
				// text.
				e.ItemHeight=SystemInformation.MenuHeight+4;
				e.ItemWidth=(int)e.Graphics.MeasureString(contextMenu1.MenuItems[e.Index].Text,SystemInformation.MenuFont).Width+35;
			}
		}

		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// Item actions are available only with a selection; the switch label reads "switch to
			// normal list" for an image index 0 item and "switch to input template" otherwise.
			if(listView1.SelectedItems.Count>0){
				this.LockMenu.Enabled=true;
				this.EditMenu.Enabled=true;
				this.DeleteItemMenu.Enabled=true;
				if(listView1.SelectedItems[0].ImageIndex==0){
					LockMenu.Text="通常リストに切り替え(&E)";
				}else{
					LockMenu.Text="入力テンプレートに切り替え(&E)";
				}
			}else{
				this.LockMenu.Enabled=false;
				this.EditMenu.Enabled=false;
				this.DeleteItemMenu.Enabled=false;
			}
		}

		private void EditMenu_Click(object sender, System.EventArgs e)
		{
			EditBtn_Click(sender,e);
		}

		private void LockBtn_Click(object sender, System.EventArgs e)
		{
			// Toggles the item between -1 and 0, and any other index also becomes -1. It then
			// re-sorts so the item moves to its group and scrolls to where it ended up.
			if(this.SelectedItem!=null){
				if(this.SelectedItem.ImageIndex==-1){
					SelectedItem.ImageIndex=0;
				}else{
					SelectedItem.ImageIndex=-1;
				}
				this.listView1.Sort();
				this.listView1.EnsureVisible(SelectedItem.Index);
			}
		}


		private void SizeBtn_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(drag){
				point.X=e.X;
				point.Y=e.Y;
				this.PointToClient(point);
				// e is relative to SizeBtn, so a pointer at X=26 inside the 17-pixel button with
				// Width 240 gives w=250; sizes of 20 or less are ignored.
				int w=e.X-16+Width;
				int h=e.Y-16+Height;
				if(w>20){
					Width=w;
				}
				if(h>20){
					Height=h;
				}

			}
		}

		private void SizeBtn_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			drag=false;
		}

		private void SizeBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			drag=true;
		}

		/// <summary>
		/// テンプレートを追加するメソッド.
		/// </summary>
		protected virtual void AddBtn_Click(object sender, System.EventArgs e)
		{
			// Adding is handled entirely by parentBox, and the popup closes afterwards.
			ListViewItem item=this.parentBox.AddTempleteItem();

			this.Close();
		}

		private void pictureBox_MouseEnter(object sender, System.EventArgs e)
		{
			((PictureBox)sender).Top+=1;
			((PictureBox)sender).Left+=1;
		}

		private void pictureBox_MouseLeave(object sender, System.EventArgs e)
		{
			((PictureBox)sender).Top-=1;
			((PictureBox)sender).Left-=1;
		}

		private void pictureBox2_Click_1(object sender, System.EventArgs e)
		{
			this.DeleteItem();
		}

		private void RemoveBtn_Click(object sender, System.EventArgs e)
		{
			// Also reached from the Delete menu item. The item is removed from parentBox's store
			// first and then from this list.
			this.parentBox.RemoveItem(this.SelectedItem);
			this.listView1.Items.Remove(this.SelectedItem);
		}

		private void SettingBtn_Click(object sender, System.EventArgs e)
		{
			this.parentBox.SetOption();
			this.Close();
		}

		/// <summary>
		/// リストビューで選択中のアイテムを編集するメソッド.
		/// </summary>
		private void EditBtn_Click(object sender, System.EventArgs e)
		{
			if(this.SelectedItem!=null){
				this.parentBox.EditItem(this.SelectedItem);				
			}
			// Closes even when nothing was selected.
			this.Close();
		}

		private void AutoCompleteForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only the height is saved, as plain text; the Option folder is created if needed and
			// any I/O error is ignored.
			try{
				System.IO.Directory.CreateDirectory(Application.StartupPath+@"\Option");
				using(StreamWriter w=new StreamWriter(Application.StartupPath+@"\Option\AutoWHSize.txt")){
					w.Write(this.Height.ToString());
					w.Close();
				}
			}catch(Exception ee){
			}
		}

		private void AutoCompleteForm_VisibleChanged(object sender, System.EventArgs e)
		{
			if(this.Visible){
				try{
					// Runs each time the form is shown. If the file is missing or unreadable, the
					// height falls back to four rows of menu font height plus 10, for example
					// (12+10)*4 = 88.
					using(StreamReader r=new StreamReader(Application.StartupPath+@"\Option\AutoWHSize.txt")){
						this.Height=int.Parse(r.ReadLine());
						r.Close();
					}
				}catch(Exception ee){
					this.Height=(SystemInformation.MenuFont.Height+10)*4;
				}
			}

		}
#region
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			ResourceManager resources = new System.Resources.ResourceManager(typeof(AutoCompleteForm));
			this.SettingBtn = new System.Windows.Forms.PictureBox();
			this.SizeBtn = new System.Windows.Forms.PictureBox();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.AddItemMenu = new System.Windows.Forms.MenuItem();
			this.LockMenu = new System.Windows.Forms.MenuItem();
			this.DeleteItemMenu = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.SettingMenu = new System.Windows.Forms.MenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.RemoveBtn = new System.Windows.Forms.PictureBox();
			this.LockBtn = new System.Windows.Forms.PictureBox();
			this.AddBtn = new System.Windows.Forms.PictureBox();
			this.scrollTimer = new System.Windows.Forms.Timer(this.components);
			this.EditBtn = new System.Windows.Forms.PictureBox();
			this.EditMenu = new System.Windows.Forms.MenuItem();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// SettingBtn
			// 
			this.SettingBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.SettingBtn.BackColor = System.Drawing.SystemColors.Window;
			this.SettingBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.SettingBtn.Location = new System.Drawing.Point(5, 221);
			this.SettingBtn.Name = "SettingBtn";
			this.SettingBtn.Size = new System.Drawing.Size(17, 16);
			this.SettingBtn.TabIndex = 2;
			this.SettingBtn.TabStop = false;
			this.SettingBtn.Click += new System.EventHandler(this.SettingBtn_Click);
			this.SettingBtn.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
			this.SettingBtn.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
			// 
			// SizeBtn
			// 
			this.SizeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.SizeBtn.BackColor = System.Drawing.SystemColors.Window;
			this.SizeBtn.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
			this.SizeBtn.Image = ((System.Drawing.Image)(resources.GetObject("SizeBtn.Image")));
			this.SizeBtn.Location = new System.Drawing.Point(220, 223);
			this.SizeBtn.Name = "SizeBtn";
			this.SizeBtn.Size = new System.Drawing.Size(17, 16);
			this.SizeBtn.TabIndex = 1;
			this.SizeBtn.TabStop = false;
			this.SizeBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SizeBtn_MouseUp);
			this.SizeBtn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SizeBtn_MouseMove);
			this.SizeBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SizeBtn_MouseDown);
			// 
			// listView1
			// 
			this.listView1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader1});
			this.listView1.ContextMenu = this.contextMenu1;
			this.listView1.FullRowSelect = true;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listView1.HideSelection = false;
			this.listView1.LargeImageList = this.imageList1;
			this.listView1.Location = new System.Drawing.Point(2, 2);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(236, 219);
			this.listView1.SmallImageList = this.imageList1;
			this.listView1.TabIndex = 0;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SizeChanged += new System.EventHandler(this.listView1_SizeChanged);
			this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
			this.listView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseMove);
			this.listView1.MouseLeave += new System.EventHandler(this.listView1_MouseLeave);
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Width = 100;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.AddItemMenu,
																						 this.LockMenu,
																						 this.EditMenu,
																						 this.DeleteItemMenu,
																						 this.menuItem4,
																						 this.SettingMenu});
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// AddItemMenu
			// 
			this.AddItemMenu.Index = 0;
			this.AddItemMenu.OwnerDraw = true;
			this.AddItemMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.AddItemMenu.Text = "入力テンプレートを追加(&A)...";
			this.AddItemMenu.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem4_DrawItem);
			this.AddItemMenu.Click += new System.EventHandler(this.AddBtn_Click);
			this.AddItemMenu.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem4_MeasureItem);
			// 
			// LockMenu
			// 
			this.LockMenu.Enabled = false;
			this.LockMenu.Index = 1;
			this.LockMenu.OwnerDraw = true;
			this.LockMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.LockMenu.Text = "入力テンプレートに切り替え(&E)";
			this.LockMenu.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem4_DrawItem);
			this.LockMenu.Click += new System.EventHandler(this.LockBtn_Click);
			this.LockMenu.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem4_MeasureItem);
			// 
			// DeleteItemMenu
			// 
			this.DeleteItemMenu.Enabled = false;
			this.DeleteItemMenu.Index = 3;
			this.DeleteItemMenu.OwnerDraw = true;
			this.DeleteItemMenu.Shortcut = System.Windows.Forms.Shortcut.Del;
			this.DeleteItemMenu.Text = "削除（&D)";
			this.DeleteItemMenu.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem4_DrawItem);
			this.DeleteItemMenu.Click += new System.EventHandler(this.RemoveBtn_Click);
			this.DeleteItemMenu.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem4_MeasureItem);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 4;
			this.menuItem4.OwnerDraw = true;
			this.menuItem4.Text = "-";
			this.menuItem4.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem4_DrawItem);
			this.menuItem4.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem4_MeasureItem);
			// 
			// SettingMenu
			// 
			this.SettingMenu.Index = 5;
			this.SettingMenu.OwnerDraw = true;
			this.SettingMenu.Text = "設定(&O)";
			this.SettingMenu.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem4_DrawItem);
			this.SettingMenu.Click += new System.EventHandler(this.SettingBtn_Click);
			this.SettingMenu.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem4_MeasureItem);
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Window;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.EditBtn,
																				 this.RemoveBtn,
																				 this.LockBtn,
																				 this.AddBtn,
																				 this.SettingBtn,
																				 this.listView1,
																				 this.SizeBtn});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 241);
			this.panel1.TabIndex = 2;
			// 
			// RemoveBtn
			// 
			this.RemoveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.RemoveBtn.BackColor = System.Drawing.SystemColors.Window;
			this.RemoveBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.RemoveBtn.Enabled = false;
			this.RemoveBtn.Location = new System.Drawing.Point(97, 221);
			this.RemoveBtn.Name = "RemoveBtn";
			this.RemoveBtn.Size = new System.Drawing.Size(17, 16);
			this.RemoveBtn.TabIndex = 5;
			this.RemoveBtn.TabStop = false;
			this.RemoveBtn.Click += new System.EventHandler(this.RemoveBtn_Click);
			this.RemoveBtn.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
			this.RemoveBtn.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
			// 
			// LockBtn
			// 
			this.LockBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.LockBtn.BackColor = System.Drawing.SystemColors.Window;
			this.LockBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LockBtn.Enabled = false;
			this.LockBtn.Location = new System.Drawing.Point(51, 221);
			this.LockBtn.Name = "LockBtn";
			this.LockBtn.Size = new System.Drawing.Size(17, 16);
			this.LockBtn.TabIndex = 4;
			this.LockBtn.TabStop = false;
			this.LockBtn.Click += new System.EventHandler(this.LockBtn_Click);
			this.LockBtn.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
			this.LockBtn.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
			// 
			// AddBtn
			// 
			this.AddBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.AddBtn.BackColor = System.Drawing.SystemColors.Window;
			this.AddBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.AddBtn.Location = new System.Drawing.Point(28, 221);
			this.AddBtn.Name = "AddBtn";
			this.AddBtn.Size = new System.Drawing.Size(17, 16);
			this.AddBtn.TabIndex = 3;
			this.AddBtn.TabStop = false;
			this.AddBtn.Click += new System.EventHandler(this.AddBtn_Click);
			this.AddBtn.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
			this.AddBtn.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
			// 
			// scrollTimer
			// 
			this.scrollTimer.Interval = 200;
			this.scrollTimer.Tick += new System.EventHandler(this.scrollTimer_Tick);
			// 
			// EditBtn
			// 
			this.EditBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.EditBtn.BackColor = System.Drawing.SystemColors.Window;
			this.EditBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.EditBtn.Enabled = false;
			this.EditBtn.Location = new System.Drawing.Point(74, 221);
			this.EditBtn.Name = "EditBtn";
			this.EditBtn.Size = new System.Drawing.Size(17, 16);
			this.EditBtn.TabIndex = 6;
			this.EditBtn.TabStop = false;
			this.EditBtn.Click += new System.EventHandler(this.EditBtn_Click);
			this.EditBtn.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
			this.EditBtn.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
			// 
			// EditMenu
			// 
			this.EditMenu.Enabled = false;
			this.EditMenu.Index = 2;
			this.EditMenu.OwnerDraw = true;
			this.EditMenu.Text = "アイテムを編集(&R)...";
			this.EditMenu.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem4_DrawItem);
			this.EditMenu.Click += new System.EventHandler(this.EditMenu_Click);
			this.EditMenu.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem4_MeasureItem);
			// 
			// AutoCompleteForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(240, 241);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panel1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(16, 16);
			this.Name = "AutoCompleteForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "AutoCompleteForm";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.AutoCompleteForm_Closing);
			this.VisibleChanged += new System.EventHandler(this.AutoCompleteForm_VisibleChanged);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
#endregion
	}
}
