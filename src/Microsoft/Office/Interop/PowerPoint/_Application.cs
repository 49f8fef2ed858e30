/*
 * Exposes the top-level PowerPoint application to .NET; callers reach open presentations and their
 * windows through it and can show, focus or shut down the application itself.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
	[Guid("91493442-5A91-11CF-8700-00AA0060263B")]
	[TypeIdentifier]
	[ComImport]
	[DefaultMember("Name")]
	public interface _Application
	{
		[DispId(2001)]
		Presentations Presentations
		{
			[DispId(2001)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(2002)]
		DocumentWindows Windows
		{
			[DispId(2002)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Dispatch ID 0 marks Name as the default member, matching the DefaultMember attribute, so
		/// a late-bound read of the application object yields its name.
		/// </summary>
		[DispId(0)]
		string Name
		{
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(2021)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Quit();

		/// <summary>
		/// Visible takes MsoTriState, not bool; msoTrue is -1 and msoFalse 0.
		/// </summary>
		[DispId(2030)]
		MsoTriState Visible
		{
			[DispId(2030)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(2030)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[DispId(2033)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Activate();
	}
}
