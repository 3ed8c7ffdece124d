using System;
using System.Windows.Forms;

namespace BRADERA.GUI
{
	/// <summary>
	/// TreeNodeを使用し、ファイルシステムを模倣するためのFileNodeクラスです。
	/// 階層構造を文字列"aaa:bb:cc:dd"のように表します。
	/// 空のTreeNodeは"aaa:"のようになります。
	/// ルートは:のみになります。
	/// </summary>
	public class FileNode : System.Windows.Forms.TreeNode
	{

		/// <summary>
		/// ノードの子要素のカウント
		/// </summary>
		public long Count{
			set{
				count = value;
				if(count>0){
					CreateDummyNode();
				}
			}
			get{
				return count;
			}
		}

		/// <summary>
		/// ノードの内部名
		/// </summary>
		public String RawText{
			set{
				text = value;
			}
			get{
				return text;
			}
		}
		
		private long count=0;
		
		private string text = "";

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FileNode():base(){
		}
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="Name">初期ノード名</param>
		public FileNode(String Name):base(Name){
			
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="Name">初期ノード名</param>
		/// <param name="count">初期カウント</param>
		public FileNode(String Name, long count):base(Name+" ("+count+")"){
			RawText = Name;
			// Setting Count adds the placeholder child when count is above zero.
			Count = count;
		}
		
		/// <summary>
		/// ルートからのパスを取得
		/// </summary>
		public virtual string DataFullPath{
			get{
				String path = RawText;
				TreeNode node = this;
				while ((node = node.Parent) != null) {
					// Every ancestor is cast to FileNode, so a plain TreeNode parent throws
					// InvalidCastException.
					path = ((FileNode)(node)).RawText + TreeView.PathSeparator + path;
				}
				return path;
			}
		}

		/// <summary>
		/// NI1からのパスを取得
		/// </summary>
		public virtual string RequestPath{
			get{
				// The root node's RawText is ":" alone, so it is returned unchanged instead of
				// being trimmed to an empty string.
				if(DataFullPath.Equals(":")){
					return ":";
				}
				// Drops the first character, for example ":aaa:bb" becomes "aaa:bb"; Remove throws
				// on an empty path.
				return DataFullPath.Remove(0, 1);
			}
		}

		/// <summary>
		/// ダミーのノードを生成
		/// </summary>
		protected virtual void CreateDummyNode(){
			// The empty child only makes the node show an expand mark; setting Count above zero
			// again adds another one.
			this.Nodes.Add(new FileNode(""));
		}

		/// <summary>
		/// ノードのカウントを変更する
		/// </summary>
		/// <remarks>自カウンターも変更される</remarks>
		/// <param name="count">Nodeのカウント</param>
		public virtual void ChangeContentsCount(long count)
		{
			// Only the label changes here; no placeholder child is added even when count is above
			// zero.
			this.count = count;

			// The root shows as "root (n)" rather than ": (n)".
			if(RawText.Equals(":")){
				base.Text = "root (" + count.ToString() + ")";
				return;
			}

			base.Text = RawText + " (" + count.ToString() + ")";
		}
		
		/// <summary>
		/// ノードを複製する
		/// </summary>
		/// <returns>複製されたオブジェクト</returns>
		public override Object Clone(){
			Object node = base.Clone();
			((FileNode)node).text = (String)(text.Clone());
			((FileNode)node).count = count;
			return node;
		}
	}
}
