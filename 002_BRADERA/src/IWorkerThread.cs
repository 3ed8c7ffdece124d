namespace BRADERA
{
	/// <summary>
	/// IWorkerThread の概要の説明です。
	/// </summary>
	public interface IWorkerThread
	{
		/// <summary>
		/// App.KillAllThread calls this on every worker registered through App.AddRunnningThread.
		/// </summary>
		void KillThread ();
		void AddThread ();
	}
}
