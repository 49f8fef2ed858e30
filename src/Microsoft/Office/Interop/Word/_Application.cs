using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Word
{
	/// <summary>
	/// Quit is declared here and not on Application, so a caller holding an Application casts to
	/// _Application to quit.
	/// </summary>
	[Guid("00020970-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	[DefaultMember("Name")]
	public interface _Application
	{
		[DispId(2)]
		Microsoft.Office.Interop.Word.Windows Windows
		{
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(6)]
		Microsoft.Office.Interop.Word.Documents Documents
		{
			[DispId(6)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Word started through automation stays hidden until this is set to true.
		/// </summary>
		[DispId(23)]
		bool Visible
		{
			[DispId(23)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(23)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// Every argument is a ref VARIANT; SaveChanges takes a WdSaveOptions value.
		/// </summary>
		[DispId(1105)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Quit([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object SaveChanges, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object OriginalFormat, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object RouteDocument);
	}
}
