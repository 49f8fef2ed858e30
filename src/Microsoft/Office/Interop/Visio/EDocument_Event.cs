using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Visio
{
	/// <summary>
	/// The document events a handler can be attached to with +=; each document raises its own.
	/// </summary>
	[ComEventInterface(typeof(Microsoft.Office.Interop.Visio.EDocument), typeof(Microsoft.Office.Interop.Visio.EDocument))]
	[TypeIdentifier("00021a98-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Visio.EDocument_Event")]
	public interface EDocument_Event
	{
		event Microsoft.Office.Interop.Visio.EDocument_BeforeDocumentCloseEventHandler BeforeDocumentClose;

		event Microsoft.Office.Interop.Visio.EDocument_BeforeDocumentSaveEventHandler BeforeDocumentSave;
	}
}
