/*
 * Builds ScriptItem objects for every non-empty .vb file, then every non-empty .js file, in the
 * Script folder under the application's startup path. ReadSrc returns a file's whole text, or an
 * empty string when the file cannot be read, and Load drops such files.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections;

namespace BRADERA.Script
{
	/// <summary>	/// スクリプトファイルを読み込むクラス
	/// </summary>
	internal class ScriptLoader
	{
		private App app;
		/// <summary>	/// ScriptLoaderのコンストラクタ
		/// </summary>
		public ScriptLoader(App app)
		{
			this.app=app;
		}

		/// <summary>		/// スクリプトファイル群の全読み込み
		/// </summary>
		public ScriptItem[] Load()
		{
			try
			{
				DirectoryInfo directory=new DirectoryInfo(Application.StartupPath+@"\Script");
				FileInfo[] vbFiles=directory.GetFiles("*.vb");
				FileInfo[] jsFiles=directory.GetFiles("*.js");
				ArrayList itms=new ArrayList();
				if(vbFiles!=null)
				{
					for(int i=0;i<vbFiles.Length;i++)
					{
						string src=ReadSrc(vbFiles[i]);
						if(!src.Equals(string.Empty))
						{
							itms.Add(new ScriptItem(src,vbFiles[i].Name,vbFiles[i].FullName,app));
						}
					}
				}
				if(jsFiles!=null)
				{
					for(int i=0;i<jsFiles.Length;i++)
					{
						string src=ReadSrc(jsFiles[i]);
						if(!src.Equals(string.Empty))
						{
							itms.Add(new ScriptItem(src,jsFiles[i].Name,jsFiles[i].FullName,app));
						}
					}
				}
				// Stays null when no script was found, and any error, such as a missing folder,
				// also returns null. Callers must therefore check for null rather than an empty
				// array.
				ScriptItem[] items=null;
				if(itms.Count>0)
				{
					items=new ScriptItem[itms.Count];
					for(int i=0;i<items.Length;i++)
					{
						items[i]=(ScriptItem)itms[i];
					}
				}
				return items;
			}
			catch(Exception)
			{
			}
			return null;
		}

		/// <summary>		/// 指定したファイルストリームを読んで中身を返す
		/// </summary>
		public string ReadSrc(FileInfo info)
		{
			string script=string.Empty;
			try
			{
				using(FileStream fs=info.Open(FileMode.Open,FileAccess.Read))
				{
					StreamReader sReader=new StreamReader(fs,Encoding.Default);
					script=sReader.ReadToEnd();
					sReader.Close();
				}
			}
			catch(Exception)
			{
			}
			return script;
		}
	}
}//BRADERA.Script
