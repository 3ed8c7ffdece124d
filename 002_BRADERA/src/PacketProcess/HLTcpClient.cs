/*
 * Subclass of TcpClient that makes the protected Active and Client members public and read-only,
 * so other classes can check the connection state and reach the underlying socket.
 */
using System.Net;
using System.Net.Sockets;

namespace BRADERA.PacketProcess
{
	public class HLTcpClient : TcpClient
	{
		//デフォルトコンストラクタ
		public HLTcpClient() : base() { }
		//ローカルエンドポイント
		public HLTcpClient(IPEndPoint localEP) : base(localEP) { }
		//ホスト、ポート
		public HLTcpClient(string hostname, int port) : base(hostname, port) { }

		//クライアントが接続状態かどうかを返す
		public new bool Active { get{ return base.Active;}}

		//下位のソケットを返す
		//自分のSocket返すので、親Clientプロパティ回避
		public new Socket Client { get{ return base.Client;}}
	}
}
