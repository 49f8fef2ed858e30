/*
 * Gives a Visio shape its Hyperlinks, the step between a page's Shapes and each Hyperlink's
 * Address.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Visio
{
	[Guid("000D070C-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	public interface Shape
	{
		/// <summary>
		/// Part answers this with every address found in the document's current text.
		/// </summary>
		[DispId(1610743943)]
		Microsoft.Office.Interop.Visio.Hyperlinks Hyperlinks
		{
			[DispId(1610743943)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
