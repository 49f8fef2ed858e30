/*
 * Visio file format versions; visVersion60 and visVersion100 share one value, as do visVersion110
 * and visVersion120, so a value alone cannot tell them apart and ToString may return either name.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Visio
{
	[TypeIdentifier("00021a98-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Visio.VisDocVersions")]
	[Guid("000D0C1E-0000-0000-C000-000000000046")]
	public enum VisDocVersions
	{
		visVersionUnsaved = 0,
		visVersion10 = 65571,
		visVersion20 = 131072,
		visVersion30 = 196611,
		visVersion40 = 262144,
		visVersion50 = 327680,
		visVersion60 = 393216,
		visVersion100 = 393216,
		visVersion110 = 720896,
		visVersion120 = 720896
	}
}
