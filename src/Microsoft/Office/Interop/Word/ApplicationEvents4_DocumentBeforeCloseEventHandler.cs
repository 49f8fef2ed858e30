/*
 * Signature for Word's before-close event; Cancel is marked in and out, so the value a handler
 * sets travels back to Word.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Word
{
	[TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentBeforeCloseEventHandler")]
	public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler([In][MarshalAs(UnmanagedType.Interface)] Microsoft.Office.Interop.Word.Document Doc, [In][Out] ref bool Cancel);
}
