using System;
using System.Windows.Forms;
using System.Drawing;

namespace ZalleLia
{
    public partial class frmImageMaps : Form
    {
        private void handle_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // A right click opens the handle's context menu, and Windows raises no click for
                // it; Mono does, and the click would hide the menu's point items again.
                if (e.Button == MouseButtons.Right) return;
                // The click point is taken from the handle's centre, not the mouse position, so a
                // polygon point lands exactly on an existing handle; dividing by zoomVal maps
                // screen pixels back to image coordinates.
                handleControl handle = (handleControl)sender; int x = (handle.Location.X + handle.Width / 2) / zoomVal;
                int y = (handle.Location.Y + handle.Height / 2) / zoomVal;
                Point newPoint = new Point(x, y);
                clickCount++;
                buildShape(e, newPoint, true);
                // Stored after buildShape so the next segment or history entry starts from this
                // point.
                firstClickPoint = newPoint;
            }
            catch (Exception ex) { @global.msgBox_error(ex.Message); }
        } 

       
    }


}
