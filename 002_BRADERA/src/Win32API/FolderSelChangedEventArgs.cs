/*
 * Carries the item ID list of a newly selected folder. CurSelFolderPath converts it to a path in a
 * MAX_PATH buffer, and Dispose frees it, after which neither property may be used.
 */
using System;
using System.Text;

namespace BRADERA.Win32API
{
	/// <summary>
	/// Summary description for FolderSelChangedEventArgs.
	/// </summary>
	public class FolderSelChangedEventArgs : EventArgs, IDisposable
	{
		private IntPtr pidlNewSelect;

		internal FolderSelChangedEventArgs(IntPtr pidlNewSelect)
		{
			this.pidlNewSelect = pidlNewSelect;
		}

		public IntPtr CurSelFolderPidl {
			get { return pidlNewSelect; }
		}

		public string CurSelFolderPath {
			get {
				StringBuilder folderPath = new StringBuilder(UnManagedMethods.MAX_PATH);
				UnManagedMethods.SHGetPathFromIDList(pidlNewSelect, folderPath);
				return folderPath.ToString();
			}
		}

		public void Dispose() {
			UnManagedMethods.SHMemFree(pidlNewSelect);
		}
	}//FolderSelChangedEventArgs
}//BRADERA.Win32API
