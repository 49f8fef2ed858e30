/*
 * PowerPoint text style kinds; default is 1, so implicit increments make title 2 and body 3.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.PowerPoint
{
	[TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpTextStyleType")]
	public enum PpTextStyleType
	{
		ppDefaultStyle = 1,
		ppTitleStyle,
		ppBodyStyle
	}
}
