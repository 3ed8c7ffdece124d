using System;
using System.Windows.Forms;
using BRADERA.DOC;

namespace BRADERA.Script
{
	/// <summary>	/// スクリプトに関する制御を行うクラス
	/// </summary>
	internal class ScriptManager
	{
		/// <summary>
		/// The static counters are shared by every instance and never decrease, which keeps each
		/// host moniker unique within the process.
		/// </summary>
		public ScriptManager(App app,bool jscript)
		{
			if(jscript)
			{
				jcount++;
			}
			else
			{
				vcount++;
			}
			this.app=app;
			this.jscript=jscript;
			client=new Client(app);
			belremex=new Belremex(app);
			scriptObject=new ScriptObject(belremex,client,app.Setting);
			client.Scriptobject=scriptObject;
			belremex.Scriptobject=scriptObject;
			CreateHost();
			// Run is called here only while one of the two static counts is exactly 1.
			if(vcount==1||jcount==1)
			{
				// A template that does not compile (JScript has no compiler here) must not stop the
				// manager being made: CheckScript and RunScript report the error.
				try{scriptHost.Run();}catch(CompileException){}
			}
		}
		/// <summary>		/// スクリプトを生成するnew演算子に相当するもの
		/// </summary>
		public void CreateHost()
		{
			if(jscript)
			{
				scriptHost=new JScriptHost("HXDProtocol://Belremex/Client/JScript"+jcount.ToString(),"Belremex_Script"+jcount.ToString(),scriptObject,app);
			}
			else
			{
				scriptHost=new VBScriptHost("HXDProtocol://Belremex/Client/VBScript"+vcount.ToString(),"Belremex_Script",scriptObject,app);
			}
			scriptHost.CreateTempleteScript();
		}
		/// <summary>		/// 動作中のスクリプトを止める
		/// </summary>
		public void Stop()
		{
			scriptHost.Reset();
		}

		/// <summary>		/// スクリプトホストの再生成
		/// </summary>
		public void ResetHost()
		{
			try
			{
				// Errors are swallowed; if CreateHost fails, scriptHost can still refer to the
				// closed host.
				scriptHost.Close();
				CreateHost();
			}
			catch(Exception)
			{
			}
		}

		/// <summary>		/// 現在のスクリプトを取得する
		/// </summary>
		public string Script
		{
			get
			{
				try
				{
					return scriptHost.scriptSrc;	
					
				}
				catch(Exception)
				{
					return string.Empty;
				}
			}
		}

		/// <summary>		/// 必要なスクリプトファイルなどの解放処理
		/// </summary>
		public void Dispose()
		{
			// The host is closed last, after belremex and client are disposed.
			belremex.Dispose();
			client.Dispose();
			scriptHost.Close();
		}

		/// <summary>		/// スクリプトソースのバリエーションチェック
		/// </summary>
		public void CheckScript(string script)
		{
			// An empty string keeps the current source, so the loaded script is recompiled.
			if(script!="")
			{
				scriptHost.scriptSrc=script;
			}
			// ResetEvent runs before every compile, including one that then fails.
			belremex.ResetEvent();
			try
			{
				// Only CompileException reaches the caller; any other failure is swallowed.
				scriptHost.Compile();
			}
			catch(CompileException ex)
			{
				throw ex;
			}
			catch(Exception)
			{
			}
		}

		/// <summary>		/// スクリプトを走らせる
		/// </summary>
		public void RunScript(string script)
		{
			try
			{
				if(script!="")
				{
					scriptHost.scriptSrc=script;
				}
				// main runs only when Compile reports success; it is looked up as module
				// Belremex_Script, the name the VB template uses.
				if(scriptHost.Compile())
				{
					scriptHost.Invoke("Belremex_Script","main",null);
				}
			}
			catch(CompileException ex)
			{
				throw ex;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>		/// スクリプトに参照アセンブリを追加する
		/// </summary>
		public void AddReference(string name,string assemblyName)
		{
			scriptHost.AddReference(name,assemblyName);
		}

		/// <summary>
		/// アセンブリのキャッシュをクリアする
		/// </summary>
		public void ClearChache()
		{
			scriptHost.ClearGAC();
		}

		private VsaScriptHost scriptHost;
		
		private App app;
		private Client client;
		private Belremex belremex;
		private ScriptObject scriptObject;

		private static int jcount=0;
		private static int vcount=0;
		private bool jscript=false;
	}
}//BRADERA.Script
