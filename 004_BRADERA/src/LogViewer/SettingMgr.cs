/*
 * Reads the log folder and the chat background color from the client's settings XML once, at
 * construction. Any failure leaves the defaults. EnableColor is not read from the file and changes
 * only through its property.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace LogViewer
{
	/// <summary>
	/// ログブラウザーが使うクライアントの設定。クライアントと同じく
	/// Option\BelremexSetting.xml から読む(書き込みはクライアントだけが行う)。
	/// </summary>
	public class SettingMgr
	{
		// クライアントの既定値と同じ
		private string logFolder = ".\\Log";
		private int chatBackColor = Color.White.ToArgb();
		private bool enableColor = false;

		public SettingMgr()
		{
			try
			{
				using (StreamReader sr = new StreamReader(Application.StartupPath + "\\Option\\BelremexSetting.xml"))
				{
					XmlTextReader xr = new XmlTextReader(sr);
					// A null XmlResolver stops the reader from resolving external resources.
					xr.XmlResolver = null;
					while (xr.Read())
					{
						if (xr.NodeType != XmlNodeType.Element) continue;

						switch (xr.Name)
						{
							case "LogFolder":
								// Moves to the element's text; an empty element also yields "",
								// which falls back to Log beside the executable.
								xr.Read();
								logFolder = xr.Value;
								if(logFolder.Equals("")) logFolder = Application.StartupPath + "\\Log";
								break;
							case "ChatBackColor":
								xr.Read();
								// A non-numeric value throws and ends the whole read, keeping only
								// what was set before it.
								chatBackColor = Convert.ToInt32(xr.Value);
								xr.Read();
								break;
						}
					}
				}
			}
			catch (Exception e)
			{
				// 設定ファイルがなければクライアントの既定値のまま
				e.GetHashCode();
			}
		}

		/// <summary>
		/// クライアントがログを保存するフォルダ
		/// </summary>
		public string LogFolder
		{
			get{return logFolder;}
		}

		/// <summary>
		/// クライアントのチャット欄の背景色(ARGB)
		/// </summary>
		public int ChatBackColor
		{
			get{return chatBackColor;}
		}

		/// <summary>
		/// 色をつけて表示するかどうか
		/// </summary>
		public bool EnableColor
		{
			get{return enableColor;}
			set{enableColor = value;}
		}
	}
}
