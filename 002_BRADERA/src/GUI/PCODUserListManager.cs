/*
 * Adapts the user list manager to one private chat window. It treats listBox.Parent as an
 * IPrivateChatForm and keeps only events whose PacketSerial or PCID matches that form's. It chains
 * to the base class's empty constructor, so it subscribes only to the private chat events, the
 * general UserChange event and connection changes, not to the base UserList and UserLeave
 * handlers. Each Async handler marshals through listBox.Parent.BeginInvoke, discarding exceptions,
 * and the filtering handler then calls the base OnGetUserList, OnAddChangeUser or OnUserLeave. The
 * form's PCID is set in OnPCCreate.
 */
using System;
using BRADERA.PacketProcess;

namespace BRADERA.GUI
{
	public class PCODUserListManager : ODUserListManager
	{
        protected delegate void PCGetUserListDelegate( int SerialNumber, PacketUserListData[] userList );
        protected delegate void PCUserLeaveDelegate(int PCID, int sock);
        protected delegate void PCAddChangeUserDelegate( int PCID, int sock, string nick, int icon, int color);
        protected delegate void PCCreateDelegate( int PacketSerial, int PCID, int sock, string nick, int icon, int color );

        protected PCGetUserListDelegate getUserListDelegate;
        protected PCUserLeaveDelegate userLeaveDelegate;
        protected PCAddChangeUserDelegate addChangeUserDelegate;
        protected PCAddChangeUserDelegate userChangeDelegate;
        protected PCCreateDelegate createPCDelegate;

		/// <summary>
		/// Assigns the same fields the base constructor would, because it chains to the empty one;
		/// unlike the base constructor, it does not force the form's window handle to be created.
		/// </summary>
		public PCODUserListManager( System.Windows.Forms.ListBox listBox, System.Windows.Forms.RichTextBox ChatViewBox, App app, System.Windows.Forms.Form form)
		{
			this.listBox = listBox;
			this.app = app;
			this.ChatViewBox = ChatViewBox;
			this.form = form;

			// デリゲート初期化
			this.getUserListDelegate = new PCODUserListManager.PCGetUserListDelegate(OnPCGetUserList);
			this.userLeaveDelegate = new PCODUserListManager.PCUserLeaveDelegate(OnPrivateChatUserLeave);
			this.addChangeUserDelegate = new PCODUserListManager.PCAddChangeUserDelegate(OnPCPrivateChatUserChange);
			this.createPCDelegate = new PCODUserListManager.PCCreateDelegate(OnPCCreate);
			// userChangeDelegate uses the PCAddChangeUserDelegate signature, so UserChangeAsync
			// passes 0 for PCID, which OnUserChange ignores.
			this.userChangeDelegate = new PCODUserListManager.PCAddChangeUserDelegate(OnUserChange);

			// イベントの登録
			app.Eventchannel.PrivateChatCreate += new EventChannel.PrivateChatCreateEvent (
				OnPrivateChatCreateAsync );
			app.Eventchannel.PrivateChatUserChange += new EventChannel.PrivateChatUserChangeEvent (
				OnPrivateChatUserChangeAsync );
			app.Eventchannel.PrivateChatUserLeave += new EventChannel.PrivateChatUserLeaveEvent (
				OnPrivateChatUserLeaveAsync );
			app.Eventchannel.PrivateChatJoin += new EventChannel.PrivateChatJoinEvent (
				OnJoinPrivateChat );

			// The general UserChange event is used only to update users already shown in this
			// window, through OnUserChange.
			app.Eventchannel.UserChange += new EventChannel.UserChangeEvent (
				UserChangeAsync );

			app.ConnectionStateChange += new App.ConnectionChangeEvent( OnConnectionChanged );

            hlIcon.OpenIconFiles();//アイコンファイル読み込み

			// ウィンドウ設定読み込み
			LoadConfig();
		}

		protected void UserChangeAsync( int sock, string nick, int icon, int color )
		{
			// ユーザー変更通知
			try{
				this.listBox.Parent.BeginInvoke ( this.userChangeDelegate,
					new object[]{ 0, sock, nick, icon, color } );
			}catch( Exception ) {}
		}
		/// <summary>
		/// Filters by list membership, not by PCID, so a change to any listed user is applied
		/// whatever chat the change came from.
		/// </summary>
		protected void OnUserChange( int PCID, int sock, string nick, int icon, int color )
		{
			// ユーザー変更通知
			// ユーザーリストに存在する場合のみ反応
			if( this.isUserListed( sock ) )
			{
				OnAddChangeUser( sock, nick, icon , color );
			}
		}

		protected void OnPrivateChatCreateAsync( int PacketSerial, int PCID, int sock, string nick, int icon, int color )
		{
			// 個人チャット作成
			try{
				this.listBox.Parent.BeginInvoke ( this.createPCDelegate,
					new object[]{ PacketSerial, PCID, sock, nick, icon, color } );
			}catch( Exception ) {}
		}

		/// <summary>
		/// A create event is matched to this window by PacketSerial. Its PCID is stored on the form
		/// before the user is added, so later events filtered by PCID are accepted.
		/// </summary>
		protected void OnPCCreate( int PacketSerial, int PCID, int sock, string nick, int icon, int color )
		{
			// PacketSerialが等しければリストに登録
			if( ((IPrivateChatForm)(this.listBox.Parent)).PacketSerial == PacketSerial )
			{
				((IPrivateChatForm)(this.listBox.Parent)).PCID = PCID;
				OnAddChangeUser( sock, nick, icon, color );
			}
		}

		protected void OnPrivateChatUserChangeAsync( int PCID, int sock, string nick, int icon, int color )
		{
			// 個人チャットユーザー参加or変更
			try{
				this.listBox.Parent.BeginInvoke ( this.addChangeUserDelegate,
					new object[]{ PCID, sock, nick, icon, color } );
			}catch( Exception ) {}
		}

		/// <summary>
		/// Join and change events from other private chats carry a different PCID and are dropped
		/// here.
		/// </summary>
		protected void OnPCPrivateChatUserChange( int PCID, int sock, string nick, int icon, int color )
		{
			// PCIDが等しければリストに登録
			if( ((IPrivateChatForm)(this.listBox.Parent)).PCID == PCID )
			{
				OnAddChangeUser( sock, nick, icon, color );
			}
		}

		protected void OnPrivateChatUserLeaveAsync( int PCID, int sock )
		{
			// 個人チャットユーザー退出
			try{
				this.listBox.Parent.BeginInvoke ( this.userLeaveDelegate,
					new object[]{ PCID, sock } );
			}catch( Exception ) {}
		}

		/// <summary>
		/// A leave only reaches the base OnUserLeave, with its notice, sound and flash, when the
		/// PCID matches this window.
		/// </summary>
		protected void OnPrivateChatUserLeave( int PCID, int sock ) {
			// PCIDが等しければリストから削除
			if( ((IPrivateChatForm)(this.listBox.Parent)).PCID == PCID )
			{
				OnUserLeave( sock );
			}
		}

		protected void OnJoinPrivateChat( int PacketSerial, PacketUserListData[] userList )
		{
			// 個人チャット参加
			try{
				this.listBox.Parent.BeginInvoke ( this.getUserListDelegate,
					new object[]{ PacketSerial, userList } );
			}catch( Exception ) {}
		}

		/// <summary>
		/// The base OnGetUserList clears the list before filling it with the members sent in the
		/// join event.
		/// </summary>
		protected void OnPCGetUserList( int PacketSerial, PacketUserListData[] userList )
		{
			// PacketSerialが等しければユーザーリストに登録
			if( ((IPrivateChatForm)(this.listBox.Parent)).PacketSerial == PacketSerial )
			{
				OnGetUserList( PacketSerial, userList );
			}
		}

		/// <summary>
		/// Hides the base Dispose instead of overriding it, so a call through an
		/// ODUserListManager-typed reference runs the base version.
		/// </summary>
		public new void Dispose()
		{
			// イベントの削除
			app.Eventchannel.PrivateChatCreate -= new EventChannel.PrivateChatCreateEvent (
				OnPrivateChatCreateAsync );
			app.Eventchannel.PrivateChatUserChange -= new EventChannel.PrivateChatUserChangeEvent (
				OnPrivateChatUserChangeAsync );
			app.Eventchannel.PrivateChatUserLeave -= new EventChannel.PrivateChatUserLeaveEvent (
				OnPrivateChatUserLeaveAsync );
			app.Eventchannel.PrivateChatJoin -= new EventChannel.PrivateChatJoinEvent (
				OnJoinPrivateChat );

			app.Eventchannel.UserChange -= new EventChannel.UserChangeEvent (
				UserChangeAsync );
		}
	}
}
