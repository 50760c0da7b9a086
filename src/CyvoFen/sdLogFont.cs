namespace CyvoFen
{
    using System.Runtime.InteropServices;


    // Define the LOGFONT struct.
    // Look in wingdi.h in the CE Sdk, first for the LOGFONT struct and then for
    // the LF_FACESIZE constant. (LF_FACESIZE is not in the wingdi.h CE Sdk file.)
    // This struct does not match the version in wingdi.h.
    [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Auto )]
	public struct SDLOGFONT
	{
        /// <summary>
        /// Fields are 32-bit integers followed by single-byte flags; reordering or widening them
        /// changes the marshalled layout.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
            int Height;
        [MarshalAs(UnmanagedType.I4)]
            int lfWeight;
        [MarshalAs(UnmanagedType.I1)]
            byte lfItalic;
        [MarshalAs(UnmanagedType.I1)]
            byte lfUnderline;
        [MarshalAs(UnmanagedType.I1)]
            byte lfStrikeOut;
        /// <summary>
        /// Marshalled as a pointer to a wide string, not an inline character array, so the struct
        /// size differs from a native face-name buffer.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
            string lfFaceName;
    }
}
