/*
 * Word document kinds with explicit values: document 0, template 1, frameset 2.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Word
{
	[TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdDocumentType")]
	public enum WdDocumentType
	{
		wdTypeDocument = 0,
		wdTypeTemplate = 1,
		wdTypeFrameset = 2
	}
}
