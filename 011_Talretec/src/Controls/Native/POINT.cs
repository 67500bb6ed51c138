using System.Runtime.InteropServices;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Win32 POINT.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int X;
        public int Y;
    }
}
