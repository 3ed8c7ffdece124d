/*
 * Builds and sends client packets for public chat, private messages and private chat sessions over
 * the mediator's socket. Each method packs its fields into a PacketBaseData array, sets up a
 * Packet with a kind and a serial number from the mediator's task manager, and calls Send,
 * discarding any exception Send throws. Methods that expect a reply register the packet with the
 * task manager before sending and return its serial number so the caller can match the answer.
 * Text goes out with \r\n reduced to \r, which the decoders widen back.
 */
using System;
using System.Net.Sockets;

using BRADERA.Helper;

namespace BRADERA.PacketProcess.PacketSender
{
    public class ChatSender
    {
        /// <summary>
        /// Private so that every instance is created with a mediator, which each send reads through
        /// the properties below.
        /// </summary>
        private ChatSender() { }

        public ChatSender(NetworkMediator network)
        {
            this.network = network;
        }

        private const int PacketKind_Chat = 105;
        private const int PacketKind_Message = 108;

        private const int PacketKind_PrivateChatCreate = 112;
        private const int PacketKind_PrivateChatInvite = 113;
        private const int PacketKind_PrivateChatJoin = 115;
        private const int PacketKind_PrivateChatRefuse = 114;
        private const int PacketKind_PrivateChatLeave = 116;

        private const short DataType_PrivateChatID = 114;
        private const short DataType_Chat = 101;
        private const short DataType_Option = 109;
        private const short DataType_UserSock = 103;
        private const short DataType_UserColor = 112;
        private const short DataType_Message = 101;

        private const short DataType_PrivateChatSubject = 115;

        private const int PacketKind_PrivateChatSubject = 120;

        private NetworkMediator network;

        /// <summary>
        /// Read through the mediator on every call rather than stored, so the next send picks up
        /// whatever socket and task manager the mediator returns at that time.
        /// </summary>
        private TcpClient HLSocket
        {
            get
            {
                return network.HLSocket;
            }
        }

        private PacketProcess.TaskManager taskManager
        {
            get
            {
                return network.taskMgr;
            }
        }
        public void SendChat(string SendMsg)
        {
            string Chat = SendMsg;
            // For example "a\r\nb" becomes "a\rb", while a lone \n is left as it is.
            string strDataBuf = Chat.Replace("\r\n", "\r");

            PacketBaseData[] base_data =
                        {new PacketBaseData(DataType_Chat,
                                            SupportClass.GetEncodedBytes(DOC.SettingManager.EncodeName, strDataBuf))};

            Packet packet = new Packet(HLSocket);
            // A serial number is taken from the task manager for every packet, including packets
            // that are never registered as tasks.
            packet.SetUp(PacketKind_Chat, taskManager.GetSerialNumber, base_data);

            // Send failures are swallowed, so the caller is not told when a chat line is lost.
            try
            {
                packet.Send();
            }
            catch (System.Exception)
            {
            }
        }

        public void SendChatOption(string SendMsg)
        {
            string Chat = SendMsg;
            string strDataBuf = Chat.Replace("\r\n", "\r");

            // This is the same as SendChat plus an option field holding the 16-bit value 1.
            PacketBaseData[] base_data =
                        {new PacketBaseData(DataType_Chat,
                                            SupportClass.GetEncodedBytes(DOC.SettingManager.EncodeName, strDataBuf)),
                            new PacketBaseData(DataType_Option,MyArrayConverter.Int16ToByteArray(1))};

            Packet packet = new Packet(HLSocket);
            packet.SetUp(PacketKind_Chat, taskManager.GetSerialNumber, base_data);

            try
            {
                packet.Send();
            }
            catch (System.Exception)
            {
            }
        }

        public int SendMessage(int sock, string SendMsg, bool showErrMsg)
        {
            string Msg = SendMsg;
            string strDataBuf = Msg.Replace("\r\n", "\r");

            // The recipient is given by socket number. DataType_Message and DataType_Chat share
            // type number 101 and are told apart only by the packet kind.
            PacketBaseData[] base_data = 
							{new PacketBaseData(DataType_UserSock,MyArrayConverter.Int32ToByteArray(sock)),	//ユーザーのソケット番号
						     new PacketBaseData(DataType_Message,SupportClass.GetEncodedBytes(DOC.SettingManager.EncodeName, strDataBuf))};	//文章


            Packet packet = new Packet(HLSocket);
            packet.SetUp(PacketKind_Message, taskManager.GetSerialNumber, base_data);
            // Registered before Send, so the task exists even when Send throws and the exception
            // is swallowed; showErrMsg is stored with it.
            taskManager.AddTask(packet, showErrMsg);

            try
            {
                packet.Send();
            }
            catch (System.Exception)
            {
            }

            // The returned serial lets the caller match the server's reply to this message.
            return packet.SerialNumber;
        }

        public void SendPrivateChat(int pcID, string SendMsg)
        {
            string pChat = SendMsg;
            string strDataBuf = pChat.Replace("\r\n", "\r");

            // Private chat lines use the same packet kind 105 as public chat; the private chat ID
            // field is what directs them to one chat.
            PacketBaseData[] base_data =
							{new PacketBaseData(DataType_Chat,SupportClass.GetEncodedBytes(DOC.SettingManager.EncodeName, strDataBuf)),
						     new PacketBaseData(DataType_PrivateChatID,MyArrayConverter.Int32ToByteArray(pcID))};

            Packet packet = new Packet(HLSocket);
            packet.SetUp(PacketKind_Chat, taskManager.GetSerialNumber, base_data);

            try
            {
                packet.Send();
            }
            catch (System.Exception)
            {
            }
        }

        public void SendPrivateChatAction(int pcID, string SendMsg)
        {
            string pChat = SendMsg;
            string strDataBuf = pChat.Replace("\r\n", "\r");

            // The option field with value 1 is combined with the private chat ID, making this the
            // private counterpart of SendChatOption.
            PacketBaseData[] base_data =
						{new PacketBaseData(DataType_Option,MyArrayConverter.Int16ToByteArray(1)),
						new PacketBaseData(DataType_Chat,SupportClass.GetEncodedBytes(DOC.SettingManager.EncodeName, strDataBuf)),
						new PacketBaseData(DataType_PrivateChatID,MyArrayConverter.Int32ToByteArray(pcID))};

            Packet packet = new Packet(HLSocket);
            packet.SetUp(PacketKind_Chat, taskManager.GetSerialNumber, base_data);
            try
            {
                packet.Send();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Private Chatへの誘い
        /// </summary>
        /// <param name="sock"></param>
        /// <returns></returns>
        public int RequestPrivateChatCreate(int sock, out int PacketSerial, bool showErrMsg)
        {
            PacketBaseData[] base_data =
						{new PacketBaseData(DataType_UserSock,MyArrayConverter.Int32ToByteArray(sock))};	//ユーザーのソケット番号

            Packet packet = new Packet(HLSocket);
            packet.SetUp(PacketKind_PrivateChatCreate, taskManager.GetSerialNumber, base_data);
            // The serial is handed out through PacketSerial and also returned, so both carry the
            // same number.
            PacketSerial = packet.SerialNumber;
            taskManager.AddTask(packet, showErrMsg);

            try
            {
                packet.Send();
            }
            catch (System.Exception)
            {
            }

            return packet.SerialNumber;
        }

        public int RequestPrivateChatInvite(int pcID, int sock, bool showErrMsg)
        {
            // Sends the socket number of the user to add together with the private chat ID, and
            // tracks the reply as a task.
            PacketBaseData[] base_data =
                        {new PacketBaseData(DataType_UserSock,MyArrayConverter.Int32ToByteArray(sock)),
                         new PacketBaseData(DataType_PrivateChatID,MyArrayConverter.Int32ToByteArray(pcID))};

            Packet packet = new Packet(HLSocket);
            packet.SetUp(PacketKind_PrivateChatInvite, taskManager.GetSerialNumber, base_data);
            taskManager.AddTask(packet, showErrMsg);

            try
            {
                packet.Send();
            }
            catch (System.Exception)
            {
            }

            return packet.SerialNumber;
        }

        /// <summary>
        /// PrivateChatへの返事
        /// </summary>
        /// <param name="pcID"></param>
        /// <returns></returns>
        public int RequestPrivateChatJoin(int pcID, bool showErrMsg)
        {
            // Only the chat ID is sent. The reply is tracked as a task, unlike the decline and
            // leave packets below, which are sent without registration.
            PacketBaseData[] base_data =
						{new PacketBaseData(DataType_PrivateChatID,MyArrayConverter.Int32ToByteArray(pcID))};

            Packet packet = new Packet(HLSocket);
            packet.SetUp(PacketKind_PrivateChatJoin, taskManager.GetSerialNumber, base_data);
            taskManager.AddTask(packet, showErrMsg);

            try
            {
                packet.Send();
            }
            catch (System.Exception)
            {
            }

            return packet.SerialNumber;
        }

        /// <summary>
        /// PrivateChatへの招待拒否
        /// </summary>
        /// <param name="pcID"></param>
        public void SendPrivateChatDecline(int pcID)
        {
            // Kind 114 is sent with no task registered and no serial returned, so no reply is
            // tracked.
            PacketBaseData[] base_data =
						{new PacketBaseData(DataType_PrivateChatID,MyArrayConverter.Int32ToByteArray(pcID))};

            Packet packet = new Packet(HLSocket);
            packet.SetUp(PacketKind_PrivateChatRefuse, taskManager.GetSerialNumber, base_data);

            try
            {
                packet.Send();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 退出する
        /// </summary>
        /// <param name="pcID"></param>
        public void SendPrivateChatLeave(int pcID)
        {
            PacketBaseData[] base_data =
						{new PacketBaseData(DataType_PrivateChatID,MyArrayConverter.Int32ToByteArray(pcID))};

            Packet packet = new Packet(HLSocket);
            packet.SetUp(PacketKind_PrivateChatLeave, taskManager.GetSerialNumber, base_data);

            try
            {
                packet.Send();
            }
            catch (System.Exception)
            {
            }
        }

        public void SendPrivateChatSubject(int PCID, string subject)
        {
            // The subject is encoded as given, without the line-break conversion applied to chat
            // text. It is sent as kind 120, while incoming subject notices are decoded from kind
            // 119.
            PacketBaseData[] base_data =
						{new PacketBaseData(DataType_PrivateChatID,MyArrayConverter.Int32ToByteArray(PCID)),
						     new PacketBaseData(DataType_PrivateChatSubject,SupportClass.GetEncodedBytes(DOC.SettingManager.EncodeName, subject))};

            Packet packet = new Packet(HLSocket);
            packet.SetUp(PacketKind_PrivateChatSubject, taskManager.GetSerialNumber, base_data);

            try
            {
                packet.Send();
            }
            catch (System.Exception)
            {
            }
        }
    }
}
