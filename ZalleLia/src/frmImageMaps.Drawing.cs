/*
 * Runs the image-map editor's drawing surface. It syncs the picture-box context menu with the
 * current selection, draws live previews while a polygon, circle, rectangle or square is being
 * drawn, moves selected shapes by mouse drag or arrow keys, and draws the rubber-band selection
 * rectangle. It also handles zoom changes, clearing, deleting, pen editing, keyboard shortcuts,
 * tab switching and form closing. The handlers share form state: firstClickPoint as the drag
 * anchor, currPoint as the cursor in image units, rect_temp as the last preview rectangle, zoomVal
 * and sizeFactor as scale factors, the blocking_x/blocking_y clamp latches, and the selection held
 * in global.imap.selectedShapes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using System.Collections.Generic;
using SliderBarCore;

namespace ZalleLia
{
    public partial class frmImageMaps : System.Windows.Forms.Form
    {
        /// <summary>
        /// Refreshes visibility, enabled and checked state of the picture-box context menu and the
        /// matching menu-bar items from the current selection. Point items and the separator are
        /// hidden first, so they show only if something later turns them on. With no selection,
        /// shape-specific items are hidden and the Draw submenu is shown. With a selection, edit,
        /// rotate, shape-type and code-assignment items are shown and checked to match the
        /// selection.
        /// </summary>
        private void setContextMenu_picbox()
        {
            this.deletePointToolStripMenuItem.Visible = false;
            this.toolStripMenuItem1_InsertPoint.Visible = false;
            this.toolStripSeparator5.Visible = false;

            // Read once up front, because both the rotate visibility and the shape-type check
            // marks depend on it.
            shapeType_enum sType = global.imap.selectedShapes.getShapeType();

            // Paste is offered only while the clipboard list holds shapes; the separator comes
            // with it.
            if (copiedShapes.Count > 0)
            {
                this.pasteCtrlVToolStripMenuItem.Visible = true;
                this.toolStripSeparator5.Visible = true;
            }
            else
            {
                this.pasteCtrlVToolStripMenuItem.Visible = false;
            }

            if (global.imap.shapes.Count > 0)
            {
                enableSelectAll(true);
            }
            else
            {
                enableSelectAll(false);
            }

            if (global.imap.selectedShapes.Count == 0)
            {
                this.toolStripMenuItem_Rotate.Visible = false;
                this.toolStripMenuItem_ShapeType.Visible = false;
                this.shapeToolStripMenuItem.Enabled = false;
                this.toolStripMenuItem1_DeleteShape.Visible = false;
                this.assignToCodeToolStripMenuItem.Visible = false; 
                this.makeInactiveToolStripMenuItem.Visible = false;
                this.makeInactiveToolStripMenuItem2.Visible = false;
                this.copyCtrlCToolStripMenuItem.Visible = false;
                this.enableDelete(false);
                this.enableCopyButton(false);
                this.enableDelete(false);
                this.enableFormatPainterButton(false);

                drawToolStripMenuItem.Visible = true;
            }
            else
            {
                drawToolStripMenuItem.Visible = false;
                this.enableDelete(true);
                this.enableCopyButton(true);
                this.enableDelete(true);
                this.enableFormatPainterButton(true);

                this.toolStripSeparator5.Visible = true;
                this.copyCtrlCToolStripMenuItem.Visible = true;
                this.assignToCodeToolStripMenuItem.Visible = true;
                this.toolStripMenuItem_Rotate.Visible = true;
                this.rotateToolStripMenuItem.Visible = true;

                // Rotate stays visible only for shape types outside this list, such as polygon;
                // circles, rectangles, squares and "none" cannot be rotated from the menu.
                if (sType == shapeType_enum.cirle || sType == shapeType_enum.none ||
                    sType == shapeType_enum.rectangle || sType == shapeType_enum.square)
                {
                    this.toolStripMenuItem_Rotate.Visible = false;
                    this.rotateToolStripMenuItem.Visible = false;
                }

                this.toolStripMenuItem_ShapeType.Visible = true;
                this.shapeToolStripMenuItem.Enabled = true;
                this.toolStripMenuItem1_DeleteShape.Visible = true;

                // In results mode the two make-inactive toggles are hidden even when shapes are
                // selected.
                if (global.imap.isResultsMode)
                {
                    this.makeInactiveToolStripMenuItem.Visible = false;
                    this.makeInactiveToolStripMenuItem2.Visible = false;
                }
                else
                {
                    this.makeInactiveToolStripMenuItem.Visible = true;
                    this.makeInactiveToolStripMenuItem2.Visible = true;
                }

                this.setIsInActive();

                // All eight type checks are cleared first, so at most the pair for sType ends up
                // checked; a type of none leaves them all unchecked.
                this.toolStripMenuItem_ShapeType_Polygon.Checked = false;
                this.toolStripMenuItem1_ShapeType_Rectangle.Checked = false;
                this.toolStripMenuItem1_ShapeType_Circle.Checked = false;
                this.toolStripMenuItem1_ShapeType_Square.Checked = false;

                this.polygonToolStripMenuItem1.Checked = false;
                this.rectangleToolStripMenuItem1.Checked = false;
                this.squareToolStripMenuItem1.Checked = false;
                this.circleToolStripMenuItem1.Checked = false;

                // Select the current area type.
                if (sType == shapeType_enum.cirle)
                {
                    this.toolStripMenuItem1_ShapeType_Circle.Checked = true;
                    this.circleToolStripMenuItem1.Checked = true;
                }
                else if (sType == shapeType_enum.rectangle)
                {
                    this.toolStripMenuItem1_ShapeType_Rectangle.Checked = true;
                    this.rectangleToolStripMenuItem1.Checked = true;
                }
                else if (sType == shapeType_enum.square)
                {
                    this.toolStripMenuItem1_ShapeType_Square.Checked = true;
                    this.squareToolStripMenuItem1.Checked = true;
                }
                else if (sType == shapeType_enum.polygon)
                {
                    this.toolStripMenuItem_ShapeType_Polygon.Checked = true;
                    this.polygonToolStripMenuItem1.Checked = true;
                }

                // Walks both assign-to-code drop-downs in step by index, so the second menu must
                // hold at least as many items as the first. A pair is checked only when its Tag's
                // codeValue equals currShape's varCode.codeValue. Items with no Tag, or any item
                // when currShape is null, end unchecked.
                for (int i = 0; i < this.assignToCodeToolStripMenuItem.DropDownItems.Count; i++)
                {
                    ToolStripMenuItem item = (ToolStripMenuItem)this.assignToCodeToolStripMenuItem.DropDownItems[i];
                    ToolStripMenuItem item2 = (ToolStripMenuItem)this.assignToCodeToolStripMenuItem1.DropDownItems[i];

                    bool wasSet = false;
                    if (item.Tag != null)
                    {
                        snapVariableCode tag = (snapVariableCode)item.Tag;

                        if (currShape != null)
                        {
                            if (currShape.varCode.codeValue == tag.codeValue)
                            {
                                item.CheckState = CheckState.Checked;
                                item2.CheckState = CheckState.Checked;
                                wasSet = true;
                            }
                        }
                    }

                    if (wasSet == false)
                    {
                        item.CheckState = CheckState.Unchecked;
                        item2.CheckState = CheckState.Unchecked;
                    }
                }
            }
        }

        /// <summary>
        /// Probes whether a bitmap can be used by reading its size. A null bitmap, or any exception
        /// thrown while reading Width or Height, gives false.
        /// </summary>
        private bool testBitmap(Bitmap b)
        {
            try
            {
                if (b != null)
                {
                    int q = b.Width;
                    int w = b.Height;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Turns mouse movement into one of three actions: a drawing preview when a shape mode is
        /// active, a drag of the selected shapes, or a selection rectangle for a plain left-button
        /// drag. Screen pixels become image units by integer division by zoomVal; at 200% zoomVal
        /// is 2, so e.X = 151 gives currPoint.X = 75. Nothing is drawn unless the picture box has
        /// an image and the background bitmap passes testBitmap.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                Bitmap b = global.imap.getBackgroundBitmap(false);
                if (picBoxMain.Image != null && testBitmap(b))
                {
                    // Shows the (X,Y) grid cordinates of the picturebox
                    currPoint.X = (e.X / zoomVal);
                    currPoint.Y = (e.Y / zoomVal);
                    this.SetCoordsLabel("(" + currPoint.X.ToString() + "," + currPoint.Y.ToString() + ")");

                    Rectangle r = rect_temp;
                    bool isDrawing = false;
                    // Any shape mode other than none means the user is drawing, and drawing takes
                    // priority over moving.
                    if (shapeMode != shapeType_enum.none)
                    {
                        isDrawing = true;
                    }

                    bool isMovingShape = false;
                    // A drag counts as a move only with the left button down, at least one shape
                    // selected, a non-empty _shapesUnderPoint list, and Ctrl not held.
                    if (e.Button == MouseButtons.Left && global.imap.selectedShapes.Count > 0 &&
                        _shapesUnderPoint != null && _shapesUnderPoint.Count > 0 && !isCtrlOn)
                    {
                        isMovingShape = true;
                    }

                    if (isDrawing || isMovingShape)
                    {   
                        Graphics grap = BeginDrawMainWindow(shapeMode == shapeType_enum.none &&
                            e.Button == MouseButtons.Left, true);

                        if (isDrawing)
                        {
                            // The polygon preview follows the cursor with any button once at least
                            // one vertex is placed. Circle, rectangle and square previews update
                            // only while the left button is held.
                            if (cbPolygon.Checked && clickCount > 0) 
                            {
                                drawPolygon(grap, currPoint.X, currPoint.Y);
                            }
                            else if (cbCircle.Checked && e.Button == MouseButtons.Left)
                            {
                                drawCircle(grap, r, currPoint.X, currPoint.Y, new handleControl());
                            }
                            else if (cbRectangle.Checked && e.Button == MouseButtons.Left)
                            {
                                drawRectangle(grap, r, currPoint.X, currPoint.Y, new handleControl());
                            }
                            else if (cbSquare.Checked && e.Button == MouseButtons.Left)
                            {
                                drawSquare(grap, r, currPoint.X, currPoint.Y, new handleControl());
                            }
                        }
                        else if (isMovingShape)
                        {
                            // A move is skipped until the cursor leaves the anchor point after a
                            // mouse-down. If the mouse-down changed the selection, the drag must
                            // also be held with Shift or pass isRealMove, so a quick click that
                            // selects a shape does not nudge it.
                            if (currPoint != firstClickPoint && hasMouseDowned)
                            {
                                if(m_mouseDownChangedSelection == false || isShiftOn == true || isRealMove())
                                {
                                    // A history snapshot is taken once per drag, before the first
                                    // movement, so undo restores the positions from before the
                                    // drag; justMouseDowned is cleared so later frames do not add
                                    // more entries.
                                    if (justMouseDowned == true)
                                    {
                                        string msg = "Move Shape";
                                        if (global.imap.selectedShapes != null && global.imap.selectedShapes.Count > 1)
                                        {
                                            msg = "Move Shapes";
                                        }
                                       
                                        global.imap.history.addShapeColl(global.imap.selectedShapes,  msg);
                                        justMouseDowned = false;
                                    }
                                    moveShape(grap, currPoint);
                                }
                            }
                        }
                        EndDrawMainWindow(grap);
                    }
                    else
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            // The selection rectangle waits for isRealMove, so a short twitch
                            // during a click draws nothing.
                            if (isRealMove())
                            {
                                drawSelectionRec();
                            }
                        }
                    }
                }

                // Clears the one-shot flag whenever no mouse-down is active, so a stale flag
                // cannot trigger a history entry on a later drag.
                if (hasMouseDowned == false)
                {
                    justMouseDowned = false;
                }

            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        /// <summary>
        /// Draws one frame of the translucent selection rectangle. The picture-box image is copied
        /// once into _pixboxImageBackup. Each frame then shows a fresh copy of that backup, which
        /// erases the previous rectangle before the new one is drawn. Nothing is drawn while
        /// firstClickPoint is (0,0), because Point.IsEmpty is true at that point.
        /// </summary>
        private void drawSelectionRec()
        {
            if (firstClickPoint.IsEmpty == false)
            {
                if (_pixboxImageBackup == null)
                {
                    _pixboxImageBackup = new Bitmap(picBoxMain.Image);
                }

                // The replaced image is disposed only if this method created it. The first frame
                // swaps out the caller's own image, which is left alone.
                Image oldImage = picBoxMain.Image;
                picBoxMain.Image = (Image)new Bitmap((Image)_pixboxImageBackup);
                if (oldImage != null && oldImage == _selectionRecImage)
                {
                    oldImage.Dispose();
                }
                _selectionRecImage = picBoxMain.Image;

                Graphics grap = Graphics.FromImage(picBoxMain.Image);
                Color c = System.Drawing.Color.FromKnownColor(KnownColor.Highlight);
                Pen p = new Pen(new SolidBrush(c), (float)1);

                // Builds the rectangle from two opposite corners in any order: anchor (50,40) and
                // cursor (20,70) give x=20, y=40, w=30, h=30.
                int x = currPoint.X < firstClickPoint.X ? currPoint.X : firstClickPoint.X;
                int y = currPoint.Y < firstClickPoint.Y ? currPoint.Y : firstClickPoint.Y;
                int w = Math.Abs(currPoint.X - firstClickPoint.X);
                int h = Math.Abs(currPoint.Y - firstClickPoint.Y);

                _selectionRec = new Rectangle(x, y, w, h);
                grap.DrawRectangle(p, _selectionRec);

                // The fill reuses the system highlight colour at alpha 38 out of 255, so the image
                // stays visible through it.
                Color fillc = Color.FromArgb((int)(38), (int)c.R, (int)c.G, (int)c.B);
                grap.FillRectangle(new SolidBrush(fillc), _selectionRec);

                Rectangle cir = _selectionRec;
                // Inflate adds the amount to every side, so the repainted area grows by twice
                // (width+40) and (height+40). That also covers where a larger previous rectangle
                // was drawn.
                cir.Inflate(cir.Width + 40, cir.Height + 40);

                picBoxMain.Invalidate(cir);
                picBoxMain.Update();
            }
        }

        // The last frame image created by drawSelectionRec, so only that one is disposed.
        private Image _selectionRecImage = null;

        /// <summary>
        /// Tells a deliberate drag from the jitter of a click. The result is false only when under
        /// 200 ms have passed since _mouseDownTime and the cursor is under 20 image units from the
        /// anchor on both axes. For example, 150 ms with offsets (5,3) gives false, while 150 ms
        /// with an X offset of 25, or any offset after 300 ms, gives true.
        /// </summary>
        private bool isRealMove()
        {
            bool result = true;
            DateTime _mouseUpTime = DateTime.Now;
            TimeSpan ts = _mouseUpTime.Subtract(_mouseDownTime);

            int difX = Math.Abs(currPoint.X - firstClickPoint.X);
            int difY = Math.Abs(currPoint.Y - firstClickPoint.Y);

            if (ts.TotalMilliseconds < 200 &&
                difX < 20 && 
                difY < 20)
            {
                result = false;
            }

            return result;
        }

        #region Draw SHapes      ***************************************************

        /// <summary>
        /// Moves every selected shape by a delta given in screen units. The delta is scaled by
        /// sizeFactor, then divided by zoomVal with integer division. Each shape is marked
        /// modified, and the form records unsaved changes. Arrow-key nudges call this directly with
        /// a null Graphics.
        /// </summary>
        private void moveShape(Graphics grap, int xdif, int ydif)
        {
            isMoving = true;
            int xdifOrig = xdif;
            int ydifOrig = ydif;

            xdif = convert.round(xdif * sizeFactor);
            ydif = convert.round(ydif * sizeFactor);
            // zoomVal is integral, so this divides as integers before rounding: at zoom 4 a delta
            // of 3 becomes 0 here.
            xdif = convert.round(xdif / zoomVal);
            ydif = convert.round(ydif / zoomVal);

            // A non-zero request never shrinks to no movement: a delta that scaled to 0 is forced
            // to 1 or -1 in its original direction, so the 3 at zoom 4 still moves one unit.
            if (xdif == 0 && xdifOrig > 0)
            {
                xdif = 1;
            }
            else if (xdif == 0 && xdifOrig < 0)
            {
                xdif = -1;
            }

            if (ydif == 0 && ydifOrig > 0)
            {
                ydif = 1;
            }
            else if(ydif == 0 && ydifOrig < 0)
            {
                ydif = -1;
            }

            for (int i = 0; i < global.imap.selectedShapes.Count; i++)
            {
                global.imap.selectedShapes[i].move(zoomVal, grap, xdif, ydif, imgBounds);
                global.imap.selectedShapes[i].isModified = true;
                global.imap.isModified = true;
                m_IsUnsavedChanges = true;
            }
            // Forces an immediate full repaint so the moved shapes show at once.
            picBoxMain.Invalidate(); picBoxMain.Update();
        }

        /// <summary> Moves selected shape by the point (currPoint). </summary>
        /// <param name="grap"></param>
        /// <param name="currPoint"></param>
        private void moveShape(Graphics grap, Point currPoint)
        {
            // Converts the cursor's offset from the anchor, in image units, back to the
            // screen-unit delta the overload above expects. It divides by sizeFactor, truncating,
            // and multiplies by zoomVal, which the overload then reverses. With sizeFactor 1 and
            // zoom 2, an offset of 7 becomes 14 and comes back as 7. A zero offset on both axes
            // moves nothing.
            int xdif = currPoint.X - firstClickPoint.X;
            xdif = (int)(xdif / sizeFactor);
            int ydif = currPoint.Y - firstClickPoint.Y;
            ydif = (int)(ydif / sizeFactor);

            if (xdif != 0 || ydif != 0)
            {
                moveShape(grap, xdif * zoomVal, ydif * zoomVal);
            }          
        }

        /// <summary>
        /// Draws the in-progress polygon plus a rubber-band line from the anchor to the cursor, and
        /// records the cursor as currPoint. Only the region along the new line is invalidated.
        /// </summary>
        private void drawPolygon(Graphics grap, int x, int y)
        {
            Point p = new Point(x, y);
            currPoint = p;

            Point last = new Point();
            last = new Point(0, 0);

            polygon_temp.draw(grap, zoomVal, imgBounds);

            grap.DrawLine(global.myPen,
                          firstClickPoint.X,
                          firstClickPoint.Y,
                          p.X,
                          p.Y);

            Region r = getRegionByLine(firstClickPoint, last, p);
            picBoxMain.Invalidate(r);

            last = p;
        }

        /// <summary>
        /// Draws the circle preview inside a square box anchored at firstClickPoint and stretched
        /// toward the cursor. A SizeNS handle cursor keeps the previous width and a SizeWE cursor
        /// keeps the previous height; otherwise both come from the cursor. Dragging left or up
        /// shifts the anchor so the box keeps a positive size. The side is the larger of |width|
        /// and |height|.
        /// </summary>
        private void drawCircle(Graphics grap, Rectangle lastRect, int x, int y, handleControl hand)
        {
            int width = lastRect.Width;
            int height = lastRect.Height;
            Point pPrime = firstClickPoint;

            if (hand.Cursor != Cursors.SizeNS)
            {
                width = x - firstClickPoint.X;
                if (width < 0)
                {
                    // Compares against the height still taken from lastRect, because the new
                    // height is computed afterwards. With anchor (100,100), cursor (80,130) and
                    // lastRect height 20: width = -20, the heights are equal, so X becomes 80.
                    // Height is then 30 and the side is 30, giving box (80,100,30,30).
                    if (Math.Abs(height) > Math.Abs(width))
                    {
                        firstClickPoint.X -= Math.Abs(height);
                    }
                    else
                    {
                        firstClickPoint.X += width;
                    }
                }
            }

            if (hand.Cursor != Cursors.SizeWE)
            {
                height = y - firstClickPoint.Y;
                if (height < 0)
                {
                    if (Math.Abs(width) > Math.Abs(height))
                    {
                        firstClickPoint.Y -= Math.Abs(width);
                    }
                    else
                    {
                        firstClickPoint.Y += height;
                    }
                }
            }

            width = Math.Abs(width);
            height = Math.Abs(height);
            width = width > height ? width : height;
            height = width;

            Size s = new Size(width, height);
            rect_temp = new Rectangle(firstClickPoint, s);
            // Clamped to the image with isSquare true, so a clamp that shortens one side shrinks
            // the other to match.
            rect_temp = checkRectInBounds(rect_temp, lastRect, true);

            grap.DrawEllipse(global.myPen, rect_temp);

            // lastRect is scaled to screen units and inflated by 100·zoom² plus its own scaled
            // size on each side, so both the old and the new outline are repainted. At zoom 1, box
            // (80,100,30,30) grows by 130 per side to (-50,-30,290,290).
            lastRect.X *= zoomVal;
            lastRect.Y *= zoomVal;
            lastRect.Inflate((100 * zoomVal * zoomVal) + (lastRect.Width * zoomVal), (100 * zoomVal * zoomVal) + (lastRect.Height * zoomVal));
            picBoxMain.Invalidate(lastRect);
            // The anchor is restored, because the left/up shifts above apply only to this frame's
            // box and the next frame must start from the original click.
            firstClickPoint = pPrime;
        }

        /// <summary>
        /// Clamps a preview box to imgBounds, fixing at most one edge per call in the order left,
        /// top, right, bottom. For non-rectangle modes, a left or right hit pins Y to the previous
        /// frame and sets blocking_x, and a top or bottom hit pins X and sets blocking_y. A set
        /// latch stops the check for the other axis's minimum edge until a frame that breaks no
        /// edge clears both latches. Rectangle mode changes only the offending edge and never sets
        /// a latch.
        /// </summary>
        private Rectangle checkRectInBounds(Rectangle rec, Rectangle lastRect, bool isSquare)
        {
            int xMin = imgBounds.X - rec.X;
            int yMin = imgBounds.Y - rec.Y;

            bool isXMinBad = false;
            bool isYMinBad = false;

            if (xMin > 0)
            {
                isXMinBad = true;
            }
            if (yMin > 0)
            {
                isYMinBad = true;
            }

            if (isXMinBad && blocking_y == false)
            {
                rec.X = imgBounds.X;
                if (shapeMode != shapeType_enum.rectangle)
                {
                    rec.Y = lastRect.Y;
                    blocking_x = true;
                }
                rec.Width = lastRect.Width;
            }
            else if (isYMinBad && blocking_x == false)
            {
                rec.Y = imgBounds.Y;
                rec.Height = lastRect.Height;
                if (shapeMode != shapeType_enum.rectangle)
                {
                    rec.X = lastRect.X;
                    blocking_y = true;
                }
            }
            else if (rec.Right > imgBounds.Right)
            {
                // The right-edge width is measured from the anchor, not from rec.X. With imgBounds
                // (0,0,500,400), anchor X 450 and box (450,100,80,80), the width becomes 50, and a
                // square then has its height cut to 50.
                rec.Width = imgBounds.Right - firstClickPoint.X;
                if (shapeMode != shapeType_enum.rectangle)
                {
                    rec.Y = lastRect.Y;
                    blocking_x = true;
                }
            }
            else if (rec.Bottom > imgBounds.Bottom)
            {
                rec.Height = imgBounds.Bottom - firstClickPoint.Y;

                if (shapeMode != shapeType_enum.rectangle)
                {
                    rec.X = lastRect.X;
                    blocking_y = true;
                }
            }
            else
            {
                blocking_y = false;
                blocking_x = false;
            }

            // A square is made by shrinking the longer side to the shorter one, never by growing.
            if (isSquare)
            {
                if (rec.Width < rec.Height)
                {
                    rec.Height = rec.Width;
                }
                if (rec.Height < rec.Width)
                {
                    rec.Width = rec.Height;
                }
            }

            return rec;
        }

        /// <summary>
        /// Draws the square preview. Unlike the circle, both sides always come from the cursor and
        /// the handle cursor is ignored. The vertical shift is applied before the horizontal one,
        /// each using the other axis's raw offset. Anchor (100,100) and cursor (70,80) give width
        /// -30 and height -20, so Y becomes 70, X becomes 70, and the box is (70,70,30,30).
        /// </summary>
        private void drawSquare(Graphics grap, Rectangle lastRect, int x, int y, handleControl hand)
        {
            int width = x - firstClickPoint.X;
            int height = y - firstClickPoint.Y;
            Point pPrime = firstClickPoint;

            if (height < 0)
            {
                if (Math.Abs(width) > Math.Abs(height))
                {
                    firstClickPoint.Y -= Math.Abs(width);
                }
                else
                {
                    firstClickPoint.Y += height;
                }
            }
            if (width < 0)
            {
                if (Math.Abs(height) > Math.Abs(width))
                {
                    firstClickPoint.X -= Math.Abs(height);
                }
                else
                {
                    firstClickPoint.X += width;
                }
            }
            height = Math.Abs(height);
            width = Math.Abs(width);
            width = width > height ? width : height;
            height = width;

            Size s = new Size(width, height);
            rect_temp = new Rectangle(firstClickPoint, s);
            rect_temp = checkRectInBounds(rect_temp, lastRect, true);
            grap.DrawRectangle(global.myPen, rect_temp);

            lastRect.X *= zoomVal;
            lastRect.Y *= zoomVal;
            lastRect.Inflate((100 * zoomVal * zoomVal) + (lastRect.Width * zoomVal), (100 * zoomVal * zoomVal) + (lastRect.Height * zoomVal));
            picBoxMain.Invalidate(lastRect);
            firstClickPoint = pPrime;
        }

        /// <summary>
        /// Draws the rectangle preview with independent width and height and no squaring. A handle
        /// cursor of SizeNS or SizeWE freezes the matching dimension at the previous frame's size.
        /// With anchor (100,100) and cursor (60,130), the origin becomes (60,100) and the size
        /// 40x30.
        /// </summary>
        private void drawRectangle(Graphics grap, Rectangle lastRect, int x, int y, handleControl hand)
        {
            int width = lastRect.Width;
            int height = lastRect.Height;
            Point pPrime = firstClickPoint;

            if (hand.Cursor != Cursors.SizeNS)
            {
                width = x - firstClickPoint.X;
                if (width < 0)
                {
                    firstClickPoint.X += width;
                }
                width = Math.Abs(width);
            }

            if (hand.Cursor != Cursors.SizeWE)
            {
                height = y - firstClickPoint.Y;
                if (height < 0)
                {
                    firstClickPoint.Y += height;
                }
                height = Math.Abs(height);
            }

            Size s = new Size(width, height);
            rect_temp = new Rectangle(firstClickPoint, s);
            rect_temp = checkRectInBounds(rect_temp, lastRect, false);

            grap.DrawRectangle(global.myPen, rect_temp);

            lastRect.X *= zoomVal;
            lastRect.Y *= zoomVal;
            lastRect.Inflate((100 * zoomVal * zoomVal) + (lastRect.Width * zoomVal), (100 * zoomVal * zoomVal) + (lastRect.Height * zoomVal));
            picBoxMain.Invalidate(lastRect);
            firstClickPoint = pPrime;
        }

        #endregion            *******************************************************

        /// <summary>
        /// Removes every shape. Each shape's handle controls are disposed before the lists are
        /// emptied, and the drawing state (points, rect_temp, clickCount, anchor) is reset so no
        /// half-drawn shape survives. This handler adds no history entry.
        /// </summary>
        private void cmdClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                for (int j = 0; j < global.imap.shapes.Count; j++)
                {
                    IShape s = global.imap.shapes[j];
                    this.deleteHandles(ref s);
                }
                global.imap.selectedShapes.Clear();
                currShape = null;
                global.imap.shapes.Clear();
                points = new List<Point>();

                rect_temp = new Rectangle();
                clickCount = 0;
                firstClickPoint = new Point(0, 0);
                redrawBox();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        /// <summary>
        /// Applies a zoom from text such as "200%". The last character is dropped and the number is
        /// divided by 100 as an integer, so "200%" gives 2 and "150%" gives 1. The picture box is
        /// resized to the image size times the zoom, and handles are repositioned. If shapes are
        /// selected, the view scrolls to the first selected shape.
        /// </summary>
        private void cmbZoom_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (picBoxMain.Image != null)
                {
                    this.setRedraw(false);

                    picBoxMain.SuspendLayout();
                    string val = cmbZoom.Text.Substring(0, cmbZoom.Text.Length - 1);
                    zoomVal = Convert.ToInt32(val) / 100;
                    picBoxMain.Width = picBoxMain.Image.Width * zoomVal;
                    picBoxMain.Height = picBoxMain.Image.Height * zoomVal;

                    // sizeFactor is set to 1 only while positionAllHandles runs, then restored, so
                    // handle placement ignores it during this pass.
                    float tempFactor = sizeFactor;
                    sizeFactor = 1;
                    this.positionAllHandles();
                    sizeFactor = tempFactor;

                    prevCmbZoomIndex = cmbZoom.SelectedIndex;
                    redrawBox();

                    if (global.imap.selectedShapes.Count > 0)
                    {
                        panel1.SuspendLayout();
                        panel1.ScrollControlIntoView(mark2);

                        currShape = global.imap.selectedShapes[0];
                        // Centres mark1 on the first selected shape, in screen units, offset by
                        // half the unscaled image size. A shape box of (40,20,60,30) at zoom 2 on
                        // a 400x300 image gives Left = 80+60+200 = 340 and Top = 40+30+150 = 220.
                        mark1.Left = (currShape.containingRectangle.X * zoomVal) + ((currShape.containingRectangle.Width * zoomVal) / 2) + (picBoxMain.Image.Width / 2);
                        mark1.Top = (currShape.containingRectangle.Y * zoomVal) + ((currShape.containingRectangle.Height * zoomVal) / 2) + (picBoxMain.Image.Height / 2);

                        panel1.ScrollControlIntoView(mark1);
                        panel1.ResumeLayout();
                    }

                    lastZoomVal = zoomVal;

                    picBoxMain.ResumeLayout();
                    this.setRedraw(true);
                }

                // Returns focus to tabControlTop, whose key handlers carry the editor's shortcuts.
                this.tabControlTop.Focus();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void positionAllHandles()
        {
            for (int i = 0; i < global.imap.shapes.Count; i++)
            {
                this.positionHandle(global.imap.shapes[i]);
            }
        }

        private void tabControl_subimages_Selected(object sender, TabControlEventArgs e)
        {
        }

        private void enableReplaceImage(bool enable)
        {
            this.replaceImageToolStripMenuItem.Enabled = enable;
        }

        /// <summary>
        /// Asks for confirmation only when there are unsaved changes, debug mode is off and the app
        /// runs stand-alone; answering No cancels the close. Otherwise the image is detached, every
        /// shape's handle controls are disposed, the selection is cleared, and the temporary files
        /// and folder path are released, with redrawing suspended during the teardown.
        /// </summary>
        private void frmImageMaps_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                bool shouldCancel = false;

                if (global.imap != null)
                {
                    if (m_IsUnsavedChanges && !global.appSett.debug_mode && global.isStandAloneMode)
                    {
                        shouldCancel = !global.msgBox_YesNo("Your unsaved changes will be lost.\nAre you sure you would like to continue?");
                    }

                    if (shouldCancel)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        picBoxMain.Image = null;
                        setRedraw(false);

                        for (int j = 0; j < global.imap.shapes.Count; j++)
                        {
                                IShape s = global.imap.shapes[j];
                                this.deleteHandles(ref s);
                                s.handles.Clear();
                        }

                        global.imap.selectedShapes.Clear();
                        global.imap.deleteTmpFiles();

                        global.imap.tempFolderPath = null;
                        setRedraw(true);
                    }
                }
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #region Points and Cords

        private void cmdSaveArea_Click(object sender, System.EventArgs e)
        {
            _ = global.imap.shapes.Count;
        }

        /// <summary>
        /// Clears the coordinate read-out once the pointer is over the panel rather than the
        /// picture. The two enter handlers below do the same for the form and the main layout
        /// panel.
        /// </summary>
        private void panel1_MouseEnter(object sender, System.EventArgs e)
        {
            this.SetCoordsLabel("");
        }

        #endregion


        #region Events                      *******************************


        private void frmImageMaps_MouseEnter(object sender, System.EventArgs e)
        {
            this.SetCoordsLabel("");
        }

        private void tableLayoutPanel_Main_MouseEnter(object sender, System.EventArgs e)
        {
            this.SetCoordsLabel("");
        }

        #endregion

        /// <summary>
        /// Lets the user change the selection's pen. The history snapshot is added before the
        /// dialog opens, so it is recorded even when the dialog is cancelled. global.myPen is
        /// seeded from the selection before the dialog is built. On OK, the chosen pen is applied
        /// to the selected shapes and becomes the drawing pen. The dialog is disposed on every
        /// outcome.
        /// </summary>
        private void editPen()
        {
            global.imap.history.addShapeColl(global.imap.selectedShapes);

            global.myPen = global.imap.selectedShapes.getPen();
            frmPen frm = new frmPen(this);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                global.myPen = frm.pen;
                global.imap.selectedShapes.setPen(frm.pen);
                redrawBox();

                if(polygon_temp != null)
                {
                    // The in-progress polygon gets its own Pen built from the new colour and
                    // width, so its preview matches later strokes.
                    polygon_temp.pen = new Pen(global.myPen.Color, global.myPen.Width);
                }
            }
            frm.Dispose();
        }

        private void penToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                editPen();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        /// <summary>
        /// Disposes each handle control of a shape and empties its handle list; a null list is
        /// skipped. The shape itself stays in its collections.
        /// </summary>
        private void deleteHandles(ref IShape s)
        {
            if (s.handles != null)
            {
                for (int i = 0; i < s.handles.Count; i++)
                {
                    handleControl h = s.handles[i];
                    h.Dispose();
                }
                s.handles.Clear();
            }
        }

        /// <summary>
        /// Removes a shape from the shape list and the selection after disposing its handles. If it
        /// was the current shape, currShape moves to the first remaining selected shape, or null.
        /// </summary>
        private void deleteShape(IShape shape)
        {
            deleteHandles(ref shape);
            global.imap.shapes.Remove(shape);
            global.imap.selectedShapes.Remove(shape);

            if (currShape == shape)
            {
                currShape = null;
                if (global.imap.selectedShapes.Count > 0)
                {
                    currShape = global.imap.selectedShapes[0];
                }
            }
        }

        /// <summary>
        /// Deletes the whole selection after a confirmation, which is skipped while Shift is held.
        /// The history snapshot is taken before removal, so undo can restore the shapes.
        /// Afterwards, variable assignments are recomputed from the remaining shapes and the
        /// toolbar state is refreshed.
        /// </summary>
        private void deleteShapes()
        {
            string msg = "Are you sure you would like to delete this shape?";
            if (global.imap.selectedShapes.Count > 1)
            {
                msg = "Are you sure you would like to delete these shapes?";
            }

            if (isShiftOn || global.msgBox_YesNo(msg))
            {
                global.imap.history.addShapeColl(global.imap.selectedShapes, "Delete Shape(s)");

                // Always removes index 0, because deleteShape takes each shape out of
                // selectedShapes and the list shrinks until empty.
                while (global.imap.selectedShapes.Count > 0)
                {
                    deleteShape(global.imap.selectedShapes[0]);
                }

                global.imap.currVariable.setVarAssignments(global.imap.shapes);
                setFilterButtons();

                int count = global.imap.shapes.Count;

                // This is always 0 here, since the loop empties the selection, so delete, copy and
                // the shape menu end up disabled. The format painter stays enabled only when more
                // than one shape remains.
                int selectedCount = global.imap.selectedShapes.Count;

                this.enableFormatPainterButton(count > 1 ? true : false);

                if (count < 1)
                {
                    picBoxMain.Cursor = Cursors.Default;
                }
                this.enableDelete(selectedCount > 0 ? true : false);
                this.enableCopyButton(selectedCount > 0 ? true : false);
                this.shapeToolStripMenuItem.Enabled = selectedCount > 0 ? true : false;

                this.redrawBox();
                UpdateAssignedCodeDisplay();

            }
        }

        /// <summary>
        /// Keyboard handling for the main tab. Ctrl and Shift presses set the modifier flags that
        /// tabControlTop_KeyUp clears. Delete removes the selection. Arrow keys nudge the selection
        /// by 10 screen units, or by 1 with Ctrl, after storing first coordinates and a history
        /// entry. Ctrl+Z/Y/C/V/A and F12 run undo, redo, copy, paste, select-all and
        /// save-settings-as.
        /// </summary>
        private void tabControlTop_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                if (this.tabControlTop.SelectedTab == this.tabPageMain)
                {
                    if (e.KeyCode == Keys.ControlKey)
                    {
                        isCtrlOn = true;
                    }
                    if (e.Shift)
                    {
                        isShiftOn = true;
                    }
                    if (e.KeyCode == Keys.Delete && global.imap.selectedShapes.Count > 0)
                    {
                        deleteShapes();
                    }
                    else if (global.imap.selectedShapes.Count > 0)
                    {
                        if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                        {
                            global.imap.selectedShapes.setFirstCoords();

                            // The step passes through moveShape's scaling: Right at zoom 1 with
                            // sizeFactor 1 moves 10 units, and Ctrl+Right at zoom 2 becomes 1/2 =
                            // 0, which is forced to 1.
                            int mag = 10;
                            bool valid = true;

                            if (e.Control)
                            {
                                mag = 1;
                            }

                            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                            {
                                global.imap.history.addShapeColl(global.imap.selectedShapes, "Move Shape(s)");
                            }

                            if (e.KeyCode == Keys.Left)
                            {
                                moveShape(null, -mag, 0); // move left       
                            }
                            else if (e.KeyCode == Keys.Right)
                            {
                                moveShape(null, mag, 0);  // move right          
                            }
                            else if (e.KeyCode == Keys.Up)
                            {
                                moveShape(null, 0, -mag); // move up       
                            }
                            else if (e.KeyCode == Keys.Down)
                            {
                                moveShape(null, 0, mag);  // move down     
                            }
                            else
                            {
                                valid = false;
                            }

                            // Handles are repositioned and the selection redrawn with repainting
                            // suspended, then the box is redrawn once.
                            this.setRedraw(false);
                            this.positionSelHandles();
                            global.imap.selectedShapes.setSelection(true, true);
                            this.setRedraw(true);
                            this.redrawBox();
                        }
                    }

                    if (e.KeyCode == Keys.Z && e.Control)
                    {
                        undo();
                    }
                    else if (e.KeyCode == Keys.Y && e.Control)
                    {
                        redo();
                    }
                    else if (e.KeyCode == Keys.C && e.Control)
                    {
                        copy();
                    }
                    else if (e.KeyCode == Keys.V && e.Control)
                    {
                        paste(false);
                    }
                    else if (e.KeyCode == Keys.A && e.Control)
                    {
                        selectAll();
                    }
                    else if (e.KeyCode == Keys.F12)
                    {
                        saveSettingsAs();
                    }
                }
            
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        /// <summary>
        /// Selects every shape with repainting suspended, then repaints once. Delete, filter and
        /// copy controls are enabled only if the resulting selection is non-empty; they are never
        /// disabled here.
        /// </summary>
        public void selectAll()
        {
            this.setRedraw(false);

            foreach (IShape s in global.imap.shapes)
            {
                selectShape(s, false, false);
            }

            setRedraw(true);
            picBoxMain.Update();

            if (global.imap.selectedShapes.Count > 0)
            {
                enableDelete(true);
                enableFiltersToolbar(true);
                enableCopyButton(true);
            }

            UpdateAssignedCodeDisplay();
        }

        /// <summary>
        /// Repaints the picture box at most once per tick, and only when needRedraw is set. The
        /// flag is cleared after the repaint.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                if (needRedraw)
                {
                    picBoxMain.Invalidate();
                    picBoxMain.Update();
                    needRedraw = false;
                }
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        /// <summary>
        /// Marks every key as handled while the tab control itself has focus, so the control's
        /// default key processing is skipped; PreviewKeyDown has already acted on the key.
        /// </summary>
        private void tabControlTop_KeyDown(object sender, KeyEventArgs e)
        {
            if (tabControlTop.Focused)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Releasing Ctrl clears both modifier flags and sets isMultiSelectClick. Releasing Shift
        /// clears only the Shift flag.
        /// </summary>
        private void tabControlTop_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
            {
                isCtrlOn = false;
                isShiftOn = false;
                isMultiSelectClick = true;
            }
            else if (e.KeyCode == Keys.ShiftKey)
            {
                isShiftOn = false;
            }
        }

        /// <summary>
        /// Going from the main tab, or from no earlier tab, to the preview tab with unsaved
        /// modifications rebuilds the sub-images and saves the shapes first, under a wait cursor.
        /// On the preview tab the File, Tools, Edit and Shape menus are disabled. Back on the other
        /// tab they are re-enabled, the Shape menu only while shapes are selected, and the box is
        /// redrawn. lastTab records the tab for the next change.
        /// </summary>
        private void tabControlTop_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (lastTab == null || lastTab == tabPageMain)
                {
                    if (tabControlTop.SelectedTab == tabPagePreview)
                    {
                        if (global.imap.isModified)
                        {
                            this.Cursor = Cursors.WaitCursor;
                            updateSubImages();

                            global.imap.shapes.save();
                            this.Cursor = Cursors.Default;
                        }
                    }
                }
                if (tabControlTop.SelectedTab == tabPagePreview)
                {
                    updatePreview();

                    fileToolStripMenuItem.Enabled = false;
                    toolsToolStripMenuItem.Enabled = false;
                    editToolStripMenuItem.Enabled = false;
                    shapeToolStripMenuItem.Enabled = false;
                }
                else
                {
                    fileToolStripMenuItem.Enabled = true;
                    toolsToolStripMenuItem.Enabled = true;
                    editToolStripMenuItem.Enabled = true;
                    if (global.imap.selectedShapes.Count > 0)
                    {
                        shapeToolStripMenuItem.Enabled = true;
                    }

                    redrawBox();
                }

                lastTab = tabControlTop.SelectedTab;
            }
            catch (Exception exc)
            {
                // The cursor is reset before the exception is reported, so a failure during the
                // save does not leave the wait cursor showing.
                this.Cursor = System.Windows.Forms.Cursors.Default;
                global.handleException(exc);
            }
        }

        /// <summary>
        /// The four menu handlers below forward to the matching checkbox handlers, so menu and
        /// toolbar share one code path.
        /// </summary>
        private void polygonToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.cbPolygon_Click(sender, e);
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void rectangleToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.cbRectangle_CheckedChanged(sender, e);
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void squareToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.cbSquare_CheckedChanged(sender, e);
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void circleToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.cbCircle_CheckedChanged(sender, e);
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                frmHelpAbout frm = new frmHelpAbout();
                frm.ShowDialog();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        /// <summary>
        /// The Draw submenu handlers below switch the drawing mode directly through setShapeMode,
        /// one shape type each.
        /// </summary>
        private void toolStripMenuItem_Draw_Polygon_Click(object sender, EventArgs e)
        {
            try
            {
                setShapeMode(shapeType_enum.polygon);
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void toolStripMenuItem_Draw_Circle_Click(object sender, EventArgs e)
        {
            try
            {
                setShapeMode(shapeType_enum.cirle);
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void toolStripMenuItem_Draw_Rectangle_Click(object sender, EventArgs e)
        {
            try
            {
                setShapeMode(shapeType_enum.rectangle);
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void toolStripMenuItem_Draw_Square_Click(object sender, EventArgs e)
        {
            try
            {
                setShapeMode(shapeType_enum.square);
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }
    }
}
