/*
 * Declares PowerPoint's collection of open presentations, with the number open and an Open that
 * loads a file and returns the resulting presentation.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
	[Guid("91493462-5A91-11CF-8700-00AA0060263B")]
	[TypeIdentifier]
	[ComImport]
	[DefaultMember("Item")]
	public interface Presentations : Microsoft.Office.Interop.PowerPoint.Collection
	{
		[DispId(11)]
		int Count
		{
			[DispId(11)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Open(path) alone opens the file with ReadOnly and Untitled at msoFalse (0) and
		/// WithWindow at msoTrue (-1); any of the three can be overridden by name.
		/// </summary>
		[DispId(2005)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Presentation Open([In][MarshalAs(UnmanagedType.BStr)] string FileName, [In] MsoTriState ReadOnly = MsoTriState.msoFalse, [In] MsoTriState Untitled = MsoTriState.msoFalse, [In] MsoTriState WithWindow = MsoTriState.msoTrue);
	}
}
