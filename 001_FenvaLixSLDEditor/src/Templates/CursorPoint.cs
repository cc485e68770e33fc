using System.Runtime.InteropServices;
using System.Windows;

namespace FenvaLix.SLDEditor.Templates
{
    /// <summary>
    /// The Win32 POINT filled by user32 GetCursorPos: the cursor in screen pixels.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CursorPoint
    {
        public int X;
        public int Y;

        /// <summary>
        /// The cursor moved by offset, e.g. (100, 50) with (-15, -15) gives (85, 35).
        /// </summary>
        public Point GetPoint(Point offset) => new Point(X + offset.X, Y + offset.Y);
    }
}
