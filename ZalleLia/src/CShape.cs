/*
 * Base class for shapes cut out of a larger image. Each shape keeps its own cropped bitmap, a pen,
 * a variable code and an ordered list of transformations. The pen is saved as a colour and a
 * width, because the Pen object itself is not serialized; bitmaps, handles and the modified flag
 * are not serialized either. cropImageFile builds the shape's bitmap and stores a backup copy
 * before any transformation runs. setOutline later restores that backup before drawing the outline
 * again. Static helpers for rectangles and points are shared by the shape types.
 */
namespace ZalleLia
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Runtime.Serialization;
    using System.Windows.Forms;
    using System.Linq;


    [Serializable()]
    public class CShape
    {
        [NonSerialized]
        protected bool m_isModified;
        protected Color m_penColor;
        protected float m_penWidth;
        protected nonContigList m_transformations;
        [NonSerialized]
        protected Pen m_pen;
        protected snapVariableCode m_varCode;
        [NonSerialized]
        protected List<handleControl> m_handles;
        [NonSerialized]
        protected bool m_isHandlesVisible;
        protected bool m_includeOutline = true;
        /// <summary>
        /// First positive code value seen, so that useOriginalValues can put it back after the code
        /// has been edited.
        /// </summary>
        protected int? m_originalCodeValue;
        [NonSerialized]
        private double? m_absoluteCounts = null;
        [NonSerialized]
        protected Bitmap m_bitmap;
        [NonSerialized]
        protected Bitmap m_selectionBitmap;
        /// <summary>
        /// Copy of the bitmap taken before the outline is drawn, so the outline can be redrawn over
        /// clean pixels instead of stacking.
        /// </summary>
        [NonSerialized]
        protected Bitmap m_backupImage;

        [NonSerialized]
        protected int m_scalePercent_BeforeScaling = 100;
        [NonSerialized]
        protected int m_scalePercent_curr = 100;

        /// <summary>
        /// Only this constructor creates the handles list; m_handles is NonSerialized, so after
        /// loading it stays null until something assigns it.
        /// </summary>
        public CShape(int currentScale)
        {
            m_handles = new List<handleControl>();
            this.transformations = new nonContigList();
            m_scalePercent_curr = currentScale;
            m_scalePercent_BeforeScaling = currentScale;
        }


        /// <summary>
        /// When copyHandles is false, both shapes end up holding the same list object, and each
        /// handle in it still points to rCopy as its owner. The pen and the transformations are
        /// always new copies, and the transformations are pointed at this shape.
        /// </summary>
        public void cloneBase(CShape rCopy,bool copyHandles)
        {
            this.varCode = rCopy.varCode.clone();
            this.m_originalCodeValue = rCopy.m_originalCodeValue;
            this.absoluteCounts = rCopy.absoluteCounts;
            this.includeOutline = rCopy.includeOutline;
            this.isModified = rCopy.isModified;

            if (rCopy.pen != null)
            {
                this.pen = new Pen(rCopy.pen.Color, rCopy.pen.Width);
            }
            else
            {
                // rCopy's pen is null here, so its saved colour and width are used instead.
                this.pen = new Pen(rCopy.m_penColor, rCopy.m_penWidth);
            }

            this.transformations = rCopy.transformations.clone();
            this.transformations.setParentShape(this as IShape);
            this.m_scalePercent_BeforeScaling = rCopy.m_scalePercent_BeforeScaling;
            this.m_scalePercent_curr = rCopy.m_scalePercent_curr;
     
            // This step changes the source shape, so the loop below and the shared-list case both
            // have a list to work with.
            if(rCopy.handles==null)
            {
                rCopy.handles = new List<handleControl>();
            }

            if (copyHandles)
            {
                this.handles = new List<handleControl>();
                for (int i = 0; i < rCopy.handles.Count; i++)
                {
                    handleControl c = rCopy.handles[i];
                    handleControl copy = c.clone();
                    copy.ownerShape = this as IShape;
                    this.handles.Add(copy);                    
                }
            }
            else
            {
                this.handles = rCopy.handles;
            }
        }

     
        /// <summary>
        /// Each read builds a new HatchBrush, so the caller owns it and must dispose it.
        /// </summary>
        static public Brush selectionBitmapBrush
        {
            get { 
                return new HatchBrush(global::System.Drawing.Drawing2D.HatchStyle.Percent20
                                      ,System.Drawing.Color.FromKnownColor(KnownColor.Highlight)
                                      ,Color.FromArgb(100, 255, 255, 255));
            }  
        }

        public Pen pen
        {
            get{
                // After loading, m_pen is null, so it is rebuilt here from the saved colour and
                // width.
                if (m_pen == null)
                {
                    m_pen = new Pen(m_penColor,m_penWidth);
                }
                return m_pen; 
            }
            set {
                // The colour and width are copied out so they are saved even though m_pen is not.
                m_pen = value;
                m_penColor = m_pen.Color;
                m_penWidth = m_pen.Width;
            }
        }

        public Bitmap bitmap
        {
            get { 
                return m_bitmap; 
            }
            set { 
                m_bitmap = value; 
            }
        }

        public Bitmap selectionBitmap
        {
            get { 
                return m_selectionBitmap; 
            }
            set { 
                m_selectionBitmap = value; 
            }
        }

        public bool isModified
        {
            get { return m_isModified; }
            set { m_isModified = value; }
        }


        /// <summary>
        /// The analysis data is copied only when it has a value, so an existing absoluteCounts is
        /// kept otherwise.
        /// </summary>
        public void SetInitialCode(snapVariableCode code)
        {
           
            this.varCode = code;

            if (varCode.analysisData.HasValue)
            {
                this.absoluteCounts = varCode.analysisData;
            }

            UpdateOrginalCode();
        }

        public void useOriginalValues()
        {
            if (m_originalCodeValue.HasValue && m_varCode!=null)
            {
                m_varCode.codeValue = m_originalCodeValue.ToString();
            }
        }

        /// <summary>
        /// codeValue is parsed as an integer, and only a positive result is recorded. For example,
        /// "12" stores 12, while "0" or "-3" leaves the earlier value as it was. Text that does not
        /// parse makes Convert.ToInt32 throw.
        /// </summary>
        private void UpdateOrginalCode()
        {
            if (m_varCode!=null)
            {
                Int32 currCodeValue = Convert.ToInt32(m_varCode.codeValue);
                if (currCodeValue > 0)
                {
                    this.m_originalCodeValue = currCodeValue;
                }
            }
            
        }

        /// <summary>
        /// Runs once the object has been deserialized. m_absoluteCounts, the bitmaps and the
        /// handles come back empty at this point.
        /// </summary>
        [OnDeserialized()]
        void afterLoad(StreamingContext context)
        {
            // when loaded from a previous version the original code value 
            // doesnt get set
            if (!m_originalCodeValue.HasValue)
            {
                UpdateOrginalCode();
            }

            if (transformations != null && transformations.CountFilters()==0)
            {
                // The bitmap is null right after loading, so this call only puts the outline
                // transformation back in the list; it draws nothing yet.
                setOutline(pen, true);
            }
        }

        public snapVariableCode varCode
        {
            get { 
                if (m_varCode == null)
                {
                    m_varCode = new snapVariableCode();
                }
                return m_varCode; 
            }
            set { m_varCode = value; }
        }

        public nonContigList transformations
        {
            get
            {
                if (m_transformations == null)
                {
                    m_transformations = new nonContigList();
                }
                return m_transformations;
            }
            set { m_transformations = value; }
        }

        public double? absoluteCounts
        {
            get { return m_absoluteCounts; }
            set { m_absoluteCounts = value; }
        }


        public List<handleControl> handles
        {
            get { return m_handles; }
            set { m_handles = value; }
        }

        public bool includeOutline
        {
            get { return m_includeOutline; }
            set { m_includeOutline = value; }
        }

        public bool isHandlesVisible
        {
            get { return m_isHandlesVisible; }
            set { m_isHandlesVisible = value; }
        }

        /// <summary>
        /// Virtual, so subclasses can choose a different cursor; the base version only resets a
        /// handle to its default cursor.
        /// </summary>
        protected virtual void SetHandleCursor(handleControl h)
        {
            if (h.Cursor != h.defaultCursor)
            {
                h.Cursor = h.defaultCursor;
            }
        }

        /// <summary>
        /// Replaces the backup with a copy of the current bitmap. If the bitmap is null, the backup
        /// becomes null.
        /// </summary>
        public void forceBackupImg()
        {
                this.m_backupImage = null;
            
                if (bitmap != null)
                {
                    this.m_backupImage = new Bitmap(bitmap);
                }
        }

        /// <summary>
        /// If a backup exists, the bitmap becomes a copy of it, so the backup stays untouched for
        /// the next restore. If there is no backup but there is a bitmap, the backup is taken now
        /// instead. If neither exists, the backup is cleared.
        /// </summary>
        public void restoreBackupImg()
        {
            if (m_backupImage != null)
            {
                bitmap = new Bitmap(m_backupImage);
            }else if (bitmap != null)
            {
                m_backupImage = new Bitmap(bitmap);
            }
            else
            {
                m_backupImage = null;
            }
        }
        

        /// <summary>
        /// Besides setting visibility, each handle's cursor is reset through SetHandleCursor.
        /// </summary>
        public void toggleHandles(bool visible)
        {
            m_isHandlesVisible = visible;
            for (int i = 0; i < m_handles.Count; i++)
            {
                handleControl c = m_handles[i];
                this.SetHandleCursor(c);
                c.Visible = visible;
            }
        }


        /// <summary>
        /// Transformations run in list order, one after another.
        /// </summary>
        public void runTransformations()
        {
            for (int i = 0; i < transformations.Count; i++)
            {
                ITransform t = transformations[i];
                t.transform();
            }
        }

        /// <summary>
        /// Puts the outline transformation in the list or takes it out. A shape with no filters
        /// always keeps its outline, even when includeLine is false.
        /// </summary>
        public void setOutline(Pen pen, bool includeLine)
        {
            bool isNew = false;
            //if all filters are removed treat this as a new shape
            //so add the outline
            if (!includeLine && transformations != null && transformations.CountFilters() ==0)
            {
                includeLine = true;
            }
            includeOutline = includeLine;
            this.isModified = true;
            // This compares references, so passing the shape's own pen skips the copy, and any
            // other Pen object is copied.
            if (pen != this.pen)
            {
                this.pen = new Pen(pen.Color, pen.Width);
            }
            
            if (includeLine)
            {
                // getSetSingletonItem reports through isNew whether the outline was just added or
                // already in the list. The first time, the current bitmap is backed up before any
                // outline exists. After that, the bitmap is restored from the backup first, so a
                // new outline does not draw over the old one.
                outlineClass outTran = transformations.getSetSingletonItem(new outlineClass(this as IShape,pen),ref isNew) as outlineClass;
                if (this.bitmap != null)
                {
                    if (isNew)
                    {
                        this.forceBackupImg();
                    }
                    else
                    {
                        this.restoreBackupImg();
                    }
                    outTran.transform();
                }
            }
            else
            {
                transformations.removeTransType(new outlineClass(this as IShape, pen));
            }
            
            this.isModified = true;
          

         
        }


        /// <summary>
        /// Sets both scale fields to the same value; for example, 150 makes "before" and "current"
        /// both 150.
        /// </summary>
        public void FixBaseScale(int realPercent)
        {

            
            m_scalePercent_BeforeScaling = realPercent;
            m_scalePercent_curr = realPercent;

        }

        /// <summary>
        /// Rectangle is a struct, so the caller's testRec is not changed. The size is clamped first
        /// so the shifts below can make it fit. Example: bounds (0,0,100,100) and test
        /// (90,-5,30,20). The right edge is 120, so X becomes 90-20=70; the top is -5, so Y becomes
        /// 0. The result is (70,0,30,20).
        /// </summary>
        public static Rectangle checkRectInBounds(Rectangle testRec, Rectangle boundsRec)
        {
            if (testRec.Width > boundsRec.Width)
            {
                testRec.Width = boundsRec.Width;
            }

            if (testRec.Height > boundsRec.Height)
            {
                testRec.Height = boundsRec.Height;
            }

            if (testRec.Left < boundsRec.Left)
            {
                testRec.X = boundsRec.Left;
            }
            if (testRec.Right > boundsRec.Right)
            {
                testRec.X = testRec.X - (testRec.Right - boundsRec.Right);
            }
            if (testRec.Top < boundsRec.Top)
            {
                testRec.Y = testRec.Y + (boundsRec.Top - testRec.Top);
            }
            if (testRec.Bottom > boundsRec.Bottom)
            {
                testRec.Y = testRec.Y - (testRec.Bottom - boundsRec.Bottom);
            }

            return testRec;
        }

        /// <summary>
        /// A distance of 0 is used to mean "not set yet", and an empty list leaves pt1 and pt2 as
        /// they were. Example: with test point (0,0) and points (10,0), (3,4), (6,8), the distances
        /// are 10, 5 and 10. That gives pt1=(3,4) and pt2=(10,0); the last point does not replace
        /// pt2 because 10 is not less than 10.
        /// </summary>
        public static void getNearest2Points(List<Point> points, Point testPoint, ref Point pt1, ref Point pt2)
        {
            //Get 2 closest points
            int distFrom1 = 0;
            int firstDist = 0;
            int secondDist = 0;
            foreach (Point p in points)
            {

                distFrom1 = getDistanceBetweenPts(testPoint, p);
                if (firstDist == 0 || distFrom1 < firstDist)
                {
                    if (firstDist > 0)
                    {
                        secondDist = firstDist;
                        pt2 = pt1;
                    }
                    firstDist = distFrom1;
                    pt1 = p;
                }
                else if (secondDist == 0 || (distFrom1 < secondDist && p != pt1))
                {
                    secondDist = distFrom1;
                    pt2 = p;
                }
            }
        }
        public static int getDistanceBetweenPts(Point p1, Point p2)
        {
            int w = Math.Abs(p1.X - p2.X);
            int h = Math.Abs(p1.Y - p2.Y);

            // The result is cut down to an int, so (0,0) to (1,1) gives 1, not 1.414.
            int d = (int)Math.Sqrt((Math.Pow(w, 2) + Math.Pow(h, 2)));
            return d;
        }
        /// <summary>
        /// Each half-difference is rounded down and added to the smaller coordinate, so the order
        /// of the points does not matter. For example, (0,0) and (5,3) give (2,1).
        /// </summary>
        public static Point getMidPoint(Point p1, Point p2)
        {
            int w = Math.Abs(p1.X - p2.X) / 2;
            int h = Math.Abs(p1.Y - p2.Y) / 2;
            int x = p1.X < p2.X ? p1.X + w : p2.X + w;
            int y = p1.Y < p2.Y ? p1.Y + h : p2.Y + h;
            return new Point(x, y);
        }

        /// <summary>
        /// Points are listed as top-left, top-right, bottom-left, bottom-right; Right and Bottom
        /// are X+Width and Y+Height.
        /// </summary>
        public static List<Point> getRectPoints(Rectangle rec)
        {
            List<Point> points = new List<Point>();

            points.Add(new Point(rec.Left, rec.Top));
            points.Add(new Point(rec.Right, rec.Top));
            points.Add(new Point(rec.Left, rec.Bottom));
            points.Add(new Point(rec.Right, rec.Bottom));

            return points;
        }

        /// <summary>
        /// Any other string, including null, gets a rectangle, the same as "rect".
        /// </summary>
        public static IShape getNewShape(string shapeStr,int currentScale)
        {
            if (shapeStr == "poly")
            {
                return new polygon(@global.myPen,currentScale);
            }
            else if (shapeStr == "circle")
            {
                return new circle(currentScale);
            }
            else if (shapeStr == "rect")
            {
                return new rectangle(currentScale);
            }

            return new rectangle(currentScale);
        }

        /// <summary>
        /// Works on shap rather than on this. The shap argument's bitmap is replaced by the crop,
        /// and its transformations run on the result.
        /// </summary>
        public  void cropImageFile(Image mainImg, IShape shap)
        {
            if (mainImg != null)
            {
                GraphicsPath clip = shap.getClippingRegion();


                int penInc = (int)shap.pen.Width;

                // The crop is widened by the pen width so an outline centred on the shape's edge
                // fits. Example: a 100x50 box at (20,30) with a 4px pen gives a 104x54 crop taken
                // from (18,28).
                int W = shap.containingRectangle.Width + penInc;
                int H = shap.containingRectangle.Height + penInc;


                #region crop Image

                int x = shap.containingRectangle.X - (penInc / 2);
                int y = shap.containingRectangle.Y - (penInc / 2);

                Bitmap cropedBmp = new Bitmap(W, H);
                using (Graphics g1 = Graphics.FromImage(cropedBmp))
                {

                    Color cTrans = Color.FromArgb(0, 0, 0, 0);
                    SolidBrush b = new SolidBrush(cTrans);

                    // For shapes other than rectangles, g1 is clipped to the shape's path, so only
                    // pixels inside the path reach cropedBmp when the full copy is drawn into it.
                    if (!(shap is rectangle))
                    {
                        //crop the image
                        g1.SetClip(clip, CombineMode.Replace);

                    }
                    
                    g1.FillRectangle(b, new Rectangle(0, 0, cropedBmp.Width, cropedBmp.Height));

                    //create hi res image to crop image from
                    Bitmap cropedBmpFull = new Bitmap(W, H, PixelFormat.Format32bppArgb);

                    cropedBmpFull.SetResolution(72.0f, 72.0f);

                    Graphics g2 = Graphics.FromImage(cropedBmpFull);
                    g2.SmoothingMode = SmoothingMode.AntiAlias;
                    g2.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g2.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                    //place img pieced in hi res copy
                    g2.DrawImage(mainImg, new Rectangle(0, 0, W, H), x, y, W, H, GraphicsUnit.Pixel);

                    Graphics g3 = Graphics.FromImage(cropedBmpFull);



                    if (@global.imap.drawLine == true)
                    {
                        // The box is offset by half the pen width to match the widened crop.
                        // Polygons instead draw themselves using the crop origin (x,y).
                        Rectangle rec = new Rectangle(penInc / 2, penInc / 2, shap.containingRectangle.Width, shap.containingRectangle.Height);

                        if (@global.imap.antiAliaseLine == true)
                        {
                            g3.SmoothingMode = SmoothingMode.AntiAlias;
                        }

                        if (shap is polygon)
                        {
                            polygon p = (polygon)shap;
                            p.draw(g3, x, y);
                        }
                        else if (shap is circle)
                        {
                            g3.DrawEllipse(shap.pen, rec);
                        }
                        else if (shap is rectangle)
                        {
                            g3.DrawRectangle(shap.pen, rec);
                        }
                    }

                    //copy crop back to lower res
                    g1.DrawImageUnscaledAndClipped(cropedBmpFull, new Rectangle(0, 0, cropedBmp.Width, cropedBmp.Height));

                    // The old bitmap is disposed before it is replaced. The backup is taken before
                    // the transformations run, so it holds the crop without any filters applied.
                    if (shap.bitmap != null)
                    {
                        shap.bitmap.Dispose();
                    }
                    shap.bitmap = null;
                    shap.bitmap = cropedBmp;
                    shap.forceBackupImg();

                    if (shap.transformations.Count > 0)
                    {
                        shap.transformations.run();
                    }

                    cropedBmpFull.Dispose();
                    g2.Dispose();
                    g3.Dispose();

                }
                #endregion

            }

        }
    }
}
