/*
 * Holds the one open flag the program uses, which Documents.OpenEx takes as a short in Flags.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Visio
{
	[TypeIdentifier("00021a98-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Visio.VisOpenSaveArgs")]
	public enum VisOpenSaveArgs
	{
		/// <summary>
		/// Opens the document read-only.
		/// </summary>
		visOpenRO = 2
	}
}
