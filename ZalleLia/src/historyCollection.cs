/*
 * Keeps an undo/redo list of editor snapshots and a cursor, historyIndex, into it. The snapshots
 * hold the temporary polygon, click state, shape mode, image size and a copy of all shapes. Each
 * add method trims the oldest entries when the list is full, drops entries from the cursor onward,
 * appends, advances the cursor and updates the main form's undo and redo buttons. back and forward
 * move the cursor and copy the entry at the new position into the caller's ref variables. The add
 * methods call the form without a null check, so they need the constructor that takes it.
 */
using System;
using System.Collections.Generic;

namespace ZalleLia
{
    public class historyCollection: List<history_element>
    {
        /// <summary>
        /// Counts the entries before the cursor. Right after any add it equals Count, and back
        /// never takes it below 1.
        /// </summary>
        public int historyIndex;
        private int maxLength = 0;
        private frmImageMaps m_mainForm;

        public historyCollection():base()
        {

        }

        public historyCollection( frmImageMaps mainForm, int maxLength )
        {
            this.maxLength = maxLength;
            m_mainForm = mainForm;
        }

        /// <summary>
        /// Hides List.Clear, so besides emptying the list the cursor resets to 0 and the undo
        /// button is disabled. A call through a List&lt;history_element&gt; reference bypasses
        /// this.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            this.historyIndex = 0;
            if( m_mainForm != null ) { m_mainForm.enableUndoButton( false ); }
        }

        /// <summary>
        /// Reads the newest entry, sets its label and stores it back, which keeps the change even
        /// if history_element is a value type whose indexer returns a copy. The form's undo tooltip
        /// then shows the label. Does nothing on an empty list.
        /// </summary>
        internal void setLastActionLabel( string actionLabel )
        {
            if( this.Count > 0 )
            {
                history_element hist = this[this.Count - 1];
                hist.actionLabel = actionLabel;
                this[this.Count - 1] = hist;

                m_mainForm.setUndoTooltip( actionLabel );
            }
        }

        /// <summary>
        /// Returns the label at the cursor, or null when the cursor is at or past the end, as it is
        /// right after any add.
        /// </summary>
        internal string getNextActionLabel()
        {
            string actionLabel = null;

            if( this.historyIndex >= 0 && this.historyIndex < this.Count )
            {
                history_element hist = this[this.historyIndex];
                actionLabel= hist.actionLabel;
            }

            return actionLabel;
        }

        /// <summary>
        /// Returns the label of the entry just before the cursor, or null when the cursor is 0.
        /// </summary>
        internal string getPrevActionLabel()
        {
            string actionLabel = null;

            if( this.historyIndex > 0 && this.Count > 0 )
            {
                history_element hist = this[this.historyIndex - 1];
                actionLabel = hist.actionLabel;
            }

            return actionLabel;
        }

        /// <summary>
        /// When Count reaches maxLength, the ten oldest entries go and the cursor shifts down with
        /// them, floored at 0. For example, with maxLength 100, 100 entries and cursor 100 become
        /// 90 and 90. RemoveRange throws ArgumentException if fewer than ten entries exist, so a
        /// maxLength below 10 makes the add methods throw.
        /// </summary>
        private void checkMaxLength()
        {
            if( this.Count >= this.maxLength )
            {
                this.RemoveRange( 0, 10 );
                this.historyIndex = Math.Max( 0, this.historyIndex - 10 );
            }    
        }

        public void addPolygonTemp( polygon polyTemp, System.Drawing.Point firstClickPt, int clickCount, shapeType_enum shapeMode, string actionLabel )
        {
            addPolygonTemp( polyTemp, firstClickPt, clickCount, shapeMode );
            setLastActionLabel( actionLabel );
        }

        public void addPolygonTemp( polygon polyTemp, System.Drawing.Point firstClickPt, int clickCount, shapeType_enum shapeMode )
        {
            checkMaxLength();

            history_element hist = new history_element();

            // Stores a clone, not the caller's polygon. Setting shapeColl to null means loading
            // this entry leaves the caller's shape collection as it is.
            hist.polygon_temp = (polygon)polyTemp.clone( false );
            hist.firstClickPoint= firstClickPt;
            hist.clickCount = clickCount;
            hist.shapeMode = shapeMode;
            hist.shapeColl= null;

            // If undos moved the cursor back, the entries from the cursor onward form the redo
            // branch and are dropped before the new one is added.
            if( this.historyIndex < this.Count )
            {
                this.RemoveRange( this.historyIndex, this.Count - this.historyIndex );
            }

            this.Add( hist );
            this.historyIndex++;

            m_mainForm.enableUndoButton( true );
            m_mainForm.enableRedoButton( false );
        }


        public void addAllState(shapeCollection selectedShapes, polygon polyTemp, System.Drawing.Point firstClickPt, int clickCount, shapeType_enum shapeMode, int mainImageSizePercent, string actionLabel)
        {
            addAllState(selectedShapes, polyTemp, firstClickPt, clickCount, shapeMode, mainImageSizePercent);
            setLastActionLabel( actionLabel );
        }

        public void addAllState( shapeCollection selectedShapes, polygon polyTemp, System.Drawing.Point firstClickPt, int clickCount,  shapeType_enum shapeMode, int mainImageSizePercent )
        {
            checkMaxLength();

            history_element hist = new history_element();
            hist.polygon_temp = (polygon)polyTemp.clone( false );
             hist.firstClickPoint= firstClickPt;
            hist.clickCount= clickCount;
            hist.shapeMode = shapeMode;
            hist.imagePercentSize = mainImageSizePercent;

            // Marks the selected shapes in the global map's shapes before cloning them, so the
            // snapshot records the selection too.
            global.imap.shapes.setIsSelected( selectedShapes );
            hist.shapeColl = global.imap.shapes.clone( true, false );
           
            //chop off any forward history if you did not redo back to the end
            if( this.historyIndex < this.Count )
            {
                this.RemoveRange( this.historyIndex, this.Count - this.historyIndex );
            }

            this.Add( hist );
            this.historyIndex++;


            m_mainForm.enableUndoButton( true );
            m_mainForm.enableRedoButton( false );
            
        }



        public void addMainImageSize( int sizePercent, string actionLabel)
        {
            checkMaxLength();

            history_element hist = new history_element();

            // Only size and label are set here. On load, the size replaces the caller's only when
            // sizePercent is positive.
            hist.imagePercentSize = sizePercent;
            hist.actionLabel = actionLabel;

            //chop off any forward history if you did not redo back to the end
            if( this.historyIndex < this.Count )
            {
                this.RemoveRange( this.historyIndex, this.Count - this.historyIndex );
            }
            this.Add( hist );
            this.historyIndex++;
            m_mainForm.enableUndoButton( true );
            m_mainForm.enableRedoButton( false );

        }


        public void addShapeColl( shapeCollection selectedShapes  )
        {
            checkMaxLength();

            history_element hist = new history_element();

            hist.polygon_temp= null;

            global.imap.shapes.setIsSelected( selectedShapes );
            hist.shapeColl = global.imap.shapes.clone( true, false );


            //chop off any forward history if you did not redo back to the end
            if( this.historyIndex < this.Count )
            {
                this.RemoveRange( this.historyIndex, this.Count - this.historyIndex );
            }

            this.Add( hist );
            this.historyIndex++;
            m_mainForm.enableUndoButton( true );
            m_mainForm.enableRedoButton( false );
        }

        public void addShapeColl( shapeCollection selectedShapes, string actionLabel )
        {
            addShapeColl( selectedShapes );
            setLastActionLabel( actionLabel );
        }

        public void addShapeCollandShapeMode( shapeCollection selectedShapes, shapeType_enum shapeMode, string actionLabel )
        {
            checkMaxLength();

            history_element hist = new history_element();

            hist.polygon_temp = null;

            global.imap.shapes.setIsSelected( selectedShapes );
            hist.shapeColl = global.imap.shapes.clone( true, false );
           
            hist.shapeMode = shapeMode;


            //chop off any forward history if you did not redo back to the end
            if( this.historyIndex < this.Count )
            {
                this.RemoveRange( this.historyIndex, this.Count - this.historyIndex );
            }

            this.Add( hist );
            this.historyIndex++;
            m_mainForm.enableUndoButton( true );
            m_mainForm.enableRedoButton( false );

            setLastActionLabel( actionLabel );
        }

        private void loadHistoryElement( ref int mainImageSizePercent, ref polygon polyTemp, ref shapeCollection shapeColl, ref System.Drawing.Point firstClickPt, ref int clickCount, ref shapeType_enum shapeMode )
        {
            if( this.historyIndex < this.Count )
            {
                history_element hist = this[this.historyIndex];

                // A size of 0 or less keeps the caller's value, and a null shapeColl keeps the
                // caller's collection. Entries that did not record these leave them alone.
                if( hist.imagePercentSize > 0)
                {
                    mainImageSizePercent = hist.imagePercentSize;
                }

                if( hist.shapeColl != null )
                {
                    shapeColl = hist.shapeColl;
                }

                shapeMode = hist.shapeMode;

                firstClickPt = hist.firstClickPoint;
                polyTemp= hist.polygon_temp;
                // With no stored polygon, a fresh one is made with the global pen and the size
                // just loaded, or with the map's own size when that is not positive.
                if( polyTemp == null )
                {
                    polyTemp = new polygon( global.myPen, ( mainImageSizePercent > 0 ? mainImageSizePercent : global.imap.imagePercentSize ) );
                }
                clickCount = hist.clickCount;
            }
        }

        //returns true is undo is possible
        public bool back( ref int mainImageSizePercent, ref polygon polyTemp, ref shapeCollection shapeColl, ref System.Drawing.Point firstClickPt, ref int clickCount, ref shapeType_enum shapeMode  )
        {
             // Undo needs the cursor above 1, so back never loads the first entry. With Count 3
             // and cursor 3, back moves to 2 and loads entry 2, the newest one.
             if( this.historyIndex > 1 )
            {
                this.historyIndex--;
                loadHistoryElement( ref mainImageSizePercent, ref polyTemp, ref shapeColl, ref firstClickPt, ref clickCount, ref shapeMode );
                return true;
            }

            return false;
          
        }

        //returns true is redo is possible
        public bool forward( ref int mainImageSizePercent, ref polygon polyTemp, ref shapeCollection shapeColl, ref System.Drawing.Point firstClickPt, ref int clickCount, ref shapeType_enum shapeMode )
        {
            // Redo needs an entry after the current position, so the cursor stops at Count - 1.
            // With Count 3, cursor 1 moves to 2 and loads entry 2, but cursor 2 cannot move.
            if( this.historyIndex < this.Count - 1 )
            {
                this.historyIndex++;
                loadHistoryElement( ref mainImageSizePercent, ref polyTemp, ref shapeColl, ref firstClickPt, ref clickCount, ref shapeMode );
                return true;
            }

            return false;
        } 
    }
}
