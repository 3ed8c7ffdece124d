using System;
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
		/// </summary>
		public static void PlayAsync(string fileName)
		{
			ThreadPool.QueueUserWorkItem(delegate(object state)
			{
				try
				{
					using (SoundPlayer player = new SoundPlayer(fileName))
					{
						player.PlaySync();
					}
				}
				catch (Exception)
				{
				}
			});
		}
	}
}
