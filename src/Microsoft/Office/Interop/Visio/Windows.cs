/*
 * Lets the program arrange the Visio application's windows, reached through Application.Windows.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Visio
{
	[Guid("000D0711-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	public interface Windows
	{
		/// <summary>
		/// ArrangeFlags is an optional VARIANT, so a call may leave it out.
		/// </summary>
		[DispId(1610743818)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Arrange([In][Optional][MarshalAs(UnmanagedType.Struct)] object ArrangeFlags);
	}
}
