/*
 * Declares the contract every map shape implements, so code that holds shapes as IShape, as the
 * form does when it casts items of global.imap.shapes, can work with any kind of shape. The
 * members cover geometry (bounding and first-click rectangles, handle points, moves, scaling,
 * rotation), rendering (draw, fill, outline pen, bitmaps and a clipping path), the HTML image-map
 * round trip (a coordinate string out, coordinate strings in) and links to the form (picture box,
 * tab page, selection and handle state). The interface holds no state of its own; each
 * implementing class keeps it.
 */
using ICSharpCode.SharpZipLib.Zip;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Web;
using ICSharpCode.SharpZipLib.Core;
using System.Windows.Forms;


using System.Collections.Generic;

namespace ZalleLia
{
    public interface IShape
    {
        System.Drawing.Rectangle containingRectangle
        {
            get;
            set;
        }
        
        System.Drawing.Rectangle firstClickRectangle
        {
            get;
            set;
        }
        
        bool isImageCreated
        {
            get;
            set;
        }
        
        bool isCompound
        {
            get;
            set;
        }
        
        string getHtmlShapeStr
        {
            get;
        }
        
        System.Drawing.Pen pen
        {
            get;
            set;
        }
        
        /// <summary>
        /// the filepath where the shape's image has been saved
        /// </summary>
        /// <value></value>
        string tempFilePath
        {
            get;
            set;
        }
        
        string htmlShapeType
        {
            get;
        }
        
        string varIdStr
        {
            get;
            set;
        }
        
        /// <summary>
        /// The shape's handle controls; when the dialog is confirmed the form deletes them and
        /// clears this list, so an implementation has to cope with an empty list afterwards.
        /// </summary>
        System.Collections.Generic.List<handleControl> handles
        {
            get;
            set;
        }
        
        bool isHandlesVisible
        {
            get;
            set;
        }

        void setGrapPath();
        
        bool isModified
        {
            get;
            set;
        }       
        
        PictureBox picBox
        {
            get;
            set;
        }
        
        TabPage tabPage
        {
            get;
            set;
        }
        
        rotationData rotation
        {
            get;
            set;
        }
        
        bool includeOutline
        {
            get;
            set;
        }
        
        // Contains all of the information for the shapes snapshot variable Text & currently Selected code
        snapVariableCode varCode
        {
            get;
            set;
        }
        
        // the ids of divs that make this upup a RelayShape
        string divListStr
        {
            get;
            set;
        }
        
        string divId
        {
            get;
            set;
        }
        
        bool isInactive
        {
            get;
            set;
        }
        
        bool isSelected
        {
            get;
            set;
        }
        /// <summary>
        /// The transformations attached to the shape; each ITransform exposes parentShape, so a
        /// transformation can reach the shape it belongs to.
        /// </summary>
        nonContigList transformations
        {
            get;
            set;
        }
        
        Bitmap bitmap
        {
            get;
            set;
        }
        
        Bitmap selectionBitmap
        {
            get;
            set;
        }
        
        int zOrder
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so a shape can carry no count at all, as distinct from a count of zero.
        /// </summary>
        double? absoluteCounts
        {
            get;
            set;
        }
        
        string publishedFilePath
        {
            //get the path to its image
            get;
            set;

        }


        /// <summary>
        /// Takes a float zoom, while draw and move take an int zoom, so callers have to supply the
        /// type each member declares.
        /// </summary>
        Point[] getHandlePoints(float zoomVal);

        void fill(System.Drawing.Color col);

        /// <summary>
        /// Receives the image bounds as well as the Graphics, as move, moveBy, moveTo and rotate
        /// also do.
        /// </summary>
        void draw(System.Drawing.Graphics g, int zoomVal, Rectangle imgBounds);
        
        IShape clone(bool copyHandles);
       
        void setTempFilePath();

        void setFirstCoords();
       
        string testFunc();

        System.Drawing.Drawing2D.GraphicsPath getClippingRegion();

        /// <summary>
        /// Produces the coordinate text for HTML output, and setFromHtmlCoords reads coordinates
        /// back in; the flag chooses whether the coordinates are offset by the containing
        /// rectangle.
        /// </summary>
        string getHtmlCoordsStr(bool offsetByContainingrect);
        
        bool isPointInShape(System.Drawing.Point pt, bool isCurrentlySelected);
        
        void move(int zoomVal, System.Drawing.Graphics g, int xdif, int ydif, Rectangle imgBounds);

        bool createHandles(float zoomVal);

        void runTransformations();
        
        void rotate(System.Drawing.Graphics g, System.Drawing.Rectangle imgBounds);

        bool isNestedIn(IShape shap);

        void setSelection(bool isVisible, bool updateHandles);

        /// <summary>
        /// Move the shape in x and y
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <remarks> Update the points</remarks>
        void moveBy(int x, int y);

        void moveBy(int x, int y, Rectangle imgBounds);
        
        void moveTo(int x, int y, Rectangle imgBounds);
       
        void restoreBackupImg();

        void forceBackupImg();

        bool overlaps(IShape shap);

        void scale(int scalePercent, Point offset);

        void setPointsBeforeResize();

        void setPointsBeforeResize(float sizeFactor);

        /// <summary>
        /// Takes the split coordinate strings together with a z-order and returns a bool for the
        /// outcome.
        /// </summary>
        bool setFromHtmlCoords(string[] coords, int zOrder);

        /// <summary>
        /// Takes the same snapVariableCode type that the varCode property holds.
        /// </summary>
        void SetInitialCode(snapVariableCode code);

        void useOriginalValues();

        /// <summary>
        /// Sets the outline pen of the shpae
        /// </summary>
        void setOutline(System.Drawing.Pen pen, bool includeLine);
        void FixBaseScale(int realPercent);

        /// <summary>
        /// Takes the main image and a shape as separate arguments, so the shape passed need not be
        /// the one the method is called on.
        /// </summary>
        void cropImageFile(Image mainImg, IShape shape);
    }
}
