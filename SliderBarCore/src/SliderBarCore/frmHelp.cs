using System;
using System.Windows.Forms;

namespace SliderBarCore
{
    /// <summary>
    /// The help window: shows the help page in a browser control, at the anchor it is given.
    /// Its place and size are kept in global.helpRec for the next opening.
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
            this.Width = 640;
            this.Height = 560;
            this.Load += new EventHandler(frmHelp_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(frmHelp_Closing);
        }

        public void gotoUrl(string url, string anchor)
        {
            browser.Navigate(anchor == null ? url : url + "#" + anchor);
        }

        private void frmHelp_Load(object sender, EventArgs e)
        {
            if (global.helpRec.isSet)
            {
                Left = global.helpRec.left;
                Top = global.helpRec.top;
                Width = global.helpRec.width;
                Height = global.helpRec.height;
            }
        }

        private void frmHelp_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            global.helpRec.left = Left;
            global.helpRec.top = Top;
            global.helpRec.width = Width;
            global.helpRec.height = Height;
            global.helpRec.isSet = true;
        }
    }
}
