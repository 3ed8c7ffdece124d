/*
 * Declares the COM IMalloc allocator interface and three event-handler delegates for
 * folder-selection, IUnknown and validation events. PreserveSig keeps each method's raw native
 * return value, so failures are not turned into exceptions.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BRADERA.Win32API 
{
	[ComImport]
	[Guid("00000002-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IMalloc 
	{
		[PreserveSig]
		IntPtr Alloc (IntPtr cb);
		[PreserveSig]
		IntPtr Realloc (IntPtr pv, IntPtr cb);
		[PreserveSig]
		void Free (IntPtr pv);
		[PreserveSig]
		IntPtr GetSize (IntPtr pv);
		[PreserveSig]
		int DidAlloc (IntPtr pv); 
		[PreserveSig]
		void HeapMinimize ();
	}

	public delegate void FolderSelChangedEventHandler (object sender, FolderSelChangedEventArgs e);
	public delegate void IUnknownObtainedEventHandler (object sender, IUnknownObtainedEventArgs args);
	public delegate void ValidateFailedEventHandler (object sender, ValidateFailedEventArgs args);
}
