namespace BRADERA.Win32API
{
	/// <summary>
	/// Summary description for ValidateFailedEventArgs.
	/// </summary>
	public class ValidateFailedEventArgs 
	{
		private string invalidText;
		/// <summary>
		/// False by default, so the dialog stays open unless a handler sets it.
		/// </summary>
		private bool dismissDialog=false;
		internal ValidateFailedEventArgs(string invalidText)
		{
			this.invalidText = invalidText;
		}

		public string InvalidText {
			get { return invalidText; }
		}

		/// <summary>
		/// Use to indicate whether FolderBrowserDialog should
		/// dismiss or let user fix the invalid selection
		/// </summary>
		public bool DismissDialog {
			get { return dismissDialog; }
			set { dismissDialog = value; }
		}
	}//ValidateFailedEventArgs
}//BRADERA.Win32API
