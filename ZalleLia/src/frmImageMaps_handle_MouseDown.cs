/*
 * When a mouse button goes down on a shape handle, outside polygon drawing and without Ctrl, the
 * handle becomes current and captures the mouse, the selection shrinks to the handle's shape, and
 * offsets plus an anchor in firstClickPoint are stored for handle_MouseMove to reshape it. The
 * handle context menu is set up for every press.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ZalleLia
{
    public partial class frmImageMaps : Form
    {
        private void handle_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                isResizing = false;

                if (!cbPolygon.Checked && !isCtrlOn)
                { 
                    this.justMouseDowned = true;

                    this.SuspendLayout();

                    this.isHandleSelected = true;
                    this.currHandle = (handleControl)sender;
                    this.currHandle.Capture = true;

                    this.currShape = this.currHandle.ownerShape;
                    this.toggleHandlesExceptCurrShape();
                    this.isMultiSelectClick = false;

                    this.xHandOffset = currHandle.getXoffset(this.zoomVal);
                    this.yHandOffset = currHandle.getYoffset(this.zoomVal);
                     

                    if (currShape is polygon)
                    {
                        // For polygons the anchor is the press position inside the handle, in
                        // image units, minus the handle offsets; moveHandlePoly subtracts it from
                        // each pointer point.
                        firstClickPoint = new Point((e.X / zoomVal), (e.Y / zoomVal));

                        firstClickPoint.X -= this.xHandOffset;
                        firstClickPoint.Y -= this.yHandOffset;
                    }
                    else if (currShape is rectangle)
                    {
                        // Rectangles and circles take the press position inside the handle out of
                        // the offsets, which handle_MouseMove adds to the pointer point, and
                        // anchor at the point opposite the grabbed handle.
                        xHandOffset -= e.X / zoomVal;
                        yHandOffset -= e.Y / zoomVal;

                        rectangle rect = (rectangle)currShape;
                        firstClickPoint = rect.getOppositePoint(currHandle.handleIndex);

                    }
                    else if (currShape is circle)
                    {
                        xHandOffset -= e.X / zoomVal;
                        yHandOffset -= e.Y / zoomVal;

                        circle circ = (circle)currShape;
                        firstClickPoint = circ.getOppositePoint(currHandle.handleIndex);

                    }
                }

                setContextMenu_handle();
            }
            catch (Exception ex) { @global.msgBox_error(ex.Message); }
        }
    }


}
