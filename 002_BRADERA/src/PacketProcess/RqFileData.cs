/*
 * Owns the local side of one transfer. It opens the file stream that TransferFile reads or writes
 * and records its FileInfo, and for uploads it carries the INFO fork values. Each open method
 * replaces both the stream and the info, and returns false instead of throwing.
 */
using System;
using System.IO;
using BRADERA.Helper;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// 転送するローカルファイル
	/// ダウンロードは 保存先\名前.hpf に書き込み（レジュームなら追記）、完了後に .hpf を外した名前に変更される。
	/// アップロードはローカルファイルを読み込む。
	/// </summary>
	public class RqFileData
	{
		private FileInfo localFileInfo;
		private FileStream localFileStream;

		// アップロード時のサーバー上の名前と、INFO フォークに書く情報
		public string UpName = "";
		public string FileType = "";
		public string FileCreator = "";
		public string Comment = "";

		public FileInfo LocalFileInfo
		{
			get { return localFileInfo; }
		}

		public FileStream LocalFileStream
		{
			get { return localFileStream; }
		}

		/// <summary>
		/// ダウンロードするファイルを開く
		/// </summary>
		/// <param name="remotePath">':' 区切りのサーバー上のパス。最後の要素がファイル名</param>
		/// <param name="saveFolder">保存先フォルダ</param>
		/// <param name="resume">true なら既存の .hpf に追記する</param>
		public bool OpenLocalDLFile(string remotePath, string saveFolder, bool resume)
		{
			try
			{
				string[] nameSplit = remotePath.Split(':');
				// Only the last ':'-separated element is used, and it passes through
				// StringToFileName before ".hpf" is added; "Folder:a.txt" names the file from
				// "a.txt".
				string name = SupportClass.StringToFileName(nameSplit[nameSplit.Length - 1]);
				string path = saveFolder + @"\" + name + ".hpf";

				// Append keeps the bytes already saved for a resume, while Create empties any
				// existing file; FileShare.Read lets others read during writing.
				localFileStream = new FileStream(path, resume ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.Read);
				// 開いた後に作るので、Length は書き込み前の長さ（レジューム位置）を返す
				localFileInfo = new FileInfo(path);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// アップロードするファイルを開く
		/// </summary>
		public bool OpenLocalUPFile(string localPath)
		{
			try
			{
				// TransferFile later seeks this stream to the resume position.
				localFileStream = new FileStream(localPath, FileMode.Open, FileAccess.Read, FileShare.Read);
				localFileInfo = new FileInfo(localPath);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
