/*
 * COM tri-state flag where implicit increments give msoTrue -1, msoFalse 0, msoCTrue 1, toggle -3
 * and mixed -2.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Core
{
	[TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoTriState")]
	public enum MsoTriState
	{
		msoTrue = -1,
		msoFalse,
		msoCTrue,
		msoTriStateToggle = -3,
		msoTriStateMixed
	}
}
