/*
 * Models a folder on a Hotline server within the item tree. GetList asks scriptObject.client for
 * the entries under this folder's FullPath and adopts them as children, so each child's FullPath
 * extends this one. Downloading a folder creates a matching local directory, then walks the
 * fetched list recursively: it makes subdirectories for subfolders and queues each file through
 * its own AddDownload. Uploading queues a local file into this folder's server path through
 * belremex.
 */
using System;
using System.IO;
using System.Collections;

namespace BRADERA.Script {

	#region -- Class HLFolderItem -- ☆

	/// <summary>
	/// HLFolderItem の概要の説明です。
	/// </summary>
	public sealed class HLFolderItem : HLObjectEntry{
		#region -- 内部データ --

		/// <summary>
		/// Child entries adopted by AddRange. Each GetList call appends its results here without
		/// clearing, so repeated calls store the same server entries again.
		/// </summary>
		private ArrayList items = new ArrayList();

		#endregion -- 内部データ --

		#region -- コンストラクタ --

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="name">アイテム名</param>
		/// <param name="size">アイテムのサイズ</param>
		/// <param name="itemType">アイテムのタイプ</param>
		/// <param name="itemCreator">アイテムのクリエイター</param>
		/// <param name="app">アプリケーションのオブジェクト</param>
		/// <param name="scriptObject">スクリプト動作用オブジェクト</param>
		internal HLFolderItem(string name,long size,string itemType,string itemCreator,App app,ScriptObject scriptObject) :base(name,size,itemType,itemCreator,app,scriptObject){
		}
		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="name">アイテム名</param>
		/// <param name="size">アイテムのサイズ</param>
		/// <param name="itemType">アイテムのタイプ</param>
		/// <param name="itemCreator">アイテムのクリエイター</param>
		/// <param name="parent">親となるアイテムのオブジェクト</param>
		/// <param name="app">アプリケーションのオブジェクト</param>
		/// <param name="scriptObject">スクリプト動作用オブジェクト</param>
		internal HLFolderItem(string name,long size,string itemType,string itemCreator,HLObjectEntry parent,App app,ScriptObject scriptObject) :base(name,size,itemType,itemCreator,parent,app,scriptObject){
		}
		
		#endregion -- コンストラクタ --

		#region -- プロパティ --

		/// <summary>
		/// 該当アイテムがフォルダかどうかを取得します。
		/// </summary>
		public override bool IsFolder{
			get {return true;}
		}

		#endregion -- プロパティ --

		#region -- プロテクト メソッド -- 

		protected internal override HLObjectEntry Add(HLObjectEntry entry){
			return null;
		}
		protected internal override HLObjectEntry[] AddRange(HLObjectEntry[] entry){
			// A null list from the server passes straight through as null, and FolderDownload
			// treats that as an empty folder.
			if(entry == null) return null;

			for(int i=0;i < entry.Length;i++){
				// The parent must be set before the child is used, because the child's FullPath is
				// built by walking Parent links.
				entry[i].ParentObject = this;
				items.Add(entry[i]);
			}
			return entry;
		}

		#endregion -- プロテクト メソッド -- 

		#region -- パブリック メソッド -- 

		/// <summary>
		/// 該当オブジェクトがフォルダの場合は、その内部にあるObjectEntryをすべて返す。
		/// </summary>
		/// <returns>フォルダオブジェクトの内部にあるアイテム情報を格納した配列</returns>
		public override HLObjectEntry[] GetList(){
			// Each call makes a fresh server request instead of returning the cached items.
			return AddRange(scriptObject.client.GetFileList(FullPath));
		}
		/// <summary>
		/// HotlineServer上での該当ファイルをダウンロードキューに追加します。追加後転送を開始します。
		/// </summary>
		public override void AddDownload(){
			AddDownload(app.Setting.DownloadFolder);
		}
		/// <summary>
		/// Hotline Server上での該当ファイルをダウンロードキューに追加します。追加後転送を開始します。
		/// </summary>
		/// <param name="saveFolder">保存するフォルダ</param>
		public override void AddDownload(string saveFolder){
			DirectoryInfo dirInfo = new DirectoryInfo(saveFolder);
			// The server name goes through StringToFileName before it becomes a local directory
			// name, and subfolders in FolderDownload get the same treatment.
			string folderName = BRADERA.Helper.SupportClass.StringToFileName(this.Name);
			dirInfo.CreateSubdirectory(folderName);								//ファイル保存用フォルダを作る。
			// The local path is built by joining the parts with a backslash, for example
			// saveFolder "D:\dl" and folder "Docs" give "D:\dl\Docs".
			FolderDownload(GetList(),saveFolder + @"\" + folderName);
		}

		/// <summary>
		/// ローカルのファイルをアップロードキューに追加します。追加後転送を開始します。
		/// </summary>
		/// <param name="localFile">アップロードするローカルファイル</param>
		public override void AddUpload(string localFile){
			scriptObject.belremex.AddUpload(FullPath,localFile);
		}

		#endregion -- パブリック メソッド -- 

		#region -- プライベート メソッド -- 
		private void FolderDownload(HLObjectEntry[] entry,string saveFolder){
			if(entry != null){
				for(int i=0;i < entry.Length;i++){
					if(entry[i].IsFolder){
						// Any exception while creating or listing a subfolder is swallowed, so
						// that subtree is skipped and the loop goes on with the next entry.
						try{
							DirectoryInfo dirInfo = new DirectoryInfo(saveFolder);
							string folderName = BRADERA.Helper.SupportClass.StringToFileName(entry[i].Name);
							dirInfo.CreateSubdirectory(folderName);								//ファイル保存用フォルダを作る。
							FolderDownload(entry[i].GetList(),saveFolder + @"\" + folderName);
						}catch(Exception){}
					}else{
						// Files are queued into the local directory for the folder currently being
						// walked.
						entry[i].AddDownload(saveFolder);
					}
				}
			}
		}
		#endregion -- プライベート メソッド -- 
	}

	#endregion -- Class HLFolderItem -- 
}
