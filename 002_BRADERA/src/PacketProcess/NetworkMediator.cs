/*
 * Holds everything for one server connection: the socket, the receive loop, the Login handler, the
 * four senders, the EventChannel and the TaskManager, all reached by other classes through its
 * properties. ConnectToServer opens the socket through Connector, starts the MessegeLoop, sends
 * the login packet and raises OnChangeConnection with true; an exception at any of these steps
 * raises it with false instead. Disconnect and the EventChannel's Disconnected event both lead to
 * OnDisconnected, which notifies subscribers with false only while cntState is true, so the same
 * disconnect is reported just once.
 */
using System;
using System.Net.Sockets;
using BRADERA.Helper;
using BRADERA.PacketProcess;
using BRADERA.PacketProcess.PacketSender;
using BRADERA.DOC;
using System.Windows.Forms;

namespace BRADERA.PacketProcess
{
    public sealed class NetworkMediator
    {
        public delegate void ConnectionChangedEvent(bool connection);
        public event ConnectionChangedEvent OnChangeConnection
        {
            // Synchronized makes add and remove lock on this instance, so subscribers can be added
            // or removed from different threads without losing one.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { connectionChangedHandler += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { connectionChangedHandler -= value; }
        }

        HLTcpClient HLsocket;

        public string LoginName, Password, NickName;

        string address;
        int port;
        string serverName;
        MessegeLoop receivePacket;

        Login login;

        BRADERA.PacketProcess.PacketSender.ChatSender chatSender;
        BRADERA.PacketProcess.PacketSender.FileSender fileSender;
        BRADERA.PacketProcess.PacketSender.NewsSender newsSender;
        BRADERA.PacketProcess.PacketSender.UserSender userSender;

        EventChannel eventChannel = new EventChannel();
        TaskManager taskManager = new TaskManager();

        ConnectionChangedEvent connectionChangedHandler;
        Connector connector;
        App app;

        /// <summary>
        /// True from a successful ConnectToServer until OnDisconnected has notified subscribers
        /// once.
        /// </summary>
        bool cntState = false;

        public HLTcpClient HLSocket
        {
            get { return HLsocket; }
        }

        public string Address
        {
            get { return address; }
        }

        public int Port
        {
            get { return port; }
        }

        public string ServerName
        {
            get { return serverName; }
            set
            {
                // An empty name falls back to the address; for example, if the server reports ""
                // after connecting to a given host, ServerName then returns that host.
                if (value.Equals(""))
                {
                    this.serverName = address;
                    return;
                }
                this.serverName = value;
            }
        }

        internal int DownloadBufferSize
        {
            // Read from the app settings on every access, so a change to the setting applies to
            // the next transfer.
            get { return this.app.Setting.DownloadBufferSize; }
        }

        internal int UploadBufferSize
        {
            get { return this.app.Setting.UploadBufferSize; }
        }

        public Login LoginSend
        {
            get { return login; }
        }

        public BRADERA.PacketProcess.PacketSender.ChatSender Chatsender
        {
            get { return chatSender; }
        }

        public BRADERA.PacketProcess.PacketSender.FileSender Filesender
        {
            get { return fileSender; }
        }

        public PacketSender.NewsSender Newssender
        {
            get { return newsSender; }
        }

        public PacketSender.UserSender Usersender
        {
            get { return userSender; }
        }

        public EventChannel Eventchannel
        {
            get { return eventChannel; }
        }

        public TaskManager taskMgr
        {
            get { return this.taskManager; }
        }

        /// <summary>
        /// The eventChannel field initializer runs before this body, so Login can subscribe to it
        /// in its constructor.
        /// </summary>
        internal NetworkMediator(App app)
        {
            this.app = app;
            // init all Sender
            chatSender = new BRADERA.PacketProcess.PacketSender.ChatSender(this);
            fileSender = new BRADERA.PacketProcess.PacketSender.FileSender(this);
            userSender = new PacketSender.UserSender(this);
            newsSender = new PacketSender.NewsSender(this);

            login = new Login(this);

            eventChannel.Disconnected += new BRADERA.PacketProcess.EventChannel.DisconnectedHandler(this.OnDisconnected);
        }

        public void ConnectToServer(string Address, string LoginName, string Password, string NickName, int icon)
        {
            try
            {
                if (connector != null)
                {
                    // The previous connector is flagged before it is replaced.
                    connector.disConnect = true;
                }
                connector = new Connector(this);

                // HLsocket is both the out argument and the target of the assignment; the returned
                // value is what remains in it.
                HLsocket = connector.ConnectTo(Address, out address, out port, out HLsocket);

                // MessegeLoop copies HLSocket in its constructor, so the socket must be assigned
                // before this line.
                receivePacket = new MessegeLoop(this);
                receivePacket.Start();

                this.LoginName = LoginName;
                this.Password = Password;
                this.NickName = NickName;
                // Login reads HLSocket and taskMgr from this object, so the socket and the receive
                // loop are set up first.
                login.SendLoginMsg(LoginName, Password, NickName, icon);

                cntState = true;
                connectionChangedHandler(true);

            }
            catch (Exception)
            {
                cntState = false;
                if (connectionChangedHandler != null)
                {
                    connectionChangedHandler(false);
                }
            }
        }

        public void Disconnect()
        {
            // Replacing the manager drops all pending tasks and restarts serial numbers at 1.
            taskManager = new TaskManager();
            if (receivePacket != null) {
                // The stop flag is set before the stream is closed, so when the loop exits it sees
                // the flag and skips its own disconnect event and message box.
                receivePacket.StopLoop = true;
            }
            try
            {
                if (HLSocket != null && HLSocket.Client.Connected)
                    HLsocket.GetStream().Close();
            }
            catch (Exception) { /*pass*/ }

            if (receivePacket != null) {
                receivePacket.StopLoop = true;
            }
            
            // The loop stays quiet because of the flag, so subscribers are notified directly here.
            this.OnDisconnected();
        }

        private void OnDisconnected() {
            // Returns early if no connection has been attempted, since there is nothing to report.
            if(HLSocket == null) {
                return;
            }
            try {
                // Each subscriber is called separately so that one which throws does not keep the
                // others from being told.
                foreach (ConnectionChangedEvent mdDelg in connectionChangedHandler.GetInvocationList())
                {	//１つ目のデリゲートから順に呼び出す。
                    try {
                        if (cntState)
                        {
                            mdDelg.Invoke(false);
                        }
                    }
                    catch {}
				}
                // Cleared after notifying, so a second call, for example from the Disconnected
                // event after Disconnect, invokes nothing.
                this.cntState = false;
            }
            catch (Exception) { /*pass*/}
        }
	}
}
