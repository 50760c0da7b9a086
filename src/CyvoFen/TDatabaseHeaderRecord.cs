/*
 * Holds a header's check code, version and record count, in declared order.
 */
namespace CyvoFen
{
	using System;
	using System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Sequential )]
	struct TDatabaseHeaderRecord
	{
		uint CheckCode;
		/// <summary>
		/// Default packing adds two bytes after this, putting NrOfRecords at offset 8.
		/// </summary>
		ushort Version;
		uint NrOfRecords;
	}
}
