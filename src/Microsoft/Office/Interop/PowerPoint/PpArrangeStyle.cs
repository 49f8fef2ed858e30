/*
 * Window layout styles for DocumentWindows.Arrange: tiled is 1 and is Arrange's default, cascade
 * is 2.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.PowerPoint
{
	[TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpArrangeStyle")]
	public enum PpArrangeStyle
	{
		ppArrangeTiled = 1,
		ppArrangeCascade = 2
	}
}
