using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Word
{
	/// <summary>
	/// The application events a handler can be attached to with +=. Both are raised for every
	/// document of the application, so a handler tells the documents apart by name.
	/// </summary>
	[ComEventInterface(typeof(Microsoft.Office.Interop.Word.ApplicationEvents4), typeof(Microsoft.Office.Interop.Word.ApplicationEvents4))]
	[TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.ApplicationEvents4_Event")]
	public interface ApplicationEvents4_Event
	{
		event Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;

		event Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;
	}
}
