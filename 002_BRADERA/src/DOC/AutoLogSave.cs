/*
 * Appends text logs under the configured log folder in code page 932 (Shift_JIS). Chat text goes
 * to one file per server per day and private messages to one file per partner per day, both opened
 * for append, while each status list goes to a file stamped to the second. Folder and file names
 * pass through SupportClass.StringToFileName, and each method swallows its exceptions, so a failed
 * write is silent.
 */
using System;
using System.IO;
using BRADERA.Helper;

namespace BRADERA.DOC
{
	/// <summary>
	/// ログファイル自動保存
	/// </summary>
	internal class AutoLogSave
	{
		App app;

		public AutoLogSave(App app)
		{
			this.app = app;
		}

		/// <summary>
		/// チャットログを自動保存
		/// </summary>
		/// <param name="chat">ログ</param>
		/// <param name="serverName">サーババナー</param>
		public void SaveChatLog(string chat, string serverName)
		{
			try
			{
				// フォルダ確認作成
				string folder = app.Setting.LogFolder + "\\Chat\\" + SupportClass.StringToFileName(serverName);
				// CreateDirectory does nothing when the folder already exists, so every call can
				// run it unconditionally.
				Directory.CreateDirectory(folder);

				// ファイル名作成
				string now = DateTime.Today.ToString("yyyy-MM-dd");

				//ファイル作成
				using (StreamWriter sw = new StreamWriter(folder + "\\" + now + ".log", true, System.Text.Encoding.GetEncoding(932)))
				{
					// 改行を\r\nに統一
					using (StringReader sr = new StringReader(chat))
					{
						string buf;
						string save = "";

						// ReadLine splits on \r, \n or \r\n, and each line gets \r\n back, the
						// last one included: "a\nb" becomes "a\r\nb\r\n"; empty input yields no
						// lines, yet the file is still created.
						while ((buf = sr.ReadLine()) != null)
						{
							save += buf + "\r\n";
						}

						sw.Write(save);

						sw.Close();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// メッセージを保存
		/// </summary>
		/// <param name="Msg">メッセージ</param>
		/// <param name="Name">発言者名</param>
		/// <param name="SendName">相手の名前</param>
		public void SaveMsg(string Msg, string Name, string SendName)
		{
			try
			{
				// フォルダ確認作成
				string folder = app.Setting.LogFolder + "\\Message";
				Directory.CreateDirectory(folder);
				
				// ファイル名作成
				string nowName = DateTime.Today.ToString("yyyy-MM-dd");

				//ファイル作成
				using (StreamWriter sw = new StreamWriter(folder + "\\" + SupportClass.StringToFileName(SendName) + "@" + nowName + ".log", true,
                    System.Text.Encoding.GetEncoding(932)))
				{
					// Each line is stamped with local time to the minute, as "HH:mm <Name> Msg".
					sw.WriteLine(DateTime.Now.ToString("HH:mm") + " <" + Name + "> " + Msg);
					sw.Close();
				}
			}
			catch (Exception)
			{
			}
		}

		
		/// <summary>
		/// 現況リストを保存
		/// </summary>
		/// <param name="chat">現況リスト</param>
		/// <param name="serverName">サーバ名</param>
		public void SavePC(string chat, string serverName)
		{
			try
			{
				// フォルダ確認作成
				string folder = app.Setting.LogFolder + "\\PC\\" + SupportClass.StringToFileName(serverName);
				Directory.CreateDirectory(folder);

				// ファイル名作成
				string now = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");

				//ファイル作成
				using (StreamWriter sw = new StreamWriter(folder + "\\" + now + ".log", true, System.Text.Encoding.GetEncoding(932)))
				{
					// 改行を\r\nに統一
					using (StringReader sr = new StringReader(chat))
					{
						string buf;
						string save = "";

						while ((buf = sr.ReadLine()) != null)
						{
							save += buf + "\r\n";
						}

						sw.Write(save);

						sw.Close();
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
