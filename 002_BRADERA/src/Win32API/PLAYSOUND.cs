using System;
using System.IO;
using System.Media;
using System.Threading;

namespace BRADERA.Win32API
{
	/// <summary>
	/// サウンドファイル (.wav) を鳴らす
	/// </summary>
	public class PLAYSOUND
	{
		/// <summary>
		/// 鳴らし始めてすぐに戻る。The file is played on a worker thread; a file that is missing
		/// or is not a .wav plays nothing and raises nothing, as with the Win32 PlaySound.
		/// Mono with no sound device never ends PlaySync (its stand-in device takes no sample and
		/// is asked again), so the play is stopped once the file's time has passed.
		/// </summary>
		public static void PlayAsync(string fileName)
		{
			ThreadPool.QueueUserWorkItem(delegate(object state)
			{
				try
				{
					using (SoundPlayer player = new SoundPlayer(fileName))
					using (Timer stop = new Timer(delegate(object o) { player.Stop(); }, null, Length(fileName) + 500, Timeout.Infinite))
					{
						player.PlaySync();
					}
				}
				catch (Exception)
				{
				}
			});
		}

		/// <summary>
		/// ミリ秒で表した長さ: the file's size over the bytes per second in its header
		/// </summary>
		private static int Length(string fileName)
		{
			byte[] head = new byte[32];
			using (FileStream file = File.OpenRead(fileName))
			{
				file.Read(head, 0, head.Length);
				return (int)(file.Length * 1000 / Math.Max(1, BitConverter.ToInt32(head, 28)));
			}
		}
	}
}
