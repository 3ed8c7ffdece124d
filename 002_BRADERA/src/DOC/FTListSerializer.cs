/*
 * Hands a list over per server through a binary-serialized file in the FTList subfolder of the
 * application folder. Save writes the list for the current login's server, replacing any earlier
 * file; Load reads the file for the named server and then deletes it, so each saved list can be
 * loaded once. Both ignore failures.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using BRADERA.Helper;

namespace BRADERA.DOC
{
	/// <summary>
	/// リストのシリアライズをする
	/// </summary>
	internal class FTListSerializer
	{
		App app;

		public FTListSerializer(App app)
		{
			this.app = app;
		}

		/// <summary>
		/// ファイルにリストをシリアライズする
		/// </summary>
		/// <param name="listArray">データ</param>
		public void Save(ArrayList listArray)
		{
			try
			{
				string FTListDir = System.Windows.Forms.Application.StartupPath + "\\FTList";
				Directory.CreateDirectory(FTListDir);

				string ServerName = SupportClass.StringToFileName(app.loginInfo.ServerName);

				IFormatter formatter = new BinaryFormatter();
				using (Stream stream = new FileStream(
					FTListDir + "\\" + ServerName + ".list", FileMode.Create, FileAccess.Write))
				{
					formatter.Serialize(stream, listArray);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// ファイルのリストをデシリアライズする
		/// </summary>
		/// <returns></returns>
		public ArrayList Load(string ServerName)
		{
			ArrayList list = new ArrayList();

			try
			{
				IFormatter formatter = new BinaryFormatter();
				// A missing or unreadable file leaves the empty list created above as the result.
				using (Stream stream = new FileStream(System.Windows.Forms.Application.StartupPath + "\\FTList\\" + SupportClass.StringToFileName(ServerName) + ".list",
					FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					list = (ArrayList)formatter.Deserialize(stream);
				}
			}
			catch (Exception )
			{
			}
			finally
			{
				try
				{
					//データをロードしたらファイルを削除
					FileInfo FTListFile = new FileInfo(System.Windows.Forms.Application.StartupPath + "\\FTList\\" + SupportClass.StringToFileName(ServerName) + ".list");
					// The finally also runs after a failed read, so even a file that cannot be
					// read is deleted.
					FTListFile.Delete();
				}
				catch (Exception)
				{
				}
			} 
			return list;
		}
	}
}
