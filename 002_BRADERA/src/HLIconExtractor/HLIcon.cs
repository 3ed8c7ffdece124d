/*
 * Reads icon images from hotline.dat in the application folder. OpenIconFiles either loads three
 * cached tables from the Option folder, used while a length file there matches hotline.dat's size,
 * or parses the file's container table, records each icon's number and data position, and rewrites
 * the cache. The decoding methods reopen hotline.dat per request and turn the palette-indexed
 * pixels at a recorded position into a Bitmap, giving a white 32×16 placeholder for unknown
 * numbers or failed decoding. Until OpenIconFiles fills the tables, lookups by number or index
 * yield the placeholder.
 */
using System;
using System.IO;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using BRADERA.Helper;

namespace BRADERA.HLIconExtractor
{
	/// <summary>
	/// アイコンファイルからアイコンを抽出する
	/// </summary>
	internal class HLIcon
	{
		/// <summary>
		/// IconNumberList and IconPositionList are parallel: index i holds one icon's number and
		/// its data position in hotline.dat.
		/// </summary>
		ArrayList IconNumberList = new ArrayList();
		ArrayList IconPositionList = new ArrayList();
		/// <summary>
		/// The values are indexes into the two lists, not file positions.
		/// </summary>
		Hashtable IconNumberToOffset = new Hashtable();

		public int IconCount
		{
			get
			{
				return IconPositionList.Count;
			}
		}

		public HLIcon()
		{
		}

		/// <summary>
		/// パレットカラー
		/// </summary>
		private class PalletteColor
		{
			public int R;
			public int G;
			public int B;
		}

		/// <summary>
		/// キャッシュの読み込みでArrayListとHashtable以外の型を許可しない
		/// </summary>
		private sealed class IconCacheBinder : SerializationBinder
		{
			/// <summary>
			/// Only the ArrayList and Hashtable type names resolve; any other throws, which
			/// DeserializeIconHeader turns into empty tables before rethrowing.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(ArrayList).FullName || typeName == typeof(Hashtable).FullName)
				{
					return Type.GetType(typeName);
				}
				throw new SerializationException(typeName);
			}
		}

		/// <summary>
		/// アイコンのヘッダーを初期化する
		/// </summary>
		/// <returns>キャッシュ有無</returns>
		private bool InitializeIconHeader()
		{
			try
			{
				FileInfo HLFile = new FileInfo(Application.StartupPath + "\\hotline.dat");
				using (FileStream CFile = new FileStream(Application.StartupPath + "\\Option\\IconFile.bin", FileMode.Open, FileAccess.Read))
				{
					BinaryReader CBR = new BinaryReader(CFile);
					Int64 HLLength = CBR.ReadInt64();

					// Only the size is compared, so the cache is reused whenever the sizes match;
					// a recorded 1000 against a current 1024 returns false and OpenIconFiles
					// parses again.
					if (HLFile.Length == HLLength)
					{						
						DeserializeIconHeader();
						return true;
					}
					else
					{
						return false;
					}
				}
			}
			catch (Exception)
			{
				// When the length file or a cache file is missing or unreadable, the length file is
				// deleted so that the next open rebuilds the cache from hotline.dat.
				try
				{
					FileInfo CFile = new FileInfo(Application.StartupPath + "\\Option\\IconFile.bin");
					CFile.Delete();
				}
				catch (Exception)
				{
				}
			}
			return false;
		}

		/// <summary>
		/// FTクライアントでアイコンを開くのに必要な情報をキャッシュする
		/// </summary>
		private void ChacheIconHeader()
		{
			// FS holds the last stream opened so the finally can close it after a failed write; if
			// the first open fails, FS is null and that Close's exception is swallowed.
			Stream FS = null;

			try
			{
				IFormatter formatter = new BinaryFormatter();

				FS = new FileStream(Application.StartupPath + "\\Option\\IconNumberCache.bin", FileMode.Create, FileAccess.Write);
				// The files are written in the order DeserializeIconHeader reads them; a failure
				// skips the remaining writes.
				formatter.Serialize(FS, IconNumberList);
				FS.Close();

				FS = new FileStream(Application.StartupPath + "\\Option\\IconPositionCache.bin", FileMode.Create, FileAccess.Write);
				formatter.Serialize(FS, IconPositionList);
				FS.Close();

				FS = new FileStream(Application.StartupPath + "\\Option\\IconNumberToOffset.bin", FileMode.Create, FileAccess.Write);
				formatter.Serialize(FS, IconNumberToOffset);
				FS.Close();
			}
			catch (Exception)
			{
			}
			finally
			{
				try
				{
					FS.Close();
				}
				catch (Exception)
				{
				}
			}
		}

		private void DeserializeIconHeader()
		{
			Stream FS = null;

			try
			{
				IFormatter formatter = new BinaryFormatter();
				formatter.Binder = new IconCacheBinder();

				FS = new FileStream(Application.StartupPath + "\\Option\\IconNumberCache.bin", FileMode.Open, FileAccess.Read, FileShare.Read);
				IconNumberList = (ArrayList)formatter.Deserialize(FS);
				FS.Close();

				FS = new FileStream(Application.StartupPath + "\\Option\\IconPositionCache.bin", FileMode.Open, FileAccess.Read, FileShare.Read);
				IconPositionList = (ArrayList)formatter.Deserialize(FS);
				FS.Close();

				FS = new FileStream(Application.StartupPath + "\\Option\\IconNumberToOffset.bin", FileMode.Open, FileAccess.Read, FileShare.Read);

				IconNumberToOffset = (Hashtable)formatter.Deserialize(FS);

				FS.Close();
			}
			catch (Exception)
			{
				// A missing or unreadable cache file leaves no half-filled tables behind: the caller
				// deletes the length file and rebuilds the cache from hotline.dat.
				IconNumberList = new ArrayList();
				IconPositionList = new ArrayList();
				IconNumberToOffset = new Hashtable();
				throw;
			}
			finally
			{
				try
				{
					FS.Close();
				}
				catch (Exception)
				{
				}
			}
		}


		/// <summary>
		/// 構造体
		/// </summary>
		public class IconDataHeader
		{
			public int Number;
			public int Size;
			public int Offset;
		}

		/// <summary>
		/// アイコンファイルを開いて、先頭のポジションをアレーリストにセットする
		/// </summary>
		public void OpenIconFiles()
		{
			if (InitializeIconHeader())
			{
				return;
			}

			try
			{
				// アイコンファイルを開く
				using (FileStream FS = new FileStream(Application.StartupPath + "\\hotline.dat", FileMode.Open))
				{
					try
					{
						// A length marker left from an earlier file goes before parsing starts.
						File.Delete(Application.StartupPath + "\\Option\\IconFile.bin");
					}
					catch (Exception)
					{
					}

					// バイナリリーダ作成
					BinaryReader br = new BinaryReader(FS);

					// Reads follow fixed positions: the big-endian value at 28 gives a position,
					// and 44 bytes past it lies the count of 16-byte container names.
					br.BaseStream.Position = 24;
					// ファイル長 (使わない)
					IPAddress.NetworkToHostOrder(br.ReadInt32());

					// コンテナ名グループのポジションが入っている所へ
					br.BaseStream.Position = 28;
					// そこに書いてある数値を変数へ
					int ContainerNameGroupPos = IPAddress.NetworkToHostOrder(br.ReadInt32());
					// そこへ
					br.BaseStream.Position = ContainerNameGroupPos + 44;
					// アイコン〜リソースが連続でならんでいる数
					int ContainerNameCount = IPAddress.NetworkToHostOrder(br.ReadInt32());
					// メモメモ
					long Point1 = br.BaseStream.Position;

					// 一ブロック16バイトで、アイコン〜リソースで分かれているはず

					// 配列を初期化
					byte[][] ContainerNames = new byte[ContainerNameCount][];
					// アイコンのコンテナがあるか
					bool HasIcon = false;
					// This first pass only checks whether any name starts with ICON; if none does,
					// the method returns without writing any cache.
					for (int i = 0; i < ContainerNameCount; ++i)
					{
						ContainerNames[i] = new byte[16];
						// 16バイト読み込み
						br.Read(ContainerNames[i], 0, ContainerNames[i].Length);
						string Str = Encoding.ASCII.GetString(ContainerNames[i]);
						if (Str.StartsWith("ICON"))
						{
							HasIcon = true;
						}
					}

					// アイコンのコンテナが無ければ終了
					if (!HasIcon)
					{
						return;
					}

					// メモメモ (つかってない)
					long Point2 = br.BaseStream.Position;

					// おいといて
					br.BaseStream.Position = Point1 + 16 * ContainerNameCount;
					// 読み込んだ箇所
					long Point3 = br.BaseStream.Position;
					byte[] tmpBuf = new byte[8];//アイコン〜リソースの文字列ごと
					byte[] ctmp = new byte[4];
					long IconDataPos = -1;

					int j = -1;
					// Each non-ICON entry is 8 bytes whose last four give a block count j,
					// followed by j 16-byte blocks: j = 3 skips 8 + 48 = 56 bytes. The ICON entry
					// is rewound to its start.
					for (int i = 0; i < ContainerNameCount; ++i)
					{
						// 現在の拡張属性データのポジション
						IconDataPos = br.BaseStream.Position;
						br.Read(tmpBuf, 0, tmpBuf.Length);
						string Str1 = Encoding.ASCII.GetString(tmpBuf);

						if (Str1.StartsWith("ICON"))
						{
							br.BaseStream.Position = IconDataPos;
							break;
						}
						// ４バイト分取る
						for (int k = 0; k < 4; ++k)
						{
							ctmp[k] = tmpBuf[k + 4];
						}
						// ブロックの数
						j = MyArrayConverter.ByteArrayToInt32(ctmp);
						// データが入っているブロックを飛ばす
						br.BaseStream.Position += 16 * j;
					}

					// コンテナ名 (使わない)
					Encoding.ASCII.GetString(br.ReadBytes(4), 0, 4);

					// After the 4-byte name comes the icon count, then one 16-byte record per
					// icon: number, 4 skipped bytes, size and data position.
					int IDC = MyArrayConverter.ByteArrayToInt32(br.ReadBytes(4));
					for (int i = 0; i < IDC; ++i)
					{
						IconDataHeader Header = new IconDataHeader();
						// アイコン番号
						Header.Number = MyArrayConverter.ByteArrayToInt32(br.ReadBytes(4));
						br.BaseStream.Position += 4;
						// サイズ
						Header.Size = MyArrayConverter.ByteArrayToInt32(br.ReadBytes(4));
						// データの始まり
						Header.Offset = MyArrayConverter.ByteArrayToInt32(br.ReadBytes(4));

						IconNumberList.Add(Header.Number);
						IconPositionList.Add(Header.Offset);
						// A repeated icon number makes Hashtable.Add throw; the outer catch ends
						// parsing with the entries read so far and no length file.
						IconNumberToOffset.Add(Header.Number, IconPositionList.Count - 1);
					}
					try
					{
						using (FileStream CFS = new FileStream(Application.StartupPath + "\\Option\\IconFile.bin", FileMode.Create, FileAccess.Write))
						{
							BinaryWriter CBW = new BinaryWriter(CFS);
							// The length is written only once every icon header has been read, so a
							// parse that fails or finds no icons leaves no marker for the next start.
							CBW.Write(FS.Length);
							CBW.Close();
						}
					}
					catch (Exception)
					{
					}
				}
			}
			catch (Exception )
			{
			}

			// Runs after a failed parse too, so the cache may hold partial or empty tables; with
			// no length file, the next start parses again instead of loading them.
			ChacheIconHeader();
		}

		/// <summary>
		/// アレーリストに収められた情報から、全てアイコンを抽出する
		/// </summary>
		/// <returns></returns>
		public Bitmap ExtractAllIcon()
		{
			int i = 0;
			// The loop body returns on its first pass, so only index 0 is decoded; with no entries
			// the result is null.
			while (i < IconPositionList.Count)
			{								
				return OffsetToIcon(i);
			}

			// もとに帰る
			return null;
		}

		/// <summary>
		/// アイコン番号からアイコンを抽出
		/// </summary>
		/// <param name="iconNumber"></param>
		/// <returns></returns>
		public Bitmap NumberToIcon(int iconNumber)
		{
			// An unknown number makes the Hashtable indexer return null, which selects the
			// placeholder.
			if (IconNumberToOffset[iconNumber] == null)
			{
				return this.DrawNullBitmap();
			}

			return OffsetToIcon((int)IconNumberToOffset[iconNumber]);
		}

		/// <summary>
		/// 32*16な画像で返す
		/// </summary>
		/// <param name="iconNumber">アイコンの番号</param>
		/// <returns>32*16なBitmap画像</returns>
		public Bitmap NumberTo32Icon(int iconNumber)
		{
			Bitmap TemBmp = NumberToIcon(iconNumber);
			Bitmap ResBmp = new Bitmap(32, 16);
			using (Graphics g = Graphics.FromImage(ResBmp))
			{
				// The icon is drawn at its own size at the top-left of a transparent 32×16 canvas:
				// larger icons are clipped, and a 16×16 icon fills only the left half.
				g.DrawImage(TemBmp, new Rectangle(0, 0, TemBmp.Width, TemBmp.Height),
					0.0f, 0.0f, TemBmp.Width, TemBmp.Height, GraphicsUnit.Pixel);

				return ResBmp;
			}
		}

		/// <summary>
		/// アイコン番号からアイコンを抽出します
		/// </summary>
		/// <param name="iconNumber">アイコン番号</param>
		/// <param name="offset">抽出したアイコンのオフセットが入る</param>
		/// <returns>抽出したアイコン</returns>
		public Bitmap NumberToIcon(int iconNumber, out int offset)
		{
			// offset stays 0 for an unknown number, the same as the first entry's index, so the
			// offset alone does not show that the lookup failed.
			offset = 0;
			if (IconNumberToOffset[iconNumber] == null)
			{
				return this.DrawNullBitmap();
			}

			offset = (int)IconNumberToOffset[iconNumber];
			return OffsetToIcon(offset);
		}

		/// <summary>
		/// オフセットからアイコンを抽出
		/// </summary>
		/// <param name="offset"></param>
		/// <returns></returns>
		public Bitmap OffsetToIcon(int offset)
		{
			int iconNumber;
			return OffsetToIcon(offset, out iconNumber);
		}

		/// <summary>
		/// オフセットからアイコン番号を返す
		/// </summary>
		/// <param name="offset">抽出したアイコンのオフセット</param>
		/// <returns>アイコン番号</returns>
		public int OffsetToIconNumber(int offset)
		{
			try
			{
				return (int)IconNumberList[offset];
			}
			catch (Exception )
			{
				return 0;
			}
		}

		/// <summary>
		/// オフセットからアイコンを抽出
		/// </summary>
		/// <param name="offset">先頭から何個目か？</param>
		/// <param name="IconNumber">戻りにアイコンナンバー</param>
		/// <returns></returns>
		public Bitmap OffsetToIcon(int offset, out int IconNumber)
		{
			int IPos = -1;
			int INumber = -1;
			int IDataLength = -1;
			int Height = -1;

			IconNumber = 0;

			try
			{
				// An index outside the list throws ArgumentOutOfRangeException, a SystemException,
				// and so ends in the placeholder with IconNumber still 0.
				if (IconPositionList[offset] == null)
				{
					return this.DrawNullBitmap();
				}
				// 位置をget
				IPos = (int)IconPositionList[offset];
				INumber = (int)IconNumberList[offset];
				IconNumber = INumber;

				using (FileStream FS = new FileStream(Application.StartupPath + "\\hotline.dat", FileMode.Open))
				{
					BinaryReader br = new BinaryReader(FS);

					br.BaseStream.Position = IPos;
					// Sixteen bytes past the recorded position come three values: the first, held
					// in Height, is pixels per row and becomes the bitmap width; IDataLength is
					// the row count and so the height; Width is bytes per row.
					br.BaseStream.Position += 16;

					// 1行のピクセル数
					Height = MyArrayConverter.ByteArrayToInt32(br.ReadBytes(4));

					// 行数
					IDataLength = MyArrayConverter.ByteArrayToInt32(br.ReadBytes(4));
					// 1行のバイト数
					int Width = MyArrayConverter.ByteArrayToInt32(br.ReadBytes(4));
					//カラーナンバー
					br.BaseStream.Position += 8;
					MyArrayConverter.ByteArrayToInt32(br.ReadBytes(4));
					br.BaseStream.Position += 4;
					MyArrayConverter.ByteArrayToInt32(br.ReadBytes(4));
					// カラー数
					int CNumber = MyArrayConverter.ByteArrayToInt32(br.ReadBytes(4));

					// 足りない分

					int Zankei = Width - Height;
					// Zankei is the padding per row: with 18 pixels stored in 20-byte rows it is
					// 2, so tmp reads 20 bytes and 18 are copied.
					if (Zankei < 0)
					{
						Zankei = 0;
					}

					// カラー情報まで飛ばす
					PalletteColor[] palletteColors = new PalletteColor[CNumber * 3];

					// The palette starts 64 bytes past the recorded position; from each 4-byte
					// entry the first three bytes become red, green and blue.
					br.BaseStream.Position = IPos + 68 - 4;

					// 文字列受け入れ先確保
					byte[] str2 = new byte[4];

					// パレットカラーの数だけ書き込む
					for (int i = 0; i < CNumber; ++i)
					{
						palletteColors[i] = new PalletteColor();
						br.Read(str2, 0, str2.Length);
						palletteColors[i].R = str2[0];
						palletteColors[i].G = str2[1];
						palletteColors[i].B = str2[2];
					}

					byte[] BitmapBuf = new byte[Height * IDataLength];

					byte[] tmp = new byte[Height + Zankei];
					for (int i = 0; i < IDataLength; ++i)
					{
						br.Read(tmp, 0, tmp.Length);
						for (int j = 0; j < Height; ++j)
						{
							BitmapBuf[i * Height + j] = tmp[j];
						}
					}
					int IconW = Height;

					Bitmap res = new Bitmap(Height, IDataLength);

					int SStart = 0;

					// Rows wider than 350 pixels are cut to a window: a width of 400 gives SStart
					// 184, so source columns 183 to 399 are drawn from x 0, and NumberTo32Icon
					// keeps columns 183 to 214. Narrower rows start at column 0.
					if (IconW > 350)
					{
						SStart = (IconW - 32) / 2;
					}
					else
					{
						SStart = 1;
					}

					for (int i = 1; i <= IDataLength; ++i)
					{
						for (int j = SStart; j <= IconW; ++j)
						{
							// アイコンのビットマップバッファのオフセット
							int Offset = j - 1 + Height * (i - 1);
							// カラー番号
							byte ColorNumber = BitmapBuf[Offset];
							// Index 0 stays transparent in narrow images; the wide case below
							// paints it with palette entry 0.
							if (ColorNumber > 0)
							{
								// A pixel index at or beyond the palette count hits an unfilled
								// slot or runs past the array, and the resulting exception turns
								// the whole icon into the placeholder.
								res.SetPixel(j - SStart, i - 1, Color.FromArgb(255,
									palletteColors[ColorNumber].R,
									palletteColors[ColorNumber].G,
									palletteColors[ColorNumber].B));
							}

							if (ColorNumber == 0 && (IconW > 350))
							{
								res.SetPixel(j - SStart, i - 1, Color.FromArgb(255,
									palletteColors[ColorNumber].R,
									palletteColors[ColorNumber].G,
									palletteColors[ColorNumber].B));
							}
						}
					}
					return res;
				}
			}
			catch (SystemException)
			{
				return this.DrawNullBitmap();
			}
		}

		private Bitmap DrawNullBitmap()
		{
			Bitmap resultBB = new Bitmap(32, 16);
			Graphics g = Graphics.FromImage(resultBB);
			g.FillRectangle(new SolidBrush(Color.FromArgb(255, 255, 255, 255)), 0, 0, resultBB.Width, resultBB.Height);
			g.Dispose();

			return resultBB;
		}
	} // class
} // namespace
