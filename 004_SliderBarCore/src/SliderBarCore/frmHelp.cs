using System;
using System.Windows.Forms;

namespace SliderBarCore
{
    /// <summary>
    /// The help window: shows the help page in a browser control, at the anchor it is given.
    /// </summary>
    public class frmHelp : Form
    {
        private WebBrowser browser;

        public frmHelp()
        {
            browser = new WebBrowser();
            browser.Dock = DockStyle.Fill;
            this.Controls.Add(browser);
            this.Text = "Help";
        }

        public void gotoUrl(string url, string anchor)
        {
            browser.Navigate(anchor == null ? url : url + "#" + anchor);
        }
    }
}
