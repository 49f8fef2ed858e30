using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Visio
{
	[Guid("000D0705-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	public interface Documents
	{
		/// <summary>
		/// Flags is a combination of VisOpenSaveArgs values, passed as a short.
		/// </summary>
		[DispId(1610743823)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Microsoft.Office.Interop.Visio.Document OpenEx([In][MarshalAs(UnmanagedType.BStr)] string FileName, [In] short Flags);
	}
}
