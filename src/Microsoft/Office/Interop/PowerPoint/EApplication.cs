using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.PowerPoint
{
	/// <summary>
	/// PowerPoint's source interface for application events; only named by EApplication_Event.
	/// </summary>
	[Guid("914934C2-5A91-11CF-8700-00AA0060263B")]
	[TypeIdentifier]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface EApplication
	{
	}
}
