using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Visio
{
	[Guid("000D070A-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	public interface Page
	{
		/// <summary>
		/// The top-level shapes of the page; shapes inside a group are not listed here.
		/// </summary>
		[DispId(1610743816)]
		Microsoft.Office.Interop.Visio.Shapes Shapes
		{
			[DispId(1610743816)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
