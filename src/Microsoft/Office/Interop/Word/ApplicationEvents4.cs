using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Word
{
	/// <summary>
	/// Word's source interface for application events; only named by ApplicationEvents4_Event.
	/// </summary>
	[Guid("00020A01-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ApplicationEvents4
	{
	}
}
