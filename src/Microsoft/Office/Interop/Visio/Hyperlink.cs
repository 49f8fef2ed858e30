using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Visio
{
	/// <summary>
	/// Only Address is declared, marshaled as a BSTR.
	/// </summary>
	[Guid("000D0728-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	public interface Hyperlink
	{
		[DispId(1610743809)]
		string Address
		{
			[DispId(1610743809)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}
}
