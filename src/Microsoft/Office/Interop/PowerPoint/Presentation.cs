using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
	[Guid("9149349D-5A91-11CF-8700-00AA0060263B")]
	[TypeIdentifier]
	[ComImport]
	public interface Presentation
	{
		[DispId(2011)]
		Microsoft.Office.Interop.PowerPoint.Slides Slides
		{
			[DispId(2011)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Path and file name, the name the application events report a presentation by.
		/// </summary>
		[DispId(2024)]
		string FullName
		{
			[DispId(2024)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// A tri-state like Visible: msoTrue when there are no unsaved changes.
		/// </summary>
		[DispId(2027)]
		MsoTriState Saved
		{
			[DispId(2027)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Saves under the presentation's own name and format.
		/// </summary>
		[DispId(2036)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Save();

		/// <summary>
		/// Closes without asking, whether or not there are unsaved changes.
		/// </summary>
		[DispId(2038)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Close();
	}
}
