using System;
using System.IO;
using System.Net.Sockets;
using BRADERA.PacketProcess;
using BRADERA.Helper;

namespace BRADERA.TrackerProtocol
{
	/// <summary>	/// トラッカーから渡されてくるヘッダの部分
	/// </summary>
	internal class TrackerPacketInfo
	{
		private int serverQuantity;
		private int dataNumber;
		private byte[] garbage;

		/// <summary>		/// それに収まるサーバの数
		/// </summary>
		public int ServerQuantity
		{
			get
			{
				return serverQuantity;
			}
		}


		/// <summary>		/// 次に来るデータの数
		/// </summary>
		public int DataNumber
		{
			get
			{
				return dataNumber;
			}
		}

		public TrackerPacketInfo()
		{
		}
        /// <summary>
        /// データの受信開始
        /// </summary>
        public void StartReceive(TcpClient TrackerSocket)
        {
            try
            {
                NetworkStream stream=TrackerSocket.GetStream();
                // The first four header bytes are read and discarded.
                garbage=new byte[4];
                ReceiveAllData receive=new ReceiveAllData();
                receive.Receive(stream,garbage,0,garbage.Length);
                BinaryReader bReader=new BinaryReader(stream,System.Text.Encoding.BigEndianUnicode);
                // Each ReadChar takes two big-endian bytes, so both counts are unsigned 16-bit, 0
                // to 65535. On failure the exception is passed on to the caller.
                this.serverQuantity=bReader.ReadChar();
                this.dataNumber=bReader.ReadChar();
            }
            catch(Exception)
            {
                throw;
            }
        }

	}//TrackerPacketinfo 読みもと
}//BRADERA.TrackerProtocol
