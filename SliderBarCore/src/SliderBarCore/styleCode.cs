using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary ;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text ;
using System.Collections.Specialized;
namespace SliderBarCore
{
	/// <summary>
	/// styleCodes are pre-defined styles inserted by the user in a point label
	/// When the user selects an item from the combo it returns a styleCode object which is 
	/// then inserted in the point label as an html img tag
	/// </summary>
	
	[Serializable]
	public class styleCode:ISerializable, IDeserializationCallback
	{
        [NonSerialized]
        internal static string NR_IMAGEID_PREFIX = "sliderNR_";
        [NonSerialized]
        internal static string pointLabelFontName = "Arial";
        [NonSerialized]
        internal static int pointLabelFontSize = 11;


        /*
         * Default bitmap image names for the points of a version. the names include the version ie point_1_V1.gif
         * if they are not specified as strings by the user.
         * These names in the web(style) folder are the defaults that appear in the 
         * pointLabel as non-user styleCode instances.
         * In the case of user-selected images the point images are saved as "<codeIndex>_<vName>.ext in the preview or output folder
         * The items are saved as 0_V1.png or 3_V1.gif.
         * Only point bitmaps are saved, snap item bitmaps are not when the user has saved them as styles, and inserted them 
         * into the pointLabel
         */
        [NonSerialized]
        internal const string defaultPointImgPrefix = "point_";

        System.Runtime.Serialization.SerializationInfo _savedSI = null;
        System.Drawing.Bitmap m_pointBitmap = null;
		public string originalImageFileName=null;
		public string pointLabel = null;
        public string altText = null;

		/// <summary>
		/// Index of universal snap item for bitmap.
		/// This is -1 for bitmaps selected from the style folder
		/// If it is >=0 then the html img tag src will be empty and the
		/// alt tag used to contain the code:
		/// alt='<<Msn1>>'
		/// or whatever the snap item is
		/// </summary>
		public int snapCodeIndex=-1;
		
		/// <summary>
		/// a user selected a point's bitmap, then inserted it as a styleCode item eg 'myimage.jpg'
		/// After saving and returning the output image saved will be 0_V1.jpg
		/// The styleCode item must be altered to reflect this
		/// originalCodeIndex is the codeIndex of the point whose bitmap was saved as a styleCode.
		/// eg in the above example originalCodeIndex=-1;
		/// </summary>
		[NonSerialized]
		internal int originalCodeIndex=-1;
		[NonSerialized]
		public bool isAutoInserted= false;
        [NonSerialized]
        public System.Drawing.Bitmap colourisedBitmap = null;
        public System.Drawing.Color bitmapColour = Color.Empty ;
        [NonSerialized]
        internal bool isPreviewBitmapSaved = false;
        
        [NonSerialized]
        internal System.Drawing.Bitmap noReplyBitmap = null;
        [NonSerialized]
        private fileUtil fUtils = new fileUtil();


        public styleCode()
		{
			this.snapCodeIndex=-1;
		}

		#region Serialization

		protected styleCode(SerializationInfo info, StreamingContext context) 
		{
			_savedSI=info;
		}
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_pointBitmap",m_pointBitmap) ;
			info.AddValue("originalImageFileName",originalImageFileName);
            info.AddValue("pointLabel", pointLabel);
            info.AddValue("snapCodeIndex", snapCodeIndex);
            info.AddValue("bitmapColour", bitmapColour);
		}
		void IDeserializationCallback.OnDeserialization(Object sender) 
		{
			// Deserialization is two-phase: the constructor only keeps the SerializationInfo, and
			// the fields are read here once the whole object graph has been rebuilt, so the Bitmap
			// is complete when it is taken.
			m_pointBitmap=(Bitmap)_savedSI.GetValue("m_pointBitmap",typeof(Bitmap)) ;
            // The try/catch lets a stream that has no "originalImageFileName" entry still load,
            // leaving the field null.
            try {
                originalImageFileName = _savedSI.GetString("originalImageFileName");
            } catch (Exception) { }
            
            pointLabel = _savedSI.GetString("pointLabel");
            Version v = new Version(1, 1, 7, 12);
            if (@global.versionOfLoadedStyle.CompareTo(v) > 0)
            {
                try
                {
                    bitmapColour = (Color)_savedSI.GetValue("bitmapColour", typeof(Color));
                }
                catch (Exception) { }
            }
			
			snapCodeIndex=_savedSI.GetInt32("snapCodeIndex");

            // colourisedBitmap is not serialized, so a saved colour must rebuild it from
            // m_pointBitmap after loading. The gray-pixel result is not needed here.
            if (!this.bitmapColour.IsEmpty && this.colourisedBitmap == null)
            {
                bool ignoreBool=false;
                this.setBitmapColour(bitmapColour, ref ignoreBool);
            }
            
            
		}

        /// <summary>
        /// return if 2 styleCodes are the same.
        /// Used when verifying if a styleCode is already saved as a style.
        /// Does not check isAutoInserted field.
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        internal bool CompareStyle(styleCode code)
        {
            bool areSame=false;
            // An empty pointLabel is turned into null on both objects before comparing, so "" and
            // null count as equal. This changes the fields of both styleCodes, not just a local
            // copy.
            if (this.pointLabel == string.Empty) {
                this.pointLabel = null;
            }
            if (code.pointLabel == string.Empty) {
                code.pointLabel = null;
            }
          
            // snapCodeIndex, originalImageFileName and isAutoInserted are not compared, so two
            // styles that differ only in these fields are treated as the same.
            if (this.altText == code.altText
                && this.bitmapColour==code.bitmapColour
                && this.originalCodeIndex == code.originalCodeIndex
                && this.pointLabel == code.pointLabel
                && imageUtils.CompareBitmaps(this.pointBitmap , code.pointBitmap))
            {
                areSame = true;
            }

            return areSame;
        }
		#endregion

        internal string getBitmapOutputLocalFilePath(string folderPath,string vName)
        {
	        if (folderPath != null) { 
		        if (folderPath.Length > 0) {
			        // A trailing backslash is added only when one is missing, so "C:\out" and
			        // "C:\out\" give the same path. A null or empty folder is left as it is, which
			        // gives a bare or relative file name.
			        if (folderPath.Substring (folderPath.Length-1,1) != "\\"){ folderPath += "\\"; }
		        }
	        } 
		
	        // getOutputImageFileName returns null when originalImageFileName is null. In that case
	        // the result is just the folder path.
	        return folderPath + this.getOutputImageFileName (vName);
        }

        internal void setNoReplyBitmap()
        {
            // The colourised image is built lazily, so the no-reply image is faded from the
            // coloured version when a colour is set, and from the plain point bitmap otherwise.
            if (!this.bitmapColour.IsEmpty)
            {
                if (this.colourisedBitmap == null){
                    this.colourisedBitmap=colouriser.colourise(this.pointBitmap , this.bitmapColour);
                }
            }
            Bitmap bm = this.getBitmapForDisplay();
            this.noReplyBitmap = colouriser.setWhiteFilter(bm) ;
        }
        internal System.Drawing.Bitmap getPreviewBitmap(int boxWidth, int boxHeight,StringAlignment horizAlign)
        {
            if (!this.bitmapColour.IsEmpty)
            {
                if (this.colourisedBitmap == null)
                {
                    this.colourisedBitmap = colouriser.colourise(this.pointBitmap, this.bitmapColour);
                }
            }
            Bitmap bm = this.getBitmapForDisplay();
            
            // A style with no bitmap is drawn from its pointLabel text in the fixed font set by
            // pointLabelFontName and pointLabelFontSize.
            if (bm == null) {
                //usually this styleCode is a pointLabel only
                bm = this.getPointLabelBmp(boxWidth,boxHeight,horizAlign);
  
            }
            return bm ;
        }
        private Bitmap getPointLabelBmp(int boxWidth, int boxHeight, StringAlignment horizAlign)
        {
            stringUtils sUtils = new stringUtils();
            return sUtils.getTextAsBitmap(this.pointLabel,boxWidth,boxHeight
                                               ,pointLabelFontName,pointLabelFontSize,horizAlign
                                               ,StringAlignment.Near,false);
        }

        
        internal string getNRBitmapUrlPath(string folderPath, string vName)
        {
            // This is the URL form of the folder, built by getDirOnly. getNRBitmapLocalFilePath
            // below builds the file-system path.
            string clean = this.fUtils.getDirOnly(folderPath, true, true);
            return clean + getNoReplyBitmapFileName(vName);
        }

        internal string getNRBitmapLocalFilePath(string folderPath, string vName)
        {
            if (folderPath != null)
            {
                if (folderPath.Length > 0)
                {
                    if (folderPath.Substring(folderPath.Length - 1, 1) != "\\") { folderPath += "\\"; }
                }
            }

            return folderPath + getNoReplyBitmapFileName(vName);
        }




        /// <summary>
        /// Sets the bitmap colour, rebuilds the colourisedBitmap object (and the no reply bitmap if there is one)
        /// and sets isPreviewBitmapSaved = false so it will be saved again.
        /// </summary>
        /// <param name="col"></param>
        internal void setBitmapColour(Color col, ref bool areAnyPixGray)
        {
            // The colour is stored before the bitmaps are rebuilt. Color.Empty means "no tint" and
            // clears colourisedBitmap.
            this.bitmapColour = col;
            if (col.IsEmpty)
            {
                this.colourisedBitmap = null;
            }
            else
            {
                this.colourisedBitmap = colouriser.colourise(this.m_pointBitmap, col, ref areAnyPixGray);
            }

            
            // The no-reply image is rebuilt only if one already exists, so a colour change does
            // not create one. It is always rebuilt from the unfaded source and then faded again.
            if (this.noReplyBitmap != null)
            {
                if (col.IsEmpty)
                {
                    noReplyBitmap = new Bitmap(this.m_pointBitmap);
                }
                else
                {
                    noReplyBitmap = colouriser.colourise(this.m_pointBitmap, col, ref areAnyPixGray);
                }
                noReplyBitmap = colouriser.setWhiteFilter(this.noReplyBitmap);
                
            }
            // Any colour change makes the saved preview file stale, so checkSaveBitmap will write
            // it again.
            this.isPreviewBitmapSaved = false;
        }
		public styleCode(string label)
		{
			this.snapCodeIndex=-1;
			this.pointLabel = label;
		}
		public styleCode(string label,int snapCodeIndex)
		{
			this.snapCodeIndex=snapCodeIndex;
			this.pointLabel = label;
		}

        /// <summary>
        /// return clone
        /// used to return a copy of the styleCode to save as a style.
        /// 
        /// </summary>
        /// <returns></returns>
        internal styleCode clone()
        {
            styleCode newStyle = new styleCode();
            newStyle.altText = this.altText ;
            // isAutoInserted and originalCodeIndex are copied even though they are not serialized.
            // noReplyBitmap and isPreviewBitmapSaved are not copied, so the clone starts with
            // neither.
            newStyle.isAutoInserted = this.isAutoInserted;
            newStyle.originalCodeIndex = this.originalCodeIndex ;
            if (this.m_pointBitmap != null)
            {
                // The bitmaps are cloned so the copy saved as a style does not share image objects
                // with the point it came from.
                newStyle.m_pointBitmap = (Bitmap)this.m_pointBitmap.Clone();
            }
            else
            {
                newStyle.m_pointBitmap = null;
            }
            newStyle.originalImageFileName = this.originalImageFileName;
            newStyle.pointLabel = this.pointLabel ;
            newStyle.snapCodeIndex = this.snapCodeIndex;
            newStyle.bitmapColour = this.bitmapColour;
            if (this.colourisedBitmap != null) {
                newStyle.colourisedBitmap = (Bitmap)this.colourisedBitmap.Clone();
            }
            return newStyle;
        }

        internal Bitmap getBitmapForDisplay()
        {
            if (this.colourisedBitmap != null)
            {
                // A tint always wins over the source bitmap when both exist.
                return this.colourisedBitmap;
            }
            else
            {
                return this.pointBitmap;
            }
        }
        /// <summary>
        /// return a copy of the styleCode designed to be inserted automatically
        /// into the label of a point when a new point is added
        /// </summary>
        /// <returns></returns>
        internal styleCode getCopyForAutoInsert()
        {
            styleCode styCopy = this.clone() ;
            styCopy.isAutoInserted = true;
            // -1 detaches the auto-inserted copy from any point whose bitmap it was taken from.
            styCopy.originalCodeIndex = -1;
            return styCopy ;
        }

        public string getOutputImageFileName(string vName)
        {
            if (this.originalImageFileName != null)
            {
		        // A tinted image is always written as PNG, so its extension is forced to .png. For
		        // example, with accessName "acc", vName "V1" and "pic.gif", the result is
		        // "acc_V1pic.png". No separator is added between vName and the file name.
		        if (!this.bitmapColour.IsEmpty)
		        {
			        return @global.accessName + "_" + vName +  fUtils.changeFileExtension(this.originalImageFileName,".png");
		        }
                else
                {
                    return @global.accessName + "_" + vName + this.originalImageFileName;
                }
            }
            else
            {
                // With no file name this returns null, not an empty string.
                return this.originalImageFileName;
            
            }
        }

        internal string getNoReplyBitmapFileName(string vName)
        {
            // For example, accessName "acc" and vName "V1" give "acc_V1_NR.png". Any file for the
            // same vName is overwritten.
            return @global.accessName + "_" + vName  + "_NR.png";
        }

           public Bitmap pointBitmap{get {return m_pointBitmap; }set{m_pointBitmap=value;}}
       

        private string cleanFilename(string fName)
        {
            if (fName != null) {
                fName = fName.Replace("'", "_");
            }
            return fName;
        }

        public string getBitmapPreviewFilePathUrl(string folderPath,string vName)
        {
            return fUtils.getDirOnly(folderPath,true,true) + this.getOutputImageFileName(vName );
        }
        
        /// <summary>
        /// when running the html function we want to save the point bitmap images
        /// if they have been selected from the user - and this is not a preview
        /// If this is a preview then we only save them when the user has instructed us to
        /// eg when the user is building up for accessplanner
        /// </summary>
        /// <param name="isPreviewing"></param>

        public void checkSaveBitmap(
                fileUtil fUtils,
                bool isPreviewing,
                string folderPath,
                string selectedPointVname,
                int codeIndex,
                ref System.Collections.Specialized.StringCollection pubImages,
                bool savePointBitmaps,
                string nrVname
            )
        {
           
            if (this.pointBitmap != null)
	        {
		        // The extension follows the format of the bitmap that will actually be written,
		        // whether tinted or not, so the file name matches the file contents.
		        string fileExt=@global.getBitmapExtension(this.getBitmapForDisplay() );//png or gif

                if (this.originalImageFileName == null)
		        {
                    // A generated name uses the point's codeIndex, for example "3.png". Once set,
                    // it is kept on later calls and only its extension changes.
                    this.originalImageFileName = codeIndex.ToString() + "." + fileExt;
		        }
		        else
		        {
                    //there is a originalImageFileName (file directly from a folder, either preSpecified in the sliderface folder item
                    //or inserted by the user via the Insert image dialog.
                    //we will save it in either the preview folder , or the publish webfolder so
                    //its extension must match the format of the bitmap being saved:
			        this.originalImageFileName = fUtils.changeFileExtension(this.originalImageFileName,fileExt);
		        }

                //some app (AP/html help) does not allow single quotes in a hotspot image name
                this.originalImageFileName = cleanFilename(this.originalImageFileName);
    
                //try to save the bitmap in the webfolder (with unique name)
		        //this will always be the case when publishing 
		        //for every post, we need the non-styled source versions of every instance of a version
		        //when the user is using the plugin in Authour explorations they will never be in snapCode
		        //(they could be in html help articles though)
                if (!isPreviewing && savePointBitmaps != false)
                {
                    // Auto-inserted copies never write files. When publishing, the written path is
                    // recorded in pubImages each time.
                    if (!this.isAutoInserted)
                    {
                        string outputFilePath = this.getBitmapOutputLocalFilePath(folderPath, selectedPointVname);
                        this.getBitmapForDisplay().Save(outputFilePath.Replace('\\', System.IO.Path.DirectorySeparatorChar));
                        pubImages.Add(outputFilePath);
                    }
		        } 
		        else
		        {
			        // In preview, isPreviewBitmapSaved stops the same image being written again
			        // until setBitmapColour clears it.
			        if (!this.isPreviewBitmapSaved) {
				        //try to save the bitmap in the preview folder (with fixed name)

                        //generally it is not useful to save in two places
                        //when running the sliderface in AP preview, the PreviewFolder should be moved to its final resting
                        //place whenever VLE files are exported.
                        
				        //the case below is when sliderface is running in publish mode and user then clicks
				        //'preview changes' button
                        if (savePointBitmaps && !this.isAutoInserted)
                        {
                            this.getBitmapForDisplay().Save(this.getBitmapOutputLocalFilePath(folderPath, selectedPointVname).Replace('\\', System.IO.Path.DirectorySeparatorChar));
					        this.isPreviewBitmapSaved=true;
				        }
                
			        }
		        }
                // The no-reply image is written in every mode whenever it exists, named by nrVname
                // rather than selectedPointVname.
                if (this.noReplyBitmap != null)
                {
                    this.noReplyBitmap.Save(this.getNRBitmapLocalFilePath(folderPath, nrVname).Replace('\\', System.IO.Path.DirectorySeparatorChar));
                }
	        }
        }







        /// <summary>
        /// Get the html equivalent of the styleCode
        /// </summary>
        /// <param name="isPreview">if it is to AP preview environment</param>
        /// <param name="snapCodeLabel">Snap Code text</param>
        /// <param name="imgId">img id to use in preview version - only applicable for pngs</param>
        /// <returns></returns>
        
		public string getHtml(bool isPreview,string snapCodeLabel,string imgId, string folderPath,string vName,bool isPollMode)
		{
			string html=null;
			if (this.pointBitmap != null)
			{
			    //display gifs via png format
				
				//if it is a png, colourisedBitmap is null 
				//if it is a gif, and the user has selected transparancy and chosen a colour , then colourisedBitmap is assigned non-null
				//and it will be treated as a png							

                bool isPng = 
                    (@global.getBitmapFormat(this.pointBitmap) == ImageFormat.Png || this.colourisedBitmap !=null
                    );
                
                // A PNG is wrapped in a div sized to the displayed bitmap and gets an id of the
                // form "png"+imgId. It also starts with visibility hidden, so the page script is
                // expected to reveal it by that id.
                if (isPng)  
				{
				    //insert dummy div first
				    
					html = "<div style='width:" + this.getBitmapForDisplay().Width.ToString() + "px; height:" + this.getBitmapForDisplay().Height.ToString() + "px; display: block;'";
					html = html + ">";
				}

				html = html + "<img ";
				if (isPng)
				{
					html = html + "id='png" + imgId + "' "; 
                    html = html + "style='visibility: hidden' ";
				}

				html = html + "src='";
                stringUtils sUtils = new stringUtils();

                if (isPollMode)
                {
                    // In poll mode the folder is joined directly to the bare
                    // originalImageFileName, without the accessName/vName prefix used by the other
                    // two modes.
                    html = html + folderPath + this.originalImageFileName;
                }
                else if (isPreview)
                {
                    html = html + this.getBitmapPreviewFilePathUrl(folderPath,vName);
                }
                else
                {
                    html = html + @global.relativeImgSubPath + this.getOutputImageFileName(vName);
                }
				
				if (snapCodeLabel != null && snapCodeLabel != string.Empty)
				{
                    // Snap codes of the form <<...>> are inserted without encoding so that the
                    // code stays intact in the alt text. All other labels are HTML-encoded.
                    if (this.IsSnapTextSubTag(snapCodeLabel))
                    {
                        html = html + "' alt='" + snapCodeLabel + "'>";
                    }
                    else
                    {
                        html = html + "' alt='" + sUtils.encodeHtml(snapCodeLabel) + "'>";
                    }
				} 
				else
				{
                    html = html + "' alt='" + sUtils.encodeHtml(this.pointLabel) + "'>";
				}
				
				if (isPng) {
					html = html + "</div>";
				}
			}
			else {
                stringUtils sUtils = new stringUtils();
                html = sUtils.encodeHtml(this.pointLabel);
				
			}
			return html;
		}

        /// <summary>
        /// When a bitmap is inserted with snap codes it has != single angle brackets round the snapcode code (in html entity form)
        /// bit different to being used as alt text in a point.
        /// So return true so that it will not be encoded
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        private bool IsSnapTextSubTag(string tag)
        {
            bool isTrue = false;
            if (tag != null)
            {
                // The tag must be longer than 3 characters, so "<<>>" passes but "<<>" does not.
                if (tag.Length > 3)
                {
                    if (tag.Substring(0, 2) == "<<" && tag.Substring(tag.Length - 2, 2) == ">>")
                    {
                        isTrue = true;
                    }
                }
            }
            return isTrue;
        }


        /// <summary>
        /// when a v has an onSelect handler, add a NO_REPLY_BITMAP id object to the slider html.
        /// </summary>
        /// <param name="vName"></param>
        /// <param name="isPreview"></param>
        /// <param name="isPollMode"></param>
        /// <param name="prevFolderPath"></param>
        /// <param name="sliderId"></param>
        /// <returns></returns>
        internal string getNRhtml(string vName,bool isPreview,bool isPollMode,string prevFolderPath, int sliderId)
        {
            
        // The result is always wrapped in double quotes. With no no-reply image it is just two
        // quote characters.
        string html=@"""";

            if (this.noReplyBitmap != null)
            {
                // The id is built from the slider number, so each slider has one no-reply image;
                // it is a different id from the one used for the point images.
                string imgId = NR_IMAGEID_PREFIX + sliderId.ToString();

                string src = null;
                if (isPollMode)
                {
                    src = prevFolderPath + this.getNoReplyBitmapFileName(vName);
                }
                else if (isPreview)
                {
                    src = this.getNRBitmapUrlPath(prevFolderPath, vName);
                }
                else
                {
                    src = @global.relativeImgSubPath + this.getNoReplyBitmapFileName(vName);
                }
                html=html+"<div style='width: "+this.noReplyBitmap .Width+"px; height: "+this.noReplyBitmap.Height  +
                    "px; display: block'><img src='"+src+"' id='"+imgId +
                    "' style='visibility: hidden'></div>";
            
            }

            html = html + @"""";
            
            return html;
        }
      

        internal bool savePointBitmap(string folderPath, int pointIndex, ref string errMsg)
        {
            // The fallback name is 1-based, for example pointIndex 0 gives "point_1.png".
            string noReplyFileName = defaultPointImgPrefix + (pointIndex + 1).ToString() + ".png";
            return fUtils.saveImage(this.pointBitmap, folderPath, this.originalImageFileName, noReplyFileName, ref errMsg);
        }
	}

	
	
}
