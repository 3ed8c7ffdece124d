/*
 * Tracks one file transfer shown as a row in the transfer form's list and moves that row through
 * its states, with downloads and uploads as the two concrete kinds. RequestTransfer opens the
 * local file and stores the packet serial that the sender returns. After that, queue notices,
 * OnAddTransfer and the TransferFile's completion, interruption and error events drive the row.
 * The completion, interruption, error and queue-start handlers ignore any serial but their own.
 * Events from the transfer side are posted to the form's UI thread with BeginInvoke before they
 * touch the row, and while transferring a one-second timer refreshes progress, throttles the
 * transfer and starts a retry when progress stalls. Each finished, interrupted or failed transfer
 * releases its counter, timer and list entry, then asks the form to start the next one.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Timers;

using BRADERA.Helper;
using BRADERA.PacketProcess;

namespace BRADERA.GUI
{
	// ファイル送受信 操作ステートパターン
	public abstract class TransferState
	{

		/// <summary>
		/// Delegate types used to post work to the form's UI thread with BeginInvoke;
		/// TransferAction carries the packet serial so the handler can tell whether the event
		/// belongs to this transfer.
		/// </summary>
		private delegate void InterruptAsync();
		private delegate void TransferAction(int packetSerial);
		private delegate void TransferStateChange();

		private TransferAction completed;
		private TransferAction interrupted;
		private TransferAction err;
		private TransferStateChange transferStateChange;
		private InterruptAsync interruptAsync;
		private InterruptAsync disConnectAsync;
		private MethodInvoker timerHandler;

		/// <summary>
		/// Timer period in milliseconds; the throttle formulas also use it as a multiplier, on the
		/// speed setting and on sleep seconds.
		/// </summary>
		protected const int IntervalTime = 1000;

		protected System.Timers.Timer stateCheckTimer = new System.Timers.Timer();

		/// <summary>
		/// Total size parsed from sub-item 1; the percent, remaining-time and completed texts are
		/// all computed against it.
		/// </summary>
		protected long fileSize;
		/// <summary>
		/// Received byte count seen at the previous tick; starting at -1 makes the first tick count
		/// as progress and reset the stall counters.
		/// </summary>
		private long oldfileSize = -1;
		/// <summary>
		/// Serial returned by the sender in RequestTransfer; incoming events are compared with it,
		/// and it keys the form's transfer lists.
		/// </summary>
		protected int packetSerial;

		// クライアント
		protected TcpClient transferSocket;

		protected ListViewItem operationItem;

		protected App app;

		// ファイル送信／受信
		protected RqFileData localFileData;
		protected TransferFile transferFile;
		private FileTransferThread ftThread;
		/// <summary>
		/// Queue identifier from OnInitTransferQue; OnTransferQue matches queue updates on this,
		/// not on the packet serial.
		/// </summary>
		private int transferID;

		/// <summary>
		/// Consecutive ticks without progress; retry turns true once this reaches the retry-span
		/// setting, and OnInterrupted reads retry to choose between retrying and stopping.
		/// </summary>
		private int retryCount;
		private bool retry = false;


		public ListViewItem OperationItem
		{
			get{return operationItem;}
			set{operationItem = value;}
		}


		// state初期設定
		public TransferState(ListViewItem operationItem,App app)
		{
			this.app =app;
			this.operationItem = operationItem;

			// イベントハンドラの初期化
			this.completed = new TransferAction(this.OnCompleted);
			this.interrupted = new TransferAction(this.OnInterrupted);
			this.err = new TransferAction(this.OnErr);
			this.transferStateChange = new TransferStateChange(this.OnStateChange);

			this.disConnectAsync = new InterruptAsync(this.DisConnnectTranserAsync);
			this.interruptAsync = new InterruptAsync(this.DoInterruptAsync);

			// Timer ticks arrive on a thread-pool thread; this invoker lets OnTimedEvent run the
			// update on the form's thread.
			timerHandler = new MethodInvoker(OnStateChangeAsync);


			// Convert.ToInt64 throws on non-numeric text, so such a row never gets a state object.
			this.fileSize = System.Convert.ToInt64(OperationItem.SubItems[1].Text);

			// タイマー初期化
			this.stateCheckTimer.Interval = IntervalTime;
			this.stateCheckTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTimedEvent);

			// ハンドル作成
			IntPtr handle = app.FiletransferForm.Handle;
			
		}


		/// <summary>
		/// Hooks the posting wrappers to the TransferFile events; OnAddTransfer calls it once
		/// transferFile is set, and it does nothing while that is null.
		/// </summary>
		protected void AddHandler()
		{
			if(this.transferFile != null)
			{
				this.transferFile.OnCompleted += new TransferFile.TransferActionEventHandler(this.OnCompletedAsync);
				this.transferFile.OnInterrupted += new TransferFile.TransferActionEventHandler(this.OnInterrupedAsync);
				this.transferFile.OnErr += new TransferFile.TransferActionEventHandler(this.OnErrAsync);

			}
		}

		/// <summary>
		/// Posts DoInterruptAsync to the form's thread and returns at once, so the timer path or a
		/// worker can call it.
		/// </summary>
		public void Interrupt()
		{
			app.FiletransferForm.BeginInvoke(this.interruptAsync);
		}

		/// <summary>
		/// Setting the reset event first releases any wait on it, and a null transferFile only
		/// makes this step throw. Then the timer stops, the TransferFile is flagged and the socket
		/// stream is closed. If that close throws, for example with no socket yet, StopTransfer is
		/// called instead; the attached thread is stopped last.
		/// </summary>
		private void DoInterruptAsync()
		{
			try
			{
				this.transferFile.ResetEvent.Set();
			}
			catch(Exception ex){}

			if(this.stateCheckTimer != null)
			{
				this.stateCheckTimer.Stop();
			}

			if(this.transferFile != null)
			{
				this.transferFile.Interrupted = true;

			}

			try
			{
				transferSocket.GetStream().Close();
			}
			catch(Exception ex)
			{
				ThreadAbort();
			}

			if(ftThread !=null)
			{
				this.ftThread.Stop();
			}

		}

		/// <summary>
		/// Posts the disconnect to the form's thread; the row goes back to waiting with its status
		/// cleared, and the timer and counters are left alone.
		/// </summary>
		public void DisConnnectTranser()
		{
			app.FiletransferForm.BeginInvoke(this.disConnectAsync);
		}

		private void DisConnnectTranserAsync()
		{
			if(this.transferSocket != null)
			{
				try
				{
					transferSocket.GetStream().Close();

				}
				catch(Exception ex){}
			}
			try
			{
				this.operationItem.SubItems[2].Text = " ";
			}
			catch(Exception ex){}

			this.StateToWaiting();
		}

		/// <summary>
		/// BeginInvoke then EndInvoke blocks the transfer side until OnCompleted has finished on
		/// the UI thread; the lock keeps completion, interruption and error notices from
		/// overlapping.
		/// </summary>
		private void OnCompletedAsync(int packetSerial)
		{
			lock(this)
			{
				IAsyncResult res=
					app.FiletransferForm.BeginInvoke(this.completed,
					new object[]{packetSerial});
				app.FiletransferForm.EndInvoke(res);
			}
		}

		/// <summary>
		/// Same pattern as completion: the caller waits until OnInterrupted has run on the UI
		/// thread.
		/// </summary>
		private void OnInterrupedAsync(int packetSerial)
		{
			lock(this)
			{
				IAsyncResult res=
					app.FiletransferForm.BeginInvoke(this.interrupted,
					new object[]{packetSerial});
				operationItem.ListView.EndInvoke(res);
				
			}
		}

		/// <summary>
		/// Errors are posted without EndInvoke, so the caller does not wait for OnErr.
		/// </summary>
		private void OnErrAsync(int packetSerial)
		{
			lock(this)
			{
				app.FiletransferForm.BeginInvoke(this.err,
					new object[]{packetSerial});
			}
		}

		/// <summary>
		/// Acts only on this transfer's serial; OnTaskFailed then marks the row failed, removes it
		/// and starts the next transfer.
		/// </summary>
		private void OnTaskFailedAync(int packetSerial)
		{
			lock(this)
			{
				if(this.packetSerial == packetSerial)
				{
					OnTaskFailed();
				}
			}
		}

		/// <summary>
		/// Runs every IntervalTime ms on a timer thread and only posts the update, so the ListView
		/// is touched on the form's thread alone.
		/// </summary>
		private void OnTimedEvent(Object source, ElapsedEventArgs e)
		{
			((FileTransferForm)app.FiletransferForm).BeginInvoke(this.timerHandler,null);
		}

		/// <summary>
		/// Order matters: the stream closes before ChangeFileName moves the file, and Dispose stops
		/// the timer and drops the list entry before NextTransfer starts another transfer. When the
		/// list-delete setting is on, the row is removed last, after the completed state has been
		/// applied.
		/// </summary>
		protected virtual void OnCompleted(int packetSerial)
		{
			
			if (packetSerial != this.packetSerial)
				return;

			// ストリームを閉じる
			if(localFileData.LocalFileStream != null)
			{
				localFileData.LocalFileStream.Close();
			}


			//ファイル名の変更の試行
			this.ChangeFileName();

			//状態変更
			this.StateToComplete();
			// Lowers the form's running count, which the throttle divides the speed limit by.
			this.ReduceCount();

			this.Dispose();

			if(app.Setting.PlaySoundCheck && app.Setting.TransferCompSoundCheck)
			{

				// Plays only when both the sound setting and the completion-sound setting are on;
				// the file sits under the application's start-up folder.
				Win32API.PLAYSOUND.PlayAsync(Application.StartupPath + "\\Sound\\Complete_Transfer.wav");
			}
			
			this.NextTransfer();

			if(app.Setting.FileListDeleteCheck)
				{
					try
					{
						this.operationItem.Remove();
					}
						catch(Exception ex){}
				}

		}

		/// <summary>
		/// OnStateChange sets the retry flag after a stall, and only then is the row's retry count
		/// compared with the limit.
		/// </summary>
		protected virtual void OnInterrupted(int packetSerial)
		{

			if (packetSerial != this.packetSerial)
				return;

			// ストリームを閉じる
			if(localFileData.LocalFileStream != null)
			{
				localFileData.LocalFileStream.Close();
			}

			if(this.retry)
			{
				// Sub-item 6 holds the retries used so far; with RetryCount 3, values 0 to 2 retry
				// again and 3 stops with the over-limit text.
				int retryCount = System.Convert.ToInt32(this.operationItem.SubItems[6].Text);
				if(retryCount >= app.Setting.RetryCount)
				{
					this.operationItem.SubItems[2].Text = "再試行回数オーバー";
					this.StateToNone();

				}
				else
				{
					// The row goes back to waiting with the resume label in sub-item 9, so a later
					// RequestTransfer passes true as the write mode, and the retry count goes up
					// by one. A waiting upload row also asks the server for the user list.
					this.StateToWaiting();
					stateCheckTimer.Stop();
					this.operationItem.SubItems[2].Text = "再試行中...";
					this.operationItem.SubItems[9].Text = "レジューム";
					this.operationItem.SubItems[6].Text = (retryCount + 1).ToString();
					if(this.operationItem.ImageIndex == (int)SupportClass.ImageDefine.UP_WAITING)
					{
						app.UserSender.RequestUserList();
					}

				}

			}
			else
			{
				// Without a stall-triggered retry, an interruption leaves the row in the none
				// state.
				this.StateToNone();

			}


			this.ReduceCount();

			this.Dispose();

			this.NextTransfer();

		}

		/// <summary>
		/// Errors skip the stream close and the rename; the row is marked failed and the next
		/// transfer starts.
		/// </summary>
		protected virtual void OnErr(int packetSerial)
		{
			if (packetSerial != this.packetSerial)
				return;

			this.StateToFailed();

			this.ReduceCount();
			this.Dispose();

			this.NextTransfer();

		}

		/// <summary>
		/// Called when the transfer is queued: keeps the socket and queue id for later and shows
		/// the queue position, e.g. position 3 as 順番待ち:3.
		/// </summary>
		public void OnInitTransferQue(int packetSerial, int waitingNumber,TcpClient transferSocket,int transferID)
		{
			if (this.packetSerial == packetSerial)
			{

				this.transferSocket = transferSocket;

				this.transferID = transferID;

				try
				{
					this.operationItem.SubItems[2].Text = "順番待ち:"+ waitingNumber.ToString();
				}
				catch(Exception ex){}

				this.StateToTransferQue();
				// AddTransferList skips a serial already registered, so the AddFTThead call does
				// not add this transfer twice.
				this.AddTransferList();
			}
		}

		public void OnTransferQue(int transferID,int waitingNumber)
		{

			if (this.transferID == transferID)
			{
				try
				{
					this.operationItem.SubItems[2].Text = "順番待ち:"+  waitingNumber.ToString();
				}
				catch(Exception ex){}
			}
		}

		/// <summary>
		/// No serial check here; it binds the TransferFile and socket, hooks its events and counts
		/// it before starting the timer, because every tick reads transferFile.
		/// </summary>
		public void OnAddTransfer(int packetSerial,TransferFile transferFile,TcpClient transferSocket)
		{
			this.transferFile =  transferFile;
			this.transferSocket = transferSocket;
			this.AddHandler();
			this.AddCount();
			this.StateToTransferring();
			this.stateCheckTimer.Enabled = true;

		}

		// 状態変更
		private void OnStateChangeAsync()
		{
			this.OnStateChange();
		}

		/// <summary>
		/// One tick runs stall detection, then writes progress, elapsed time, speed and remaining
		/// time to sub-items 2 to 5 and applies the throttle. Any exception, such as transferFile
		/// still being null, silently ends the rest of the tick.
		/// </summary>
		protected virtual void OnStateChange()
		{
			try
			{

				// Bytes done so far, including a resumed part; a 10000-byte file with 4000
				// remaining gives 6000.
				long receivedLength = this.fileSize - transferFile.RemainSize;

				if(app.Setting.RetrySpanCheck)
				{
					// A tick with the same count as the one before counts as a stall; with
					// RetrySpan 5, the fifth such tick in a row (about five seconds) sets retry.
					if(oldfileSize == receivedLength)
					{
						retryCount ++;

						if(retryCount >= app.Setting.RetrySpan)
						{
							retry = true;

							// An upload that is still transferring is interrupted here only once
							// sub-item 6 reaches the retry limit. Below the limit, only the retry
							// texts change and the user list is requested. Every other state is
							// interrupted, and OnInterrupted then decides on the retry.
							if(operationItem.ImageIndex == (int)SupportClass.ImageDefine.UP_TRANSFERRING)
							{

								int retryCount = System.Convert.ToInt32(this.operationItem.SubItems[6].Text);
								if(retryCount >= app.Setting.RetryCount)
								{
									this.Interrupt();
								}
								else
								{
									this.operationItem.SubItems[2].Text = "再試行中...";
									this.operationItem.SubItems[9].Text = " ";
									this.operationItem.SubItems[6].Text = (retryCount + 1).ToString();
									app.UserSender.RequestUserList();
								}
							}
							else
							{
								this.Interrupt();
							}
						}
					}
					else
					{
						// Progress was seen: remember the new count and clear the stall counter
						// and the retry flag.
						oldfileSize = receivedLength;
						retryCount = 0;
						retry = false;
					}
				}

				// P0 gives a whole percentage, e.g. 6000 of 10000 shows 6000 with 60 percent in
				// brackets; a zero fileSize yields an infinite or NaN ratio rather than an
				// exception.
				string per = ((double)receivedLength/(double)fileSize).ToString("P0");
				this.operationItem.SubItems[2].Text = receivedLength.ToString() + " (" + per + ")" ;				

				// Time since the TransferFile started, rebuilt without milliseconds so sub-item 4
				// shows whole seconds.
				TimeSpan reciveSeconds = DateTime.Now - transferFile.StartTime;
				reciveSeconds = new TimeSpan(reciveSeconds.Days,reciveSeconds.Hours,
					reciveSeconds.Minutes,reciveSeconds.Seconds);
				
				this.operationItem.SubItems[4].Text = reciveSeconds.ToString();


				// 転送された容量
				long length = this.transferFile.InitialRemainSize - transferFile.RemainSize;

				// 転送スピード [KB/s]
				decimal transferSpeed = (decimal)1.0;

				// Speed counts only bytes moved in this session (InitialRemainSize minus
				// RemainSize), so a resumed part does not inflate it. It stays 1.0 until a whole
				// second has passed; 30000 bytes in 10 s gives 3000.0.
				if(reciveSeconds.TotalSeconds > 0.0)
				{
					transferSpeed = decimal.Round((decimal)(length/reciveSeconds.TotalSeconds),1);

				}

				string speed = SupportClass.TransferSpeedToString(transferSpeed);

				this.operationItem.SubItems[3].Text = speed;

				// The throttle gets the same session bytes and truncated seconds as the speed
				// figure.
				this.DoTransferRestriction(reciveSeconds.TotalSeconds,length);

				// 終了予定時間
				long Restseconds = (long)(this.transferFile.RemainSize/transferSpeed);
				// Remaining seconds are RemainSize over speed, truncated; 60000 left at 3000.0
				// gives 20, shown as 00:00:20. A zero speed makes the decimal division throw, and
				// the catch leaves sub-item 5 as it was.
				TimeSpan rest = TimeSpan.FromSeconds(Restseconds);

				this.operationItem.SubItems[5].Text = rest.ToString();
			}
			catch(Exception ex){}
		}

		/// <summary>
		/// Removing a new delegate with the same target and method unhooks the handler added in the
		/// constructor, since delegates compare that way.
		/// </summary>
		public virtual void Dispose()
		{
			try
			{
				if(this.stateCheckTimer != null)
				{
					this.stateCheckTimer.Stop();
					this.stateCheckTimer.Elapsed -= new System.Timers.ElapsedEventHandler(this.OnTimedEvent);
				}
			}
			catch(Exception ex){}
		}


				/// <summary>
				/// Called on every tick to set or clear the TransferFile's pause signal for the
				/// speed limit.
				/// </summary>
				protected abstract void DoTransferRestriction(double reciveSeconds,long receivedLength);

		/// <summary>
		/// Maps the mode text in sub-item 9 to the write-mode flag: empty text, the resume label
		/// and any unknown text give true; the overwrite label and a single space give false.
		/// </summary>
		protected bool PraseToWriteMode(string prase)
		{
			switch(prase)
			{
				case "" : 
					return true;
				case "レジューム" : 
					return true;
				case "上書き" : 
					return false;
				case " " : 
					return false;
				default : 
					return true;
			}

		}


		/// <summary>
		/// Deletes the local file only when the row's image index is below 6 and the file is empty.
		/// In every other case the stream is closed and the thrown exception is swallowed, so the
		/// file stays.
		/// </summary>
		public void FileDelete()
		{
			try
			{
				if (operationItem.ImageIndex >= 6)
				{
					localFileData.LocalFileStream.Close();
					throw new ApplicationException("アップロードファイルの削除不可エラー");
				}

				if(localFileData.LocalFileInfo.Length > 0)
				{
					localFileData.LocalFileStream.Close();
					throw new ApplicationException("0バイト以上のファイル削除不可エラー");
				}

				localFileData.LocalFileStream.Close();

				File.Delete(localFileData.LocalFileInfo.FullName);

			}
			catch(Exception ex){}
		}

		/// <summary>
		/// Asks the TransferFile to stop; does nothing before OnAddTransfer has bound one.
		/// </summary>
		public void ThreadAbort()
		{
			if( transferFile != null)
			{
				this.transferFile.StopTransfer();
			}

		}

		/// <summary>
		/// Keeps the thread so DoInterruptAsync can stop it, and registers the transfer in the
		/// form's list.
		/// </summary>
		public void AddFTThead(FileTransferThread ftThread)
		{
			this.ftThread = ftThread;
			this.AddTransferList();
		}

		/// <summary>
		/// Each StateTo method sets the row's icon, and in some cases its texts, for one stage; the
		/// concrete classes pick the download or upload images.
		/// </summary>
		protected abstract void StateToWaiting();

		protected abstract void StateToTransferQue();

		protected abstract void StateToComplete();
		

		protected abstract void StateToTransferring();

		protected abstract void StateToNone();

		protected abstract void StateToFailed();

		protected abstract void ReduceCount();

		protected abstract void AddCount();

		protected abstract void ChangeFileName();

		protected abstract void NextTransfer();

		/// <summary>
		/// Returns the packet serial of the started request, or -1 when the local file cannot be
		/// opened or the request throws.
		/// </summary>
		public abstract int RequestTransfer();

		protected abstract void AddTransferList();

		protected abstract void OnTaskFailed();

	}

	//  ここから　ダウンロード処理
	public class DownloadState : TransferState
	{

		// ファイル送信ファイル名
		private string finalLocalFileName = string.Empty;

		public DownloadState(ListViewItem operationItem,App app)
			:base(operationItem, app)
		{
		}

		/// <summary>
		/// Sub-items 7 and 8 go to OpenLocalDLFile, sub-item 7 also goes to DownLoadFile, and the
		/// write mode comes from sub-item 9. The serial is stored before it is returned so that
		/// later events match. If the file cannot be opened, the row is removed.
		/// </summary>
		public override int RequestTransfer()
		{
			try
			{
				RqFileData LocalFileData = new RqFileData();

				if(LocalFileData.OpenLocalDLFile(operationItem.SubItems[7].Text,operationItem.SubItems[8].Text,this.PraseToWriteMode(operationItem.SubItems[9].Text)))
				{
					this.localFileData = LocalFileData;
					return this.packetSerial = app.FileSender.DownLoadFile(operationItem.SubItems[7].Text,LocalFileData,true);
				}

				this.Dispose();
				try
				{
					this.operationItem.Remove();
				}
				catch(Exception ex){}
				return -1;
			}
			catch(Exception ex)
			{}
			
			return -1;
		}

		/// <summary>
		/// Marks the row failed, removes it and moves on; an exception partway through skips the
		/// remaining steps.
		/// </summary>
		protected override void OnTaskFailed()
		{
			try
			{
				this.operationItem.ImageIndex = (int)SupportClass.ImageDefine.DL_UNKNOWNERROR;
				operationItem.SubItems[2].Text = " ";
				this.Dispose();
				operationItem.Remove();
				this.NextTransfer();

			}
			catch(Exception ex){}

		}

		/// <summary>
		/// Splits the download limit evenly over the running downloads and pauses this one while it
		/// is ahead of its share.
		/// </summary>
		protected override void DoTransferRestriction(double reciveSeconds,long receivedLength)
		{
			try
			{

				if(app.Setting.DownSpeedCheck)
				{
					//ダウンロードスピードから、各スレッドの送信間隔を定める
					int interval = -1;
					if(((FileTransferForm)operationItem.ListView.Parent).DownLoadingCount > 0)
					{
						// DownSpeed 100 with 2 downloads gives 100 * 1000 / 2 = 50000 bytes per
						// second; with no running downloads it stays -1.
						interval = app.Setting.DownSpeed * IntervalTime /((FileTransferForm)operationItem.ListView.Parent).DownLoadingCount;
					}


					// n秒休止させる
					long sleep = (long)decimal.Round((decimal)((double)receivedLength/(double)interval - reciveSeconds),0);

					// Sleep is the number of seconds ahead of schedule, rounded half to even.
					// 600000 bytes at 50000 a second should take 12 s, so after 10 s it is 2 and
					// the pause is 2000 ms. An interval of -1 gives a negative value, and the
					// transfer is released.
					if(sleep > 0)
					{
						this.transferFile.ResetEvent.Reset();
						this.transferFile.SleepTime = ((int)sleep) * IntervalTime;

					}
					else
					{
						this.transferFile.ResetEvent.Set();
						this.transferFile.SleepTime = -1;

					}
				}
				else
				{
					// With the limit off, the signal is released and the sleep time cleared on
					// every tick.
					this.transferFile.ResetEvent.Set();
					this.transferFile.SleepTime = -1;

				}
			}
			catch(Exception ex){}
		}



		/// <summary>
		/// Counted in OnAddTransfer; the throttle divides the limit by this count.
		/// </summary>
		protected override void AddCount()
		{
			app.FiletransferForm.DownLoadingCount ++;

		}

		protected override void ReduceCount()
		{
			try
			{
				app.FiletransferForm.DownLoadingCount --;

			}
			catch(Exception ex){}

		}

		/// <summary>
		/// Only downloads show a queued icon; the upload version does nothing.
		/// </summary>
		protected override void StateToTransferQue()
		{
			try
			{
				operationItem.ImageIndex = (int)SupportClass.ImageDefine.DL_TRANSFERQUE;
			}
			catch(Exception ex){}

		}

		protected override void StateToWaiting()
		{
			try
			{

				this.operationItem.ImageIndex = (int)SupportClass.ImageDefine.DL_WAITING;
			}
			catch(Exception ex){}

		}
		protected override void StateToNone()
		{
			try
			{
				this.operationItem.ImageIndex = (int)SupportClass.ImageDefine.DL_NONE;
			}
			catch(Exception ex){}

		}

		protected override void StateToFailed()
		{
			try
			{
				this.operationItem.ImageIndex = (int)SupportClass.ImageDefine.DL_UNKNOWNERROR;
				operationItem.SubItems[2].Text = " ";
			}
			catch(Exception ex){}

		}
		/// <summary>
		/// BeginUpdate and EndUpdate group the changes into one repaint; the row shows full size at
		/// 100% and zero time remaining.
		/// </summary>
		protected override void StateToComplete()
		{
			try
			{
				this.operationItem.ListView.BeginUpdate();
				this.operationItem.ImageIndex = (int)SupportClass.ImageDefine.DL_COMPLETED;
				this.operationItem.SubItems[2].Text = this.fileSize.ToString() + string.Format("(100%)");
				this.operationItem.SubItems[5].Text = "00:00:00";
				this.operationItem.ListView.EndUpdate();
			}
			catch(Exception ex){}
		}

		protected override void StateToTransferring()
		{
			try
			{
				this.operationItem.ImageIndex = (int)SupportClass.ImageDefine.DL_TRANSFERRING;

			}catch(Exception ex){}

		}

		/// <summary>
		/// Skips a serial already registered, since both OnInitTransferQue and AddFTThead call
		/// this.
		/// </summary>
		protected override void AddTransferList()
		{
			try
			{
				if(app.FiletransferForm.DownLoading[packetSerial] == null)
					app.FiletransferForm.AddDownLoadingList(this.packetSerial,this);
			}
			catch(Exception ex){}
		}

		/// <summary>
		/// Drops the last four characters of the working file name, then moves the file to that
		/// name. While the move fails because that name is taken, it tries name[1].ext, name[2].ext
		/// and so on. For example, "song.mp3" is tried first, then "song[1].mp3". Any other failure
		/// leaves the working file as it is. Only the numbered case updates the list item's text.
		/// </summary>
		protected override void ChangeFileName()
		{

			// File.Move cannot move a file that an open handle holds, so the stream is closed
			// first; errors while closing are ignored.
			try
			{
				this.localFileData.LocalFileStream.Close();
			}
			catch{}
			
			int fileCount = 0;
			string localFileName = this.localFileData.LocalFileInfo.FullName.Remove(this.localFileData.LocalFileInfo.FullName.Length - 4 ,4);
			// Split so that the counter goes between the name and the extension: directory C:\dl,
			// name song, extension .mp3.
			string dirName = Path.GetDirectoryName(localFileName);
			string fileName = Path.GetFileNameWithoutExtension(localFileName);
			string extName = Path.GetExtension(localFileName);
			string newFileName = "";

			while(true)
			{
				// Built on every pass but used only from the second pass on.
				newFileName = dirName + "\\" + fileName + "[" + fileCount + "]" + extName;
				try
				{
					if(fileCount < 1)
					{
						// fileCount が0の場合には元のファイルネームにする

						File.Move(this.localFileData.LocalFileInfo.FullName,localFileName);
						this.finalLocalFileName = localFileName;

					}
					else
					{
						// fileCount が0以上の場合には、ファイル名の後にカウント数を入れる

						File.Move(this.localFileData.LocalFileInfo.FullName,newFileName);
						// Only the numbered case renames the row, so the list shows the name
						// actually used, e.g. song[1].mp3.
						operationItem.Text = fileName + "[" + fileCount + "]" + extName;
						this.finalLocalFileName = newFileName;
					}
				}
				catch
				{
					// 変更先が既にある時だけ、カウントを増やして次を試行する
					string takenName = fileCount < 1 ? localFileName : newFileName;
					// Both a file and a directory with that name block File.Move, so either one
					// counts as taken.
					if(!File.Exists(takenName) && !Directory.Exists(takenName))
						break;
					fileCount++;
					continue;
				}

				// Reached only after a move has succeeded.
				break;
			}
		}

		protected override void NextTransfer()
		{
			app.FiletransferForm.NextTransfer();
		}

		/// <summary>
		/// Drops the form's download entry for this serial before the base stops the timer.
		/// </summary>
		public override void Dispose()
		{
			try
			{
				app.FiletransferForm.DownLoading.Remove(this.packetSerial);
			}
			catch(Exception ex){}

			base.Dispose();
		}

		/// <summary>
		/// Raises the script event after the base handling; an exception from either is swallowed,
		/// so the UI-thread call returns normally.
		/// </summary>
		protected override void OnCompleted(int packetSerial)
		{
			try
			{
				base.OnCompleted(packetSerial);

				this.app.Eventchannel.OnFTDownCompleted(new BRADERA.Script.TransferItem(this.operationItem,this.app));
			}
			catch(Exception ex){}
		}

		protected override void OnInterrupted(int packetSerial)
		{
			try
			{
				base.OnInterrupted(packetSerial);

				this.app.Eventchannel.OnFTDownInterrupted(new BRADERA.Script.TransferItem(this.operationItem,this.app));
			}
			catch(Exception ex){}
		}

		protected override void OnErr(int packetSerial)
		{
			try
			{
				base.OnErr(packetSerial);

				this.app.Eventchannel.OnFTDownError(new BRADERA.Script.TransferItem(this.operationItem,this.app));
			}
			catch(Exception ex){}
		}

	}

	//  ここから　アップロード処理
	public class UPLoadState : TransferState
	{
		public UPLoadState(ListViewItem operationItem,App app)
			:base(operationItem, app)
		{
		}

		/// <summary>
		/// The row text becomes UpName and sub-item 7 is opened as the local file. Sub-item 8 is
		/// sent with each '/' replaced by ':', e.g. a/b becomes a:b, and the write mode comes from
		/// sub-item 9.
		/// </summary>
		public override int RequestTransfer()
		{
			try
			{
				RqFileData LocalFileData = new RqFileData();
				LocalFileData.UpName = operationItem.Text;
				if(LocalFileData.OpenLocalUPFile(operationItem.SubItems[7].Text))
				{
					this.localFileData = LocalFileData;
					return this.packetSerial = app.FileSender.UploadFile(operationItem.SubItems[8].Text.Replace("/",":"),LocalFileData,this.PraseToWriteMode(operationItem.SubItems[9].Text), true);
				}

				this.Dispose();
				try
				{
					this.operationItem.Remove();
				}
				catch(Exception ex){}
				return -1;

			}
			catch(Exception ex){}
			
			return -1;
		}

		protected override void OnTaskFailed()
		{
			try
			{
				operationItem.ImageIndex = (int)SupportClass.ImageDefine.UP_UNKNOWNERROR;
				operationItem.SubItems[2].Text = " ";
				this.Dispose();
				operationItem.Remove();
				this.NextTransfer();
				
			}
			catch(Exception ex){}
		
		}

		/// <summary>
		/// Same share-and-pause rule as downloads, using the upload limit and the running-upload
		/// count.
		/// </summary>
		protected override void DoTransferRestriction(double reciveSeconds,long receivedLength)
		{
			try
			{
				if(app.Setting.UpSpeedCheck)
				{
					//アップロードスピードから、各スレッドの送信間隔を定める
					int interval = -1;
					if(((FileTransferForm)operationItem.ListView.Parent).UPLoadingCount > 0)
					{
						interval = app.Setting.UpSpeed * IntervalTime /((FileTransferForm)operationItem.ListView.Parent).UPLoadingCount;
					}


					// n秒休止させる
					long sleep = (long)decimal.Round((decimal)((double)receivedLength/(double)interval - reciveSeconds),0);

					if(sleep > 0)
					{
						this.transferFile.ResetEvent.Reset();
						this.transferFile.SleepTime = ((int)sleep) * IntervalTime;

					}
					else
					{
						this.transferFile.ResetEvent.Set();
						this.transferFile.SleepTime = -1;

					}
				}
				else
				{
					this.transferFile.ResetEvent.Set();
					this.transferFile.SleepTime = -1;

				}
			}
			catch(Exception ex){}
		}



		protected override void AddCount()
		{
			app.FiletransferForm.UPLoadingCount ++;

		}

		protected override void ReduceCount()
		{
			try
			{

				app.FiletransferForm.UPLoadingCount --;

			}
			catch(Exception ex){}

		}

		/// <summary>
		/// Queued uploads keep their current icon.
		/// </summary>
		protected override void StateToTransferQue()
		{

		}

		protected override void StateToWaiting()
		{
			try
			{

				this.operationItem.ImageIndex = (int)SupportClass.ImageDefine.UP_WAITING;
			}
			catch(Exception ex){}

		}
		/// <summary>
		/// Also clears the status and puts the resume label in sub-item 9, so the next
		/// RequestTransfer passes true as the write mode.
		/// </summary>
		protected override void StateToNone()
		{
			try
			{
				this.operationItem.ImageIndex = (int)SupportClass.ImageDefine.UP_NONE;
				operationItem.SubItems[2].Text = " ";
				operationItem.SubItems[9].Text = "レジューム";
			}
			catch(Exception ex){}

		}

		protected override void StateToFailed()
		{
			try
			{
				this.operationItem.ImageIndex = (int)SupportClass.ImageDefine.UP_UNKNOWNERROR;
				operationItem.SubItems[2].Text = " ";

			}
			catch(Exception ex){}

		}
		protected override void StateToComplete()
		{
			try
			{
				this.operationItem.ListView.BeginUpdate();
				this.operationItem.ImageIndex = (int)SupportClass.ImageDefine.UP_COMPLETED;
				this.operationItem.SubItems[2].Text = this.fileSize.ToString() + string.Format("(100%)");
				this.operationItem.SubItems[5].Text = "00:00:00";
				this.operationItem.ListView.EndUpdate();
			}
			catch(Exception ex){}
		}

		protected override void StateToTransferring()
		{
			try
			{
				this.operationItem.ImageIndex = (int)SupportClass.ImageDefine.UP_TRANSFERRING;

			}catch(Exception ex){}

		}

		protected override void AddTransferList()
		{
			try
			{
				if(app.FiletransferForm.UPLoading[packetSerial] == null)
					app.FiletransferForm.AddUPLoadingList(this.packetSerial,this);
			}
			catch(Exception ex){}
		}

		/// <summary>
		/// Uploads leave the local file's name unchanged.
		/// </summary>
		protected override void ChangeFileName()
		{
		}

		protected override void NextTransfer()
		{
			app.FiletransferForm.NextTransfer();
		}

		/// <summary>
		/// Drops the form's upload entry before the base stops the timer.
		/// </summary>
		public override void Dispose()
		{
			try
			{
				app.FiletransferForm.UPLoading.Remove(this.packetSerial);
			}
			catch(Exception ex){}

			base.Dispose();
		}

		protected override void OnCompleted(int packetSerial)
		{
			try
			{
				base.OnCompleted(packetSerial);

				this.app.Eventchannel.OnFTUpCompleted(new BRADERA.Script.TransferItem(this.operationItem,this.app));
			}
			catch(Exception ex){}

		}

		protected override void OnInterrupted(int packetSerial)
		{
			try
			{
				base.OnInterrupted(packetSerial);

				this.app.Eventchannel.OnFTUpInterrupted(new BRADERA.Script.TransferItem(this.operationItem,this.app));
			}
			catch(Exception ex){}
		}
		protected override void OnErr(int packetSerial)
		{
			try
			{
				base.OnErr(packetSerial);

				this.app.Eventchannel.OnFTUpError(new BRADERA.Script.TransferItem(this.operationItem,this.app));
			}
			catch(Exception ex){}
		}

	}
}
