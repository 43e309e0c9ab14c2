/*
 * A circle shape for a drawing canvas, kept as the ellipse inscribed in one bounding rectangle: it
 * is drawn, hit-tested, dragged, zoomed, filled, cloned, converted into polygon or rectangle
 * shapes, and read from or written to "x,y,radius" coordinate strings. The containing rectangle is
 * the only geometric state, and every method that changes it (move, moveBy, moveTo, scale) ends by
 * calling setGrapPath so hit testing follows the new ellipse. A drag needs setFirstCoords at the
 * press and then move with the total mouse offset. Zooming needs a baseline rectangle and
 * percentage, captured by setPointsBeforeResize, which setScaledRect scales from.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;


using SliderBarCore;
using System.IO;

namespace ZalleLia
{
	/// <summary>
	/// Fields marked NonSerialized are dropped when the shape is serialized and come back as null,
	/// false or empty. Only the containing and first-click rectangles, the compound and inactive
	/// flags, rotation and zOrder are kept from this class's own fields.
	/// </summary>
	[Serializable]
    /// <summary>
    /// circle definition for the various documents required for the publishing and saving process
    /// </summary>
    /// <example>
    /// circle blue_circle = new circle(100);
    /// </example>
    public class circle : CShape, IShape //CShape is the base class which all shapes extend from
    {
        /// <summary>
        /// The shape is the ellipse inscribed in m_containingRect, so a width unlike the height
        /// gives an ellipse, not a true circle. m_firstClickRectangle is the snapshot that move
        /// offsets from.
        /// </summary>
        private Rectangle m_containingRect, m_firstClickRectangle; //define the rectangle for this shape 
        [NonSerializedAttribute()]
        private string m_publishedFilePath;
        [NonSerializedAttribute()]
        private string m_varIdStr;

        [NonSerializedAttribute()]
        private string m_tempFilePath; //stores path to the temp image file
        [NonSerializedAttribute()]
        private bool m_isImageCreated; //store if this shape has an image created which should be rendered/processed
        /// <summary>
        /// Stays null until setGrapPath first runs, and again after deserialization; isPointInShape
        /// checks for null and then falls back to its own padded ellipse.
        /// </summary>
        [NonSerializedAttribute()]
        private System.Drawing.Drawing2D.GraphicsPath m_grapPath; //used for hit testing
        private bool m_IsCompound;
        [NonSerializedAttribute()]
        private System.Windows.Forms.PictureBox m_picBox;
        [NonSerializedAttribute()]
        private System.Windows.Forms.TabPage m_tabPage;
        /// <summary>
        /// clone copies its isClockwise, isSet and rotationDegrees fields into a new rotationData
        /// instead of assigning this one.
        /// </summary>
        private rotationData m_rotation;
        [NonSerialized]
        private string m_divListStr;
        [NonSerialized]
        private string m_divId;
        private Boolean m_isInactive;
        [NonSerializedAttribute()]
        private bool m_isSelected;
        private int m_zOrder; //stores the order in which this shape is to be drawn within the z-axis hierarchy stack
        [NonSerializedAttribute()]
        private Rectangle m_containingRectBeforeScaling; //Once the drawing surface is zoomed by the slider control, scalePercent_curr is changed, and m_containingRect stretches or shrinks this rectangle according to scalePercent_curr
            #region property autogen
        public Rectangle containingRectangle
        {
            get
            {
                return m_containingRect;
            }
            set
            {
                m_containingRect = value;
            }
        }
        public string publishedFilePath
        {
            get
            {
                return m_publishedFilePath;
            }
            set
            {
                m_publishedFilePath = value;
            }
        }
        public string varIdStr
        {
            get
            {
                return m_varIdStr;
            }
            set
            {
                m_varIdStr = value;
            }
        }
        public Boolean isCompound
        {
            get
            {
                return m_IsCompound;
            }
            set
            {
                m_IsCompound = value;
            }
        }
        public int zOrder
        {
            get
            {
                return m_zOrder;
            }
            set
            {
                m_zOrder = value;
            }
        }
        public bool isSelected
        {
            get
            {
                return m_isSelected;
            }
            set
            {
                m_isSelected = value;
            }
        }
        public rotationData rotation
        {
            get
            {
                return m_rotation;
            }
            set
            {
                m_rotation = value;
            }
        }
        public Boolean isInactive
        {
            get
            {
                return m_isInactive;
            }
            set
            {
                m_isInactive = value;
            }
        }
        public string divListStr
        {
            get
            {
                return m_divListStr;
            }
            set
            {
                m_divListStr = value;
            }
        }
        public string divId
        {
            get
            {
                return m_divId;
            }
            set
            {
                m_divId = value;
            }
        }
        public PictureBox picBox
        {
            get
            {
                return m_picBox;
            }
            set
            {
                m_picBox = value;
            }
        }
        public TabPage tabPage
        {
            get
            {
                return m_tabPage;
            }
            set
            {
                m_tabPage = value;
            }
        }
        /// <summary>
        /// Fixed shape keyword for HTML output; it matches the coordinate form built by
        /// getHtmlCoordsStr.
        /// </summary>
        public string getHtmlShapeStr
        {
            get
            {
                return "circle";
            }
        }
        #endregion
            #region property autogen
        public Rectangle firstClickRectangle
        {
            get
            {
                return m_firstClickRectangle;
            }
            set
            {
                m_firstClickRectangle = value;
            }
        }
        public bool isImageCreated
        {
            get
            {
                return m_isImageCreated;
            }
            set
            {
                m_isImageCreated = value;
            }
        }
        public String tempFilePath
        {
            get
            {
                return m_tempFilePath;
            }
            set
            {
                m_tempFilePath = value;
            }
        }
        public String htmlShapeType
        {
            get
            {
                return "circle";
            }
        }
        #endregion
        //public methods

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="currentScale">The zoom/scale value (out of 100)</param>
        public circle(int currentScale) 
            : base(currentScale)
        {
        }
        /// <summary>
        /// The outline transformation is always added here, while the next constructor adds it only
        /// when showOutline is true.
        /// </summary>
        public circle(Rectangle rec, Pen pen, int zOrder, int currentScale) 
            : base(currentScale)
        {
            this.containingRectangle = rec;
            m_zOrder = zOrder;
            this.pen = pen;
            // The outline object joins the transformations list, which the convertTo methods pass
            // on to the new shape.
            this.transformations.Add(new outlineClass(this, this.pen));
        }
        public circle(Rectangle rec, Pen pen, int zOrder, bool showOutline, int currentScale) 
            : base(currentScale)
        {
            this.containingRectangle = rec;
            m_zOrder = zOrder;
            this.pen = pen;
            if (showOutline)
            {
                this.transformations.Add(new outlineClass(this, this.pen));
            }
        }
        /// <summary>
        /// draws a shape to the given graphics object - intended to draw shape to the drawing surface / canvas
        /// </summary>
        /// <param name="g">Graphics object to draw to</param>
        /// <param name="zoomVal">The zoom ratio to apply</param>
        /// <param name="imgBounds">The bounds of the picturebox</param>
        public void draw(Graphics g, int zoomVal, Rectangle imgBounds)
        {
            // Only the outline is drawn, in canvas coordinates, and zoomVal and imgBounds are not
            // read, so the rectangle must already hold its zoomed size from scale.
            g.DrawEllipse(this.pen,this.containingRectangle);
        }
        /// <summary>
        /// gets middle of the containing rectangle
        /// </summary>
        public Point getCentre()
        {
            //y = 1/2 height + rectT
            //x = 1/2 width + rectL
            int x = this.containingRectangle.X + (int)(this.containingRectangle.Width/2);
            // Integer division truncates: a rectangle at X 10 with Width 101 gives a centre x of
            // 10 + 50 = 60.
            int y = this.containingRectangle.Y + (int)(this.containingRectangle.Height/2);
            return new Point(x,y);
        }
        /// <summary>
        /// sets whether or not this shape object appears as selected within the canvas/drawing surface
        /// </summary>
        /// <remarks>
        /// call this method if you are setting the object into a selected state, or unsetting the selection
        /// </remarks>
        /// <param name="isVisible">set to true if the shape is to be displayed in a selected state</param>
        public void setSelection(bool isVisible, bool updateHandles)
        {
            // With updateHandles false, handle visibility is left as it is and only the selection
            // overlay bitmap changes.
            if (updateHandles)
            {
                this.toggleHandles(isVisible);
            }
            toggleSelectionBitmap(isVisible);
        }
        /// <summary>
        /// Builds the selection overlay as a copy of the shape's bitmap, or as a blank bitmap the
        /// size of the rectangle, then fills an ellipse with selectionBitmapBrush in local
        /// coordinates from 0,0. Turning selection off drops the overlay to null.
        /// </summary>
        private void toggleSelectionBitmap(bool isVisible)
        {
            if (isVisible)
            {
                if (bitmap != null)
                {
                    selectionBitmap = new Bitmap(bitmap);
                }
                else
                {
                    // The Bitmap constructor throws ArgumentException when the rectangle's width
                    // or height is zero.
                    selectionBitmap = new Bitmap(containingRectangle.Width, containingRectangle.Height);
                }
                Graphics g = Graphics.FromImage(this.selectionBitmap);
                g.FillEllipse(selectionBitmapBrush, new Rectangle(0, 0, this.containingRectangle.Width, this.containingRectangle.Height));
            }
            else
            {
                this.selectionBitmap = null;
            }
        }

        /// <summary>
        /// Sets the new zoom percentage first, because setScaledRect divides it by the baseline
        /// percentage, then rebuilds the hit-test path for the resized rectangle.
        /// </summary>
        public void scale(int scalePercent, Point offset)
        {
            this.m_scalePercent_curr = scalePercent;
            setScaledRect(offset);
            setGrapPath();
        }

        /// <summary>
        /// For another circle, finds the point on this circle's rim facing the other centre and
        /// asks whether that point lies in the other circle. For a polygon, true if any vertex lies
        /// in this circle. For a rectangle, tests the points CShape.getRectPoints gives and then
        /// also asks a polygon built from them. Any other shape type returns false.
        /// </summary>
        public bool overlaps(IShape shap)
        {
            //cast types from interface member
            circle cir;
            polygon pol;
            Point tmp = getCentre();
            if (shap is circle)
            {
                cir = (circle)shap;
                Point centre = cir.getCentre();
                int difX = centre.X - tmp.X;
                int difY = centre.Y - tmp.Y;

                //use sqrt to get length to scale line which runs from centre to centre by half
                int length = (int)(Math.Sqrt(difX * difX + difY * difY));

                //use ratio of the lenMax to the length to scale both X & Y lengths
                //hypotenuse is not affected by using ratio as it goes through the origin
                int length2 = this.containingRectangle.Width/2;

                // If both centres coincide the length is zero, so the circles overlap and no
                // ratio is taken.
                if (length == 0) return true;
                // Scales the centre-to-centre vector to this circle's radius, which is half its
                // width. With this centre at (0,0) and width 100, another centre at (300,400)
                // gives length 500, ratio 0.1 and a test point of (30,40); a centre at (30,40)
                // gives ratio 1 and the same point.
                double ratio = (double)length2 / (double)length;
                int newX = (int)(difX * ratio);
                int newY = (int)(difY * ratio);

                //translate origin to tmp point, and add new lengths to find max-width face
                Point tmp2 = new Point(tmp.X + newX, tmp.Y + newY);

                //test if this point is within other shap, and return it
                return cir.isPointInShape(tmp2, false);
            }
            else if (shap is polygon) 
            {
                pol = (polygon)shap;
                foreach (Point pt in pol.points)
                {
                    if (this.isPointInShape(pt, false)) return true;
                }
                return false;
            }
            else if (shap is rectangle)
            {
                // If none of these points lies inside this circle, the rectangle may still cross
                // the rim, so the check goes on the other way round below.
                List<Point> tmplist = CShape.getRectPoints(shap.containingRectangle);
                foreach (Point pt in tmplist)
                {
                    if (this.isPointInShape(pt, false)) return true;
                }

                //create a polygon from this and run overlaps again (need a polygon overlaps circle)
                polygon tmppol = new polygon(this.m_scalePercent_curr);
                tmppol.points = tmplist;
                return tmppol.overlaps(this);
            }
            else
            {
                return false;
            }
        }
        // convenience method
        public void move(int zoomVal,Graphics g, int xdif, int ydif,Rectangle imgBounds) 
        {
            int halfPenThickness = (int)pen.Width;
            imgBounds.X = imgBounds.X + halfPenThickness / 2;
            imgBounds.Width = imgBounds.Width - halfPenThickness;
            imgBounds.Y = imgBounds.Y + halfPenThickness / 2;
            imgBounds.Height = imgBounds.Height - halfPenThickness;

            int tmpPosX = this.firstClickRectangle.X + xdif;
            int tmpPosY = this.firstClickRectangle.Y + ydif;

            imgBounds.Width = imgBounds.Width * zoomVal;
            imgBounds.Height = imgBounds.Height * zoomVal;
            imgBounds.Width = imgBounds.Width / zoomVal;
            imgBounds.Height = imgBounds.Height / zoomVal;

            // Only the position changes here; the size comes from the current rectangle, not from
            // the first-click snapshot.
            this.m_containingRect.X = tmpPosX;
            this.m_containingRect.Y = tmpPosY;
            m_containingRect = CShape.checkRectInBounds(m_containingRect, imgBounds);
            // Capturing the baseline here makes the next zoom scale from the dragged position
            // rather than from the one before the drag.
            this.setPointsBeforeResize(); // are relative coords to shape - xdif/ydif are relative mouse coords to MSpaint drawing surface

            if (g != null)
            {
                g.DrawEllipse(pen, m_containingRect);
            }
            setGrapPath();
        }

        /// <summary>
        /// Records the current rectangle and zoom percentage as the baseline that setScaledRect
        /// later scales from.
        /// </summary>
        public void setPointsBeforeResize()
        {
            this.m_scalePercent_BeforeScaling = this.m_scalePercent_curr;
            m_containingRectBeforeScaling = this.m_containingRect;
        }
        /// <summary>
        /// Same as the overload above, but divides the baseline by sizeFactor: rectangle
        /// (200,100,50,50) with factor 2 becomes a baseline of (100,50,25,25). Each value is
        /// truncated to int.
        /// </summary>
        public void setPointsBeforeResize(float sizeFactor)
        {
            this.m_scalePercent_BeforeScaling = this.m_scalePercent_curr;
            m_containingRectBeforeScaling = this.m_containingRect;
            this.m_containingRectBeforeScaling.X = (int)(this.m_containingRectBeforeScaling.X / sizeFactor);
            this.m_containingRectBeforeScaling.Y = (int)(this.m_containingRectBeforeScaling.Y / sizeFactor);
            this.m_containingRectBeforeScaling.Width = (int)(this.m_containingRectBeforeScaling.Width / sizeFactor);
            this.m_containingRectBeforeScaling.Height = (int)(this.m_containingRectBeforeScaling.Height / sizeFactor);
        }

        /// <summary>
        /// Shifts the rectangle without any bounds check; the next overload clamps the result to
        /// imgBounds.
        /// </summary>
        public void moveBy(int x, int y) 
        {
            this.m_containingRect.X += x;
            this.m_containingRect.Y += y;
            setGrapPath();
        }

        public void moveBy(int x, int y, Rectangle imgBounds)
        {
            this.m_containingRect.X += x;
            this.m_containingRect.Y += y;
            m_containingRect = CShape.checkRectInBounds(m_containingRect, imgBounds);
            setGrapPath();
        }

        /// <summary>
        /// Absolute placement of the top-left corner, clamped to imgBounds and keeping the current
        /// size.
        /// </summary>
        public void moveTo(int x, int y, Rectangle imgBounds)
        {
            this.m_containingRect.X = x;
            this.m_containingRect.Y = y;
            m_containingRect = CShape.checkRectInBounds(m_containingRect, imgBounds);
            setGrapPath();
        }

        public void rotate(Graphics g, Rectangle imgBounds)
        {
        }

        /// <summary>
        /// Must be called at the start of a drag, before any move call, because move adds the mouse
        /// offset to this snapshot.
        /// </summary>
        public void setFirstCoords()
        {
            this.firstClickRectangle = this.containingRectangle;
        }

        /// <summary>
        /// True only if all four corners of this rectangle pass the other rectangle's Contains
        /// test. Contains leaves out the right and bottom edges, so for this (10,10,20,20) the
        /// corner (30,30) fails against another rectangle (0,0,30,30); the outer rectangle must be
        /// at least one pixel wider and taller.
        /// </summary>
        public bool isNestedIn(IShape shap)
        {
            Rectangle tmpRect = this.containingRectangle;
            Point tmplt = new Point(tmpRect.Left, tmpRect.Top);
            Point tmprt = new Point(tmpRect.Right, tmpRect.Top);
            Point tmplb = new Point(tmpRect.Left, tmpRect.Bottom);
            Point tmprb = new Point(tmpRect.Right, tmpRect.Bottom);
            if (shap.containingRectangle.Contains(tmplt))
            {
                if (shap.containingRectangle.Contains(tmprt))
                {
                    if (shap.containingRectangle.Contains(tmplb))
                    {
                        if (shap.containingRectangle.Contains(tmprb))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Ellipse in local coordinates from 0,0, enlarged by the full pen width so the outline
        /// fits: width 100 with pen width 4 gives a 104-wide ellipse.
        /// </summary>
        public System.Drawing.Drawing2D.GraphicsPath getClippingRegion()
        {
            System.Drawing.Drawing2D.GraphicsPath tempPath = new System.Drawing.Drawing2D.GraphicsPath();
            int halfPenThickness = (int)pen.Width;
            tempPath.AddEllipse(new Rectangle(0, 0, (int)this.containingRectangle.Width + halfPenThickness,
                (int)this.containingRectangle.Height + halfPenThickness));
            return tempPath;
        }

        //polymorphic methods
        private Point makePoint(PointF center, double radius, double angle)
        {
            return new Point(
                (int)(center.X + radius * Math.Cos(angle)),
                (int)(center.Y + radius * Math.Sin(angle)));
        }
        /// <summary>
        /// Returns nPoints vertices spaced 2π/nPoints apart, starting at startAngle and going in
        /// increasing angle. With centre (100,100), radius 50, 4 points and start 0, the first
        /// vertex is (150,100) and the second is (100,150), since screen y grows downward.
        /// </summary>
        private Point[] makeRegularPolygon(PointF center, float radius, int nPoints, double startAngle)
        {
            Point[] points = new Point[nPoints];
            double angle = 2.0 * Math.PI / nPoints;
            for (int i = 0; i < nPoints; i++)
            {
                points[i] = makePoint(center, radius, startAngle);
                startAngle = startAngle + angle;
            }
            return points;
        }
        /// <summary>
        /// The radius is half the rectangle's width and the height is ignored, so an ellipse
        /// becomes a regular polygon as wide as it is. numSides must be at least 1, or points[0]
        /// below throws IndexOutOfRangeException.
        /// </summary>
        public polygon convertToPolygon(int zoomVal,int numSides)
        {
            polygon tmpPoly = new polygon(this.pen, m_scalePercent_curr);

            Point center = new Point(this.containingRectangle.X + this.containingRectangle.Width / 2, this.containingRectangle.Y + this.containingRectangle.Height / 2);

            double startAngle = 0;
            Point[] points = this.makeRegularPolygon(center, containingRectangle.Width / 2, numSides, startAngle);
            for (int i = 0; i < points.Length; i++)
            {
                tmpPoly.points.Add(points[i]);
            }
            // Repeats the first vertex so the polygon's point list ends where it starts.
            tmpPoly.points.Add(points[0]);
            tmpPoly.createHandles(zoomVal);
            tmpPoly.setContainingRect();
            tmpPoly.setGrapPath();
            tmpPoly.isModified = true;
            tmpPoly.isImageCreated = this.isImageCreated;
            tmpPoly.picBox = this.picBox;
            tmpPoly.tabPage = this.tabPage;
            tmpPoly.tempFilePath = this.tempFilePath;
            // The transformations list is handed to the polygon and re-parented to it, so it
            // points at the new shape from then on.
            tmpPoly.transformations = this.transformations;
            tmpPoly.transformations.setParentShape(tmpPoly);
            tmpPoly.absoluteCounts = this.absoluteCounts;
            tmpPoly.includeOutline = this.includeOutline;
            tmpPoly.isCompound = this.isCompound;
            tmpPoly.isInactive = this.isInactive;
            tmpPoly.isSelected = this.isSelected;
            tmpPoly.varCode = this.varCode;
            tmpPoly.varIdStr = this.varIdStr;
            tmpPoly.zOrder = this.zOrder;
            return tmpPoly;
        }

        //convert the shape so it retains everything from current class instance, but changes type to rectangle
        public rectangle convertToRectangle(int zoomVal)
        {
            rectangle tmpRect = new rectangle(this.containingRectangle, this.pen, this.zOrder, this.m_scalePercent_curr);
            tmpRect.containingRectangle = this.containingRectangle;
            tmpRect.pen = this.pen;
            tmpRect.firstClickRectangle = this.firstClickRectangle;
            tmpRect.createHandles(zoomVal);
            tmpRect.isHandlesVisible = this.isHandlesVisible;
            tmpRect.isImageCreated = this.isImageCreated;
            tmpRect.isModified = true;
            tmpRect.picBox = this.picBox;
            tmpRect.tabPage = this.tabPage;
            tmpRect.tempFilePath = this.tempFilePath;
            // As in convertToPolygon, the transformations list is re-parented to the new shape.
            tmpRect.transformations = this.transformations;
            tmpRect.transformations.setParentShape(tmpRect);
            tmpRect.absoluteCounts = this.absoluteCounts;
            tmpRect.includeOutline = this.includeOutline;
            tmpRect.isCompound = this.isCompound;
            tmpRect.isInactive = this.isInactive;
            tmpRect.isSelected = this.isSelected;
            tmpRect.varCode = this.varCode;
            tmpRect.varIdStr = this.varIdStr;
            tmpRect.zOrder = this.zOrder;
            return tmpRect;
        }
        /// <summary>
        /// Handles are cleared and made again after isSquare is set, because createHandles adds
        /// handles only when the list is empty.
        /// </summary>
        public rectangle convertToSquare(int zoomVal)
        {
            rectangle tmpRect = this.convertToRectangle(zoomVal);
            tmpRect.handles.Clear();
            tmpRect.isSquare = true;
            tmpRect.createHandles(zoomVal);
            tmpRect.absoluteCounts = this.absoluteCounts;
            tmpRect.includeOutline = this.includeOutline;
            tmpRect.isCompound = this.isCompound;
            tmpRect.isInactive = this.isInactive;
            tmpRect.isSelected = this.isSelected;
            tmpRect.varCode = this.varCode;
            tmpRect.varIdStr = this.varIdStr;
            tmpRect.zOrder = this.zOrder;
            return tmpRect;
        }
        /// <summary>
        /// Paints the fill into the shape's bitmap in local coordinates and does nothing when there
        /// is no bitmap. With an outline, the fill starts a pen width in and is a pen width
        /// smaller; without one, it grows by a pen width. For 100x100 with pen width 4: (4,4,96,96)
        /// or (0,0,104,104).
        /// </summary>
        public void fill(Color col)
        {
            if (this.bitmap != null)
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(this.bitmap))
                {
                    System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(col);
                    Rectangle rect = new Rectangle(0, 0, (int)this.containingRectangle.Width, (int)this.containingRectangle.Height);

                    int halfPenThickness = (int)pen.Width;
                    if (this.includeOutline)
                    {
                        rect.X += halfPenThickness;
                        rect.Y += halfPenThickness;
                        rect.Width = rect.Width - halfPenThickness;
                        rect.Height = rect.Height - halfPenThickness;
                    }
                    else
                    {
                        rect.Width += halfPenThickness;
                        rect.Height += halfPenThickness;
                    }

                    g.FillEllipse(brush, rect);
                }
            }
        }

        /// <summary>
        /// Makes a new circle at the current zoom, copies base-class state through cloneBase, then
        /// copies this class's fields. The containing rectangle and rotation data are built as new
        /// values rather than assigned.
        /// </summary>
        public IShape clone(bool copyHandles)
        {
            circle c = new circle((int)this.m_scalePercent_curr);
            c.cloneBase(this, copyHandles);
            c.containingRectangle = new Rectangle(this.containingRectangle.X, this.containingRectangle.Y, this.containingRectangle.Width, this.containingRectangle.Height);
            c.isInactive = this.isInactive;
            c.divId = this.divId;
            c.divListStr = this.divListStr;
            c.firstClickRectangle = this.firstClickRectangle;
            c.m_containingRectBeforeScaling = this.m_containingRectBeforeScaling;
            c.zOrder = this.zOrder;
            c.isHandlesVisible = this.isHandlesVisible;
            c.isInactive = this.isInactive;
            rotationData rot = new rotationData();
            rot.isClockwise = this.rotation.isClockwise;
            rot.isSet = this.rotation.isSet;
            rot.rotationDegrees = this.rotation.rotationDegrees;
            c.rotation = rot;
            c.tabPage = this.tabPage;
            c.varIdStr = this.varIdStr;
            c.isSelected = this.isSelected;
            return c;
        }

        /// <summary>
        /// sets the temp file path to where the image is to be stored
        /// </summary>
        /// <example>
        /// circle blue_circle = new circle(100);
        /// blue_circle.setTempFilePath();
        /// </example>
        public void setTempFilePath()
        {
            // Path.GetTempFileName creates a unique empty file on disk and returns its path; it
            // throws IOException if no file can be created.
            m_tempFilePath = System.IO.Path.GetTempFileName();
        }
        public string testFunction()
        {
            return "testing...";
        }
        public string testFunc()
        {
            return "IShape.testFunc()";
        }
        /// <summary>
        /// Expects at least three numeric strings, "x", "y" and "radius"; Convert.ToInt32 throws
        /// FormatException on text that isn't a number. Coordinates "50","60","10" give the
        /// rectangle (40,50,20,20). The rectangle is set even when the radius is zero or negative,
        /// but only a positive radius returns true.
        /// </summary>
        public bool setFromHtmlCoords(string[] coords, int zOrder)
        {
            bool tmp = false;
            if (coords != null && coords.Length > 2)
            {
                int x = Convert.ToInt32(coords[0]);
                int y = Convert.ToInt32(coords[1]);
                int radius = Convert.ToInt32(coords[2]);
                tmp = (radius > 0);
                Rectangle rect = new Rectangle();

                rect.X = x-radius;
                rect.Y = y-radius;
                rect.Width = rect.Height = radius*2;

                this.containingRectangle = rect;
                this.zOrder = zOrder;
                // Handles are added only if the shape has none yet.
                this.createHandles(1);
            }
            return tmp;
        }
        /// <summary>
        /// With offsetByContainingrect false, the centre is relative to the rectangle's own
        /// top-left corner; with true, it is in canvas coordinates. The radius is padded by half
        /// the pen width: rectangle (40,50,20,20) with pen width 4 gives "50,60,12", or "10,10,12"
        /// without the offset.
        /// </summary>
        public string getHtmlCoordsStr(bool offsetByContainingrect)
        {
            //format:  coords = "x, y, radius"
            string coords;

            int left = 0;
            int top = 0;
            if (offsetByContainingrect)
            {
                left = this.containingRectangle.Left;
                top = this.containingRectangle.Top;
            }
            // The cast comes before the integer division, so a pen width of 3 pads by 1. Reading
            // these coords back with setFromHtmlCoords gives a radius larger by this pad.
            int pad = (int)pen.Width / 2;
            coords = Convert.ToString(left + containingRectangle.Width/2) + ",";
            coords += Convert.ToString(top + containingRectangle.Height/2) + ",";
            coords += Convert.ToString(containingRectangle.Width/2+pad);
            return coords;
        }

        /// <summary>
        /// A new path is built on each call, so it always matches the rectangle at the time of the
        /// last move or scale.
        /// </summary>
        public void setGrapPath()
        {
            m_grapPath = new System.Drawing.Drawing2D.GraphicsPath();
            m_grapPath.AddEllipse(this.containingRectangle);
        }

        /// <summary>
        /// Scales the baseline rectangle by current over baseline percentage, about the offset
        /// point. Baseline (100,100,50,50) going from 100 to 200 with offset (10,10) gives
        /// (190,190,100,100). The baseline itself is not changed, so scale(200) and then scale(150)
        /// gives 1.5 times the baseline, not 3 times. The baseline percentage must not be zero.
        /// </summary>
        private void setScaledRect(Point offset)
        {
            double scaleFactorRel = (double)m_scalePercent_curr / (double)m_scalePercent_BeforeScaling;
            if (m_containingRectBeforeScaling.IsEmpty)
            {
                m_containingRectBeforeScaling = m_containingRect;
            }
            m_containingRect.X = offset.X + (int)((m_containingRectBeforeScaling.X - offset.X) * scaleFactorRel);
            m_containingRect.Y = offset.Y + (int)((m_containingRectBeforeScaling.Y - offset.Y) * scaleFactorRel);
            m_containingRect.Width = (int)((m_containingRectBeforeScaling.Width) * scaleFactorRel);
            m_containingRect.Height = (int)((m_containingRectBeforeScaling.Height) * scaleFactorRel);
        }

        /// <summary>
        ///  Checks to see if the given point intersects or lies within the shape.
        /// </summary>
        /// <param name="pt">The point to check.</param>
        /// <param name="isCurrentlySelected">Widens the hit area when the shape is selected.</param>
        public bool isPointInShape(Point pt, bool isCurrentlySelected)
        {
            Rectangle hitTestRectangle = this.containingRectangle; //copy of the containing rectangle, inflated by the pen width
            hitTestRectangle.Inflate((int)(pen.Width / 2), (int)(pen.Width / 2));
            if (isCurrentlySelected)
            {
                hitTestRectangle.Inflate(global.shape_hittest_increment, global.shape_hittest_increment);
            }
            if (hitTestRectangle.Contains(pt))
            {
                System.Drawing.Drawing2D.GraphicsPath tempPath = new System.Drawing.Drawing2D.GraphicsPath();
                tempPath.AddEllipse(hitTestRectangle);
                if (this.m_grapPath != null
                    && this.m_grapPath.IsVisible(pt))
                {
                    return true;
                }
                else if (tempPath != null && tempPath.IsVisible(pt))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the handle point diagonally opposite, at zoom 1: index 0 (top-left) pairs with 3
        /// (bottom-right) and 1 (top-right) with 2 (bottom-left). Any other index returns the
        /// top-left point.
        /// </summary>
        public Point getOppositePoint(int handleIndex)
        {
            Point[] p2 = getHandlePoints(1.0f);
            switch (handleIndex)
            {
                case 0:
                    return p2[3];
                case 1:
                    return p2[2];
                case 2:
                    return p2[1];
                case 3:
                    return p2[0];
                default:
                    return p2[0];
            }
        }

        /// <summary>
        /// gets a list of points that specify where the points are to be placed for the ellipse shape
        /// </summary>
        /// <param name="zoomVal">zoom factor to apply, 1=100%, .5=half</param>
        public Point[] getHandlePoints(float zoomVal)
        {
            Point[] p2 = null;
            Rectangle box = this.containingRectangle;
            //calc bounds {L,T,W,H}
            int L = (int)(box.X * zoomVal);
            int T = (int)(box.Y * zoomVal);
            int W = (int)(box.Width * zoomVal);
            int H = (int)(box.Height * zoomVal);
            p2 = new Point[4];
            p2[0] = new Point(L, T);
            p2[1] = new Point(L + W, T);
            p2[2] = new Point(L, T + H);
            p2[3] = new Point(L + W, T + H);
            return p2;
        }

        /// <summary>
        /// Adds four corner handles only when there are none and then returns true; otherwise it
        /// returns false and leaves the existing handles where they are. The top-left and
        /// bottom-right handles use the NW-SE resize cursor, and the other two use NE-SW.
        /// </summary>
        public bool createHandles(float zoomVal)
        {
            if (this.handles == null || this.handles.Count == 0)
            {
                Point[] p2 = getHandlePoints(zoomVal);
                if (this.handles == null)
                {
                    this.handles = new List<handleControl>();
                }
                handles.Add(new handleControl(p2[0], Cursors.SizeNWSE, 0, this));
                handles.Add(new handleControl(p2[1], Cursors.SizeNESW, 1, this));
                handles.Add(new handleControl(p2[2], Cursors.SizeNESW, 2, this));
                handles.Add(new handleControl(p2[3], Cursors.SizeNWSE, 3, this));
                return true;
            }
            else return false;
        }
    }
}
