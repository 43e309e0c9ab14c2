/*
 * A 7-by-7 grip control marks a point with its center, remembering the handle index, owning shape
 * and cursor given by its constructors. setCursor switches between the hand cursor and that stored
 * cursor. getXoffset and getYoffset divide half the size by a zoom factor and round up. Painting
 * clears to the back color and draws a one-pixel black border, skipping background painting.
 */
namespace ZalleLia {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class handleControl : UserControl {
        private System.ComponentModel.Container components = null;
        public int handleIndex;
        public Cursor defaultCursor;
        public int shapeIndex;
        public IShape ownerShape;
        
        public handleControl() {
            InitializeComponent();
        }
        /// Clones this instance to create a new instance
        public handleControl clone() {
            // The copy starts from the parameterless constructor and receives index, cursors, size
            // and location field by field.
            handleControl retVal = new handleControl();
            retVal.handleIndex = handleIndex;
            retVal.defaultCursor = defaultCursor;
            retVal.shapeIndex = shapeIndex;
            retVal.Width = this.Width;
            retVal.Height = this.Height;
            retVal.Cursor = this.Cursor;
            retVal.Location = this.Location;

            return retVal;
        }
        
        public handleControl(Point pt, Cursor cur, IShape ownerShape) :
            this(pt, cur, 0, ownerShape) {
        }
        
        public handleControl(Point pt, Cursor cur, int handleIndex, IShape ownerShape) {
            InitializeComponent();
            // Must follow InitializeComponent, since centering reads the 7-by-7 size: point
            // (10,10) gives location (7,7).
            setLocation(pt);
            this.Cursor = cur;
            // Stored separately so setCursor(false) can restore it after the hand cursor was
            // shown.
            this.defaultCursor = cur;
            this.handleIndex = handleIndex;
            this.ownerShape = ownerShape;
        }
        
        public handleControl(System.Drawing.Color c) {
            InitializeComponent();
            this.BackColor = c;
        }
        
        public void setCursor(Boolean isHandCursor) {
            if(isHandCursor) {
                this.Cursor = Cursors.Hand;
            } else {
                this.Cursor = defaultCursor;
            }
        }
        
        public void setLocation(Point pt) {
            // Integer division, so a width of 7 shifts by 3.
            pt.X -= this.Width / 2;
            pt.Y -= this.Height / 2;
            this.Location = pt;
        }
        
        public int getXoffset(int zoomVal) {
            // Width / 2 is truncated before the cast: width 7 at zoom 2 gives 3 / 2 = 1.5, rounded
            // up to 2.
            return (int)Math.Ceiling((double)(Width / 2) / (double)zoomVal);
        }

        public int getYoffset(int zoomVal) {
            return (int)Math.Ceiling((double)(Height / 2) / (double)zoomVal);
        }

        /// <summary>The Center of the control handle.</summary>
        public Point Center {
            get { 
                Point retVal = (Point)this.Location;
                // Adds a fixed 4 to each coordinate of Location, independent of Width and Height.
                retVal = new Point(retVal.X + 4, this.Location.Y + 4);
                return retVal;
            }
        }

		
        protected override void OnPaint(PaintEventArgs pe) {
            pe.Graphics.Clear(this.BackColor);
            Rectangle r = this.ClientRectangle;
            // DrawRectangle covers Width + 1 pixels, so shrinking by one keeps the right and
            // bottom edges visible.
            r.Width -= 1; r.Height -=1;
            // draw black border since control was modified to have no border
            pe.Graphics.DrawRectangle(Pens.Black, r);            
		}
		
        /// <summary>We don't paint the background</summary>
		protected override void OnPaintBackground(PaintEventArgs e) {
		}

		protected override void Dispose(bool disposing) {
			// components is only disposed when it has been assigned.
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent() {
			this.SuspendLayout();

			this.DoubleBuffered = true;
			this.AccessibleRole = AccessibleRole.Grip;
			this.AutoValidate = AutoValidate.Disable;
			this.Margin = new Padding(0);

			this.Name = "handleControl";
			this.Size = new System.Drawing.Size(7, 7);

			this.BackColor = Color.White;
            BorderStyle = BorderStyle.None;

			this.ResumeLayout(false);
		}
		#endregion
	}
}
