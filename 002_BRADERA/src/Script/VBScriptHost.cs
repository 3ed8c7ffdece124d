/*
 * Specialises the script host for VB.NET: it supplies a template with an empty Sub main and
 * creates a VB VsaEngine. It edits the source text to add code and imports, and calls compiled
 * methods through reflection.
 */
using System;
using System.Windows.Forms;
using Microsoft.Vsa;
using Microsoft.VisualBasic.Vsa;
using BRADERA.DOC;
namespace BRADERA.Script
{
	/// <summary>	/// VB.NET用ホスト
	/// </summary>
	internal class VBScriptHost : Script.VsaScriptHost
	{
		internal VBScriptHost(string moniker,string nameSpace,ScriptObject scriptObject,App app):base(moniker,nameSpace,scriptObject,app)
		{
			this.templateScript="'スクリプト起動時に呼び出されます\r\n"+
				"Sub main\r\n"+
				"\r\n"+
				"\r\n"+
				"\r\n"+
				"End Sub\r\n"+
				"\r\n"+
				"'\r\n"+
				"'以下にイベントハンドラを記述します\r\n"+
				"'\r\n"+
				"\r\n";
		}

		protected internal override void CreateEngine()
		{
			scriptEngine=new VsaEngine();
		}

		public override void AddCode(string strCode)
		{
			// Places the code just before the last "End Module"; if the source has none,
			// LastIndexOf returns -1 and Insert throws.
			scriptSrc=scriptSrc.Insert(scriptSrc.LastIndexOf("End Module"),strCode+"\r\n");
		}
		public override void SetupImports(string Type)
		{	
			//すでにimport されている場合
			if(this.importType.Contains(Type))
				return;
			
			string importstr="imports " + Type;
			importstr+="\r\n";
			// Each import is put at the very top, and importType records the type, so a second
			// call for the same type changes nothing.
			scriptSrc=importstr+scriptSrc;
			importType.Add(Type,null);
		}
		public override object Invoke(string moduleName, string methodName, object[] args)
		{
			if(!scriptEngine.IsRunning)
			{
				Run();
			}
			// The type is looked up case-insensitively and must exist, or GetType throws. Any
			// failure, or no method of that name, yields null, and the method is called as static
			// with a null target.
			string mName=scriptEngine.RootNamespace+"."+moduleName;
			try
			{
				//なぜか Invokeで呼び出しができないので、Assemblyから型情報を取得してそこからMethodInfoを得る
				Type type=scriptEngine.Assembly.GetType(mName,true,true);
				
				System.Reflection.MethodInfo mi=type.GetMethod(methodName);
				if(mi!=null)
					return mi.Invoke(null,args);
			}
			catch(Exception)
			{
			}
			return null;
		}
	}// VBScriptHost
}//BRADERA.Script
