/*
 * Repeats the version check on a System.Timers.Timer until a new release is found, or until the
 * base checker has already shown one. Settings changes reach OnChangeConfig, which updates the
 * interval and turns the timer on or off.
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
	/// <summary>
	/// Summary description for BELREMEXWebTimer.
	/// </summary>
	public class BELREMEXWebTimer:BELREMEXWebChecker
	{
		protected System.Timers.Timer stateCheckTimer=new System.Timers.Timer();
		bool timerStarted=false;

		public BELREMEXWebTimer(App app,ChatForm chatform):base(app,chatform)
		{
			app.Setting.OnUpdatingCheck+=new SettingManager.SettingChangeEvent(OnChangeConfig);
		}

		public void Start(double spanTime)
		{
			try
			{
				stateCheckTimer.Enabled=true;
				// Each Start adds a Run handler and each Stop removes one, so the calls must
				// alternate to keep a single handler.
				stateCheckTimer.Elapsed+=new ElapsedEventHandler(Run);
				stateCheckTimer.Interval=spanTime;
				stateCheckTimer.Start();
				timerStarted=true;
			}
			catch(Exception)
			{
			}
		}
		public void Stop()
		{
			try
			{
				stateCheckTimer.Enabled=false ;
				stateCheckTimer.Stop();
				stateCheckTimer.Elapsed-=new ElapsedEventHandler(Run);
				timerStarted=false;
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread, so UI changes go through ChatViewBox.Invoke, which waits
		/// until AnnounceVersion has written.
		/// </summary>
		private void Run(object sender, ElapsedEventArgs e)//コールバック
		{
			if(versionChecked)
			{
				Stop();
				return;
			}
			string version=CheckVersion();
			if(version!=null)
			{
				ChatViewBox.Invoke(new AnnounceVersionHandler(AnnounceVersion),new object[]{version});
				Stop();
			}
		}

		private delegate void AnnounceVersionHandler(string version);

		private void AnnounceVersion(string version)
		{
				ChatViewBox.Select(ChatViewBox.Text.Length,0);
				ChatViewBox.SelectionFont=app.Setting.ChatFont;
				ChatViewBox.SelectionColor=System.Drawing.Color.FromArgb(app.Setting.UserLogOutColor);
                ChatViewBox.AppendText("\r\n<< BELREMEX "+version+"がリリースされました。>>\r\n");
                ChatViewBox.Select(ChatViewBox.Text.Length,0);
				ChatViewBox.SelectionFont=app.Setting.ChatFont;
				ChatViewBox.SelectionColor=System.Drawing.Color.FromArgb(app.Setting.UserLogOutColor);
				ChatViewBox.AppendText("<< "+app.Setting.BELREMEX_DownloadURI+" >>\r\n");		
		}


		private void OnChangeConfig()//自動アップデートチェックの時間が変更された場合はこの関数が呼ばれる
		{
			//スパンタイムの変更
			stateCheckTimer.Interval=app.Setting.KeywordCheckTime;


			//タイマー使用の切り替え
			if(app.Setting.NewBelremexTimerCheck)
			{
				// When the timer is already running, only the interval changes; otherwise Stop
				// clears any leftover handler before Start adds one.
				if(!timerStarted)
				{
					Stop();
					Start(app.Setting.KeywordCheckTime);
				}
			}
			else
			{
				Stop();
			}
		}
	
	}
}
