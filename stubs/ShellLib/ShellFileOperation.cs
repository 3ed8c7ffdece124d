// A stand-in for ShellFileOperation of the ShellLib library (a wrapper of the Windows shell's
// SHFileOperation), which is not to be had: only what the client calls, copying files. It copies
// for real, and asks before it replaces a file, as the shell does.
using System;
using System.IO;
using System.Windows.Forms;

namespace ShellLib
{
	public class ShellFileOperation
	{
		public enum FileOperations
		{
			FO_COPY = 0x0002,
		}

		public FileOperations Operation;
		public IntPtr OwnerWindow;
		public string[] SourceFiles;
		public string[] DestFiles;

		/// <summary>
		/// SourceFiles[i] を DestFiles[i] にコピーする。A file the user does not want replaced is
		/// skipped; an error is shown and stops the operation. True when it ran to the end.
		/// </summary>
		public bool DoOperation()
		{
			IWin32Window owner = Control.FromHandle(OwnerWindow);
			for (int i = 0; i < SourceFiles.Length; i++)
			{
				try
				{
					if (File.Exists(DestFiles[i]) && MessageBox.Show(owner, DestFiles[i] + " は既にあります。置き換えますか？",
						"ファイルの上書き確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					{
						continue;
					}
					File.Copy(SourceFiles[i], DestFiles[i], true);
				}
				catch (Exception e)
				{
					MessageBox.Show(owner, e.Message, "ファイルをコピーできません", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			return true;
		}
	}
}
