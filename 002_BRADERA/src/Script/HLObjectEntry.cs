namespace BRADERA.Script {

	#region -- Class HLObjectEntry -- ☆

	/// <summary>
	/// HLObjectEntry の概要の説明です。
	/// </summary>
	public abstract class HLObjectEntry {

		#region -- 内部データ --

		private string name;				//名前
		/// <summary>
		/// Holds -1 until a constructor runs; both constructors overwrite it.
		/// </summary>
		private long size = -1;				//サイズ
		private string itemType;			//タイプ
		private string itemCreator;			//クリエイター

		/// <summary>
		/// Set by the constructor that takes a parent, or later through ParentObject when a folder
		/// adopts the entry in AddRange.
		/// </summary>
		protected internal HLObjectEntry parent = null;	//親となるフォルダの情報

		private object tag = null;			//ユーザー定義オブジェクト
		
		protected internal App app;			//アプリケーションオブジェクト
		internal ScriptObject scriptObject;	//スクリプト動作用オブジェクト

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
		internal HLObjectEntry(string name,long size,string itemType,string itemCreator,App app,ScriptObject scriptObject){
			this.name = name;								//名前
			this.size = size;								//サイズ
			this.itemType = itemType;						//タイプ
			this.itemCreator = itemCreator;					//クリエイター

			this.app = app;									//アプリケーションオブジェクト
			this.scriptObject = scriptObject;				//スクリプト動作用オブジェクト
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
		internal HLObjectEntry(string name,long size,string itemType,string itemCreator,HLObjectEntry parent,App app,ScriptObject scriptObject){
			this.name = name;								//名前
			this.size = size;								//サイズ
			this.itemType = itemType;						//タイプ
			this.itemCreator = itemCreator;					//クリエイター
	
			this.parent = parent;							//親となるアイテムのオブジェクトへの参照

			this.app = app;									//アプリケーションオブジェクト
			this.scriptObject = scriptObject;				//スクリプト動作用オブジェクト
		}

		#endregion -- コンストラクタ --

		#region -- プロパティ --

		/// <summary>
		/// 該当アイテムがフォルダかどうかを取得します。
		/// </summary>
		public abstract bool IsFolder{get;}
		/// <summary>
		/// 名前を取得します。
		/// </summary>
		public string Name{get {return name;}}
		/// <summary>
		/// サイズを取得します。
		/// </summary>
		/// <remarks>
		/// アイテムの種類によりこの値は変動します。ファイルの場合はそのファイルのサイズ、フォルダの場合は内に含まれるオブジェクトの数及び、サブフォルダを含めた総オブジェクトの数が返ってきます。
		/// </remarks>
		public long Size{get {return size;}}
		/// <summary>
		/// タイプを取得します。
		/// </summary>
		public string ItemType{get {return itemType;}}
		/// <summary>
		/// クリエイターを取得します。
		/// </summary>
		public string ItemCreator{get {return itemCreator;}}

		/// <summary>
		/// Hotline Server内にあるときのフルパスを取得します。先頭にディレクトリ区切り文字が付きません。
		/// </summary>
		protected internal string RawFullPath{
			get {
				// The path is rebuilt on every read by walking up the Parent chain, so
				// re-parenting an entry through ParentObject changes its path at once.
				if(Parent != null){
					return Parent.RawFullPath + ":" + Name;
				}else{
					// An entry with no parent gets a single leading colon, so a root entry "a"
					// gives ":a".
					return ":" + Name;
				}
			}
		}
		/// <summary>
		/// Hotline Server内にあるときのフルパスを取得します。
		/// </summary>
		public string FullPath{
			get {
				// When RawFullPath starts with "::", one leading colon is dropped, so "::a:b"
				// becomes ":a:b"; any other path is returned unchanged.
				if(RawFullPath.StartsWith("::")){
					return RawFullPath.Remove(0,1);
				}else{
					return RawFullPath;
				}
			}
		}
		/// <summary>
		/// 親となるアイテムのオブジェクトを取得します。
		/// </summary>
		public HLObjectEntry Parent{
			get {return parent;}		
		}
		/// <summary>
		/// 親となるアイテムのオブジェクトをセットします。
		/// </summary>
		internal HLObjectEntry ParentObject{
			set {parent = value;}
		}
		/// <summary>
		/// ユーザー定義オブジェクトを取得、設定します。
		/// </summary>
		public object Tag{
			get {return tag;}
			set {tag = value;}
		}

		#endregion -- プロパティ --

		#region -- プロテクト メソッド -- 

		/// <summary>
		/// 現在のオブジェクトに親オブジェクトを追加します。
		/// </summary>
		/// <param name="entry">追加するオブジェクト</param>
		/// <returns>追加した親オブジェクトを返す</returns>
		protected internal virtual HLObjectEntry Add(HLObjectEntry entry){
			// The base entry keeps no children, so this always returns null; HLFolderItem
			// overrides it.
			return null;
		}
		/// <summary>
		/// 現在のオブジェクトに親オブジェクトを複数追加します。
		/// </summary>
		/// <param name="entry">追加するオブジェクトの配列</param>
		/// <returns>追加した親オブジェクトの配列を返す</returns>
		protected internal virtual HLObjectEntry[] AddRange(HLObjectEntry[] entry){
			// Null input and non-null input both give null here; only a folder override stores
			// entries.
			if(entry == null) return null;
			return null;
		}

		#endregion -- プロテクト メソッド --

		#region -- パブリック メソッド --

		/// <summary>
		/// HotlineServer上での該当アイテムをダウンロードキューに追加します。追加後転送を開始します。
		/// </summary>
		public abstract void AddDownload();
		/// <summary>
		/// Hotline Server上での該当アイテムをダウンロードキューに追加します。追加後転送を開始します。
		/// </summary>
		/// <param name="saveFolder">保存するフォルダ</param>
		public abstract void AddDownload(string saveFolder);
		/// <summary>
		/// ローカルのファイルをアップロードキューに追加します。追加後転送を開始します。
		/// </summary>
		/// <param name="localFile">アップロードするローカルファイル</param>
		public abstract void AddUpload(string localFile);
		/// <summary>
		/// 保存しているアイテムすべてをダウンロードキューに追加します。追加後転送を開始します。
		/// </summary>
		public virtual void StartAllTransfer(){
			// Acts on every transfer in the client, not just this entry; it goes through
			// scriptObject.belremex.
			scriptObject.belremex.StartAllTransfer();
		}
		/// <summary>
		/// 転送中のアイテムすべてをキャンセルします。
		/// </summary> 
		public virtual void StopAllTransfer(){
			scriptObject.belremex.StopAllTransfer();
		}
		/// <summary>
		/// 該当オブジェクトがフォルダの場合は、その内部にあるObjectEntryをすべて返す。
		/// </summary>
		/// <returns>該当オブジェクトにあるアイテム情報を格納した配列</returns>
		public virtual HLObjectEntry[] GetList(){
			// Only folders can list children; files inherit this throw.
			throw new NotSupportException("このメソッドは使用できません。");
		}

		/// <summary>
		/// 文字表現で現在のオブジェクトの名前を返します。
		/// </summary>
		/// <returns>System.String</returns>
		public override string ToString(){
			// Returns the bare name rather than the path, so two entries with the same name in
			// different folders print the same.
			return Name;
		}

		#endregion -- パブリック メソッド -- 
	}

	#endregion -- Class HLObjectEntry --
}
