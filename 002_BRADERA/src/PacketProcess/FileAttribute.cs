/*
 * Value type grouping one file's name, creator, type, icon, comment, 64-bit size, and created and
 * modified times.
 */
using System;

namespace BRADERA.PacketProcess
{
	/// <summary>
	/// FileAttribute の概要の説明です。
	/// </summary>
	public struct FileAttribute
	{
		public String FileName ;
		public String Creator;
		public String Type;
		public String Icon ;
		public String Comment;
		public Int64 Size ;
		public DateTime CreatedTime;
		public DateTime ModifiedTime;
	}
}
