/*
 * Find dialog, owned by the form passed in, that sends its text box, case option and up/down
 * choice to a shared FindClass each time the find button is clicked; that button is also the Enter
 * key's accept button. Any change to these inputs first resets the search position.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LogViewer
{
	public class FindForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox FindBox;
		private System.Windows.Forms.Button FindBtn;
		private System.Windows.Forms.Button CanncelBtn;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox MatchCaseCheck;
		private System.Windows.Forms.RadioButton NotRevCheck;
		private System.Windows.Forms.RadioButton RevCheck;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The search state lives here rather than in the form, so its position carries from one
		/// click to the next.
		/// </summary>
		FindClass findClass = null;

		public FindForm(FindClass findClass, Form parentForm)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this.findClass = findClass;
			parentForm.AddOwnedForm ( this );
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FindForm));
			this.label1 = new System.Windows.Forms.Label();
			this.FindBox = new System.Windows.Forms.TextBox();
			this.FindBtn = new System.Windows.Forms.Button();
			this.CanncelBtn = new System.Windows.Forms.Button();
			this.MatchCaseCheck = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.NotRevCheck = new System.Windows.Forms.RadioButton();
			this.RevCheck = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(5, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 18);
			this.label1.TabIndex = 0;
			this.label1.Text = "検索する文字列(&N):";
			// 
			// FindBox
			// 
			this.FindBox.Location = new System.Drawing.Point(133, 16);
			this.FindBox.Name = "FindBox";
			this.FindBox.Size = new System.Drawing.Size(234, 19);
			this.FindBox.TabIndex = 1;
			this.FindBox.Text = "";
			this.FindBox.TextChanged += new System.EventHandler(this.FindBox_TextChanged);
			// 
			// FindBtn
			// 
			this.FindBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.FindBtn.Location = new System.Drawing.Point(377, 15);
			this.FindBtn.Name = "FindBtn";
			this.FindBtn.Size = new System.Drawing.Size(90, 23);
			this.FindBtn.TabIndex = 2;
			this.FindBtn.Text = "次を検索(&F)";
			this.FindBtn.Click += new System.EventHandler(this.FindBtn_Click);
			// 
			// CanncelBtn
			// 
			this.CanncelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CanncelBtn.Location = new System.Drawing.Point(377, 44);
			this.CanncelBtn.Name = "CanncelBtn";
			this.CanncelBtn.Size = new System.Drawing.Size(90, 23);
			this.CanncelBtn.TabIndex = 3;
			this.CanncelBtn.Text = "キャンセル";
			this.CanncelBtn.Click += new System.EventHandler(this.CanncelBtn_Click);
			// 
			// MatchCaseCheck
			// 
			this.MatchCaseCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.MatchCaseCheck.Location = new System.Drawing.Point(8, 71);
			this.MatchCaseCheck.Name = "MatchCaseCheck";
			this.MatchCaseCheck.Size = new System.Drawing.Size(173, 24);
			this.MatchCaseCheck.TabIndex = 4;
			this.MatchCaseCheck.Text = "大文字と小文字を区別する(&C)";
			this.MatchCaseCheck.CheckedChanged += new System.EventHandler(this.MatchCaseCheck_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.NotRevCheck,
																					this.RevCheck});
			this.groupBox1.Location = new System.Drawing.Point(190, 58);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(174, 39);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "検索する方向";
			// 
			// NotRevCheck
			// 
			this.NotRevCheck.Checked = true;
			this.NotRevCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NotRevCheck.Location = new System.Drawing.Point(87, 17);
			this.NotRevCheck.Name = "NotRevCheck";
			this.NotRevCheck.Size = new System.Drawing.Size(71, 17);
			this.NotRevCheck.TabIndex = 1;
			this.NotRevCheck.TabStop = true;
			this.NotRevCheck.Text = "下へ(&D)";
			this.NotRevCheck.CheckedChanged += new System.EventHandler(this.RevCheck_CheckedChanged);
			// 
			// RevCheck
			// 
			this.RevCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.RevCheck.Location = new System.Drawing.Point(11, 17);
			this.RevCheck.Name = "RevCheck";
			this.RevCheck.Size = new System.Drawing.Size(64, 17);
			this.RevCheck.TabIndex = 0;
			this.RevCheck.Text = "上へ(&U)";
			this.RevCheck.CheckedChanged += new System.EventHandler(this.RevCheck_CheckedChanged);
			// 
			// FindForm
			// 
			this.AcceptButton = this.FindBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.CanncelBtn;
			this.ClientSize = new System.Drawing.Size(472, 101);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		   this.groupBox1,
																		   this.MatchCaseCheck,
																		   this.CanncelBtn,
																		   this.FindBtn,
																		   this.FindBox,
																		   this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindForm";
			this.ShowInTaskbar = false;
			this.Text = "検索";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void CanncelBtn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void FindBtn_Click(object sender, System.EventArgs e)
		{
			// RevCheck alone marks upward searching; NotRevCheck starts checked, so reverse is
			// false unless up is picked.
			findClass.Find (FindBox.Text, this.MatchCaseCheck.Checked, this.RevCheck.Checked);
		}

		private void RevCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both direction buttons use this handler, so switching direction restarts the search
			// at position 0 with no end limit.
			findClass.Initialize();	
		}

		private void FindBox_TextChanged(object sender, System.EventArgs e)
		{
			findClass.Initialize();
		}

		private void MatchCaseCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			findClass.Initialize();
		}

	}
}
