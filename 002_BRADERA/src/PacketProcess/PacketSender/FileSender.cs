/*
 * Builds file and folder requests and sends them over the socket that the NetworkMediator
 * currently holds. Each public method turns a path into data fields with
 * PacketFilePathData.CreateFilePathData, sets up a Packet with its kind constant and the next
 * serial number from the task manager, and registers the task before sending. Send exceptions are
 * swallowed, so the caller always gets back the serial number of the registered task. HLSocket and
 * taskManager are read through the mediator on every call, so they follow whatever socket and
 * manager it holds at that moment.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using BRADERA.Helper;
using BRADERA.DOC;
using BRADERA.PacketProcess;

namespace BRADERA.PacketProcess.PacketSender
{
	/// <summary>
	/// Summary description for FileSender.
	/// </summary>
	public class FileSender
	{
		#region Constant Definition

		private const bool FILE = true;
		private const bool FOLDER = false;

		private const int PacketKind_DownLoad			= 202;
		private const int PacketKind_FileList			= 200;
		private const int PacketKind_UpLoad				= 203;
		private const int PacketKind_FileAttribute		= 206;
		private const int PacketKind_FileAttributeChange	= 207;
		private const int PacketKind_FileDelete			= 204;
		private const int PacketKind_FileMove				= 208;
		private const int PacketKind_MakeShortCut			= 209;
		private const int PacketKind_FolderCreate			= 205;

		private const short DataType_PathName				= 202;
		private const short DataType_PathReName			= 212;

		private const short DataType_Resume				= 204;
		private const short DataType_FileResume			= 203;
		private const short DataType_LocalFileSize		= 108;
		private const short DataType_FileReName			= 211;
		private const short DataType_FileComment			= 210;

		#endregion

		#region Property

		NetworkMediator network;
		/// <summary>
		/// Read through the mediator at each use rather than stored, so a reconnect that replaces
		/// the mediator's socket is picked up by later requests.
		/// </summary>
		private TcpClient HLSocket{get{return network.HLSocket;}}
		private TaskManager taskManager{get{return network.taskMgr;}}
		#endregion

		public FileSender(NetworkMediator network)
		{
			this.network = network;
		}
		private FileSender(){}

		#region public method
		/// <summary>
		/// send file list request packet
		/// packet section must be 21 or 22
		/// </summary>
		public int RequestFileList(string targetPath, bool showErrMsg)
		{
			// Called with false here, and only the first returned field is sent; the other senders
			// pass true and send element 1 before element 0.
			PacketBaseData[] data = PacketFilePathData.CreateFilePathData(targetPath, PacketKind_DownLoad, false);
			PacketBaseData[] dataForPath = {data[0]};

			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_FileList, taskManager.GetSerialNumber, dataForPath);

			// The task is registered before Send, so it already exists by the time the server
			// could answer.
			taskManager.AddTask(packet, showErrMsg);
			try
			{
				// Failures are swallowed; the serial number is returned whether or not the bytes
				// went out.
				packet.Send();
			}
			catch(Exception ){}
			return packet.SerialNumber;
		}
		/// <summary>
		/// send DownLoad request packet
		/// packet section must be 22
		/// </summary>
		public int DownLoadFile(string targetPath, RqFileData rqFileData, bool showErrMsg)
		{
			PacketBaseData[] data = PacketFilePathData.CreateFilePathData(targetPath, PacketKind_DownLoad, true);

			// The first slot is immediately replaced on the next line by a field built from the
			// local file's current length and zero, so the final field order is that field, then
			// path element 1, then path element 0.
			PacketBaseData[] packData =
				{new PacketBaseData(PacketKind_FileDelete, MyArrayConverter.Int16ToByteArray((short)2)), data[1], data[0]};
			packData[0] = new PacketFileResumeData(rqFileData.LocalFileInfo.Length, 0);

			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_DownLoad, taskManager.GetSerialNumber, packData);
			
			taskManager.AddTask(packet, showErrMsg);
			// rqFileData is queued under this packet's serial number, alongside the task
			// registered just before.
			taskManager.AddFileTransferQue(packet.SerialNumber, rqFileData);
			try
			{
				packet.Send();
			}
			catch(Exception ){}
			return packet.SerialNumber;
		}
		/// <summary>
		/// send upload request packet
		/// packet section is 23
		/// </summary>
        public int UploadFile(string remotePath, RqFileData uploadFileData, bool resume, bool showErrMsg)
        {
            // A lone ":" is emptied so that appending gives ":name"; example: "Docs" with UpName
            // "a.txt" becomes "Docs:a.txt", while ":" becomes ":a.txt".
            if (remotePath.Equals(":"))
            {
                remotePath = "";
            }
            remotePath = remotePath + ":" + uploadFileData.UpName;
            PacketBaseData[] data = PacketFilePathData.CreateFilePathData(remotePath, PacketKind_DownLoad, true);

            // Built with a zero argument here so that its encoded header length can be counted in
            // the size field below.
            RequestedFileData requestedFile = new RequestedFileData(HLSocket);
            requestedFile.SetData(
                uploadFileData.LocalFileInfo.Name,
                uploadFileData.FileType,
                uploadFileData.FileCreator,
                uploadFileData.Comment,
                uploadFileData.LocalFileInfo.CreationTime,
                uploadFileData.LocalFileInfo.LastWriteTime,
                0,
                uploadFileData);
            PacketBaseData[] packData = new PacketBaseData[resume ? 4 : 3];
            // Size is 32 plus the header length plus the local file length; example: a 100-byte
            // header and a 1000-byte file give 1132.
            packData[0] = new PacketBaseData(DataType_LocalFileSize,
                MyArrayConverter.Int32ToByteArray(32 + requestedFile.Data.Length + (int)uploadFileData.LocalFileInfo.Length));
            packData[1] = data[1];
            packData[2] = data[0];

            // Only with resume is the array one slot longer, holding an extra 16-bit field with
            // value 1 after the two path fields.
            if (resume)
            {
                packData[3] = new PacketBaseData(PacketKind_FileDelete, MyArrayConverter.Int16ToByteArray((short)1));
            }

            Packet packet = new Packet(HLSocket);
            packet.SetUp(PacketKind_UpLoad, taskManager.GetSerialNumber, packData);

            taskManager.AddTask(packet, showErrMsg);
            taskManager.AddFileTransferQue(packet.SerialNumber,uploadFileData);
            try
            {
                packet.Send();
            }
            catch (Exception) { }
            return packet.SerialNumber;
        }
		/// <summary>
		/// send RequestFileInfo packet
		/// packet section is 22
		/// </summary>
		public int RequestFileInfo(string targetPath, bool showErrMsg)
		{
			PacketBaseData[] data = PacketFilePathData.CreateFilePathData(targetPath, PacketKind_DownLoad, true);

			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_FileAttribute, taskManager.GetSerialNumber, data);

			taskManager.AddTask(packet, showErrMsg);
			// The requested path is stored under the serial number, so it is kept with this
			// request until the reply is handled.
			taskManager.InfoRequestPath[packet.SerialNumber] = targetPath;
			try     {	packet.Send();      }
            catch    {                      }
			return packet.SerialNumber;
		}
		/// <summary>
		/// Same request as the overload above, but also sets IsGet on the task that AddTask
		/// returns.
		/// </summary>
		public int RequestFileInfo(string targetPath, bool showErrMsg, bool isGet)
		{
			PacketBaseData[] data = PacketFilePathData.CreateFilePathData(targetPath, PacketKind_DownLoad, true);

			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_FileAttribute, taskManager.GetSerialNumber, data);

			Task tt = taskManager.AddTask(packet, showErrMsg);
			tt.IsGet = isGet;
			taskManager.InfoRequestPath[packet.SerialNumber] = targetPath;
			try     {	packet.Send();      }
            catch    {                      }
			return packet.SerialNumber;
		}
		/// <summary>
		/// send request packet of file's comment and/or name
		/// packet section is 23
		/// </summary>
		public int RequestFileInfoChange(string targetPath, string newName, string newComment, bool showErrMsg)
		{
			// An empty comment is sent as a single space rather than as a zero-length field; a
			// null comment is not caught by this test.
			if(newComment == string.Empty)
				newComment = " ";
			PacketBaseData[] data = PacketFilePathData.CreateFilePathData(targetPath, PacketKind_DownLoad, true);

			// Field order is path element 1, path element 0, the new name and then the comment,
			// both encoded with the configured SettingManager.EncodeName.
			PacketBaseData[] packData = 
				{data[1], data[0],
					new PacketBaseData(DataType_FileReName, SupportClass.GetEncodedBytes(SettingManager.EncodeName, newName)),
					new PacketBaseData(DataType_FileComment, SupportClass.GetEncodedBytes(SettingManager.EncodeName, newComment))
				};

			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_FileAttributeChange, taskManager.GetSerialNumber, packData);

			taskManager.AddTask(packet, showErrMsg);
			try{	packet.Send();	}
			catch(Exception ){}
			return packet.SerialNumber;
		}
		/// <summary>
		/// send request packet of file's name
		/// packet section is 23
		/// </summary>
		public int RequestFileNameChange(string targetPath, string newName, bool showErrMsg)
		{
			PacketBaseData[] data = PacketFilePathData.CreateFilePathData(targetPath, PacketKind_DownLoad, true);

			PacketBaseData[] packData = 
			{	data[1], data[0],
				new PacketBaseData(DataType_FileReName, SupportClass.GetEncodedBytes(SettingManager.EncodeName, newName))
			};

			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_FileAttributeChange, taskManager.GetSerialNumber, packData);

			taskManager.AddTask(packet, showErrMsg);
			try{	packet.Send();	}
			catch(Exception ){}
			return packet.SerialNumber;
		}
		/// <summary>
		/// send move packet
		/// </summary>
		public int RequestFileMove(string source, string target, bool showErrMsg)
		{
			return FileMoveOrMakeAlias(PacketKind_FileMove, source, target, showErrMsg);
		}
		/// <summary>
		/// send make alias packet
		/// </summary>
		public int RequestFileMakeAlias(string source, string target, bool showErrMsg)
		{
			return FileMoveOrMakeAlias(PacketKind_MakeShortCut, source, target, showErrMsg);
		}

		/// <summary>
		/// Move and alias share this layout and differ only in packet kind: source path elements 1
		/// and 0, then the first element of the target path built with DataType_PathReName and
		/// false.
		/// </summary>
		private int FileMoveOrMakeAlias(int kind,string source, string target, bool showErrMsg)
		{
			PacketBaseData[] sourcepath = PacketFilePathData.CreateFilePathData(source, PacketKind_DownLoad, true);
			PacketBaseData[] targetpath = PacketFilePathData.CreateFilePathData(target, DataType_PathReName, false);

			PacketBaseData[] packData = {sourcepath[1], sourcepath[0], targetpath[0]};
			
			Packet packet = new Packet(HLSocket);
			packet.SetUp(kind, taskManager.GetSerialNumber, packData);

			taskManager.AddTask(packet, showErrMsg);
			try{	packet.Send();	}catch(Exception ){}
			return packet.SerialNumber;
		}

		/// <summary>
		/// send delete packet
		/// </summary>
		public int Delete(string path, bool showErrMsg)
		{
			// Delete and folder creation send the same two path fields and differ only in their
			// packet kind.
			PacketBaseData[] data = PacketFilePathData.CreateFilePathData(path, PacketKind_DownLoad, true);
			PacketBaseData[] packData = {data[1], data[0]};

			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_FileDelete, taskManager.GetSerialNumber, packData);

			taskManager.AddTask(packet, showErrMsg);
			try{	packet.Send();	}catch(Exception ){}
			return packet.SerialNumber;
		}
		/// <summary>
		/// send folder create packet
		/// packet section is 22
		/// </summary>
		public int requestDirectoryCreate(string path, bool showErrMsg)
		{
			PacketBaseData[] data = PacketFilePathData.CreateFilePathData(path, PacketKind_DownLoad, true);
			PacketBaseData[] packData = {data[1], data[0]};

			Packet packet = new Packet(HLSocket);
			packet.SetUp(PacketKind_FolderCreate, taskManager.GetSerialNumber, packData);

			taskManager.AddTask(packet, showErrMsg);
			try{	packet.Send();	}catch(Exception ){}
			return packet.SerialNumber;
		}

		#endregion
	}
}
