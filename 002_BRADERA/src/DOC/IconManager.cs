/*
 * Maps icon numbers to ImageList indexes, adding each icon as a 32×16 image from HLIcon the first
 * time it is requested. Construction opens the icon data.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using BRADERA.HLIconExtractor;

namespace BRADERA.DOC
{
	/// <summary>
	/// アイコンとイメージリストの対応を管理する
	/// </summary>
	internal class IconManager
	{
		// アイコンを操作するクラス
		HLIcon hlIcon = new HLIcon();

		// アイコンナンバー からリストナンバー
		Hashtable iconNumToListNum = new Hashtable();

		ImageList imageList;

		public IconManager(ImageList imageList)
		{
			this.imageList = imageList;

			// アイコンの展開
			hlIcon.OpenIconFiles();
		}

		/// <summary>
		/// アイコン番号からイメージリストのインデックスを返す
		/// </summary>
		/// <param name="iconNumber"></param>
		/// <returns></returns>
		public int GetImageListNamber(int iconNumber)
		{
			try
			{
				// あったら返す
				if (iconNumToListNum.Contains(iconNumber))
				{
					// Example: on an empty list, asking for 5 and then 7 adds images at indexes 0
					// and 1; asking for 5 again returns 0 from the table.
					return (int)iconNumToListNum[iconNumber];
				}

				// なかったら追加
				imageList.Images.Add(hlIcon.NumberTo32Icon(iconNumber));

				// 追加した位置をハッシュ
				iconNumToListNum.Add(iconNumber, imageList.Images.Count - 1);

				return (int)iconNumToListNum[iconNumber];
			}
			catch(SystemException)
			{				
			}
			return (int)iconNumToListNum[iconNumber];
		}
	} // class
} // namespace
