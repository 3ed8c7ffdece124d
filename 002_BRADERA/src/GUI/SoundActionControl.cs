/*
 * Settings page with a checkbox that turns keyword detection on or off and a four-column list of
 * keyword actions. Items moved in or out through the Items property are copied one by one, so the
 * list and the caller never share row objects. Adding and editing both open ActionSoundDialog on
 * the same list view, which tells the two cases apart by whether a row is selected.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	/// <summary>
	/// 設定画面のキーワードページです。キーワードアクションを一覧し、ActionSoundDialogで
	/// 追加・編集します。
	/// </summary>
	public class SoundActionControl : System.Windows.Forms.UserControl
	{
		private App app;
		private System.Windows.Forms.CheckBox KeywordCheckBox;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.Button AddBtn;
		private System.Windows.Forms.Button EditBtn;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SoundActionControl(App app)
		{
			InitializeComponent();
			this.app = app;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region プロパティ

		/// <summary>
		/// キーワードチェックの有効・無効
		/// </summary>
		public bool SoundActionCheck
		{
			get{return KeywordCheckBox.Checked;}
			set{KeywordCheckBox.Checked = value;}
		}

		/// <summary>
		/// 一覧の項目。一覧は渡された項目の写しを編集し、取り出す時も写しを返すので、
		/// 設定の項目が変わるのはOK・適用で設定し直した時だけです。
		/// </summary>
		public SAListItem[] Items
		{
			get
			{
				SAListItem[] items = new SAListItem[listView1.Items.Count];
				for(int i = 0; i < items.Length; i++)
				{
					// Each row is cast to SAListItem, so only SAListItem rows may be added to
					// listView1.
					items[i] = Copy((SAListItem)listView1.Items[i]);
				}
				return items;
			}
			set
			{
				// Clearing first makes assignment replace the rows rather than append to them.
				listView1.Items.Clear();
				// 保存された項目が無い時の設定値はnull
				if(value != null)
				{
					foreach(SAListItem item in value)
					{
						listView1.Items.Add(Copy(item));
					}
				}
			}
		}

		/// <summary>
		/// Copying through the properties also rebuilds the ○/× sub-item text from the flags.
		/// </summary>
		private static SAListItem Copy(SAListItem item)
		{
			SAListItem copy = new SAListItem();
			copy.Keyword = item.Keyword;
			copy.SoundFilePath = item.SoundFilePath;
			copy.Sound = item.Sound;
			copy.Dialog = item.Dialog;
			return copy;
		}

		#endregion

		public void RemoveAllItems()
		{
			listView1.Items.Clear();
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.KeywordCheckBox = new System.Windows.Forms.CheckBox();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.AddBtn = new System.Windows.Forms.Button();
			this.EditBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// KeywordCheckBox
			// 
			this.KeywordCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.KeywordCheckBox.Location = new System.Drawing.Point(8, 8);
			this.KeywordCheckBox.Name = "KeywordCheckBox";
			this.KeywordCheckBox.Size = new System.Drawing.Size(400, 20);
			this.KeywordCheckBox.TabIndex = 0;
			this.KeywordCheckBox.Text = "おしゃべりのキーワードを検出したら音とダイアログで知らせる";
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader1,
																						this.columnHeader2,
																						this.columnHeader3,
																						this.columnHeader4});
			this.listView1.FullRowSelect = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(8, 32);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(421, 232);
			this.listView1.TabIndex = 1;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.DoubleClick += new System.EventHandler(this.EditBtn_Click);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "キーワード";
			this.columnHeader1.Width = 110;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "サウンドファイル";
			this.columnHeader2.Width = 190;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "音";
			this.columnHeader3.Width = 40;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "ダイアログ";
			this.columnHeader4.Width = 60;
			// 
			// AddBtn
			// 
			this.AddBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AddBtn.Location = new System.Drawing.Point(8, 272);
			this.AddBtn.Name = "AddBtn";
			this.AddBtn.TabIndex = 2;
			this.AddBtn.Text = "追加";
			this.AddBtn.Click += new System.EventHandler(this.AddBtn_Click);
			// 
			// EditBtn
			// 
			this.EditBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.EditBtn.Location = new System.Drawing.Point(88, 272);
			this.EditBtn.Name = "EditBtn";
			this.EditBtn.TabIndex = 3;
			this.EditBtn.Text = "編集";
			this.EditBtn.Click += new System.EventHandler(this.EditBtn_Click);
			// 
			// SoundActionControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.EditBtn,
																		  this.AddBtn,
																		  this.listView1,
																		  this.KeywordCheckBox});
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Name = "SoundActionControl";
			this.Size = new System.Drawing.Size(437, 302);
			this.ResumeLayout(false);
		}
		#endregion

		private void AddBtn_Click(object sender, System.EventArgs e)
		{
			// 選択が残っているとActionSoundDialogは編集になるので外しておく
			listView1.SelectedItems.Clear();
			// After Clear above, the dialog sees no selection.
			ActionSoundDialog dialog = new ActionSoundDialog(app, listView1);
			dialog.ShowDialog();
		}

		private void EditBtn_Click(object sender, System.EventArgs e)
		{
			// With no selection the button does nothing. Double-click is routed here too.
			if(listView1.SelectedItems.Count > 0)
			{
				ActionSoundDialog dialog = new ActionSoundDialog(app, listView1);
				dialog.ShowDialog();
			}
		}
	}
}
