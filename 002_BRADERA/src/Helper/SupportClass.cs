/*
 * Static helpers for text encoding, file names, sizes and an assembly check. GetEncodedString and
 * GetEncodedBytes pass any encoding name to Encoding.GetEncoding, except "UTF-8(OSX)". That name
 * routes through EncodeStringUTF8 and EncodeBytesUTF8, which convert between UTF-8 text where a
 * kana and its combining voiced or semi-voiced mark are separate characters and text using single
 * precomposed kana. CalculateFileSize formats a byte count, and TransferSpeedToString reuses it
 * for rates.
 */
namespace BRADERA.Helper
{
	using System;

	using System.Text;
	public class SupportClass
	{
		public SupportClass()
		{
		}

		/// <summary>
		/// ファイル転送リストのアイコン番号（FileTransferForm.ListState と同じ値）
		/// </summary>
		public enum ImageDefine
		{
			DL_WAITING,
			DL_NONE,
			DL_UNKNOWNERROR,
			DL_TRANSFERRING,
			DL_TRANSFERQUE,
			DL_COMPLETED,
			UP_WAITING,
			UP_NONE,
			UP_UNKNOWNERROR,
			UP_TRANSFERRING,
			UP_TRANSFERQUE,
			UP_COMPLETED
		}

		#region 半角・全角

		/// <summary>
		/// U+3099 and U+309A are the Unicode combining voiced and semi-voiced sound marks that
		/// follow a kana in decomposed text.
		/// </summary>
		private const char VoicedSoundMark = '\u3099';		//濁点
		private const char SemiVoicedSoundMark = '\u309A';	//半濁点
		
		private const char Hiragana_U  = 'う';
		private const char Hiragana_VU = 'ゔ';
		private const char SP = ' ';					//スペース

		private const char Katakana_Hiragana_VoicedMark     = '゛';		//ひらがな・カタカタのmacにおける濁点
		private const char Katakana_Hiragana_SemiVoicedMark = '゜';		//ひらがな・カタカナのmacにおける半濁点

		private const char Katakana_U  = 'ウ';							//カタカナのウ
		private const char Katakana_VU = 'ヴ';							//カタカナのヴ

		private const char KATAKANA_WA = 'ワ'; //0x30ef
		private const char KATAKANA_VA = 'ヷ'; //0x30f7
		private const char KATAKANA_Ii = 'ヰ'; //0x30f0
		private const char KATAKANA_VI = 'ヸ'; //0x30f8
		private const char KATAKANA_Ee = 'ヱ'; //0x30f1
		private const char KATAKANA_VE = 'ヹ'; //0x30f9
		private const char KATAKANA_WO = 'ヲ'; //0x30f2
		private const char KATAKANA_VO = 'ヺ'; //0x30fa

		/// <summary>
		/// Precomposed kana that EncodeBytesUTF8 splits into a base character followed by
		/// VoicedSoundMark.
		/// </summary>
		private const string VoicedSoundMarkString    = "がぎぐげござじずぜぞだぢづでどば"
													  + "びぶべぼゔゞ゛ガギグゲゴザジズゼゾ"
													  + "ダヂヅデドバビブベボヴヷヸヹヺ";		//半角・全角が不明の置換対象となる濁点のあるかな文字列
		private const string SemiVoicedSoundMarkString = "パピプペポぱぴぷぺぽ";				//半角・全角が不明の置換対象となる半濁点のあるかな文字列

		/// <summary>
		/// 送信データエンコーティング
		/// </summary>
		public static string GetEncodedString(string encodeName, byte[] bytes, int index, int length)
		{
			// The name is compared exactly, so any other spelling goes to Encoding.GetEncoding,
			// which throws for names it does not know.
			if(encodeName.Equals("UTF-8(OSX)"))
			{
				return EncodeStringUTF8(bytes, index, length);
			}
			else
			{
				return System.Text.Encoding.GetEncoding(encodeName).GetString(bytes, index, length);
			}
			
		}
		/// <summary>
		/// 送信データエンコーティング
		/// </summary>
		public static string GetEncodedString(string encodeName, byte[] bytes)
		{
			return GetEncodedString(encodeName, bytes, 0, bytes.Length);
		}

		/// <summary>
		/// メールエンコーディング
		/// </summary>
		public static byte[] GetEncodedBytes(string encodeName, string s)
		{
			if(encodeName.Equals("UTF-8(OSX)"))
			{
				return EncodeBytesUTF8(s);
			}
			else
			{
				return Encoding.GetEncoding(encodeName).GetBytes(s);
			}
		}

		/// <summary>
		/// UTF-8(OSX)文字列エンコーディング
		/// </summary>
		/// <param name="bytes"></param>
		/// <param name="index"></param>
		/// <param name="length"></param>
		/// <returns>エンコードされた文字列</returns>
		private static string EncodeStringUTF8(byte[] bytes, int index, int length)
		{
			string temp = System.Text.Encoding.GetEncoding("UTF-8").GetString(bytes, index, length);

			// Starts at 1 because a mark needs a preceding character; a mark at index 0 is kept
			// unchanged.
			for(int i = 1; i < temp.Length; i++)
			{
				//一文字ずつチェックする
				if(temp[i] == VoicedSoundMark)
				{
					//どんな組み合わせでもここに入るのは濁点が入力された時
					if(temp[i-1] == 'う')	//│― う＋濁点　→ ゔ
					{
						temp = temp.Remove(i-1, 2);
						temp = temp.Insert(i-1, "ゔ");
						// The pair became one character, so the string is one shorter; stepping
						// back makes the next pass look at the character after the merged one.
						i--;
					}
					else if(temp[i-1] == ' ')	//│― スペース（濁点のみの時相当）＋濁点　→ 濁点
					{
						temp = temp.Remove(i-1, 2);
						temp = temp.Insert(i-1, "゛");
						i--;
					}
					else if(temp[i-1] == 'ウ')		//│― カタカナのウ＋濁点　→ カタカナ：ヴ
					{
						temp = temp.Remove(i-1, 2);
						temp = temp.Insert(i-1, "ヴ");
						i--;
					}
					else if(temp[i-1] == 'ワ')	//│― カタカナのワ＋濁点　→ カタカナ：濁点付きのワ
					{
						temp = temp.Remove(i-1, 2);
						temp = temp.Insert(i-1, "ヷ");
						i--;
					}
					else if(temp[i-1] == 'ヰ')
					{
						temp = temp.Remove(i-1, 2);
						temp = temp.Insert(i-1, "ヸ");
						i--;
					}
					else if(temp[i-1] == 'ヱ')
					{
						temp = temp.Remove(i-1, 2);
						temp = temp.Insert(i-1, "ヹ");
						i--;
					}
					else if(temp[i-1] == 'ヲ')
					{
						temp = temp.Remove(i-1, 2);
						temp = temp.Insert(i-1, "ヺ");
						i--;
					}
					else
					{
						// In the Unicode kana blocks most voiced kana directly follow their plain
						// form, so か U+304B plus the mark becomes が U+304C; the cases above are
						// those where this +1 rule does not hold.
						char c = (char)(temp[i-1] + 1);

						temp = temp.Remove(i-1, 2);
						temp = temp.Insert(i-1, c.ToString());
						i--;
					}
				}
				else if(temp[i] == SemiVoicedSoundMark)
				{
					if(temp[i-1] == ' ')	//│― スペース（半濁点のみの時相当）＋半濁点　→ 半濁点
					{
						temp = temp.Remove(i-1, 2);
						temp = temp.Insert(i-1, "゜");
						i--;
					}
					else
					{
						// Semi-voiced kana sit two after their plain form, so は U+306F plus the
						// mark becomes ぱ U+3071.
						char c = (char)(temp[i-1] + 2);
						temp = temp.Remove(i-1, 2);
						temp = temp.Insert(i-1, c.ToString());
						i--;
					}
				}
			}

			return temp;
		}

		/// <summary>
		/// UTF-8(OSX)文字列からバイト配列へエンコーディング
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		private static byte[] EncodeBytesUTF8(string s)
		{
			// Splitting grows the string by one and leaves i on the base character; the next pass
			// reaches the inserted mark, which is in neither list, so each character is split only
			// once.
			for(int i = 0; i < s.Length; i++)
			{
				if(VoicedSoundMarkString.IndexOf(s[i]) > -1)
				{
					//濁点
					if(s[i] == 'ゔ')
					{
						s = s.Remove(i, 1);
						s = s.Insert(i, "う");
						s = s.Insert(i+1, VoicedSoundMark.ToString());
					}
					else if(s[i] == '゛')
					{
						s = s.Remove(i, 1);
						s = s.Insert(i, " ");
						s = s.Insert(i+1, VoicedSoundMark.ToString());
					}
					else if(s[i] == 'ヴ')
					{
						s = s.Remove(i, 1);
						s = s.Insert(i, "ウ");
						s = s.Insert(i+1, VoicedSoundMark.ToString());
					}
					else if(s[i] == 'ヷ')
					{
						s = s.Remove(i, 1);
						s = s.Insert(i, "ワ");
						s = s.Insert(i+1, VoicedSoundMark.ToString());
					}
					else if(s[i] == 'ヸ')
					{
						s = s.Remove(i, 1);
						s = s.Insert(i, "ヰ");
						s = s.Insert(i+1, VoicedSoundMark.ToString());
					}
					else if(s[i] == 'ヹ')
					{
						s = s.Remove(i, 1);
						s = s.Insert(i, "ヱ");
						s = s.Insert(i+1, VoicedSoundMark.ToString());
					}
					else if(s[i] == 'ヺ')
					{
						s = s.Remove(i, 1);
						s = s.Insert(i, "ヲ");
						s = s.Insert(i+1, VoicedSoundMark.ToString());
					}
					else
					{
						// Reverse of the +1 rule: が becomes か followed by the combining mark.
						char temp = (char)(s[i]-1);
						s = s.Remove(i, 1);
						s = s.Insert(i, temp.ToString());
						s = s.Insert(i+1, VoicedSoundMark.ToString());
					}
				}
				else if(SemiVoicedSoundMarkString.IndexOf(s[i]) > -1)
				{
					//半濁点
					if(s[i] == '゜')
					{
						s = s.Remove(i, 1);
						s = s.Insert(i, " ");
						s = s.Insert(i+1, SemiVoicedSoundMark.ToString());
					}
					else
					{
						// Reverse of the +2 rule: ぱ becomes は followed by the combining mark.
						char temp = (char)(s[i]-2);
						s = s.Remove(i, 1);
						s = s.Insert(i, temp.ToString());
						s = s.Insert(i+1, SemiVoicedSoundMark.ToString());
					}
				}
			}

			return System.Text.Encoding.GetEncoding("UTF-8").GetBytes(s);
		}
		#endregion
		/// <summary>
		/// byte配列の各要素を反転させる
		/// </summary>
		/// <param name="b">反転させる前の配列</param>
		/// <returns>反転後の配列</returns>
		public static byte[] Invert(byte[] b)
		{
			// result refers to the same array as b, so the caller's array is changed in place and
			// also returned; 0x10 becomes 0xEF.
			byte[] result = b;
			for(int i = 0; i < b.Length; i++)
			{
				result[i] = (byte)(255 - result[i]);
			}

			return result;
		}

		public static string StringToFileName(string fileNameTemp)
		{
			// Each character not allowed in Windows file names becomes a hyphen; a CR LF pair
			// becomes one hyphen, while a lone CR or LF is kept.
			string fileName = fileNameTemp;
			fileName = fileName.Replace(":", "-");
			fileName = fileName.Replace("<","-");
			fileName = fileName.Replace(">","-");
			fileName = fileName.Replace("\"","-");
			fileName = fileName.Replace("*","-");
			fileName = fileName.Replace("|","-");
			fileName = fileName.Replace("?","-");
			fileName = fileName.Replace(@"\","-");
			fileName = fileName.Replace("/","-");
			fileName = fileName.Replace("\r\n","-");
			return fileName;
		}

		/// <summary>
		/// ファイルの大きさ(B)を文字にして表示する
		/// </summary>
		/// <param name="fileSize">ファイルの大きさ</param>
		/// <returns>文字表示したもの</returns>
		public static string CalculateFileSize(long fileSize)
		{
			string file_size = "";
			// Examples: 500 gives "500 byte", 1536 gives "1.50 KB", and 3145728 gives "3.00 MB";
			// there is no larger unit.
			if(fileSize < 1024)
			{
				file_size = fileSize + " byte";
			}
			else if(fileSize < Math.Pow(2,20))
			{
				file_size = ((double)fileSize / Math.Pow(2,10)).ToString("F2") + " KB";
			}
			else
			{
				file_size = ((double)fileSize / Math.Pow(2,20)).ToString("F2") + " MB";
			}
			return file_size;
		}

		/// <summary>
		/// 転送速度を文字に直して返してあげる
		/// </summary>
		/// <param name="transferSpeed">秒速あたりの転送バイト数</param>
		/// <returns>文字列で表された転送速度</returns>
		public static string TransferSpeedToString(decimal transferSpeed)
		{
			// Convert.ToInt64 rounds the decimal to a whole number before formatting, so 1536.4
			// bytes per second gives "1.50 KB/sec".
			return CalculateFileSize(Convert.ToInt64(transferSpeed)) + "/sec";
		}


		/// <summary>
		/// 署名の一致を見る。確認用。
		/// </summary>
		/// <param name="assemblyName"></param>
		public static void CheckBELREMEX(string assemblyName)
		{
			// IndexOf gives -1 when the text lacks PublicKeyToken, and Substring then throws;
			// otherwise check holds everything from that word to the end.
			int index = assemblyName.IndexOf("PublicKeyToken");
			string check = assemblyName.Substring(index , assemblyName.Length - index);

			// Two token strings are accepted; any other shows an error box and then throws, so the
			// caller's operation stops.
			if(check != "PublicKeyToken=16889f7e349233e8")
			{
				if(check == "PublicKeyToken=e4b26ff2ad7612d0")
				{
					return;
				}
				
				System.Windows.Forms.MessageBox.Show("この操作は許可されていません。", "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				throw new Exception("");
			}
		}


	
	}

}
