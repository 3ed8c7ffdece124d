/*
 * Holds the options parsed from the command line: bookmark file, server address, login, password
 * and the -e value. Every field starts as an empty string, so an option that is not given reads as
 * "", not null.
 */
using System;

namespace BRADERA
{
	/// <summary>
	/// CommandInfo の概要の説明です。
	/// </summary>
	public class CommandInfo
	{
		private String bookmarkFileName = "";
		private String address = "";
		private String login = "";
		private String pass = "";
		private String enc = "";

		public String BoolmarkFileName
		{
			set
			{
				this.bookmarkFileName = value;
			}

			get
			{
				return this.bookmarkFileName;
			}
		
		}

		public String Address
		{
			set
			{
				this.address = value;
			}

			get
			{
				return this.address;
			}
	
		}

		public String Login
		{
			set
			{
				this.login = value;
			}

			get
			{
				return this.login;
			}
	
		}

		public String Pass
		{
			set
			{
				this.pass = value;
			}

			get
			{
				return this.pass;
			}
	
		}
		public String Enc
		{
			set
			{
				this.enc = value;
			}

			get
			{
				return this.enc;
			}
	
		}
	}
}
