/*
 * Models a rectangle or square in a drawing editor. A single bounding Rectangle drives drawing,
 * hit tests, overlap and nesting checks, resize handles, clipping paths and HTML image-map
 * coordinates. Scaling always starts from a snapshot that setPointsBeforeResize (or move) records,
 * and scale recomputes the box from that snapshot around an offset. A nonzero rotation sends
 * drawing through rotate, which also refills points with the turned corners that getHandlePoints
 * then reads. The convert methods build a square, rectangle, circle or polygon and copy this
 * shape's state onto it. NonSerialized fields, such as the UI controls, temp path and scaling
 * snapshot, come back empty after binary deserialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;

namespace ZalleLia
{
    [Serializable()]
    public class rectangle : CShape, IShape
    {
        /// <summary>
        /// Bounding box that every geometric method reads. The move, scale and HTML-coordinate
        /// methods rewrite it in place.
        /// </summary>
        private Rectangle m_containingRect;
        [NonSerialized]
        private string m_varIdStr;
        /// <summary>
        /// Base box for scaling. setScaledRect fills it from the current box when it is empty, so
        /// after deserialization the first scale call snapshots whatever box the shape then has.
        /// </summary>
        [NonSerialized]
        private Rectangle m_containingRectBeforeScaling;
        private float m_scaleFactor = 1f;
        /// <summary>
        /// Box at the start of a drag. move adds the whole mouse delta to this box, not to the
        /// current one, so repeated move calls during one drag do not add up.
        /// </summary>
        [NonSerialized]
        private Rectangle m_firstClickRectangle;
        private bool m_IsCompound = false;
        [NonSerialized]
        private String m_tempFilePath;
        [NonSerialized]
        private bool m_isImageCreated;
        /// <summary>
        /// Chooses between four corner handles and eight corner-and-edge handles in
        /// getHandlePoints, createHandles and getOppositePoint.
        /// </summary>
        private bool m_isSquare;
        [NonSerialized]
        private PictureBox m_picBox;
        [NonSerialized]
        private TabPage m_tabPage;
        /// <summary>
        /// A nonzero rotationDegrees makes draw go through rotate and makes getHandlePoints read
        /// points instead of the box.
        /// </summary>
        private rotationData m_rotation;
        /// <summary>
        /// Corners of the turned outline as rotate computes them, truncated to whole pixels. They
        /// are filled only once rotate has run.
        /// </summary>
        private List<Point> m_points;
        [NonSerialized]
        private string m_divListStr;
        [NonSerialized]
        private string m_divId;
        private bool m_isInactive = false;
        [NonSerialized]
        private bool m_isSelected;
        private int m_zOrder;
        
        [NonSerialized]
        private string m_publishedFilePath;

        /// <summary>
        /// Starts with an empty box and adds no outline transformation. clone builds on this
        /// constructor and fills in the rest itself.
        /// </summary>
        public rectangle(int currentScale)
            :base(currentScale)
        {
            this.containingRectangle = default(Rectangle);
        }

        /// <summary>
        /// Adds an outline transformation tied to this shape and its pen, so shapes made this way
        /// always carry an outline.
        /// </summary>
        public rectangle(Rectangle rec, Pen pen, int zOrder, int currentScale)
            :base(currentScale)
        {
            this.containingRectangle = rec;
            this.pen = pen;

            transformations.Add(new outlineClass(this, this.pen));
            m_zOrder = zOrder;
        }

        /// <summary>
        /// Same as the four-argument constructor, except that the outline transformation is added
        /// only when includeLine is true.
        /// </summary>
        public rectangle(Rectangle rec, Pen pen, int zOrder, bool includeLine, int currentScale)
            : base(currentScale)
        {
            this.containingRectangle = rec;

            this.pen = pen;
            if (includeLine)
            {
                transformations.Add(new outlineClass(this, this.pen));
            }
            
            m_zOrder = zOrder;
        }

        public Rectangle containingRectangle
        {
            get { return this.m_containingRect; }
            set { this.m_containingRect = value; }
        }

        public string publishedFilePath
        {
            get { return this.m_publishedFilePath; }
            set { this.m_publishedFilePath = value; }
        }

        /// <summary>
        /// Shape keyword for an HTML image-map area. It goes with the four numbers from
        /// getHtmlCoordsStr.
        /// </summary>
        public string getHtmlShapeStr
        {
            get
            {
                return "rect";
            }
        }

        public string varIdStr
        {
            get { return m_varIdStr; }
            set { m_varIdStr = value; }
        }

        public int zOrder
        {
            get { return m_zOrder; }
            set { m_zOrder=value; }
        }

        public bool isSelected
        {
            get { return m_isSelected; }
            set { m_isSelected = value; }
        }

        public bool isInactive
        {
            get { return m_isInactive; }
            set { m_isInactive = value; }
        }

        public List<Point> points
        {
            get { return m_points;}
            set { m_points = value; }
        }

        public string divListStr
        {
            get { return m_divListStr; }
            set { m_divListStr = value; }
        }

        public string divId
        {
            get { return m_divId; }
            set { m_divId = value;}
        }
        public rotationData rotation
        {
            get { return m_rotation; }
            set { m_rotation = value; }
        }

        public Rectangle firstClickRectangle
        {
            get { return this.m_firstClickRectangle; }
            set { this.m_firstClickRectangle = value; }
        }

        public PictureBox picBox
        {
            get { return m_picBox; }
            set { m_picBox = value; }
        }

        public TabPage tabPage
        {
            get { return m_tabPage; }
            set { m_tabPage = value; }
        }

        public bool isImageCreated
        {
            get { return m_isImageCreated; }
            set { m_isImageCreated = value; }
        }

        public String tempFilePath
        {
            get { return m_tempFilePath; }
            set { m_tempFilePath = value; }
        }

        public string htmlShapeType
        {
            get { return "rect"; }
        }

        public bool isCompound
        {
            get { return this.m_IsCompound; }
            set { this.m_IsCompound = value; }
        }

        public bool isSquare
        {
            get { return this.m_isSquare; }
            set { this.m_isSquare = value; }
        }

        /// <summary>
        /// Without rotation the stored box is drawn as it is. With a rotation, rotate draws the
        /// turned outline instead and also refreshes points.
        /// </summary>
        public void draw(Graphics g, int zoomVal, Rectangle imgBounds)  // drawing a rectangle is a lot easier than drawing a circle!
        {
            if (rotation.rotationDegrees != 0)
            {
                rotate(g, imgBounds);
                return;
            }
            g.DrawRectangle(this.pen, containingRectangle);
        }


        /// <summary>
        /// Rebuilds the box from the snapshot, scaling by the ratio of current to base percent
        /// around offset. It relies on setPointsBeforeResize having recorded the base percent.
        /// </summary>
        private void setScaledRect(Point offset)
        {
            // The double casts avoid integer division: 150/100 gives 1.5 here rather than 1.
            double scaleFactor = (double)m_scalePercent_curr / (double)m_scalePercent_BeforeScaling;

            // Lazy snapshot: if none has been taken yet, the current box becomes the base.
            if (m_containingRectBeforeScaling.IsEmpty)
            {
                m_containingRectBeforeScaling = this.m_containingRect;
            }

            // Scales the distance from offset, so the offset point stays fixed. With offset
            // (10,10), snapshot X 30 and factor 1.5, X becomes 10 + (int)(20*1.5) = 40. The int
            // casts truncate toward zero.
            this.m_containingRect.X = offset.X + (int)((m_containingRectBeforeScaling.X - offset.X) * scaleFactor);
            this.m_containingRect.Y = offset.Y + (int)((m_containingRectBeforeScaling.Y - offset.Y) * scaleFactor);
            this.m_containingRect.Width = (int)(m_containingRectBeforeScaling.Width * scaleFactor);
            this.m_containingRect.Height = (int)(m_containingRectBeforeScaling.Height * scaleFactor);
        }

        /// <summary>
        /// Always works from the stored snapshot rather than the current box, so calling it again
        /// with another percent does not compound rounding loss.
        /// </summary>
        public void scale(int scalePercent, Point offset)
        {
            this.m_scalePercent_curr = scalePercent;
            setScaledRect(offset);
            setGrapPath();
        }

        /// <summary>
        /// Circles are handed to the circle's own test. Rectangles count as overlapping only when a
        /// corner of the other lies inside this one. Polygons count when any vertex does. Every
        /// other shape type returns false.
        /// </summary>
        public bool overlaps(IShape shap)
        {
            Rectangle rec1 = this.containingRectangle;
            if (shap is circle)
            {
                return shap.overlaps(this);
            }
            else if (shap is rectangle)
            {
                // Rectangle.Contains includes the left and top edges but excludes the right and
                // bottom ones. So this box (0,0,10,10) and another box at (10,0) return false,
                // because the corner (10,0) falls outside.
                Rectangle rec2 = shap.containingRectangle;

                Point rect2_Pt1 = new Point(rec2.X, rec2.Y);
                Point rect2_Pt2 = new Point(rec2.Right, rec2.Y);
                Point rect2_Pt3 = new Point(rec2.X, rec2.Bottom);
                Point rect2_Pt4 = new Point(rec2.Right, rec2.Bottom);

                if (rec1.Contains(rect2_Pt1) ||
                    rec1.Contains(rect2_Pt2) ||
                    rec1.Contains(rect2_Pt3) ||
                    rec1.Contains(rect2_Pt4))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (shap is polygon)
            {
                polygon poly = (polygon)shap;
                foreach (Point pt in poly.points)
                {
                    if (rec1.Contains(pt)) return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Moves with no bounds check. The overloads taking imgBounds pass the result through
        /// checkRectInBounds.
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
            this.m_containingRect = checkRectInBounds(this.m_containingRect, imgBounds);
            setGrapPath();
        }

        /// <summary>
        /// Absolute placement of the top-left corner. It is then adjusted against imgBounds like
        /// moveBy.
        /// </summary>
        public void moveTo(int x, int y, Rectangle imgBounds)
        {
            this.m_containingRect.X = x;
            this.m_containingRect.Y = y;
            this.m_containingRect = checkRectInBounds(this.m_containingRect, imgBounds);
            setGrapPath();
        }

        /// <summary>
        /// True only when all four corners of this box lie in the other shape's containing
        /// rectangle. Because Contains excludes the right and bottom edges, two identical boxes
        /// (0,0,10,10) are not nested: the corner (10,0) fails.
        /// </summary>
        public bool isNestedIn(IShape shap)
        {
            Rectangle rec1 = this.containingRectangle;
            Point rect1_pt1 = new Point(rec1.Left, rec1.Top);
            Point rect1_pt2 = new Point(rec1.Right, rec1.Top);
            Point rect1_pt3 = new Point(rec1.Left, rec1.Bottom);
            Point rect1_pt4 = new Point(rec1.Right, rec1.Bottom);

            if (shap.containingRectangle.Contains(rect1_pt1))
            {
                if (shap.containingRectangle.Contains(rect1_pt2))
                {
                    if (shap.containingRectangle.Contains(rect1_pt3))
                    {
                        if (shap.containingRectangle.Contains(rect1_pt4))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        // method for rectangle to become a square
        public rectangle convertToSquare(int zoomVal)
        {
            // Height is set to width, so the top-left corner and width are kept. For example,
            // 40x25 becomes 40x40.
            rectangle rect1 = (rectangle)this.clone(false);                  // create a new rectangle with the same outline, width, and pen
            rect1.containingRectangle = new Rectangle(rect1.containingRectangle.X, rect1.containingRectangle.Y,
                rect1.containingRectangle.Width, rect1.containingRectangle.Width);              // set the height to the width to get a square
            rect1.isSquare = true;
            // createHandles does nothing while the list holds items, so clearing it first is what
            // lets the four-handle square layout appear.
            rect1.handles.Clear();                  // handles must be recreated
            rect1.createHandles(zoomVal);
            rect1.absoluteCounts = this.absoluteCounts;
            rect1.includeOutline = this.includeOutline;
            rect1.isCompound = this.isCompound;
            rect1.isInactive = this.isInactive;
            rect1.isSelected = this.isSelected;
            rect1.varCode = this.varCode;
            rect1.varIdStr = this.varIdStr;
            rect1.zOrder = this.zOrder;
            return rect1;
        }

        /// <summary>
        /// Turns the box about its centre and optionally draws it. The centre uses integer halves:
        /// X 10 and width 31 give 25. Passing a null Graphics only refreshes points.
        /// </summary>
        public void rotate(Graphics g, Rectangle imgBounds)
        {
            GraphicsPath gPath = new GraphicsPath();

            Matrix rotateMatrix = new Matrix(1, 0, 0, 1, 0, 0);
            
            PointF pt = new PointF();
            
            pt = new PointF(containingRectangle.X + containingRectangle.Width / 2,
                containingRectangle.Y + containingRectangle.Height / 2);
            gPath.AddRectangle(containingRectangle);            

            int i = rotation.rotationDegrees;
            // Matrix.RotateAt treats positive angles as clockwise on the y-down GDI+ surface, so
            // the counterclockwise case is negated.
            if (!rotation.isClockwise)
            {
                i = -i;
            }
            rotateMatrix.RotateAt(i, pt);

            gPath.Transform(rotateMatrix);

            // Each call replaces points with a fresh list of the transformed path points,
            // truncated to int.
            points = new List<Point>();
            for (int j = 0; j < gPath.PathPoints.Length; j++)
            {
                points.Add(new Point((int)gPath.PathPoints[j].X,
                    (int)gPath.PathPoints[j].Y));
            }
            setGrapPath(); 
            if (g != null)
            {
                g.DrawPath(pen, gPath);
            }

            gPath.Dispose();
            
        }

        // method for square to backward to be a rectangle
        public rectangle convertToRectangle(int zoomVal)
        {
            // Both sides are set to the width here as well, so the size stays as it is. Only
            // isSquare and the handle layout (eight handles once cleared and recreated) change,
            // and the copy's transformations are pointed at the copy.
            rectangle rect1 = (rectangle)(this.clone(false));
            rect1.containingRectangle = new Rectangle(rect1.containingRectangle.X, rect1.containingRectangle.Y,
                rect1.containingRectangle.Width, rect1.containingRectangle.Width);
            rect1.isSquare = false;
            rect1.handles.Clear();
            rect1.createHandles(zoomVal);
            rect1.transformations.setParentShape(rect1);
            rect1.absoluteCounts = this.absoluteCounts;
            rect1.includeOutline = this.includeOutline;
            rect1.isCompound = this.isCompound;
            rect1.isInactive = this.isInactive;
            rect1.isSelected = this.isSelected;
            rect1.varCode = this.varCode;
            rect1.varIdStr = this.varIdStr;
            rect1.zOrder = this.zOrder;
            return rect1;
        }

        // method for rectangle, when created with square handles, to become a circle
        public circle convertToCircle(int zoomVal)
        {
            // The circle first gets this box, then a width-by-width box. A 40x25 rectangle becomes
            // a circle bounded by 40x40 at the same top-left corner.
            circle circ1 = new circle(this.containingRectangle,
                this.pen, this.zOrder, this.m_scalePercent_curr);          // calls a specific constructor for circles
            circ1.containingRectangle = new Rectangle(containingRectangle.X, containingRectangle.Y,
                containingRectangle.Width, containingRectangle.Width);
            circ1.firstClickRectangle = circ1.containingRectangle;
            circ1.createHandles(zoomVal);                                 // handles must be recreated
            circ1.isHandlesVisible = true;
            circ1.setGrapPath();
            circ1.isImageCreated = this.isImageCreated;
            circ1.isModified = true;
            circ1.picBox = this.picBox;
            circ1.tabPage = this.tabPage;
            circ1.tempFilePath = this.tempFilePath;
            // Hands this shape's transformations to the circle and makes the circle their parent.
            circ1.transformations = this.transformations;
            circ1.transformations.setParentShape(circ1);
            circ1.absoluteCounts = this.absoluteCounts;
            circ1.includeOutline = this.includeOutline;
            circ1.isCompound = this.isCompound;
            circ1.isInactive = this.isInactive;
            circ1.isSelected = this.isSelected;
            circ1.varCode = this.varCode;
            circ1.varIdStr = this.varIdStr;
            circ1.zOrder = this.zOrder;

            return circ1;
        }

        // method for rectangle, when created with square handles, to become a polygon
        public polygon convertToPolygon(int zoomVal)
        {
            polygon pol1 = new polygon(this.pen, this.m_scalePercent_curr);
            Rectangle cont = this.containingRectangle;

            // Five points walk top-left, top-right, bottom-right and bottom-left, then repeat the
            // first point so the outline closes.
            pol1.points.Add(new Point(cont.Left, cont.Top));
            pol1.points.Add(new Point(cont.Right, cont.Top));
            pol1.points.Add(new Point(cont.Right, cont.Bottom));
            pol1.points.Add(new Point(cont.Left, cont.Bottom));
            pol1.points.Add(new Point(cont.Left, cont.Top));

            pol1.containingRectangle = cont;
            pol1.setGrapPath();

            pol1.firstClickPoints = pol1.points;
            pol1.firstClickRectangle = cont;

            pol1.createHandles(zoomVal);
            pol1.isHandlesVisible = this.isHandlesVisible;
            pol1.isImageCreated = this.isImageCreated;
            pol1.isModified = true;
            pol1.picBox = this.picBox;
            pol1.tabPage = this.tabPage;
            pol1.tempFilePath = this.tempFilePath;

            // As with convertToCircle, this shape's transformations move to the polygon with the
            // polygon as their parent.
            pol1.transformations = this.transformations;
            pol1.transformations.setParentShape(pol1);
            pol1.absoluteCounts = this.absoluteCounts;
            pol1.includeOutline = this.includeOutline;
            pol1.isCompound = this.isCompound;
            pol1.isInactive = this.isInactive;
            pol1.isSelected = this.isSelected;
            pol1.varCode = this.varCode;
            pol1.varIdStr = this.varIdStr;
            pol1.zOrder = this.zOrder;

            return pol1;
        }

        /// <summary>
        /// Drag step: xdif and ydif are offsets from the drag start stored in firstClickRectangle.
        /// imgBounds is a struct copy, so shrinking it leaves the caller's value alone.
        /// </summary>
        public void move(int zoomVal, Graphics g, int xdif, int ydif, Rectangle imgBounds)
        {
            int widthLess = (int)pen.Width;

            // Keeps the stroke inside the image. With pen width 5, X moves by 2 and Width shrinks
            // by 5, so the margin is 2 on the left and 3 on the right.
            imgBounds.X += widthLess / 2;
            imgBounds.Width -= widthLess;
            imgBounds.Y += widthLess / 2;
            imgBounds.Height -= widthLess;

            int newX;
            int newY;

            newX = firstClickRectangle.X + xdif;
            newY = firstClickRectangle.Y + ydif;
            this.m_containingRect.X = newX;
            this.m_containingRect.Y = newY;

            this.m_containingRect = checkRectInBounds(this.m_containingRect, imgBounds);

            // Taken after clamping, so a later scale call starts from the moved, in-bounds box.
            setPointsBeforeResize();

            if (g != null)
            {
                g.DrawRectangle(this.pen, containingRectangle);
            }

            setGrapPath();
        }

        public void setPointsBeforeResize()
        {
            this.m_scalePercent_BeforeScaling = this.m_scalePercent_curr;
            this.m_containingRectBeforeScaling = this.m_containingRect;
        }

        /// <summary>
        /// Records a snapshot expressed before a size factor. With sizeFactor 2, X 50 becomes 25
        /// and width 31 becomes 15 (truncated).
        /// </summary>
        public void setPointsBeforeResize(float sizeFactor)
        {
            this.m_scalePercent_BeforeScaling = this.m_scalePercent_curr;
            
            this.m_containingRectBeforeScaling = this.m_containingRect;
            this.m_containingRectBeforeScaling.X = (int)((float) m_containingRectBeforeScaling.X / sizeFactor);
            this.m_containingRectBeforeScaling.Y = (int)((float)m_containingRectBeforeScaling.Y / sizeFactor);
            this.m_containingRectBeforeScaling.Width = (int)((float)m_containingRectBeforeScaling.Width / sizeFactor);
            this.m_containingRectBeforeScaling.Height = (int)((float)m_containingRectBeforeScaling.Height / sizeFactor);
        }

        /// <summary>
        /// Paints into the shape's bitmap, using bitmap-local coordinates from (0,0) and sized to
        /// the box. Nothing happens when there is no bitmap.
        /// </summary>
        public void fill(Color col)
        {
            if (bitmap != null)
            {
                Graphics g = Graphics.FromImage(bitmap);
                SolidBrush brush = new SolidBrush(col);
                Rectangle bitmapRect = new Rectangle(0, 0, this.containingRectangle.Width, this.containingRectangle.Height);

                int lineWidth = (int)pen.Width;
                // With pen width 3 and a 40x20 box, an outline gives the fill area (3,3,37,17).
                // Without an outline it is (0,0,43,23).
                if (includeOutline)
                {
                    bitmapRect.X += lineWidth;
                    bitmapRect.Y += lineWidth;
                    bitmapRect.Width -= lineWidth;
                    bitmapRect.Height -= lineWidth;
                }
                else
                {
                    bitmapRect.Width += lineWidth;
                    bitmapRect.Height += lineWidth;
                }
                g.FillRectangle(brush, bitmapRect);
                g.Dispose();
            }
        }

        public void setFirstCoords()
        {
            this.firstClickRectangle = this.containingRectangle;
        }

        /// <summary>
        /// Builds an independent copy: cloneBase copies the base state, then this class's fields
        /// are assigned. Points are copied into a new list and rotationData is rebuilt field by
        /// field. The picBox and tabPage references are shared.
        /// </summary>
        public IShape clone(bool copyHandles)
        {
            rectangle shap = new rectangle(m_scalePercent_curr);
            shap.cloneBase((CShape)this, copyHandles);
            shap.containingRectangle = new Rectangle(this.containingRectangle.X, this.containingRectangle.Y,
                this.containingRectangle.Width, this.containingRectangle.Height);
            shap.tempFilePath = this.tempFilePath;
            shap.isInactive = this.isInactive;
            shap.divId = this.divId;
            shap.divListStr = this.divListStr;
            shap.firstClickRectangle = this.firstClickRectangle;
            shap.zOrder = this.zOrder;
            shap.isHandlesVisible = this.isHandlesVisible;
            shap.isInactive = this.isInactive;
            shap.isSquare = this.isSquare;
            shap.m_scaleFactor = this.m_scaleFactor;
            // Copying the snapshot lets a scale call on the clone start from the same base as the
            // original.
            shap.m_containingRectBeforeScaling = this.m_containingRectBeforeScaling;
            shap.picBox = this.picBox;

            shap.points = new List<Point>();
            if (this.points != null)
            {
                foreach (Point pt in this.points)
                {
                    shap.points.Add(pt);
                }
            }
            rotationData rot = new rotationData();
            rot.isClockwise = this.rotation.isClockwise;
            rot.isSet = this.rotation.isSet;
            rot.rotationDegrees = this.rotation.rotationDegrees;
            shap.rotation = rot;
            shap.tabPage = this.tabPage;
            shap.isSelected = this.isSelected;
            shap.varIdStr = this.varIdStr;
            return shap;
        }

        public void setTempFilePath()
        {
            // Path.GetTempFileName creates an empty file with a unique name and returns its path.
            this.m_tempFilePath = Path.GetTempFileName();
        }


        /// <summary>
        /// tests the interface functions
        /// </summary>
        /// <returns></returns>
        public string testFunc()
        {
            return "IShape.testFunc()";
        }

        /// <summary>
        /// Returns the box grown by half the pen width on every side: (10,10,40,20) with pen 4
        /// gives (8,8,44,24). The caller receives a new path each time.
        /// </summary>
        public GraphicsPath getClippingRegion()
        {
            GraphicsPath path = new GraphicsPath();
            Rectangle rec = containingRectangle;
            int halfPenWidth = (int)pen.Width / 2;
            rec.Inflate(halfPenWidth, halfPenWidth);
            path.AddRectangle(rec);
            return path;
        }

        /// <summary>
        /// Reads x, y, x1, y1 as corner coordinates. With fewer than four entries it returns false
        /// and changes nothing. Convert.ToInt32 throws on non-numeric text.
        /// </summary>
        public bool setFromHtmlCoords(string[] coords, int zOrder)    // x, y, x1, y1
        {
            bool drawn = false;

            if (coords != null && coords.Length > 3)
            {
                int x = Convert.ToInt32(coords[0]);
                int y = Convert.ToInt32(coords[1]);
                int x1 = Convert.ToInt32(coords[2]);
                int y1 = Convert.ToInt32(coords[3]);

                Rectangle rect = new Rectangle();

                rect.X = x;
                rect.Y = y;
                rect.Width = x1 - x;
                rect.Height = y1 - y;

                containingRectangle = rect;

                // True when either side is positive. So "10,10,10,30" (width 0, height 20) still
                // counts as drawn.
                drawn = (rect.Width) > 0 || (rect.Height) > 0;

                // Equal sides, as in "5,5,25,25", mark the shape as a square. isSquare is never
                // cleared here, and it is set before createHandles so the handle layout matches.
                if (containingRectangle.Width == containingRectangle.Height)    // rectangle is really a square
                {
                    this.isSquare = true;
                }

                this.zOrder = zOrder;

                createHandles(1f);
            }

            return drawn;
        }

        /// <summary>
        /// Pads the box by half the pen width on each side. Box (10,20,40,30) with pen 4 gives
        /// "8,18,52,52", or "-2,-2,42,32" when offsetByContainingrect is false. Reading
        /// "8,18,52,52" back through setFromHtmlCoords gives a box 4 larger each way.
        /// </summary>
        public string getHtmlCoordsStr(bool offsetByContainingrect)
        {
            string retStr;

            int left1 = (offsetByContainingrect) ? containingRectangle.Left : 0;
            int top1 = (offsetByContainingrect) ? containingRectangle.Top : 0;
            int widthAdd = (int)pen.Width / 2;
            left1 -= widthAdd;
            top1 -= widthAdd;
            retStr = left1.ToString() + ",";

            retStr += top1.ToString() + ",";

            int right1 = (!offsetByContainingrect) ? containingRectangle.Right - containingRectangle.Left
                : containingRectangle.Right;
            int bottom1 = (!offsetByContainingrect) ? containingRectangle.Bottom - containingRectangle.Top
                : containingRectangle.Bottom;
            right1 += widthAdd;
            bottom1 += widthAdd;

            retStr += right1.ToString() + ",";
            retStr += bottom1.ToString();

            return retStr;
        }

        /// <summary>
        /// see if mouse click is inside the area defined by the shape object
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public bool isPointInShape(Point pt, bool isCurrentlySelected)
        {
            Rectangle rec = containingRectangle;

            // The stroke counts as inside: pen 5 gives 2.5, truncated to 2. A selected shape gets
            // the extra global margin so its handles stay easy to hit.
            rec.Inflate((int)(pen.Width / 2), (int)(pen.Width / 2));

            if (isCurrentlySelected)
            {
                rec.Inflate(global.shape_hittest_increment, global.shape_hittest_increment);
            }

            return rec.Contains(pt);
        }

        /// <summary>
        /// Uses unzoomed handle points (zoom 1). Square handles map to the diagonal corner. In the
        /// eight-handle layout, corners map diagonally and each edge handle maps to a corner on the
        /// opposite edge. Unknown indexes fall back to the first point.
        /// </summary>
        public Point getOppositePoint(int handleIndex)
        {
            Point[] pts = getHandlePoints(1f);
            
            if (isSquare)
            {
                switch (handleIndex)
                {
                    case 0:
                        return pts[3];
                    case 1:
                        return pts[2];
                    case 2:
                        return pts[1];
                    case 3:
                        return pts[0];
                    default:
                        return pts[0];
                }
            }
            else
            {
                switch (handleIndex)
                {
                    case 0:
                        return pts[7];
                    case 1:
                        return pts[5];
                    case 2:
                        return pts[5];
                    case 3:
                        return pts[2];
                    case 4:
                        return pts[0];
                    case 5:
                        return pts[2];
                    case 6:
                        return pts[0];
                    case 7:
                        return pts[0];
                    default:
                        return pts[0];
                }
            }
        }

        public Point[] getHandlePoints(float zoomVal)
        {
            Point[] pts = null;

            // Handles follow the turned outline in points, so rotate must have run first. The
            // temporary polygon supplies the corner points.
            if (rotation.rotationDegrees != 0) // there are additional calcs for grabbing handles
            {
                polygon poly1 = new polygon(this.m_scalePercent_curr);
                poly1.points = points;
                Point[] truePoints = poly1.getHandlePoints(zoomVal);

                if (this.isSquare)
                {
                    return truePoints;
                }

                // Corners go in the even slots and the midpoint of each pair of neighbouring
                // corners goes in the odd slot between them, walking round the outline.
                pts = new Point[8];

                pts[0] = truePoints[0];
                pts[2] = truePoints[1];
                pts[4] = truePoints[2];
                pts[6] = truePoints[3];
                pts[1] = getMidPoint(pts[0], pts[2]);
                pts[3] = getMidPoint(pts[2], pts[4]);
                pts[5] = getMidPoint(pts[4], pts[6]);
                pts[7] = getMidPoint(pts[6], pts[0]);

                return pts;
            }

            Rectangle rec = containingRectangle;
            // Zoom is applied per value and truncated. Box (10,20,41,30) at 1.5 gives x 15, y 30,
            // width 61, height 45, so the top midpoint lands at (45,30).
            int x = (int)(rec.X * zoomVal);
            int y = (int)(rec.Y * zoomVal);
            int width = (int)(rec.Width * zoomVal);
            int height = (int)(rec.Height * zoomVal);
            
            if (isSquare)
            {
                // Square order: top-left, top-right, bottom-left, bottom-right.
                pts = new Point[4];

                pts[0] = new Point(x, y);
                pts[1] = new Point(x + width, y);
                pts[2] = new Point(x, y + height);
                pts[3] = new Point(x + width, y + height);
                
            }
            else
            {
                // Grid order row by row: top-left, top-mid, top-right, left-mid, right-mid,
                // bottom-left, bottom-mid, bottom-right. getOppositePoint and createHandles index
                // into this order.
                pts = new Point[8];

                pts[0] = new Point(x, y);
                pts[1] = new Point(x + width/2, y);
                pts[2] = new Point(x + width, y);
                pts[3] = new Point(x, y + height/2);
                pts[4] = new Point(x + width, y + height/2);
                pts[5] = new Point(x, y + height);
                pts[6] = new Point(x + width/2, y + height);
                pts[7] = new Point(x + width, y + height);

            }

            return pts;
        }


        public void setGrapPath()
        {
        }

        /// <summary>
        /// Handles are toggled only when updateHandles is true. The selection bitmap is always
        /// updated.
        /// </summary>
        public void setSelection(bool isVisible, bool updateHandles)
        {
            CShape shape = (CShape)this;
            if (updateHandles)
            {
                shape.toggleHandles(isVisible);
            }
            this.toggleSelectionBitmap(isVisible);
        }

        /// <summary>
        /// Showing the selection copies the shape bitmap, or else makes a blank one sized to the
        /// box, which then needs a positive width and height. The selection brush then covers it
        /// from (0,0). Hiding drops the bitmap.
        /// </summary>
        private void toggleSelectionBitmap(bool isVisible)
        {
            if (isVisible)
            {
                if (this.bitmap != null)
                {
                    selectionBitmap = new Bitmap(bitmap);
                }
                else
                {
                    selectionBitmap = new Bitmap(containingRectangle.Width, containingRectangle.Height);
                }
                Graphics g = Graphics.FromImage(selectionBitmap);

                g.FillRectangle(CShape.selectionBitmapBrush, new Rectangle(0, 0, 
                    this.containingRectangle.Width, this.containingRectangle.Height));
                    
            }
            else
            {
                this.selectionBitmap = null;
            }
        }

        /// <summary>
        /// Builds handles only when the list is null or empty and then returns true. Otherwise it
        /// returns false and leaves the existing handles, so callers clear the list to rebuild it.
        /// </summary>
        public bool createHandles(float zoomVal)
        {
            if (handles == null || handles.Count == 0)
            {
                handles = new List<handleControl>();

                Point[] pts;

                pts = getHandlePoints(zoomVal);

                if (isSquare)
                {
                    handles.Add(new handleControl(pts[0], Cursors.SizeNWSE, 0, this));
                    handles.Add(new handleControl(pts[1], Cursors.SizeNESW, 1, this));
                    handles.Add(new handleControl(pts[2], Cursors.SizeNESW, 2, this));
                    handles.Add(new handleControl(pts[3], Cursors.SizeNWSE, 3, this));
                }
                else
                {
                    // Corners get diagonal resize cursors and edge midpoints get vertical or
                    // horizontal ones, in the same index order as getHandlePoints.
                    handles.Add(new handleControl(pts[0], Cursors.SizeNWSE, 0, this));
                    handles.Add(new handleControl(pts[1], Cursors.SizeNS, 1, this));
                    handles.Add(new handleControl(pts[2], Cursors.SizeNESW, 2, this));
                    handles.Add(new handleControl(pts[3], Cursors.SizeWE, 3, this));
                    handles.Add(new handleControl(pts[4], Cursors.SizeWE, 4, this));
                    handles.Add(new handleControl(pts[5], Cursors.SizeNESW, 5, this));
                    handles.Add(new handleControl(pts[6], Cursors.SizeNS, 6, this));
                    handles.Add(new handleControl(pts[7], Cursors.SizeNWSE, 7, this));
                }

                return true;

            }
            return false;
        }
    }
}
