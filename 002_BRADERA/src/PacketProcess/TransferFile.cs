/*
 * Moves the contents of one file over a transfer connection on the calling thread. A download
 * reads the 24-byte header and then every fork, writing only DATA to the local stream. An upload
 * sends the prepared head, then a DATA fork from the resume position, then an empty MACR fork.
 * Copy drives both directions, updating RemainSize and pausing on ResetEvent for rate limits;
 * StopTransfer sets Interrupted and closes the socket. Run closes the connection and the file,
 * then raises at most one of the three events with the packet serial.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// 転送用接続でファイルの中身を送受信する
	/// "FILP" 版(2) 予約(16) フォーク数(2) に続いて、各フォーク 種類(4) 圧縮(4) 予約(4) サイズ(4) と中身。
	/// ダウンロードは DATA フォークを .hpf に追記し、アップロードはレジューム位置からファイルを送る。
	/// 終わると OnCompleted、Interrupted が立っていれば OnInterrupted、それ以外の失敗は OnErr。
	/// </summary>
	public class TransferFile
	{
		public delegate void TransferActionEventHandler(int packetSerial);

		public event TransferActionEventHandler OnCompleted;
		public event TransferActionEventHandler OnInterrupted;
		public event TransferActionEventHandler OnErr;

		private const int ForkHeaderSize = 16;

		private int packetSerial;
		private TcpClient transferSocket;
		private RqFileData fileData;
		private bool download;
		private byte[] head;
		private int bufferSize;

		/// <summary>
		/// Starts signalled, so Copy runs freely until a rate limiter resets it.
		/// </summary>
		private ManualResetEvent resetEvent = new ManualResetEvent(true);
		/// <summary>
		/// With -1, WaitOne in Copy waits without limit while the event is reset.
		/// </summary>
		private int sleepTime = -1;
		private bool interrupted = false;
		private long remainSize;
		private long initialRemainSize;
		private DateTime startTime = DateTime.Now;

		/// <summary>
		/// 速度制限で休止させる時は Reset され、SleepTime ミリ秒待つ。Set で再開する。
		/// </summary>
		public ManualResetEvent ResetEvent
		{
			get { return resetEvent; }
		}

		/// <summary>
		/// 休止時間(ms)。-1 なら休止しない
		/// </summary>
		public int SleepTime
		{
			get { return sleepTime; }
			set { sleepTime = value; }
		}

		public bool Interrupted
		{
			get { return interrupted; }
			set { interrupted = value; }
		}

		/// <summary>
		/// 残りのデータサイズ
		/// </summary>
		public long RemainSize
		{
			get { return remainSize; }
		}

		/// <summary>
		/// この転送を始めた時の残りのデータサイズ
		/// </summary>
		public long InitialRemainSize
		{
			get { return initialRemainSize; }
		}

		public DateTime StartTime
		{
			get { return startTime; }
		}

		/// <summary>
		/// ダウンロード
		/// </summary>
		public TransferFile(int packetSerial, TcpClient transferSocket, RqFileData fileData, long transferSize, int bufferSize)
		{
			this.packetSerial = packetSerial;
			this.transferSocket = transferSocket;
			this.fileData = fileData;
			this.bufferSize = bufferSize;
			this.download = true;
			// DATA フォークのヘッダを読むまでは転送サイズで代用する
			this.remainSize = this.initialRemainSize = transferSize;
		}

		/// <summary>
		/// アップロード。head は "FILP" ヘッダと INFO フォーク（RequestedFileData.Data）
		/// </summary>
		public TransferFile(int packetSerial, TcpClient transferSocket, RqFileData fileData, byte[] head, long resumeSize, int bufferSize)
		{
			this.packetSerial = packetSerial;
			this.transferSocket = transferSocket;
			this.fileData = fileData;
			this.bufferSize = bufferSize;
			this.download = false;
			this.head = head;
			// Skips the bytes the server already has; RemainSize is what is left, e.g. a 1000-byte
			// file resumed at 400 sends 600.
			fileData.LocalFileStream.Seek(resumeSize, SeekOrigin.Begin);
			this.remainSize = this.initialRemainSize = fileData.LocalFileInfo.Length - resumeSize;
		}

		/// <summary>
		/// 転送を止める。読み書き中の接続を閉じる
		/// </summary>
		public void StopTransfer()
		{
			interrupted = true;
			// Setting the event wakes a Copy paused by the rate limit, so it sees the flag and
			// throws.
			resetEvent.Set();
			try
			{
				transferSocket.Close();
			}
			catch (Exception) { }
		}

		/// <summary>
		/// 転送を行い、結果をイベントで知らせる（呼んだスレッドで実行）
		/// </summary>
		internal void Run()
		{
			startTime = DateTime.Now;
			TransferActionEventHandler result;
			try
			{
				NetworkStream stream = transferSocket.GetStream();
				if (download)
				{
					Receive(stream);
				}
				else
				{
					Send(stream);
				}
				// The event is picked here but raised only after the socket and file are closed.
				result = OnCompleted;
			}
			catch (Exception)
			{
				// Any failure after StopTransfer, including the read error its Close causes,
				// counts as an interruption.
				result = interrupted ? OnInterrupted : OnErr;
			}

			// 失敗した時も、次の要求で同じファイルを開き直せるように閉じる
			try { transferSocket.Close(); }
			catch (Exception) { }
			try { fileData.LocalFileStream.Close(); }
			catch (Exception) { }

			if (result != null)
			{
				result(packetSerial);
			}
		}

		private void Receive(NetworkStream stream)
		{
			byte[] header = new byte[24];
			ReceiveAllData.ReadAllData(stream, header, 0, header.Length);
			// The fork count is the big-endian value in bytes 22 and 23, after FILP(4), version(2)
			// and reserved(16).
			int forkCount = (header[22] << 8) | header[23];

			byte[] forkHeader = new byte[ForkHeaderSize];
			for (int i = 0; i < forkCount; i++)
			{
				ReceiveAllData.ReadAllData(stream, forkHeader, 0, ForkHeaderSize);
				string forkType = System.Text.Encoding.ASCII.GetString(forkHeader, 0, 4);
				// The size is read as unsigned, so values above 2^31 - 1 stay positive.
				long size = (uint)Packet.ToInt32(forkHeader, 12);

				if (forkType == "DATA")
				{
					// Once the real DATA size is known, the progress counters and the start time
					// restart from it.
					remainSize = initialRemainSize = size;
					startTime = DateTime.Now;
					Copy(stream, fileData.LocalFileStream, size, true);
					fileData.LocalFileStream.Flush();
				}
				else
				{
					// INFO と MACR は読み捨てる
					Copy(stream, null, size, false);
				}
			}
		}

		private void Send(NetworkStream stream)
		{
			stream.Write(head, 0, head.Length);
			// The DATA fork size is RemainSize, the bytes left after the resume position.
			stream.Write(RequestedFileData.ForkHeader("DATA", remainSize), 0, ForkHeaderSize);
			Copy(fileData.LocalFileStream, stream, remainSize, true);
			stream.Write(RequestedFileData.ForkHeader("MACR", 0), 0, ForkHeaderSize);
			stream.Flush();
		}

		/// <summary>
		/// size バイトを bufferSize ずつ移す。count なら RemainSize を減らし、速度制限と中断を見る
		/// </summary>
		private void Copy(Stream from, Stream to, long size, bool count)
		{
			// A buffer size of zero or less falls back to 1024 bytes.
			byte[] buffer = new byte[bufferSize > 0 ? bufferSize : 1024];
			while (size > 0)
			{
				if (count)
				{
					// Waits at most sleepTime ms while the event is reset and returns at once when
					// it is set; the interrupt check then stops a transfer that was halted during
					// the pause before the next block.
					int wait = sleepTime;
					resetEvent.WaitOne(wait, false);
					if (interrupted)
						throw new IOException("中断されました");
				}

				int length = (int)Math.Min(buffer.Length, size);
				if (from is NetworkStream)
				{
					ReceiveAllData.ReadAllData((NetworkStream)from, buffer, 0, length);
				}
				else
				{
					// A file read may return fewer bytes than asked, so length becomes the count
					// actually read; a return of 0 fails the transfer.
					length = from.Read(buffer, 0, length);
					if (length <= 0)
						throw new IOException("ファイルを読み込めません");
				}
				if (to != null)
				{
					to.Write(buffer, 0, length);
				}
				size -= length;
				if (count)
				{
					remainSize -= length;
				}
			}
		}
	}
}
