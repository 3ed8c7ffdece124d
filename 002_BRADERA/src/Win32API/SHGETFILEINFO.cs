/*
 * Wraps shell32's SHGetFileInfo to fetch large or small icons for a file extension or for a
 * folder. Every getter passes SHGFI_USEFILEATTRIBUTES, so the shell answers from the given name
 * and attributes without needing the file to exist. TakeIcon then copies the result into a managed
 * Icon and destroys the shell's handle. The caller owns each returned icon.
 */
using System;
using System.Runtime.InteropServices;

namespace BRADERA.Win32API
{
	public class SHGETFILEINFO
	{
		// ICONの時のビットフラグ値。
		internal const int SHGFI_ICON = 0x000000100;     // get icon
		/// <summary>
		/// Zero adds no bit, so large size is chosen simply by leaving out SHGFI_SMALLICON.
		/// </summary>
		internal const int SHGFI_LARGEICON = 0x000000000;     // get large icon
		internal const int SHGFI_SMALLICON = 0x000000001;     // get small icon

		// 見つからない時のビットフラグの値。
		internal const int SHGFI_USEFILEATTRIBUTES = 0x000000010;

		// ディレクトリのINDEX値。
		internal const int FILE_ATTRIBUTE_DIRECTORY = 0x00000010;

		// タイプ
		internal const int SHGFI_TYPENAME = 0x000000400;
		// The SHGetFileInfo structure.
		internal struct SHFILEINFO 
		{
			internal IntPtr hIcon;   
			internal int iIcon; 
			internal int dwAttributes; 
			[MarshalAs(UnmanagedType.LPTStr)]
			internal string szDisplayName; 
			[MarshalAs(UnmanagedType.LPTStr)]
			internal string szTypeName;
		};

		// Import it the DLL.
		[DllImport("shell32.dll")]
		internal static extern int SHGetFileInfo(string pszPath, 
			int dwFileAttributes, 
			ref SHFILEINFO psfi, 
			int cbFileInfo, 
			int uFlags);

		[DllImport("user32.dll")]
		private static extern bool DestroyIcon(IntPtr hIcon);

		// Copies the shell icon into a managed icon and frees the shell's handle.
		private static System.Drawing.Icon TakeIcon (IntPtr hIcon)
		{
			// Order matters: the clone is taken while hIcon is still valid, the native handle is
			// destroyed afterwards, and the using block disposes the temporary wrapper.
			using (System.Drawing.Icon icon = System.Drawing.Icon.FromHandle (hIcon))
			{
				System.Drawing.Icon copy = (System.Drawing.Icon)icon.Clone ();
				DestroyIcon (hIcon);
				return copy;
			}
		}

		// Get the File Icon.
		public static System.Drawing.Icon GetLargeIcon (string Extension)
		{
			SHFILEINFO shfi = new SHFILEINFO();
			shfi.iIcon = 0;
			// For ".txt" the flags are 0x10 | 0x0 | 0x100 = 0x110. The return value is ignored,
			// and hIcon is used as it comes back.
			SHGetFileInfo(Extension, 0, ref shfi, Marshal.SizeOf(shfi), SHGFI_USEFILEATTRIBUTES | SHGFI_LARGEICON | SHGFI_ICON);
			return TakeIcon (shfi.hIcon);
		}

		public static System.Drawing.Icon GetSmallIcon (string Extension)
		{
			SHFILEINFO shfi = new SHFILEINFO();
			shfi.iIcon = 0;
			SHGetFileInfo(Extension, 0, ref shfi, Marshal.SizeOf(shfi), SHGFI_USEFILEATTRIBUTES | SHGFI_SMALLICON | SHGFI_ICON);
			return TakeIcon (shfi.hIcon);
		}

		public static System.Drawing.Icon GetLargeFolderIcon ()
		{
			SHFILEINFO shfi = new SHFILEINFO();
			shfi.iIcon = 0;
			// String.Empty で、フォルダの大サイズアイコンが取得される。
			SHGetFileInfo("", FILE_ATTRIBUTE_DIRECTORY, ref shfi, Marshal.SizeOf(shfi), SHGFI_USEFILEATTRIBUTES | SHGFI_LARGEICON | SHGFI_ICON);
			return TakeIcon (shfi.hIcon);
		}

		public static System.Drawing.Icon GetSmallFolderIcon ()
		{
			SHFILEINFO shfi = new SHFILEINFO();
			shfi.iIcon = 0;
			// String.Empty で、フォルダの小サイズアイコンが取得される。
			SHGetFileInfo("", FILE_ATTRIBUTE_DIRECTORY, ref shfi, Marshal.SizeOf(shfi), SHGFI_USEFILEATTRIBUTES | SHGFI_SMALLICON | SHGFI_ICON);
			return TakeIcon (shfi.hIcon);
		}

	}
}
