/*
 * Carries out one download or upload once the server has answered the request. Run works on a
 * background thread: it reads the reply fields, removes the request from TaskManager and opens a
 * second connection. It then writes the 16-byte HTXF header, waits out the server queue for
 * downloads, hands a TransferFile to the event channel and runs it on the same thread. Stop and
 * KillThread may come from other threads at any point.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using BRADERA.Helper;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// ダウンロード(202)、アップロード(203)の応答を受けて、転送用接続（サーバーのポート + 1）で転送するスレッド
	/// 応答のフィールド: 107 リファレンス番号、108 転送サイズ、116 順番待ちの数、203 アップロードのレジューム位置
	/// 転送用接続の最初の16バイト: "HTXF" リファレンス番号(4) データサイズ(4、ダウンロードは0) 予約(4)
	/// </summary>
	public class FileTransferThread : IWorkerThread
	{
		private const int PacketKind_DownLoad = 202;

		private const short DataType_FileTransferID = 107;
		private const short DataType_TransferSize = 108;
		private const short DataType_FileWaiting = 116;
		private const short DataType_FileResume = 203;

		private Packet reply;
		private NetworkMediator network;
		private Thread thread;
		private TcpClient transferSocket;
		/// <summary>
		/// Set by Stop from another thread; Run checks it after connecting, during the queue wait
		/// and before handing off.
		/// </summary>
		private bool stop = false;

		public FileTransferThread(Packet reply, NetworkMediator network)
		{
			this.reply = reply;
			this.network = network;
		}

		public void Start()
		{
			Thread t = new Thread(new ThreadStart(Run));
			// Background, so an unfinished transfer does not keep the process alive; the thread
			// field is filled only when Run calls AddThread.
			t.IsBackground = true;
			t.Name = "ファイル転送";
			t.Start();
		}

		/// <summary>
		/// 転送を始める前に止める。接続していれば閉じる
		/// </summary>
		public void Stop()
		{
			stop = true;
			try
			{
				// Null when Stop comes before Run connects; the flag alone then cancels the
				// transfer once the connection is made.
				if (transferSocket != null)
					transferSocket.Close();
			}
			catch (Exception) { }
		}

		private void Run()
		{
			AddThread();

			int serial = reply.SerialNumber;
			TaskManager taskMgr = network.taskMgr;
			EventChannel eventChannel = network.Eventchannel;
			Task task = taskMgr.GetTask(serial);
			RqFileData fileData = (RqFileData)taskMgr.FileTransferQue[serial];

			if (reply.ErrorCode != 0)
			{
				// ローカルファイルのストリームも閉じられる
				taskMgr.RemoveTask(serial);
				eventChannel.OnTransferTaskFailed(serial, reply.ErrMsg);
				return;
			}

			// ストリームは開いたまま、転送キューから外す
			taskMgr.FileTransferQue.Remove(serial);
			taskMgr.RemoveTask(serial);

			eventChannel.OnStartTransferThread(serial, this);

			TransferFile transferFile;
			bool queued = false;
			try
			{
				int referenceNumber = 0;
				long transferSize = 0;
				// -1 means the reply had no waiting-count field, so no queue wait happens.
				int waitingCount = -1;
				long resumeSize = 0;
				foreach (PacketBaseData field in reply)
				{
					switch (field.Type)
					{
						case DataType_FileTransferID:
							referenceNumber = MyArrayConverter.ByteArrayToInt32(field.Data);
							break;
						case DataType_TransferSize:
							// The uint cast keeps sizes of 2 GB and up positive: bytes FF FF FF FF
							// give 4294967295, not -1.
							transferSize = (uint)MyArrayConverter.ByteArrayToInt32(field.Data);
							break;
						case DataType_FileWaiting:
							waitingCount = MyArrayConverter.ByteArrayToInt32(field.Data);
							break;
						case DataType_FileResume:
							resumeSize = DataForkSize(field.Data);
							break;
					}
				}

				transferSocket = new TcpClient(network.Address, network.Port + 1);
				if (stop)
					throw new OperationCanceledException();

				long dataSize = 0;
				if (task.SentPacketKind == PacketKind_DownLoad)
				{
					transferFile = new TransferFile(serial, transferSocket, fileData, transferSize, network.DownloadBufferSize);
				}
				else
				{
					// "FILP" ヘッダと INFO フォーク、DATA と MACR のフォークヘッダ(32)、送るファイルの残り
					RequestedFileData requestedFile = new RequestedFileData(transferSocket);
					requestedFile.SetData(fileData.LocalFileInfo.Name, fileData.FileType, fileData.FileCreator, fileData.Comment,
						fileData.LocalFileInfo.CreationTime, fileData.LocalFileInfo.LastWriteTime, 0, fileData);
					transferFile = new TransferFile(serial, transferSocket, fileData, requestedFile.Data, resumeSize, network.UploadBufferSize);
					dataSize = 32 + requestedFile.Data.Length + transferFile.RemainSize;
				}

				byte[] header = new byte[16];
				System.Text.Encoding.ASCII.GetBytes("HTXF", 0, 4, header, 0);
				Array.Copy(MyArrayConverter.Int32ToByteArray(referenceNumber), 0, header, 4, 4);
				// Stays 0 for downloads; bytes 12 to 15 of the header remain zero.
				Array.Copy(MyArrayConverter.Int32ToByteArray((int)dataSize), 0, header, 8, 4);
				transferSocket.GetStream().Write(header, 0, header.Length);

				if (waitingCount >= 0)
				{
					queued = true;
					// queued is set first so that a failure from here on is not reported as a
					// connect failure.
					eventChannel.OnInitTransferQueNumber(serial, waitingCount, transferSocket, referenceNumber);

					// ダウンロードは順番が来てデータが届くまで待つ。待機中に止められると接続が閉じられる
					while (task.SentPacketKind == PacketKind_DownLoad && !transferSocket.Client.Poll(500000, SelectMode.SelectRead))
					{
						if (stop)
							throw new OperationCanceledException();
					}
				}
				// 閉じられた接続も Poll では読み込み可になる
				if (stop || !transferSocket.Connected)
					throw new OperationCanceledException();
			}
			catch (Exception)
			{
				// Separate try blocks, so a failing socket close, including one for a socket never
				// created, still lets the file stream be closed.
				try { transferSocket.Close(); }
				catch (Exception) { }
				try { fileData.LocalFileStream.Close(); }
				catch (Exception) { }

				// 止められた時と、順番待ちの後（止められると接続が閉じられる）は知らせない
				if (!stop && !queued)
				{
					eventChannel.OnTransferTaskFailed(serial, "ファイル転送の接続ができませんでした。");
				}
				return;
			}

			// Only reached on success; TransferFile.Run then does the transfer on this thread.
			eventChannel.OnAddTransfer(serial, transferFile, transferSocket);
			transferFile.Run();
		}

		/// <summary>
		/// レジュームデータ "RFLT" 版(2) 予約(34) フォーク数(2)、各フォーク 種類(4) サイズ(4) 予約(8) から DATA のサイズ
		/// </summary>
		private static long DataForkSize(byte[] data)
		{
			// The fork count follows the 4-byte tag, 2-byte version and 34 reserved bytes, at
			// bytes 40 and 41, in the layout PacketFileResumeData builds.
			int count = (data[40] << 8) | data[41];
			for (int i = 0; i < count; i++)
			{
				// Each fork entry is 16 bytes, so the second starts at 58; a missing DATA fork
				// gives 0.
				int offset = 42 + i * 16;
				if (System.Text.Encoding.ASCII.GetString(data, offset, 4) == "DATA")
				{
					return (uint)Packet.ToInt32(data, offset + 4);
				}
			}
			return 0;
		}

		#region implement IWorkerThread

		public void AddThread()
		{
			thread = Thread.CurrentThread;
			App.AddRunnningThread(this);
		}

		public void KillThread()
		{
			Stop();
			try { thread.Abort(); }
			catch (Exception) { }
		}

		#endregion
	}
}
