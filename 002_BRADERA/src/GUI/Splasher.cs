/*
 * Static helpers for the single splash form held in App.sForm. Both members check IsDisposed
 * first, so calls after the splash has closed do nothing.
 */
using System;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	/// <summary>
	/// 起動中のスプラッシュ(App.sForm)を操作します。状態を最初に設定した時に表示し、
	/// ChatFormの読み込みが終わるとCloseで閉じます。
	/// </summary>
	public class Splasher
	{
		/// <summary>
		/// 起動処理の状態を表示します。閉じた後の設定は何もしません。
		/// </summary>
		static public string Status
		{
			set
			{
				SplashForm form = App.sForm;
				if(form.IsDisposed) return;
				form.StatusLabel.Text = value;
				if(!form.Visible)
				{
					form.Show();
				}
				// メッセージループが回る前なので、その場で描画する(ラベルは別ウインドウ)
				form.Refresh();
				// Update paints each child's pending invalidation at once.
				foreach(Control c in form.Controls) c.Update();
			}
		}

		static public void Close()
		{
			if(!App.sForm.IsDisposed)
			{
				App.sForm.Close();
			}
		}
	}
}
