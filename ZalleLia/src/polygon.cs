using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using System.IO;

namespace ZalleLia
{
    /// <summary>
    /// A free-form area made of vertices. The ring of points is stored closed: once the polygon is
    /// finished its first point is repeated as the last one, so points.Count is one more than the
    /// number of vertices. There is one handle per vertex; handle i drags points[i].
    /// Fields marked NonSerialized come back with default values after deserialization.
    /// </summary>
    [Serializable()]
    public class polygon : CShape, IShape
    {
        private Rectangle m_containingRect;
        [NonSerialized]
        private Rectangle m_firstClickRectangle;
        private List<Point> m_points;
        [NonSerialized]
        private List<Point> m_firstClickPoints;
        [NonSerialized]
        private List<Point> m_pointsBeforeScaling;
        [NonSerialized]
        private GraphicsPath m_grapPath; //used for hit testing
        [NonSerialized]
        private string m_publishedFilePath;
        [NonSerialized]
        private string m_varIdStr;
        [NonSerialized]
        private string m_tempFilePath;
        [NonSerialized]
        private bool m_isImageCreated;
        private bool m_IsCompound = false;
        [NonSerialized]
        private PictureBox m_picBox;
        [NonSerialized]
        private TabPage m_tabPage;
        private rotationData m_rotation;
        [NonSerialized]
        private string m_divListStr;
        [NonSerialized]
        private string m_divId;
        private bool m_isInactive = false;
        [NonSerialized]
        private bool m_isSelected;
        private int m_zOrder;

        /// <summary>
        /// Starts with an empty point list and adds no outline transformation. clone uses this
        /// before copying state across.
        /// </summary>
        public polygon(int currentScale)
            : base(currentScale)
        {
            m_points = new List<Point>();
        }

        /// <summary>
        /// This overload always adds an outline transformation. The pen is copied, so the
        /// polygon never shares a Pen with the caller (global.myPen is often passed in).
        /// </summary>
        public polygon(Pen pen, int currentScale)
            : base(currentScale)
        {
            m_points = new List<Point>();
            this.pen = new Pen(pen.Color, pen.Width);
            transformations.Add(new outlineClass(this, this.pen));
        }

        public polygon(Pen pen, bool includeLine, int currentScale)
            : base(currentScale)
        {
            m_points = new List<Point>();
            this.pen = new Pen(pen.Color, pen.Width);
            if (includeLine)
            {
                transformations.Add(new outlineClass(this, this.pen));
            }
        }

        #region properties

        public Rectangle containingRectangle
        {
            get { return this.m_containingRect; }
            set { this.m_containingRect = value; }
        }

        public Rectangle firstClickRectangle
        {
            get { return this.m_firstClickRectangle; }
            set { this.m_firstClickRectangle = value; }
        }

        /// <summary>
        /// The vertices, closed once the polygon is finished (first point repeated last).
        /// </summary>
        public List<Point> points
        {
            get { return m_points; }
            set { m_points = value; }
        }

        /// <summary>
        /// The points as they were when the current move started (see setFirstCoords). move
        /// adds the whole drag distance to these.
        /// </summary>
        public List<Point> firstClickPoints
        {
            get { return m_firstClickPoints; }
            set { m_firstClickPoints = value; }
        }

        public string publishedFilePath
        {
            get { return this.m_publishedFilePath; }
            set { this.m_publishedFilePath = value; }
        }

        public string getHtmlShapeStr
        {
            get { return "poly"; }
        }

        public string htmlShapeType
        {
            get { return "poly"; }
        }

        public string varIdStr
        {
            get { return m_varIdStr; }
            set { m_varIdStr = value; }
        }

        public int zOrder
        {
            get { return m_zOrder; }
            set { m_zOrder = value; }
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

        public string divListStr
        {
            get { return m_divListStr; }
            set { m_divListStr = value; }
        }

        public string divId
        {
            get { return m_divId; }
            set { m_divId = value; }
        }

        public rotationData rotation
        {
            get { return m_rotation; }
            set { m_rotation = value; }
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

        public bool isCompound
        {
            get { return this.m_IsCompound; }
            set { this.m_IsCompound = value; }
        }

        #endregion properties

        #region point helpers

        /// <summary>
        /// True when the ring is stored closed: more than one point and the last equals the first.
        /// </summary>
        private bool isClosed
        {
            get
            {
                return m_points != null && m_points.Count > 1 && m_points[0] == m_points[m_points.Count - 1];
            }
        }

        /// <summary>
        /// The number of vertices, which leaves out the repeated closing point.
        /// </summary>
        private int vertexCount
        {
            get
            {
                if (m_points == null)
                {
                    return 0;
                }
                return isClosed ? m_points.Count - 1 : m_points.Count;
            }
        }

        /// <summary>
        /// The vertices moved by -offsetX,-offsetY, without the closing point.
        /// </summary>
        private Point[] getVertices(int offsetX, int offsetY)
        {
            int n = vertexCount;
            Point[] pts = new Point[n];
            for (int i = 0; i < n; i++)
            {
                pts[i] = new Point(m_points[i].X - offsetX, m_points[i].Y - offsetY);
            }
            return pts;
        }

        private static Rectangle getBoundingRect(List<Point> pts)
        {
            if (pts == null || pts.Count == 0)
            {
                return Rectangle.Empty;
            }
            int left = pts[0].X, top = pts[0].Y, right = pts[0].X, bottom = pts[0].Y;
            foreach (Point p in pts)
            {
                if (p.X < left) left = p.X;
                if (p.X > right) right = p.X;
                if (p.Y < top) top = p.Y;
                if (p.Y > bottom) bottom = p.Y;
            }
            return Rectangle.FromLTRB(left, top, right, bottom);
        }

        private static List<Point> copyPoints(List<Point> pts)
        {
            if (pts == null)
            {
                return null;
            }
            return new List<Point>(pts);
        }

        /// <summary>
        /// The shift that keeps rec inside bounds, as checkRectInBounds would place it. An empty
        /// bounds rectangle means there is nothing to clamp against.
        /// </summary>
        private static Point getShiftIntoBounds(Rectangle rec, Rectangle bounds)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return Point.Empty;
            }
            Rectangle inBounds = checkRectInBounds(rec, bounds);
            return new Point(inBounds.X - rec.X, inBounds.Y - rec.Y);
        }

        /// <summary>
        /// Position of the handle in the handles list, which is also its vertex index. A handle
        /// not in the list falls back to its own handleIndex.
        /// </summary>
        private int getVertexIndex(handleControl h)
        {
            if (h == null)
            {
                return -1;
            }
            int idx = (handles != null) ? handles.IndexOf(h) : -1;
            if (idx < 0)
            {
                idx = h.handleIndex;
            }
            return idx;
        }

        private void renumberHandles()
        {
            for (int i = 0; i < handles.Count; i++)
            {
                handles[i].handleIndex = i;
            }
        }

        private static double getDistanceToSegment(Point p, Point a, Point b)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            double lenSq = dx * dx + dy * dy;
            double t = 0;
            if (lenSq > 0)
            {
                t = ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / lenSq;
                if (t < 0) t = 0;
                if (t > 1) t = 1;
            }
            double cx = a.X + t * dx - p.X;
            double cy = a.Y + t * dy - p.Y;
            return Math.Sqrt(cx * cx + cy * cy);
        }

        /// <summary>
        /// Adds the figure so it winds the same way as every other figure added through here.
        /// With FillMode.Winding the figures then add up to their union instead of cancelling.
        /// </summary>
        private static void addOrientedFigure(GraphicsPath path, PointF[] pts)
        {
            double area = 0;
            for (int i = 0; i < pts.Length; i++)
            {
                PointF a = pts[i];
                PointF b = pts[(i + 1) % pts.Length];
                area += (double)a.X * b.Y - (double)b.X * a.Y;
            }
            if (area < 0)
            {
                Array.Reverse(pts);
            }
            path.AddPolygon(pts);
        }

        #endregion point helpers

        #region building

        /// <summary>
        /// Adds a vertex while the polygon is being drawn. A click on the same spot as the last
        /// vertex adds nothing.
        /// </summary>
        public void addPoint(Point pt)
        {
            if (m_points == null)
            {
                m_points = new List<Point>();
            }
            if (m_points.Count > 0 && m_points[m_points.Count - 1] == pt)
            {
                return;
            }
            m_points.Add(pt);
            setContainingRect();
        }

        /// <summary>
        /// Closes the ring by repeating the first point at the end, unless it is closed already.
        /// </summary>
        public void close()
        {
            if (m_points != null && m_points.Count > 0 && !isClosed)
            {
                m_points.Add(m_points[0]);
            }
            setContainingRect();
        }

        /// <summary>
        /// The containing rectangle becomes the bounding box of the points.
        /// </summary>
        public void setContainingRect()
        {
            this.m_containingRect = getBoundingRect(m_points);
        }

        /// <summary>
        /// Brings the containing rectangle and the move baseline (firstClickRectangle and
        /// firstClickPoints) in line with the current points.
        /// </summary>
        public void setBounds()
        {
            setContainingRect();
            setFirstCoords();
        }

        public void setGrapPath()
        {
            if (m_grapPath != null)
            {
                m_grapPath.Dispose();
            }
            m_grapPath = new GraphicsPath();
            if (vertexCount >= 3)
            {
                m_grapPath.AddPolygon(getVertices(0, 0));
            }
        }

        public void setFirstCoords()
        {
            this.firstClickRectangle = this.containingRectangle;
            this.m_firstClickPoints = copyPoints(m_points);
        }

        #endregion building

        #region drawing

        /// <summary>
        /// Draws the outline with every point moved by -offsetX,-offsetY, so a caller drawing
        /// onto a cropped bitmap passes the bitmap's origin. While the polygon is still being
        /// drawn the open line is drawn.
        /// </summary>
        public void draw(Graphics g, int offsetX, int offsetY)
        {
            if (g == null || m_points == null || m_points.Count < 2)
            {
                return;
            }
            if (isClosed && vertexCount >= 3)
            {
                g.DrawPolygon(this.pen, getVertices(offsetX, offsetY));
            }
            else
            {
                Point[] pts = new Point[m_points.Count];
                for (int i = 0; i < m_points.Count; i++)
                {
                    pts[i] = new Point(m_points[i].X - offsetX, m_points[i].Y - offsetY);
                }
                g.DrawLines(this.pen, pts);
            }
        }

        /// <summary>
        /// The points are in image coordinates, as for the other shapes, so zoomVal and imgBounds
        /// are not needed. A rotation has already been applied to the points by rotate.
        /// </summary>
        public void draw(Graphics g, int zoomVal, Rectangle imgBounds)
        {
            draw(g, 0, 0);
        }

        /// <summary>
        /// Fills the polygon on the shape's bitmap, whose origin is the containing rectangle's
        /// corner less half the pen width. Without an outline the band the outline would cover is
        /// filled as well.
        /// </summary>
        public void fill(Color col)
        {
            if (bitmap != null && vertexCount >= 3)
            {
                int penInc = (int)pen.Width;
                Point[] pts = getVertices(containingRectangle.X - penInc / 2, containingRectangle.Y - penInc / 2);
                using (Graphics g = Graphics.FromImage(bitmap))
                using (SolidBrush brush = new SolidBrush(col))
                {
                    g.FillPolygon(brush, pts);
                    if (!includeOutline && penInc > 0)
                    {
                        using (Pen p = new Pen(col, pen.Width))
                        {
                            g.DrawPolygon(p, pts);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The clip path for the shape's bitmap (origin at the containing rectangle's corner less
        /// half the pen width). It covers the polygon and the band the outline is drawn in.
        /// </summary>
        public GraphicsPath getClippingRegion()
        {
            GraphicsPath path = new GraphicsPath(FillMode.Winding);
            int penInc = (int)pen.Width;
            Point[] pts = getVertices(containingRectangle.X - penInc / 2, containingRectangle.Y - penInc / 2);
            if (pts.Length < 3)
            {
                return path;
            }

            PointF[] poly = new PointF[pts.Length];
            for (int i = 0; i < pts.Length; i++)
            {
                poly[i] = pts[i];
            }
            addOrientedFigure(path, poly);

            float half = pen.Width / 2f;
            if (half >= 0.5f)
            {
                for (int i = 0; i < pts.Length; i++)
                {
                    Point a = pts[i];
                    Point b = pts[(i + 1) % pts.Length];
                    double len = Math.Sqrt((double)(b.X - a.X) * (b.X - a.X) + (double)(b.Y - a.Y) * (b.Y - a.Y));
                    if (len > 0)
                    {
                        // A band of the pen width along the edge.
                        float nx = (float)(-(b.Y - a.Y) / len * half);
                        float ny = (float)((b.X - a.X) / len * half);
                        addOrientedFigure(path, new PointF[] {
                            new PointF(a.X + nx, a.Y + ny), new PointF(b.X + nx, b.Y + ny),
                            new PointF(b.X - nx, b.Y - ny), new PointF(a.X - nx, a.Y - ny) });
                    }

                    // A disc at the vertex covers the joint between two bands.
                    const int sides = 12;
                    PointF[] disc = new PointF[sides];
                    for (int s = 0; s < sides; s++)
                    {
                        double ang = 2.0 * Math.PI * s / sides;
                        disc[s] = new PointF((float)(a.X + half * Math.Cos(ang)), (float)(a.Y + half * Math.Sin(ang)));
                    }
                    addOrientedFigure(path, disc);
                }
            }
            return path;
        }

        public void setSelection(bool isVisible, bool updateHandles)
        {
            if (updateHandles)
            {
                this.toggleHandles(isVisible);
            }
            toggleSelectionBitmap(isVisible);
        }

        /// <summary>
        /// The overlay is a copy of the shape's bitmap, or a blank one of the same size, with the
        /// polygon painted over it in the selection brush. Hiding the selection drops it.
        /// </summary>
        private void toggleSelectionBitmap(bool isVisible)
        {
            if (isVisible)
            {
                int penInc = (int)pen.Width;
                if (this.bitmap != null)
                {
                    selectionBitmap = new Bitmap(bitmap);
                }
                else
                {
                    selectionBitmap = new Bitmap(Math.Max(1, containingRectangle.Width + penInc),
                        Math.Max(1, containingRectangle.Height + penInc));
                }
                if (vertexCount >= 3)
                {
                    using (Graphics g = Graphics.FromImage(selectionBitmap))
                    using (Brush b = CShape.selectionBitmapBrush)
                    {
                        g.FillPolygon(b, getVertices(containingRectangle.X - penInc / 2, containingRectangle.Y - penInc / 2));
                    }
                }
            }
            else
            {
                this.selectionBitmap = null;
            }
        }

        #endregion drawing

        #region handles

        /// <summary>
        /// One point per vertex (the closing point has no handle of its own), multiplied by
        /// zoomVal and truncated.
        /// </summary>
        public Point[] getHandlePoints(float zoomVal)
        {
            int n = vertexCount;
            Point[] pts = new Point[n];
            for (int i = 0; i < n; i++)
            {
                pts[i] = new Point((int)(m_points[i].X * zoomVal), (int)(m_points[i].Y * zoomVal));
            }
            return pts;
        }

        /// <summary>
        /// Builds handles only when none exist and returns whether it did; handle i belongs to
        /// vertex i.
        /// </summary>
        public bool createHandles(float zoomVal)
        {
            if (handles == null || handles.Count == 0)
            {
                handles = new List<handleControl>();
                Point[] pts = getHandlePoints(zoomVal);
                for (int i = 0; i < pts.Length; i++)
                {
                    handles.Add(new handleControl(pts[i], Cursors.SizeAll, i, this));
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves the vertex of handle h to pt (image coordinates, kept inside imgBounds) and the
        /// handle with it. linePoint1 and linePoint2 receive the neighbouring vertices.
        /// </summary>
        public void moveHandle(Rectangle imgBounds, int zoomVal, handleControl h, Point pt, ref Point linePoint1, ref Point linePoint2)
        {
            int n = vertexCount;
            int idx = getVertexIndex(h);
            if (idx < 0 || idx >= n)
            {
                return;
            }

            if (imgBounds.Width > 0 && imgBounds.Height > 0)
            {
                pt.X = Math.Max(imgBounds.Left, Math.Min(pt.X, imgBounds.Right - 1));
                pt.Y = Math.Max(imgBounds.Top, Math.Min(pt.Y, imgBounds.Bottom - 1));
            }

            bool closed = isClosed;
            m_points[idx] = pt;
            if (closed && idx == 0)
            {
                m_points[m_points.Count - 1] = pt;
            }

            // The neighbours along the ring; an open line's ends have only one.
            if (idx > 0)
            {
                linePoint1 = m_points[idx - 1];
            }
            else
            {
                linePoint1 = closed ? m_points[n - 1] : pt;
            }
            if (idx + 1 < m_points.Count)
            {
                linePoint2 = m_points[idx + 1];
            }
            else
            {
                linePoint2 = pt;
            }

            if (zoomVal < 1)
            {
                zoomVal = 1;
            }
            h.handleIndex = idx;
            h.setLocation(new Point(pt.X * zoomVal, pt.Y * zoomVal));

            setContainingRect();
            this.isModified = true;
        }

        /// <summary>
        /// Inserts a vertex halfway between the vertex of handle h and the next one, and returns
        /// its new handle so the caller can put it on the picture box.
        /// </summary>
        public handleControl insertHandle(int zoomVal, handleControl h)
        {
            int idx = getVertexIndex(h);
            if (idx < 0 || idx >= vertexCount)
            {
                return null;
            }

            Point p1 = m_points[idx];
            // For the last vertex of an open line the next vertex is the first one.
            Point p2 = (idx + 1 < m_points.Count) ? m_points[idx + 1] : m_points[0];
            Point mid = getMidPoint(p1, p2);
            m_points.Insert(idx + 1, mid);

            if (zoomVal < 1)
            {
                zoomVal = 1;
            }
            handleControl newHandle = new handleControl(new Point(mid.X * zoomVal, mid.Y * zoomVal), Cursors.SizeAll, idx + 1, this);
            newHandle.Visible = h.Visible;

            // A new list, so a copy of this shape that shares the old list (clone without
            // handles, as the undo history holds) keeps its own handles.
            List<handleControl> newHandles = (handles != null) ? new List<handleControl>(handles) : new List<handleControl>();
            if (idx + 1 <= newHandles.Count)
            {
                newHandles.Insert(idx + 1, newHandle);
            }
            else
            {
                newHandles.Add(newHandle);
            }
            handles = newHandles;
            renumberHandles();

            setContainingRect();
            setGrapPath();
            setPointsBeforeResize();
            this.isModified = true;
            return newHandle;
        }

        /// <summary>
        /// Removes the vertex of handle h and the handle from the list. The caller takes the
        /// handle off the picture box. A polygon keeps at least three vertices.
        /// </summary>
        public void deleteHandle(handleControl h)
        {
            int n = vertexCount;
            int idx = getVertexIndex(h);
            if (idx < 0 || idx >= n || n <= 3)
            {
                return;
            }

            bool closed = isClosed;
            m_points.RemoveAt(idx);
            if (closed && idx == 0)
            {
                // The closing point repeated the removed first vertex; it now repeats the new one.
                m_points[m_points.Count - 1] = m_points[0];
            }

            List<handleControl> newHandles = (handles != null) ? new List<handleControl>(handles) : new List<handleControl>();
            newHandles.Remove(h);
            handles = newHandles;
            renumberHandles();

            setContainingRect();
            setGrapPath();
            setPointsBeforeResize();
            this.isModified = true;
        }

        #endregion handles

        #region moving and transforming

        /// <summary>
        /// xdif and ydif are the total drag distance since the first click, so the position is
        /// always rebuilt from firstClickPoints. The bounds shrink by the pen width so the outline
        /// stays inside the image.
        /// </summary>
        public void move(int zoomVal, Graphics g, int xdif, int ydif, Rectangle imgBounds)
        {
            int widthLess = (int)pen.Width;
            imgBounds.X += widthLess / 2;
            imgBounds.Width -= widthLess;
            imgBounds.Y += widthLess / 2;
            imgBounds.Height -= widthLess;

            if (m_firstClickPoints == null || m_points == null || m_firstClickPoints.Count != m_points.Count)
            {
                setFirstCoords();
            }
            if (m_firstClickPoints == null)
            {
                return;
            }

            Rectangle rec = getBoundingRect(m_firstClickPoints);
            rec.Offset(xdif, ydif);
            Point shift = getShiftIntoBounds(rec, imgBounds);
            xdif += shift.X;
            ydif += shift.Y;

            List<Point> newPoints = new List<Point>(m_firstClickPoints.Count);
            foreach (Point p in m_firstClickPoints)
            {
                newPoints.Add(new Point(p.X + xdif, p.Y + ydif));
            }
            m_points = newPoints;
            setContainingRect();

            // The moved points become the new scaling baseline.
            setPointsBeforeResize();

            if (g != null)
            {
                draw(g, 0, 0);
            }
            setGrapPath();
        }

        public void moveBy(int x, int y)
        {
            if (m_points != null)
            {
                for (int i = 0; i < m_points.Count; i++)
                {
                    m_points[i] = new Point(m_points[i].X + x, m_points[i].Y + y);
                }
            }
            setContainingRect();
            setGrapPath();
        }

        public void moveBy(int x, int y, Rectangle imgBounds)
        {
            setContainingRect();
            Rectangle rec = this.m_containingRect;
            rec.Offset(x, y);
            Point shift = getShiftIntoBounds(rec, imgBounds);
            moveBy(x + shift.X, y + shift.Y);
        }

        /// <summary>
        /// Moves the polygon so the corner of its containing rectangle is at x,y.
        /// </summary>
        public void moveTo(int x, int y, Rectangle imgBounds)
        {
            setContainingRect();
            moveBy(x - this.m_containingRect.X, y - this.m_containingRect.Y, imgBounds);
        }

        /// <summary>
        /// Rotates the points about the centre of the containing rectangle by the stored
        /// rotation (clockwise on screen unless isClockwise is false), then keeps them inside
        /// imgBounds. The rotation is applied to the points themselves, so draw does not rotate
        /// again; the rotation data stays as the last value used. A null g only rotates.
        /// </summary>
        public void rotate(Graphics g, Rectangle imgBounds)
        {
            if (m_points == null || m_points.Count == 0)
            {
                return;
            }

            int degrees = rotation.rotationDegrees;
            if (!rotation.isClockwise)
            {
                degrees = -degrees;
            }

            if (degrees % 360 != 0)
            {
                setContainingRect();
                Rectangle cont = this.m_containingRect;
                PointF centre = new PointF(cont.X + cont.Width / 2f, cont.Y + cont.Height / 2f);

                PointF[] pts = new PointF[m_points.Count];
                for (int i = 0; i < m_points.Count; i++)
                {
                    pts[i] = m_points[i];
                }

                using (Matrix rotateMatrix = new Matrix())
                {
                    rotateMatrix.RotateAt(degrees, centre);
                    rotateMatrix.TransformPoints(pts);
                }

                bool closed = isClosed;
                List<Point> newPoints = new List<Point>(pts.Length);
                for (int i = 0; i < pts.Length; i++)
                {
                    newPoints.Add(new Point((int)Math.Round(pts[i].X), (int)Math.Round(pts[i].Y)));
                }
                if (closed)
                {
                    newPoints[newPoints.Count - 1] = newPoints[0];
                }
                m_points = newPoints;
                setContainingRect();

                Point shift = getShiftIntoBounds(this.m_containingRect, imgBounds);
                if (shift.X != 0 || shift.Y != 0)
                {
                    moveBy(shift.X, shift.Y);
                }

                setPointsBeforeResize();
                setFirstCoords();
                this.isModified = true;
            }

            setGrapPath();
            if (g != null)
            {
                draw(g, 0, 0);
            }
        }

        /// <summary>
        /// Scales from the points saved before scaling, so repeated zoom steps don't pile up
        /// rounding errors. Positions are scaled about offset.
        /// </summary>
        public void scale(int scalePercent, Point offset)
        {
            this.m_scalePercent_curr = scalePercent;
            setScaledPoints(offset);
            setContainingRect();
            setGrapPath();
        }

        private void setScaledPoints(Point offset)
        {
            if (m_points == null)
            {
                return;
            }
            if (m_scalePercent_BeforeScaling <= 0)
            {
                m_scalePercent_BeforeScaling = m_scalePercent_curr;
            }
            double scaleFactor = (double)m_scalePercent_curr / (double)m_scalePercent_BeforeScaling;

            // A baseline never recorded yet (or from before points were added or removed) is
            // seeded from the current points.
            if (m_pointsBeforeScaling == null || m_pointsBeforeScaling.Count != m_points.Count)
            {
                m_pointsBeforeScaling = copyPoints(m_points);
            }

            List<Point> newPoints = new List<Point>(m_pointsBeforeScaling.Count);
            foreach (Point p in m_pointsBeforeScaling)
            {
                newPoints.Add(new Point(offset.X + (int)((p.X - offset.X) * scaleFactor),
                    offset.Y + (int)((p.Y - offset.Y) * scaleFactor)));
            }
            m_points = newPoints;
        }

        public void setPointsBeforeResize()
        {
            this.m_scalePercent_BeforeScaling = this.m_scalePercent_curr;
            this.m_pointsBeforeScaling = copyPoints(m_points);
        }

        /// <summary>
        /// Divides by sizeFactor to turn zoomed coordinates back to unzoomed ones for the
        /// baseline, truncating each value.
        /// </summary>
        public void setPointsBeforeResize(float sizeFactor)
        {
            this.m_scalePercent_BeforeScaling = this.m_scalePercent_curr;
            if (m_points == null)
            {
                this.m_pointsBeforeScaling = null;
                return;
            }
            this.m_pointsBeforeScaling = new List<Point>(m_points.Count);
            foreach (Point p in m_points)
            {
                this.m_pointsBeforeScaling.Add(new Point((int)(p.X / sizeFactor), (int)(p.Y / sizeFactor)));
            }
        }

        #endregion moving and transforming

        #region hit testing

        /// <summary>
        /// Inside the polygon, or within half the pen width of an edge so clicks on the outline
        /// count. A selected shape gets the extra global margin so its edge is easier to grab.
        /// </summary>
        public bool isPointInShape(Point pt, bool isCurrentlySelected)
        {
            int n = vertexCount;
            if (n == 0)
            {
                return false;
            }

            float margin = pen.Width / 2f;
            if (isCurrentlySelected)
            {
                margin += global.shape_hittest_increment;
            }

            Rectangle rec = getBoundingRect(m_points);
            int inflate = (int)Math.Ceiling(margin) + 1;
            rec.Inflate(inflate, inflate);
            if (!rec.Contains(pt))
            {
                return false;
            }

            if (n >= 3)
            {
                if (m_grapPath == null)
                {
                    setGrapPath();
                }
                if (m_grapPath.IsVisible(pt))
                {
                    return true;
                }
            }

            int last = isClosed ? m_points.Count - 1 : n - 1;
            if (last == 0)
            {
                return getDistanceBetweenPts(pt, m_points[0]) <= margin;
            }
            for (int i = 0; i < last; i++)
            {
                if (getDistanceToSegment(pt, m_points[i], m_points[i + 1]) <= margin)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A vertex of either shape inside the other (or, for a circle, its centre inside this
        /// polygon) counts as an overlap.
        /// </summary>
        public bool overlaps(IShape shap)
        {
            if (shap == null || shap == this || vertexCount == 0)
            {
                return false;
            }

            Point[] vertices = getVertices(0, 0);
            if (shap is circle)
            {
                circle cir = (circle)shap;
                foreach (Point pt in vertices)
                {
                    if (cir.isPointInShape(pt, false)) return true;
                }
                return this.isPointInShape(cir.getCentre(), false);
            }
            else if (shap is rectangle)
            {
                Rectangle rec = shap.containingRectangle;
                foreach (Point pt in vertices)
                {
                    if (rec.Contains(pt)) return true;
                }
                foreach (Point pt in getRectPoints(rec))
                {
                    if (this.isPointInShape(pt, false)) return true;
                }
                return false;
            }
            else if (shap is polygon)
            {
                polygon poly = (polygon)shap;
                if (poly.points == null)
                {
                    return false;
                }
                foreach (Point pt in poly.points)
                {
                    if (this.isPointInShape(pt, false)) return true;
                }
                foreach (Point pt in vertices)
                {
                    if (poly.isPointInShape(pt, false)) return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Nested means every vertex lies inside the other shape's containing rectangle.
        /// </summary>
        public bool isNestedIn(IShape shap)
        {
            if (vertexCount == 0)
            {
                return false;
            }
            Rectangle rec = shap.containingRectangle;
            foreach (Point pt in getVertices(0, 0))
            {
                if (!rec.Contains(pt))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion hit testing

        #region html

        /// <summary>
        /// HTML "poly" coords "x1,y1,x2,y2,...", one pair per vertex. With the flag set the
        /// coordinates are those of the image; without it they are relative to the containing
        /// rectangle's corner.
        /// </summary>
        public string getHtmlCoordsStr(bool offsetByContainingrect)
        {
            int left = (offsetByContainingrect) ? 0 : containingRectangle.Left;
            int top = (offsetByContainingrect) ? 0 : containingRectangle.Top;

            Point[] pts = getVertices(left, top);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < pts.Length; i++)
            {
                if (i > 0)
                {
                    sb.Append(",");
                }
                sb.Append(pts[i].X.ToString(CultureInfo.InvariantCulture));
                sb.Append(",");
                sb.Append(pts[i].Y.ToString(CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Coordinates come as HTML area "x1,y1,x2,y2,...". Blank entries are skipped, values
        /// may also be separated by spaces, and a trailing odd value is ignored. Fewer than three
        /// vertices leaves the shape unchanged and returns false. The ring is stored closed.
        /// </summary>
        public bool setFromHtmlCoords(string[] coords, int zOrder)
        {
            if (coords == null)
            {
                return false;
            }

            List<int> values = new List<int>();
            foreach (string s in coords)
            {
                if (s == null)
                {
                    continue;
                }
                // Values separated by spaces instead of commas are split here as well.
                foreach (string part in s.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    double d = double.Parse(part, NumberStyles.Float, CultureInfo.InvariantCulture);
                    values.Add((int)Math.Round(d));
                }
            }

            List<Point> pts = new List<Point>();
            for (int i = 0; i + 1 < values.Count; i += 2)
            {
                Point p = new Point(values[i], values[i + 1]);
                if (pts.Count == 0 || pts[pts.Count - 1] != p)
                {
                    pts.Add(p);
                }
            }
            if (pts.Count > 1 && pts[0] == pts[pts.Count - 1])
            {
                pts.RemoveAt(pts.Count - 1);
            }
            if (pts.Count < 3)
            {
                return false;
            }

            pts.Add(pts[0]);
            m_points = pts;
            setContainingRect();
            setGrapPath();
            setFirstCoords();
            this.zOrder = zOrder;

            // createHandles does nothing if handles already exist.
            createHandles(1f);
            return true;
        }

        #endregion html

        #region conversion

        /// <summary>
        /// A circle at the containing rectangle's corner, as wide as the rectangle. The circle
        /// takes over this shape's transformations.
        /// </summary>
        public circle convertToCircle(int zoomVal)
        {
            setContainingRect();
            Rectangle cont = containingRectangle;
            int d = cont.Width > 0 ? cont.Width : cont.Height;
            circle circ1 = new circle(new Rectangle(cont.X, cont.Y, d, d),
                this.pen, this.zOrder, this.m_scalePercent_curr);
            circ1.firstClickRectangle = circ1.containingRectangle;
            circ1.createHandles(zoomVal);
            circ1.isHandlesVisible = true;
            circ1.setGrapPath();
            circ1.isImageCreated = this.isImageCreated;
            circ1.isModified = true;
            circ1.picBox = this.picBox;
            circ1.tabPage = this.tabPage;
            circ1.tempFilePath = this.tempFilePath;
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

        /// <summary>
        /// The containing rectangle as a rectangle shape, which takes over this shape's
        /// transformations.
        /// </summary>
        public rectangle convertToRectangle(int zoomVal)
        {
            setContainingRect();
            rectangle rect1 = new rectangle(this.containingRectangle, this.pen, this.zOrder, this.m_scalePercent_curr);
            rect1.firstClickRectangle = rect1.containingRectangle;
            rect1.isSquare = false;
            rect1.createHandles(zoomVal);
            rect1.isHandlesVisible = this.isHandlesVisible;
            rect1.isImageCreated = this.isImageCreated;
            rect1.isModified = true;
            rect1.picBox = this.picBox;
            rect1.tabPage = this.tabPage;
            rect1.tempFilePath = this.tempFilePath;
            rect1.transformations = this.transformations;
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

        /// <summary>
        /// A square at the containing rectangle's corner, as wide as the rectangle.
        /// </summary>
        public rectangle convertToSquare(int zoomVal)
        {
            rectangle rect1 = this.convertToRectangle(zoomVal);
            Rectangle cont = rect1.containingRectangle;
            int d = cont.Width > 0 ? cont.Width : cont.Height;
            rect1.containingRectangle = new Rectangle(cont.X, cont.Y, d, d);
            rect1.firstClickRectangle = rect1.containingRectangle;
            // createHandles does nothing while handles exist, so the rectangle's are cleared
            // before the square's four are made.
            rect1.handles.Clear();
            rect1.isSquare = true;
            rect1.createHandles(zoomVal);
            return rect1;
        }

        #endregion conversion

        /// <summary>
        /// The points, the move and scaling baselines and the rotation data are copied into new
        /// objects so edits to the clone don't change this shape. The picBox and tabPage
        /// references are shared.
        /// </summary>
        public IShape clone(bool copyHandles)
        {
            polygon shap = new polygon(m_scalePercent_curr);
            shap.cloneBase((CShape)this, copyHandles);
            shap.points = copyPoints(this.points) ?? new List<Point>();
            shap.m_firstClickPoints = copyPoints(this.m_firstClickPoints);
            shap.m_pointsBeforeScaling = copyPoints(this.m_pointsBeforeScaling);
            shap.containingRectangle = this.containingRectangle;
            shap.firstClickRectangle = this.firstClickRectangle;
            shap.tempFilePath = this.tempFilePath;
            shap.publishedFilePath = this.publishedFilePath;
            shap.isImageCreated = this.isImageCreated;
            shap.isCompound = this.isCompound;
            shap.isInactive = this.isInactive;
            shap.divId = this.divId;
            shap.divListStr = this.divListStr;
            shap.zOrder = this.zOrder;
            shap.isHandlesVisible = this.isHandlesVisible;
            shap.picBox = this.picBox;
            shap.tabPage = this.tabPage;
            rotationData rot = new rotationData();
            rot.isClockwise = this.rotation.isClockwise;
            rot.isSet = this.rotation.isSet;
            rot.rotationDegrees = this.rotation.rotationDegrees;
            shap.rotation = rot;
            shap.isSelected = this.isSelected;
            shap.varIdStr = this.varIdStr;
            shap.setGrapPath();
            return shap;
        }

        /// <summary>
        /// Path.GetTempFileName creates an empty file on disk, and each call makes a new one.
        /// </summary>
        public void setTempFilePath()
        {
            this.m_tempFilePath = Path.GetTempFileName();
        }

        /// <summary>
        /// tests the interface functions
        /// </summary>
        public string testFunc()
        {
            return "IShape.testFunc()";
        }
    }
}
