/*
 * Implements the Microsoft.Vsa IVsaSite callbacks for a script engine. Objects registered through
 * AddEvent and AddAppGlobal are stored in two name-keyed Hashtables, and the engine reads them
 * back by name through GetEventSourceInstance and GetGlobalInstance. Compiler errors are not
 * thrown; the last one reported is kept for CompileError.
 */
using System.Collections;
using Microsoft.Win32;
using BRADERA.GUI;
using System.Windows.Forms;
using Microsoft.Vsa;
namespace BRADERA.Script
{
	/// <summary>
    /// BelremexVsaSite の概要の説明です。
    /// </summary>
	internal class BelremexVsaSite : IVsaSite
    {
        private Hashtable eventInstance;
        private Hashtable appGlobalList;
        private IVsaError error;

        public BelremexVsaSite()
        {
            this.eventInstance = new Hashtable();
            this.appGlobalList = new Hashtable();
        }

        /// <summary>
        /// 各コンパイル単位において使用されるイベントを提供するごとに呼び出される
        /// </summary>
        public void AddEvent( string name, string type, object instance, bool events )
        {
            // Hashtable.Add throws on a duplicate name, so each event name can be registered only
            // once per site.
            this.eventInstance.Add( name, instance );
        }

        /// <summary>
        /// 追加の App グローバルオブジェクトが実行エンジンのグローバルスペースに追加する許可
        /// </summary>
        public void AddAppGlobal( string name, object instance )
        {
            this.appGlobalList.Add( name, instance );
        }

        /// <summary>
        /// 実行エンジンが、スクリプト エンジンにより実行されるコンパイルされたコードを要求する
        /// </summary>
        public void GetCompiledState( out byte[] pe, out byte[] debugInfo ) 
        { 
           // Both outputs are null, so no compiled image is handed to the engine from this site.
           pe = null; 
           debugInfo = null; 
        } 

        /// <summary>
        /// 要求段階で、受け取ったAssemblyRefアセンブリ名に GetEventsourceInstanceを呼び出す.
        /// </summary>
        public object GetEventSourceInstance( string itemName, string eventSourceName )
        {
            // Looks up by eventSourceName alone, ignoring itemName; an unknown name yields null
            // from the Hashtable indexer.
            return this.eventInstance[ eventSourceName ];
        }

        /// <summary>
        /// AddglobalInstanceを呼び出すことにより，作成されたスクリプトコードへ	
        /// 与えられたグローバルの宣言的要求に対応する
        /// </summary>
        public object GetGlobalInstance( string name )
        {
            // Returns null for a name never added through AddAppGlobal.
            return this.appGlobalList[ name ];
        }

        /// <summary>
        /// コンパイラが、IVsaSite を通して通知されてきたときに返送される
        /// </summary>
        public void Notify( string notify, object info )
        {
        }

        /// <summary>
        /// コンパイラのエ ラーが受信されるたびに呼び出される
        /// </summary>
        public bool OnCompilerError( IVsaError error )
        {
            // Each new error overwrites the previous one, so CompileError holds only the last
            // error reported.
            this.error = error;
            return false;
        }

        public IVsaError CompileError
        {
            get
            {
                return error;
            }
        }
    }
}
