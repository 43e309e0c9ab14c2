using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SliderBarCore.Properties;

namespace SliderBarCore
{
    public class sliderBrowser : UserControl
    {
        private IContainer components = null;
        private FlowLayoutPanel flowLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Location = new Point(3, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(144, 144);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.MouseWheel += new MouseEventHandler(this.flowLayoutPanel1_MouseWheel);
            this.flowLayoutPanel1.Click += new EventHandler(this.flowLayoutPanel1_Click);
            this.flowLayoutPanel1.MouseEnter += new EventHandler(this.flowLayoutPanel1_MouseEnter);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(150, 150);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // sliderBrowser
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "sliderBrowser";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void flowLayoutPanel1_MouseWheel(object sender, MouseEventArgs e)
        {
        }

        private ToolTip tip = new ToolTip();
        public string folderPath;

        public sliderBrowser(frmAddModify editForm, String topFolder)
        {
            // The constructor does not draw anything, so the caller must call drawFolder to fill
            // the panel.
            m_editForm = editForm;
            m_topFolder = topFolder;
            InitializeComponent();
        }

        private void test()
        {
            drawFolderThumbsInPanel(flowLayoutPanel1, @"C:\Program Files\Snap 9\SliderBar");
        }

        public void drawFolder(String folderPath)
        {
            // Set the field before drawing, because getBitmaps compares folderPath with
            // m_topFolder to decide whether to show the up-level tile.
            this.folderPath = folderPath;
            drawFolderThumbsInPanel(flowLayoutPanel1, folderPath);
        }

        /// <summary>
        /// Create a picturebox from an image
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        private PictureBox getImageInPbox(Bitmap bmp)
        {
            PictureBox pbox = new PictureBox();

            pbox.MouseMove += pbox_MouseMove;
            pbox.MouseLeave += pbox_MouseLeave;
            pbox.MouseEnter += pbox_MouseEnter;
            pbox.Click += pbox_Click;
            pbox.DoubleClick += pbox_DoubleClick;

            pbox.Padding = new Padding(5);
            pbox.Margin = new Padding(0);

            pbox.Image = bmp;
            // The extra 10 pixels allow for the 5px padding on each side, for example a 100x60
            // thumbnail gives a 110x70 box.
            pbox.Size = new Size((int)pbox.Image.PhysicalDimension.Width + 10,
                (int)pbox.Image.PhysicalDimension.Height + 10);

            return pbox;
        }

        void pbox_MouseEnter(object sender, EventArgs e)
        {
            // Focus moves to the panel while the pointer is over a tile, so the wheel scrolls the
            // panel rather than some other control.
            flowLayoutPanel1.Focus();
        }

        /// <summary>
        /// On double click we want to navigate into a subfolder.
        /// 
        /// Only allow double-clicking on subfolders, not the "up 1 level" button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbox_DoubleClick(object sender, EventArgs e)
        {
            PictureBox pbox = (PictureBox)sender;

            // Only String tags mean folders, and "up1level" is turned away here because the
            // single-click handler already handles it.
            if ((pbox.Image.Tag != null) && pbox.Image.Tag.GetType() == typeof(String))
            {
                // clicked a subfolder so navigate into it
                String s = (String)pbox.Image.Tag;

                if (s == "up1level")
                {
                    return;
                }

                // The tag is appended directly, so folderPath must already end where the subfolder
                // name can follow. The up-level handlers always leave folderPath ending in a
                // backslash.
                folderPath += s;
                drawFolder(folderPath);
            }
        }

        private void pbox_MouseLeave(object sender, EventArgs e)
        {
            PictureBox pbox = (PictureBox)sender;
            // DarkGray is treated as a sticky state that hover and leave never overwrite. Every
            // other colour falls back to white or hover grey.
            if (pbox.BackColor != Color.DarkGray)
            {
                pbox.BackColor = System.Drawing.Color.White;
            }
        }

        private void pbox_MouseMove(object sender, MouseEventArgs e)
        {
            PictureBox pbox = (PictureBox)sender;
            if (pbox.BackColor != Color.DarkGray)
            {
                pbox.BackColor = System.Drawing.Color.LightGray;
            }
        }

        /// <summary>
        /// Removes highlight from each pixbox
        /// </summary>
        private void clearSelection()
        {
            // pboxes is rebuilt on every draw, so this clears only the current folder's tiles.
            foreach (PictureBox box in this.pboxes)
            {
                box.BackColor = Color.White;
                box.BorderStyle = BorderStyle.None;
            }
        }

        /// <summary>
        /// Click on any ppixbox to select a slider.
        /// 
        /// Don't allow up 1 level button to work via selection (need to double-click)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbox_Click(object sender, EventArgs e)
        {
            PictureBox pbox = (PictureBox)sender;
            // The tag lives on the Bitmap, not the PictureBox. An int tag is an index into
            // global.sliders set by getBitmaps, and a String tag is a subfolder name or
            // "up1level". Any other tag is ignored.
            if ((pbox.Image.Tag != null) && pbox.Image.Tag.GetType() == typeof(int))
            {
                clearSelection();
                pbox.BorderStyle = BorderStyle.Fixed3D;

                int i = (int)pbox.Image.Tag;
                m_editForm.loadSlider(i);
                m_editForm.updatePreview();
                return;
            }
            if ((pbox.Image.Tag != null) && pbox.Image.Tag.GetType() == typeof(String))
            {
                String s = (String)pbox.Image.Tag;

                if (s == "up1level")
                {
                    // clicked up 1 level                    
                    fileUtil f = new fileUtil();
                    // A backslash is appended after the parent so later subfolder names can be
                    // concatenated onto folderPath.
                    folderPath = f.getParentDir(folderPath) + @"\";
                    drawFolder(folderPath);
                }
            }
        }

        private bool isValidFolder(String path)
        {
            // It's safe just to allow any folder - if it contains no
            // sliders, no harm will be done as they can only be supplied as 
            // additional 'custom' sliders
            return true;
        }

        /// <summary>
        /// Get all images for the given folder.
        /// Include the pic for the Up 1 level button first, except in the top folder.
        /// 
        /// (Modifies global sliders also)
        /// </summary>
        /// <param name="imageFiles"></param>
        /// <param name="sliderFiles"></param>
        /// <returns></returns>
        private List<Bitmap> getBitmaps(StringCollection imageFiles, StringCollection sliderFiles)
        {
            List<Bitmap> images = new List<Bitmap>();
            fileUtil f = new fileUtil();

            // add up 1 level (...)

            // Compared with both separators alike: the parent of a folder comes back with this system's separator.
            if (folderPath.Replace('\\', '/') != m_topFolder.Replace('\\', '/'))
            {
                Bitmap dotdot = Resources.up1level;

                // mark with tag so we can detect a 'folder click'
                dotdot.Tag = "up1level";
                images.Add(dotdot);
            }

            // add any sub-folders

            foreach (String image in imageFiles)
            {
                // A subfolder whose this.png is missing or unreadable is skipped without a
                // message, so that folder gets no tile.
                try
                {
                    Bitmap bmp = (Bitmap)Bitmap.FromFile(image.Replace('\\', System.IO.Path.DirectorySeparatorChar));

                    // Store the subfolder name on the bitmap tag
                    bmp.Tag = f.getDirOnly2(image, false, true);
                    images.Add(bmp);
                }
                catch (Exception)
                {
                }
            }

            // add any sliders in the folder

            foreach (String slider in sliderFiles)
            {

                sliderItem s = null;
                try
                {

                    // If reading or deserialising fails, s stays null and the file gets no tile,
                    // but the user sees one warning per bad file.
                    byte[] data = f.readBinaryFile2(slider);

                    s = global.deserialiseSlider(data);
                }
                catch (Exception e)
                {
                    global.msgBox("Error loading invalid " +
                        "style file:\n" + slider + "\n" + e.Message,
                        MessageBoxIcon.Warning);

                }
                if (s != null)
                {

                    // add slider to the global sliders list
                    // (if it doesn't already exist)
                    // and also tag the bitmap with the slider index

                    bool bFound = false;
                    int nFoundIndex = 0;
                    // The loop condition stops at the first entry with the same settings path, so
                    // each file is added to global.sliders at most once across repeated visits to
                    // a folder.
                    for (int i = 0; (i < global.sliders.Count) && !bFound; i++)
                    {
                        if ((global.sliders[i] != null) &&
                            (global.sliders[i].settingsFilePath ==
                            slider))
                        {
                            bFound = true;
                            nFoundIndex = i;
                        }

                    }
                    // mustn't modify the preview bitmap, so create a new bitmap of 
                    // 1/2 size

                    imageUtils imgUtls = new imageUtils();
                    // The thumbnail is half the preview size, for example a 200x120 preview gives
                    // a 100x60 thumbnail.
                    Bitmap b = imgUtls.ResizeImage(s.previewBitmap, s.previewBitmap.Width / 2, s.previewBitmap.Height / 2);

                    if (!bFound)
                    {
                        s.settingsFilePath = slider;

                        // add a new slider to the global sliders list.
                        // This doesn't matter even if the slider
                        // is not finally used.

                        global.sliders.Add(s);

                        // This is right after Add, so Count - 1 is the index of the slider just
                        // added.
                        b.Tag = global.sliders.Count - 1;


                    }
                    else
                    {

                        // it's already in global sliders so just
                        // tag it

                        b.Tag = nFoundIndex;
                    }

                    images.Add(b);


                }
            }

            return images;
        }

        private Size getMaxBitmapSize(List<Bitmap> bitmaps)
        {
            Size s = new Size(0, 0);
            foreach (Bitmap b in bitmaps)
            {
                if (b.Size.Width > s.Width)
                {
                    s.Width = b.Size.Width;
                }
                if (b.Size.Height > s.Height)
                {
                    s.Height = b.Size.Height;
                }
            }
            return s;
        }

        /// <summary>
        /// Setup the table layout to use cells of the specified size.
        /// Calculate the number of rows and columns.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="cellSize"></param>
        /// <param name="imagesCount"></param>
        private void setTableRowsCols(
            TableLayoutPanel table,
            SizeF cellSize,
            int imagesCount)
        {

            // first clear

            table.RowCount = 0;
            table.ColumnCount = 0;

            table.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
            table.RowStyles.Clear();
            table.ColumnStyles.Clear();

            table.Padding = new Padding(0);
            table.Margin = new Padding(0);

            // calculate the number of columns given the cell size

            int cols = 0;

            if (table.Width > cellSize.Width)
            {
                // This rounds down, so only whole cells fit in a row. For example, a 350px table
                // with 110px cells gives 3 columns.
                cols = (int)Math.Floor((decimal)(table.Width / cellSize.Width));
            }
            else
            {
                cols = 1;
            }

            // calc width of each cell based on number of columns

            cellSize = new SizeF(table.Width / cols, cellSize.Height);


            // rounded number of rows

            int rows = (int)Math.Ceiling((decimal)((float)imagesCount / (float)cols));

            // The extra column and row are the auto-sized fillers added at the end.
            table.ColumnCount = cols + 1;
            table.RowCount = rows + 1;

            // set column widths to fixed values

            for (int i = 0; i < cols; i++)
            {
                table.ColumnStyles.Add(new ColumnStyle(
                    SizeType.Absolute, cellSize.Width));

            }

            for (int i = 0; i < rows; i++)
            {
                table.RowStyles.Add(new RowStyle(
                    SizeType.Absolute, cellSize.Height));
            }

            // Add auto sized row/columns to right and bottom sides of the tablelayout to
            // force cells to align to top and left of the panel.

            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

        }

        private List<PictureBox> pboxes;

        /// <summary>
        /// Add thumbnail sized images/folders to a flow panel
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="images"></param>
        /// <param name="sliderFilePaths"></param>
        private void addThumbsToPanel(
            FlowLayoutPanel panel,
            List<Bitmap> images,
            StringCollection sliderFilePaths)
        {
            // This is replaced rather than appended so selection clearing never reaches tiles from
            // a previous folder.
            pboxes = new List<PictureBox>();

            int idx = 0;

            fileUtil f = new fileUtil();

            foreach (Bitmap bmp in images)
            {
                PictureBox pbox = getImageInPbox(bmp);

                panel.Controls.Add(pbox);
                pboxes.Add(pbox);

                // except for the up 1 level command and folders, add a tooltip with the 
                // slider name from the settings file path

                if ((pbox.Image.Tag != null) && pbox.Image.Tag.GetType() == typeof(int))
                {
                    // idx counts only slider tiles, so the nth slider tile gets the nth path in
                    // sliderFilePaths. This depends on getBitmaps emitting sliders in the same
                    // order as that collection.
                    if (idx < sliderFilePaths.Count)
                    {
                        String s = f.getFileName(sliderFilePaths[idx]);
                        tip.SetToolTip(pbox, s);
                    }
                    idx++;
                }
            }
        }

        private void initPanel(FlowLayoutPanel panel)
        {
            List<Control> oldControls = new List<Control>();
            foreach (Control c in panel.Controls)
            {
                oldControls.Add(c);
            }
            panel.Controls.Clear();
            foreach (Control c in oldControls)
            {
                tip.SetToolTip(c, null);
                PictureBox pb = c as PictureBox;
                if ((pb != null) && (pb.Image != null))
                {
                    Image img = pb.Image;
                    pb.Image = null;
                    img.Dispose();
                }
                c.Dispose();
            }

            panel.BackColor = System.Drawing.Color.White;
            panel.AutoScroll = true;
        }

        private void drawFolderThumbsInPanel(
                    FlowLayoutPanel panel,
                    String folderPath)
        {

            // get images to draw


            StringCollection imageFilePaths = getSubFolderImages(folderPath);

            StringCollection sliderFilePaths =
                getSlidersInFolder(folderPath);

            // Old tiles are cleared before the new bitmaps load, and any warning boxes from
            // unreadable style files appear over an empty panel.
            initPanel(panel);

            // load images into memory

            List<Bitmap> images = getBitmaps(imageFilePaths, sliderFilePaths);

            // get maximum image size

            Size imgSize = getMaxBitmapSize(images);

            // cell size is max image + 
            // allow for 5px padding on each side

            Size cellSize = new Size(
                imgSize.Width + 10,
                imgSize.Height + 10);

            addThumbsToPanel(panel, images, sliderFilePaths);

        }

        /// <summary>
        /// Get any sliders in a folder.
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        private StringCollection getSlidersInFolder(String folderPath)
        {
            fileUtil f = new fileUtil();
            StringCollection sliderFilePaths = new StringCollection();
            StringCollection sliderFiles = new StringCollection();

            // A missing folder yields an empty collection rather than an error, so the panel just
            // shows no sliders.
            if (f.checkDirExists(folderPath))
            {
                sliderFilePaths = f.getFilesInFolder(folderPath, @"*.sld");
            }

            return sliderFilePaths;
        }

        /// <summary>
        /// Returns a list of slider image filenames that can be used
        /// as preview thumbs
        /// </summary>
        /// <param name="folderPath"></param>
        private StringCollection getSubFolderImages(String folderPath)
        {
            fileUtil f = new fileUtil();
            StringCollection imageFilePaths = new StringCollection();


            if (f.checkDirExists(folderPath))
            {
                // gather all sub-folders
                imageFilePaths = f.getSubFolders(folderPath);

                // for each subfolder, add the 'this' image

                for (int i = 0; i < imageFilePaths.Count; i++)
                {
                    // Each subfolder is represented by its own this.png, and getBitmaps drops
                    // folders where that file cannot be loaded.
                    imageFilePaths[i] += @"\this.png";
                }

            }

            return imageFilePaths;

        }

        private StringCollection removeNonImageFiles(StringCollection files)
        {
            int i=0;
            fileUtil f = new fileUtil();
            String ext = null;
            // The index only advances when a file is kept, so removing an item does not skip the
            // one that slides into its place. The passed collection itself is modified and
            // returned.
            while (i < files.Count)
            {
                ext = f.getFileExtensionLower(files[i]);

                if (ext != ".gif"
                    && ext != ".jpg"
                    && ext != ".jpeg"
                    && ext != ".bmp"
                    && ext != ".png")
                {
                    files.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
            
            return files;
        }

        private void toolStripButton_Up1Level_Click(object sender, EventArgs e)
        {
            fileUtil f = new fileUtil();
            folderPath = f.getParentDir(folderPath) + @"\";
            drawFolder(folderPath);
        }

        private frmAddModify m_editForm = null;
        private string m_topFolder;

        private void flowLayoutPanel1_Click(object sender, EventArgs e)
        {
            // make sure the panel has focus so the mousewheel scrolls it
            flowLayoutPanel1.Focus();
        }

        private void flowLayoutPanel1_MouseEnter(object sender, EventArgs e)
        {
            flowLayoutPanel1.Focus();
        }
    }
}
