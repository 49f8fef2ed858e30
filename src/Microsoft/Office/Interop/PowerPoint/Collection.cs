using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.PowerPoint
{
	/// <summary>
	/// Base of PowerPoint's collections; each one declares the members it is used with.
	/// </summary>
	[Guid("91493450-5A91-11CF-8700-00AA0060263B")]
	[TypeIdentifier]
	[ComImport]
	[DefaultMember("Item")]
	public interface Collection : IEnumerable
	{
	}
}
