using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.PowerPoint
{
	/// <summary>
	/// Only Hyperlinks is declared: the links of every shape on the slide.
	/// </summary>
	[Guid("91493445-5A91-11CF-8700-00AA0060263B")]
	[TypeIdentifier]
	[ComImport]
	public interface Slide
	{
		[DispId(2023)]
		Microsoft.Office.Interop.PowerPoint.Hyperlinks Hyperlinks
		{
			[DispId(2023)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
