/*
 * Runs the startup scripts and keeps them alive until shutdown. RunScript loads every ScriptItem,
 * and for each one marked BootLoad it creates a ScriptManager, adds its references, runs its
 * source, and reports progress on the splash screen. Only scripts that start without an exception
 * are kept in loadedScript, and StopScript disposes those.
 */
using System;
using System.Collections;
using Microsoft.Win32;
using BRADERA.GUI;
using System.Windows.Forms;
namespace BRADERA.Script
{
    /// <summary>
    /// ScriptBootManager の概要の説明です。
    /// </summary>
    internal class ScriptBootManager
    {
        App app;
        ScriptLoader loader;
        ArrayList loadedScript = new ArrayList ();
        public ScriptBootManager( App app )
        {
            this.app = app;
            loader = new ScriptLoader( app );
        }
        /// <summary>
        ///  起動スクリプトの実行
        /// </summary>
        public void RunScript()
        {
            ScriptItem[] items = loader.Load();
            Splasher.Status = "Loading Scripts... OK.";
            // A loader returning null means there are no scripts; the status line still reads OK.
            if ( items == null )
                return;

            for ( int i = 0; i < items.Length; i++ ){
                if(items[i].BootLoad){
                    // Each boot script gets its own ScriptManager, with the language chosen by
                    // isJScript.
                    ScriptManager sm = new ScriptManager(app,items[i].isJScript);
                    try{
                        if(items[i].Reference != null){
                            for(int j = 0;j<items[i].Reference.Length;j++){
                                string str = items[i].Reference[j];
                                string[] strs;
                                // Each reference entry must hold at least one '|': "a|b" adds
                                // reference ("a", "b"), parts after a second '|' are ignored, and
                                // an entry with no '|' throws, which fails the whole script.
                                strs = str.Split('|');
                                sm.AddReference(strs[0],strs[1]);
                            }
                        }

                        Splasher.Status = "Loading "+items[i].Name;
                        sm.RunScript(items[i].Src);
                        Splasher.Status = "Loading "+items[i].Name+" OK.";
                    }catch(Exception){
                        // The failed manager is not added to loadedScript, so StopScript never
                        // disposes it.
                        Splasher.Status = "Loading "+items[i].Name+" failed.";
                        continue;
                    }
                    // Kept only after RunScript returned without throwing.
                    loadedScript.Add(sm);
                }
            }
        }
        /// <summary>
        /// 起動スクリプトを止める
        /// </summary>
        public void StopScript()
        {
            if(loadedScript.Count > 0){
                for(int i = 0 ;i<loadedScript.Count;i++){
                    ScriptManager sm = (ScriptManager)loadedScript[i];
                    // Disposes the managers in load order.
                    sm.Dispose();
                }
            }
        }
    }
}
