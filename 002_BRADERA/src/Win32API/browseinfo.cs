using System;
using System.Runtime.InteropServices;

namespace BRADERA.Win32API 
{
	/// <summary>
	/// Sequential layout keeps the fields in declaration order, which must match the native
	/// structure. CharSet.Unicode makes the LPTStr strings marshal as UTF-16.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Unicode)]
	internal struct BrowseInfo 
	{
		public IntPtr hwndOwner;
		public IntPtr pidlRoot;
		[MarshalAs(UnmanagedType.LPTStr)]
		public string displayname;
		[MarshalAs(UnmanagedType.LPTStr)]
		public string title;
		public int flags;
		[MarshalAs(UnmanagedType.FunctionPtr)]
		public BrowseCallBackProc callback;
		public IntPtr lparam;
	}

	internal delegate int BrowseCallBackProc (IntPtr hwnd, int msg, IntPtr lp, IntPtr wp);

	/// <summary>
	/// Values are combined with |. For example, ReturnOnlyFSDirs | NewDialogStyle gives 0x0041.
	/// </summary>
	[FlagsAttribute]
	public enum BrowseFlags 
	{ 
		ReturnOnlyFSDirs   = 0x0001,  // For finding a folder to start document searching
		DontGoBelowDomain    = 0x0002,  // For starting the Find Computer
		ShowStatusText     = 0x0004, 
		ReturnFSancestors   = 0x0008, 
		EditBox        = 0x0010,  // Add an editbox to the dialog
		Validate       = 0x0020,  // insist on valid result (or CANCEL)
		NewDialogStyle    = 0x0040,  // Use the new dialog layout with the ability to resize
		BrowseIncludeURLs   = 0x0080, 
		AddUsageHint    = 0x0100,  // Add a usage hint to the dialog
		NoNewFolderButton   = 0x0200, 
		BrowseForComputer   = 0x1000,  // Browsing for Computers.
		BrowseForPrinter      = 0x2000,  // Browsing for Printers 
		IncludeFiles       = 0x4000,  // Browsing for Everything
		ShowShareable     = 0x8000	 // sharable resources displayed (remote shares, requires BIF_USENEWUI)
	} 
}
