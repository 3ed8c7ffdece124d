/*
 * A text box that stores candidate entries, each a ListViewItem whose Tag is a string array, and
 * offers them in a popup AutoCompleteForm placed directly under the box. Entries and two settings
 * are read from an XML file when the control is built and written back when its window is
 * destroyed. The popup opens with the entries that extend the typed text, or with every entry on
 * double-click, arrow keys or the wheel. Picking one copies its text into the box and raises
 * SelectedItemEvent. autoForm holds the current popup; it is replaced on each opening and closed
 * through CloseAutoComple, so callers check it for null and IsDisposed.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

namespace BRADERA.AutoComplete
{

	/// <summary>
	/// 作成するには: [ツールボックス] から、このユーザー コントロールをフォームにドラッグして配置します。
	/// </summary>
	public class AutoComlBox : System.Windows.Forms.TextBox
	{
		#region インポートアクセスパス
		/// <summary>
		/// OpenAutoCompl passes 8, SW_SHOWNA, which shows the popup without activating it, so
		/// keyboard focus stays in the text box.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int ShowWindow(IntPtr hwnd,int nCmdShow);
		[DllImport("user32.dll")]
		public static extern int SetWindowLong(IntPtr hWnd,int nIndex,int dwNewLong);
		private const int WS_CHILD = 0x40000000;
		private const int GWL_STYLE = -16;
		private const int GWL_EXSTYLE = -20;
		/// <summary>
		/// Receiving this message makes WndProc save the entries to disk.
		/// </summary>
		private const int WM_DESTROY = 2;
		private const int WM_LBUTTONDOWN = 0x0201;
		#endregion
		public delegate void ItemChangeEvent(ListViewItem item);
		public event ItemChangeEvent SelectedItemEvent;
		private string name = string.Empty;
		private AutoCompleteForm autoForm = null;
		private int autoFormHeight = 10;
		private string savePath=string.Empty;
		private ListViewItem[] rawItem = null;
		/// <summary>
		/// Holds AutoCompleteCheck and HistoryCount; LoadData fills it from the file and the
		/// AutoSettting dialog edits it in place.
		/// </summary>
		private DefaultSetting setting =new DefaultSetting();
		/// <summary>
		/// Set by ProcessKeyMessage for every key it does not consume; until then AddItems records
		/// nothing.
		/// </summary>
		private bool Inputed = false;
		/// <summary>
		/// Virtual-key codes compared against WParam of key messages in ProcessKeyMessage.
		/// </summary>
		private readonly IntPtr VK_DOWN = new IntPtr(0x28);
		private readonly IntPtr VK_UP = new IntPtr(0x26);
		private readonly IntPtr VK_DELETE =new IntPtr(0x2E);
		private readonly IntPtr VK_TAB = new IntPtr(0x09);
		private readonly IntPtr VK_ESCAPE = new IntPtr(0x1B);
		#region コンストラクタ
		public AutoComlBox()
		{
			Initial();
		}
		public AutoComlBox(string name)
		{
			this.name=name;
			Initial();
		}
		#endregion
		#region 初期化
		/// <summary>
		/// LoadData runs before anything reads rawItem. The popup built here is closed at once and
		/// autoForm reset to null, so no popup exists until the first opening.
		/// </summary>
		protected virtual void Initial()
		{
			this.DoubleClick += new EventHandler(DoubleClicked);
			this.TextChanged+=new EventHandler(Text_Changed);
			LoadData();
			autoForm = new AutoCompleteForm(this);
			autoForm.Close();
			autoForm=null;
			toolTip1 = new System.Windows.Forms.ToolTip();
			toolTip1.AutoPopDelay = 1000;
			toolTip1.InitialDelay = 1000;
			toolTip1.ShowAlways = true;
			toolTip1.SetToolTip(this, "マウスホイールを回すか、ダブルクリックで定型入力リストを表示");
			this.BackColor=Color.FromArgb(200,200,200);
		}
		#endregion
		#region プロパティ
		/// <summary>
		/// テキスト候補の表示
		/// </summary>
		public AutoCompleteForm AutoForm
		{
			get{return autoForm;}
		}
		/// <summary>
		/// テキスト候補の長さ
		/// </summary>
		public int AutoFormHeight
		{
			get{return autoFormHeight;}
			set{autoFormHeight=value;}
		}
		/// <summary>
		/// コントロールの名前（リソースキー）名
		/// </summary>
		public string CName
		{
			get
			{
				// With no name the key is "DefalutAutoComl", so SavePath becomes
				// StartupPath\Option\DefalutAutoComlAutoC.xml.
				if(name.Equals(string.Empty))return "DefalutAutoComl";
				return name;
			}
		}
		/// <summary>
		/// デフォルト以外のパスにリソースを保持する場合
		/// </summary>
		public string SavePath
		{
			get
			{
				if(savePath.Equals(string.Empty))return Application.StartupPath+"\\Option\\"+CName+"AutoC.xml";
				return savePath;
			}
			set{savePath=value;}
		}
		/// <summary>
		/// テキスト候補・っ最近入力したテキスト候補
		/// </summary>
		public ListViewItem[] RawItem
		{
			get{return rawItem;}
		}
		#endregion
		#region 選択開始
		/// <summary>
		/// With no live popup, the full list is opened first through DoubleClicked; the direction
		/// is then passed on to move the selection. Any exception is swallowed.
		/// </summary>
		protected void StartSelect(bool Down)
		{
			try
			{
				if(autoForm==null ||autoForm.IsDisposed)
				{
					DoubleClicked(this,EventArgs.Empty);
				}
				if(autoForm!=null && !autoForm.IsDisposed)
				{
					autoForm.Select(Down);
				}
			}
			catch(Exception)
			{
			}
		}
		#endregion
		#region 選択
		/// <summary>
		/// 選択変更・外部ハンドラ
		/// </summary>
		/// <param name="item"></param>
		protected virtual void OnItemSelected(ListViewItem item)
		{
			// Assigning Text raises TextChanged, so Text_Changed may open a popup of longer
			// entries that start with this text. With no subscribers GetInvocationList throws on
			// null and the outer catch ends the call. Each handler has its own catch so one
			// failure does not skip the rest.
			this.Text=item.Text;
			try
			{
				foreach(ItemChangeEvent ev in SelectedItemEvent.GetInvocationList())
				{
					try{ev(item);}catch(Exception){}
				}

			}
			catch(Exception)
			{
			}
		}
		protected virtual void AutoComplSelected(ListViewItem item)
		{
			OnItemSelected(item);
		}
		#endregion
		#region アイテムの追加
		/// <summary>
		/// RawItemの追加
		/// </summary>
		/// <param name="item"></param>
		protected virtual void AddRawItem(ListViewItem item)
		{
			// An item is a duplicate when an entry has the same Text and every tag string of the
			// new item matches the entry's tag at the same index; duplicates are dropped.
			if(rawItem==null)
			{
				rawItem=new ListViewItem[]{item};
				return;
			}
			for(int i=0;i<rawItem.Length;i++)
			{
				if(rawItem[i].Text==item.Text)
				{
					bool bsame=true;
					String[] s=(String[])item.Tag;
					String[] ss=(String[])(rawItem[i].Tag);
					for(int j=0;j<s.Length;j++)
					{
						if(s[j]!=ss[j]){
							bsame=false;
							break;
						}
					}
					if(bsame) return;
				}
			}

			ArrayList tmp=new ArrayList(rawItem);
			tmp.Add(item);

			// A HistoryCount of 0 means no limit. Entries with ImageIndex 0 are never removed
			// here. Once one other entry is removed, Count is at least HistoryCount, so only the
			// oldest such entry goes. Example: HistoryCount 3 and [A(1),B(0),C(1),D(1)]; A is
			// removed, leaving [B,C,D].
			if(tmp.Count>setting.HistoryCount && setting.HistoryCount!=0)
			{
				int n=0;
				for(int i=0;i<tmp.Count;i++)
				{
					if(((ListViewItem)tmp[i]).ImageIndex!=0)
					{
						tmp.RemoveAt(i);
						if(setting.HistoryCount<=tmp.Count)break;
						i--;
					}else
					{
						n++;
						if(n==tmp.Count)break;
					}
				}
			}


			ListViewItem[] ti=new ListViewItem[tmp.Count];
			for(int i=0;i<tmp.Count;i++)
			{
				ti[i]=(ListViewItem)tmp[i];
			}
			rawItem=ti;

		}
		/// <summary>
		/// 登録した単語の削除
		/// </summary>
		/// <param name="item"></param>
		public virtual void RemoveItem(ListViewItem item)
		{
			// ArrayList.Remove drops only the first element equal to item; if none matches, the
			// array is rebuilt unchanged.
			ArrayList tmp=new ArrayList(rawItem);
			tmp.Remove(item);
			ListViewItem[] ti=new ListViewItem[tmp.Count];
			for(int i=0;i<tmp.Count;i++)
			{
				ti[i]=(ListViewItem)tmp[i];
			}
			rawItem=ti;
		}
		#endregion

		#region イベント
		//ダブルクリック
		protected void DoubleClicked(object sender,EventArgs e)
		{
			// Any open popup is closed before a new one is filled with every stored entry.
			CloseAutoComple();
			autoForm = new AutoCompleteForm(this);
			autoForm.AddItems(rawItem);
			OpenAutoCompl();
		}
		protected void Text_Changed(object sender,EventArgs e)
		{
			try
			{
				// The popup is closed before the empty-text check, so clearing the box hides it.
				if(!setting.AutoCompleteCheck) return;
				CloseAutoComple();
				if(this.Text.Equals(string.Empty))return;
				ArrayList al=new ArrayList();
				for(int i=0;i<rawItem.Length;i++)
				{
					// Exact matches are left out. Example: entries "ab", "abc" and "abd" with text
					// "ab" list "abc" and "abd".
					if(rawItem[i].Text.StartsWith(this.Text) && !rawItem[i].Text.Equals(this.Text))
						al.Add(rawItem[i]);
				}
				if(al.Count==0)return;
				ListViewItem[] lis=new ListViewItem[al.Count];
				for(int i=0;i<lis.Length;i++)
				{
					lis[i]=(ListViewItem)al[i];
				}
				autoForm=new AutoCompleteForm(this);
				autoForm.AddItems(lis);
				OpenAutoCompl();
			}
			catch(Exception){}
		}
		#endregion

		#region テキスト候補の表示・非表示
		//テキスト候補リストの表示
		protected void OpenAutoCompl()
		{
			//候補リストのアイテムを選択したとき・選択変更イベントを追加
			autoForm.SelectedItemEvent+=new AutoCompleteForm.ItemChangeEvent(OnItemSelected);
			//位置
			Point pp= new Point(this.Bounds.X,this.Bounds.Y);
			// Bounds is relative to the parent, so the point is converted to screen coordinates.
			// It is then moved down by the box height so the popup sits under the box at the same
			// width.
			pp=this.Parent.PointToScreen(pp);                  //タイトルバーがある場合
			pp.Y+=this.Height;
			autoForm.Bounds=new Rectangle(pp,new Size(this.Width,autoForm.Height));
			//親コントロールに設定
			SetWindowLong(autoForm.Handle,GWL_STYLE,WS_CHILD);
			//テキスト候補の表示
			ShowWindow(autoForm.Handle,8);
		}
		//テキスト候補の非表示
		public void CloseAutoComple()
		{
			if(autoForm!=null&&!autoForm.IsDisposed)
			{
				// A new delegate for the same instance and method compares equal, so this detaches
				// the handler added in OpenAutoCompl.
				autoForm.SelectedItemEvent-=new AutoCompleteForm.ItemChangeEvent(OnItemSelected);
				autoForm.ClearSelected();
				autoForm.Close();
			}
		}
		#endregion
		#region オプション設定
		//登録文書の設定
		public virtual void AddItems(string text,String[] optional)
		{
			// Text is recorded only while auto-complete is enabled, after a key has been typed,
			// and when it is not empty.
			if(!setting.AutoCompleteCheck||!Inputed||text.Equals(string.Empty))return;
			CloseAutoComple();
			ListViewItem item=new ListViewItem(text);
			item.Tag=optional;
			AddRawItem(item);
		}
		//オプション設定
		public virtual void SetOption()
		{
			CloseAutoComple();
			AutoSettting asf = new AutoSettting(setting);
			asf.ShowDialog();
		}
		//登録文書の追加
		public virtual	ListViewItem AddTempleteItem()
		{
			CloseAutoComple();
			ListViewItem item=new ListViewItem();
			AddItemForm aif=new AddItemForm(item);
			if(aif.ShowDialog()==DialogResult.OK)
			{
				AddRawItem(item);
				return item;
			}
			return null;
		}
		public virtual void EditItem(ListViewItem item)
		{
			CloseAutoComple();
			EditItemForm aif=new EditItemForm(item);
			aif.ShowDialog();
		}
		public virtual void ShowToolTip(ToolTip toolTip,ListViewItem item)
		{
			// The tooltip shows the first tag string in quotes; an item whose Tag is null or empty
			// makes this throw.
			toolTip.SetToolTip(item.ListView,"\""+((string[])item.Tag)[0]+"\"");
		}
		#endregion
		#region リソースファイル
		//リソースを保存する
		public virtual void SaveData()
		{
			try{
			// FileMode.Create overwrites any existing file. Any failure, such as a missing Option
			// folder, is swallowed and nothing is saved.
			using(FileStream fs = new FileStream(SavePath,FileMode.Create, FileAccess.Write))
			{
			// XML文書作成用オブジェクト作成
			XmlTextWriter writer = new XmlTextWriter(fs, Encoding.UTF8);
			// XML文書のフォーマッティングおよびインデントの設定
			writer.Formatting = Formatting.Indented;
			writer.Indentation = 2;
			//Root要素作成
			writer.WriteStartElement("AutoComplSetting");
				//Option
				writer.WriteStartElement("Option");
					writer.WriteStartElement("AutoComplete");
						writer.WriteString(setting.AutoCompleteCheck.ToString());
					writer.WriteEndElement();
					writer.WriteStartElement("HistroyValue");
						writer.WriteString(setting.HistoryCount.ToString());
					writer.WriteEndElement();
				writer.WriteEndElement();
				if( rawItem!=null && rawItem.Length>0)
				{
					writer.WriteStartElement("ListItems");
						writer.WriteStartElement("Count");
							writer.WriteString(rawItem.Length.ToString());
						writer.WriteEndElement();
						for(int i=0;i<rawItem.Length;i++)
						{
							writer.WriteStartElement("ListItem"+i.ToString());
								writer.WriteStartElement("Text");
									writer.WriteString(rawItem[i].Text.ToString());
								writer.WriteEndElement();
								writer.WriteStartElement("ImageIndex");
									writer.WriteString(rawItem[i].ImageIndex.ToString());
								writer.WriteEndElement();
								// A null Tag is replaced in memory as well as in the file, so
								// saved items always carry at least one tag string.
								if(rawItem[i].Tag==null)rawItem[i].Tag=new string[]{"Empty"};
								writer.WriteStartElement("Addtional");
								writer.WriteStartElement("ACount");
									writer.WriteString(((string[])rawItem[i].Tag).Length.ToString());
								writer.WriteEndElement();
									for(int j=0;j<((string[])rawItem[i].Tag).Length;j++)
									{
										writer.WriteStartElement("TagString"+j.ToString());
											writer.WriteString(((string[])rawItem[i].Tag)[j]);
										writer.WriteEndElement();
									}
								writer.WriteEndElement();
							writer.WriteEndElement();
						}
					writer.WriteEndElement();
				}
			writer.WriteEndElement();
			writer.Close();
			}
			}catch(Exception){}
		}
		//リソースからデータを呼出
		public void LoadData()
		{
			try{
			// A missing or unreadable file is swallowed, leaving defaults and a null rawItem.
			using(StreamReader r=new StreamReader(SavePath))
			{
				XmlTextReader reader = new XmlTextReader(r);
				// External resources referenced by the document are not resolved.
				reader.XmlResolver = null;
				while (reader.Read())
				{
					if(reader.NodeType==XmlNodeType.Element)
					{
						switch(reader.Name)
						{
							case "AutoComplete":
								reader.Read();
								setting.AutoCompleteCheck=bool.Parse(reader.Value);
								reader.Read();
								break;
							case "HistroyValue":
								reader.Read();
								setting.HistoryCount=decimal.Parse(reader.Value);
								reader.Read();
								break;
							case "Count":
								reader.Read();
								// Reading assumes the element order written by SaveData. For each
								// item it skips to elements until ACount, creating the item at
								// Text and setting ImageIndex on the way. It then reads exactly
								// ACount TagString elements numbered from 0.
								rawItem=new ListViewItem[int.Parse(reader.Value)];
								reader.Read();
								for(int i=0;i<rawItem.Length;i++)
								{
									do
									{
										do reader.Read(); while(reader.MoveToContent()!=XmlNodeType.Element);
										if(reader.Name=="Text")
										{
											rawItem[i]=new ListViewItem();
											rawItem[i].Text=reader.ReadString();
										}
										if(reader.Name=="ImageIndex")
										{
											rawItem[i].ImageIndex=int.Parse(reader.ReadString());
										}
									} while(reader.Name!="ACount");
									string[] s=new string[int.Parse(reader.ReadString())];
									for(int j=0;j<s.Length;j++)
									{
										do reader.Read(); while(reader.MoveToContent()!=XmlNodeType.Element || reader.Name!="TagString"+j.ToString());
										s[j]=reader.ReadString();
									}
									rawItem[i].Tag=s;
								}
								break;
							default:
								break;
						}
					}
					}
			}
			}catch(Exception){}
		}
		#endregion
		#region その他・システム
		//親が閉じるとき値を保存
		protected override void WndProc(ref System.Windows.Forms.Message m) 
		{
		int i=m.Msg;
		switch(i)
		{
			case WM_DESTROY:
				// Entries are saved before the base class destroys the handle.
				SaveData();
				base.WndProc(ref m);
				break;
			default:
				base.WndProc(ref m);
				break;
		}
	
	}
		protected override bool ProcessKeyMessage(ref System.Windows.Forms.Message m)
		{
			// 0x0100 is WM_KEYDOWN and 0x0101 is WM_KEYUP; returning true marks the key as
			// handled.
			if(m.Msg==0x0100)
			{
				if(m.WParam==VK_DOWN)
				{
					StartSelect(true);
					return true;
				}
				if(m.WParam==VK_UP)
				{
					StartSelect(false);
					return true;
				}
				if(m.WParam==VK_DELETE)
				{
					if(autoForm!=null && !autoForm.IsDisposed)
					{
						autoForm.DeleteItem();
					}
					// Delete is consumed even when no popup is open.
					return true;
				}
				if(m.WParam==VK_ESCAPE)
				{
					// Escape is not consumed and goes on to the base handling.
					CloseAutoComple();
				}
			}
			if(m.Msg==0x0101)
			{
				// Tab on key-up takes the popup's selected item, if any, and closes the popup;
				// IsInputKey keeps Tab from moving focus first.
				if(m.WParam==VK_TAB)
				{
					if(autoForm!=null && !autoForm.IsDisposed)
					{
						ListViewItem item=autoForm.SelectedItem;
						if(item!=null)
						{
							OnItemSelected(item);
							CloseAutoComple();
							return true;
						}
						else
						{
							CloseAutoComple();
							return true;
						}
					}
				}
			}
			Inputed=true;
			return base.ProcessKeyMessage (ref m);
		}
		//候補リストの表示中はTabでフォーカスを移さず、キーを離した時に候補を取る
		protected override bool IsInputKey(Keys keyData)
		{
			return (keyData==Keys.Tab && autoForm!=null && !autoForm.IsDisposed) || base.IsInputKey(keyData);
		}

		override protected void OnMouseWheel(MouseEventArgs e)
		{
			// A negative Delta, the wheel turned toward the user, moves the selection down.
			if(e.Delta<0)
			{
				StartSelect(true);
				base.OnMouseWheel(e);
			}
			else
			{
				StartSelect(false);
				base.OnMouseWheel(e);
			}
		}
		#endregion
	
		private ToolTip toolTip1;
	}
	/// <summary>
	/// Keeps nickname entries: it shows no tooltip and adds or edits entries through the nickname
	/// dialogs.
	/// </summary>
	public class ACNickName:AutoComlBox
	{
		public ACNickName()
		{}
		public ACNickName(string name):base(name)
		{}
		public override void ShowToolTip(System.Windows.Forms.ToolTip toolTip, System.Windows.Forms.ListViewItem item)
		{
		}
		/// <summary>
		/// Unlike the base method, the popup is not closed before the dialog opens.
		/// </summary>
		public override	ListViewItem AddTempleteItem()
		{
			ListViewItem item=new ListViewItem();
			AddItemForm aif=new AddNickNameDialog(item);
			if(aif.ShowDialog()==DialogResult.OK)
			{
				AddRawItem(item);
				return item;
			}
			return null;
		}
		public override void EditItem(ListViewItem item)
		{
			EditNickDialog aif=new EditNickDialog(item);
			aif.ShowDialog();

		}
	}
}
