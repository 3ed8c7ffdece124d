using System;

namespace BRADERA.Win32API
{
	/// <summary>
	/// Summary description for IUnknownObtainedEventArgs.
	/// </summary>
	public class IUnknownObtainedEventArgs : EventArgs
	{
		private object siteUnknown;

		internal IUnknownObtainedEventArgs(object siteUnknown)
		{
			this.siteUnknown = siteUnknown;
		}

		/// <summary>
		/// Passed through untyped; handlers cast it to the interface they need.
		/// </summary>
		public object SiteUnknown {
			get { return siteUnknown; }
		}
	}//IUnKowonObtainedsEventArgs
}//BRADERA.Win32API
