using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Word
{
	/// <summary>
	/// The Word application as CreateObject("Word.Application") returns it: its methods and
	/// properties come from _Application, its events from ApplicationEvents4_Event.
	/// </summary>
	[Guid("00020970-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	[DefaultMember("Name")]
	public interface Application : Microsoft.Office.Interop.Word._Application, Microsoft.Office.Interop.Word.ApplicationEvents4_Event
	{
	}
}
