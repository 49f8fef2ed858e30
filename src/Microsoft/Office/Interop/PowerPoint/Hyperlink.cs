/*
 * Gives read-write access to a PowerPoint hyperlink's Address, marshaled as a BSTR string through
 * COM.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.PowerPoint
{
	[TypeIdentifier]
	[Guid("91493465-5A91-11CF-8700-00AA0060263B")]
	[ComImport]
	public interface Hyperlink
	{
		/// <summary>
		/// Getter and setter share dispatch ID 2004, so late-bound reads and writes reach the same
		/// property.
		/// </summary>
		[DispId(2004)]
		string Address
		{
			[DispId(2004)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(2004)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}
}
