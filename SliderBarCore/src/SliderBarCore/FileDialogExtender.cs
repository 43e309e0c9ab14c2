using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SliderBarCore
{
    /// <summary>
    /// Puts the next open-file dialog of its form into the chosen view (thumbnails) on Windows.
    /// The form passes every window message to WndProc; elsewhere it does nothing.
    /// </summary>
    public class FileDialogExtender
    {
        public enum DialogViewTypes
        {
            Icons = 0x7029,
            List = 0x702b,
            Details = 0x702c,
            Thumbnails = 0x702d,
            Tiles = 0x702e
        }

        private const int WM_ENTERIDLE = 0x0121;
        private const int WM_COMMAND = 0x0111;

        public DialogViewTypes DialogViewType = DialogViewTypes.Thumbnails;
        public bool Enabled = false;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, string windowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public void WndProc(ref Message m)
        {
            // While a modal dialog idles, its owner gets WM_ENTERIDLE with the dialog's handle in LParam.
            if (!Enabled || m.Msg != WM_ENTERIDLE || Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;

            IntPtr view = FindWindowEx(m.LParam, IntPtr.Zero, "SHELLDLL_DefView", null);
            if (view != IntPtr.Zero)
            {
                SendMessage(view, WM_COMMAND, (IntPtr)(int)DialogViewType, IntPtr.Zero);
                Enabled = false;
            }
        }
    }
}
