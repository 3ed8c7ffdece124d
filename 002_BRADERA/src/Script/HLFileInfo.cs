using System;

namespace BRADERA.Script {
	/// <summary>
	/// ファイルの情報を格納するクラス。
	/// </summary>
	public sealed class HLFileInfo{
		#region -- 内部データ --

		/// <summary>
		/// Values are set only by the constructor; there are no setters, so an instance never
		/// changes.
		/// </summary>
		private string name			= null;			//ファイル名
		private string itemCreator	= null;			//ファイルのクリエイターサイン
		private string itemType		= null;			//ファイルのタイプサイン
		private string comment		= null;			//ファイルのコメント
		/// <summary>
		/// Size is in whatever unit the caller passed; nothing here converts it.
		/// </summary>
		private long itemSize		= 0;			//ファイルのサイズ
		/// <summary>
		/// Both times keep DateTime.MinValue only if the caller passes that in; the constructor
		/// always assigns them.
		/// </summary>
		private DateTime createdTime;				//ファイルの作成日時
		private DateTime modifiedTime;				//ファイルの修正日時

		#endregion -- 内部データ --

		#region -- パブリックメソッド --

		/// <summary>
		/// ファイルの名前
		/// </summary>
		public string Name{
			get {return name;}
		}
		/// <summary>
		/// ファイルのクリエイターサイン
		/// </summary>
		public string ItemCreator{
			get {return itemCreator;}
		}
		/// <summary>
		/// ファイルのタイプサイン
		/// </summary>
		public string ItemType{
			get {return itemType;}
		}
		/// <summary>
		/// ファイルのコメント
		/// </summary>
		public string Comment{
			get {return comment;}
		}
		/// <summary>
		/// ファイルのサイズ
		/// </summary>
		public long Size{
			get {return itemSize;}
		}
		/// <summary>
		/// ファイルの作成日時
		/// </summary>
		public DateTime CreatedTime{
			get {return createdTime;}
		}
		/// <summary>
		/// ファイルの修正日時
		/// </summary>
		public DateTime ModifiedTime{
			get {return modifiedTime;}		
		}

		#endregion -- パブリックメソッド --

		#region -- コンストラクタ --

		#region - HLFileInfo -


		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="name">アイテム名</param>
		/// <param name="itemCreator">アイテムのクリエイター</param>
		/// <param name="itemType">アイテムのタイプ</param>
		/// <param name="comment">アイテムの説明</param>
		/// <param name="itemSize">ファイルのサイズ</param>
		/// <param name="createdTime">ファイルの作成日付</param>
		/// <param name="modifiedTime">ファイルの修正日付</param>
		public HLFileInfo(string name,string itemCreator,string itemType,string comment,long itemSize,DateTime createdTime,DateTime modifiedTime){
			// Null strings are stored as given; no argument is checked.
			this.name			= name;
			this.itemCreator	= itemCreator;
			this.itemType		= itemType;
			this.comment		= comment;
			this.itemSize		= itemSize;
			this.createdTime	= createdTime;
			this.modifiedTime	= modifiedTime;
		}

		#endregion - HLFileInfo -

		#endregion -- コンストラクタ --
	}
}
