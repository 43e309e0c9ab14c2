/*
 * Calls user32 to disable the Close command in a form's system menu. A form whose system menu
 * cannot be fetched is left unchanged.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SliderBarCore
{
    /// <summary>
    /// Greys out the close box of a form's title bar (Windows system menu).
    /// </summary>
    internal static class closeButton
    {
        private const int SC_CLOSE = 0xF060;
        private const int MF_BYCOMMAND = 0x0;
        private const int MF_GRAYED = 0x1;

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool revert);

        [DllImport("user32.dll")]
        private static extern bool EnableMenuItem(IntPtr hMenu, int item, int enable);

        internal static void Disable(Form form)
        {
            IntPtr menu = GetSystemMenu(form.Handle, false);
            if (menu != IntPtr.Zero)
            {
                // MF_BYCOMMAND makes SC_CLOSE a command id rather than a menu position.
                EnableMenuItem(menu, SC_CLOSE, MF_BYCOMMAND | MF_GRAYED);
            }
        }
    }
}
