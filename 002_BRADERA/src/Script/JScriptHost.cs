using System;
using Microsoft.Vsa;

namespace BRADERA.Script {

	#region -- Class JScriptHost --

	/// <summary>
	/// Interface to an instance of VSA Engine.
	/// </summary>
	internal class JScriptHost : VsaScriptHost {
		#region -- Constructor --


		/// <summary>
		/// インスタンスを生成する
		/// </summary>
		/// <param name="moniker">コードの場所（識別子）。プレイヤは1.x系のエンジンへのロードではURLとして使用する。</param>
		/// <param name="nameSpace">コードが実装するネームスペース。（クラスのネームスペースを区別するID）</param>
		/// <param name="scriptObject">スクリプト動作用オブジェクト</param>
		/// <param name="app">アプリケーションのオブジェクト</param>
		internal JScriptHost(string moniker,string nameSpace,ScriptObject scriptObject,App app) : base(moniker,nameSpace,scriptObject,app) {
			// The template starts with code that creates an EventHandler and calls Add, so
			// handlers are wired when the script runs.
			templateScript = "var handler : EventHandler = new EventHandler();\r\nhandler.Add();\r\n\r\n//以下にコードを記述します。\r\n\r\n\r\n\r\n\r\n//イベント ハンドラを定義し、接続するクラスです。\r\npublic class EventHandler {\r\n\r\n\tfunction Add() : void\r\n\t{\r\n\t\t//イベント ハンドラを接続するには以下に記述します。\r\n\r\n\t}\r\n\r\n\t//\r\n\t//以下にイベント ハンドラを定義します。\r\n\t//\r\n\r\n\r\n}//EventHandler Class\r\n";
		}

		#endregion -- Constructor --

		#region -- Public method / property --

		/// <summary>
		/// 新しいスクリプトエンジンのインスタンスを取得する
		/// </summary>
		protected internal override void CreateEngine() {
			scriptEngine = new Microsoft.JScript.Vsa.VsaEngine();
		}

		/// <summary>
		/// スクリプトにコードを追加する
		/// </summary>
		/// <param name="strCode">追加するコード</param>
		public override void AddCode(string strCode) {
			string str = scriptSrc;
			// The code is inserted before the last character of the source, so the final newline
			// stays last; on empty source Length - 1 is -1 and Insert throws.
			scriptSrc = str.Insert(scriptSrc.Length - 1, strCode + "\r\n");
		}
		
		#region - SetupImports -


		/// <summary>
		/// 必要な名前空間をインポートする。
		/// </summary>
		/// <param name="Type">インポートする名前空間</param>
		public override void SetupImports(string Type) {
			// The Hashtable key stops the same namespace from being imported twice.
			if(importType.Contains(Type)){
				//既にインポート済みなら終了
				return;
			}else{
				string str = "import " + Type;
				str += "\r\n";
				// Imports are prepended, so each new import appears above earlier ones and above
				// all code.
				scriptSrc = str + scriptSrc;

				importType.Add(Type,null);
			}
		}

		#endregion - SetupImports -

		#region - AddObject -


		/// <summary>
		/// JScriptなどは、AddObjectはan AppGlobal型オブジェクトの生成でないといけない。
		/// </summary>
		/// <param name="name"></param>
		/// <param name="type"></param>
		/// <param name="instance"></param>
		/// <param name="assemblyName"></param>
		public override void AddObject(string name,string type,object instance,string assemblyName){
			// A JScript engine needs objects exposed as AppGlobal items, not event sources.
			base.AddAppGlobal(name,type,instance,assemblyName);
		}

		#endregion - AddObject -

		#region - Invoke -


		/// <summary>
		/// 中に含まれる指定したモジュールのメソッドを呼び出す(Invoke)
		/// </summary>
		/// <param name="moduleName">モジュール名</param>
		/// <param name="methodName">メソッド名</param>
		/// <param name="args">メソッド呼び出しの引数</param>
		/// <returns>メソッドからの戻り値</returns>
		public override object Invoke(string moduleName,string methodName,object[] args) {
			//イベント参照を解放する。
			Reset();
			
			// Run errors are swallowed here, so a failed compile leaves the caller with no error.
			try {
				//中間言語コンパイラがコンパイルしていないなら、コンパイルを実行。				
				if(scriptEngine.IsRunning == false){
					Run();
				}
			}catch(Exception) {
				//リジューム可能な例外はなにもしない。
			}

			return null;
		}

		#endregion - Invoke -

		#region - Reset -



		/// <summary>
		/// 現在実行してあるスクリプトのリセットを行う。あらたなスクリプトを読み込んだときなどはこれを呼ばないと
		/// スクリプトのプロパティが古いまま残ったりする。
		/// </summary>
		public override void Reset(){
			//いまだに[onready fetch => global/general prototype] が引っかかる場合がある。
			scriptObject.belremex.ResetEvent();
			// The event links to belremex and client are cleared before the engine reset, so handlers
			// from the old script are not kept.
			scriptObject.client.ResetEvent();

			//リセットする。とりあえず1.xの場合。(例外は発生するが負荷がvbに比べて低そう)
			try {
				if(scriptEngine.IsRunning) {
					scriptEngine.Reset();
				}
			}catch(Exception){}
		}

		/// <summary>
		/// Events are detached before closing the engine, for the same reason as in Reset.
		/// </summary>
		public override void Close(){
			//いまだに[onready fetch => global/general prototype] が引っかかる場合がある。
			scriptObject.belremex.ResetEvent();
			scriptObject.client.ResetEvent();

			base.Close();
		}

		#endregion - Reset -

		#endregion -- Public method / property -- 
	}
	#endregion -- Class JScriptHost --
}
