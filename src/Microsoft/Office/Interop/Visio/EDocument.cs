using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Visio
{
	/// <summary>
	/// Visio's source interface for document events; only named by EDocument_Event.
	/// </summary>
	[Guid("000D0B01-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface EDocument
	{
	}
}
