/*
 * Saves the last address, login name and password to Option\AutoLogin.xml, and later reads them
 * back to reconnect. LoadAndConnnect reads the file and writes a "connecting" line into the chat
 * view. It lets the event channel's OnBeforLogin rewrite the values by ref, then runs the
 * connection on a background call through a delegate's BeginInvoke. The UI thread is not blocked,
 * and the callback does nothing.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;

using BRADERA.GUI;
using BRADERA.PacketProcess;

namespace BRADERA
{
	/// <summary>
	/// AutoReConnect の概要の説明です。
	/// </summary>
	public class AutoReConnect
	{
		private App app;
		private ConnectDelegate connectDelegate;

		public AutoReConnect(App app)
		{
			this.app = app;
		}

		// 接続情報を保存する
		internal void Save(App.LoginInfo loginInfo)
		{
			try
			{
				// FileMode.Create replaces any earlier file; any write error is swallowed.
				using (FileStream fs = new FileStream(Application.StartupPath + "\\Option\\" + "\\AutoLogin.xml", FileMode.Create, FileAccess.ReadWrite))
				{
					// XMLファイルライタオブジェクトの作成
					XmlTextWriter xmlWriter = new XmlTextWriter(fs, Encoding.UTF8);
					xmlWriter.Indentation = 2;
					xmlWriter.WriteStartElement("AutoLogin");
					xmlWriter.WriteElementString("Address", loginInfo.Address);
					xmlWriter.WriteElementString("LoginName", loginInfo.LoginName);
					xmlWriter.WriteElementString("Pass", loginInfo.Password);
					xmlWriter.WriteEndElement();
					xmlWriter.Close();

				}

			}
			catch (Exception)
			{
			}
		}


		// 接続情報を読み込む
		public void LoadAndConnnect(ChatForm chatForm)
		{
			String address = ""; 
			String login = ""; 
			String pass = ""; 

			try
			{
				using (StreamReader sr = new StreamReader(Application.StartupPath + "\\Option\\" + "\\AutoLogin.xml"))
				{
					XmlTextReader xmlReader = new XmlTextReader(sr);
					xmlReader.XmlResolver = null;

					// For an element such as <Address>host</Address>, the first Read moves to the
					// text node ("host") and the second to the end element, which the loop's next
					// Read steps past.
					while (xmlReader.Read())
					{
						switch (xmlReader.Name)
						{
							case "Address":
								xmlReader.Read();
								address = xmlReader.Value;
								xmlReader.Read();
								break;
							case "LoginName":
								xmlReader.Read();
								login = xmlReader.Value;
								xmlReader.Read();
								break;
							case "Pass":
								xmlReader.Read();
								pass = xmlReader.Value;
								xmlReader.Read();
								break;
						}
					}
				}



			}
			catch (Exception)
			{
				// Any read or parse failure reaches the caller as a plain Exception, with no
				// message.
				throw (new Exception ());
			}
			
			chatForm.ChatViewBox.SelectionColor = Color.FromArgb(app.Setting.UserLoginColor);

			((TextBoxBase)chatForm.ChatViewBox).AppendText( "\r\n<<" + address);
			((TextBoxBase)chatForm.ChatViewBox).AppendText ( "へ接続しています...>>");


			// Copied into locals because OnBeforLogin takes them by ref; any replacement it makes
			// applies to this login only.
			string nickName = (string) app.Setting.NickName.Clone();
			int icon = app.Setting.UserIcon;

			app.Eventchannel.OnBeforLogin(ref address, ref login, ref pass, ref nickName, ref icon);

			connectDelegate = new ConnectDelegate (ConnectAsync);

			AsyncCallback cb = new AsyncCallback (CallBack);

			// Returns at once; ConnectAsync runs on another thread, and its result is left to the
			// empty CallBack.
			connectDelegate.BeginInvoke(address,login,pass,nickName,icon,cb,null);
		}

		private void CallBack (IAsyncResult ar)
		{
		}

		private delegate void ConnectDelegate (String severAddress, String loginName, String password, String nickName, int icon);

		private void ConnectAsync (String severAddress, String loginName, String password, String nickName, int icon)
		{
			// Sets the same login fields that Connect sets again, using the possibly rewritten
			// values.
			app.loginInfo.Address = severAddress;
			app.loginInfo.LoginName = loginName;
			app.loginInfo.Password = password;

			app.Connect (severAddress,loginName,password,nickName,icon);
		}

	}
}
