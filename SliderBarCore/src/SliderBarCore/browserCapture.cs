/*
 * Captures a hosted web page as one bitmap by scrolling its body through viewport-sized tiles. At
 * each stop it prints the given window into a scratch bitmap and pastes that tile onto a canvas at
 * the scroll offset the document reports. getBitmap reads and writes the body's scroll attributes
 * directly, so it leaves the page scrolled where the last tile was taken. A separate helper counts
 * bitmap rows through an unsafe 32-bit pixel lock.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.Win32;


namespace SliderBarCore
{
    internal class browserCapture
    {
        /// <summary>
        /// GetWindow command values: 5 asks for a window's first child, 2 for the next window in
        /// the same z-order list.
        /// </summary>
        public const int GW_CHILD = 5;
        public const int GW_HWNDNEXT = 2;
        [DllImport("USER32.DLL", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindowEx(IntPtr parent, IntPtr next, string sClassName, IntPtr sWindowTitle);

        [DllImport("USER32.DLL", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr GetWindow(IntPtr hWnd, Int32 uCmd);

        [DllImport("User32.Dll")]
        public static extern void GetClassName(int h, System.Text.StringBuilder s, int nMaxCount);

        [DllImport("user32.dll")]
        private static extern bool PrintWindow(IntPtr hwnd, IntPtr hdcBlt, UInt32 nFlags);

        /// <summary>
        /// Frees a GDI object; getBitmap uses it on the HBITMAP that Bitmap.GetHbitmap allocates
        /// for each tile.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        private WebBrowser m_browser;
        /// <summary>
        /// Window rendered by PrintWindow for every tile, while scrolling is done through
        /// m_browser's document.
        /// </summary>
        private IntPtr m_windowHandle;

        public browserCapture(IntPtr windowHandle, WebBrowser browser)
        {
            m_windowHandle = windowHandle;
            m_browser = browser; ;
        }

        /// <summary>
        /// Returns a bitmap of width+4 by height+3 pixels; left and top shift every tile before
        /// pasting, so they choose which part of the page lands at the canvas origin. A null
        /// document or body throws on first access.
        /// </summary>
        public Bitmap getBitmap(int left, int top, int width, int height)
        {
            HtmlDocument docObj = m_browser.Document;
            
            docObj.Body.SetAttribute("scroll", "yes");

            int docHeight = Convert.ToInt32(docObj.Body.GetAttribute("scrollHeight"));
            int docWidth = Convert.ToInt32(docObj.Body.GetAttribute("scrollWidth"));
            // The canvas size comes from the caller's width and height, padded by 4 columns and 3
            // rows: 800 by 600 gives an 804 by 603 canvas.
            docWidth = width;
            docHeight = height;
             docHeight +=3;
             docWidth +=4;
             // Viewport size; it sets the scratch tile's size and the scroll step.
             int clientHeight = Convert.ToInt32(docObj.Body.GetAttribute("clientHeight"));
            int clientWidth = Convert.ToInt32(docObj.Body.GetAttribute("clientWidth"));

            // create a bitmap object the size of the browser
            Bitmap bitmap = new Bitmap(clientWidth, clientHeight, PixelFormat.Format16bppRgb555);
            Bitmap fullscreenshot = new Bitmap(docWidth, docHeight, PixelFormat.Format16bppRgb555);

            // now get a gfx object
            Graphics gfx2 = Graphics.FromImage(fullscreenshot);
            Graphics gfx = null;
            IntPtr gfxbitmaphandle;
            Image newimage = null;
            int left2 = 0;
            int top2 = 0;

            int iPage = 0;
            int iCurPageX = 0;
            IntPtr ptr = m_browser.Handle;
            int IEServerHandle = ptr.ToInt32();
            StringBuilder strbClassName = new StringBuilder(256);

            // Counts the vertical pages that cover the canvas, scrolling to each in turn; each
            // step is clientHeight - 5, so tiles overlap by 5 pixels. With clientHeight 500 and
            // docHeight 603, pages 0 and 1 are visited and the loop exits with iPage 2.
            while (iPage * clientHeight < docHeight) //moving down to get vertical chunks
            {
                //moving down for verticals
                docObj.Body.SetAttribute("scrollTop", ((clientHeight - 5) * iPage).ToString());
                iPage++;
            }
            // Turns the count into the last page's index, 1 in the example above, so the inner
            // loop visits page 1 and then page 0.
            iPage--;

            // Folds a fixed 2-pixel shift into the caller's offset: left 10 becomes -12.
            left = -2 - left;

            while (iCurPageX * clientWidth < docWidth) //moving right to get horizontal chunks
            {
                //moving right for horizontals
                docObj.Body.SetAttribute("scrollLeft", ((clientWidth - 5) * iCurPageX).ToString());
                // scrollLeft is read back rather than taken from the requested value, because the
                // browser clamps it at the document edge; the last column is pasted where the page
                // actually stopped.
                left2 = Convert.ToInt32(docObj.Body.GetAttribute("scrollLeft")) + left;



                for (int i = iPage; i >= 0; i--) // moving up through the vertical set
                {
                    gfx = Graphics.FromImage(bitmap);


                    gfxbitmaphandle = gfx.GetHdc();
                    docObj.Body.SetAttribute("scrollTop", ((clientHeight - 5) * i).ToString());
                    // Actual, possibly clamped, scrollTop minus top gives the tile's paste row:
                    // with top 0 and scrollTop clamped to 103, the tile lands at y 103.
                    top2 = Convert.ToInt32(docObj.Body.GetAttribute("scrollTop"));
                    top2 -= top;

                    PrintWindow(m_windowHandle, gfxbitmaphandle, 0);

                    // GDI+ does not allow the bitmap to be used while its device context is held,
                    // so the HDC must be released before the copy below.
                    gfx.ReleaseHdc(gfxbitmaphandle);
                    gfx.Flush();

                    // The tile is copied through a GDI handle, which is freed at once, and the
                    // copy is disposed after it is drawn.
                    IntPtr hBitmap = bitmap.GetHbitmap();
                    newimage = Image.FromHbitmap(hBitmap);
                    DeleteObject(hBitmap);
                    gfx2.DrawImage(newimage, left2, top2);
                    newimage.Dispose();
                }
                iCurPageX++;
            }
            // 100 times 0.01 gives a factor of 1.0, so the resized copy keeps the canvas size.
            double imageOversizePercentage = Convert.ToDouble(100) * 0.01;

            int newWidth = (int)(docWidth*imageOversizePercentage);
            int newHeight = (int)(docHeight * imageOversizePercentage);
            Bitmap resizedBitmap = new Bitmap(newWidth, newHeight, PixelFormat.Format16bppRgb555);
            Graphics resizedGraphics = Graphics.FromImage(resizedBitmap);

            resizedGraphics.DrawImage(fullscreenshot, 0, 0, newWidth, newHeight);
            return resizedBitmap;
        }
        /// <summary>
        /// Counts rows through getNumSameRowsFromBottom but returns the same bitmap object
        /// untouched.
        /// </summary>
        private Bitmap trimBitmap(Bitmap bmp)
        {
            int numSameRowsFromBottom = getNumSameRowsFromBottom(bmp);
            return bmp;
        }
        /// <summary>
        /// Locks the pixels as 32-bit BGRA and, at each byte offset of a row, compares three bytes
        /// with the blue, green and red at the row's start. The scan ends after the first row with
        /// a difference, and that row is counted. The result is at most Height - 9, and it is 0
        /// when Height is under 10, because h then starts below zero.
        /// </summary>
        private unsafe int getNumSameRowsFromBottom(Bitmap bmp)
        {
            BitmapData bitmapData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                                    ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            int bitmapStride = bitmapData.Stride;
            System.IntPtr bitmapScan0 = bitmapData.Scan0;
            int numRows = 0;


            byte* bitmapScan0Ptr = (byte*)(void*)bitmapScan0;
            int bitmapStrideAdder = bitmapStride - (bmp.Width * 4);
            int bitmapWidth = bmp.Width * 4;
            int bitmapHeight = bmp.Height;
            byte red = 0;
            byte green = 0;
            byte blue = 0;
            bool allsame = true;

            // h only limits how many rows are read; the pointer starts at Scan0, the top row, and
            // moves down one row per pass.
            for (int h = bitmapHeight - 10; h >= 0 && allsame!=false; h--)
            {

                for (int w = 0; w < bitmapWidth && allsame != false ; w++)
                {
                    if (w == 0)
                    {
                        blue = *(bitmapScan0Ptr);
                        green = *(bitmapScan0Ptr + 1);
                        red = *(bitmapScan0Ptr + 2);
                    }
                    else
                    {
                        if (blue != *(bitmapScan0Ptr) || green != *(bitmapScan0Ptr + 1) || red != *(bitmapScan0Ptr + 2))
                        {
                            allsame = false;
                        }
                    }

                    bitmapScan0Ptr += 1;
                }
                bitmapScan0Ptr += bitmapStrideAdder;
                numRows++;

            }


            bmp.UnlockBits(bitmapData);
            return numRows;
        }
        /// <summary>
        /// Searches the installed GDI+ encoders for an exact MIME type match such as "image/png"
        /// and returns null when none matches.
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            // Get image codecs for all image formats
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageEncoders();

            // Find the correct image codec
            for (int i = 0; i < codecs.Length; i++)
                if (codecs[i].MimeType == mimeType)
                    return codecs[i];
            return null;
        }
    }
    /// <summary>
    /// Pairs a search string with a string to avoid and holds no logic of its own.
    /// </summary>
    internal struct twoStrings
    {
        internal string searchStr;
        internal string avoidStr;
        internal twoStrings(string searchStr, string avoidStr)
        {
            this.searchStr = searchStr;
            this.avoidStr = avoidStr;
        }
    }
}
