/*
 * Receives events that EventChannel and App raise and turns each into a window or message on the
 * form passed to the constructor. Each On… handler packs its arguments into an object array and
 * hands it, with a prebuilt delegate, to control.BeginInvoke, so the matching Show… method runs
 * later on the thread that owns the form. Settings in app.Setting decide several things: whether
 * sounds play, whether private messages are refused, grouped per socket into chat windows,
 * auto-answered or logged, and whether private chat invites are declined at once. A System.Timers
 * timer, started and stopped on connection changes, requests the user list at a fixed interval
 * while connected.
 */
namespace BRADERA.GUI
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using System.Drawing.Imaging;
	using System.Threading;
	using System.Timers;

	using BRADERA.PacketProcess;

	

	public class GeneralEventHandler
	{
		
		/// <summary>
		/// Delegates built once in the constructor and reused on every event; each signature must
		/// match the Object[] its handler passes, or the invoke fails when it runs.
		/// </summary>
		private ShowStringInfoDelegate showAdminMsg;
		private ShowStringInfoDelegate showUserInfo;
		private ShowAgreeDelegate showAgree;
		private ShowPMDelegate showPM;
		private ShowFileAttribute showFileAttribute;
		private ShowPCInvitedDelegate showPCInvitedDelegate;
		private ShowAccountInfoDelegate showAccount;
		private TaskFailedDelegate taskFailedDelegate;

		/// <summary>
		/// The form whose thread runs every Show… method; ShowAgreement also casts it to ChatForm.
		/// </summary>
		private Control control;
		private App app;

		private ShowMessage showMessage;

		protected int IntervalTime
		{
			get
			{
				// The setting is in minutes; multiplying by 1000 and 60 gives milliseconds, so 5
				// becomes 300000.
				return app.Setting.ActiveIntervalTime * 1000 * 60;
			}
		}
		/// <summary>
		/// Raises Elapsed on a thread-pool thread, not the form's thread, and keeps repeating until
		/// stopped.
		/// </summary>
		protected System.Timers.Timer ContinueConnectTimer = new System.Timers.Timer();

		public GeneralEventHandler(Form control, App app)
		{
			this.control = control;
			this.app = app;

			// Subscriptions are not removed anywhere in this class.
			app.Eventchannel.AdminMessage +=new BRADERA.PacketProcess.EventChannel.AdminMessageEvent(OnAdminMessage);
			app.Eventchannel.Message +=new BRADERA.PacketProcess.EventChannel.MessageEvent(OnPM);
			app.Eventchannel.UserInfo +=new BRADERA.PacketProcess.EventChannel.UserInfoEvent(OnUserInfo);
			app.Eventchannel.Agreement +=new BRADERA.PacketProcess.EventChannel.AgreementEvent(OnAgreement);
			app.Eventchannel.FileInfo +=new BRADERA.PacketProcess.EventChannel.FileInfoEvent(OnFileInfo);
			app.Eventchannel.PrivateChatInvite +=new BRADERA.PacketProcess.EventChannel.PrivateChatInviteEvent(OnPrivateChatInvited);
			app.Eventchannel.AccountInfo += new BRADERA.PacketProcess.EventChannel.AccountInfoEvent(OnAccountInfo);
			app.ConnectionStateChange +=new App.ConnectionChangeEvent(OnConnectionChanged);
			app.Eventchannel.TaskFailed +=new BRADERA.PacketProcess.EventChannel.TaskEvent(OnTaskFailed);
			
			
			// Each delegate wraps the method that BeginInvoke will run for the matching event.
			this.taskFailedDelegate = new TaskFailedDelegate(this.TaskFailed);
			this.showMessage = new ShowMessage(this.ShowMessageAsync);
			this.showAgree = new ShowAgreeDelegate(this.ShowAgreement);
			this.showAdminMsg = new ShowStringInfoDelegate(this.ShowAdminMsg);
			this.showPM = new ShowPMDelegate(this.ShowPM);
			this.showUserInfo = new ShowStringInfoDelegate(this.ShowUserInfo);
			this.showFileAttribute = new ShowFileAttribute(this.ShowFilePropaty);
			this.showPCInvitedDelegate = new ShowPCInvitedDelegate(ShowPCInvited);
			this.showAccount = new ShowAccountInfoDelegate(this.ShowAccountInfo);

			// The interval is read once here, so a later change to ActiveIntervalTime does not
			// reach the timer until a new handler is built.
			this.ContinueConnectTimer.Interval = IntervalTime;
			this.ContinueConnectTimer.Elapsed +=new ElapsedEventHandler(OnTimedEvent);
		}

		#region EventChannel events
		protected virtual void OnAdminMessage(string Msg)
		{
			try
			{
				// BeginInvoke queues the call and returns at once; any exception it throws, such
				// as when the form's handle is gone, is swallowed so the raising code keeps
				// running.
				this.control.BeginInvoke(this.showAdminMsg, new Object[]{Msg});
			}catch(Exception){}
		}

		protected virtual void OnPM(int sock, string nick, string Msg)
		{
			try
			{
				this.control.BeginInvoke(this.showPM, new Object[]{sock, nick, Msg, this.app});
			}catch(Exception){}
		}

		protected virtual void OnUserInfo(int sock, string info)
		{
			try
			{
				this.control.BeginInvoke(this.showUserInfo, new Object[]{info});
			}catch(Exception){}
		}

		protected virtual void OnAgreement(string Agreement)
		{
			try
			{
				this.control.BeginInvoke(this.showAgree, new Object[]{Agreement, this.app});
			}catch(Exception){}
		}

		protected virtual void OnFileInfo(int SerialNumber, FileAttribute fileAttribute, string targetPath, Task task)
		{
			try
			{
				// Events for tasks whose IsGet is true show nothing; a null task or any other task
				// opens the file property window.
				if(task != null && task.IsGet)
				{
					return;
				}
				this.control.BeginInvoke(this.showFileAttribute, new Object[]{SerialNumber, fileAttribute, targetPath});
			}catch(Exception){}
		}

		protected virtual void OnPrivateChatInvited(int PCID, int Sock, string Nick)
		{
			try
			{
				this.control.BeginInvoke(this.showPCInvitedDelegate, new Object[]{PCID, Sock, Nick});
			}catch(Exception){}
		}

		protected virtual void OnAccountInfo(int PacketSerial, BRADERA.PacketProcess.AccountInfo info)
		{
			try
			{
				this.control.BeginInvoke(this.showAccount, new Object[]{PacketSerial, info});
			}catch(Exception){}
		}
		
		protected virtual void OnTaskFailed(int PacketSerial, string errMsg, bool showErrMsg)
		{
			// This handler has no try block, so an exception from BeginInvoke reaches the code
			// that raised TaskFailed.
			this.control.BeginInvoke(this.taskFailedDelegate, new Object[]{PacketSerial, errMsg, showErrMsg});
		}
		

		#endregion

		protected void ShowAgreement(string agree, App app)
		{
			try
			{
				// ShowDialog blocks until the agreement form closes; if control is not a ChatForm
				// the cast throws and the exception is swallowed.
				AgreementForm form = new AgreementForm(agree, app, (ChatForm)control);
				form.ShowDialog();
			}catch(Exception){}
		}

		protected void ShowUserInfo(string userInfo)
		{
			UserInfoForm form = new UserInfoForm(userInfo, app);
			form.Show();
		}

		protected void ShowAdminMsg(string Msg)
		{
			// Sound needs both the global switch and the message switch; the file is looked up
			// under the Sound folder beside the executable.
			if(app.Setting.PlaySoundCheck && app.Setting.PMSoundCheck)
			{
				BRADERA.Win32API.PLAYSOUND.PlayAsync(System.Windows.Forms.Application.StartupPath + @"\Sound\Msg.wav");
			}

			AdminMsgForm form = new AdminMsgForm(Msg, app);
			form.Show();
		}

		protected void ShowPM(int sock, string nick, string Msg, App app)
		{
			// When RefusePMCheck is set the message is dropped entirely: no window, no auto-reply
			// and no log.
			if(!app.Setting.RefusePMCheck)
			{
				if(app.Setting.PMChatCheck)
				{
					// PMChatForms keeps one chat window per socket, so later messages from the
					// same socket are appended to that window.
					Hashtable ht = app.PMChatForms;
					if(ht.Contains(sock))
					{
						// A window the user closed is disposed but still in the table; it is
						// replaced by a new one under the same key.
						if(((PMChatForm)ht[sock]).IsDisposed)
						{
							ht.Remove(sock);
							PMChatForm pmchat = new PMChatForm(app, sock, nick);
							ht.Add(sock, pmchat);
							if(app.Setting.PMNoActiveWindowCheck)
							{
								// With the no-activate option the Load handler is called by hand
								// and the window is shown through its handle without taking focus.
								pmchat.PMChatForm_Load(this, System.EventArgs.Empty);
								BRADERA.Win32API.MessageSend.ShowNoActiveWindow(pmchat.Handle);
							}
							else
							{
								pmchat.Show();
							}
							pmchat.AppendMsgAsync(Msg);
						}
						else
						{
							((PMChatForm)ht[sock]).AppendMsgAsync(Msg);
						}
					}
					else
					{
						PMChatForm pmchat = new PMChatForm(app, sock, nick);
						ht.Add(sock, pmchat);
						if(app.Setting.PMNoActiveWindowCheck)
						{
							pmchat.PMChatForm_Load(this, System.EventArgs.Empty);
							BRADERA.Win32API.MessageSend.ShowNoActiveWindow(pmchat.Handle);
						}
						else
						{
							pmchat.Show();
						}
						pmchat.AppendMsgAsync(Msg);
					}

				}
				else
				{
					// Only the single-message branch plays the message sound; the chat-window
					// branch plays none.
					if(app.Setting.PlaySoundCheck && app.Setting.PMSoundCheck)
					{
						BRADERA.Win32API.PLAYSOUND.PlayAsync(System.Windows.Forms.Application.StartupPath + @"\Sound\Msg.wav");
					}

					PMForm form = new PMForm(sock, nick, Msg, app);
					if(app.Setting.PMNoActiveWindowCheck)
					{
						form.PMForm_Load(this, System.EventArgs.Empty);
						BRADERA.Win32API.MessageSend.ShowNoActiveWindow(form.Handle);
					}
					else
					{
						form.Show();
					}
				}
				
				// No auto-reply is sent when the incoming text equals the auto-reply text, which
				// stops two clients with the same reply from answering each other endlessly.
				if(app.Setting.AutoReplyPMCheck && !(Msg.Equals(app.Setting.AutoReplyPMMsg)))
				{
					app.ChatSender.SendMessage(sock, app.Setting.AutoReplyPMMsg, true);

					if(app.Setting.SavePMLogCheck)
					{
						BRADERA.DOC.AutoLogSave saveLog = new BRADERA.DOC.AutoLogSave(app);
						// The auto-reply is logged with the user's own nickname, and it is logged
						// before the received message below.
						saveLog.SaveMsg(app.Setting.AutoReplyPMMsg, app.Setting.NickName, nick);
					}
				}

				if(app.Setting.SavePMLogCheck)
				{
					BRADERA.DOC.AutoLogSave saveLog = new BRADERA.DOC.AutoLogSave(app);
					// The sender's nick fills both name arguments.
					saveLog.SaveMsg(Msg, nick, nick);
				}

			}

			
		}

		protected void ShowFilePropaty(int SerialNumber, BRADERA.PacketProcess.FileAttribute fileAttribute, string targetPath)
		{
			FileAttributeForm afform = new FileAttributeForm(app, SerialNumber, fileAttribute, targetPath);
			afform.Show();
		}

		protected void ShowPCInvited(int PCID, int Sock, string Nick)
		{
			// With RefusePCCheck set the invite is declined at once and nothing is shown.
			if(app.Setting.RefusePCCheck)
			{
				app.ChatSender.SendPrivateChatDecline(PCID);
				return;
			}

			
			
			if(app.Setting.PlaySoundCheck && app.Setting.PCInviteSoundCheck)
			{
				BRADERA.Win32API.PLAYSOUND.PlayAsync(System.Windows.Forms.Application.StartupPath + @"\Sound\Invited_PC.wav");
			}

			PCInvitedForm pcInvited = new PCInvitedForm(PCID, Sock, Nick, app);
			pcInvited.Show();
		}

		protected void ShowAccountInfo(int PacketSerial, BRADERA.PacketProcess.AccountInfo info)
		{
			AccountTableForm accounttable = new AccountTableForm(app, info);
			accounttable.Show();
		}
		

		protected void TaskFailed(int PacketSerial, string errMsg, bool showErrMsg)
		{
			if(showErrMsg)
			{
				// showMessage.BeginInvoke runs ShowMessageAsync on a thread-pool thread, so the
				// message box does not block the form's thread; CallBack is empty and only serves
				// as the completion callback.
				AsyncCallback callback = new AsyncCallback(this.CallBack);
				showMessage.BeginInvoke(errMsg,callback,null);
			}
		}

		private void ShowMessageAsync(string Msg)
		{
			MessageBox.Show(Msg, "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void CallBack(IAsyncResult ar)
		{
		}

		#region Auto Logout Prevention

		// Specify what you want to happen when the Elapsed event is
		// raised.
		private void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)//timer
		{
			// Runs on the timer's thread; each tick sends one user-list request, the only traffic
			// this timer causes.
			app.UserSender.RequestUserList();
		}

		private void OnConnectionChanged(bool connection)
		{
			// Both Start and Stop depend on AlwaysActiveCheck; with it off, connection changes
			// leave the timer as it is.
			if(app.Setting.AlwaysActiveCheck)
			{
				if(connection)
				{
					ContinueConnectTimer.Start();
				}
				else
				{
					ContinueConnectTimer.Stop();
				}
			}
		}

		#endregion

		/// <summary>
		/// Private delegate types matching the Show… methods and the argument arrays passed to
		/// BeginInvoke.
		/// </summary>
		private delegate void ShowStringInfoDelegate(string text);
		private delegate void ShowAgreeDelegate(string agree, App app);
		private delegate void ShowPMDelegate(int sock, string nick, string Msg, App app);
		private delegate void ShowFileAttribute(int SerialNumber, BRADERA.PacketProcess.FileAttribute fileAttribute, string targetPath);
		private delegate void ShowPCInvitedDelegate(int PCID, int Sock, string Nick);
		private delegate void ShowAccountInfoDelegate(int PacketSerial, BRADERA.PacketProcess.AccountInfo info);
		private delegate void TaskFailedDelegate(int PacketSerial, string errMsg, bool showErrMsg);
		private delegate void ShowMessage(string Msg);
		
		
		
	}
}
