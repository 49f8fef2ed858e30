/*
 * Word protection modes; wdNoProtection is -1, so the rest count up from 0: revisions 0, comments
 * 1, form fields 2, reading 3.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Word
{
	[TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdProtectionType")]
	public enum WdProtectionType
	{
		wdNoProtection = -1,
		wdAllowOnlyRevisions,
		wdAllowOnlyComments,
		wdAllowOnlyFormFields,
		wdAllowOnlyReading
	}
}
