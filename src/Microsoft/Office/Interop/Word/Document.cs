using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Word
{
	/// <summary>
	/// A Word document as Documents.Open returns it; its members come from _Document.
	/// </summary>
	[Guid("0002096B-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	public interface Document : Microsoft.Office.Interop.Word._Document
	{
	}
}
