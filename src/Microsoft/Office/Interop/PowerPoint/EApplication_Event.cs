using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.PowerPoint
{
	/// <summary>
	/// The application events a handler can be attached to with +=. Both are raised for every
	/// presentation of the application, so a handler tells the presentations apart by name.
	/// </summary>
	[ComEventInterface(typeof(Microsoft.Office.Interop.PowerPoint.EApplication), typeof(Microsoft.Office.Interop.PowerPoint.EApplication))]
	[TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.EApplication_Event")]
	public interface EApplication_Event
	{
		event Microsoft.Office.Interop.PowerPoint.EApplication_PresentationCloseEventHandler PresentationClose;

		event Microsoft.Office.Interop.PowerPoint.EApplication_PresentationBeforeSaveEventHandler PresentationBeforeSave;
	}
}
