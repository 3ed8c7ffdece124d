/*
 * Wraps two user32 calls. SendMessage is exposed directly, and ShowWindow is reached only through
 * ShowNoActiveWindow with SW_SHOWNOACTIVATE (4).
 */
using System;
using System.Runtime.InteropServices;

namespace BRADERA.Win32API
{
	/// <summary>
	/// ウィンドウへのメッセージ送信と表示
	/// </summary>
	public class MessageSend
	{
		private const int SW_SHOWNOACTIVATE = 4;

		/// <summary>
		/// メッセージを送り、ウィンドウが処理し終えた時の戻り値を返す
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		private static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

		/// <summary>
		/// ウィンドウをアクティブにせずに表示する (今のアクティブウィンドウはそのまま)
		/// </summary>
		public static void ShowNoActiveWindow(IntPtr hWnd)
		{
			ShowWindow(hWnd, SW_SHOWNOACTIVATE);
		}
	}
}
