using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CyvoFen
{
    #region LOGFONT
    /// <summary>
    /// Fields are laid out in sequence for marshalling. The face name is passed as a pointer to a
    /// wide string, not as an inline array.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct SDLOGFONT
    {
        [MarshalAs(UnmanagedType.I4)] private int Height;
        [MarshalAs(UnmanagedType.I4)] private Int32 lfWeight;
        [MarshalAs(UnmanagedType.I1)] private byte lfItalic;
        [MarshalAs(UnmanagedType.I1)] private byte lfUnderline;
        [MarshalAs(UnmanagedType.I1)] private byte lfStrikeOut;
        [MarshalAs(UnmanagedType.LPWStr)] private string lfFaceName;
    }
    #endregion


    #region Structures

    internal struct TDatabaseHeaderRecord
	{
	 uint CheckCode;
	 ushort Version;
	 uint NrOfRecords;
	};


    #endregion

}
