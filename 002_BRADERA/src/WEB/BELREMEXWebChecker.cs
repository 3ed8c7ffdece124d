/*
 * Checks for a newer release on a separate thread and writes the outcome into the chat view. Check
 * stores the delay and starts the thread. VersionCheck waits if asked, then posts a "checking"
 * line and the result of CheckVersion to the chat form's UI thread. There WriteVersionInfo prints
 * either the new version with its download address or a no-update note.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Timers;
using BRADERA.GUI;
using BRADERA.DOC;

namespace BRADERA.WEB
{
	/// <summary>	/// Summary description for BELREMEXWebChecker.
	/// </summary>
	public class BELREMEXWebChecker:VersionChecker
	{
		protected ChatForm chatform;

		
		protected bool versionChecked=false;

		protected Thread versionRead;
		protected RichTextBox ChatViewBox;
		private NoticeVersion noticeVersion;
		delegate void NoticeVersion(string version);
		MethodInvoker invoker;

		private bool interval=false;
		private int time;

		public BELREMEXWebChecker(App app,ChatForm chatform):base(app)
		{
			this.chatform=chatform;
			ChatViewBox=chatform.ChatViewBox;
			noticeVersion=new NoticeVersion(WriteVersionInfo);
			invoker=new MethodInvoker(WritePreMessage);
		}

		public void Check(bool interval,int time)
		{
			versionRead=new Thread(new ThreadStart(VersionCheck));
			// This is a foreground thread, so the process stays alive until the check finishes,
			// including any delay.
			versionRead.IsBackground=false;
			versionRead.Name="check new version";
			this.interval=interval;
			// time is given in seconds; Check(true, 30) sleeps 30000 ms before checking.
			this.time=time*1000;
			versionRead.Start();
		}

		private void VersionCheck()//コールバック
		{
			try
			{
				if(interval)Thread.Sleep(time);
                chatform.BeginInvoke(invoker);
				// CheckVersion runs here on the worker thread, after the first message has been
				// queued, so the two lines appear in that order and the download does not hold up
				// the UI thread.
				chatform.BeginInvoke(noticeVersion,new object[]{CheckVersion()});
			}
			catch(Exception)
			{
			}
		}

		private void WriteVersionInfo(string version)
		{
			try
			{

				if(version!=null)
				{
					// Moving the caret to the end with an empty selection makes the font and color
					// set next apply only to the appended text.
					ChatViewBox.Select(ChatViewBox.Text.Length,0);
					ChatViewBox.SelectionFont=app.Setting.ChatFont;
					ChatViewBox.SelectionColor=System.Drawing.Color.FromArgb(app.Setting.UserLogOutColor);
                    ChatViewBox.AppendText("\r\n<< BELREMEX "+version+"がリリースされました。>>\r\n");
                    ChatViewBox.Select(ChatViewBox.Text.Length,0);
					ChatViewBox.SelectionFont=app.Setting.ChatFont;
					ChatViewBox.SelectionColor=System.Drawing.Color.FromArgb(app.Setting.UserLogOutColor);
					ChatViewBox.AppendText("<< "+app.Setting.BELREMEX_DownloadURI+" >>\r\n");
				    // Set only after a new version is shown; BELREMEXWebTimer stops on its next tick.
				    versionChecked=true;
				}
				else
				{
					ChatViewBox.Select(ChatViewBox.Text.Length,0);
					ChatViewBox.SelectionFont=app.Setting.ChatFont;
					ChatViewBox.SelectionColor=System.Drawing.Color.FromArgb(app.Setting.UserLogOutColor);
					ChatViewBox.AppendText("\r\n<< 更新は確認できませんでした。 >>\r\n");
				}
			}
			catch(Exception)
			{
			}
		}
		private void WritePreMessage()
		{
			try
			{
				ChatViewBox.Select(ChatViewBox.Text.Length,0);
				ChatViewBox.SelectionFont=app.Setting.ChatFont;
				ChatViewBox.SelectionColor=System.Drawing.Color.FromArgb(app.Setting.UserLogOutColor);
				ChatViewBox.AppendText("\r\n<< ORTAの更新状況を確認しています... >>");
			}
			catch(Exception)
			{
			}

		}

	}
}
