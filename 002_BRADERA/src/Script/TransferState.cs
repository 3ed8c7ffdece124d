/*
 * Transfer states; each upload value equals its download counterpart plus six, e.g. DownLoadFailed
 * 2, UPLoadFailed 8.
 */
namespace BRADERA.Script
{
	/// <summary>
	/// TransferState の概要の説明です。
	/// </summary>
	
	// 遣り取りしてほしいものたち

	public enum TransferState
	{
		DownLoadWaiting = 0,
		DownLoadNone = 1,
		DownLoadFailed = 2,
		DownLoading = 3,
		DownLoadQue = 4,
		DownLoadComplete = 5,

		UPLoadWaiting = 6,
		UPLoadNone = 7,
		UPLoadFailed = 8,
		UPLoading = 9,
		UPLoadQue = 10,
		UPLoadComplete = 11
	}
}
