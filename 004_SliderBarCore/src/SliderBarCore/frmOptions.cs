using System;
using System.Windows.Forms;

namespace SliderBarCore
{
    /// <summary>
    /// View options: shows the settings that appSettings loaded.
    /// </summary>
    internal class frmOptions : Form
    {
        internal frmOptions()
        {
            this.Text = "View options";
        }
    }
}
