/*
 * A tree node for a news folder or group that carries its PacketTNewsFolderAndGroup record and
 * builds request paths by climbing its ancestors. The full constructor stores the record, clears
 * the children of group nodes, picks icon 0 for a folder or 1 for a group, and sets the node text
 * to the name without extension plus the count. Nodes built by the other constructors, including
 * the dummy child, hold no record, so isGroup, FolderAndGroupData and RequestPathData do not work
 * on them.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace BRADERA.GUI {
	public class TNewsFolderAndGroupNode : FileNode {
		// 表示名(拡張子を除いたもの)
		private string viewname;

		// ニュースのパス情報と、そのノードに対応したフォルダ・グループの情報
		protected BRADERA.PacketProcess.PacketTNewsFolderAndGroup folderAndGroupData;

		// 表示名の取得とセット
		public string RawText {
			get {
				// This is null unless the full constructor ran, because only that constructor
				// assigns viewname.
				return viewname;
			}
			set {
				this.viewname = value;
			}
		}

		public TNewsFolderAndGroupNode() : base() {}
		public TNewsFolderAndGroupNode(string name) : base(name) {}
		public TNewsFolderAndGroupNode(string name, short count) : base(name, count) {}

		// ダイレクトで値をセットするコンストラクタ
		public TNewsFolderAndGroupNode(string name, short count, BRADERA.PacketProcess.PacketTNewsFolderAndGroup folderAndGroupData) : base(name, count) {
			// フォルダ・グループ情報をセット
			this.folderAndGroupData = folderAndGroupData;
			
			// グループかどうかによって項目の削除をするかどうかを決める
			DeleteDummyNode();

			// グループかどうかによって、アイコンを変える
			if (this.folderAndGroupData.isGroup) {
				this.ImageIndex = 1;
				this.SelectedImageIndex = 1;
			} else {
				this.ImageIndex = 0;
				this.SelectedImageIndex = 0;
			}

			// 表示する名前を作る（最終的には name(count) のような文字列になる）
			String nodeText = "";
				
			// GetFileNameWithoutExtension drops everything after the last dot, so "misc.test"
			// becomes "misc", and if the call throws, the raw name is kept. With a count of 5 the
			// node reads "misc  (5)", with two spaces before the parenthesis.
			try {
				// nameに拡張子が付けられたままになっている場合、拡張子を消す
				this.viewname = System.IO.Path.GetFileNameWithoutExtension(name);
			} catch (System.Exception) {
					
				//拡張子がなかったら、そのまま使用
				this.viewname = name;
			}
			// 名前と数でひとつにまとめる
			nodeText = this.viewname + "  (" + count + ")";
				
			// ノードにセット
			this.Text = nodeText;
		}

		// パスの文字列を返すプロパティ.
		// 保持するパスは、上のフォルダからの「自分の名前」であるので、
		// 下位から上位をたどって、すべての「自分の名前」を返す
		public BRADERA.PacketProcess.PacketTNewsFolderAndGroup[] RequestPathData {
			get {
				// The result is root-first. For a chain A > B > this C, the list starts as [C],
				// then B and A are each inserted at the front, giving [A, B, C]. Every ancestor
				// must be a TNewsFolderAndGroupNode, or the cast throws.
				System.Windows.Forms.TreeNode currentNode = this;

				// パスのリストを作る
				System.Collections.ArrayList TNewsPathList = new System.Collections.ArrayList();
				TNewsPathList.Add(folderAndGroupData);
				while (true) {
					currentNode = currentNode.Parent;
					if (currentNode == null) {
						break;
					} else {
						TNewsPathList.Insert(0, ((TNewsFolderAndGroupNode)currentNode).folderAndGroupData);
					}
				}
				// 配列にして返す
				BRADERA.PacketProcess.PacketTNewsFolderAndGroup[] TNewsPath = new BRADERA.PacketProcess.PacketTNewsFolderAndGroup[TNewsPathList.Count];
				for (int i = 0; i < TNewsPathList.Count; i++) {
					TNewsPath[i] = (BRADERA.PacketProcess.PacketTNewsFolderAndGroup)TNewsPathList[i];
				}
				return TNewsPath;
			}
		}

		public BRADERA.PacketProcess.PacketTNewsFolderAndGroup FolderAndGroupData {
			get {
				return folderAndGroupData;
			}
		}

		public bool isGroup {
			get {
				// This throws when the node was built without a record.
				return folderAndGroupData.isGroup;
			}
		}

		// ひとつ、ダミーのサブノードを作る
		protected override void CreateDummyNode() {
			// The dummy is built through the name-only constructor, so it has no record, and its
			// isGroup and RequestPathData throw if used.
			TNewsFolderAndGroupNode dummy = new TNewsFolderAndGroupNode("");
			Nodes.Add(dummy);
		}

		// ダミーノードを削除するメソッド
		private void DeleteDummyNode() {
			// もしグループなら削除を行う(グループならダミーは入っていない)
			if (this.isGroup) {
				// Only group nodes lose their children here, so a group node has none right after
				// the full constructor.
				System.Windows.Forms.TreeNodeCollection nodes;
				nodes = Nodes;
				nodes.Clear();
			}

			return;
		}

		public override object Clone() {
			return base.Clone();
		}
	}
}
