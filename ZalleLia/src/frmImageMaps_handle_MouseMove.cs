/*
 * Drives mouse editing of image-map shapes on the main picture box. A press selects the smallest
 * shape under the pointer or prepares a drag, clicks add polygon points or close a polygon, and a
 * release builds a rectangle or circle or finishes a rubber-band selection. Dragging a handle
 * reshapes the current shape. Pointer pixels are divided by the integer zoomVal to get image
 * coordinates. The handlers share form state (clickCount, firstClickPoint, currShape, rect_temp,
 * polygon_temp, the global selection), so a press must precede its moves and release; setRedraw
 * suspends painting around selection changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace ZalleLia
{
    public partial class frmImageMaps : Form
    {
        /// <summary>
        /// Moves the handle controls of every selected shape to where the shape now lies, as
        /// picBoxMain_MouseUp needs after the selection has been dragged.
        /// </summary>
        internal void positionSelHandles()
        {
            for (int i = 0; i < @global.imap.selectedShapes.Count; i++)
            {
                positionHandle(@global.imap.selectedShapes[i]);
            }
        }
        /// <summary>
        /// Asks the shape for its handle points at the current zoom and places the handles pairwise
        /// by index; points beyond the handle count are ignored and extra handles keep their place.
        /// A null shape or one without handles is left alone.
        /// </summary>
        private void positionHandle(IShape shap)
        {
            if (shap != null && shap.handles != null && shap.handles.Count > 0)
            {
                handleControl handle = null;  //last or first handle
                float currZoomVal = zoomVal;

                Point[] pts = shap.getHandlePoints(currZoomVal);
                for (int i = 0; i < pts.Length; i++)
                {
                    if (i < shap.handles.Count)
                    {
                        handle = (handleControl)shap.handles[i];
                        handle.setLocation(pts[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Drags one polygon vertex to pt, given in image units. firstClickPoint holds the anchor
        /// from handle_MouseDown, so subtracting it removes the grab position inside the handle and
        /// adds the handle offsets back. moveHandle receives imgBounds and zoomVal and fills the
        /// two ref points.
        /// </summary>
        private void moveHandlePoly(Graphics grap, handleControl handle, Point pt)
        {
            polygon shap = (polygon)currShape;

            pt.X -= firstClickPoint.X;
            pt.Y -= firstClickPoint.Y;

            Point linePoint1 = new Point(), linePoint2 = new Point();
            shap.moveHandle(imgBounds, zoomVal, handle, pt, ref linePoint1, ref linePoint2);
            shap.draw(grap, 0, 0);


            getRegionByPoints(linePoint1, pt, linePoint2);

            // Invalidate followed by Update repaints the picture box at once rather than on the
            // next paint message, so the vertex follows the pointer while dragging.
            picBoxMain.Invalidate();

            picBoxMain.Update();
        }


        /// <summary>
        /// Runs on every pointer move over a handle while isHandleSelected is set by
        /// handle_MouseDown, reshaping currShape live. e is relative to the handle control, so the
        /// handle's Left and Top are added before dividing by zoomVal.
        /// </summary>
        private void handle_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (this.isHandleSelected)
                {
                    // justMouseDowned is true only on the first move after a press, because every
                    // call clears it at the end, so one undo snapshot of the selection is taken
                    // per drag, before anything changes.
                    if (justMouseDowned)
                    {
                        @global.imap.history.addShapeColl(@global.imap.selectedShapes, "Move Handle");
                    }

                    handleControl currHand = (handleControl)sender;
                    // Each term is divided by the integer zoomVal on its own and truncates: with
                    // e.X 3, Left 101 and zoomVal 2, X is 1 + 50 = 51.
                    Point newPoint = new Point(
                       (e.X / zoomVal) + currHand.Left / zoomVal,
                       (e.Y / zoomVal) + currHand.Top / zoomVal);

                    Graphics grap = this.BeginDrawMainWindow(true, true);
                    @global.myPen.Color = currShape.pen.Color; @global.myPen.Width = currShape.pen.Width;

                    if (currShape is polygon)
                    {
                        moveHandlePoly(grap, currHand, newPoint);
                    }
                    else
                    {
                        // Rectangles and circles add the offsets from handle_MouseDown, which
                        // already hold minus the grab position inside the handle, and pass the
                        // shape's current bounds and the grabbed handle to the draw helper.
                        this.isResizing = true;
                        Rectangle rectTarget = currShape.containingRectangle;
                        newPoint.X += xHandOffset;
                        newPoint.Y += yHandOffset;

                        if (currShape is rectangle)
                        {
                            rectangle rect = (rectangle)currShape;
                            if (rect.isSquare)
                            {
                                drawSquare(grap, rectTarget, newPoint.X, newPoint.Y, currHand);
                            }
                            else
                            {
                                drawRectangle(grap, rectTarget, newPoint.X, newPoint.Y, currHand);
                            }
                            
                        }
                        else if (currShape is circle)
                        {
                            drawCircle(grap, rectTarget, newPoint.X, newPoint.Y, currHand);
                        }
                        // After the handles are placed, the shape takes rect_temp as its new
                        // bounds, so the draw helper must leave the resized rectangle in
                        // rect_temp.
                        positionHandle(currShape);
                        currShape.containingRectangle = rect_temp;
                        currShape.setPointsBeforeResize();
                    }

                    currShape.isModified = true;
                    @global.imap.isModified = true;
                    m_IsUnsavedChanges = true;

                    // Pairs with BeginDrawMainWindow above, whose Graphics all drawing in this
                    // call used.
                    EndDrawMainWindow(grap);
                }

                // Cleared even when no handle is selected, so later moves of the same press never
                // record a second snapshot.
                this.justMouseDowned = false;

            }
            catch (Exception ex) { @global.msgBox_error(ex.Message); }
        }

        /// <summary>
        /// Returns a rectangular region around the triangle p1, p2, p3. The points are image units,
        /// so the bounding box is scaled by zoomVal into pixels and grown by 100 * zoomVal on every
        /// side. Example at zoomVal 2: points (10,10), (20,5), (15,30) bound X 10, Y 5, W 10, H 25,
        /// scale to 20, 10, 20, 50, and inflate to X -180, Y -190, W 420, H 450.
        /// </summary>
        private Region getRegionByPoints(Point p1, Point p2, Point p3)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddPolygon(new Point[] { p1, p2, p3, p1 });
            RectangleF boundingBox = path.GetBounds();
            // The path serves only to compute the bounds, so it is disposed before the region is
            // built.
            path.Dispose();

            boundingBox.Width *= zoomVal; boundingBox.Height *= zoomVal;
            boundingBox.X *= zoomVal; boundingBox.Y *= zoomVal;
            boundingBox.Inflate(100 * zoomVal, 100 * zoomVal);

            return new Region(boundingBox);
        }

        /// <summary>
        /// Same bounding-box region as getRegionByPoints but from the two handle centres of line1
        /// and p, without zoom scaling: the box grows by a fixed 100 on each side.
        /// </summary>
        private Region getRegionByLines(Line line1, Line line2, Point p)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddPolygon(new Point[] { line1.handle1.Center, line1.handle2.Center, p, line1.handle1.Center });
            RectangleF boundingBox = path.GetBounds();
            path.Dispose();

            boundingBox.Inflate(100, 100);
                      
            return new Region(boundingBox);
        }

        /// <summary>
        /// Called for polygon clicks and when a rectangle or circle drag ends; clickCount counts
        /// the clicks of the shape being drawn. The first polygon click starts polygon_temp, later
        /// clicks add points or build a rectangle or circle from rect_temp, and a right click in
        /// polygon mode closes the polygon.
        /// </summary>
        private void buildShape(MouseEventArgs e, Point newPoint, bool fromHandle)
        {
            @global.imap.isModified = true;
            m_IsUnsavedChanges = true;

            // A right click as the first polygon click starts nothing and sets clickCount back to
            // 0, so the next left click counts as the first again.
            if (clickCount == 1 && cbPolygon.Checked)
            {
                if (e.Button != MouseButtons.Right)
                {
                    // The undo snapshot of polygon_temp is taken before the point is added.
                    @global.imap.history.addPolygonTemp(polygon_temp, firstClickPoint, clickCount, shapeMode, "Add Point");
                    polygon_temp.addPoint(newPoint);
                    currShape = polygon_temp;
                }
                 
                else
                    clickCount = 0;
            }


            // From the second click on, the point is added or the shape built, and the shape menu
            // and the copy, delete and format painter commands are enabled even if rect_temp was
            // empty and nothing was built.
            if (clickCount > 1)
            {
                if (cbPolygon.Checked && e.Button != MouseButtons.Right)
                {
                    @global.imap.history.addPolygonTemp(polygon_temp, firstClickPoint, clickCount, shapeMode, "Add Point");
                    polygon_temp.addPoint(newPoint);
                }
                else if (cbCircle.Checked)
                {
                    buildCircle();
                }
                else if (cbRectangle.Checked || cbSquare.Checked)
                {
                    buildRectangle();
                }

                if (e.Button == MouseButtons.Right && cbPolygon.Checked)
                    closePolygon();

                shapeToolStripMenuItem.Enabled = true;
                enableCopyButton(true);
                enableDelete(true);
                enableFormatPainterButton(true);
                setContextMenu_picbox();
                clearFilters_buttons();
            }

            // Points at the last shape in the map, which is the new one when a shape was just
            // built; with no shapes it becomes -1.
            currShapeIndex = @global.imap.shapes.Count - 1;
            tabControlTop.Focus();
        }

        /// <summary>
        /// Keeps the copy toolbar button and its menu item in the same enabled state.
        /// </summary>
        private void enableCopyButton(bool enable)
        {
            if (enable)
            {
                    toolStripButton_copy.Enabled = true;
                    copyCtrlCToolStripMenuItem1.Enabled = true;
            }
            else
            {
                toolStripButton_copy.Enabled = false;
                copyCtrlCToolStripMenuItem1.Enabled = false;
            }
        }

        private void enablePasteButton(bool enable)
        {
            if (enable)
            {
                toolStripButton1_paste.Enabled = true;
                pasteCtrlVToolStripMenuItem1.Enabled = true;
            }
            else
            {
                toolStripButton1_paste.Enabled = false;
                pasteCtrlVToolStripMenuItem1.Enabled = false;
            }
        }

        /// <summary>
        /// The menu text carries the ampersand access key only while undo is possible; the disabled
        /// text has none.
        /// </summary>
        public void enableUndoButton(bool enable)
        {
            if (enable)
            {
                toolStripButton1_undo.ToolTipText = "Undo";
                undoCtrlZToolStripMenuItem.Text = "&Undo";
            }
            else
            {
                toolStripButton1_undo.ToolTipText = "Can't Undo";
                undoCtrlZToolStripMenuItem.Text = "Can't Undo";
            }

            undoCtrlZToolStripMenuItem.Enabled = enable;
            toolStripButton1_undo.Enabled = enable;
        }

        public void enableRedoButton(bool enable)
        {
            toolStripButton_redo.Enabled = enable;
            if (enable)
            {
                toolStripButton_redo.ToolTipText = "Redo";

                redoCtrlYToolStripMenuItem.Enabled = true;
                redoCtrlYToolStripMenuItem.Text = "&Redo";
            }
            else
            {
                toolStripButton_redo.ToolTipText = "Can't Redo";
                redoCtrlYToolStripMenuItem.Enabled = false;
                redoCtrlYToolStripMenuItem.Text = "Can't Redo";
            }
        }

        /// <summary>
        /// Builds a circle from rect_temp only once a drag has given it non-zero width and height;
        /// a press and release at one spot leaves it empty, so nothing is built and clickCount is
        /// not reset here. shapes.Count + 1 equals the map's count after the Add below.
        /// </summary>
        private void buildCircle()
        {
            if (rect_temp.Width > 0 && rect_temp.Height > 0)
            {
                IShape circ = new circle(rect_temp, new Pen(@global.myPen.Color, @global.myPen.Width), @global.imap.shapes.Count + 1, @global.includeLine, @global.imap.imagePercentSize);

                circ.setGrapPath();

                @global.imap.isModified = true;
                // The undo entry captures the selection and shape mode before the circle joins the
                // map and the selection.
                @global.imap.history.addShapeCollandShapeMode(@global.imap.selectedShapes, shapeMode, "Draw Circle");

                @global.imap.shapes.Add(circ);
                @global.imap.selectedShapes.Add(circ);
                currShapeIndex = @global.imap.shapes.Count - 1;
                
                clickCount = 0;
                showHandles(ref circ);
                // Without shape lock the circle tool switches off after one shape; with the lock
                // on it stays active for the next drag.
                if (!isLockShape) 
                {
                    cbCircle.Checked = false;
                    circleToolStripMenuItem.CheckState = CheckState.Unchecked;
                    shapeMode = shapeType_enum.none;
                    picBoxMain.Cursor = Cursors.Default;
                    flowLayoutPanel_ToolStrips.Cursor = Cursors.Default;                   
                }
                // Reset so the next drag starts from an empty rectangle.
                rect_temp = new Rectangle();
                currShape = circ;
                UpdateAssignedCodeDisplay();
                enableFiltersToolbar(true);
            }
        }

        private void UpdateAssignedCodeDisplay()
        {
            lblCodeLabel.Text = @global.imap.selectedShapes.getCodeLabel();
            lblCodeLabel.Update();
        }
        
        /// <summary>
        /// Same flow as buildCircle for rectangles: isSquare comes from the square tool, and the
        /// undo entry is recorded before the shape joins the selection and the map.
        /// </summary>
        private void buildRectangle()
        {
            if (rect_temp.Width > 0 && rect_temp.Height > 0)
            {
                @global.imap.isModified = true;
                IShape rect = new rectangle(rect_temp, new Pen(@global.myPen.Color, @global.myPen.Width), @global.imap.shapes.Count + 1, @global.includeLine, @global.imap.imagePercentSize);
                rectangle rect2 = (rectangle)rect;
                rect2.isSquare = cbSquare.Checked;

                @global.imap.history.addShapeCollandShapeMode(@global.imap.selectedShapes, shapeMode, "Draw Rectangle");

                @global.imap.selectedShapes.Add(rect);
                @global.imap.shapes.Add(rect);
                clickCount = 0;
                showHandles(ref rect);
                enableFiltersToolbar(true);
                UpdateAssignedCodeDisplay();
                currShape = rect;
                rect_temp = new Rectangle();
                if (!isLockShape)
                {
                    shapeMode = shapeType_enum.none;
                    cbRectangle.Checked = false; cbSquare.Checked = false;
                    rectangleToolStripMenuItem.CheckState = CheckState.Unchecked;
                    squareToolStripMenuItem.CheckState = CheckState.Unchecked;
                    
                    picBoxMain.Cursor = Cursors.Default;
                    flowLayoutPanel_ToolStrips.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Ends polygon drawing. The undo entry stores polygon_temp with points.Count - 1 as its
        /// click count before close() runs. With three or fewer points after close() the polygon is
        /// dropped; otherwise it gets its containing rectangle, path and bounds, joins the map with
        /// zOrder equal to the new shape count, is added to the selection and gets handles. Either
        /// way polygon_temp is replaced by a new empty polygon at the end.
        /// </summary>
        private void closePolygon()
        {
            @global.imap.history.addAllState(@global.imap.selectedShapes, polygon_temp, firstClickPoint, polygon_temp.points.Count - 1, shapeMode,
                mainImageSizePercent, "Close Polygon");
            clickCount = 0;

            polygon_temp.close();
            if (polygon_temp.points.Count <= 3)
            {
                polygon_temp = new polygon(@global.myPen, @global.includeLine, @global.imap.imagePercentSize);
            }
            else
            {
                polygon_temp.setContainingRect();
                polygon_temp.setGrapPath();
                polygon_temp.setBounds();
                currShape = polygon_temp;
                @global.imap.shapes.Add(polygon_temp);
                polygon_temp.zOrder = @global.imap.shapes.Count;
                @global.imap.selectedShapes.Add(polygon_temp);

                // Handles made while points were being added are removed from the picture box and
                // the list cleared before showHandlesPolygon is called for the finished polygon.
                removeHandlesFromPixbox(polygon_temp);
                 polygon_temp.handles.Clear();
                showHandlesPolygon(ref polygon_temp);
                enableFiltersToolbar(true);
                UpdateAssignedCodeDisplay();
                
                        // With shape lock off the polygon tool switches off; with it on, drawing
                        // continues and setHandleCursor(true) is applied to the selection instead.
                        if (!isLockShape)                         
                        {
                            shapeMode = shapeType_enum.none;
                            cbPolygon.Checked = false;
                            polygonToolStripMenuItem.CheckState = CheckState.Unchecked;
                            picBoxMain.Cursor = Cursors.Default;
                            flowLayoutPanel_ToolStrips.Cursor = Cursors.Default;
                        }
                        else
                        {
                            @global.imap.selectedShapes.setHandleCursor(true);
                        }
            }

            // The Begin/End pair brackets an invalidate of the picture box so the finished or
            // dropped polygon is repainted.
            Graphics grap = BeginDrawMainWindow(false, true);
            picBoxMain.Invalidate();
            EndDrawMainWindow(grap);

            polygon_temp = new polygon(new Pen(@global.myPen.Color, @global.myPen.Width), @global.includeLine, @global.imap.imagePercentSize);
        }
        /// <summary>
        /// Sets Visible on every handle of every shape in the map; shapes whose handle list is null
        /// are skipped.
        /// </summary>
        private void toggleAllHandles(bool visible)
        {
            for (int i = 0; i < @global.imap.shapes.Count; i++)
            {
                IShape shap = @global.imap.shapes[i];
                if (shap.handles != null)
                {
                    for (int x = 0; x < shap.handles.Count; x++)
                    {
                        handleControl handle = shap.handles[x];

                        handle.Visible = visible;
                    }
                }
            }
        }

        /// <summary>
        /// Win32 message that turns a window's repainting off (wParam 0) or on (wParam 1).
        /// </summary>
        const uint WM_SETREDRAW = 11;

        /// <summary>
        /// Nesting counter around WM_SETREDRAW on picBoxMain: only the outermost false call turns
        /// painting off, and only the call that brings s_redrawCount back to 0 turns it on and
        /// invalidates the form with its children. Example: false, false, true, true gives counts
        /// 1, 2, 1, 0 with messages on the first and last call only. Surplus true calls clamp at 0
        /// and each re-enables painting and invalidates again.
        /// </summary>
        private void setRedraw(bool redraw)
        {
            if (redraw)
            {
                s_redrawCount--;
                if (s_redrawCount <= 0)
                {
                    s_redrawCount = 0;
                    SendMessage(
                     picBoxMain.Handle,
                     WM_SETREDRAW,
                    1,
                     0);
                    this.Invalidate(true);
                }
            }
            else
            {
                if (s_redrawCount <= 0)
                {
                    s_redrawCount = 0;
                    SendMessage(picBoxMain.Handle, WM_SETREDRAW, 0, 0);
                   
                }
                s_redrawCount++;
            }
        }

        /// <summary>
        /// Collapses the selection to currShape with painting suspended, then refreshes the code
        /// label and repaints the box once.
        /// </summary>
        private void toggleHandlesExceptCurrShape()
        {
            #region -- toggle handles --
            setRedraw(false);
            @global.imap.selectedShapes.removeAllExceptThisShape(currShape);
            setRedraw(true);

            UpdateAssignedCodeDisplay();

            redrawBox();
            #endregion
        }

        /// <summary>
        /// Adds shap to the selection, or on a toggle removes it, and returns whether its handles
        /// changed visibility. An unselected shape is added and selection is re-applied to the
        /// whole set. A selected one is removed only with toggleSelection, a button other than the
        /// right one and more than one shape selected, so the last selected shape cannot be toggled
        /// off. Otherwise nothing changes and false is returned.
        /// </summary>
        private bool selectShape(IShape shap, bool toggleSelection, bool isRightMouseBtn)
        {
            bool isVisibleChanged = false;

            if (@global.imap.selectedShapes.IndexOf(shap) < 0)
            {
                @global.imap.selectedShapes.Add(shap);

                isVisibleChanged = !shap.isHandlesVisible;
                shap.isHandlesVisible = true;
                setRedraw(false);
                @global.imap.selectedShapes.setSelection(true, true);
                setRedraw(true);
            }
            else if (toggleSelection && @global.imap.selectedShapes.Count > 1 && !isRightMouseBtn)
            {
                @global.imap.selectedShapes.Remove(shap);

                // If the removed shape was current, the first remaining selected shape becomes
                // current.
                if (shap == currShape && @global.imap.selectedShapes.Count > 0)
                    currShape = @global.imap.selectedShapes[0];

                isVisibleChanged = shap.isHandlesVisible;
                setRedraw(false);
                shap.setSelection(false, true);
                setRedraw(true);
            }

            return isVisibleChanged;
        }

        //Checks to see if the user has actually clicked on any shape.
        private bool checkSelectShape(MouseEventArgs e, Point newPoint)
        {
            // Hit-tests newPoint, in image units, against every shape from the end of the list to
            // the start, collects all hits and picks the one getSmallest returns, so a small shape
            // lying on a larger one can be chosen. foundCurrShape stays false during the loop, so
            // no shape is skipped. The return value is selectShape's visibility flag, not whether
            // a shape was hit.
            setRedraw(false);
            currShapeIndex = -1;
            currShape = null;
            
            bool foundCurrShape = false;

            bool isVisibleChanged = false;
            _shapesUnderPoint = new shapeCollection();
            for (int i = @global.imap.shapes.Count - 1; i >= 0 && !foundCurrShape; i--)
            {
                IShape shap = @global.imap.shapes[i];

                if (shap.isPointInShape(newPoint, @global.imap.selectedShapes.Contains(shap)))
                {
                    _shapesUnderPoint.Add(shap);
                }
            }

            if (_shapesUnderPoint.Count > 0)
            {
                IShape  selShap = _shapesUnderPoint.getSmallest();
                selShap.setFirstCoords();
                isVisibleChanged = selectShape(selShap, isCtrlOn, e.Button == MouseButtons.Right);

                // Without Ctrl, clicking a shape already in a rubber-band selection
                // (isMultiSelectClick) keeps the whole group for dragging, unless the click newly
                // showed handles; any other click reduces the selection to the chosen shape.
                if (isVisibleChanged && !isCtrlOn)
                    isMultiSelectClick = false;

                if (!isCtrlOn && !isMultiSelectClick)
                {
                    if (!isCtrlOn || e.Button == MouseButtons.Right)
                        @global.imap.selectedShapes.removeAllExceptThisShape(selShap);
                }

                currShape = selShap;

                // The move cursor appears only for a left press with no drawing tool, format
                // painter lock or shape lock active.
                if (e.Button == MouseButtons.Left && !cbPolygon.Checked && !lockFormatPainter && !isLockShape
                    && !cbCircle.Checked && !cbRectangle.Checked && !cbSquare.Checked)
                    picBoxMain.Cursor = Cursors.SizeAll;

                setSelectedShapeHandlesCursor();

                foundCurrShape = true;
            }

            // A click on empty space without Ctrl clears the selection; with Ctrl held it is kept.
            if (!foundCurrShape && !isCtrlOn)
            {
                deselectAll();
            }

            setSendFrontBack();
            setFilterButtons();
            setPolyBounds();

            setRedraw(true);
            picBoxMain.Update();
            return isVisibleChanged;
        }

        /// <summary>
        /// Selection is switched off on the shapes before the list is cleared, since after Clear
        /// they can no longer be reached through it.
        /// </summary>
        private void deselectAll()
        {
            @global.imap.selectedShapes.setSelection(false, true);
            @global.imap.selectedShapes.Clear();
            
            redrawBox();
        }

        /// <summary>
        /// Handles of selected shapes show the hand cursor while the polygon tool is active and
        /// their own default cursor otherwise.
        /// </summary>
        private void setSelectedShapeHandlesCursor()
        {
            foreach (IShape shap in @global.imap.selectedShapes)
            {
                foreach (handleControl handle in shap.handles)
                {
                    if (cbPolygon.Checked)
                        handle.Cursor = Cursors.Hand;
                    else
                        handle.Cursor = handle.defaultCursor;
                }
            }
        }

        /// <summary>
        /// Recomputes setBounds for each selected polygon; other shape kinds are left alone.
        /// </summary>
        private void setPolyBounds()
        {
            foreach (IShape shap in @global.imap.selectedShapes)
            {
                if (shap is polygon)
                {
                    polygon poly = (polygon)shap;
                    poly.setBounds();
                }
            }
        }

        /// <summary>
        /// Send-to-back and bring-to-front start disabled and are enabled only when exactly one
        /// shape is selected, it overlaps another shape and getOverlaps reports that move as
        /// possible. The overlaps field keeps the list getOverlaps returned.
        /// </summary>
        private void setSendFrontBack()
        {
            enableSendToBack(false);
            enableBringToFront(false);

            if (@global.imap.selectedShapes.Count == 1)
            {
                bool canBeSendBack = false;
                bool canBeBringToFront = false;

                 overlaps =  @global.imap.shapes.getOverlaps(
                    @global.imap.selectedShapes[0],
             ref canBeSendBack, ref canBeBringToFront);

                if (overlaps.Count > 0)
                {
                    if (canBeSendBack)
                        enableSendToBack(true);

                    if (canBeBringToFront)
                        enableBringToFront(true);
                }
            }
        }

        /// <summary>
        /// With a selection the filters toolbar is enabled, every filter button cleared and the
        /// button of the selection's transformation checked; a brightness or contrast above 0 also
        /// checks the brightness/contrast button. With no selection the toolbar is disabled unless
        /// the map is in both gradient series and results mode.
        /// </summary>
        private void setFilterButtons()
        {
            if (@global.imap.selectedShapes.Count > 0)
            {
                enableFiltersToolbar(true);

                clearFilters_buttons();

                ITransform tran = @global.imap.selectedShapes.getTransformation();
                setFilterButton(tran);

                if (@global.imap.selectedShapes.getBrightness() > 0)
                {
                    brightnessContrast_btn.CheckState = CheckState.Checked;
                    return;
                }
                if (@global.imap.selectedShapes.getContrast() > 0)
                {
                    brightnessContrast_btn.CheckState = CheckState.Checked;
                    return;
                }
            }
            else
            {
                if (!(@global.imap.isGradientSeriesMode && @global.imap.isResultsMode))
                    enableFiltersToolbar(false);
                
            }
        }

        /// <summary>
        /// Checks the one button matching the transformation's type; the first matching test wins,
        /// and null or any other type checks nothing.
        /// </summary>
        private void setFilterButton(ITransform tran)
        {
            if (tran is brightnessClass || tran is contrastClass)
            {
                brightnessContrast_btn.CheckState = CheckState.Checked;
                return;
            }
            if (tran is fillerClass)
            {
                fill_btn.CheckState = CheckState.Checked;
                return;
            }
            if (tran is colourFilterClass)
            {
                colourFilter_btn.CheckState = CheckState.Checked;
                return;
            }
            if (tran is grayScaleClass)
            {
                grayScale_btn.CheckState = CheckState.Checked;
                return;
            }
            if (tran is inverterClass)
            {
                invert_btn.CheckState = CheckState.Checked;
                return;
            }
            if (tran is blurClass)
            {
                blur_btn.CheckState = CheckState.Checked;
                return;
            }
            if (tran is randomJitterClass)
            {
                oilPainting_btn.CheckState = CheckState.Checked;
                return;
            }
            if (tran is embossFilterClass)
            {
                emboss_btn.CheckState = CheckState.Checked;
                return;
            }
            if (tran is edgeDetectionFilterClass)
            {
                edgeDetection_btn.CheckState = CheckState.Checked;
                return;
            }
        }

        /// <summary>
        /// Ignored until the picture box has an image. clickCount grows by one per click and only
        /// polygon mode runs a hit test here; in polygon mode a click for which checkSelectShape
        /// returns false adds a point, otherwise a pending format painter style is applied.
        /// </summary>
        private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (picBoxMain.Image != null)
                {
                    clickCount++;

                    Point newPoint = new Point(e.X / zoomVal, e.Y / zoomVal);

                    bool foundCurrShape = false;
                    if (shapeMode == shapeType_enum.polygon)
                        foundCurrShape = checkSelectShape(e, newPoint);
                    if (cbPolygon.Checked && !foundCurrShape)
                    {
                        buildShape(e, newPoint, false);
                    }
                    else if (formatPainterStyle != null)
                    {
                        applyFormatPainter();
                    }

                    // firstClickPoint moves to this click only when checkSelectShape returned
                    // false; if it returned true on the first click, clickCount goes back to 0 so
                    // that click starts no polygon.
                    if (!foundCurrShape)
                        firstClickPoint = newPoint;
                    else if (clickCount == 1)
                        clickCount = 0;
                }
            }
            catch (Exception ex) { @global.msgBox_error(ex.Message); }
        }

        /// <summary>
        /// The undo entry is taken before the style is applied. Without the lock the painter is
        /// used once: its style is dropped, its button unchecked and the toolbars re-enabled.
        /// </summary>
        private void applyFormatPainter()
        {
            @global.imap.history.addShapeColl(@global.imap.selectedShapes, "Format Painter");

            @global.imap.selectedShapes.applyFormatPainter(formatPainterStyle, @global.myPen);
            setFilterButtons();

            if (!lockFormatPainter)
            {
                formatPainterStyle = null;
                toolStripButton_formatPainter.CheckState = CheckState.Unchecked;
                picBoxMain.Cursor = Cursors.Default;
                enableFiltersToolbar(true);
                enableShapesToolbar(true);
            }

            updateSubImages();
            redrawBox();
        }

        /// <summary>
        /// Bounding-box region of the triangle formed by the three points, grown by 100 on each
        /// side. If any point is (0, 0), which Point.IsEmpty tests, it returns new Region(), an
        /// infinite region.
        /// </summary>
        private Region getRegionByLine(Point linePoint1, Point linePoint2, Point newPoint)
        {
            if (!linePoint1.IsEmpty && !linePoint2.IsEmpty && !newPoint.IsEmpty)
            {
                System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                path.AddPolygon(new Point[] { linePoint1, linePoint2, newPoint, linePoint1 });
                RectangleF boundingBox = path.GetBounds();
                path.Dispose();

                boundingBox.Inflate(100, 100);
                return new Region(boundingBox);
            }

            return new Region();
        }


        /// <summary>
        /// Ends a press on the picture box: releases the capture taken in picBoxMain_MouseDown and
        /// undoes its temporary state, namely the dotted pens, movedShapes and the removed context
        /// menu.
        /// </summary>
        private void picBoxMain_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                Point mouseUpPoint = new Point(e.X, e.Y);
                this.justMouseDowned = false;

                if (picBoxMain.Capture)
                    picBoxMain.Capture = false;

                // firstClickPointUnFactored is the unzoomed press position, so equality means the
                // mouse did not move; such a left click without Ctrl collapses the selection to
                // currShape, and with fewer than two shapes selected multi-select ends.
                if (firstClickPointUnFactored == mouseUpPoint && !isCtrlOn)
                {
                    if (@global.imap.selectedShapes.Count < 2)
                        isMultiSelectClick = false;

                    if (e.Button == MouseButtons.Left)
                        toggleHandlesExceptCurrShape();
                }

                // movedShapes is filled only by a press in no drawing mode with a button other
                // than the right one, so a non-empty list means the selection may have moved and
                // the send/bring buttons are re-evaluated.
                if (0 < movedShapes.Count)
                    setSendFrontBack();

                movedShapes.Clear();

                // In a drawing mode other than polygon, a release after a press forces clickCount
                // to 2 so buildShape takes its second-click branch and builds the shape from
                // rect_temp.
                if (!cbPolygon.Checked && shapeMode != shapeType_enum.none && clickCount > 0)
                {
                    clickCount = 2;
                    Point newPoint = new Point(e.X / zoomVal, e.Y / zoomVal);
                    buildShape(e, newPoint, false);
                    
                }

                if (!cbPolygon.Checked && !isLockShape && !lockFormatPainter
                    && !cbCircle.Checked && !cbRectangle.Checked && !cbSquare.Checked)
                    picBoxMain.Cursor = Cursors.Default;

                setCursor(true);
                
                // Pens of all shapes go back to solid, undoing the dotted style set on the
                // selection at the press.
                @global.imap.shapes.setPenDashStyle(System.Drawing.Drawing2D.DashStyle.Solid);
                // After a move the handles are repositioned and the selected shapes cropped
                // against the map's image with painting suspended, so the box repaints once.
                if (isMoving)
                {
                    setRedraw(false);
                    positionSelHandles();
                    isMoving = false;
                    @global.imap.selectedShapes.crop(@global.imap.GetImageForShapes(), true);
                    redrawBox();
                    setRedraw(true);
                }
                // Restores the context menu that a right press in polygon mode removed.
                picBoxMain.ContextMenuStrip = contextMenuStrip1;
                setCursor(false);
                hasMouseDowned = false;

                captureSelectionRec();
            }
            catch (Exception ex) { @global.msgBox_error(ex.Message); }
        }

        /// <summary>
        /// Finishes a rubber-band selection: when the drag left a non-empty _selectionRec and a
        /// backup exists, the picture box gets a new bitmap copied from the backup taken at the
        /// press, the shapes inside the rectangle join the selection and isMultiSelectClick is set
        /// so a later click on one of them keeps the group. A copy is used because the backup is
        /// disposed on the next press.
        /// </summary>
        private void captureSelectionRec()
        {
            if (!_selectionRec.IsEmpty && _pixboxImageBackup != null)
            {
                picBoxMain.Image = (Image)new Bitmap(_pixboxImageBackup);
                @global.imap.shapes.addShapesInRecToSelShapes(@global.imap.selectedShapes, _selectionRec);

              
                @global.imap.selectedShapes.setSelection(true, true);

                isMultiSelectClick = true;
                UpdateAssignedCodeDisplay();
                redrawBox();
            }
        }
        /// <summary>
        /// Rubber-band rectangle, reset at every press and tested by captureSelectionRec on
        /// release.
        /// </summary>
        Rectangle _selectionRec = new Rectangle();
        /// <summary>
        /// All shapes hit by the last checkSelectShape call, rebuilt on each call.
        /// </summary>
        shapeCollection _shapesUnderPoint;
        DateTime _mouseDownTime;
        /// <summary>
        /// Set at a press when the selection count changed or, with one shape selected, the current
        /// shape changed.
        /// </summary>
        bool m_mouseDownChangedSelection = false;
        /// <summary>
        /// Copy of the picture box image taken at each press; the previous copy is disposed first.
        /// </summary>
        Image _pixboxImageBackup = null;

        /// <summary>
        /// Starts every picture box press: capturing the mouse keeps moves and the release coming
        /// here even outside the control. Outside polygon mode it runs the hit test and prepares a
        /// drag of the selection; polygon clicks are handled by pictureBox1_MouseClick.
        /// </summary>
        private void picBoxMain_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                _selectionRec = new Rectangle();
             
                hasMouseDowned = true;
                this.justMouseDowned = true;
               
                picBoxMain.Capture = true;
                m_mouseDownChangedSelection = false;

                // A right press while drawing a polygon removes the context menu so the right
                // click can close the polygon; picBoxMain_MouseUp puts it back.
                if (e.Button == MouseButtons.Right && shapeMode == shapeType_enum.polygon)
                {
                    picBoxMain.ContextMenuStrip = null;
                }

                if (!cbPolygon.Checked)
                {
                    firstClickPointUnFactored = new Point(e.X, e.Y);
                    firstClickPoint = new Point(e.X / zoomVal, e.Y / zoomVal);
                    
                    int oldSCCount = @global.imap.selectedShapes.Count;
                    IShape old_curr = currShape;

                    checkSelectShape(e, firstClickPoint);

                    // The selection counts as changed when its size differs or when a single
                    // selected shape was swapped for another.
                    if (oldSCCount != @global.imap.selectedShapes.Count)
                        m_mouseDownChangedSelection = true;
                    else if (oldSCCount == 1 && old_curr != currShape)
                        m_mouseDownChangedSelection = true;
                    redrawBox();

                    if (@global.imap.selectedShapes.Count > 0)
                    {
                        foreach (IShape shap in @global.imap.selectedShapes)
                            shap.setFirstCoords();

                        // A press with no drawing tool and a button other than the right one
                        // prepares a drag: each selected shape is cloned into movedShapes and
                        // given a dotted pen until the release.
                        if (shapeMode == shapeType_enum.none && e.Button != MouseButtons.Right)
                        {
                            foreach (IShape shap in @global.imap.selectedShapes)
                            {
                                IShape shap_movedShapes = shap.clone(false);
                                shap.pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                                movedShapes.Add(shap_movedShapes);
                            }
                        }
                    }
                }

                setContextMenu_picbox();
                UpdateAssignedCodeDisplay();

                tabControlTop.Focus();

                _mouseDownTime = DateTime.Now;

                // The previous backup is disposed before the current image is copied, so only one
                // backup bitmap is held at a time.
                if (_pixboxImageBackup != null)
                {
                    _pixboxImageBackup.Dispose();
                    _pixboxImageBackup = null;
                }
                _pixboxImageBackup = new Bitmap(picBoxMain.Image);
            }
            catch (Exception ex) { @global.msgBox_error(ex.Message); }
        }

        /// <summary>
        /// For a handle, the delete and insert point items appear only for polygons; draw and
        /// delete shape are hidden, while rotate, shape type and make inactive are shown.
        /// </summary>
        private void setContextMenu_handle()
        {
            if (currShape is polygon)
            {
                deletePointToolStripMenuItem.Visible = true;
                toolStripMenuItem1_InsertPoint.Visible = true;
            }
            else
            {
                deletePointToolStripMenuItem.Visible = false;
                toolStripMenuItem1_InsertPoint.Visible = false;
            }

            drawToolStripMenuItem.Visible = false;
            toolStripMenuItem_Rotate.Visible = true;
            toolStripMenuItem_ShapeType.Visible = true;
            toolStripMenuItem1_DeleteShape.Visible = false;
            makeInactiveToolStripMenuItem.Visible = true;
        }

        /// <summary>
        /// Syncs both make-inactive items with the selection: none inactive gives unchecked, all
        /// inactive gives checked, and a mix gives checked but disabled. Example: three shapes
        /// selected, one inactive, is the mixed case.
        /// </summary>
        private void setIsInActive()
        {
            int ct = @global.imap.selectedShapes.getNumInactive();

            if (ct == 0)
            {
                makeInactiveToolStripMenuItem.Checked = false;
                makeInactiveToolStripMenuItem.Enabled = true;

                makeInactiveToolStripMenuItem2.Checked = false;
                makeInactiveToolStripMenuItem2.Enabled = true;
            }
            else if (ct == @global.imap.selectedShapes.Count)
            {
                makeInactiveToolStripMenuItem.Checked = true;
                makeInactiveToolStripMenuItem.Enabled = true;
                makeInactiveToolStripMenuItem2.Checked = true;
                makeInactiveToolStripMenuItem2.Enabled = true;
            }
            else
            {
                makeInactiveToolStripMenuItem.Checked = true;
                makeInactiveToolStripMenuItem2.Checked = true;

                makeInactiveToolStripMenuItem.Enabled = false;
                makeInactiveToolStripMenuItem2.Enabled = false;
            }
        }

        private void enableSelectAll(bool enable)
        {
            selectAllToolStripMenuItem.Enabled = enable;
        }
    }
}
