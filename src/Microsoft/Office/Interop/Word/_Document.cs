using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Word
{
	[Guid("0002096B-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	public interface _Document
	{
		/// <summary>
		/// Path and file name, the name the application events report a document by.
		/// </summary>
		[DispId(29)]
		string FullName
		{
			[DispId(29)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// False once the document has changes that are not saved.
		/// </summary>
		[DispId(40)]
		bool Saved
		{
			[DispId(40)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(61)]
		Microsoft.Office.Interop.Word.Hyperlinks Hyperlinks
		{
			[DispId(61)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Every argument is a ref VARIANT; SaveChanges takes a WdSaveOptions value and
		/// OriginalFormat a WdOriginalFormat value.
		/// </summary>
		[DispId(1105)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Close([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object SaveChanges, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object OriginalFormat, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object RouteDocument);
	}
}
