/*
 * Exposes Arrange on PowerPoint's collection of document windows through COM.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.PowerPoint
{
	[Guid("91493455-5A91-11CF-8700-00AA0060263B")]
	[TypeIdentifier]
	[ComImport]
	[DefaultMember("Item")]
	public interface DocumentWindows : Microsoft.Office.Interop.PowerPoint.Collection
	{
		/// <summary>
		/// Calling Arrange() with no argument passes ppArrangeTiled (1); pass ppArrangeCascade (2)
		/// to cascade instead.
		/// </summary>
		[DispId(2003)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Arrange([In] Microsoft.Office.Interop.PowerPoint.PpArrangeStyle arrangeStyle = Microsoft.Office.Interop.PowerPoint.PpArrangeStyle.ppArrangeTiled);
	}
}
