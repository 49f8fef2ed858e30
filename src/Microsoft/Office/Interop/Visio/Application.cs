using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Visio
{
	/// <summary>
	/// The Visio application as CreateObject("Visio.Application") returns it. Its events are not
	/// used: the save and close events come from each Document.
	/// </summary>
	[Guid("000D0700-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	public interface Application
	{
		[DispId(1610743820)]
		Microsoft.Office.Interop.Visio.Documents Documents
		{
			[DispId(1610743820)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1610743859)]
		Microsoft.Office.Interop.Visio.Windows Windows
		{
			[DispId(1610743859)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1610743896)]
		bool Visible
		{
			[DispId(1610743896)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(1610743896)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// Quits the whole Visio instance; documents with unsaved changes are not saved.
		/// </summary>
		[DispId(1610743853)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Quit();
	}
}
