/*
 * Save formats with implicit values: wdWordDocument is 0, wdOriginalDocumentFormat 1, wdPromptUser
 * 2.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Word
{
	[TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdOriginalFormat")]
	public enum WdOriginalFormat
	{
		wdWordDocument,
		wdOriginalDocumentFormat,
		wdPromptUser
	}
}
