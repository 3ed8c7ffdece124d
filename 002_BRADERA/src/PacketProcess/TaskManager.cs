/*
 * Issues serial numbers and keeps three synchronized tables keyed by serial: pending Tasks,
 * file-transfer requests, and the InfoRequestPath table. AddTask registers a packet that has been
 * sent, the receive loop finds the reply's Task with GetTask, and RemoveTask drops both the task
 * and any file transfer with the same serial, closing that transfer's local stream.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BRADERA.PacketProcess
{
    public class TaskManager
    {
        Hashtable Que, fileTransferQue, infoRequestPath;
        public int GetSerialNumber
        {
            // Interlocked.Increment returns the new value, so subtracting 1 yields the value from
            // before the increment: the first call returns 1, then 2, and so on, with no repeats
            // across threads.
            get { return System.Threading.Interlocked.Increment(ref serialNumber) - 1; }
        }

        public Hashtable FileTransferQue
        {
            get { return this.fileTransferQue; }
        }

        public Hashtable InfoRequestPath
        {
	        get { return this.infoRequestPath; }
        }

		Hashtable temp = new Hashtable();
		int serialNumber = 0x0001;

        Hashtable temp2 = new Hashtable();
        Hashtable temp3 = new Hashtable();

        public TaskManager()
        {
            this.Que = System.Collections.Hashtable.Synchronized(temp);
            this.fileTransferQue = System.Collections.Hashtable.Synchronized(temp2);
            this.infoRequestPath = System.Collections.Hashtable.Synchronized(temp3);
        }

        public void AddFileTransferQue(int SerialNumber, RqFileData rqFileData)
        {
            // Hashtable.Add throws ArgumentException if the serial is already queued.
            fileTransferQue.Add(SerialNumber, rqFileData);
        }

        public void RemoveTransferQue(int SerialNumber)
        {
            // The indexer returns null for a serial that is not present, so an unknown serial only
            // reaches the Remove call, which does nothing.
            RqFileData rqFileData = (RqFileData)fileTransferQue[SerialNumber];
            if (rqFileData != null)
            {
                if (rqFileData.LocalFileStream != null)
                {
                    try
                    {
                        rqFileData.LocalFileStream.Close();
                    }
                    catch
                    {
                    }
                }
            }
            fileTransferQue.Remove(SerialNumber);
        }

        public Task AddTask(Packet packet, bool showErrMsg)
        {
            lock(this){
            // The assertion runs only in debug builds and fails for serials above 0xFFFE.
            System.Diagnostics.Debug.Assert(packet.SerialNumber <= 0xFFFE);
            Task task = new Task(packet.Kind, showErrMsg);
            // Adding a serial that is already present throws ArgumentException.
            Que.Add(packet.SerialNumber, task);
            return task;
            }
        }

        public void RemoveTask(int serialNumber)
        {
            lock(this){
            // A file transfer under the same serial is closed and removed together with the task.
            RqFileData rqFileData = (RqFileData)FileTransferQue[serialNumber];
            if (rqFileData != null)
            {
                RemoveTransferQue(serialNumber);
            }

            if (Que.Contains(serialNumber))
            {
                Que.Remove(serialNumber);
            }
            }
        }

        public Task GetTask(int serialNumber)
        {
			lock(this){
				// A missing serial yields null from the Hashtable indexer, and the method returns
				// that null to the caller.
				Task task = (Task)Que[serialNumber];
				if(task == null){
					return null;
				}
				return task;
			}
        }
    }
}
