/*
 * Finds the character index under a point in a TextBox by sending the Win32 EM_CHARFROMPOS message
 * directly. Util packs the point into one int and takes the low word of the reply.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LatNavNet.Controls
{
    public static class TextBoxExtensions
    {
        private const int EM_CHARFROMPOS = 0x00d7;
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern System.IntPtr SendMessage(
            HandleRef hWnd,
            int msg,
            int wParam,
            int lParam);

        //-----------------------------------------------------------------
        // Used to get index of letter where the mouse pointer is hovering over.
        public static int GetTrueCharIndexFromPosition(this TextBox tb, Point pt)
        {
            var wPar = Util.MAKELONG(pt.X, pt.Y);
            // The edit control takes the point packed into lParam. Its reply carries the character
            // index in the low word.
            var r = (int)SendMessage(new HandleRef(tb, tb.Handle), EM_CHARFROMPOS, 0, wPar);
            r = Util.LOWORD(r);
            if (r >= 0)
            {
                // Clamped so that a point past the end gives Text.Length.
                return System.Math.Min(r, tb.Text.Length);
            }
            return 0;
        }


    }

    internal static class Util
    {
        public static int MAKELONG(int low, int high)
        {
            // Only the low value is masked to 16 bits. Example: MAKELONG(10, 20) = (20<<16)|10 =
            // 1310730.
            return (high << 16) | (low & 0xffff);
        }

        public static int LOWORD(int n)
        {
            return (n & 0xffff);
        }
    }
}
