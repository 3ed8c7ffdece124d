/*
 * Converts between DateTime and an eight-byte time value made of a year and a count of seconds
 * since that year's start. ToLocalTime reads the same byte positions that ToHotlineTime writes,
 * and Helper.MyArrayConverter does the conversions between integers and bytes.
 */
using System;

namespace BRADERA.PacketProcess
{
	public class HLTime
	{

		public HLTime()
		{
		}

		/// <summary>
		/// ローカルタイムに変換する
		/// </summary>
		/// <param name="hotlineTime"></param>
		/// <returns></returns>
		public static DateTime ToLocalTime(byte[] hotlineTime)
		{
			DateTime retTime = new DateTime();

			byte[] byteYear = new byte[2];
			byteYear[0] = hotlineTime[0];
			byteYear[1] = hotlineTime[1];

			byte[] bytes = new byte[4];
			bytes[0] = hotlineTime[4];
			bytes[1] = hotlineTime[5];
			bytes[2] = hotlineTime[6];
			bytes[3] = hotlineTime[7];

			int year = Helper.MyArrayConverter.ByteArrayToInt32(byteYear);
			long sec = Helper.MyArrayConverter.ByteArrayToInt64(bytes);
			int day = (int)(sec / 86400);

			// Starting from the default DateTime (year 1), adding year-1 years reaches January 1
			// of that year. Seconds of 90061 then give day 1 plus 3661 seconds, which is 01:01:01
			// on the second day of the year.
			retTime = retTime.AddYears(year - 1);
			retTime = retTime.AddDays((double)day);
			retTime = retTime.AddSeconds((double)((int)sec - (day*86400)));

			return retTime;
		}

		/// <summary>
		/// ホットラインタイム表現に変換する
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static byte[] ToHotlineTime(DateTime dateTime)
		{
			// Layout: year in bytes 0–1, zeros in bytes 2–3, and seconds since the start of that year in
			// bytes 4–7.
			byte[] retVal = new byte[8];
			byte[] date = Helper.MyArrayConverter.Int16ToByteArray((short)dateTime.Year);

			// The tick difference from January 1 is divided by TicksPerSecond, which drops any
			// fractional second.
			byte[] timer = Helper.MyArrayConverter.Int32ToByteArray((int)((dateTime.Ticks - new DateTime(dateTime.Year, 1, 1).Ticks) / TimeSpan.TicksPerSecond));

			retVal[0] = date[0];
			retVal[1] = date[1];
			retVal[2] = (byte)0;
			retVal[3] = (byte)0;
			retVal[4] = timer[0];
			retVal[5] = timer[1];
			retVal[6] = timer[2];
			retVal[7] = timer[3];

			return retVal;
		}
	}
}
