using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// The main picture box. The form stretches the map image to the zoom size, and this box
    /// draws the enlarged pixels as sharp squares instead of smoothing them, so shapes can be
    /// placed pixel by pixel.
    /// </summary>
    public class myPicBox : PictureBox
    {
        public myPicBox(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            pe.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            // Samples pixel centres, so the first row and column are not cut to half a pixel.
            pe.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
            base.OnPaint(pe);
        }
    }
}
