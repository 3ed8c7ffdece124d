namespace BRADERA.Win32API
{
	/// <summary>
	/// WM_MsgList の概要の説明です。
	/// </summary>
	public class WM_MsgList
	{
		/// <summary>
		/// Private constructor, so the class only serves as a holder for constants.
		/// </summary>
		private WM_MsgList()
		{
		}
		/// <summary>
		/// ログオフの通知
		/// </summary>
		public const int WM_QUERYENDSESSION = 0x0011;

		public const int EM_SCROLLCARET = 0x00B7;
	}
}
