/*
 * Holds one loaded script's source text and path, together with settings kept beside it in a file
 * of the same name with a .conf extension. The constructor stores the source and path, then calls
 * ReadConfig to fill bootLoad and reference from that file. SaveConfig writes the same line format
 * back, so the two methods must stay in step. OpenScript hands the item to an editor form, and
 * Delete removes both the script and its conf file.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace BRADERA.Script
{
	/// <summary>	/// 読み込まれたスクリプトファイルの内容と、
	/// スクリプトの属性を保持するクラス
	/// </summary>
	internal class ScriptItem
	{
		/// <summary>		/// ScriptItemのコンストラクタ。スクリプトファイルのパス情報から
		/// 現スクリプトの属性を作り出す。
		/// </summary>
		public ScriptItem(string src,string name,string fullPath,App app)
		{
			this.src=src;
			this.name=name;
			this.srcPath=fullPath;
			this.app=app;
			// When no conf file exists, opening it fails inside ReadConfig and the error is
			// swallowed, so the item keeps bootLoad false and a null reference array.
			ReadConfig(fullPath);
		}

		/// <summary>	/// スクリプトソース
		/// </summary>
		public string Src
		{
			get
			{
				return src;
			}
			set
			{
				src=value;
			}
		}
		private string src=string.Empty;

		/// <summary>	/// 起動時にスクリプトを実行するかどうか
		/// </summary>
		public bool BootLoad
		{
			get
			{
				return bootLoad;
			}
			set
			{
				bootLoad=value;
			}
		}
		private bool bootLoad=false;


		/// <summary>		/// 参照アセンブリ（スクリプト拡張用）
		/// </summary>
		public string[] Reference
		{
			get
			{
				return reference;
			}
			set
			{
				reference=value;
			}
		}


		/// <summary>
		/// Stays null until ReadConfig opens a conf file; after that it is an array, possibly
		/// empty. SaveConfig writes no reference lines while it is null.
		/// </summary>
		private string[] reference;

		/// <summary>	/// スクリプト名
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name=value;
			}
		}
		private string name;


		/// <summary>	/// スクリプトのの言語がJScriptかどうかの判別
		/// </summary>
		public bool isJScript
		{
			get
			{
				bool isJScript=false;
				// The comparison is ordinal and case-sensitive, so a path ending in ".JS" gives
				// false.
				if(Path.GetExtension(srcPath)==".js")
				{
					isJScript=true;
				}
				return isJScript;
			}
		}
		private string srcPath;
		private App app;

		public string SrcPath
		{
			get
			{
				return srcPath;
			}
		}
		#region  スクリプトファイルの操作に関するメソッド

		/// <summary>		/// スクリプトエディタを開く
		/// </summary>
		public void OpenScript()
		{
			BRADERA.GUI.ScriptConsolForm frm=new BRADERA.GUI.ScriptConsolForm(app,isJScript,this);
			frm.Show();
		}
        /// <summary>
        /// スクリプトファイルを削除する
        /// </summary>
        public void Delete()
        {
            try
            {
                // If deleting the script throws, deleting the conf file is not attempted, and the
                // error is swallowed.
                File.Delete(srcPath);
                File.Delete(Path.ChangeExtension(srcPath,"conf"));
            }
            catch(Exception)
            {
            }
        }
        /// <summary>
        /// /スクリプトファイルの設定ファイル（confファイル）へのセーブ
        /// </summary>
        public void SaveConfig()
        {
            try
            {
                // FileMode.Create truncates an existing conf file, so each save rewrites it whole:
                // bootLoad as "True" or "False" on the first line, then one reference per line.
                using(FileStream fs=new FileStream(Path.ChangeExtension(srcPath,"conf"),FileMode.Create,FileAccess.Write))
                {
                    StreamWriter sWriter=new StreamWriter(fs,Encoding.Default);
                    sWriter.WriteLine(bootLoad.ToString());
                    if(reference!=null)
                    {
                        for(int i=0;i<reference.Length;i++)
                        {
                            sWriter.WriteLine(reference[i]);
                        }
                    }
                    sWriter.Close();
                }
            }
            catch(Exception)
            {
            }
		}
		/// <summary>		/// confファイルからスクリプトの設定を読みだす
		/// </summary>
		public void ReadConfig(string srcPath)
		{
			ArrayList list=new ArrayList();
			try
			{
				
				// Reads the conf beside the path passed in, not the field of the same name.
				using(FileStream fs=new FileStream(Path.ChangeExtension(srcPath,"conf"),FileMode.Open,FileAccess.Read))
				{
					StreamReader sReader=new StreamReader(fs,Encoding.Default);
					string str=string.Empty;
					int count=0;
					while((str=sReader.ReadLine())!=null)
					{
						count++;
						// The first line is parsed as bootLoad; a value that bool.Parse rejects
						// leaves the previous value.
						if(count==1)
						{
							try
							{
								bootLoad=bool.Parse(str);
							}
							catch(Exception)
							{
							}
							continue;
						}
						// Later lines keep only their first two '|' fields: "A|B|C" is stored as
						// "A|B", and a line without '|' is dropped.
						string[] data=str.Split('|');
						if(data.Length>=2)
						{
							try
							{
								list.Add(data[0]+"|"+data[1]);
							}
							catch(Exception)
							{
							}
						}
					}
				}
				string[] allData=new string[list.Count];
				for(int i=0;i<list.Count;i++)
				{
					allData[i]=(string)list[i];
				}
				reference=allData;
			}
			catch(Exception)
			{
			}
		}
		#endregion  スクリプトファイルの操作に関するメソッド
	}
}//BRADERA.Script
