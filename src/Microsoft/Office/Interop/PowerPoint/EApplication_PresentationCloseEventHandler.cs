/*
 * Signature for PowerPoint's presentation-close event; unlike the before-save handler it has no
 * Cancel, so a handler learns of the close but cannot veto it.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.PowerPoint
{
	[TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.EApplication_PresentationCloseEventHandler")]
	public delegate void EApplication_PresentationCloseEventHandler([In][MarshalAs(UnmanagedType.Interface)] Microsoft.Office.Interop.PowerPoint.Presentation Pres);
}
