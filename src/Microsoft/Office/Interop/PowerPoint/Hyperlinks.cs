/*
 * Makes a PowerPoint hyperlink collection enumerable from .NET code.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.PowerPoint
{
	[Guid("91493464-5A91-11CF-8700-00AA0060263B")]
	[TypeIdentifier]
	[ComImport]
	[DefaultMember("Item")]
	public interface Hyperlinks : Microsoft.Office.Interop.PowerPoint.Collection
	{
		/// <summary>
		/// Dispatch ID -4 is COM's standard new-enum ID; the custom marshaler wraps the returned
		/// IEnumVARIANT as an IEnumerator so foreach works, and new hides the base interface's
		/// GetEnumerator.
		/// </summary>
		[DispId(-4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
	}
}
