/*
 * Tracks the character formatting that RTF control words set: Read changes one field for each
 * recognized word and leaves the other fields untouched.
 */
using System;

namespace BRADERA.RTF
{
	/// <summary>
	/// RTFで使用されるフォントや色などの設定状態を保持します。
	/// </summary>
	/// <remarks>
	/// グループ"{...}"で定義された"\f1",\cf0"などの設定値が
	/// "{...}"の終了で失われないように、スタック式のリストで保持する必要があります。
	/// </remarks>
	public struct RtfContext
	{
		public int Font;

		/// <summary>
		/// フォントサイズ単位"fs"を保持します。
		/// </summary>
		public int FontSize;

		public int Color;

		public bool Bold;

		public bool Italic;

		public bool Underline;

		public void Read(RtfObject ro)
		{
			// Words that match no case or prefix fall through and change nothing.
			switch(ro.Name)
			{
				case @"\b":
					this.Bold = true;
					break;
				case @"\b0":
					this.Bold = false;
					break;
				case @"\i":
					this.Italic = true;
					break;
				case @"\i0":
					this.Italic = false;
					break;
				case @"\ul":
					this.Underline = true;
					break;
				case @"\ulnone":
					this.Underline = false;
					break;
				default:
					// \fs is tested first because \fs24 also starts with \f; the length, digit or
					// minus test keeps words such as \fi from changing Font.
					if(ro.Name.StartsWith(@"\fs"))
						this.FontSize = ro.Value;
					else if(ro.Name.StartsWith(@"\f") && (ro.Name.Length == 2 || char.IsDigit(ro.Name[2]) || ro.Name[2] == '-'))
						this.Font = ro.Value;
					else if(ro.Name.StartsWith(@"\cf"))
						this.Color = ro.Value;
					break;
			}
		}
	}
}
