/*
 * Shows a small dialog where the user enters an assembly name and location, either to add a
 * reference or, through the second constructor, to edit one. On acceptance it hands the pair to
 * the caller's AddReferenceDelegate. The browse button loads the chosen DLL to read its assembly
 * name and fills in a path relative to the Script folder. It can then copy the file into that
 * folder with a shell copy.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using ShellLib;

namespace BRADERA.GUI
{
	/// <summary>
	/// 参照を追加・編集するフォームです。
	/// </summary>
	internal class AddReferenceForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox AsNameBox;
		private System.Windows.Forms.TextBox AsPathBox;
		private System.Windows.Forms.Button canncelBtn;
		private System.Windows.Forms.Button AddBtn;
		private App app;
		private System.Windows.Forms.Button SelectBtn;
		/// <summary>
		/// Callback supplied by the caller. It receives the name and path when the add or edit
		/// button is accepted, so both modes report their result the same way.
		/// </summary>
		private ScriptConsolForm.AddReferenceDelegate addDelegate;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		internal AddReferenceForm(App app, ScriptConsolForm.AddReferenceDelegate addDelegate)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this.app = app;
			this.addDelegate = addDelegate;
		}

		/// <summary>
		/// Edit mode. Setting the prefilled text fires the shared TextChanged handler: with name
		/// "Foo" and path "Script\Foo.dll", the button becomes enabled after the second assignment,
		/// even though the designer starts it disabled.
		/// </summary>
		internal AddReferenceForm(App app, ScriptConsolForm.AddReferenceDelegate addDelegate, string name, string path)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this.app = app;
			this.addDelegate = addDelegate;

			AsNameBox.Text = name;
			AsPathBox.Text = path;

			this.Text = "参照のプロパティ設定";
			AddBtn.Text = "編集";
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

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.AsNameBox = new System.Windows.Forms.TextBox();
			this.AsPathBox = new System.Windows.Forms.TextBox();
			this.canncelBtn = new System.Windows.Forms.Button();
			this.AddBtn = new System.Windows.Forms.Button();
			this.SelectBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(10, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 22);
			this.label1.TabIndex = 0;
			this.label1.Text = "アセンブリ名 :";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(10, 35);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 22);
			this.label2.TabIndex = 1;
			this.label2.Text = "アセンブリの場所 :";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// AsNameBox
			// 
			this.AsNameBox.Location = new System.Drawing.Point(124, 9);
			this.AsNameBox.Name = "AsNameBox";
			this.AsNameBox.Size = new System.Drawing.Size(253, 19);
			this.AsNameBox.TabIndex = 2;
			this.AsNameBox.Text = "";
			this.AsNameBox.TextChanged += new System.EventHandler(this.AsPathBox_TextChanged);
			// 
			// AsPathBox
			// 
			this.AsPathBox.Location = new System.Drawing.Point(124, 35);
			this.AsPathBox.Name = "AsPathBox";
			this.AsPathBox.Size = new System.Drawing.Size(253, 19);
			this.AsPathBox.TabIndex = 3;
			this.AsPathBox.Text = "";
			this.AsPathBox.TextChanged += new System.EventHandler(this.AsPathBox_TextChanged);
			// 
			// canncelBtn
			// 
			this.canncelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.canncelBtn.Location = new System.Drawing.Point(5, 70);
			this.canncelBtn.Name = "canncelBtn";
			this.canncelBtn.TabIndex = 4;
			this.canncelBtn.Text = "キャンセル";
			this.canncelBtn.Click += new System.EventHandler(this.canncelBtn_Click);
			// 
			// AddBtn
			// 
			this.AddBtn.Enabled = false;
			this.AddBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AddBtn.Location = new System.Drawing.Point(304, 69);
			this.AddBtn.Name = "AddBtn";
			this.AddBtn.TabIndex = 5;
			this.AddBtn.Text = "追加";
			this.AddBtn.Click += new System.EventHandler(this.AddBtn_Click);
			// 
			// SelectBtn
			// 
			this.SelectBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SelectBtn.Location = new System.Drawing.Point(222, 70);
			this.SelectBtn.Name = "SelectBtn";
			this.SelectBtn.TabIndex = 6;
			this.SelectBtn.Text = "参照";
			this.SelectBtn.Click += new System.EventHandler(this.SelectBtn_Click);
			// 
			// AddReferenceForm
			// 
			this.AcceptButton = this.AddBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(384, 95);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.SelectBtn,
																		  this.AddBtn,
																		  this.canncelBtn,
																		  this.AsPathBox,
																		  this.AsNameBox,
																		  this.label2,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddReferenceForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "参照を追加します。";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.AddReferenceForm_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		private void AddBtn_Click(object sender, System.EventArgs e)
		{
			// Repeats the check the TextChanged handler makes, because AddBtn is also the
			// AcceptButton; on failure the form stays open.
			if(AsNameBox.Text.Equals("")){
				MessageBox.Show("アセンブリ名を入力してください。",
					"エラー",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return;
			}
			if(AsPathBox.Text.Equals("")){
				MessageBox.Show("アセンブリの存在するパスを入力してください。",
					"エラー",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return;
			}

			// Passes the raw text as typed; the form does not check that the path exists or that
			// the name matches the file.
			addDelegate(AsNameBox.Text, AsPathBox.Text);
			this.Close();
		}

		private void canncelBtn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void SelectBtn_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "Assembly files (*.dll)|*.dll";
			dlg.RestoreDirectory = true;
			dlg.Multiselect = false;

			if(dlg.ShowDialog() == DialogResult.OK){
				//アセンブリが読み込めるか調べて、
				//読み込めない時はいったん終了
				if(dlg.FileNames.Length > 0){
					try{
						// Loading the file is the validity test; an exception shows an error and
						// leaves both boxes unchanged.
						Assembly assembly = Assembly.LoadFrom(dlg.FileNames[0]);
						AsNameBox.Text = assembly.GetName().Name;
					}
					catch(Exception){
						MessageBox.Show("有効なアセンブリではありません。", "アセンブリ読み込みエラー",
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						dlg.Dispose();
						return;
					}
					// The stored path is relative: choosing C:\lib\Foo.dll yields Script\Foo.dll,
					// which matches the copy target built below under the startup folder.
					AsPathBox.Text = @"Script\" + System.IO.Path.GetFileName(dlg.FileNames[0]);
				}
				ShellFileOperation fileOperation = new ShellFileOperation();
				string[] SourceOle = { dlg.FileNames[0] };
				string[] DestOle = {Application.StartupPath + @"\" +
					"Script\\" + System.IO.Path.GetFileName(dlg.FileNames[0])};
				dlg.Dispose();

				//ファイルのソースとディスティネーションが同一なら終了
				if(SourceOle[0].Equals(DestOle[0])){
					return;
				}


				DialogResult result = MessageBox.Show("アセンブリをスクリプトフォルダにコピーしますか？",
					"確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				// Declining the copy keeps the relative Script path in the box, even though the
				// file stays where it was chosen.
				if(result == DialogResult.Yes){
					//アセンブリをコピー
					fileOperation.Operation = ShellFileOperation.FileOperations.FO_COPY;
					fileOperation.OwnerWindow = this.Handle;
					fileOperation.SourceFiles = SourceOle;
					fileOperation.DestFiles = DestOle;
					fileOperation.DoOperation();
				}
			}

		}

		/// <summary>
		/// Wired to both text boxes; AddBtn is enabled only while both are non-empty.
		/// </summary>
		private void AsPathBox_TextChanged(object sender, System.EventArgs e)
		{
			if(AsNameBox.Text.Equals("")){
				AddBtn.Enabled = false;
				return;
			}
			if(AsPathBox.Text.Equals("")){
				AddBtn.Enabled = false;
				return;
			}

			AddBtn.Enabled = true;
		}

		private void AddReferenceForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		
		}
	}
}
