using System.Text;

namespace BRADERA.RTF
{
	/// <summary>
	/// RTFのcharset値に対応するエンコードを返します。
	/// </summary>
	/// <remarks>
	/// 対応していないcharsetは、Encoding.ASCII で置き換えています
	/// </remarks>
	public class CharSetEncoding
	{
		/// <summary>
		/// Each call looks the encoding up by name; GetEncoding throws if the platform does not
		/// support that name.
		/// </summary>
		public static Encoding GetEncoding(int charSet)
		{
			switch (charSet)
			{
				case 0: // ANSI character set
					return Encoding.GetEncoding("windows-1252");
				case 1:
					// Encoding.Default is the machine's ANSI code page, so the same bytes may
					// decode differently on other systems.
					return Encoding.Default;

				case 77: // Macintosh character set
					return Encoding.GetEncoding("macintosh");
				case 128: // Japanese character set
					return Encoding.GetEncoding("shift_jis");
				case 129: // Hangul character set
					return Encoding.GetEncoding("ks_c_5601-1987");
				case 130: // Johab character set
					return Encoding.GetEncoding("Johab");
				case 134: // Simplified Chinese character set
					return Encoding.GetEncoding("gb2312");
				case 136: // Traditional Chinese character set
					return Encoding.GetEncoding("big5");
				case 161: // Greek character set
					return Encoding.GetEncoding("iso-8859-7");
				case 162: // Turkish character set
					return Encoding.GetEncoding("windows-1254");
				case 163: // Vietnamese character set
					return Encoding.GetEncoding("windows-1258");
				case 177: // Hebrew character set
					return Encoding.GetEncoding("windows-1255");
				case 178: // Arabic character set
					return Encoding.GetEncoding("windows-1256");
				case 186: // Baltic character set
					return Encoding.GetEncoding("windows-1257");
				case 204: // Russian charset
					return Encoding.GetEncoding("windows-1251");
				case 222: // Thai character set
					return Encoding.GetEncoding("windows-874");
				case 238: // Eastern European character set
					return Encoding.GetEncoding("windows-1250");
				case 255: // PC437 character set
					return Encoding.GetEncoding("IBM437");
				default: // general charset
					// Codes not listed above decode as ASCII, which turns every byte above 0x7F
					// into '?'.
					return Encoding.ASCII;
			}
		}
	}
}
