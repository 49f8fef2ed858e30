/*
 * Gives read-write access to a Word hyperlink's Address through COM, marshaled as a BSTR string.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Word
{
	[Guid("0002099D-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	public interface Hyperlink
	{
		/// <summary>
		/// Getter and setter both use dispatch ID 1100, so late-bound reads and writes reach one
		/// property.
		/// </summary>
		[DispId(1100)]
		string Address
		{
			[DispId(1100)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(1100)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			set;
		}
	}
}
