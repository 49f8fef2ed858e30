/*
 * Signature for Visio's before-save event; like the close handler, it receives only the document
 * and cannot cancel the save.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Visio
{
	[TypeIdentifier("00021a98-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Visio.EDocument_BeforeDocumentSaveEventHandler")]
	public delegate void EDocument_BeforeDocumentSaveEventHandler([In][MarshalAs(UnmanagedType.Interface)] Microsoft.Office.Interop.Visio.Document doc);
}
