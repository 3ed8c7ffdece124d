using System;
using System.Collections;
using Microsoft.Vsa;
using System.IO;
using System.Windows.Forms;

namespace BRADERA.Script {
	#region -- Class VSAScriptHost

	/// <summary>
	/// Interface to an instance of VSA Engine.
	/// </summary>
	internal abstract class VsaScriptHost {
		#region -- Private data : Script object --

		protected internal ScriptObject			scriptObject		= null;			//スクリプト操作用オブジェクト

		#endregion -- Private data : Script object -- 

		#region -- Private data : VSA container --

		protected internal IVsaEngine			scriptEngine		= null;			//VSAエンジン本体
		protected internal IVsaItems			m_vbItems			= null;			//スクリプトを構成するアイテムたち
		protected internal IVsaCodeItem			m_vbScript			= null;			//スクリプトそのもの
		protected internal IVsaReferenceItem	m_vbSystemRef		= null;			//参照とするアイテム
		protected internal IVsaReferenceItem	m_vbTempRef			= null;			//参照とするアイテム
		protected internal BelremexVsaSite			m_vbSite			= null;			//サイト
		protected internal App					app					= null;			//アプリケーションオブジェクト
		protected internal string				templateScript		= null;			//テンプレート用のスクリプト
		protected internal Hashtable			importType			= new Hashtable();	//インポートしているタイプたち

		#endregion -- Private data : VSA container --

		#region -- Constructor --

		/// <summary>
		/// インスタンスを生成する
		/// </summary>
		/// <param name="moniker">コードの場所（識別子）。プレイヤは1.x系のエンジンへのロードではURLとして使用する。</param>
		/// <param name="nameSpace">コードが実装するネームスペース。（クラスのネームスペースを区別するID）</param>
		/// <param name="scriptObject">スクリプト動作用オブジェクト</param>
		/// <param name="app">アプリケーションのオブジェクト</param>
		public VsaScriptHost(string moniker,string nameSpace,ScriptObject scriptObject,App app){
			// Every exception in setup is swallowed, so a failed engine start leaves later fields
			// null and the first use fails instead.
			try {
				this.scriptObject	= scriptObject;										//スクリプトのインプリメント用オブジェクト
				this.app			= app;												//状態を通知するためのオブジェクト

				//ESEngineの新しいインスタンスの取得
				CreateEngine();															//エンジンの生成
				// RootMoniker must be set before InitNew.
				scriptEngine.RootMoniker = moniker;										//コードのコンパイル用の識別子（コードの場所）をセット。

				//サイトは1.x系VSAエンジン特有のオブジェクト
				scriptEngine.Site = new BelremexVsaSite();
				
				//サイトの初期化
				m_vbSite = (BelremexVsaSite)scriptEngine.Site;

				//1.xのVSAEngine向け。2.x以降は、Siteのセット順序が前後しても動作する。
				scriptEngine.InitNew();	//※初期化。2回以上呼ばないように！（例外発生）

				// Namespace and name are set after InitNew, which must run only once.
				scriptEngine.RootNamespace = nameSpace;
				scriptEngine.Name = nameSpace;
				scriptEngine.GenerateDebugInfo = false;									//デバック情報を生成する必要なし。

				//このスクリプトを構成する「アイテム」を格納するための空のコレクションを初期化する。
				m_vbItems = scriptEngine.Items;

				//空のコレクション「m_vbItems」にスクリプトを構成するアイテムの受け皿を作成。m_vbScriptに格納。
				m_vbScript = (IVsaCodeItem)m_vbItems.CreateItem(nameSpace, VsaItemType.Code, VsaItemFlag.Module);

				//デフォルトのスクリプトを作る。
				SetupDefaultScript();
	
			} catch (Exception) {
			}
		}

		#endregion -- Constructor --

		#region -- Abstract method --

		/// <summary>
		/// 新しいスクリプトエンジンのインスタンスを取得する
		/// </summary>
		protected internal abstract void CreateEngine();

		/// <summary>
		/// スクリプトにコードを追加する
		/// </summary>
		/// <param name="strCode">追加するコード</param>
		public abstract void AddCode(string strCode);

		/// <summary>
		/// 中に含まれる指定したモジュールのメソッドを呼び出す(Invoke)
		/// </summary>
		/// <param name="moduleName">モジュール名</param>
		/// <param name="methodName">メソッド名</param>
		/// <param name="args">メソッド呼び出しの引数</param>
		/// <returns>メソッドからの戻り値</returns>
		public abstract object Invoke(string moduleName,string methodName,object[] args);

		/// <summary>
		/// 必要な名前空間をインポートする。
		/// </summary>
		/// <param name="Type">インポートする名前空間</param>
		public abstract void SetupImports(string Type);

		#endregion -- Abstract method --

		#region -- Public method / property --

		#region - SetupDefaultScript -


		/// <summary>
		/// デフォルトのスクリプトを作る
		/// </summary>
		public virtual void SetupDefaultScript() {
			AddReference("System","System.dll");
			AddReference("System.Drawing","System.Drawing.dll");
			// The leading blank lines give SetupImports room to prepend import lines above the
			// code.
			scriptSrc = "\r\n\r\n" + scriptSrc;
		
			//デフォルトでImportしてしまっているクラスを伝達する。
			SetupImports("System");
			SetupImports("System.Drawing");
			SetupImports("System.Windows.Forms");
		}

		#endregion - SetupDefaultScript -

		#region - CreateTempleteScript -


		/// <summary>
		/// テンプレート用のスクリプトを作る
		/// </summary>
		public virtual void CreateTempleteScript(){
			string script = templateScript;
			// The exposed objects are referenced from BELREMEX.dll in the startup folder, so the
			// assembly must sit there.
			string thisAssemblyName = Application.StartupPath + @"\BELREMEX.dll";

			// Objects are registered before the template code is added, so the template can use
			// client, belremex and setting.
			AddObject("client","BRADERA.Script.Client",scriptObject.client,thisAssemblyName);
			AddObject("belremex","BRADERA.Script.Belremex",scriptObject.belremex,thisAssemblyName);
			AddAppGlobal("setting","BRADERA.DOC.SettingManager",app.Setting,thisAssemblyName);

			AddCode(script);
			// BRADERA.Script is imported last, so its import line ends up first in the source.
			SetupImports("BRADERA.Script");
		}

		#endregion - CreateTempleteScript -

		#region - AddObject -


		/// <summary>
		/// スクリプトから操作可能オブジェクトの追加。 prototype。 Version1.xのエンジンではonreadyfetchを食う。
		/// </summary>
		/// <param name="name">オブジェクトの名前。</param>
		/// <param name="type">オブジェクトそのもの。</param>
		/// <param name="instance">オブジェクトのインスタンス</param>
		/// <param name="assemblyName">オブジェクトの依存アセンブリ</param>
		public virtual void AddObject(string name,string type,object instance,string assemblyName) {
			// Registers the name both as an event source in the code and with the site, which
			// supplies the instance at run time.
			m_vbScript.AddEventSource(name,type);
			m_vbSite.AddEvent(name,type,instance,true);
			AddReference(name + "Ref",assemblyName);
			// Only the first namespace segment is imported; for "BRADERA.Script.Client" that is
			// "BRADERA".
			SetupImports(type.Split('.')[0]);
		}

		#endregion - AddObject -

		#region - AddAppGlobal -


		/// <summary>
		/// スクリプトから操作可能オブジェクトの追加。 prototype。 Version1.xのエンジンではonreadyfetchを食う。
		/// </summary>
		/// <param name="name">オブジェクトの名前。</param>
		/// <param name="type">オブジェクトそのもの。</param>
		/// <param name="instance">オブジェクトのインスタンス</param>
		/// <param name="assemblyName">オブジェクトの依存アセンブリ</param>
		public virtual void AddAppGlobal(string name,string type,object instance,string assemblyName) {
			try {
				// The site must know the instance before the engine asks for it by name while
				// running.
				m_vbSite.AddAppGlobal(name,instance);
				IVsaGlobalItem globalItem = (IVsaGlobalItem)m_vbItems.CreateItem(name, VsaItemType.AppGlobal, VsaItemFlag.None);
				globalItem.TypeString = type;

				AddReference(name + "Ref",assemblyName);
				SetupImports(type.Split('.')[0]);
			} catch (Exception) {		
			}
		}

		#endregion - AddAppGlobal -

		#region - AddReference -


		/// <summary>
		/// アセンブリ参照を追加する
		/// </summary>
		/// <param name="name">参照名</param>
		/// <param name="assemblyName">アセンブリ名</param>
		public virtual void AddReference(string name,string assemblyName){
			try {
				//システムアセンブリを参照に追加
				m_vbTempRef = (IVsaReferenceItem)m_vbItems.CreateItem(name,VsaItemType.Reference, VsaItemFlag.None);
				m_vbTempRef.AssemblyName = assemblyName;
			} catch (Exception) {		
			}
		}


		#endregion - AddReference -

		#region - Compile -


		/// <summary>
		/// コンパイルを行う
		/// </summary>
		/// <returns>成功・失敗</returns>
		public bool Compile(){
			bool result = false;

			try {
				//リセットします。
				if(scriptEngine.IsRunning) {
					// A running engine is reset first, because it cannot be recompiled while
					// running.
					scriptEngine.Reset();
				}

				//コンパイル 
				result = scriptEngine.Compile();
				// Compile never returns false to the caller: a failed compile throws
				// CompileException with the line and description.
				if(result == false){
					//コンパイル失敗
					IVsaError compileError = ((BelremexVsaSite)scriptEngine.Site).CompileError;
					CompileException ex = new CompileException(compileError.Line + " 行目 : " + compileError.Description);
					ex.ErrorMsg = compileError;
					throw ex;
				}
			}catch(Exception e){
				throw e;
			}
			return result;
		}

		#endregion - Compile -

		#region - SaveCompileImage -


		/// <summary>
		/// コンパイル結果のデータを保存する
		/// </summary>
		public void SaveCompiledImage(){
			byte[] assemblyImage;
			byte[] debugInfo = null;

			//スクリプトのコンパイル結果を受け取る。
			scriptEngine.SaveCompiledState(out assemblyImage,out debugInfo);
			//アセンブリデータをファイルに保存する。
			try {
				// FileMode.Create overwrites the same file on every save.
				using(FileStream binaryFile = new FileStream(Application.StartupPath + @"\Script\test.bin",FileMode.Create)) {
					binaryFile.Write(assemblyImage,0,assemblyImage.Length);
					binaryFile.Close();
				}		
			}catch(Exception){}
		}

		#endregion - SaveCompileImage -

		#region - Reset -


		/// <summary>
		/// 現在実行してあるスクリプトのリセットを行う
		/// </summary>
		public virtual void Reset(){
			try {
				if(scriptEngine.IsRunning) {
					scriptEngine.Reset();
				}
			}catch(Exception){}
		}

		#endregion - Reset -

		#region - Close -


		/// <summary>
		/// 現在のスクリプトの現在の内容を破棄する。
		/// </summary>
		public virtual void Close(){
			try {
				scriptEngine.Close();
			}catch(Exception){}
		}

		#endregion - Close -

		#region - Run -


		/// <summary>
		/// エンジンが保持しているスクリプトを実行する
		/// </summary>
		public void Run(){
			try {
				// A compiled script runs at once; otherwise it compiles first, and a compile error
				// reaches the caller as CompileException.
				if(scriptEngine.IsCompiled){
					//IL図が構築されているなら、実行
					scriptEngine.Run();
				}else if(Compile()){
					//中間言語が構築されていないならコンパイルを実行してから実行
					scriptEngine.Run();
				}
			}catch(Exception e){
				throw e;
			}
		}

		#endregion - Run -

		#region - Properties -


		/// <summary>
		/// スクリプト本文の格納、取得
		/// </summary>
		public string scriptSrc{
			// Reads and writes go straight to the code item, so every import and AddCode edit
			// rewrites the whole source.
			get {return m_vbScript.SourceText; }
			set {m_vbScript.SourceText = value;}
		}

		/// <summary>
		/// テンプレート用のスクリプトを取得する
		/// </summary>
		internal string TemplateScript{
			get {return templateScript;}
		}

		#endregion - Properties -

		#region - ClearGAC -


		/// <summary>
		/// GACをクリアしてしまう。
		/// </summary>
		public void ClearGAC(){
			try {
				// Failures are swallowed, so the caller cannot tell whether the cache was cleared.
				scriptEngine.RevokeCache();
			}catch(Exception){}
		}

		#endregion - ClearGAC -

		#endregion -- Public method / property -- 
	}
	#endregion -- Class VSAScriptHost
}
