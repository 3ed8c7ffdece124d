/*
 * Runs a dedicated thread that reads one packet at a time from the server socket and dispatches
 * it. A reply to a tracked task is matched by serial number: download and upload replies go to
 * their own FileTransferThread, and every other reply goes to the shared decoder. Packets that are
 * not replies go straight to the decoder. The loop ends when the connection drops, or when
 * StopLoop is set and the next receive returns. After the loop it closes the stream, and if no
 * stop was requested it raises Disconnected and shows a message box without blocking.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using BRADERA.DOC;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// パケット受信ループをスレッドで実行
	/// </summary>
    public class MessegeLoop : BRADERA.IWorkerThread
    {
        /// <summary>
        /// A single decoder is reused for every packet handled on this thread.
        /// </summary>
        PacketDecode.PacketDecoder packetDecoder = new PacketDecode.PacketDecoder();
        HLTcpClient HLSocket;
        System.Threading.Thread MsgListener = null;
        NetworkMediator network;
        delegate void ShowMessage(string Msg);
        const int PacketKind_Task = 0x00010000;

        const int PacketKind_DownLoad = 202;
        const int PacketKind_UpLoad = 203;

        ShowMessage showMessage = null;

        Thread thread;

        bool aborting = false;
        private bool stopLoop = false;

        private MessegeLoop() { }

        public MessegeLoop(NetworkMediator network)
        {
            this.network = network;
            this.HLSocket = network.HLSocket;
            MsgListener = new Thread(new ThreadStart(Run));
            // A foreground thread, so the process keeps running while the loop is alive.
            MsgListener.IsBackground = false;
            MsgListener.Name = "メッセージループ";
            // Stored as a delegate so Run can call it with BeginInvoke, which shows the box on a
            // pool thread while the loop thread finishes.
            this.showMessage = new ShowMessage(this.ShowMessageAsync);
        }

        private void ShowMessageAsync(string Msg)
        {
            MessageBox.Show(Msg, 
                "メッセージ",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        // コールバック
        private void CallBack(IAsyncResult ar)
        {
        }

        /// <summary>
        /// Must be called only once, because Thread.Start throws ThreadStateException on a thread
        /// that has already been started.
        /// </summary>
        public void Start() { MsgListener.Start(); }

        public void Stop()
        {
            if (MsgListener != null && MsgListener.IsAlive)
            {
                // The flag is set before Abort so that the DisConnectedException handler in Run
                // does not break out of the loop; the abort itself ends the thread.
                try { aborting = true; MsgListener.Abort(); }
                catch (Exception) { /*pass*/}
                MsgListener = null;
            }
        }

        /// <summary>
        /// The flag is only read after StartReceive returns, so a stop takes effect once the next
        /// packet arrives or the blocking receive is unblocked.
        /// </summary>
        public bool StopLoop
        {
            get { return stopLoop; }
            set { stopLoop = value; }
        }

        // リスナーループ
        private void Run()
        {
            // The thread is registered first so that KillThread can later abort it.
            AddThread();

            while (true)
            {
                try
                {
                    Packet packet = new Packet(HLSocket);
                    packet.StartReceive();

                    // Checked after the receive, so the packet that arrives after a stop request
                    // is dropped without being decoded.
                    if (stopLoop)
                        break;

                    if (packet.Kind == PacketKind_Task)
                    {
                        Task svrResponse = network.taskMgr.GetTask(packet.SerialNumber);
                        // A reply whose serial has no task is dropped silently.
                        if (svrResponse != null)
                        {
                            if ((svrResponse.SentPacketKind == PacketKind_DownLoad) || (svrResponse.SentPacketKind == PacketKind_UpLoad))
                            {
                                // Transfers run on their own thread so this loop keeps reading
                                // packets during a download or upload.
                                FileTransferThread thread = new FileTransferThread(packet, network);
                                thread.Start();
                            }
                            else
                            {
                                packetDecoder.StartDecode(packet, network);
                            }
                        }
                    }
                    else
                    {
                        packetDecoder.StartDecode(packet, network);
                    }
                }
                catch (NullTaskException)
                { }
                catch (TaskErrException)
                { }
                catch (DisConnectedException)
                {
                    // This ends the loop unless Stop set aborting, in which case the thread abort
                    // ends it instead.
                    if (!aborting) break;
                }
                catch (IllegalPacketException)
                {
                    try
                    {
                        // Discards the bytes waiting right now so the next read starts fresh; for
                        // example, if 40 bytes are available, 40 are read and thrown away, and
                        // bytes arriving later are not affected.
                        byte[] buffer = new byte[HLSocket.Client.Available];
                        ReceiveAllData.ReadAllData(HLSocket.GetStream(), buffer, 0, buffer.Length);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            try
            {
                if (HLSocket != null && HLSocket.Client.Connected)
                    HLSocket.GetStream().Close();
            }
            catch (Exception) { /*pass*/ }

            // When stopLoop is false the loop ended because the connection dropped rather than
            // because a stop was asked for, so only then is the rest of the program told about it.
            if (!stopLoop)
            {
                network.Eventchannel.OnDisconnected();
                AsyncCallback ar = new AsyncCallback(this.CallBack);
                showMessage.BeginInvoke("サーバーから切断されました。", ar, null);
            }
        }

        // 自分のスレッドを表す
        public void AddThread()
        {
            // Called from Run, so this is the loop thread itself.
            thread = Thread.CurrentThread;
            BRADERA.App.AddRunnningThread(this);
        }

        // 強制終了
        public void KillThread()
        {
            // Each step has its own try, so a failure in one does not skip the next; closing the
            // stream unblocks the receive before the thread is aborted.
            try {
                stopLoop = true;
            }
            catch (Exception) {}

            try{
                HLSocket.GetStream().Close();
            }
            catch (Exception) { /*ignore */ }

            try {
                thread.Abort();
            }
            catch (Exception) {/*pass*/}
        }
    }
}
