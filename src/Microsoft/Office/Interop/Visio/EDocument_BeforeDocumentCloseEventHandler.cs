/*
 * Signature for Visio's before-close event; it receives only the document and no Cancel flag, so a
 * handler cannot stop the close.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Visio
{
	[TypeIdentifier("00021a98-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Visio.EDocument_BeforeDocumentCloseEventHandler")]
	public delegate void EDocument_BeforeDocumentCloseEventHandler([In][MarshalAs(UnmanagedType.Interface)] Microsoft.Office.Interop.Visio.Document doc);
}
