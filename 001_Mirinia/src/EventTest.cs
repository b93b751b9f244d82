/*
 * The message string is marshalled inline as a fixed 100-character buffer for unmanaged interop.
 */
using System.Runtime.InteropServices;

public struct EventTest
{
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
	public string message;
}
