/*
 * Exposes Word's window collection with Arrange; ArrangeStyle is an optional ref object VARIANT,
 * so callers may leave it out entirely.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Word
{
	[Guid("00020961-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	[DefaultMember("Item")]
	public interface Windows : IEnumerable
	{
		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Arrange([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object ArrangeStyle);
	}
}
