namespace BRADERA.Helper
{
	using System;

	/// <summary>
	/// All conversions are big-endian: index 0 holds the most significant byte.
	/// </summary>
	public class MyArrayConverter
	{
		/// <summary>
		/// long -> byte[8]変換
		/// </summary>
		/// <param name="l">変換する数値</param>
		/// <returns>byte配列</returns>
		public static byte[] Int64ToByteArray(Int64 l)
		{
			byte[] b = new byte[8];

			// For example, 0x0102030405060708 gives {01,02,03,04,05,06,07,08}. Masking keeps only
			// the low byte of each shift, so the sign fill of a negative value never reaches the
			// result.
			b[0] = (byte)((URShift(l, 56)) & (0x00000000000000FFL));
			b[1] = (byte)((URShift(l, 48)) & (0x00000000000000FFL));
			b[2] = (byte)((URShift(l, 40)) & (0x00000000000000FFL));
			b[3] = (byte)((URShift(l, 32)) & (0x00000000000000FFL));
			b[4] = (byte)((URShift(l, 24)) & (0x00000000000000FFL));
			b[5] = (byte)((URShift(l, 16)) & (0x00000000000000FFL));
			b[6] = (byte)((URShift(l, 8)) & (0x00000000000000FFL));
			b[7] = (byte)((l) & (0x00000000000000FFL));

			return b;
		}

		/// <summary>
		/// int -> byte[4]変換
		/// </summary>
		/// <param name="l">変換する数値</param>
		/// <returns>byte配列</returns>
		public static byte[] Int32ToByteArray(int l)
		{
			byte[] b = new byte[4];

			b[0] = (byte)(((l) >> 24) & 0xFF);
			b[1] = (byte)(((l) >> 16) & 0xFF);
			b[2] = (byte)(((l) >> 8) & 0xFF);
			b[3] = (byte)(l & 0xFF);

			return b;
		}

		/// <summary>
		/// int -> char[4]変換
		/// </summary>
		/// <param name="l">変換する数値</param>
		/// <returns>char配列</returns>
		public static char[] Int32ToCharArray(int l)
		{
			// Each char holds a byte value from 0 to 255, not a text character.
			char[] b = new char[4];

			b[0] = (char)(((l) >> 24) & 0xFF);
			b[1] = (char)(((l) >> 16) & 0xFF);
			b[2] = (char)(((l) >> 8) & 0xFF);
			b[3] = (char)(l & 0xFF);

			return b;
		}

		/// <summary>
		/// short -> byte[2]変換
		/// </summary>
		/// <param name="l">変換する数値</param>
		/// <returns>byte配列</returns>
		public static byte[] Int16ToByteArray(int l)
		{
			byte[] b = new byte[2];

			// Only the low 16 bits are used, so 0x12345 gives {0x23, 0x45}.
			b[0] = (byte)(((l) >> 8) & 0xFF);
			b[1] = (byte)(l & 0xFF);

			return b;
		}

		/// <summary>
		/// byte[8] -> long変換
		/// </summary>
		/// <param name="b">変換するbyte配列</param>
		/// <returns>long</returns>
		public static long ByteArrayToInt64(byte[] b)
		{
			long mask = 0xFF;
			// Accepts 0 to 8 bytes, and an empty array gives 0. Shorter arrays fill the low end
			// without sign extension: {0x01, 0x02} gives 258 and {0xFF} gives 255.
			if(b.Length <9)
			{
				long number = 0;
				int bits = 0;
				int len = b.Length;
				for(int i = b.Length; i > 0; i--)
				{
					// The mask moves up with the shift, so each step keeps only the byte just
					// placed.
					number |= (long)((long)b[i-1] << bits & mask);
					bits += 8;
					mask = mask << 8;
				}

				return number;
			}

			throw new ArgumentException("byteArrayToLong requires <9 byte arrays");
		}

		/// <summary>
		/// byte[4] -> int変換
		/// </summary>
		/// <param name="b">変換するbyte配列</param>
		/// <returns>int</returns>
		public static int ByteArrayToInt32(byte[] b)
		{
			int mask = 0xFF;
			// The same rules apply for 0 to 4 bytes. Four bytes starting at 0x80 or above give a
			// negative int.
			if(b.Length <5)
			{
				int number = 0;
				int bits = 0;
				int len = b.Length;
				for(int i = b.Length; i > 0; i--)
				{
					number |= (int)((int)b[i-1] << bits & mask);
					bits += 8;
					mask = mask << 8;
				}

				return number;
			}

			throw new ArgumentException("byteArrayToLong requires <5 byte arrays");
		}

		/// <summary>
		/// byte[2] -> short変換
		/// </summary>
		/// <param name="b">変換するbyte配列</param>
		/// <returns>short</returns>
		public static short ByteArrayToInt16(byte[] b)
		{
			// Exactly two bytes are required. {0xFF, 0xFE} gives -2, because the cast to short
			// keeps the sign bit.
			if(b.Length == 2)
			{
				// short は2byte
				short number = (short)((b[1] & 0xFF) | (b[0] << 8 & 0xFF00));

				return number;
			}

			throw new ArgumentException("byte_array_to_short requires 2 byte array");
		}

		/// <summary>
		/// >>>演算子に戻り値を合わせるための関数(int)
		/// </summary>
		/// <param name="number">被演算子</param>
		/// <param name="bits">演算する値</param>
		/// <returns>演算後の値</returns>
		private static int URShift(int number, int bits) 
		{
			if(number >= 0)
			{
				return number >> bits;
			}
			
			return(number >> bits) + (2 << ~bits); 
		}

		/// <summary>
		/// >>>演算子に戻り値を合わせるための関数(int)
		/// </summary>
		/// <param name="number">被演算子</param>
		/// <param name="bits">演算する値</param>
		/// <returns>演算後の値</returns>
		private static int URShift(int number, long bits) 
		{
			return URShift(number, (int)bits);
		}
	
		/// <summary>
		/// >>>演算子に戻り値を合わせるための関数(long)
		/// </summary>
		/// <param name="number">被演算子</param>
		/// <param name="bits">演算する値</param>
		/// <returns>演算後の値</returns>
		private static long URShift(long number, int bits) 
		{
			if(number >= 0)
			{
				return number >> bits;
			}
			
			return(number >> bits) + (2L << ~bits); 
		}

		/// <summary>
		/// >>>演算子に戻り値を合わせるための関数(long)
		/// </summary>
		/// <param name="number">被演算子</param>
		/// <param name="bits">演算する値</param>
		/// <returns>演算後の値</returns>
		private static long URShift(long number, long bits) 
		{
			return URShift(number, (int)bits);
		}
		
	}
}
