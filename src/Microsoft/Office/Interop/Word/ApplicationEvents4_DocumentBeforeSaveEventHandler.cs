/*
 * Signature for Word's before-save event; both flags are passed by ref, but only Cancel is also
 * marked [Out], so SaveAsUI is input to the handler.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Word
{
	[TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentBeforeSaveEventHandler")]
	public delegate void ApplicationEvents4_DocumentBeforeSaveEventHandler([In][MarshalAs(UnmanagedType.Interface)] Microsoft.Office.Interop.Word.Document Doc, [In] ref bool SaveAsUI, [In][Out] ref bool Cancel);
}
