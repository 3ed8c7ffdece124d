namespace BRADERA.Script {
	/// <summary>
	/// HLObjectEntry の概要の説明です。
	/// </summary>
	public sealed class HLFileItem : HLObjectEntry{
		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="name">アイテム名</param>
		/// <param name="size">アイテムのサイズ</param>
		/// <param name="itemType">アイテムのタイプ</param>
		/// <param name="itemCreator">アイテムのクリエイター</param>
		/// <param name="app">アプリケーションのオブジェクト</param>
		/// <param name="scriptObject">スクリプト動作用オブジェクト</param>
		internal HLFileItem(string name,long size,string itemType,string itemCreator,App app,ScriptObject scriptObject) :base(name,size,itemType,itemCreator,app,scriptObject){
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
		internal HLFileItem(string name,long size,string itemType,string itemCreator,HLObjectEntry parent,App app,ScriptObject scriptObject) :base(name,size,itemType,itemCreator,parent,app,scriptObject){
		}

		/// <summary>
		/// 該当アイテムがフォルダかどうかを取得します。
		/// </summary>
		public override bool IsFolder{
			// Always false, so recursive folder downloads send this item to AddDownload instead of
			// listing it.
			get {return false;}
		}

		/// <summary>
		/// HotlineServer上での該当ファイルをダウンロードキューに追加します。追加後転送を開始します。
		/// </summary>
		public override void AddDownload(){
			// FullPath is passed as the remote path, so the leading-colon rules in FullPath decide
			// what the server is asked for.
			scriptObject.belremex.AddDownload(FullPath,app.Setting.DownloadFolder,Size);
		}
		/// <summary>
		/// Hotline Server上での該当ファイルをダウンロードキューに追加します。追加後転送を開始します。
		/// </summary>
		/// <param name="saveFolder">保存するフォルダ</param>
		public override void AddDownload(string saveFolder){
			scriptObject.belremex.AddDownload(FullPath,saveFolder,Size);
		}
		/// <summary>
		/// ローカルのファイルをアップロードキューに追加します。追加後転送を開始します。
		/// </summary>
		/// <param name="localFile">アップロードするローカルファイル</param>
		public override void AddUpload(string localFile){
			// A file cannot be an upload target; upload through the folder that should receive the
			// file.
			throw new NotSupportException("ファイルに対してアップロードはできません。");
		}
	}
}
