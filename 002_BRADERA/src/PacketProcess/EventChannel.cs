/*
 * Gathers the callbacks that packet handling, file transfer, login and script hooks use to notify
 * subscribers, with one typed event per kind of notification. Each event keeps its handlers in a
 * private multicast field. The add and remove accessors lock on this instance and swap in a newly
 * combined delegate. Each On* method reads that field, calls the subscribers and catches every
 * exception, so nothing a handler throws reaches the code that raised the event. A few delegates
 * take ref parameters or return bool, which lets subscribers change login values, outgoing chat
 * text or a closing flag, or answer an agreement prompt, before control returns to the caller.
 * Instances can only be built inside this assembly, and they start with no subscribers.
 */
namespace BRADERA.PacketProcess
{
	using System;
	using System.Net.Sockets;
	using System.Runtime.CompilerServices;

	public class EventChannel
	{
		/// <summary>
		/// Each backing field holds the combined handlers for the event with the matching name
		/// below. A field is null until the first handler is added and becomes null again when the
		/// last one is removed. Every raise method has to cope with that null, either through an
		/// explicit check or by letting its outer catch absorb the resulting exception.
		/// </summary>
		private UserLeaveEvent userLeaveHandler;
		private UserChangeEvent userChangeHandler;
		private PrivateChatUserLeaveEvent privateChatUserLeaveHandler;
		private PrivateChatUserChangeEvent privateChatUserChangeHandler;
		private PrivateChatSubjectEvent privateChatSubjectHandler;
		private PrivateChatInviteEvent privateChatInviteHandler;
		private NewsPostEvent newsPostHandler;
		private MessageEvent messageHandler;
		private AdminMessageEvent adminMessageHandler;
		private ChatEvent chatHandler;
		private PrivateChatEvent privateChatHandler;
		private AgreementEvent agreementHandler;
		private AutoAgreementEvent autoAgreementHandler;
		private UserListEvent userListHandler;
		private UserInfoEvent userInfoHandler;
		private PrivateChatJoinEvent privateChatJoinHandler;
		private PrivateChatCreateEvent privateChatCreateHandler;
		private NewsEvent newsHandler;
		/// <summary>
		/// Kept apart from newsHandler although both have the NewsEvent type. News subscribers are
		/// reached only through OnNews, and TNews subscribers only through OnTNews.
		/// </summary>
		private NewsEvent tNewsHandler;
		private DecodeLoginEvent decodeLoginHandler;
		private FileListEvent fileListHandler;
		private FileInfoEvent fileInfoHandler;
		private AccountInfoEvent accountInfoHandler;
		/// <summary>
		/// The success and failure lists share the TaskEvent signature, but OnTaskSucceeded and
		/// OnTaskFailed raise them independently.
		/// </summary>
		private TaskEvent taskSucceededHandler;
		private TaskEvent taskFailedHandler;
		private TransferQueNumberEvent transferQueNumberHandler;
		private InitTransferQueNumberEvent initTransferQueNumberHandler;
		private AddedTransferEvent addTransferHandler;
		private TNewsFolderListAndGroupEvent tNewsFolderListAndGroupHandler;
		private TNewsThreadEvent tNewsThreadListHandler;
		private TransferTaskFailedEvent transferTaskFailedHandler;
		private ConnectionFailed connectionFailedHandler;
		private LoginSuccess loginSucceedHandler;
		private DisconnectedHandler disconnectedHandler;
		private StartTransferThreadEvent startTransferThreadHandler;
		/// <summary>
		/// There are six FTEvent lists, one for each transfer direction and outcome. A subscriber
		/// to one of them is never called for the other five.
		/// </summary>
		private FTEvent downCompletedHandler;
		private FTEvent downInterruptedHandler;
		private FTEvent downErrorHandler;
		private FTEvent upCompletedHandler;
		private FTEvent upInterruptedHandler;
		private FTEvent upErrorHandler;
		private ChatBelremexEvent chatBelremexHandler;
		/// <summary>
		/// Its delegate returns bool, so OnAgreementOpening can pass a subscriber's answer back to
		/// whoever raised it.
		/// </summary>
		private AgeementOpeningEvent ageementOpeningHandler;
		/// <summary>
		/// Its delegate takes ref parameters, so subscribers can overwrite the caller's variables.
		/// </summary>
		private BeforLoginEvent beforLoginHandler;
		private BelremexLoadEvent belremexLoadHandler;
		private BelremexClosingEvent belremexClosingHandler;
		/// <summary>
		/// Internal, as is its event, so only code in this assembly can add to or raise this list.
		/// </summary>
		private BeforeSendChatEvent beforeSendChatHandler;

		/// <summary>
		/// Every event below follows this pattern: each accessor replaces the backing field with a
		/// new delegate rather than modifying the existing one.
		/// </summary>
		public event UserLeaveEvent UserLeave
		{
			// Synchronized locks on this instance. Add and remove are therefore serialized with
			// each other and with the lock(this) section in OnInitTransferQueNumber.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				// Delegate.Combine builds a new immutable delegate, so a raise method that has
				// already taken the old invocation list keeps using it. Combining with a null
				// field yields just value. Adding the same handler twice puts it in the list
				// twice, and it is then called twice for each raise.
				this.userLeaveHandler = (UserLeaveEvent) Delegate.Combine(this.userLeaveHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				// Delegate.Remove takes out the last occurrence of value. Removing a handler that
				// was never added leaves the field as it was. Removing the only handler sets the
				// field back to null.
				this.userLeaveHandler = (UserLeaveEvent) Delegate.Remove(this.userLeaveHandler, value);
			}
		}

		public event UserChangeEvent UserChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.userChangeHandler = (UserChangeEvent) Delegate.Combine(this.userChangeHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.userChangeHandler = (UserChangeEvent) Delegate.Remove(this.userChangeHandler, value);
			}
		}

		public event PrivateChatUserLeaveEvent PrivateChatUserLeave
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.privateChatUserLeaveHandler = (PrivateChatUserLeaveEvent) Delegate.Combine(this.privateChatUserLeaveHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.privateChatUserLeaveHandler = (PrivateChatUserLeaveEvent) Delegate.Remove(this.privateChatUserLeaveHandler, value);
			}
		}

		public event PrivateChatUserChangeEvent PrivateChatUserChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.privateChatUserChangeHandler = (PrivateChatUserChangeEvent) Delegate.Combine(this.privateChatUserChangeHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.privateChatUserChangeHandler = (PrivateChatUserChangeEvent) Delegate.Remove(this.privateChatUserChangeHandler, value);
			}
		}

		public event PrivateChatSubjectEvent PrivateChatSubject
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.privateChatSubjectHandler = (PrivateChatSubjectEvent) Delegate.Combine(this.privateChatSubjectHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.privateChatSubjectHandler = (PrivateChatSubjectEvent) Delegate.Remove(this.privateChatSubjectHandler, value);
			}
		}

		public event PrivateChatInviteEvent PrivateChatInvite
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.privateChatInviteHandler = (PrivateChatInviteEvent) Delegate.Combine(this.privateChatInviteHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.privateChatInviteHandler = (PrivateChatInviteEvent) Delegate.Remove(this.privateChatInviteHandler, value);
			}
		}

		public event NewsPostEvent NewsPost
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.newsPostHandler = (NewsPostEvent) Delegate.Combine(this.newsPostHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.newsPostHandler = (NewsPostEvent) Delegate.Remove(this.newsPostHandler, value);
			}
		}

		public event MessageEvent Message
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.messageHandler = (MessageEvent) Delegate.Combine(this.messageHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.messageHandler = (MessageEvent) Delegate.Remove(this.messageHandler, value);
			}
		}

		public event AdminMessageEvent AdminMessage
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.adminMessageHandler = (AdminMessageEvent) Delegate.Combine(this.adminMessageHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.adminMessageHandler = (AdminMessageEvent) Delegate.Remove(this.adminMessageHandler, value);
			}
		}

		/// <summary>
		/// OnChat raises this event by calling the multicast delegate directly, so a subscriber
		/// that throws keeps the subscribers after it from running for that message.
		/// </summary>
		public event ChatEvent Chat
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				// This accessor uses an as-cast where most others use a direct cast. Combining two
				// ChatEvent delegates returns a ChatEvent, so the stored value is the same either
				// way.
				this.chatHandler = System.Delegate.Combine(this.chatHandler, value) as ChatEvent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.chatHandler = System.Delegate.Remove(this.chatHandler, value) as ChatEvent;
			}
		}

		public event PrivateChatEvent PrivateChat
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.privateChatHandler = (PrivateChatEvent) Delegate.Combine(this.privateChatHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.privateChatHandler = (PrivateChatEvent) Delegate.Remove(this.privateChatHandler, value);
			}
		}

		/// <summary>
		/// OnAgreement, like OnChat, calls the combined delegate in one step, so an exception in
		/// one subscriber skips the subscribers after it.
		/// </summary>
		public event AgreementEvent Agreement
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.agreementHandler = (AgreementEvent) Delegate.Combine(this.agreementHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.agreementHandler = (AgreementEvent) Delegate.Remove(this.agreementHandler, value);
			}
		}

		/// <summary>
		/// OnAutoAgreement raises this event with the same single-call pattern as OnChat.
		/// </summary>
		public event AutoAgreementEvent AutoAgreement
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.autoAgreementHandler = (AutoAgreementEvent) Delegate.Combine(this.autoAgreementHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.autoAgreementHandler = (AutoAgreementEvent) Delegate.Remove(this.autoAgreementHandler, value);
			}
		}

		public event UserListEvent UserList
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.userListHandler = (UserListEvent) Delegate.Combine(this.userListHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.userListHandler = (UserListEvent) Delegate.Remove(this.userListHandler, value);
			}
		}

		/// <summary>
		/// OnUserInfo may skip a subscriber whose target object is a
		/// BRADERA.GUI.GeneralEventHandler, depending on the state of the task that matches the
		/// serial number.
		/// </summary>
		public event UserInfoEvent UserInfo
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.userInfoHandler = (UserInfoEvent) Delegate.Combine(this.userInfoHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.userInfoHandler = (UserInfoEvent) Delegate.Remove(this.userInfoHandler, value);
			}
		}

		public event PrivateChatJoinEvent PrivateChatJoin
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.privateChatJoinHandler = (PrivateChatJoinEvent) Delegate.Combine(this.privateChatJoinHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.privateChatJoinHandler = (PrivateChatJoinEvent) Delegate.Remove(this.privateChatJoinHandler, value);
			}
		}

		public event PrivateChatCreateEvent PrivateChatCreate
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.privateChatCreateHandler = (PrivateChatCreateEvent) Delegate.Combine(this.privateChatCreateHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.privateChatCreateHandler = (PrivateChatCreateEvent) Delegate.Remove(this.privateChatCreateHandler, value);
			}
		}

		public event NewsEvent News
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.newsHandler = (NewsEvent) Delegate.Combine(this.newsHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.newsHandler = (NewsEvent) Delegate.Remove(this.newsHandler, value);
			}
		}

		public event NewsEvent TNews
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.tNewsHandler = (NewsEvent) Delegate.Combine(this.tNewsHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.tNewsHandler = (NewsEvent) Delegate.Remove(this.tNewsHandler, value);
			}
		}

		public event DecodeLoginEvent DecodeLogin
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.decodeLoginHandler = (DecodeLoginEvent) Delegate.Combine(this.decodeLoginHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.decodeLoginHandler = (DecodeLoginEvent) Delegate.Remove(this.decodeLoginHandler, value);
			}
		}

		public event FileListEvent FileList
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.fileListHandler = (FileListEvent) Delegate.Combine(this.fileListHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.fileListHandler = (FileListEvent) Delegate.Remove(this.fileListHandler, value);
			}
		}

		public event FileInfoEvent FileInfo
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.fileInfoHandler = (FileInfoEvent) Delegate.Combine(this.fileInfoHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.fileInfoHandler = (FileInfoEvent) Delegate.Remove(this.fileInfoHandler, value);
			}
		}

		public event AccountInfoEvent AccountInfo
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.accountInfoHandler = (AccountInfoEvent) Delegate.Combine(this.accountInfoHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.accountInfoHandler = (AccountInfoEvent) Delegate.Remove(this.accountInfoHandler, value);
			}
		}

		/// <summary>
		/// OnTaskSucceeded always gives these subscribers an empty message and false, whatever
		/// errMsg it was passed.
		/// </summary>
		public event TaskEvent TaskSucceeded
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.taskSucceededHandler = (TaskEvent) Delegate.Combine(this.taskSucceededHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.taskSucceededHandler = (TaskEvent) Delegate.Remove(this.taskSucceededHandler, value);
			}
		}

		public event TaskEvent TaskFailed
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.taskFailedHandler = (TaskEvent) Delegate.Combine(this.taskFailedHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.taskFailedHandler = (TaskEvent) Delegate.Remove(this.taskFailedHandler, value);
			}
		}

		public event TransferQueNumberEvent TransferQueNumber
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.transferQueNumberHandler = (TransferQueNumberEvent) Delegate.Combine(this.transferQueNumberHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.transferQueNumberHandler = (TransferQueNumberEvent) Delegate.Remove(this.transferQueNumberHandler, value);
			}
		}

		/// <summary>
		/// OnInitTransferQueNumber calls these subscribers while holding the same instance lock the
		/// accessors use. Subscription changes made on other threads therefore wait until each
		/// subscriber returns.
		/// </summary>
		public event InitTransferQueNumberEvent InitTransferQueNumber
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.initTransferQueNumberHandler = (InitTransferQueNumberEvent) Delegate.Combine(this.initTransferQueNumberHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.initTransferQueNumberHandler = (InitTransferQueNumberEvent) Delegate.Remove(this.initTransferQueNumberHandler, value);
			}
		}

		/// <summary>
		/// OnAddTransfer calls these subscribers without taking the instance lock.
		/// </summary>
		public event AddedTransferEvent AddTransfer
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.addTransferHandler = (AddedTransferEvent) Delegate.Combine(this.addTransferHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.addTransferHandler = (AddedTransferEvent) Delegate.Remove(this.addTransferHandler, value);
			}
		}

		public event TNewsFolderListAndGroupEvent TNewsFolderListAndGroup
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.tNewsFolderListAndGroupHandler = (TNewsFolderListAndGroupEvent) Delegate.Combine(this.tNewsFolderListAndGroupHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.tNewsFolderListAndGroupHandler = (TNewsFolderListAndGroupEvent) Delegate.Remove(this.tNewsFolderListAndGroupHandler, value);
			}
		}

		public event TNewsThreadEvent TNewsThreadList
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.tNewsThreadListHandler = (TNewsThreadEvent) Delegate.Combine(this.tNewsThreadListHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.tNewsThreadListHandler = (TNewsThreadEvent) Delegate.Remove(this.tNewsThreadListHandler, value);
			}
		}

		public event TransferTaskFailedEvent TransferTaskFailed
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.transferTaskFailedHandler = (TransferTaskFailedEvent) Delegate.Combine(this.transferTaskFailedHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.transferTaskFailedHandler = (TransferTaskFailedEvent) Delegate.Remove(this.transferTaskFailedHandler, value);
			}
		}

		/// <summary>
		/// OnConnectionFailed raises this event and passes its address string through unchanged.
		/// </summary>
		public event ConnectionFailed ConnectionFaile
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.connectionFailedHandler = (ConnectionFailed) Delegate.Combine(this.connectionFailedHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.connectionFailedHandler = (ConnectionFailed) Delegate.Remove(this.connectionFailedHandler, value);
			}
		}

		public event LoginSuccess LoginSucceed
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.loginSucceedHandler = (LoginSuccess) Delegate.Combine(this.loginSucceedHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.loginSucceedHandler = (LoginSuccess) Delegate.Remove(this.loginSucceedHandler, value);
			}
		}

		public event DisconnectedHandler Disconnected
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.disconnectedHandler = (DisconnectedHandler) Delegate.Combine(this.disconnectedHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.disconnectedHandler = (DisconnectedHandler) Delegate.Remove(this.disconnectedHandler, value);
			}
		}

		public event StartTransferThreadEvent StartTransferThread
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.startTransferThreadHandler = (StartTransferThreadEvent) Delegate.Combine(this.startTransferThreadHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.startTransferThreadHandler = (StartTransferThreadEvent) Delegate.Remove(this.startTransferThreadHandler, value);
			}
		}

		/// <summary>
		/// OnFTDownCompleted raises this event. Like the other FTEvent raise methods, it checks for
		/// null before reading the invocation list.
		/// </summary>
		public event FTEvent DownCompleted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.downCompletedHandler = System.Delegate.Combine(this.downCompletedHandler, value) as FTEvent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.downCompletedHandler = System.Delegate.Remove(this.downCompletedHandler, value) as FTEvent;
			}
		}

		public event FTEvent DownInterrupted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.downInterruptedHandler = System.Delegate.Combine(this.downInterruptedHandler, value) as FTEvent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.downInterruptedHandler = System.Delegate.Remove(this.downInterruptedHandler, value) as FTEvent;
			}
		}

		public event FTEvent DownError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.downErrorHandler = System.Delegate.Combine(this.downErrorHandler, value) as FTEvent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.downErrorHandler = System.Delegate.Remove(this.downErrorHandler, value) as FTEvent;
			}
		}

		public event FTEvent UpCompleted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.upCompletedHandler = System.Delegate.Combine(this.upCompletedHandler, value) as FTEvent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.upCompletedHandler = System.Delegate.Remove(this.upCompletedHandler, value) as FTEvent;
			}
		}

		public event FTEvent UpInterrupted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.upInterruptedHandler = System.Delegate.Combine(this.upInterruptedHandler, value) as FTEvent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.upInterruptedHandler = System.Delegate.Remove(this.upInterruptedHandler, value) as FTEvent;
			}
		}

		public event FTEvent UpError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.upErrorHandler = System.Delegate.Combine(this.upErrorHandler, value) as FTEvent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.upErrorHandler = System.Delegate.Remove(this.upErrorHandler, value) as FTEvent;
			}
		}

		public event ChatBelremexEvent ChatBelremex
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.chatBelremexHandler = System.Delegate.Combine(this.chatBelremexHandler, value) as ChatBelremexEvent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.chatBelremexHandler = System.Delegate.Remove(this.chatBelremexHandler, value) as ChatBelremexEvent;
			}
		}

		/// <summary>
		/// OnAgreementOpening returns the answer of the first subscriber that returns normally. Any
		/// subscribers after that one are not called.
		/// </summary>
		public event AgeementOpeningEvent AgeementOpening
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.ageementOpeningHandler = System.Delegate.Combine(this.ageementOpeningHandler, value) as AgeementOpeningEvent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.ageementOpeningHandler = System.Delegate.Remove(this.ageementOpeningHandler, value) as AgeementOpeningEvent;
			}
		}

		/// <summary>
		/// Every subscriber works on the same five variables, which belong to the caller of
		/// OnBeforLogin.
		/// </summary>
		public event BeforLoginEvent BeforLogin
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.beforLoginHandler = System.Delegate.Combine(this.beforLoginHandler, value) as BeforLoginEvent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.beforLoginHandler = System.Delegate.Remove(this.beforLoginHandler, value) as BeforLoginEvent;
			}
		}

		public event BelremexLoadEvent BelremexLoad
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.belremexLoadHandler = System.Delegate.Combine(this.belremexLoadHandler, value) as BelremexLoadEvent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.belremexLoadHandler = System.Delegate.Remove(this.belremexLoadHandler, value) as BelremexLoadEvent;
			}
		}

		/// <summary>
		/// Every subscriber shares one cancel flag, and the value left after the last subscriber
		/// returns is the one the caller sees.
		/// </summary>
		public event BelremexClosingEvent BelremexClosing
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.belremexClosingHandler = System.Delegate.Combine(this.belremexClosingHandler, value) as BelremexClosingEvent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.belremexClosingHandler = System.Delegate.Remove(this.belremexClosingHandler, value) as BelremexClosingEvent;
			}
		}

		/// <summary>
		/// Internal, so only code in this assembly can subscribe or unsubscribe.
		/// </summary>
		internal event BeforeSendChatEvent BeforeSendChat
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.beforeSendChatHandler = System.Delegate.Combine(this.beforeSendChatHandler, value) as BeforeSendChatEvent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.beforeSendChatHandler = System.Delegate.Remove(this.beforeSendChatHandler, value) as BeforeSendChatEvent;
			}
		}

		/// <summary>
		/// Most raise methods follow this pattern: take a snapshot of the subscribers, call each
		/// one inside its own exception guard, and never let an exception reach the caller. The
		/// method returns nothing, so the caller cannot tell whether any handler ran or failed.
		/// </summary>
		public void OnStartTransferThread(int PacketSerial, FileTransferThread fileTransferThread)
		{
			try
			{
				// Reads the field once without taking the instance lock. Delegates are immutable,
				// so this array stays fixed even if handlers are added or removed during the loop.
				// With no subscribers the field is null, this call throws NullReferenceException,
				// and the outer catch absorbs it, so the method simply returns.
				Delegate[] invocationList = this.startTransferThreadHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					StartTransferThreadEvent evt = (StartTransferThreadEvent) d;
					// Guards each handler separately, so an exception from one subscriber is
					// dropped and the loop goes on. For example, with three handlers where the
					// second throws, the first and third still receive PacketSerial and
					// fileTransferThread.
					try
					{
						evt(PacketSerial, fileTransferThread);
					}
					catch (Exception exp)
					{
						// The string ToString builds is discarded, so the exception leaves no
						// trace and the caller is never told.
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				// Reached mainly when startTransferThreadHandler is null. Catching here means
				// having no subscriber never shows up as an exception to the caller.
				exp.ToString();
			}
		}

		/// <summary>
		/// Uses the same dispatch as OnStartTransferThread but passes no arguments. With no
		/// subscriber it returns quietly through the outer catch.
		/// </summary>
		public void OnDisconnected()
		{
			try
			{
				Delegate[] invocationList = this.disconnectedHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					DisconnectedHandler evt = (DisconnectedHandler) d;
					try
					{
						evt();
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Passes serverName and serverVersion through to each subscriber unchanged. The order is
		/// name then version, the reverse of OnDecodeLogin.
		/// </summary>
		public void OnLoginSucceed(string serverName, int serverVersion)
		{
			try
			{
				Delegate[] invocationList = this.loginSucceedHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					LoginSuccess evt = (LoginSuccess) d;
					try
					{
						evt(serverName, serverVersion);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Uses the same guarded loop. Every subscriber receives the identical address string, and
		/// a subscriber that throws does not keep the rest from being told.
		/// </summary>
		public void OnConnectionFailed(string address)
		{
			try
			{
				Delegate[] invocationList = this.connectionFailedHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					ConnectionFailed evt = (ConnectionFailed) d;
					try
					{
						evt(address);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Passes packetSerial and errMsg through unchanged. If transferTaskFailedHandler is null,
		/// the outer catch absorbs the exception and no one is told.
		/// </summary>
		public void OnTransferTaskFailed(int packetSerial, string errMsg)
		{
			try
			{
				Delegate[] invocationList = this.transferTaskFailedHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					TransferTaskFailedEvent evt = (TransferTaskFailedEvent) d;
					try
					{
						evt(packetSerial, errMsg);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// sock is forwarded as an int. No lookup or check on it happens here, so every subscriber
		/// receives the same value.
		/// </summary>
		public void OnUserLeave(int sock)
		{
			try
			{
				Delegate[] invocationList = this.userLeaveHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					UserLeaveEvent evt = (UserLeaveEvent) d;
					try
					{
						evt(sock);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Forwards all four values in the order UserChangeEvent declares them. A subscriber that
		/// throws is skipped and the next one still receives the same arguments.
		/// </summary>
		public void OnUserChange(int sock, string nick, int icon, int color)
		{
			try
			{
				Delegate[] invocationList = this.userChangeHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					UserChangeEvent evt = (UserChangeEvent) d;
					try
					{
						evt(sock, nick, icon, color);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// pcID comes before sock, matching PrivateChatUserLeaveEvent. Both are ints, so swapping
		/// them at a call site would still compile but would deliver the wrong values.
		/// </summary>
		public void OnPrivateChatUserLeave(int pcID, int sock)
		{
			try
			{
				Delegate[] invocationList = this.privateChatUserLeaveHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					PrivateChatUserLeaveEvent evt = (PrivateChatUserLeaveEvent) d;
					try
					{
						evt(pcID, sock);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Forwards the private chat id followed by the same four values OnUserChange sends.
		/// Subscribers to UserChange are not called from here.
		/// </summary>
		public void OnPrivateChatUserChange(int pcID, int sock, string nick, int icon, int color)
		{
			try
			{
				Delegate[] invocationList = this.privateChatUserChangeHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					PrivateChatUserChangeEvent evt = (PrivateChatUserChangeEvent) d;
					try
					{
						evt(pcID, sock, nick, icon, color);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Same guarded loop. A null subject string is passed through as it is, because this method
		/// does not inspect its arguments.
		/// </summary>
		public void OnPrivateChatSubject(int pcID, string subject)
		{
			try
			{
				Delegate[] invocationList = this.privateChatSubjectHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					PrivateChatSubjectEvent evt = (PrivateChatSubjectEvent) d;
					try
					{
						evt(pcID, subject);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Uses the same per-handler guard. With no subscriber the call returns through the outer
		/// catch.
		/// </summary>
		public void OnPrivateChatInvite(int pcID, int sock, string nick)
		{
			try
			{
				Delegate[] invocationList = this.privateChatInviteHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					PrivateChatInviteEvent evt = (PrivateChatInviteEvent) d;
					try
					{
						evt(pcID, sock, nick);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// The received string is handed to each NewsPost subscriber in turn, unchanged.
		/// </summary>
		public void OnNewsPost(string ReceivedString)
		{
			try
			{
				Delegate[] invocationList = this.newsPostHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					NewsPostEvent evt = (NewsPostEvent) d;
					try
					{
						evt(ReceivedString);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// sock, nick and ReceivedString go to each subscriber in declaration order. A subscriber
		/// that throws does not stop the others.
		/// </summary>
		public void OnMessage(int sock, string nick, string ReceivedString)
		{
			try
			{
				Delegate[] invocationList = this.messageHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					MessageEvent evt = (MessageEvent) d;
					try
					{
						evt(sock, nick, ReceivedString);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Same pattern as OnNewsPost, but for the adminMessageHandler list.
		/// </summary>
		public void OnAdminMessage(string ReceivedString)
		{
			try
			{
				Delegate[] invocationList = this.adminMessageHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					AdminMessageEvent evt = (AdminMessageEvent) d;
					try
					{
						evt(ReceivedString);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Unlike the snapshot loop used elsewhere, this calls the multicast delegate in one step.
		/// Handlers run in subscription order. If one throws, the rest are skipped for this message
		/// and the catch drops the exception. With no subscriber, calling the null field throws and
		/// is absorbed the same way.
		/// </summary>
		public void OnChat(string ReceivedString)
		{
			try
			{
				this.chatHandler(ReceivedString);
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Guards each handler separately, so, unlike OnChat, one subscriber throwing does not keep
		/// the later ones from seeing the message.
		/// </summary>
		public void OnPrivateChat(int pcID, string ReceivedString)
		{
			try
			{
				Delegate[] invocationList = this.privateChatHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					PrivateChatEvent evt = (PrivateChatEvent) d;
					try
					{
						evt(pcID, ReceivedString);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Single-call dispatch like OnChat, so a throwing subscriber stops the rest and having no
		/// subscriber ends in the catch.
		/// </summary>
		public void OnAgreement(string ReceivedString)
		{
			try
			{
				this.agreementHandler(ReceivedString);
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Calls the parameterless combined delegate directly. The first exception ends the call
		/// and is discarded.
		/// </summary>
		public void OnAutoAgreement()
		{
			try
			{
				this.autoAgreementHandler();
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// The same users array reference goes to every subscriber, so a change one handler makes
		/// to its elements can be seen by the handlers after it.
		/// </summary>
		public void OnUserList(int SerialNumber, PacketUserListData[] users)
		{
			try
			{
				Delegate[] invocationList = this.userListHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					UserListEvent evt = (UserListEvent) d;
					try
					{
						evt(SerialNumber, users);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Dispatches with a filter. A handler whose target object is a
		/// BRADERA.GUI.GeneralEventHandler is skipped when taskMgr holds a task for SerialNumber
		/// whose IsGet is true. All other handlers, including static methods whose Target is null,
		/// are called as usual.
		/// </summary>
		public void OnUserInfo(int SerialNumber, string userinfo, TaskManager taskMgr)
		{
			try
			{
				Delegate[] invocationList = this.userInfoHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					UserInfoEvent evt = (UserInfoEvent) d;
					try
					{
						// evt.Target is the object the handler method belongs to. The is test is
						// false for a null Target, so static handlers never reach the task lookup.
						if (evt.Target is BRADERA.GUI.GeneralEventHandler)
						{
							// taskMgr is used only for GeneralEventHandler targets. If it is null,
							// that handler's turn throws inside the inner try and is dropped,
							// while the other handlers still run.
							Task task = taskMgr.GetTask(SerialNumber);
							// For example, if task 42 is found with IsGet true, the
							// GeneralEventHandler subscriber is bypassed and the rest receive (42,
							// userinfo). If no task comes back or IsGet is false, that subscriber
							// is called like the others.
							if ((task != null) && task.IsGet)
							{
								// Here continue ends only this iteration, and the loop moves on to
								// the next handler.
								continue;
							}
						}
						evt(SerialNumber, userinfo);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// The usrs array is shared by every subscriber, as in OnUserList.
		/// </summary>
		public void OnPrivateChatJoin(int SerialNumber, PacketUserListData[] usrs)
		{
			try
			{
				Delegate[] invocationList = this.privateChatJoinHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					PrivateChatJoinEvent evt = (PrivateChatJoinEvent) d;
					try
					{
						evt(SerialNumber, usrs);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Forwards six values in the order PrivateChatCreateEvent declares them. PacketSerial
		/// comes first so subscribers can match the reply to a request.
		/// </summary>
		public void OnPrivateChatCreate(int PacketSerial, int pcID, int sock, string nick, int icon, int color)
		{
			try
			{
				Delegate[] invocationList = this.privateChatCreateHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					PrivateChatCreateEvent evt = (PrivateChatCreateEvent) d;
					try
					{
						evt(PacketSerial, pcID, sock, nick, icon, color);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Raises only News subscribers. TNews subscribers are reached through OnTNews even though
		/// both events use NewsEvent.
		/// </summary>
		public void OnNews(int SerialNumber, string ReceivedString)
		{
			try
			{
				Delegate[] invocationList = this.newsHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					NewsEvent evt = (NewsEvent) d;
					try
					{
						evt(SerialNumber, ReceivedString);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// The parameter order is version then name, matching DecodeLoginEvent. Because the types
		/// differ, swapping the arguments in the call would not compile.
		/// </summary>
		public void OnDecodeLogin(int SeverVersion, string ServerName)
		{
			try
			{
				Delegate[] invocationList = this.decodeLoginHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					DecodeLoginEvent evt = (DecodeLoginEvent) d;
					try
					{
						evt(SeverVersion, ServerName);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Passes PacketHeaderTrans and the fileList array reference to each subscriber, with the
		/// usual per-handler guard.
		/// </summary>
		public void OnFileList(int PacketHeaderTrans, PacketFileListData[] fileList)
		{
			try
			{
				Delegate[] invocationList = this.fileListHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					FileListEvent evt = (FileListEvent) d;
					try
					{
						evt(PacketHeaderTrans, fileList);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// The same Task object reference and target path go to every subscriber, so anything one
		/// handler changes on the task is visible to the handlers after it.
		/// </summary>
		public void OnFileInfo(int SerialNumber, FileAttribute fileAttribute, string targetPath, Task task)
		{
			try
			{
				Delegate[] invocationList = this.fileInfoHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					FileInfoEvent evt = (FileInfoEvent) d;
					try
					{
						evt(SerialNumber, fileAttribute, targetPath, task);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// The AccountInfo object is shared by every subscriber, not copied for each one.
		/// </summary>
		public void OnAccountInfo(int PacketSerial, AccountInfo info)
		{
			try
			{
				Delegate[] invocationList = this.accountInfoHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					AccountInfoEvent evt = (AccountInfoEvent) d;
					try
					{
						evt(PacketSerial, info);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Checks for null before reading the invocation list, unlike OnTaskFailed, so having no
		/// subscribers does not go through the outer catch.
		/// </summary>
		public void OnTaskSucceeded(int packetSerialNumber, string errMsg)
		{
			try
			{
				if (this.taskSucceededHandler != null)
				{
					Delegate[] invocationList = this.taskSucceededHandler.GetInvocationList();
					foreach (Delegate d in invocationList)
					{
						TaskEvent evt = (TaskEvent) d;
						try
						{
							// Handlers receive an empty string and false rather than errMsg. A
							// handler subscribed to both task events can tell the calls apart only
							// by which list it was reached through.
							evt(packetSerialNumber, "", false);
						}
						catch (Exception exp)
						{
							exp.ToString();
						}
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// errMsg and showErrMsg reach each subscriber unchanged. There is no null check, so with
		/// no subscribers the outer catch absorbs the exception.
		/// </summary>
		public void OnTaskFailed(int packetSerialNumber, string errMsg, bool showErrMsg)
		{
			try
			{
				Delegate[] invocationList = this.taskFailedHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					TaskEvent evt = (TaskEvent) d;
					try
					{
						evt(packetSerialNumber, errMsg, showErrMsg);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// TransferID and WaitingNamber are forwarded as given, in that order.
		/// </summary>
		public void OnTransferQueNumber(int TransferID, int WaitingNamber)
		{
			try
			{
				Delegate[] invocationList = this.transferQueNumberHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					TransferQueNumberEvent evt = (TransferQueNumberEvent) d;
					try
					{
						evt(TransferID, WaitingNamber);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Each handler runs while holding the lock on this instance, so subscription changes made
		/// on other threads wait until it returns.
		/// </summary>
		public void OnInitTransferQueNumber(int packetSerial, int WaitingNamber, TcpClient tcpClient, int transferID)
		{
			try
			{
				Delegate[] invocationList = this.initTransferQueNumberHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					InitTransferQueNumberEvent evt = (InitTransferQueNumberEvent) d;
					try
					{
						// The add and remove accessors are Synchronized on this same object, so
						// holding this lock blocks them on other threads. The monitor is
						// reentrant, so the handler itself may subscribe on this thread. It must
						// not wait on another thread that is changing subscriptions here.
						lock (this)
						{
							evt(packetSerial, WaitingNamber, tcpClient, transferID);
						}
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Every subscriber receives the same TcpClient. This method neither keeps it nor closes
		/// it.
		/// </summary>
		public void OnAddTransfer(int packetSerial, TransferFile transferFile, TcpClient transferSocket)
		{
			try
			{
				Delegate[] invocationList = this.addTransferHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					AddedTransferEvent evt = (AddedTransferEvent) d;
					try
					{
						// No lock here: the handler waits for the UI thread, which may be subscribing
						// or unsubscribing (a folder download), and the accessors lock this instance.
						evt(packetSerial, transferFile, transferSocket);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Passes the folders array reference to each subscriber under the usual guard.
		/// </summary>
		public void OnTNewsFolderListAndGroup(int packetSerial, PacketTNewsFolderAndGroup[] folders)
		{
			try
			{
				Delegate[] invocationList = this.tNewsFolderListAndGroupHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					TNewsFolderListAndGroupEvent evt = (TNewsFolderListAndGroupEvent) d;
					try
					{
						evt(packetSerial, folders);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// threadData is a single object shared by every subscriber.
		/// </summary>
		public void OnTNewsThread(int packetSerial, PacketTNewsThreadData threadData)
		{
			try
			{
				Delegate[] invocationList = this.tNewsThreadListHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					TNewsThreadEvent evt = (TNewsThreadEvent) d;
					try
					{
						evt(packetSerial, threadData);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Raises only the tNewsHandler list with the received text.
		/// </summary>
		public void OnTNews(int packetSerial, string receivedNews)
		{
			try
			{
				Delegate[] invocationList = this.tNewsHandler.GetInvocationList();
				foreach (Delegate d in invocationList)
				{
					NewsEvent evt = (NewsEvent) d;
					try
					{
						evt(packetSerial, receivedNews);
					}
					catch (Exception exp)
					{
						exp.ToString();
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Because of the explicit null check, an empty subscriber list returns without throwing.
		/// The outer catch is then left for other failures, such as an invalid cast.
		/// </summary>
		public void OnFTDownCompleted(BRADERA.Script.TransferItem item)
		{
			try
			{
				if (this.downCompletedHandler != null)
				{
					Delegate[] invocationList = this.downCompletedHandler.GetInvocationList();
					foreach (Delegate d in invocationList)
					{
						FTEvent evt = (FTEvent) d;
						try
						{
							evt(item);
						}
						catch (Exception exp)
						{
							exp.ToString();
						}
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Same checked, guarded loop as OnFTDownCompleted, but reaching downInterruptedHandler
		/// subscribers only.
		/// </summary>
		public void OnFTDownInterrupted(BRADERA.Script.TransferItem item)
		{
			try
			{
				if (this.downInterruptedHandler != null)
				{
					Delegate[] invocationList = this.downInterruptedHandler.GetInvocationList();
					foreach (Delegate d in invocationList)
					{
						FTEvent evt = (FTEvent) d;
						try
						{
							evt(item);
						}
						catch (Exception exp)
						{
							exp.ToString();
						}
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Same loop for downErrorHandler. The item reference is shared by every subscriber.
		/// </summary>
		public void OnFTDownError(BRADERA.Script.TransferItem item)
		{
			try
			{
				if (this.downErrorHandler != null)
				{
					Delegate[] invocationList = this.downErrorHandler.GetInvocationList();
					foreach (Delegate d in invocationList)
					{
						FTEvent evt = (FTEvent) d;
						try
						{
							evt(item);
						}
						catch (Exception exp)
						{
							exp.ToString();
						}
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Upload counterpart of OnFTDownCompleted. Download subscribers are not called.
		/// </summary>
		public void OnFTUpCompleted(BRADERA.Script.TransferItem item)
		{
			try
			{
				if (this.upCompletedHandler != null)
				{
					Delegate[] invocationList = this.upCompletedHandler.GetInvocationList();
					foreach (Delegate d in invocationList)
					{
						FTEvent evt = (FTEvent) d;
						try
						{
							evt(item);
						}
						catch (Exception exp)
						{
							exp.ToString();
						}
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Checked, guarded dispatch for upInterruptedHandler.
		/// </summary>
		public void OnFTUpInterrupted(BRADERA.Script.TransferItem item)
		{
			try
			{
				if (this.upInterruptedHandler != null)
				{
					Delegate[] invocationList = this.upInterruptedHandler.GetInvocationList();
					foreach (Delegate d in invocationList)
					{
						FTEvent evt = (FTEvent) d;
						try
						{
							evt(item);
						}
						catch (Exception exp)
						{
							exp.ToString();
						}
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Checked, guarded dispatch for upErrorHandler, with the same item passed to every
		/// subscriber.
		/// </summary>
		public void OnFTUpError(BRADERA.Script.TransferItem item)
		{
			try
			{
				if (this.upErrorHandler != null)
				{
					Delegate[] invocationList = this.upErrorHandler.GetInvocationList();
					foreach (Delegate d in invocationList)
					{
						FTEvent evt = (FTEvent) d;
						try
						{
							evt(item);
						}
						catch (Exception exp)
						{
							exp.ToString();
						}
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Unlike OnChat, each handler is guarded separately, so one that throws does not stop the
		/// others.
		/// </summary>
		public void OnChatBelremex(string name, string text)
		{
			try
			{
				if (this.chatBelremexHandler != null)
				{
					Delegate[] invocationList = this.chatBelremexHandler.GetInvocationList();
					foreach (Delegate d in invocationList)
					{
						ChatBelremexEvent evt = (ChatBelremexEvent) d;
						try
						{
							evt(name, text);
						}
						catch (Exception exp)
						{
							exp.ToString();
						}
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Returns the bool of the first handler that returns normally, and the return inside the
		/// loop means later handlers never run. For example, with handlers A, B and C where A
		/// throws and B returns true, A's exception is dropped, true is returned, and C is not
		/// called.
		/// </summary>
		public bool OnAgreementOpening()
		{
			try
			{
				if (this.ageementOpeningHandler != null)
				{
					Delegate[] invocationList = this.ageementOpeningHandler.GetInvocationList();
					foreach (Delegate d in invocationList)
					{
						AgeementOpeningEvent evt = (AgeementOpeningEvent) d;
						try
						{
							return evt();
						}
						catch (Exception exp)
						{
							exp.ToString();
						}
					}
					// Reached only when every subscribed handler threw, in which case the answer
					// falls back to false.
					return false;
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
			// Reached when no handler is subscribed or the outer try failed. The default answer is
			// false.
			return false;
		}

		/// <summary>
		/// Each handler gets references to the caller's own variables, so changes build up. If the
		/// first handler sets nickName to "X", the second handler reads "X", and the caller sees
		/// the final values once the call returns. A write made before a handler throws is kept,
		/// because ref arguments alias the caller's storage.
		/// </summary>
		public void OnBeforLogin(ref string address, ref string loginName, ref string password, ref string nickName, ref int iconNumber)
		{
			try
			{
				if (this.beforLoginHandler != null)
				{
					Delegate[] invocationList = this.beforLoginHandler.GetInvocationList();
					foreach (Delegate d in invocationList)
					{
						BeforLoginEvent evt = (BeforLoginEvent) d;
						try
						{
							evt(ref address, ref loginName, ref password, ref nickName, ref iconNumber);
						}
						catch (Exception exp)
						{
							exp.ToString();
						}
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Checked, guarded dispatch with no arguments.
		/// </summary>
		public void OnBelremexLoad()
		{
			try
			{
				if (this.belremexLoadHandler != null)
				{
					Delegate[] invocationList = this.belremexLoadHandler.GetInvocationList();
					foreach (Delegate d in invocationList)
					{
						BelremexLoadEvent evt = (BelremexLoadEvent) d;
						try
						{
							evt();
						}
						catch (Exception exp)
						{
							exp.ToString();
						}
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// For example, if handler 1 sets cancel to true and handler 2 then sets it to false, the
		/// caller ends up with false. Any handler can overrule an earlier one.
		/// </summary>
		public void OnBelremexClosing(ref bool cancel)
		{
			try
			{
				if (this.belremexClosingHandler != null)
				{
					Delegate[] invocationList = this.belremexClosingHandler.GetInvocationList();
					foreach (Delegate d in invocationList)
					{
						BelremexClosingEvent evt = (BelremexClosingEvent) d;
						try
						{
							evt(ref cancel);
						}
						catch (Exception exp)
						{
							exp.ToString();
						}
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Handlers can rewrite text one after another. Each sees the previous handler's result,
		/// and the caller receives the last one. A handler that throws leaves whatever it had
		/// already written.
		/// </summary>
		internal void OnBeforSendChat(ref string text)
		{
			try
			{
				if (this.beforeSendChatHandler != null)
				{
					Delegate[] invocationList = this.beforeSendChatHandler.GetInvocationList();
					foreach (Delegate d in invocationList)
					{
						BeforeSendChatEvent evt = (BeforeSendChatEvent) d;
						try
						{
							evt(ref text);
						}
						catch (Exception exp)
						{
							exp.ToString();
						}
					}
				}
			}
			catch (Exception exp)
			{
				exp.ToString();
			}
		}

		/// <summary>
		/// Only this assembly can create instances. All backing fields start null, so no event has
		/// subscribers until code adds them.
		/// </summary>
		internal EventChannel()
		{
		}

		/// <summary>
		/// These nested delegate types fix exactly which arguments, and in what order, each raise
		/// method forwards.
		/// </summary>
		public delegate void UserLeaveEvent(int sock);

		public delegate void UserChangeEvent(int sock, string nick, int icon, int color);

		public delegate void PrivateChatUserLeaveEvent(int pcID, int sock);

		public delegate void PrivateChatUserChangeEvent(int pcID, int sock, string nick, int icon, int color);

		public delegate void PrivateChatSubjectEvent(int pcID, string subject);

		public delegate void PrivateChatInviteEvent(int pcID, int sock, string nick);

		public delegate void NewsPostEvent(string ReceivedString);

		public delegate void MessageEvent(int sock, string nick, string ReceivedString);

		public delegate void AdminMessageEvent(string ReceivedString);

		public delegate void ChatEvent(string ReceivedString);

		public delegate void PrivateChatEvent(int pcID, string ReceivedString);

		public delegate void AgreementEvent(string ReceivedString);

		public delegate void AutoAgreementEvent();

		public delegate void UserListEvent(int SerialNumber, PacketUserListData[] users);

		public delegate void UserInfoEvent(int SerialNumber, string userinfo);

		public delegate void PrivateChatJoinEvent(int SerialNumber, PacketUserListData[] usrs);

		public delegate void PrivateChatCreateEvent(int PacketSerial, int pcID, int sock, string nick, int icon, int color);

		public delegate void NewsEvent(int SerialNumber, string ReceivedString);

		public delegate void DecodeLoginEvent(int SeverVersion, string ServerName);

		public delegate void FileListEvent(int PacketHeaderTrans, PacketFileListData[] files);

		private delegate void FileListAsyncDelegate(int PacketHeaderTrans, PacketFileListData[] fileList);

		public delegate void FileInfoEvent(int SerialNumber, FileAttribute fileAttribute, string targetPath, Task task);

		public delegate void AccountInfoEvent(int SerialNumber, AccountInfo info);

		/// <summary>
		/// Shared by TaskSucceeded and TaskFailed. ShowErrMsg is always false when the event is
		/// raised through OnTaskSucceeded.
		/// </summary>
		public delegate void TaskEvent(int packetSerialNumber, string errMsg, bool ShowErrMsg);

		public delegate void TransferQueNumberEvent(int TransferID, int WaitingNamber);

		/// <summary>
		/// The only delegate whose subscribers are called under the instance lock, in
		/// OnInitTransferQueNumber.
		/// </summary>
		public delegate void InitTransferQueNumberEvent(int packetSerial, int WaitingNamber, TcpClient tcpClient, int transferID);

		public delegate void AddedTransferEvent(int packetSerial, TransferFile transferFile, TcpClient transferSocket);

		public delegate void TNewsFolderListAndGroupEvent(int packetSerial, PacketTNewsFolderAndGroup[] folders);

		public delegate void TNewsThreadEvent(int packetSerial, PacketTNewsThreadData threadData);

		public delegate void TransferTaskFailedEvent(int packetSerial, string errMsg);

		public delegate void ConnectionFailed(string address);

		public delegate void LoginSuccess(string serverName, int serverVersion);

		public delegate void DisconnectedHandler();

		public delegate void StartTransferThreadEvent(int PacketSerial, FileTransferThread fileTransferThread);

		public delegate void FTEvent(BRADERA.Script.TransferItem item);

		public delegate void ChatBelremexEvent(string name, string text);

		/// <summary>
		/// The only delegate here with a return value. OnAgreementOpening forwards the first result
		/// returned without an exception.
		/// </summary>
		public delegate bool AgeementOpeningEvent();

		/// <summary>
		/// All five parameters are ref, so the caller's variables are shared across every
		/// subscriber in turn.
		/// </summary>
		public delegate void BeforLoginEvent(ref string address, ref string loginName, ref string password, ref string nickName, ref int iconNumber);

		public delegate void BelremexLoadEvent();

		/// <summary>
		/// A single ref flag that the subscribers share, each one able to overwrite it.
		/// </summary>
		public delegate void BelremexClosingEvent(ref bool cancel);

		/// <summary>
		/// Internal, so code outside this assembly cannot declare a matching handler through this
		/// type.
		/// </summary>
		internal delegate void BeforeSendChatEvent(ref string text);
	}
}
