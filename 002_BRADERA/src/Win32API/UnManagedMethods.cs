using System;
using System.Runtime.InteropServices;
using System.Text;

namespace BRADERA.Win32API
{
	/// <summary>
	/// シェルの項目 ID リスト (PIDL) を扱う shell32 の関数
	/// </summary>
	internal class UnManagedMethods
	{
		/// <summary>
		/// パスの最大長 (文字数)
		/// </summary>
		internal const int MAX_PATH = 260;

		/// <summary>
		/// PIDL のファイルシステム上のパスを pszPath (MAX_PATH 文字以上) に入れる。
		/// パスを持たない項目 (コントロールパネルなど) では false。
		/// </summary>
		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		internal static extern bool SHGetPathFromIDList(IntPtr pidl, StringBuilder pszPath);

		[DllImport("shell32.dll")]
		private static extern int SHGetMalloc(out IMalloc ppMalloc);

		/// <summary>
		/// シェルが確保したメモリ (PIDL など) をシェルのアロケータで解放する
		/// </summary>
		internal static void SHMemFree(IntPtr ptr)
		{
			IMalloc malloc;
			if (SHGetMalloc(out malloc) == 0)
			{
				malloc.Free(ptr);
				Marshal.ReleaseComObject(malloc);
			}
		}
	}
}
