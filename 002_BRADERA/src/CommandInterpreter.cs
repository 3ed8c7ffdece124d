/*
 * Turns the startup argument array into a CommandInfo. A single argument is read as a hotline URL.
 * Several arguments are scanned for flags, each of which takes the following argument as its
 * value. An empty array yields null.
 */
using System;

namespace BRADERA
{
	public class CommandInterpreter
	{
		private String [] command;

		public CommandInterpreter (String [] command)
		{
			this.command = command;
		}
		
		public CommandInfo Process ()
		{

			// 標準コマンドラインを処理する。
			try
			{
				// A null array throws here; the catch falls through to flag parsing, which throws
				// again and returns an empty CommandInfo.
				if (command.Length < 1)
					return null;

				// Returns whatever ProcessProtocol gives, including null. If it throws, the lone
				// argument is parsed as flags instead.
				if (command.Length == 1)
				{
					// PROTOCOL処理
					return ProcessProtocol ();

				}
			}

			catch (Exception) {}

			CommandInfo info = new CommandInfo ();

			try { 

				for (int i = 0 ; i < command.Length ; i++)
				{
					// Each flag consumes the next argument. A flag given last throws out of range,
					// and the values parsed so far are returned. Unknown arguments are skipped.
					switch (command [i]){
							
						case "-b" :
							info.BoolmarkFileName = command [++i];
							break;

						case "-a" :
							info.Address = command [++i];
							break;

						case "-l" :
							info.Login = command [++i];
							break;

						case "-p" :
							info.Pass = command [++i];
							break;

						case "-e" :
							info.Enc = command [++i];
							break;
					}
				}

			}
				
			catch (Exception) {}

			return info;

		}
		
		private CommandInfo ProcessProtocol ()
		{
			CommandInfo info = new CommandInfo ();

			String protocol = command [0];

			String[] splitAddr = protocol.Split ('@');

			// ログインパスワードありをチェック
			if (splitAddr.Length == 2)
			{
				String loginPass = splitAddr [0].Remove (0,10);

				String[] splitLogin = loginPass.Split (':');

				if (splitLogin.Length == 2)
				{
					info.Login = splitLogin [0]; 
					info.Pass = splitLogin [1]; 

				}
				else
				{
					info.Login = splitLogin [0] ;
				}

				info.Address = splitAddr [1].Replace ("/","");
				return info;

			}

			// ログインパスワードなしのチェック

			String[] splitAddr2 = command[0].Split (':');

			if (splitAddr2 [0] != "hotline")
				return null;

			String str = String.Empty;

			for (int i = 0 ; i < splitAddr2.Length ; i++)
			{
				if (splitAddr2 [i] != "" && splitAddr2 [i] != "hotline")
				{
					str += splitAddr2 [i] + ":";
				}
			}

			str = str.Replace ("//","");

			info.Address = str.Remove (str.Length - 1,1);

			return info;
		}

	}
}
