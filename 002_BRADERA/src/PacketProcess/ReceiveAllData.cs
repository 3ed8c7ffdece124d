/*
 * Reads an exact number of bytes from a NetworkStream by looping over Read until the count is
 * reached. End of stream or any read error becomes DisConnectedException; the instance method and
 * the static method do the same work.
 */
using System;
using System.Net.Sockets;

namespace BRADERA.PacketProcess
{
	//=========================================================================
	//全ての受信を保障するクラス
	//=========================================================================
	public class ReceiveAllData
	{
		public ReceiveAllData()
		{
		}

		/// <summary>
		/// データの受信クラス
		/// </summary>
		/// <param name="netStream"></param>
		/// <param name="buffer">読み書きするバイト配列</param>
		/// <param name="offset">バイト配列に書き込むバイト オフセット</param>
		/// <param name="size">読み取るバイト数</param>
		public void Receive(NetworkStream netStream,byte[] buffer,int _offset, int size)
		{
			int receiveSize = 0;
			int offset = _offset;
			int remain = size;

			// Read may return fewer bytes than asked: with size 10, reads of 4 and then 6 end the
			// loop with offset advanced by 10, and size 0 returns without reading.
			while(remain > 0)
			{
				try
				{
					receiveSize = netStream.Read(buffer, offset, remain);
					// A return of 0 means the peer closed the stream. That exception, like any
					// other, is caught below and replaced with a new DisConnectedException.
					if(receiveSize <= 0)
						throw new DisConnectedException();

					offset    += receiveSize;	//次の受信バッファへオフセット
					remain	  -= receiveSize;	//残りのバイト数
				}
				catch(System.Exception)
				{
					//切断された
					throw new DisConnectedException();
				}
			}
		}

        /// <summary>
		/// データの受信クラス
		/// </summary>
		/// <param name="netStream"></param>
		/// <param name="buffer">読み書きするバイト配列</param>
		/// <param name="offset">バイト配列に書き込むバイト オフセット</param>
		/// <param name="size">読み取るバイト数</param>
		public static void ReadAllData(NetworkStream netStream, byte[] buffer, int _offset, int size)
		{
			int receiveSize = 0;
			int offset = _offset;
			int remain = size;

			while (remain > 0)
			{
				try
				{
					receiveSize = netStream.Read(buffer, offset, remain);
					if (receiveSize <= 0)
						throw new DisConnectedException();

					offset += receiveSize;	//次の受信バッファへオフセット
					remain -= receiveSize;	//残りのバイト数
				}
				catch 
				{
					//切断された
					throw new DisConnectedException();
				}
			}
		}
	}
}
