/*
 * User-list actions: private message, user info, kick, ban, private chat, dispose.
 */
using System.Windows.Forms;

using BRADERA.PacketProcess;

namespace BRADERA.GUI
{
	/// <summary>
	/// UserListManager の概要の説明です。
	/// </summary>
	public interface IUserListManager
	{
		void PMSend ();
		void RequestUserInfo ();
		void KickUser ();
		void BANUser ();
		void StartPrivateChat();
		void Dispose ();
	}
}
