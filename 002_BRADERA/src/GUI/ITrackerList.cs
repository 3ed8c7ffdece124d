using System;

namespace BRADERA.GUI
{
	/// <summary>
	/// ITrackerList の概要の説明です。
	/// </summary>
	public interface ITrackerList
	{
		/// <summary>
		/// Adds one tracker, given by its name and address.
		/// </summary>
		void AddTracker (String Name, String Address);
	}
}
