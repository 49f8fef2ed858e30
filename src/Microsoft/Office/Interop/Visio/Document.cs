using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Visio
{
	/// <summary>
	/// A Visio document as Documents.OpenEx returns it, with its own save and close events.
	/// </summary>
	[Guid("000D0709-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	public interface Document : Microsoft.Office.Interop.Visio.EDocument_Event
	{
		/// <summary>
		/// Path and file name, the name the document events report a document by.
		/// </summary>
		[DispId(1610743813)]
		string FullName
		{
			[DispId(1610743813)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// An integer, not a bool: zero while the document has unsaved changes.
		/// </summary>
		[DispId(1610743818)]
		short Saved
		{
			[DispId(1610743818)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// The file format the document is saved in; set it before Save to keep a format.
		/// </summary>
		[DispId(1610743873)]
		Microsoft.Office.Interop.Visio.VisDocVersions Version
		{
			[DispId(1610743873)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(1610743873)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[DispId(1610743826)]
		Microsoft.Office.Interop.Visio.Pages Pages
		{
			[DispId(1610743826)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1610743833)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Save();

		/// <summary>
		/// Closes without asking, whether or not there are unsaved changes.
		/// </summary>
		[DispId(1610743836)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Close();
	}
}
