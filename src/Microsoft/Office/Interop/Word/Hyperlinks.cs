/*
 * Makes Word's hyperlink collection enumerable from .NET code.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Word
{
	[Guid("0002099C-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	[DefaultMember("Item")]
	public interface Hyperlinks : IEnumerable
	{
		/// <summary>
		/// -4 is COM's new-enum dispatch ID; the marshaler wraps the returned IEnumVARIANT as an
		/// IEnumerator, and new replaces IEnumerable's version so foreach goes through COM.
		/// </summary>
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new IEnumerator GetEnumerator();
	}
}
