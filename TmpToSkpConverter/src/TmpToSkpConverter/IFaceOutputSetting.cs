/*
 * Decides from a display flag and the common-parts and plant flags whether a face is output and
 * whether it is visible.
 */
using System.Runtime.InteropServices;

namespace TmpToSkpConverter
{
    public interface IFaceOutputSetting
    {
        /// <summary>
        /// All booleans cross interop as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsOutput(int displayFlag, [MarshalAs(UnmanagedType.U1)] bool isCommonParts, [MarshalAs(UnmanagedType.U1)] bool isPlant);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsVisible(int displayFlag, [MarshalAs(UnmanagedType.U1)] bool isCommonParts, [MarshalAs(UnmanagedType.U1)] bool isPlant);
    }
}
