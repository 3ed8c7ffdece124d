/*
 * Wraps the Win32 FlashWindowEx and FlashWindow calls to flash a window's taskbar button. Each
 * helper fills a FLASHWINFO with the window handle, the flags and the struct's own size. The
 * timerCheck flag chooses FlashWindowEx, and any exception from that call falls back to a single
 * FlashWindow toggle.
 */
using System;
using System.Runtime.InteropServices;

namespace BRADERA.Win32API
{
	/// <summary>	/// タスクバーアイコンを点滅させるためのWINAPIクラス
	/// </summary>
	public class FLASHWINDOWEX
	{
		public FLASHWINDOWEX()
		{
		}


		/// <summary>
		/// Field order and types follow the Win32 FLASHWINFO layout. uCount and dwTimeout stay 0,
		/// so with the timer flags flashing runs until stopped, at the default blink rate.
		/// </summary>
		internal struct FLASHWINFO
		{
			internal int       cbSize ;
			internal IntPtr    hwnd ;
			internal int       dwFlags ;
			internal int       uCount ;
			internal int       dwTimeout ;
		}


		internal const int FLASHW_STOP=0;
		internal const int FLASHW_CAPTION=1;
		internal const int FLASHW_TRAY=2;
		internal const int FLASHW_ALL=3;
		internal const int FLASHW_TIMER=4;
		internal const int FLASHW_TIMERNOFG=12;

		[DllImport("User32.dll")]
		internal static extern int FlashWindowEx(
			    ref FLASHWINFO flashInfo
		    );

		[DllImport("User32.dll")]
		internal static extern int FlashWindow(
				IntPtr hwnd,
				int bInvert
			);
		

        /// <summary>
        /// 指定時間にタスクバーアイコンを点滅させる
        /// </summary>
        public static void FlashTray_TIMER(IntPtr hwnd,bool timerCheck)
        {
            FLASHWINFO winInfo = new FLASHWINFO();

            winInfo.hwnd=hwnd;
            // FLASHW_TIMER keeps the tray button flashing until StopFlash sends FLASHW_STOP.
            winInfo.dwFlags=FLASHW_TRAY | FLASHW_TIMER;
            // The API takes the struct size in cbSize, and Marshal.SizeOf measures the unmanaged
            // layout.
            winInfo.cbSize=Marshal.SizeOf(winInfo);

            try
            {
                if(timerCheck)
                {
                    FlashWindowEx(ref winInfo);
                }
                else
                {
                    // FlashWindow with bInvert 1 flips the window's flash state once instead of
                    // repeating.
                    FlashWindow(hwnd,1);
                }
            }
            catch
            {
                try
                {
                    FlashWindow(hwnd,1);
                }
                catch(Exception)
                {
                }
            }
        }


        /// <summary>
        /// アクティブになるまでタスクバーアイコンを点滅させる
        /// </summary>
        public static void FlashTray_Active(IntPtr hwnd,bool timerCheck)
        {
            FLASHWINFO winInfo = new FLASHWINFO();

            winInfo.hwnd=hwnd;
            // FLASHW_TIMERNOFG includes the timer bit, and flashing stops on its own when the
            // window comes to the foreground.
            winInfo.dwFlags=FLASHW_TRAY | FLASHW_TIMERNOFG;
            winInfo.cbSize=Marshal.SizeOf(winInfo);

            try
            {
                if(timerCheck)
                {
                    FlashWindowEx(ref winInfo);
                }
                else
                {
                    FlashWindow(hwnd,1);
                }
            }
            catch
            {
                try
                {
                    FlashWindow(hwnd,1);
                }
                catch(Exception)
                {
                }
            }
        }
        /// <summary>
        /// 指定されたウィンドウを点滅を止める
        /// </summary>
        public static void StopFlash(IntPtr hwnd)
        {
            FLASHWINFO winInfo = new FLASHWINFO();

            winInfo.hwnd=hwnd;
            winInfo.dwFlags=FLASHW_STOP;
            winInfo.cbSize=Marshal.SizeOf(winInfo);

            try
            {
                // FLASHW_STOP ends the flashing; the fallback FlashWindow call with 0 returns the
                // window to its normal state.
                FlashWindowEx(ref winInfo);
            }
            catch
            {
                try
                {
                    FlashWindow(hwnd,0);
                }
                catch(Exception)
                {
                }
            }
        }
	}//FLASHWINDOWEX
}//BRADERA.Win32API
