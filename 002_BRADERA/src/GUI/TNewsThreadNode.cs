/*
 * A thread-tree node for one TNews post, built from packet content data and the folder path the
 * post lives under. Its display text is the title, the poster name and a post time derived from
 * raw year and seconds fields. ContentIndex and ParentIndex expose the post's own index and the
 * index it replies to. Clone copies these extra fields onto the base-cloned node.
 */
using System;
using BRADERA.PacketProcess;
namespace BRADERA.GUI
{
	/// <summary>
	/// TNewsThreadNode の概要の説明です。
	/// </summary>
	/// \addtogroup GUI_TNews TNewsハンドリング
	/// \ingroup GUI
	/// @{
	public class TNewsThreadNode : System.Windows.Forms.TreeNode
	{
		private PacketTNewsThreadData.ContentData contentData;
		private PacketTNewsFolderAndGroup[] parentPaths;
		private string rawText;

		//新しさ
		private DateTime newMark;


		public int ContentIndex
		{
			get{return contentData.Index;}
		}

		public int ParentIndex
		{
			get{return contentData.ReplyIndex;}
		}

		public PacketTNewsFolderAndGroup[] ParentPaths
		{
			get{return parentPaths;}
		}

		public string RawText
		{
			get{return rawText;}
		}

		public string Name
		{
			get{return contentData.Name;}
		}
		//サーバの時間
		//拡張性はないが日付の処理をここじゃなくhandlingServerにでも持たせないと同期がとれない気はする。
		private System.DateTime localTime = new DateTime();		
		
		public TNewsThreadNode():base()
		{
			
		}
		
		public TNewsThreadNode(PacketTNewsThreadData.ContentData contentData,PacketTNewsFolderAndGroup[] parentPaths):base()
		{
			localTime = new DateTime();
			this.parentPaths = parentPaths;
			this.contentData = contentData;

			string title;
			if(contentData.Title != null)
			{
				char[] chars = contentData.Title.ToCharArray();
				// Drops one trailing NUL character, so "abc\0" becomes "abc". Any NUL before the
				// end is kept.
				if(chars.Length > 0 && chars[chars.Length-1] == (char)0)	//<---終端バグ修正(日付変更時はこのコードいらんのだが。。。)
				{
					title = new String(chars,0,chars.Length-1);
				}
				else
				{
					title = contentData.Title;
				}
			}
			else
			{
				title = "";
			}
			rawText = title;
			this.Text = title + "           - " + contentData.Name + "  " + postTime();
			// The new mark starts at the post time computed by postTime on the line above.
			newMark = localTime;
		}
	
		public DateTime NewMark
		{
			get{return newMark;}
			set{newMark = value;}
		}

		/// <summary>
		/// "月/日 時刻"を持ってくる
		/// </summary>
		/// <returns></returns>
		private string postTime()
		{			
			// localTime starts at year 1, so adding RawYear-1 years lands on RawYear. For example,
			// RawYear 2004 with RawTotalSeconds 90061 gives 2004-01-02 01:01:01, shown as "01/02
			// 01:01 2004". Each call adds to the current localTime.
			localTime = localTime.AddYears(contentData.RawYear-1);	//<---remember!! very very very special bug 経過年 instead of 年
			localTime = localTime.AddSeconds(contentData.RawTotalSeconds);
			return localTime.ToString("MM/dd HH:mm yyyy");           //<---日付はyyyy、時間はHH
		}
		public DateTime PostTime
		{
			get{return localTime;}
		}

		public override object Clone()
		{						
			// base.Clone copies the tree node itself. The lines below carry over this class's
			// fields. parentPaths gets a new array with the same elements, so replacing an element
			// in the clone leaves the original array unchanged.
			object retVal = base.Clone();
			//参照だけどクローン
			//わざわざ木構成コピるの面倒だからメモリカツカツ。("参照変数をコピー"、って実装が面倒だからやらないだけ)
			((TNewsThreadNode)retVal).contentData =  this.contentData;
			((TNewsThreadNode)retVal).parentPaths = (PacketTNewsFolderAndGroup[])this.parentPaths.Clone();
			((TNewsThreadNode)retVal).rawText = (string)this.rawText.Clone();
			((TNewsThreadNode)retVal).localTime = this.localTime;
			((TNewsThreadNode)retVal).newMark = this.newMark;
			return retVal;
		}
	}
	/// @}
}
