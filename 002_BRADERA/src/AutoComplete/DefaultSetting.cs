/*
 * Holds default values for the auto-complete history count and its enabled flag.
 */
namespace BRADERA.AutoComplete
{
	/// <summary>
	/// DefaultSetting の概要の説明です。
	/// </summary>
	public class DefaultSetting
	{
		public decimal HistoryCount = 50 ;
		public bool AutoCompleteCheck = true ;

		public DefaultSetting()
		{
		}
	}
}
