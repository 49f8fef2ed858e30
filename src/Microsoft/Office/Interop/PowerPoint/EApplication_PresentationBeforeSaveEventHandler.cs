/*
 * Signature for PowerPoint's before-save event: the presentation arrives as a COM interface, and
 * Cancel is marked in and out, so a value the handler assigns is passed back to PowerPoint.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.PowerPoint
{
	[TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.EApplication_PresentationBeforeSaveEventHandler")]
	public delegate void EApplication_PresentationBeforeSaveEventHandler([In][MarshalAs(UnmanagedType.Interface)] Microsoft.Office.Interop.PowerPoint.Presentation Pres, [In][Out] ref bool Cancel);
}
