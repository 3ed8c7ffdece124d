/*
 * Holds one chat user's ID, icon number, nick and color flags, and lets scripts act on that user.
 * SendPM, GetUserInfo, KickUser and BANUser pass the stored ID to the client reached through
 * scriptObject. The State property decodes the color flags into a UserSate.
 */
using BRADERA.Script;

namespace BRADERA
{
	/// <summary>	/// ユーザー情報を格納するクラス
	/// スクリプトからアクセスできる
	/// </summary>
	public class UserData  
	{
		private struct UserStateColor
		{
			/// <summary>
			/// Bit masks that State tests against the user color; ADMIN covers 0x10 together with
			/// the CAN_DISCONNECT_USERS bit 0x2.
			/// </summary>
			internal const short HAS_BEEN_IDLE=0x1;
			internal const short CAN_DISCONNECT_USERS=0x2;
			internal const short ADMIN=0x12;
		}//ユーザーの状態を表すハードコーディング
		private int sock;
		private int icon;
		private short clr;

		private ScriptObject scriptObject;

		internal UserData(int userID,int icon,short color,string nick,ScriptObject scriptObject)
		{
			sock=userID;
			this.icon=icon;
			clr=color;
			this.nick=nick;
		}

		#region  外部IF
	
		/// <summary>		/// このユーザにプライベートメッセージを送る
		/// </summary>
		public int SendPM(string message)
		{
			// scriptObject is set only through the Scriptobject property, which must be assigned
			// before any of these calls.
			return scriptObject.client.SendPM(message,userID);
		}
		public string GetUserInfo()
		{
			return scriptObject.client.GetUserInfo(userID);
		}
		/// <summary>		/// ユーザーを切る
		/// </summary>
		public int KickUser()
		{
			return scriptObject.client.KickUser(userID);
		}
		/// <summary>		/// ユーザーを追放する
		/// </summary>
		public int BANUser()
		{
			return scriptObject.client.BANUser(userID);
		}

		/// <summary>		/// ユーザーのIDを返す
		/// </summary>
		public int userID
		{
			get
			{
				return sock;
			}
		}

		/// <summary>		/// ユーザのアイコンの番号
		/// </summary>
		public int Icon
		{
			get
			{
				return icon;
			}
		}

		/// <summary>		/// アイコン番号のセットする
		/// </summary>
		internal void SetIcon(int icon)
		{
			this.icon=icon;			
		}
		/// <summary>		/// ユーザー名をセットする
		/// </summary>
		internal void SetName(string name)
		{
			nick=name;
		}

		/// <summary>		/// ユーザーの内部カラー情報
		/// </summary>
		internal short UserColor
		{
			get
			{
				return clr;
			}
			set
			{
				clr=value;
			}
		}

		/// <summary>		/// ニックネームを返す
		/// </summary>
		public string nickName
		{
			get
			{
				return nick;
			}
		}

		/// <summary>		/// スクリプトが掴んでいる各種オブジェクト群を取り出す
		/// </summary>
		internal ScriptObject Scriptobject
		{
			get
			{
				return scriptObject;
			}
			set
			{
				scriptObject=value;
			}
		}
		private string nick=null;
		#endregion  外部IF

		/// <summary>		/// ユーザーの状態を表す列挙型
		/// </summary>
		public enum UserSate
		{
			UserActive=1,
			UserIdle,
			AdminActive,
			AdminIdle,
			HeadAdminActive,
			HeadAdminIdle
		}//enum UserSate ユーザーの状態を表す

		public UserSate State
		{
			get
			{
				// Later tests override earlier ones, and the idle bit then adds one, moving from
				// an Active value to the matching Idle value. Color 0x13: 0x2 is set, giving
				// AdminActive; 0x12 is fully set, giving HeadAdminActive (5); bit 0x1 then gives
				// HeadAdminIdle (6). Color 0x10 alone matches neither mask and stays UserActive.
				int result=(int)UserSate.UserActive;
				if((UserColor&(short)(UserStateColor.CAN_DISCONNECT_USERS))==(UserStateColor.CAN_DISCONNECT_USERS))
					result=(int)UserSate.AdminActive;
				if((UserColor&(short)(UserStateColor.ADMIN))==(UserStateColor.ADMIN))
					result=(int)UserSate.HeadAdminActive;
				if((UserColor&(short)UserStateColor.HAS_BEEN_IDLE)==(UserStateColor.HAS_BEEN_IDLE))
					result++;
				return (UserSate)result;
			}
			
		}
	}// UserData スクリプトから呼ばれる
}//BRADERA
