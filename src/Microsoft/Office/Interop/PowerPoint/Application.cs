using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.PowerPoint
{
	/// <summary>
	/// The PowerPoint application as CreateObject("PowerPoint.Application") returns it: its methods
	/// and properties come from _Application, its events from EApplication_Event.
	/// </summary>
	[Guid("91493442-5A91-11CF-8700-00AA0060263B")]
	[TypeIdentifier]
	[ComImport]
	[DefaultMember("Name")]
	public interface Application : Microsoft.Office.Interop.PowerPoint._Application, Microsoft.Office.Interop.PowerPoint.EApplication_Event
	{
	}
}
