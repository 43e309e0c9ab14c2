/*
 * Holds one slider style (bar, button and tick images, geometry, code-label box, value range and
 * colours) and turns it into preview bitmaps, published image files, HTML and JavaScript
 * initialisation text. The style is saved two ways: as binary serialization, where GetObjectData
 * writes named values and OnDeserialization reads them back from the SerializationInfo kept by the
 * serialization constructor, and as key=value settings lines written by getSaveFileLines and read
 * by loadSettingsLine. putTicksOnBar builds barImageWithTicks through barGenerator and colouriser,
 * and getPreviewBitmap, preparePublish and the poll export build on that image. Many methods read
 * currVariable and the global poll-mode flag, so callers set the variable first; savePollFiles
 * turns poll mode on and resets it in a finally block.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Specialized;
using System.Globalization;
using System.Web;
using System.Text;
using System.Runtime.Serialization;

namespace SliderBarCore
{
	/// <summary>
	/// Because the class implements ISerializable, the saved values are exactly those GetObjectData
	/// adds; the NonSerialized marks on fields below do not change that set.
	/// </summary>
	[SerializableAttribute]
	public class sliderItem : ISerializable, IDeserializationCallback
	{
		/// <summary>
		/// Marker lines that open and close the block of settings produced by getSaveFileLines.
		/// </summary>
		internal const string START_SLIDER_SETTINGS	= "SLIDER_START";
		internal const string END_SLIDER_SETTINGS = "SLIDER_END";
		
		/// <summary>
		/// Values held by codeLabelPosition, codeLabelBoxAlign and defaultButtonPos; every test
		/// against them uses string ==, so the case of a loaded value must match exactly.
		/// </summary>
		internal const string POSITION_LEFT = "Left";
		internal const string POSITION_MIDDLE = "Middle";
		internal const string POSITION_RIGHT = "Right";
		internal const string POSITION_TOP = "Top";
		internal const string POSITION_BOTTOM = "Bottom";
		/// <summary>
		/// Values held by codeDirection; setCodeDirectionBool turns codeDirectionReverse on only
		/// for the descending and right-to-left values.
		/// </summary>
		internal const string DIRECTION_ASCENDING = "Top-to-bottom";
		internal const string DIRECTION_DESCENDING = "Bottom-to-top";
		internal const string DIRECTION_LEFT_TO_RIGHT = "Left-to-right";
		internal const string DIRECTION_RIGHT_TO_LEFT = "Right-to-left";
		
		/// <summary>
		/// Between construction through the serialization constructor and OnDeserialization the
		/// fields hold only their initializer values; this reference is what OnDeserialization
		/// reads from.
		/// </summary>
		private SerializationInfo _savedSI;				// kept until deserialization completes
		
		// styles
		[NonSerializedAttribute] internal const int DEFAULT_CODE_LABEL_TAB = 50;
		/// <summary>
		/// Bar size in pixels; isVertical treats the slider as vertical only when barHeight exceeds
		/// barWidth, so a square bar counts as horizontal. putTicksOnBar overwrites both with the
		/// size of the generated ticked bar.
		/// </summary>
		internal int barWidth;
		internal int barHeight;
		internal int decimalPlaces;
		/// <summary>
		/// Button size in pixels; half of it along the slider axis becomes the JavaScript imgOffset
		/// and sets how far the button may overhang the scale ends.
		/// </summary>
		internal int buttonWidth;
		internal string barAltText;
		internal string buttonAltText; 
		internal int buttonHeight;
		internal int defaultPos;
		/// <summary>
		/// Button and bar offsets are written as CSS relative left/top in getButtonBoxStyle and
		/// getBarBoxStyle, and feed the scale start and end and the width arithmetic.
		/// </summary>
		internal int buttonLeft;
		internal int buttonTop;
		internal int barLeft;
		internal int imgOffset;
		/// <summary>
		/// Code-label box size in pixels; the public constructor starts it at 100 by 40, and
		/// setCodeLabelBoxDims can raise it to the largest img size found in the codes.
		/// </summary>
		internal int codeLabelBoxWidth;
		internal int codeLabelBoxHeight;
		internal int barTop;
		/// <summary>
		/// When true, GetObjectData writes colour-baked copies of the images and writes every
		/// colour as Color.Empty, so a reloaded style does not apply the colour a second time.
		/// </summary>
		[NonSerializedAttribute] internal bool isSavingToSettings;
				
		// tick properties ********************************************************************
		private int m_tickPerpendOffset;		// offset adjustment for whole scale for this variable (perpendicular to bar)
		/// <summary>
		/// Loaded by the tickImageFilePath setter, which also sets tickSize from it; both are
		/// cleared together when the file is missing.
		/// </summary>
		internal Bitmap tickImage;					// image of scale marker
		private string m_tickImageFilePath;		// file path of tick image
		internal Size tickSize;						// width and height of tick image
		private int m_tickStartPosition;		// offset adjustment from beginning of end of bar
		private int m_tickEndPosition;		// offset adjustment from end of where bar ends
		// 	**********************************************************************

		internal string linkVarName;			// name of variable that determines how many codes this variable has when in 'dynamic' mode

		private string m_barImagePath;				// bar image file path - saved for ui only
		private string m_buttonImagePath;			// button image file path - saved for ui

		/// <summary>
		/// Used by getScaleStart and getScaleEnd to pull the usable scale in from each end of the
		/// bar; for thermometer styles they are used directly as the scale ends.
		/// </summary>
		internal int scaleOffsetStart_UI;		// start placement offset from beginning of bar
		internal int scaleOffsetEnd_UI;			// end placement offset from end of bar

		internal int id;
		/// <summary>
		/// getBaseOffsetUi negates this for vertical bars, and getBarAndButtonWidth and
		/// getBarButtonLeft add it for thermometer styles.
		/// </summary>
		internal int mercuryBaseOffset;			// value offset from bar left for thermometer styles only
		internal string codeLabelPosition;		// location of code box, left or right of bar
		/// <summary>
		/// Saved and restored by serialization and copied by clone.
		/// </summary>
		public bool isResultsMode;
		internal bool showCodeLabels;
		internal string codeDirection;				// ascending or descending
		internal int codeLabelTabPercent;		// width of box as percent of slider width
		/// <summary>
		/// Derived from codeDirection by setCodeDirectionBool; many index calculations flip their
		/// result when this is true.
		/// </summary>
		internal bool codeDirectionReverse;
		public bool useStops;
		/// <summary>
		/// setIsSet makes this true when either the bar or the button image exists;
		/// getReplaceHtmlLine emits slider HTML only while it is true.
		/// </summary>
		internal bool isSet;		// set when images are set
		/// <summary>
		/// setCodeLabelArrayStr fills this with the JavaScript array text of code labels; the index
		/// selects an entry of the global labels array in published JavaScript.
		/// </summary>
		internal string codeLabelArrayStr;
		internal int codeLabelArrayIndex;
		/// <summary>
		/// Recomputed by setStyleStr from the bar image path before it is saved, and used to build
		/// the standard bar and button file paths.
		/// </summary>
		internal string styleStr;
		internal bool isThermStyle;
		[NonSerializedAttribute] public string settingsFilePath;
		internal Bitmap barImage;						// actual bar image
		[NonSerializedAttribute] private Bitmap m_barImageWithTicks;				// bar image with ticks attached only used in ui
		internal Bitmap buttonImage;					// actual button image
		/// <summary>
		/// Set to the bar image the first time a bar is loaded if still null; savePreviewBitmap
		/// writes a resized copy of it.
		/// </summary>
		internal Bitmap previewBitmap;
		/// <summary>
		/// Filled from the stream by OnDeserialization; GetObjectData writes the running
		/// application's version under this key instead of this field.
		/// </summary>
		public Version version;		// version of app that created the style - used for backwards compatibility
		/// <summary>
		/// Used in bar and button image file names when no shared name has been recorded, and in
		/// generated JavaScript ids.
		/// </summary>
		[NonSerializedAttribute] internal string vName;
		/// <summary>
		/// Set by setNumTicksOnBar from the current variable's codes, numPoints or the point codes,
		/// depending on mode.
		/// </summary>
		[NonSerializedAttribute] public int numTicksOnBar;		// number of codes or points if quantity
		internal Color barColour;						// bar colour
		internal Color buttonColour;					// button colour
		/// <summary>
		/// Cache of the button image tinted with buttonColour; setButtonColour rebuilds or clears
		/// it, and it takes priority over buttonImage when publishing.
		/// </summary>
		internal Bitmap colourisedButton;		// to store cached colourised button bitmap
		internal bool excludeEndTicks;				// exclude endpoint ticks
		internal Color styleColour;					// colour of whole style
		/// <summary>
		/// Stored by savePollFiles from its numCodesTsTag argument.
		/// </summary>
		[NonSerializedAttribute] internal string pollNumCodesTsTag;
		/// <summary>
		/// Set by getSliderHtml to the rendered width, which savePollFiles hands back as
		/// widgetWidth.
		/// </summary>
		[NonSerializedAttribute] private int sliderWidth;
		/// <summary>
		/// Added to the scale end written by getIniSlidersText.
		/// </summary>
		[NonSerializedAttribute] internal int thermBarlenChange;
		/// <summary>
		/// First variable name published with this style; buttonImageName prefers it, so every
		/// variable sharing the style points at one button file. resetPublishImgVars clears it.
		/// </summary>
		[NonSerializedAttribute] internal string savedImgVname;

		/// <summary>
		/// Starting range of 1 to 10 with 10 points and default value 5; setNumPoints would derive
		/// 10 from this range.
		/// </summary>
		internal double minValue = 1;
		internal double maxValue = 10;
		internal int numPoints = 10;
		internal eImageStretchMethod barStretchMethod = eImageStretchMethod.widthAndHeight;
		internal int defaultValue = 5;
		internal string codeLabelBoxAlign = POSITION_MIDDLE;
		public styleCodeCollection pointCodes = new styleCodeCollection();
		internal string defaultButtonPos = POSITION_MIDDLE;
		/// <summary>
		/// Prefix added to each single-property JavaScript line such as "slider.min = 1;".
		/// </summary>
		[NonSerializedAttribute] internal string iniSlidersTab = "\t";
		internal stringUtils sUtils = new stringUtils();
		/// <summary>
		/// The variable the slider is currently drawn or published for; setNumTicksOnBar and
		/// barImageName read it, and preparePublish, getVariableJavaScript and savePollFiles
		/// replace it.
		/// </summary>
		[NonSerializedAttribute] public snapVariable currVariable = new snapVariable(false);
		[NonSerializedAttribute] internal fileUtil fUtils = new fileUtil();

		/// <summary>
		/// Margins written into the wrapper div by getSliderHtml; savePollFiles overwrites them
		/// before generating HTML.
		/// </summary>
		[NonSerializedAttribute] private int wrapperDivLeftMargin = 5;
		[NonSerializedAttribute] private int wrapperDivRightMargin = 5;
		/// <summary>
		/// Maps a code count to the first variable name published with that count, so variables
		/// with the same count share bar and code image files. Keys are boxed ints, and only the
		/// first name per count is kept.
		/// </summary>
		[NonSerializedAttribute] internal Hashtable savedVnamesByNumcodes = new Hashtable();
	
		/// <summary>
		/// Sets the code-label defaults; the serialization constructor skips these, so deserialized
		/// objects get the stored values instead.
		/// </summary>
		public sliderItem()
		{
			this.codeLabelPosition = POSITION_LEFT;
			this.codeLabelTabPercent = DEFAULT_CODE_LABEL_TAB;
			this.codeLabelBoxHeight = 40;
			this.codeLabelBoxWidth = 100;		
		}
		/// <summary>
		/// Only keeps the SerializationInfo; the values are applied in OnDeserialization, after the
		/// whole object graph (point codes, bitmaps) has been rebuilt.
		/// </summary>
		protected sliderItem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			_savedSI = info;
		}

		/// <summary>
		/// Local file path form of buttonImageTempFilePathUrl, converted by fileUtil; it depends on
		/// pointCodes.previewTempDir being set.
		/// </summary>
		public string buttonImageTempFilePath 
		{
			get
			{
				string filePath = this.fUtils.convertUrlToLocalPath(this.buttonImageTempFilePathUrl);
				return filePath;
			}
		}
		
		/// <summary>
		/// Builds "sliderbutton_&lt;name&gt;.png", preferring savedImgVname over vName. Example:
		/// savedImgVname "Q1", vName "Q5" gives "sliderbutton_Q1.png".
		/// </summary>
		private string buttonImageName
		{
			get 
			{
				string imgVname = savedImgVname != null ? savedImgVname : vName;
				string tmpFileName = "sliderbutton_" + imgVname + ".png";
				return tmpFileName;
			}
		}

		/// <summary>
		/// Poll-mode URL: the point codes' URL placeholder followed by the button file name; null
		/// when no placeholder is set.
		/// </summary>
		public string buttonImagePollModeFilePathUrl
		{
			get
			{
				if (this.pointCodes.pollModeUrlPlaceHolder != null)
				{
					return this.pointCodes.pollModeUrlPlaceHolder + buttonImageName;
				}
				return null;
			}
		}

		/// <summary>
		/// Preview URL: the directory of previewTempDir from getDirOnly plus the button file name;
		/// null until previewTempDir is set.
		/// </summary>
		public string buttonImageTempFilePathUrl
		{
			get
			{
				if (this.pointCodes.previewTempDir != null)
				{
					string tmpFileName = buttonImageName;				
					string tmpDir = this.fUtils.getDirOnly(this.pointCodes.previewTempDir, true, true);
					string url = tmpDir + tmpFileName; 
					return url;
				}
				return null;
			}
		}

		/// <summary>
		/// Right edge of the bar in the same frame as barLeft.
		/// </summary>
		public int barRight
		{
			get
			{
				return (barLeft + barWidth);
			}
		}

		/// <summary>
		/// Adds barWidth as getBarButtonLeft also does, so the button's right edge lands in the
		/// frame of barLeft and barRight. Example: buttonLeft -10, buttonWidth 20, barWidth 200
		/// gives 210.
		/// </summary>
		public int buttonRight
		{
			get
			{
				return (buttonLeft + buttonWidth + barWidth);
			}
		}

		/// <summary>
		/// Local file path form of barImageWithTicksTempFilePathUrl.
		/// </summary>
		public string barImageWithTicksTempFilePath
		{
			get 
			{
				string filePath = this.fUtils.convertUrlToLocalPath(this.barImageWithTicksTempFilePathUrl);
				return filePath;
			}
		}

		/// <summary>
		/// Chooses the bar image file name in three steps. Poll mode with codes gives
		/// "bar_&lt;count&gt;.png", for example "bar_5.png". Otherwise, if a name was recorded for
		/// this code count in savedVnamesByNumcodes (say 5 to "Q1"), it gives "sliderbar_Q1.png",
		/// so variables with equal counts share one bar. Otherwise it uses vName.
		/// </summary>
		private string barImageName
		{
			get
			{
				string tmpFileName = null;
				int numCodes = 0;
				// numCodes stays 0 when there is no current variable or it has no codes.
				if (this.currVariable != null && this.currVariable.codes != null)
				{
					numCodes = this.currVariable.codes.Count;
				}
				if (@global.isPollMode && numCodes > 0)
				{
					tmpFileName = "bar_" + numCodes.ToString() + ".png";					
				}
				else if (currVariable != null && currVariable.codes != null && savedVnamesByNumcodes[numCodes] != null)
				{
					tmpFileName = "sliderbar_" + savedVnamesByNumcodes[numCodes] + ".png";
				}
				else
				{
					tmpFileName = "sliderbar_" + vName + ".png";
				}
				return tmpFileName;
			}
		}

		/// <summary>
		/// Poll-mode bar URL carrying the literal token [NUMCODES] where barImageName in poll mode
		/// puts the code count.
		/// </summary>
		public string barImageWithTicksPollModeFilePathUrl
		{
			get
			{
				if (this.pointCodes.pollModeUrlPlaceHolder != null)
				{
					return this.pointCodes.pollModeUrlPlaceHolder + "bar_[NUMCODES].png";				
				}
				return null;
			}
		}

		/// <summary>
		/// Preview URL for the ticked bar, built like the button URL from previewTempDir and
		/// barImageName.
		/// </summary>
		public string barImageWithTicksTempFilePathUrl
		{
			get 
			{
				if (this.pointCodes.previewTempDir != null)
				{
					string tmpFileName = barImageName;				
					string tmpDir = this.fUtils.getDirOnly(this.pointCodes.previewTempDir, true, true);
					string url = tmpDir + tmpFileName; 
					return url;
				}
				return null;
			}
		}

		public int tickPerpendOffset
		{
			get { return m_tickPerpendOffset; }
			set { m_tickPerpendOffset = value; }
		}

		public int tickStartPosition
		{
			get { return m_tickStartPosition; }
			set { m_tickStartPosition = value; }
		}

		/// <summary>
		/// Copies the ticked bar's size into barWidth and barHeight; does nothing while
		/// barImageWithTicks is null.
		/// </summary>
		private void setBarDimsFromBarImage()
		{
			if (this.barImageWithTicks != null)
			{
				this.barWidth = barImageWithTicks.Width;
				this.barHeight = barImageWithTicks.Height;
			}
		}
		public int tickEndPosition
		{
			get { return m_tickEndPosition; }
			set { m_tickEndPosition = value; }
		}

		/// <summary>
		/// Setting a path that exists loads the tick image and its size; any other path clears
		/// path, image and size together. Both paths end in setIsSet.
		/// </summary>
		public string tickImageFilePath
		{
			get { return m_tickImageFilePath; }
			set 
			{ 
				if (fUtils.checkFileExists(value))
				{
					m_tickImageFilePath = value;
					// Backslashes are swapped for the platform separator so stored Windows-style
					// paths open on other systems.
					tickImage = (Bitmap)System.Drawing.Image.FromFile(tickImageFilePath.Replace('\\', System.IO.Path.DirectorySeparatorChar));
					tickSize = tickImage.Size;
				}
				else
				{
					m_tickImageFilePath = null;
					tickImage = null;
					tickSize = new Size(0, 0);
				}
				// setIsSet looks only at the bar and button images, so a tick change alone does
				// not turn isSet on.
				setIsSet();
			}
		}

		/// <summary>
		/// Rebuilds barImageWithTicks for the current tick count, tints it when barColour is set,
		/// and then takes barWidth and barHeight from the result, so the bar size follows the
		/// generated image and not the raw bar. areAnyPixGrayscale is filled by the colouriser.
		/// </summary>
		public void putTicksOnBar(ref bool areAnyPixGrayscale, bool isPreview)
		{
			// numTicksOnBar is refreshed before the generator is built from this object.
			setNumTicksOnBar(isPreview);		// set numTicksOnBar 
			barGenerator gen = new barGenerator(this, eImageStretchMethod.widthAndHeight);
			barImageWithTicks = gen.getBarWithTicks();
			if (barImageWithTicks != null)
			{
				// if the user has chosen a custom bar color on the 'Options' tab - use
				if (this.barColour != Color.Empty)
				{
					barImageWithTicks = colouriser.colourise(barImageWithTicks, barColour, ref areAnyPixGrayscale);
				}
				// Runs only when the generator returned an image; otherwise the previous bar size
				// is kept.
				barHeight = barImageWithTicks.Height;
				barWidth = barImageWithTicks.Width;
			}
		}		
		/// <summary>
		/// Same as the overload above for callers that do not need the grayscale flag.
		/// </summary>
		public void putTicksOnBar(bool isPreview)
		{
			bool areAnyPixGrayscale = false;
			putTicksOnBar(ref areAnyPixGrayscale, isPreview);
		}

		/// <summary>
		/// Assigning a non-null image also recreates pointCodes when it is null.
		/// </summary>
		public Bitmap barImageWithTicks
		{
			get { return m_barImageWithTicks; }
			
			set 
			{ 
				m_barImageWithTicks = value;
				
				if (m_barImageWithTicks != null && pointCodes == null)
				{
					pointCodes = new styleCodeCollection();
				}
			}
		}

		public string barImagePath
		{
			get {return m_barImagePath;}
			set {m_barImagePath = value;}
		}
		public string buttonImagePath
		{
			get {return m_buttonImagePath;}
			set {m_buttonImagePath = value;}
		}


		/// <summary>
		/// Writes each setting under a named key; OnDeserialization reads the same names, so a key
		/// renamed here must be renamed there too. Image paths are passed through
		/// setImageFolderTagInPath so the images directory is stored as a tag.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Stores the running application's version, not this.version, so the stream records
			// which build wrote it.
			info.AddValue("version", @global.version);
			info.AddValue("previewBitmap", previewBitmap);
			info.AddValue("barWidth",this.barWidth);
			info.AddValue("barHeight",this.barHeight);
			info.AddValue("minValue",this.minValue);
			info.AddValue("maxValue",this.maxValue);
			info.AddValue("decimalPlaces",this.decimalPlaces);
			info.AddValue("numPoints",this.numPoints);
			info.AddValue("buttonWidth",this.buttonWidth);
			info.AddValue("barAltText",this.barAltText);
			info.AddValue("buttonAltText",this.buttonAltText);
			info.AddValue("buttonHeight",this.buttonHeight);
			info.AddValue("defaultPos",this.defaultPos);
			info.AddValue("defaultValue",this.defaultValue);
			info.AddValue("buttonLeft",this.buttonLeft);
			info.AddValue("buttonTop",this.buttonTop);
			info.AddValue("barLeft",this.barLeft);
			info.AddValue("imgOffset",this.imgOffset);
			info.AddValue("codeLabelBoxWidth",this.codeLabelBoxWidth);
			info.AddValue("codeLabelBoxHeight",this.codeLabelBoxHeight);
			info.AddValue("barTop",this.barTop);
			info.AddValue("linkVarName",this.linkVarName);
			info.AddValue("codeLabelBoxAlign",this.codeLabelBoxAlign);
			info.AddValue("scaleOffsetStart_UI", this.scaleOffsetStart_UI);
			info.AddValue("scaleOffsetEnd_UI", this.scaleOffsetEnd_UI);
			info.AddValue("id", this.id);
			info.AddValue("mercuryBaseOffset", this.mercuryBaseOffset);
			info.AddValue("barImagePath", setImageFolderTagInPath(this.barImagePath));
			info.AddValue("buttonImagePath", setImageFolderTagInPath(this.buttonImagePath));
			info.AddValue("codeLabelPosition", this.codeLabelPosition);
			info.AddValue("showCodeLabels", this.showCodeLabels);
			info.AddValue("defaultButtonPos",this.defaultButtonPos);
			info.AddValue("codeDirection", this.codeDirection);
			info.AddValue("codeLabelTabPercent",this.codeLabelTabPercent);
			info.AddValue("codeDirectionReverse", this.codeDirectionReverse);
			info.AddValue("useStops", this.useStops);
			info.AddValue("isSet", this.isSet);
			info.AddValue("codeLabelArrayStr", this.codeLabelArrayStr);
			info.AddValue("codeLabelArrayIndex", this.codeLabelArrayIndex);
			info.AddValue("styleStr", this.styleStr);
			info.AddValue("isThermStyle", this.isThermStyle);
			info.AddValue("isResultsMode", this.isResultsMode);

			// For settings files the colours are baked into new Bitmap copies, leaving the
			// in-memory images untinted; the tick image is tinted with barColour.
			if (this.isSavingToSettings)
			{
				if (this.barImage != null && this.barColour != Color.Empty)
				{
					Bitmap tmpBarBitmap = new Bitmap(this.barImage);
					tmpBarBitmap = colouriser.colourise(tmpBarBitmap, this.barColour);
					info.AddValue("barImage", tmpBarBitmap);
				}
				else
				{
					info.AddValue("barImage", barImage);
				}
				if (this.tickImage != null && this.barColour != Color.Empty)
				{
					Bitmap tmpTickBitmap = new Bitmap(this.tickImage);
					tmpTickBitmap = colouriser.colourise(tmpTickBitmap, this.barColour);
					info.AddValue("tickImage", tmpTickBitmap);
				}
				else
				{
					info.AddValue("tickImage", tickImage);
				}
				// The button is written under the key "buttonBitmap", which OnDeserialization also
				// uses.
				if (this.buttonImage != null && this.buttonColour != Color.Empty)
				{
					Bitmap tmpButtonBitmap = new Bitmap(this.buttonImage);
					tmpButtonBitmap = colouriser.colourise(tmpButtonBitmap, this.buttonColour);
					info.AddValue("buttonBitmap", tmpButtonBitmap);
				}
				else
				{
					info.AddValue("buttonBitmap", this.buttonImage);
				}
			}
			else
			{
				info.AddValue("barImage", barImage);
				info.AddValue("buttonBitmap",buttonImage);
				info.AddValue("tickImage",tickImage);
			}
			// pointCodes is dereferenced here, so it must be non-null when serializing;
			// getSaveCopy receives the same settings flag.
			info.AddValue("pointCodes", this.pointCodes.getSaveCopy(this.isSavingToSettings));
			info.AddValue("tickEndPosition", tickEndPosition);
			info.AddValue("tickImageFilePath",setImageFolderTagInPath(tickImageFilePath));
			info.AddValue("tickSize",tickSize);
			info.AddValue("tickStartPosition", tickStartPosition);
			info.AddValue("tickPerpendOffset", tickPerpendOffset);
			info.AddValue("excludeEndTicks", excludeEndTicks);

			// After baking colours into the images, the colours themselves are stored empty so
			// they are not applied again on load.
			if (this.isSavingToSettings)
			{
				info.AddValue("barColour", Color.Empty);
				info.AddValue("buttonColour", Color.Empty);				
				info.AddValue("styleColour", Color.Empty);				
			}
			else
			{
				info.AddValue("barColour",barColour);											
				info.AddValue("buttonColour",buttonColour);		
				info.AddValue("styleColour",styleColour);		
			}
		}

		/// <summary>
		/// Reads the stored values back in the order of the groups written. Keys read outside a try
		/// must exist in the stream, since SerializationInfo throws for a missing name; the later
		/// groups sit in try blocks so streams lacking them still load.
		/// </summary>
		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object sender) 
		{
			this.version = (Version)_savedSI.GetValue("version", typeof(Version));
			this.previewBitmap = (Bitmap)_savedSI.GetValue("previewBitmap", typeof(Bitmap));
			this.barWidth = _savedSI.GetInt32("barWidth");
			this.barHeight = _savedSI.GetInt32("barHeight");
			this.minValue = _savedSI.GetDouble("minValue");
			this.maxValue = _savedSI.GetDouble("maxValue");
			this.decimalPlaces = _savedSI.GetInt32("decimalPlaces");
			this.numPoints = _savedSI.GetInt32("numPoints"); 
			this.buttonWidth = _savedSI.GetInt32("buttonWidth");
			this.barAltText = _savedSI.GetString("barAltText");
			this.buttonAltText = _savedSI.GetString("buttonAltText");
			this.buttonHeight = _savedSI.GetInt32("buttonHeight");
			this.defaultPos = _savedSI.GetInt32("defaultPos");
			this.defaultValue = _savedSI.GetInt32("defaultValue");
			this.buttonLeft = _savedSI.GetInt32("buttonLeft");
			this.buttonTop = _savedSI.GetInt32("buttonTop");
			this.barLeft = _savedSI.GetInt32("barLeft");
			this.imgOffset = _savedSI.GetInt32("imgOffset");
			this.codeLabelBoxWidth = _savedSI.GetInt32("codeLabelBoxWidth");
			this.codeLabelBoxHeight = _savedSI.GetInt32("codeLabelBoxHeight");
			this.barTop = _savedSI.GetInt32("barTop");
			this.linkVarName = _savedSI.GetString("linkVarName");
			this.codeLabelBoxAlign = _savedSI.GetString("codeLabelBoxAlign");
			this.scaleOffsetStart_UI = _savedSI.GetInt32("scaleOffsetStart_UI");
			this.scaleOffsetEnd_UI = _savedSI.GetInt32("scaleOffsetEnd_UI");
			this.id = _savedSI.GetInt32("id");
			this.mercuryBaseOffset = _savedSI.GetInt32("mercuryBaseOffset");
			// getAbsPath reverses the folder tag written by setImageFolderTagInPath.
			this.m_barImagePath = new settingsLine().getAbsPath(_savedSI.GetString("barImagePath"));
			this.m_buttonImagePath = new settingsLine().getAbsPath(_savedSI.GetString("buttonImagePath"));
			this.codeLabelPosition = _savedSI.GetString("codeLabelPosition");
			this.showCodeLabels = _savedSI.GetBoolean("showCodeLabels");
			this.defaultButtonPos = _savedSI.GetString("defaultButtonPos");
			this.codeDirection = _savedSI.GetString("codeDirection");
			this.codeLabelTabPercent = _savedSI.GetInt32("codeLabelTabPercent");
			this.codeDirectionReverse = _savedSI.GetBoolean("codeDirectionReverse");
			this.useStops = (this._savedSI.GetBoolean("useStops"));
			this.isSet = this._savedSI.GetBoolean("isSet");
			this.codeLabelArrayStr = (this._savedSI.GetString("codeLabelArrayStr"));
			this.codeLabelArrayIndex = (this._savedSI.GetInt32("codeLabelArrayIndex"));
			this.styleStr = (this._savedSI.GetString("styleStr"));
			this.isThermStyle = (this._savedSI.GetBoolean("isThermStyle"));
			this.isResultsMode = (this._savedSI.GetBoolean("isResultsMode"));

			this.barImage = (Bitmap)this._savedSI.GetValue("barImage", typeof(Bitmap));
			this.buttonImage = (Bitmap)this._savedSI.GetValue("buttonBitmap", typeof(Bitmap));
			// A missing key in this block stops the rest of it, so tick settings after a missing
			// entry keep their initializer values.
			try
			{
				this.pointCodes = (styleCodeCollection)_savedSI.GetValue("pointCodes", typeof(styleCodeCollection));
				if (pointCodes != null)
				{
					// The preview directory of the saving session is dropped so temp paths are
					// rebuilt for this session.
					this.pointCodes.previewTempDir = null;
				}
				this.tickImage = (Bitmap)_savedSI.GetValue("tickImage", typeof(Bitmap));
				this.m_tickEndPosition = (_savedSI.GetInt32("tickEndPosition"));
				this.m_tickImageFilePath = new settingsLine().getAbsPath(_savedSI.GetString("tickImageFilePath"));
				this.tickSize = (Size)_savedSI.GetValue("tickSize", typeof(Size));
				this.m_tickStartPosition = (_savedSI.GetInt32("tickStartPosition"));
				this.m_tickPerpendOffset = (_savedSI.GetInt32("tickPerpendOffset"));
				this.excludeEndTicks = (_savedSI.GetBoolean("excludeEndTicks"));
			}
			catch (Exception) {}

			// added 1.1.7.13
			try
			{
				// Streams without these keys leave both colours as Color.Empty, meaning no tint.
				this.barColour = (Color)_savedSI.GetValue("barColour", typeof(Color));
				this.buttonColour = (Color)_savedSI.GetValue("buttonColour", typeof(Color));				
			}
			catch (Exception) {}		// if for some reason there is an corruption, don't throw exceptions

			// added 1.1.7.42
			Version styleColourAdded = new Version(1, 1, 7, 42);			// added after this version, to check for backwards compatibility when this value may not exist in the style
			if (@global.versionOfLoadedStyle.CompareTo(styleColourAdded) >= 0)
			{
				this.styleColour = (Color)_savedSI.GetValue("styleColour", typeof(Color));				
			}
			else
			{
				this.styleColour = getStyleColourFromComponents();
			}
		}
		
		/// <summary>
		/// Returns barColour only when it is set, equals buttonColour and matches the bitmapColour
		/// of every point code; otherwise Color.Empty. Example: bar and button red but one point
		/// blue gives Empty; bar and button red with no point codes gives red.
		/// </summary>
		internal Color getStyleColourFromComponents()
		{
			// written to convert 'component' styles, made before the styleColour setting was introduced 
			//  (versions before and including 1.1.7.41) into one that uses this 'colour' feature.
			bool areColoursTheSame = false;
			Color newStyleColour = Color.Empty;
			if (! this.barColour.IsEmpty && (this.barColour == this.buttonColour))
			{
				areColoursTheSame = true;
				if (this.pointCodes != null)
				{
					foreach(styleCode thisCode in this.pointCodes)
					{
						if (thisCode.bitmapColour != this.barColour)
						{
							areColoursTheSame = false;
						}
					}
				}
				if (areColoursTheSame)
				{
					newStyleColour = this.barColour;
				}
			}
			return newStyleColour;
		}

		/// <summary>
		/// Stores the colour and rebuilds the ticked bar; the preview flag passed on is the inverse
		/// of isPublishing.
		/// </summary>
		internal void setBarColour(Color col, bool isPublishing, ref bool areAnyPixGrayscale)
		{
			this.barColour = col;
			this.putTicksOnBar(ref areAnyPixGrayscale, ! isPublishing);
		}

		/// <summary>
		/// Rebuilds the tinted button cache from buttonImage for a real colour and clears it for
		/// Color.Empty, so display and publishing fall back to the plain button.
		/// </summary>
		internal void setButtonColour(Color col, bool isPublishing, ref bool areAnyPixGrayscale)
		{
			this.buttonColour = col;
			if (!col.IsEmpty)
			{
				this.colourisedButton = colouriser.colourise(this.buttonImage, col, ref areAnyPixGrayscale);
			}
			else
			{
				this.colourisedButton = null;
			}
		}

		/// <summary>
		/// Clears the bar size and ticked bar before loading. A null path clears barImage; a path
		/// to a missing file leaves barImage as it was while the size stays 0.
		/// </summary>
		public void setBarBitmapFromPath(string path, bool isPreview)
		{
			this.barImagePath = path;
			this.barWidth = 0;
			this.barHeight = 0;
			this.barImageWithTicks = null;
			if (path == null)
			{				
				this.barImage = null;
				return;
			}
			fileUtil futils = new fileUtil();
			if (futils.checkFileExists(path))
			{
				this.barImage = (Bitmap)System.Drawing.Image.FromFile(path.Replace('\\', System.IO.Path.DirectorySeparatorChar));
				// Only the first bar loaded becomes the preview bitmap; later loads keep the
				// existing one.
				if (this.previewBitmap == null)
				{
					this.previewBitmap = this.barImage;
				}
				this.barWidth = this.barImage.Width;
				this.barHeight = this.barImage.Height;				
				// putTicksOnBar then replaces barWidth and barHeight with the size of the ticked
				// bar.
				this.putTicksOnBar(isPreview);
			}
		}

		/// <summary>
		/// True when the bar, button or tick image exists; only when all three are null does it ask
		/// the point codes.
		/// </summary>
		internal bool isAnyImagesSet()
		{
			bool anySet = false;
			if (this.barImage != null || this.buttonImage != null || this.tickImage != null)
			{
				anySet = true;			
			}
			else if (this.pointCodes != null)
			{
				anySet = pointCodes.isAnyImagesSet();
			}
			return anySet;
		}

		/// <summary>
		/// Clears the size and tinted cache first. A null path clears buttonImage; a missing file
		/// leaves the previous buttonImage, whose size is then copied back below.
		/// </summary>
		public void setButtonBitmapFromPath(string path)
		{
			this.buttonImagePath = path;
			this.buttonWidth = 0;
			this.buttonHeight = 0;
			this. colourisedButton = null;

			if (path == null)
			{				
				this.buttonImage = null;
				return;
			}
			fileUtil futils = new fileUtil();
			if (futils.checkFileExists(path))
			{
				this.buttonImage = (Bitmap)System.Drawing.Image.FromFile(path.Replace('\\', System.IO.Path.DirectorySeparatorChar));
			}
			if (this.buttonImage != null)
			{
				this.buttonWidth = this.buttonImage.Width;
				this.buttonHeight = this.buttonImage.Height;
			}
		}

		/// <summary>
		/// Returns the tinted button when a colour is set, re-tinting on every call and refreshing
		/// colourisedButton; otherwise the plain button, which may be null.
		/// </summary>
		private Bitmap getButtonForDisplay()
		{
			if (this.buttonImage != null && ! this.buttonColour.IsEmpty) 
			{
				bool areAnyPixGrayscale = false;
				this.setButtonColour(this.buttonColour, false, ref areAnyPixGrayscale);
				return this.colourisedButton;
			}
			else
			{
				return this.buttonImage;
			}
		}
		public void deleteTmpFiles()
		{
		}

		/// <summary>
		/// Index of the default button position among n codes or points: Bottom or Left gives 0,
		/// Top or Right gives n-1, anything else is treated as the middle. Example: n 4 gives 2
		/// (upper of the two middle), n 5 gives 2. With n 0, Top or Right gives -1.
		/// </summary>
		private int getDefaultIndexForButton(int numCodeOrPoints)
		{
			int defaultIndex = 0;
			if (this.defaultButtonPos == POSITION_BOTTOM || this.defaultButtonPos == POSITION_LEFT)
			{
				defaultIndex = 0;
			}
			else if (this.defaultButtonPos == POSITION_TOP || this.defaultButtonPos == POSITION_RIGHT)
			{
				defaultIndex = numCodeOrPoints - 1;
			}
			else if (numCodeOrPoints % 2 == 0)
			{
				defaultIndex = (int)Math.Ceiling((double)numCodeOrPoints / 2);		// if even, the higher value of the two in the middle is the middle code
			}
			else 
			{
				defaultIndex = (int)Math.Ceiling((double)numCodeOrPoints / 2) - 1;
			}

			return defaultIndex;
		}

		/// <summary>
		/// Like getDefaultIndexForButton, but the ends are swapped when the direction is reversed,
		/// and a vertical bar flips the reversal. Example: vertical, not reversed, Top gives 0
		/// because isReversed becomes true. Middle values do not depend on the reversal.
		/// </summary>
		private int getDefaultIndexForBitmap(int numCodeOrPoints)
		{
			int defaultIndex = 0;
			bool isReversed = this.codeDirectionReverse;
			if (this.isVertical())
			{
				isReversed = ! isReversed;
			}

			if (!isReversed && (this.defaultButtonPos == POSITION_BOTTOM || this.defaultButtonPos == POSITION_LEFT))
			{
				defaultIndex = 0;
			}
			else if (!isReversed && (this.defaultButtonPos == POSITION_TOP || this.defaultButtonPos == POSITION_RIGHT))
			{
				defaultIndex = numCodeOrPoints - 1;
			}
			else if (!isReversed && numCodeOrPoints % 2 == 0)
			{
				defaultIndex = (int)Math.Ceiling((double)numCodeOrPoints / 2);		// if even, the higher value of the two in the middle is the middle code

			}
			else if (isReversed && (this.defaultButtonPos == POSITION_BOTTOM || this.defaultButtonPos == POSITION_LEFT))
			{
				defaultIndex = numCodeOrPoints - 1;
			}
			else if (isReversed && (this.defaultButtonPos == POSITION_TOP || this.defaultButtonPos == POSITION_RIGHT))
			{
				defaultIndex = 0;
			}
			else if (isReversed && numCodeOrPoints % 2 == 0)
			{
				defaultIndex = (int)Math.Ceiling((double)numCodeOrPoints / 2);		// if even, the higher value of the two in the middle is the middle code
			}
			else 
			{
				defaultIndex = (int)Math.Ceiling((double)numCodeOrPoints / 2) - 1;
			}

			return defaultIndex;
		}

		/// <summary>
		/// Pixel position of the button along the scale for the preview, or 0 with fewer than two
		/// ticks. Example: scale 200 long, 5 ticks gives 50 per tick; index 2 with no start offset
		/// gives 100, and a 20-pixel button centres at 90. Index 0 gives -10, which is below half
		/// the button, so the bar is extended by 10 and the button moved to 0.
		/// </summary>
		private int getPreviewButtonScalePos(int defaultCodeIndex, ref int extendBarLeftOrTop, ref int extendBarRightOrBottom)
		{
			int buttonPos = 0;
			if (numTicksOnBar > 1)
			{
				// work out where the button should be, based on the number of codes / points
				int scaleLen = getScaleLen();
				float tickSpace = (float)scaleLen / (float)(this.numTicksOnBar - 1);

				if (isVertical())
				{
					// Vertical scales count from the bottom, so the index is mirrored.
					defaultCodeIndex = numTicksOnBar - 1 - defaultCodeIndex;
				}				
				buttonPos = this.scaleOffsetStart_UI + (int)(defaultCodeIndex * tickSpace);
				int buttonLenInAxis = (isVertical() ? this.buttonHeight :  this.buttonWidth);
				int offset = buttonLenInAxis / 2;
				// roundingadj is 1 for an odd button length and 0 for an even one: 21 gives offset
				// 10 and a rounded-up half of 11.
				int roundedUpPart = (int)Math.Ceiling((float)(buttonLenInAxis / 2f));
				int roundingadj = roundedUpPart - offset;
				
				buttonPos -= offset;
				if (buttonPos < offset)
				{
					extendBarLeftOrTop = offset;
					buttonPos += offset;
				}
				// At the far end the bar is extended by half the button, and an odd-length button
				// moves back one more pixel.
				if (buttonPos + buttonLenInAxis > scaleLen)
				{
					extendBarRightOrBottom = (int)(offset);
					buttonPos -= roundingadj;
				}
			}
			return buttonPos;
		}

		/// <summary>
		/// Left maps to Near, Middle to Center, and any other value, including null, to Far.
		/// </summary>
		private StringAlignment getCodeLabelAlignment()
		{
			StringAlignment align;
			if (this.codeLabelBoxAlign == POSITION_LEFT)
			{
				align = StringAlignment.Near;
			}
			else if (this.codeLabelBoxAlign == POSITION_MIDDLE)
			{
				align = StringAlignment.Center;
			}
			else
			{
				align = StringAlignment.Far;
			}
			return align;
		}

		/// <summary>
		/// For quantities (one code or none) the default point index is returned directly; with
		/// codes, the default code index is mapped to its point through the point codes. The two
		/// Middle cases mirror the code index first.
		/// </summary>
		private int getDefaultImgIndex (int numCodes, int numPoints)
		{
			int defaultIndexForPoints = getDefaultIndexForBitmap(numPoints);
			int defaultIndexForCodes = getDefaultIndexForBitmap(numCodes);								// for some reason, there's a reversal here
			if (numCodes > 1 && this.codeDirectionReverse && this.defaultButtonPos == POSITION_MIDDLE && !this.isVertical())		// + button position middle
			{
				defaultIndexForCodes = numCodes - 1 - defaultIndexForCodes;
			}
			else if (numCodes > 1 && !this.codeDirectionReverse && this.defaultButtonPos == POSITION_MIDDLE && this.isVertical())		// + button position middle
			{
				defaultIndexForCodes = numCodes - 1 - defaultIndexForCodes;
			}
			if (numCodes <= 1)		// if a quantity, no codes
			{
				return defaultIndexForPoints;
			}
			else
			{
				return pointCodes.getPointIndexFromCodeIndex(defaultIndexForCodes);
			}
		}

		/// <summary>
		/// Looks up the point and code counts for the variable and then picks the default image
		/// index.
		/// </summary>
		private int getDefaultImgIndex (snapVariable svar)
		{
			int numPoints = 0;
			int numCodes = 0;
			this.getNumPointsNumCodes(svar, ref numPoints, ref numCodes);
			return this.getDefaultImgIndex(numCodes, numPoints);
		}

		/// <summary>
		/// For single-response variables the counts come from pointCodes and the variable's codes;
		/// otherwise numPts falls back to numPoints and numCodes keeps the caller's value. svar
		/// must be non-null.
		/// </summary>
		private void getNumPointsNumCodes(snapVariable svar, ref int numPts, ref int numCodes)
		{
			numPts = this.numPoints;
			if (this.pointCodes != null && svar.isSingleResponse())
			{
				numPts = this.pointCodes.Count;
			}
			if (svar.codes != null && svar.isSingleResponse())
			{
				numCodes = svar.codes.Count;
			}
		}

		/// <summary>
		/// Composes the preview: the ticked bar, the button at its default position and, for
		/// single-response variables, the default code label beside it. Returns null when there is
		/// no bar image.
		/// </summary>
		public Bitmap getPreviewBitmap(snapVariable svar, int targetWidth, bool isDataView, bool isPreview)
		{
			Bitmap masterSliderBitmap = null;

			// The ticks are rebuilt first so barImageWithTicks and the bar size match the current
			// tick count before any layout arithmetic.
			this.putTicksOnBar(isPreview);

			int numCodes = 0;
			int numPts = this.numPoints;
			this.getNumPointsNumCodes(svar, ref numPts, ref numCodes);

			int defaultCodeIndex = getDefaultImgIndex(numCodes, numPts);
									
			// label
			Bitmap codeLabelBitmap = null;
			if (pointCodes != null && showCodeLabels)
			{
                // The label is drawn only when the default index falls inside the point list.
                if (defaultCodeIndex >= 0 && defaultCodeIndex < pointCodes.Count)
				{
					codeLabelBitmap = pointCodes[defaultCodeIndex].getPreviewBitmap(codeLabelBoxWidth, codeLabelBoxHeight, getCodeLabelAlignment());
				}
			}

			//  if either the barImage of the button image are not set, return null as there is no masterSliderBitmap to make..
			
			int buttonMiddleIndexBitmap = this.getDefaultIndexForButton(numPts);		// can use the code index or the point index
			int buttonMiddleIndexPoints = this.getDefaultIndexForButton(numCodes);		// can use the code index or the point index
			if (this.barImage != null)
			{
				Bitmap barWithSlider = null;
				int barLenAdjSizeForExtendedScale = 0;
				// Thermometer styles draw only the ticked bar here on a transparent canvas of the
				// bar's size, with no button.
				if (this.isThermStyle)
				{
					barWithSlider = new Bitmap(this.barWidth, this.barHeight);
					Graphics gr = Graphics.FromImage(barWithSlider);
					gr.FillRectangle(new SolidBrush(Color.FromArgb(0, Color.White)), new Rectangle(0,0, barWithSlider.Width, barWithSlider.Height));				
					gr.DrawImage(this.barImageWithTicks, new Rectangle(0,0, this.barWidth, this.barHeight));
				}
				else 
				{
					int extendBarLeftOrTop = 0;
					int buttonScalePos = 0;
					// Quantities, a negative index (such as Top with no codes) or fewer than two
					// codes place the button by points; otherwise by codes. The scale may be
					// extended at either end through the ref arguments.
					if (svar.isQuantityResponse() || buttonMiddleIndexPoints < 0 || numCodes < 2)
					{
						buttonScalePos = getPreviewButtonScalePos(buttonMiddleIndexBitmap, ref extendBarLeftOrTop, ref barLenAdjSizeForExtendedScale);
					}
					else		// numCodes is greater than 1, and this variable has codes
					{
						buttonScalePos = getPreviewButtonScalePos(buttonMiddleIndexPoints, ref extendBarLeftOrTop, ref barLenAdjSizeForExtendedScale);
					}

					if (this.isVertical())
					{
						// Negative when the button sits left of the bar; the bar is then drawn
						// shifted right by that distance so the button starts at x 0.
						int buttonOffsetFromBarLeft = this.buttonLeft - this.barLeft;
						if (buttonOffsetFromBarLeft < 0)
						{
							int distToMoveBar = Math.Abs(buttonOffsetFromBarLeft);							// distToMoveBar = 4
							int buttonEndRelativeToWidthAdjustedBar = this.buttonWidth;						// buttonEndRelativeToWidthAdjustedBarLeft = 3 
							int bitmapWidthAdj = buttonEndRelativeToWidthAdjustedBar - (this.barWidth + distToMoveBar);		// amount to adjust bitmap width == buttonEndRelativeToWidthAdjustedBarLeft [3] - barWidth [13] + distToMoveBar [4] - means a bitmap of 20 [3 + 13 + 4]
							if (bitmapWidthAdj < 0)
							{
								bitmapWidthAdj = 0;
							}
							barWithSlider = new Bitmap(distToMoveBar + this.barWidth + bitmapWidthAdj, this.barHeight);
							Graphics gr = Graphics.FromImage(barWithSlider);
							gr.FillRectangle(new SolidBrush(Color.FromArgb(0, Color.Transparent)), new Rectangle(0,0, barWithSlider.Width, barWithSlider.Height));				
							gr.DrawImage(this.barImageWithTicks, new Rectangle(distToMoveBar, 0, this.barWidth, this.barHeight));
							if (this.getButtonForDisplay() != null)
							{
								Bitmap btn = getButtonForDisplay();
								gr.DrawImage(btn, new Rectangle(0, buttonScalePos, btn.Width, btn.Height)); 
							}
						}
						else //buttonOffsetFromBarLeft >= 0
						{
							// The canvas widens when the button's right edge passes the bar, and
							// grows in height by the end extensions, with the bar drawn shifted
							// down by the top extension.
							int buttonEndRelativeToWidthAdjustedBarLeft = buttonOffsetFromBarLeft + this.buttonWidth;
							int bitmapWidthAdj = buttonEndRelativeToWidthAdjustedBarLeft - this.barWidth;
							if (bitmapWidthAdj < 0)
							{
								bitmapWidthAdj = 0;
							}
							barWithSlider = new Bitmap(this.barWidth + bitmapWidthAdj, this.barHeight + extendBarLeftOrTop + barLenAdjSizeForExtendedScale);
							Graphics gr = Graphics.FromImage(barWithSlider);
							gr.FillRectangle(new SolidBrush(Color.FromArgb(0, Color.Transparent)), new Rectangle(0,0, barWithSlider.Width, barWithSlider.Height));				
							gr.DrawImage(this.barImageWithTicks, new Rectangle(0, extendBarLeftOrTop, this.barWidth, this.barHeight));
							Bitmap btn = getButtonForDisplay();
							if (btn != null)
							{
								gr.DrawImage(btn, new Rectangle(buttonOffsetFromBarLeft, buttonScalePos, btn.Width, btn.Height)); 
							}
						}
					}
					else
					{
						// Position of the button relative to the bar's top edge plus its height.
						// Example: buttonTop -20, barTop 0, barHeight 12 gives -8, so the bar is
						// drawn 8 pixels down and the button at the top.
						int buttonOffsetFromBarTop = this.buttonTop - this.barTop + this.barHeight;
						if (buttonOffsetFromBarTop < 0)
						{
							int distToMoveBar = Math.Abs(buttonOffsetFromBarTop);							// distToMoveBar = 4
							int buttonEndRelativeToWidthAdjustedBarTop = this.buttonHeight;					// buttonEndRelativeToWidthAdjustedBarTop = 3 
							// In this branch the expression reduces to minus distToMoveBar, so the
							// clamp sets it to 0 and the height comes from the bar plus the shift,
							// raised to buttonHeight when smaller.
							int bitmapHeightAdj = buttonEndRelativeToWidthAdjustedBarTop - (this.buttonHeight + distToMoveBar);		// amount to adjust bitmap width == buttonEndRelativeToWidthAdjustedBarLeft [3] - barWidth [13] + distToMoveBar [4] - means a bitmap of 20 [3 + 13 + 4]
							if (bitmapHeightAdj < 0)
							{
								bitmapHeightAdj = 0;
							}
							// The width includes both end extensions, and the bar is drawn shifted
							// right by the start extension so the button can overhang.
							int w = this.barWidth + extendBarLeftOrTop + barLenAdjSizeForExtendedScale;
							int h = this.barHeight + distToMoveBar + bitmapHeightAdj;
							if (h < this.buttonHeight)
							{
								h = this.buttonHeight;
							}
							barWithSlider = new Bitmap(w, h);
							Graphics gr = Graphics.FromImage(barWithSlider);
							gr.FillRectangle(new SolidBrush(Color.FromArgb(0, Color.Transparent)), new Rectangle(0,0, barWithSlider.Width, barWithSlider.Height));				
							gr.DrawImage(this.barImageWithTicks, new Rectangle(extendBarLeftOrTop, distToMoveBar, this.barWidth, this.barHeight));
							Bitmap btn = getButtonForDisplay();
							if (btn != null)
							{
								gr.DrawImage(btn, new Rectangle(buttonScalePos, 0, btn.Width, btn.Height)); 
							}
						}
						else
						{
							// The canvas grows when the button's bottom passes the bar's bottom.
							// Example: offset 5, buttonHeight 20, barHeight 12 gives 13, so the
							// canvas is 25 high.
							int buttonEndRelativeToWidthAdjustedBarTop = buttonOffsetFromBarTop + this.buttonHeight;
							int bitmapHeightAdj = buttonEndRelativeToWidthAdjustedBarTop - this.barHeight;
							if (bitmapHeightAdj < 0)
							{
								bitmapHeightAdj = 0;
							}
							barWithSlider = new Bitmap(this.barWidth, this.barHeight + bitmapHeightAdj);
							Graphics gr = Graphics.FromImage(barWithSlider);
							gr.FillRectangle(new SolidBrush(Color.FromArgb(0, Color.Transparent)), new Rectangle(0,0, barWithSlider.Width, barWithSlider.Height));				
							gr.DrawImage(this.barImageWithTicks, new Rectangle(0, 0, this.barWidth, this.barHeight));
							Bitmap btn = this.getButtonForDisplay();
							if (btn != null)
							{
								gr.DrawImage(btn, new Rectangle(buttonScalePos, buttonOffsetFromBarTop, btn.Width, btn.Height)); 
							}
						}
					}
				}
				// The label is joined only for single-response variables that produced a label
				// bitmap.
				if ( barWithSlider != null &&  codeLabelBitmap != null && svar.isSingleResponse())
				{						
					int horizSpacing = getBitmapHorizSpacing(codeLabelBitmap);				// determines how much space there is for left and right codeboxes
					Bitmap sliderBitmap = barWithSlider;
					int spaceBetweenLabelAndSliderOnRight = this.getBoundingTableWidth() - codeLabelBitmap.Width - sliderBitmap.Width;
					// The gap used between label and slider is the label box's spare width as
					// shared out by getBitmapHorizSpacing.
					spaceBetweenLabelAndSliderOnRight = horizSpacing;
					bool isRightPosition = (this.codeLabelPosition == POSITION_RIGHT);
					// These steps find how far down the slider must sit to centre on the label.
					// Example: barHeight 12, buttonHeight 20 gives half 16; label height 40 gives
					// diff 4; with barTop 0 and buttonTop -4 the two candidates are 4 and 12, and
					// the smaller, 4, is used.
					int twiceButtonHeightAndBarHeight = this.barHeight + this.buttonHeight;				// height between center of bar up and button bottom
					int halfScaleAndButtonHeight = twiceButtonHeightAndBarHeight / 2;
					int diffOfScaleAndButtonHeights = codeLabelBitmap.Height / 2 - halfScaleAndButtonHeight;
					int adjForBarHeightToTopOfButton = diffOfScaleAndButtonHeights + this.barHeight;
					int barCenterToButtonTopAdj = diffOfScaleAndButtonHeights + this.barTop;
					int barCenterToButtonBottomAdj = adjForBarHeightToTopOfButton + this.buttonTop;
					int barButtonAdj = (barCenterToButtonTopAdj < barCenterToButtonBottomAdj ? barCenterToButtonTopAdj : barCenterToButtonBottomAdj);	// determine top or bottom justification

					int finalBarCenterAdj = barButtonAdj;			// will always be either over, under, or equal to zero.
					Bitmap barButtonCodeBmpRight = null;
					int totalHeight = (codeLabelBitmap.Height > sliderBitmap.Height ? codeLabelBitmap.Height : sliderBitmap.Height);
					int extendTopEdge = 0;		// only used to top extend label and sliderbitmaps
					// A negative shift would put the slider above the canvas, so the canvas grows
					// by that much and the slider is drawn at the top.
					if (finalBarCenterAdj < 0)									// so that the sliderBitmap doesn't float above top of images
					{
						totalHeight += Math.Abs(finalBarCenterAdj);				// extender total height, and push images down
						extendTopEdge = 0;
						finalBarCenterAdj = 0;
					}
					if (sliderBitmap.Height > codeLabelBoxHeight)
					{
						extendTopEdge = (sliderBitmap.Height - codeLabelBoxHeight) / 2;		// for vertical bars that are [much] higher than the code label box, center the code label
					}
					if (finalBarCenterAdj + sliderBitmap.Height > codeLabelBitmap.Height)		// if not, the sliderBitmap will grow ow the bottom edge
					{
						totalHeight = finalBarCenterAdj + sliderBitmap.Height;
					}

					// Label on the right: the label is drawn after the slider width plus gap.
					// Example: slider 220 wide, barLeft 0, gap 10 puts the label at x 230, the
					// slider at x 0, and the canvas is label width plus 240.
					if (isRightPosition)
					{						
						int extendLeftEdge = sliderBitmap.Width - this.barLeft + spaceBetweenLabelAndSliderOnRight;
						if (extendLeftEdge < 0)
						{
							extendLeftEdge = 0;
						}
						int extendRightEdge = this.barLeft - codeLabelBitmap.Width;				// to allow slider that moves far to left not to overflow edge of labels
						if (extendRightEdge < 0)
						{
							extendRightEdge = 0;
						}
						spaceBetweenLabelAndSliderOnRight -= this.barLeft;		// this is so no extra space at end if label extention covers this space
						if (spaceBetweenLabelAndSliderOnRight < 0)
						{
							spaceBetweenLabelAndSliderOnRight = 0;
						}
						int totalWidth = codeLabelBitmap.Width + extendLeftEdge + extendRightEdge + spaceBetweenLabelAndSliderOnRight;
						barButtonCodeBmpRight = new Bitmap(totalWidth, totalHeight);
						Graphics gr = Graphics.FromImage(barButtonCodeBmpRight);
						gr.FillRectangle(new SolidBrush(Color.FromArgb(0, Color.White)), new Rectangle(0,0, barButtonCodeBmpRight.Width + spaceBetweenLabelAndSliderOnRight, barButtonCodeBmpRight.Height));
						gr.DrawImage(codeLabelBitmap, new Rectangle(extendLeftEdge, extendTopEdge, codeLabelBitmap.Width, codeLabelBitmap.Height));

						int imageLeftAdjustment = 0;
						// The slider is shifted right only when no gap remains, by barLeft minus
						// the slider width, never below 0.
						if (spaceBetweenLabelAndSliderOnRight == 0)
						{
							imageLeftAdjustment = this.barLeft - sliderBitmap.Width;
						}
						if (imageLeftAdjustment < 0)
						{
							imageLeftAdjustment = 0;
						}
						gr.DrawImage(sliderBitmap, new Rectangle(imageLeftAdjustment, finalBarCenterAdj, sliderBitmap.Width, sliderBitmap.Height));
					}
					else //align left
					{
						// needs to compare bar & button - whether left or right code is making the longer string						
						int l = (this.barLeft < this.buttonLeft ? this.barLeft : this.buttonLeft);
						// s is the rightmost edge of bar or button and l the leftmost, so the
						// canvas covers whichever sticks out further.
						int bw = this.barLeft + this.barWidth;
						int bw2 = this.buttonLeft + this.buttonWidth;
						int s = (bw > bw2 ? bw : bw2);
						int extendRightEdge = s + barLenAdjSizeForExtendedScale;
						if (spaceBetweenLabelAndSliderOnRight < 0)
						{
							spaceBetweenLabelAndSliderOnRight = 0;
						}
						// Positive only when the slider reaches far left of its origin. Example: l
						// -150, label 100, gap 10 gives 40, and the slider is then drawn at x 0.
						int extendLeftEdge = -l - codeLabelBitmap.Width - spaceBetweenLabelAndSliderOnRight;
                        if (extendLeftEdge < 0)
                        {
                            extendLeftEdge = 0;
                        }
                        if (extendRightEdge < 0)
						{
							extendRightEdge = 0;
						}
						int adjWidth = codeLabelBitmap.Width + extendLeftEdge + extendRightEdge + spaceBetweenLabelAndSliderOnRight;
						// Vertical thermometers get extra width for the mercury column beside the
						// bar.
						if (this.isThermStyle && this.isVertical())
						{
							adjWidth += this.buttonWidth;
						}
						barButtonCodeBmpRight = new Bitmap(adjWidth, totalHeight);
						Graphics gr = Graphics.FromImage(barButtonCodeBmpRight);
						gr.FillRectangle(new SolidBrush(Color.FromArgb(0, Color.White)), new Rectangle(0,0, barButtonCodeBmpRight.Width, barButtonCodeBmpRight.Height));
						gr.DrawImage(codeLabelBitmap, new Rectangle(extendLeftEdge, extendTopEdge, codeLabelBitmap.Width, codeLabelBitmap.Height));
						// The slider starts after the label, the gap and its own left offset.
						// Example: label 100, l 0, gap 10 gives x 110.
						int x = codeLabelBitmap.Width + l + spaceBetweenLabelAndSliderOnRight;		
						if (this.isThermStyle && this.isVertical() && spaceBetweenLabelAndSliderOnRight > 0)
						{
							x += this.buttonWidth * 2;
						}
						if (extendLeftEdge > 0)
						{
							x = 0;
						}
						gr.DrawImage(barWithSlider, new Rectangle(x, finalBarCenterAdj, barWithSlider.Width, barWithSlider.Height));
					}
					masterSliderBitmap = barButtonCodeBmpRight;
				}
				else
				{
					// Without a label the slider is copied onto a fresh bitmap of the same size
					// over a transparent fill.
					Bitmap newBmp = new Bitmap(barWithSlider.Width, barWithSlider.Height);
					Graphics gr = Graphics.FromImage(newBmp);
					gr.FillRectangle(new SolidBrush(Color.FromArgb(0, Color.White)), new Rectangle(0,0, newBmp.Width, newBmp.Height));
					gr.DrawImage(barWithSlider, new Rectangle(0, 0, barWithSlider.Width, barWithSlider.Height));
					masterSliderBitmap = newBmp;
				}
				return masterSliderBitmap;
			}

			return null;
		}

		/// <summary>
		/// Each save passes the image, its source path and a file name to fileUtil.saveImage and
		/// reports failure through errMsg.
		/// </summary>
		internal bool saveBarImage(string folderPath, ref string errMsg)
		{
			return fUtils.saveImage(this.barImage, folderPath, this.barImagePath, "bar.png", ref errMsg);
		}
		internal bool saveSliderImage(string folderPath, ref string errMsg)
		{
			return fUtils.saveImage(this.buttonImage, folderPath, this.buttonImagePath, "button.png", ref errMsg);
		}
		internal bool saveTickImage(string folderPath, ref string errMsg)
		{
			return fUtils.saveImage(this.tickImage, folderPath, this.tickImageFilePath, "scale_marker.png", ref errMsg);
		}
		
		/// <summary>
		/// Null when there are no point codes.
		/// </summary>
		internal string getImgPreloadJs()
		{
			string js = null;
			if (this.pointCodes != null)
			{
				js = this.pointCodes.getImgPreloadJs();
			}
			return js;
		}


		/// <summary>
		/// Clears the shared button name so the next preparePublish records a new one;
		/// savedVnamesByNumcodes is left as it is.
		/// </summary>
		public void resetPublishImgVars()
		{
			savedImgVname = null;
            if (this.pointCodes != null)
            {
                this.pointCodes.resetPublishImgVars();
            }
		}

		/// <summary>
		/// Builds the style-preview script. Points are cloned first, relabelled with placeholders
		/// and given the preview directory, the script pieces are generated, and then pointCodes is
		/// replaced by the clone, so the relabelled instance is dropped. this.id keeps the new
		/// value.
		/// </summary>
		private string getStyleJS(string localFilePath, int numCodes, int id)
		{
			string js = null;
			styleCodeCollection tmpPointCodes = new styleCodeCollection ();
			if (this.pointCodes != null)
			{
				tmpPointCodes = pointCodes.clone();		// take a copy of points - to replace existing for style preview only
				
				for (int i = 0; i < pointCodes.Count; i++)
				{
					styleCode pc = pointCodes[i];
					// Example: the first point gets the label "[ANSWER_1]".
					pc.pointLabel = "[ANSWER_" + (i + 1).ToString() + "]";
				}
				this.pointCodes.previewTempDir = localFilePath;					// for style preview only
			}
			this.id = id;									// for style preview only			
			this.putTicksOnBar(false);						// add slider to background image
			this.setNoReplyBitmap();
			string initSliderFunction = "function initSliders(){";
			string preloadImage = this.getImgPreloadJs();
			string iniSliders = this.getIniSlidersText(this.currVariable, true);
			string fixPng = this.getFixPngLines();
			this.pointCodes = tmpPointCodes;				// for style preview only

			string barFocusEvents = null;
			barFocusEvents += "bK();";
			barFocusEvents += "bM();";

			barFocusEvents += "A().onmousedown = cq;";		// sets the functions that are fired on mousedown, mousemove, mouseup
			barFocusEvents += "A().onmousemove = bm;";		// on sliders object
			barFocusEvents += "A().onmouseup = bW;";		// ..

			// The "};" closes the initSliders function opened above; snapAddEvent follows it,
			// using attachEvent where present and addEventListener otherwise.
			barFocusEvents += "};";
			barFocusEvents += "function snapAddEvent(obj, evType, fn){var result=false;if (obj){if (obj.attachEvent){\tresult=obj.attachEvent('on'+evType, fn);} else if (obj.addEventListener){obj.addEventListener(evType, fn, true);result=true;}}return result;}";

			// Order matters: the function opening, image preloads, slider construction, PNG lines,
			// then the event wiring and closing brace.
			js = initSliderFunction + preloadImage + iniSliders + fixPng + barFocusEvents; 
			return js;
		}
		public bool saveStyleJS(string localFilePath, int numCodes, int id)
		{
			string js = this.getStyleJS(localFilePath, numCodes, id);
			return this.fUtils.writeAsciiFile(localFilePath, js);
		}
		public bool savePollFiles(string localFolderPath, string urlFolderTsTag, string htmlFileName, string jsFileName, string previewImageFileName, int numCodes, int id, Size previewBitmapMaxSize, string numCodesTsTag, string vNamePrefix, ref string pointLabelsInTsv, ref int widgetWidth, int maxCodesAllowed, int wrapperDivLeftMargin, int wrapperDivRightMargin, ref string errMsg)
		{
			bool isOkay = false;
			@global.isPollMode = true;
			try
			{
			id = 1;							// styles have an id of 1, for backwards compatibility
			string dummyErrMsg = null;
			this.pollNumCodesTsTag = numCodesTsTag;
			snapVariable svar = new snapVariable();
			svar.inputType = snapVariable.inputType_enum.select;
			svar.responseType = SnVarResponse.N_VR_SINGLE;
			svar.codes = new SortedList();

			// A code count of 0 means taking the count from the style's points.
			if (numCodes == 0 && this.pointCodes != null)
			{
				numCodes = this.pointCodes.Count;
			}

			// Example: maxCodesAllowed 7 with 9 codes writes nothing and sets the error message.
			if (numCodes <= maxCodesAllowed)
			{
				for (int i = 0; i < numCodes; i++)
				{
					svar.codes.Add(i + 1, "[ANSWER_" + (i + 1).ToString() + "]");
				}
				// The variable name is the prefix plus "1", since id is 1 here.
				svar.vName = this.vName = vNamePrefix + id.ToString();
				svar.slider = this;
				this.currVariable = svar;
				localFolderPath = fUtils.getDirOnly(localFolderPath, false, true);
				bool areSavedAnyPointBitmaps = false;
				bool areSavedAllPointBitmaps = false;
				// The URL placeholder is set before bitmaps and scripts are written so they use
				// poll URLs.
				this.pointCodes.pollModeUrlPlaceHolder = urlFolderTsTag;
				this.pointCodes.savePointBitmaps(localFolderPath, ref areSavedAnyPointBitmaps, ref areSavedAllPointBitmaps, ref dummyErrMsg);
				saveStyleJS(localFolderPath + jsFileName, numCodes, id);
				// The margins must be stored before saveStyleHtml, which writes them into the
				// wrapper div.
				this.wrapperDivLeftMargin = wrapperDivLeftMargin;
				this.wrapperDivRightMargin = wrapperDivRightMargin;
				saveStyleHtml(localFolderPath + htmlFileName, numCodes, id);
				// Poll mode with codes makes barImageName "bar_<count>.png", the name the poll URL
				// template expects; buttonImage must be non-null here.
				this.putTicksOnBar(false);
				this.barImageWithTicks.Save(localFolderPath + this.barImageName, System.Drawing.Imaging.ImageFormat.Png);
				this.buttonImage.Save(localFolderPath + this.buttonImageName, System.Drawing.Imaging.ImageFormat.Png);
				savePreviewBitmap(localFolderPath, previewBitmapMaxSize, previewImageFileName, Color.White, ref dummyErrMsg);
				// This is reset here on the success path; the finally block below also resets
				// @global.isPollMode on every other path.
				@global.isPollMode = false;
				pointLabelsInTsv = getPointLabelsInTSV();
                // sliderWidth was set by getSliderHtml during saveStyleHtml.
                widgetWidth = this.sliderWidth;
				isOkay = true;
			}
			else
			{
				errMsg = "This style has " + numCodes.ToString() + " codes. It must have " + maxCodesAllowed.ToString() + " or less to be used in a poll.";
			}
			}
			finally
			{
				@global.isPollMode = false;
			}
			return isOkay;
		}

		private string getPointLabelsInTSV()
		{
			string returnStr = null;
			if (this.pointCodes != null)
			{
				returnStr = this.pointCodes.getPointLabelsInTSV();
			}
			return returnStr;
		}
		/// <summary>
		/// Writes the slider HTML for the current variable with absolute preview paths.
		/// </summary>
		public bool saveStyleHtml(string localFilePath, int numCodes, int id)
		{
			string html = this.getSliderHtml(this.currVariable, this.pointCodes.previewTempDir, true, null);
			return this.fUtils.writeAsciiFile(localFilePath, html);
		}
		/// <summary>
		/// Saves a resized copy of the preview; transparency is flattened onto bgColour unless
		/// Color.Transparent is passed.
		/// </summary>
		public bool savePreviewBitmap(string folderPath, Size previewBitmapMaxSize, string previewImageFileName, Color bgColour, ref string errMsg)
		{
			imageUtils imgUtils = new imageUtils();
			Bitmap resizedPrevBmp = imgUtils.checkResize(this.previewBitmap, previewBitmapMaxSize);
			if (bgColour != Color.Transparent)
			{
				imgUtils.removeTransparency(resizedPrevBmp, bgColour);
			}
			return this.fUtils.saveImage(resizedPrevBmp, folderPath, null, previewImageFileName, ref errMsg);
		}
		/// <summary>
		/// Each image is saved independently with its own flag and error text; the point flags are
		/// left untouched when there are no point codes.
		/// </summary>
		internal void saveAllImages(string folderPath, ref bool isSavedBar, ref bool isSavedSlider, ref bool isSavedTick, ref bool isSavedAnyPointBitmaps, ref bool isSavedAllPointBitmaps, ref string barErrMsg, ref string sliderErrMsg, ref string tickErrMsg, ref string pointBitmapsErrMsg)
		{
			isSavedBar = this.saveBarImage(folderPath, ref barErrMsg);						// save bar image
			isSavedSlider = this.saveSliderImage(folderPath, ref sliderErrMsg);				// save button image
			isSavedTick = this.saveTickImage(folderPath, ref tickErrMsg);					// save tick image
			if (this.pointCodes != null)
			{
				// save point codes images
				this.pointCodes.savePointBitmaps(folderPath, ref isSavedAnyPointBitmaps, ref isSavedAllPointBitmaps, ref pointBitmapsErrMsg);
			}
		}

		/// <summary>
		/// Share of the label box's spare width to put between label and slider. Example: box 100
		/// and label 60 give 40; label on the left aligned Left gives 40, Middle gives 20, Right
		/// gives 0. Any other position, or no spare width, gives 0.
		/// </summary>
		private int getBitmapHorizSpacing(Bitmap bmp)
		{
			if (bmp != null)
			{
				int horizSpacing = this.codeLabelBoxWidth - bmp.Width;
				if (horizSpacing > 0)
				{
					// only do anything if codeLabelBox is wider than bmp, need to know where ot put the spare space
					if (this.codeLabelPosition == POSITION_LEFT )							// if the labelbox is on the left of the SLIDER
					{
						if (this.codeLabelBoxAlign == POSITION_LEFT)						// if the labelbox align property is aligned left
						{
							return horizSpacing;
						}
						else if (this.codeLabelBoxAlign == POSITION_MIDDLE)							// if the labelbox align property is centered
						{
							return horizSpacing / 2;
						}
						else																// if the labelbox align property is aligned right
						{
							return 0;
						}
					}
					else if (this.codeLabelPosition == POSITION_RIGHT)						// if the labelbox is on the right of the SLIDER
					{
						if (this.codeLabelBoxAlign == POSITION_RIGHT)						// if the labelbox align property is aligned right
						{
							return horizSpacing;
						}
						else if (this.codeLabelBoxAlign == POSITION_MIDDLE)							// if the labelbox align property is centered
						{
							return horizSpacing / 2;
						}
						else																// if the labelbox align property is aligned left
						{
							return 0;
						}
					}
				}
			}
			return 0;
		}
		/// <summary>
		/// Default index among the point codes, or -1 when there are none or no position matches.
		/// Thermometers swap Top and Bottom meanings when vertical. Middle gives ceil(n/2)-1, so 4
		/// points give 1, unlike getDefaultIndexForButton, which gives 2.
		/// </summary>
		internal int getDefaultIndex()
		{
			// work out where the index is
			int index = -1;
			if (this.pointCodes != null)
			{
				if (!this.codeDirectionReverse)
				{
					if ((this.defaultButtonPos == POSITION_LEFT) || (this.defaultButtonPos == POSITION_TOP && (!this.isVertical() || !this.isThermStyle) || (this.defaultButtonPos == POSITION_BOTTOM && this.isThermStyle)))
					{
						index = 0;
					}
					else if ((this.defaultButtonPos == POSITION_RIGHT) || (this.defaultButtonPos == POSITION_BOTTOM) || (this.isVertical() && this.isThermStyle && this.defaultButtonPos == POSITION_TOP))
					{
						index = (this.pointCodes.Count - 1);
					}
				}
				else	// if (this.codeDirectionReverse)
				{
					if ((this.defaultButtonPos == POSITION_LEFT) || (this.defaultButtonPos == POSITION_TOP && (!this.isVertical() || !this.isThermStyle)))
					{
						index = (this.pointCodes.Count - 1);
					}
					else if ((this.defaultButtonPos == POSITION_RIGHT) || (this.defaultButtonPos == POSITION_BOTTOM) || (this.isVertical() && this.isThermStyle && this.defaultButtonPos == POSITION_TOP))
					{
						index = 0;
					}
				}
				if (this.defaultButtonPos == POSITION_MIDDLE)
				{
					index = (int)Math.Ceiling((double)this.pointCodes.Count / 2) - 1;
				}
			}
			return index;
		}

		internal void setNoReplyBitmap()
		{
			if (this.pointCodes != null)
			{							
				int defaultImgIndex = this.getDefaultImgIndex(@global.prevFile.activeQuestion);
				this.pointCodes.setNoReplyBitmap(defaultImgIndex);		
			}
		}

		// prePublish results in determining all output image names, which need to be stored in globals.all_output_img_paths
		public void preparePublish(fileUtil fUtils, bool useLocalAbsPaths, string absImagePath, string relImagePath, string accessName, snapVariable svar, ref StringCollection pubImages )
		{
			// The first variable published with this style fixes savedImgVname for the shared
			// button file.
			this.vName = svar.vName;
			if (this.savedImgVname == null)
			{
				this.savedImgVname = svar.vName;
			}

			// Example: Q1 and Q3 both with 5 codes both map to "Q1", so both use sliderbar_Q1.png.
			int numCodes = svar.getNumCodes();
			if (savedVnamesByNumcodes[numCodes] == null)
			{
				savedVnamesByNumcodes[numCodes] = svar.vName;
			}

			this.currVariable = svar;
			// setNoReplyBitmap reads this global, so it is set before that call below.
			@global.prevFile.activeQuestion = svar;

			this.setNumTicksOnBar(false);

			if (!fUtils.checkDirExists(absImagePath))
			{
				fUtils.createDir(absImagePath);			// absImagePath is the output image path where output png's will be saved.
			}

			// A trailing slash is ensured before file names are appended.
			absImagePath = fUtils.checkAddSlash(absImagePath, false);
			if (this.barImage != null)
			{
				// With a tick image the bar is generated with ticks; without one the raw bar is
				// copied.
				if (this.tickImage != null)
				{
					this.putTicksOnBar(false);			// if the scale is overlayed onto the bar
				}
				else
				{
					this.barImageWithTicks = new Bitmap(this.barImage);		// if DEFAULT ticks used
				}

				// setBarColour runs putTicksOnBar again in publish mode, so a coloured bar is
				// regenerated even when no tick image is set.
				if (this.barColour != Color.Empty)
				{
					bool areAnyPixGrayscale = false;
					this.setBarColour(this.barColour, true, ref areAnyPixGrayscale);
				}
			}
			if (this.barImageWithTicks != null)
			{
				string imgOutPath = absImagePath + this.barImageName;				
                // Save errors are rethrown with the output path added to the message.
                try
                {
                    this.barImageWithTicks.Save(imgOutPath, System.Drawing.Imaging.ImageFormat.Png);
                }
                catch (Exception exc)
                {
                    Exception err = new Exception("Error saving bar image " + imgOutPath + ":\n" + exc.Message);
                    throw err;
                }
                pubImages.Add(absImagePath + this.barImageName);
			}

			if (! this.buttonColour.IsEmpty)
			{
				bool areAnyPixGrayscale = false;
				this.setButtonColour(this.buttonColour, true, ref areAnyPixGrayscale);
			}

			// Only the variable named by savedImgVname writes the button file; later variables
			// reuse it through buttonImageName. The tinted button is preferred over the plain one.
			if (this.colourisedButton != null && svar.vName == this.savedImgVname)
			{
				string imgOutPath = absImagePath + this.buttonImageName;
				try
				{
					this.colourisedButton.Save(imgOutPath, System.Drawing.Imaging.ImageFormat.Png);
				}
				catch (Exception exc)
				{
					Exception err = new Exception("Error saving button image " + imgOutPath + ":\n" + exc.Message);
					throw err;
				}
				pubImages.Add(absImagePath + this.buttonImageName);
			}
			else if (this.buttonImage != null && svar.vName == this.savedImgVname)
			{
				string imgOutPath = absImagePath + this.buttonImageName;
				try
				{
					this.buttonImage.Save(imgOutPath, System.Drawing.Imaging.ImageFormat.Png);
				}
				catch (Exception exc)
				{
					Exception err = new Exception("Error saving button image " + imgOutPath + ":\n" + exc.Message);
					throw err;
				}
				pubImages.Add(absImagePath + this.buttonImageName);
			}

			// The mapping and no-reply bitmap are set before the published file names are
			// collected.
			if (this.showCodeLabels)
			{
				// but labels as cut-'n-paste code into survey document - skip this section - unless style needs to be published.
				this.pointCodes.setDefaultMapping(currVariable);
				this.setNoReplyBitmap();
				if (this.pointCodes != null)
				{
					string noReplyPath = this.pointCodes.getNoReplyBitmapFileName(svar.vName);
					if (noReplyPath != null)
					{
						pubImages.Add(noReplyPath);
					}
					
					string codeImagePathSource = svar.vName;
					// Code images use the name recorded for this tick count, so variables with
					// equal counts share them.
					if (this.savedVnamesByNumcodes[numTicksOnBar] != null)
					{
						codeImagePathSource = this.savedVnamesByNumcodes[numTicksOnBar].ToString();
					}
						
					StringCollection codeBmps = this.pointCodes.checkCreateBitmaps(false, svar, this.numTicksOnBar, true, this.savedImgVname, codeImagePathSource);
					foreach(string codeBmp in codeBmps)
					{
						pubImages.Add(codeBmp);
					}
				} 
			}
		}

		/// <summary>
		/// Emits fixPng calls for the bar, button and no-reply element ids of this slider, then
		/// clears the objectsById entry for "&lt;vName&gt;_1". Example: id 3 gives 'bar_3' and
		/// 'button_3'.
		/// </summary>
		private string getFixPngLines()
		{
			string fixPng = "fixPng('bar_" + this.id.ToString() + "');";
			fixPng += "fixPng('button_" + this.id.ToString() + "');";										
			fixPng += "fixPng('" + styleCode.NR_IMAGEID_PREFIX + this.id.ToString() + "');";	
			fixPng += "if (typeof objectsById != 'undefined')objectsById['" + this.vName + "_1']=null;";
			return fixPng;
		}

		/// <summary>
		/// Publish mode: single response uses the code count, otherwise numPoints when positive,
		/// otherwise an existing count, with 10 when none is set. Preview mode starts from 0 and
		/// tries codes, then quantity points, then the point list. currVariable must be non-null.
		/// </summary>
		private void setNumTicksOnBar(bool isPreview)
		{
			if (! isPreview)
			{
				if (currVariable.isSingleResponse())
				{
					numTicksOnBar = currVariable.getNumCodes();
				}
				else if ( ! currVariable.isSingleResponse() && this.numPoints > 0)
				{
					numTicksOnBar = this.numPoints;
				}
				else if (numTicksOnBar == 0)
				{
					numTicksOnBar = 10;		// default if nothing set elsewhere
				}
			}
			else	// preview mode
			{
				numTicksOnBar = 0;
				if (currVariable.isSingleResponse() && currVariable != null && ! currVariable.isCodesEmpty())
				{
					numTicksOnBar = currVariable.getNumCodes();			// sliceAndDiceDataAndImages preview
				}
				else if (currVariable.isQuantityResponse() && this.numPoints > 0)
				{
					numTicksOnBar = this.numPoints;						// sliceAndDiceDataAndImages preview
				}
				else if (this.pointCodes != null)
				{
					numTicksOnBar = this.pointCodes.Count;				// loading from file - no var or quant set
				}
			}			
		}

		/// <summary>
		/// Sets the slider id, variable and name, rebuilds ticks and the no-reply image, then joins
		/// the constructor call, the HTML replacement, the PNG lines and the init call in that
		/// order.
		/// </summary>
		public string getVariableJavaScript(fileUtil fUtils, bool useLocalPaths, bool isPreview, snapVariable svar, int varNum)
		{
			this.id = varNum;
			this.currVariable = svar;
			this.vName = svar.vName;
		    this.putTicksOnBar(false);
		    this.setNoReplyBitmap();
			// The style is shared: a quantity question's own range (min and max differ) stands in
			// for the style's while its slider is written, and the points stay the style's, as
			// snapVariable.iniSlider gives a survey question its range.
			double styleMin = this.minValue, styleMax = this.maxValue;
			if (svar.isQuantityResponse() && svar.min != svar.max)
			{
				this.minValue = svar.min;
				this.maxValue = svar.max;
			}
			string iniSliders = this.getIniSlidersText(svar, false);
			// The style range is restored at once so later calls on this shared style see its own
			// values.
			this.minValue = styleMin;
			this.maxValue = styleMax;
			this.vName = svar.vName;
			string replaceHtmlLine = this.getReplaceHtmlLine(svar);
			string fixPng = this.getFixPngLines();
			string initVarLine = this.getInitVarLine();
			return iniSliders + replaceHtmlLine + fixPng + initVarLine;
		}
		
		private string getInitVarLine()
		{
			return "sbar_initSnapVar('" + this.vName + "');\r\n";
		}

		/// <summary>
		/// Returns null until images are set. The HTML uses single-quoted attributes, so it can sit
		/// inside the double-quoted argument written here.
		/// </summary>
		private string getReplaceHtmlLine(snapVariable svar)
		{
			if (this.isSet)
			{
				string html = this.getSliderHtml(svar, @global.relativeImgSubPath, false, null);
				string tmpStr = "\t" + @global.jsNames.replaceHtmlWithSliderName +  "(\"" + svar.vName + "_1\", \"" + html + "\");";
				return tmpStr;		
			}
			return null;
		}

		public string getVariableCodeArea(bool useLocalPaths, snapVariable svar, string imgSubPath)
		{		
			string javaScript = this.getSliderHtml(svar, imgSubPath, false, null);
			return javaScript;
		}

		public void setAnalysisData()
		{
		}

		public Bitmap getAnalysisBitmap()
		{
			return new Bitmap(0,0);
		}

		/// <summary>
		/// Empty alt texts are turned into null on both objects (changing them) so empty and
		/// missing compare equal. Then fields and the three images are compared; the point codes
		/// are compared only when both exist. A null argument gives false.
		/// </summary>
		public bool CompareStyle(sliderItem sItem)
		{
			bool AreSame = false;

			if (this.barAltText == "")
			{
				this.barAltText = null;
			}
			if (sItem != null && sItem.barAltText == "")
			{
				sItem.barAltText = null;
			}
			if (this.buttonAltText == "")
			{
				this.buttonAltText = null;
			}
			if (sItem != null && sItem.buttonAltText == "")
			{
				sItem.buttonAltText = null;
			}
				
			if (sItem != null &&
				this.barAltText == sItem.barAltText &&
				this.barColour == sItem.barColour &&
				this.barHeight == sItem.barHeight &&
				this.barAltText == sItem.barAltText &&
				this.barLeft == sItem.barLeft &&
				this.barStretchMethod == sItem.barStretchMethod &&
				this.barTop == sItem.barTop &&
				this.barWidth == sItem.barWidth &&
				this.buttonAltText == sItem.buttonAltText &&
				this.buttonColour == sItem.buttonColour &&
				this.buttonHeight == sItem.buttonHeight &&
				this.buttonLeft == sItem.buttonLeft &&
				this.buttonTop == sItem.buttonTop &&
				this.buttonWidth == sItem.buttonWidth &&
				this.codeDirection == sItem.codeDirection && 
				this.codeDirectionReverse == sItem.codeDirectionReverse &&
				this.codeLabelBoxAlign == sItem.codeLabelBoxAlign && 
				this.codeLabelBoxHeight == sItem.codeLabelBoxHeight && 
				this.codeLabelBoxWidth == sItem.codeLabelBoxWidth && 
				this.codeLabelPosition == sItem.codeLabelPosition && 
				this.codeLabelTabPercent == sItem.codeLabelTabPercent && 
				this.decimalPlaces == sItem.decimalPlaces && 
				this.defaultButtonPos == sItem.defaultButtonPos && 
				this.defaultPos == sItem.defaultPos && 
				this.defaultValue == sItem.defaultValue && 
				this.excludeEndTicks == sItem.excludeEndTicks && 
				this.imgOffset == sItem.imgOffset && 
				this.isSet == sItem.isSet && 
				this.isThermStyle == sItem.isThermStyle && 
				this.maxValue == sItem.maxValue && 
				this.mercuryBaseOffset == sItem.mercuryBaseOffset && 
				this.minValue == sItem.minValue && 
				this.numPoints == sItem.numPoints && 
				this.scaleOffsetEnd_UI == sItem.scaleOffsetEnd_UI && 
				this.scaleOffsetStart_UI == sItem.scaleOffsetStart_UI && 
				this.showCodeLabels == sItem.showCodeLabels && 
				this.styleColour == sItem.styleColour && 
				this.tickEndPosition == sItem.tickEndPosition && 
				this.tickPerpendOffset == sItem.tickPerpendOffset && 
				this.tickSize == sItem.tickSize && 
				this.tickStartPosition == sItem.tickStartPosition && 
				this.useStops == sItem.useStops &&
				imageUtils.CompareBitmaps(this.tickImage, sItem.tickImage) &&
				imageUtils.CompareBitmaps(this.buttonImage, sItem.buttonImage) &&
				imageUtils.CompareBitmaps(this.barImage, sItem.barImage))
			{
				if (this.pointCodes != null && sItem.pointCodes != null)
				{
					AreSame = this.pointCodes.CompareStyle(sItem.pointCodes);
				}
				else
				{
					AreSame = true;
				}
			}
			return AreSame;
		}

		/// <summary>
		/// Checks settings in a fixed order and names the first that differs. Example: styles
		/// differing only in bar width give "bar width". Colours, images, value range and point
		/// codes are not compared.
		/// </summary>
		internal bool isCompatWith(sliderItem sItem, ref string whichSetting)
		{
			stringUtils sUtils = new stringUtils();
			if (this.isThermStyle != sItem.isThermStyle)
			{
				whichSetting = "thermometer style";
				return false;
			}
			if (! sUtils.compare(this.barImagePath, sItem.barImagePath))
			{
				whichSetting = "bar picture path";
				return false;
			}
			if (this.barHeight != sItem.barHeight)
			{
				whichSetting = "bar height";
				return false;
			}
			if (this.barLeft != sItem.barLeft)
			{
				whichSetting = "bar horizontal offset";
				return false;
			}
			if (this.barTop != sItem.barTop)
			{
				whichSetting = "bar vertical offset";
				return false;
			}
			if (this.barWidth != sItem.barWidth)
			{
				whichSetting = "bar width";
				return false;
			}
			if (! sUtils.compare(this.barAltText, sItem.barAltText))
			{
				whichSetting = "bar alt text";
				return false;
			}
			if (! sUtils.compare(this.buttonImagePath, sItem.buttonImagePath))
			{
				whichSetting = "slider picture path";
				return false;
			}
			if (this.buttonHeight != sItem.buttonHeight)
			{
				whichSetting = "slider height";
				return false;
			}
			if (this.buttonLeft != sItem.buttonLeft)
			{
				whichSetting = "slider horizontal offset";
				return false;
			}
			if (this.buttonTop != sItem.buttonTop)
			{
				whichSetting = "slider vertical offset";
				return false;
			}
			if (this.buttonWidth != sItem.buttonWidth)
			{
				whichSetting = "slider width";
				return false;
			}
			if (! sUtils.compare(this.buttonAltText, sItem.buttonAltText))
			{
				whichSetting = "slider alt text";
				return false;
			}
			if (! sUtils.compare(this.codeDirection, sItem.codeDirection))
			{
				whichSetting = "code direction";
				return false;
			}
			if (! sUtils.compare(this.codeLabelBoxAlign, sItem.codeLabelBoxAlign))
			{
				whichSetting = "code box alignment";
				return false;
			}
			if (this.codeLabelBoxHeight != sItem.codeLabelBoxHeight)
			{
				whichSetting = "code box height";
				return false;
			}
			if (this.codeLabelBoxWidth != sItem.codeLabelBoxWidth)
			{
				whichSetting = "code box width";
				return false;
			}
			if (! sUtils.compare(this.codeLabelPosition, sItem.codeLabelPosition))
			{
				whichSetting = "code position";
				return false;
			}
			if (this.codeLabelTabPercent != sItem.codeLabelTabPercent)
			{
				whichSetting = "code box tab percentage";
				return false;
			}
			if (this.decimalPlaces != sItem.decimalPlaces)
			{
				whichSetting = "decimal places";
				return false;
			}
			if (! sUtils.compare(this.defaultButtonPos, sItem.defaultButtonPos))
			{
				whichSetting = "default slider position";
				return false;
			}
			if (this.defaultValue != sItem.defaultValue)
			{
				whichSetting = "default code value";
				return false;
			}
			if (this.scaleOffsetEnd_UI != sItem.scaleOffsetEnd_UI)
			{
				whichSetting = "scale end offset";
				return false;
			}
			if (this.scaleOffsetStart_UI != sItem.scaleOffsetStart_UI)
			{
				whichSetting = "scale start offset";
				return false;
			}
			if (this.showCodeLabels != sItem.showCodeLabels)
			{
				whichSetting = "show code labels / code box";
				return false;
			}
			if (this.useStops != sItem.useStops)
			{
				whichSetting = "use stops";
				return false;
			}
			return true;
		}

		/// <summary>
		/// Example: a horizontal bar with stops and labels gives "Horiz_Bar_Calib_Labels" plus the
		/// configured extension.
		/// </summary>
		internal string getStyleFileName()
		{
			string fileName = null;
			if (this.isVertical())
			{
				fileName = "Vert_";
			}
			else
			{
				fileName = "Horiz_";
			}
			if (this.isThermStyle)
			{
				fileName += "Therm_";
			}
			else
			{
				fileName += "Bar_";
			}
			if (this.useStops)
			{
				fileName += "Calib_";
			}
			else
			{
				fileName += "Contin_";
			}
			if (this.showCodeLabels)
			{
				fileName += "Labels";
			}
			else
			{
				fileName += "NoLabels";
			}
            fileName += @global.appSett.style_settings_file_extension;
			return fileName;
		}

		/// <summary>
		/// Applies one colour to bar, button and point bitmaps; the grayscale flag is ORed across
		/// bar, button and points.
		/// </summary>
		internal void setStyleColour(Color col, bool isPublishing, ref bool areAnyPixGrayscale)
		{
			this.styleColour = col;
			this.setBarColour(col, isPublishing, ref areAnyPixGrayscale);		//colourise bar and ticks - a copy of the bar which will be used to create analysis images
			bool isButtonGray = false;
			this.setButtonColour(col, isPublishing, ref isButtonGray);
			areAnyPixGrayscale |= isButtonGray;

			if (this.pointCodes != null)
			{
				this.pointCodes.setBitmapColour(col, ref areAnyPixGrayscale);
            }
		}
		
		/// <summary>
		/// Bitmaps and point codes are copied through their own Clone or clone; fields not assigned
		/// here, such as currVariable, savedImgVname and savedVnamesByNumcodes, keep the fresh
		/// object's initial values.
		/// </summary>
		internal sliderItem clone()
		{
			sliderItem newSlider = new sliderItem();
			newSlider.barAltText = this.barAltText;
			newSlider.barColour = this.barColour;
			newSlider.barHeight = this.barHeight;
			if (this.barImage != null)
			{
				newSlider.barImage = (Bitmap)this.barImage.Clone();
			}
			newSlider.m_barImagePath = this.m_barImagePath;
			if (m_barImageWithTicks != null)
			{
				newSlider.m_barImageWithTicks = (Bitmap)this.m_barImageWithTicks.Clone();
			}
			if (this.buttonImage != null)
			{
				newSlider.buttonImage = (Bitmap)this.buttonImage.Clone();
			}
			newSlider.barLeft = this.barLeft;
			newSlider.barStretchMethod = this.barStretchMethod;
			newSlider.barTop = this.barTop;
			newSlider.barWidth = this.barWidth;
			newSlider.buttonAltText = this.buttonAltText;
			newSlider.buttonColour = this.buttonColour;
			newSlider.buttonHeight = this.buttonHeight;
			newSlider.buttonImagePath = this.buttonImagePath;
			newSlider.buttonLeft = this.buttonLeft;
			newSlider.buttonTop = this.buttonTop;
			newSlider.buttonWidth = this.buttonWidth;
			newSlider.codeDirection = this.codeDirection;
			newSlider.codeDirectionReverse = this.codeDirectionReverse;
			newSlider.codeLabelArrayIndex = this.codeLabelArrayIndex;
			newSlider.codeLabelArrayStr = this.codeLabelArrayStr;
			newSlider.codeLabelBoxAlign = this.codeLabelBoxAlign;
			newSlider.codeLabelBoxHeight = this.codeLabelBoxHeight;
			newSlider.codeLabelBoxWidth = this.codeLabelBoxWidth;
			newSlider.codeLabelPosition = this.codeLabelPosition;
			newSlider.codeLabelTabPercent = this.codeLabelTabPercent;
			if (this.colourisedButton != null)
			{
				newSlider.colourisedButton = (Bitmap)this.colourisedButton.Clone();
			}
			newSlider.decimalPlaces = this.decimalPlaces;
			newSlider.defaultButtonPos = this.defaultButtonPos;
			newSlider.defaultPos = this.defaultPos;
			newSlider.defaultValue = this.defaultValue;
			newSlider.excludeEndTicks = this.excludeEndTicks;
			newSlider.id = this.id;
			newSlider.imgOffset = this.imgOffset;
			newSlider.iniSlidersTab = this.iniSlidersTab;
			newSlider.isResultsMode = this.isResultsMode;
			newSlider.isSet = this.isSet;
			newSlider.isThermStyle = this.isThermStyle;
			newSlider.linkVarName = this.linkVarName;
			newSlider.m_buttonImagePath = this.m_buttonImagePath;
			newSlider.m_tickEndPosition = this.m_tickEndPosition;
			newSlider.m_tickImageFilePath = this.m_tickImageFilePath;
			newSlider.m_tickPerpendOffset = this.m_tickPerpendOffset;
			newSlider.m_tickStartPosition = this.m_tickStartPosition;
			newSlider.maxValue = this.maxValue;
			newSlider.mercuryBaseOffset = this.mercuryBaseOffset;
			newSlider.minValue = this.minValue;
			newSlider.numPoints = this.numPoints;
			newSlider.numTicksOnBar = this.numTicksOnBar;
			if (this.pointCodes != null)
			{
				newSlider.pointCodes = this.pointCodes.clone();
			}
			if (this.previewBitmap != null)
			{
				newSlider.previewBitmap = (Bitmap)this.previewBitmap.Clone();
			}
			newSlider.scaleOffsetEnd_UI = this.scaleOffsetEnd_UI;
			newSlider.scaleOffsetStart_UI = this.scaleOffsetStart_UI;
			newSlider.settingsFilePath = this.settingsFilePath;
			newSlider.showCodeLabels = this.showCodeLabels;
			newSlider.styleColour = this.styleColour;
			newSlider.styleStr = this.styleStr;
			if (this.tickImage != null)
			{
				newSlider.tickImage = (Bitmap)this.tickImage.Clone();
			}
			newSlider.tickSize = this.tickSize;
			newSlider.vName = this.vName;
			newSlider.useStops = this.useStops;
			if (this.version != null)
			{
				newSlider.version = new Version(this.version.Major, this.version.Minor, this.version.Build, this.version.Revision);
			}
			return newSlider;
		}

		/// <summary>
		/// The copy shares every reference field (bitmaps, point codes, hash table) with this
		/// object.
		/// </summary>
		internal sliderItem getShallowCopy()
		{
			return (sliderItem)this.MemberwiseClone();
		}

		/// <summary>
		/// Start of the scale in JavaScript coordinates. Horizontal example: barLeft 0, start
		/// offset 10, button 20 gives -9. Thermometers use the start offset alone.
		/// </summary>
		internal int getScaleStart()
		{
			int scaleStart = 0;
			if (this.isThermStyle)
			{
				scaleStart = this.scaleOffsetStart_UI;
			}
			else if (this.isVertical())
			{
				scaleStart = (-barHeight + barTop) + scaleOffsetStart_UI + 1;
			}
			else 
			{
				scaleStart = (barLeft + scaleOffsetStart_UI) - buttonWidth + 1;
			}
			return scaleStart;
		}

		internal int getBaseOffsetUi()
		{
			int baseOffset;
			if (this.isVertical())
			{
				baseOffset = this.mercuryBaseOffset * -1;
			}
			else
			{
				baseOffset = this.mercuryBaseOffset;
			}
			return baseOffset;
		}

		/// <summary>
		/// End of the scale. Horizontal example: barWidth 200, barLeft 0, end offset -10, button 20
		/// gives 170, so getScaleLen gives 170 - (-9) + 1 = 180.
		/// </summary>
		internal int getScaleEnd()
		{
			int scaleEnd = 0;
			if (this.isThermStyle)
			{
				scaleEnd = this.scaleOffsetEnd_UI;
			}
			else if (this.isVertical())
			{
				scaleEnd = (scaleOffsetEnd_UI - barTop );
			}
			else 
			{
				scaleEnd = barWidth + (barLeft + scaleOffsetEnd_UI) - buttonWidth;
			}
			return scaleEnd;
		}

		internal string getIniSlidersText_ScaleStart()
		{
			string returnStr = null;
			returnStr = this.iniSlidersTab + "slider.scaleStart = " + this.getScaleStart().ToString(NumberFormatInfo.InvariantInfo) + ";";
			return returnStr;
		}

		internal string getIniSlidersText_imgOffset_OLD()
		{
			// this needs to be set empirically - old and unclear
			if (this.isThermStyle)
			{
				return this.iniSlidersTab + "slider.imgOffset = 0;";
			}
			else if (this.isVertical())
            {
				double dbltmp = buttonHeight;
				dbltmp /= 2;
				return this.iniSlidersTab + "slider.imgOffset = " + dbltmp.ToString(NumberFormatInfo.InvariantInfo) + ";";
			}
			else
			{
				double dbltmp = buttonWidth;
				dbltmp /= 2;
				return this.iniSlidersTab + "slider.imgOffset = " + dbltmp.ToString(NumberFormatInfo.InvariantInfo) + ";";
			}
		}

		/// <summary>
		/// Half the button length along the axis, or 0 for thermometers, formatted with the
		/// invariant culture so a 15-pixel button gives "7.5" and not "7,5".
		/// </summary>
		internal string getIniSlidersText_imgOffset()
		{
			// this needs to be set empirically - old and unclear

			float imgOffset = 0;
			if (this.isThermStyle)
			{
				imgOffset = 0;
			}
			else if (this.isVertical())
			{
				imgOffset = buttonHeight / 2f;
			}
			else
			{
				imgOffset = buttonWidth  / 2f;
			}
            string decSepCorrectNumStr = imgOffset.ToString(NumberFormatInfo.InvariantInfo);        // force decimal point separator
			return decSepCorrectNumStr;
		}


		internal string getIniSlidersText_pageNumber(snapVariable qu)
		{
			return this.iniSlidersTab + "slider.pageNumber = " + qu.pageNumber.ToString(NumberFormatInfo.InvariantInfo) + ";";
		}

		internal void setCodeDirectionBool()
		{
			if (this.codeDirection == DIRECTION_DESCENDING || this.codeDirection == DIRECTION_RIGHT_TO_LEFT)
			{
				this.codeDirectionReverse = true;
			}
			else
			{
				this.codeDirectionReverse = false;
			}
		}

		/// <summary>
		/// Restores layout and behaviour settings to defaults; images, value range, point codes,
		/// colours and code box size are left as they are.
		/// </summary>
		internal void reset()
		{
			this.barAltText = null;
			this.barHeight = 0;
			this.barImagePath = null;
			this.barLeft = 0;
			this.barTop = 0;
			this.barWidth = 0;
			this.buttonAltText = null;
			this.buttonHeight = 0;
			this.buttonImagePath = null;
			this.buttonLeft = 0;
			this.buttonTop = 0;
			this.buttonWidth = 0;
			this.codeDirection = null;
			this.codeDirectionReverse = false;
			this.codeLabelArrayIndex = 0;
			this.codeLabelBoxAlign = POSITION_MIDDLE;
			this.codeLabelTabPercent = sliderItem.DEFAULT_CODE_LABEL_TAB;
			this.decimalPlaces = 0;
			this.defaultButtonPos = POSITION_MIDDLE;
			this.defaultPos = 0;
			this.defaultValue = 5;
			this.imgOffset = 0;
			this.isSet = false;
			this.isThermStyle = false;
			this.mercuryBaseOffset = 0;
			this.scaleOffsetEnd_UI = 0;
			this.scaleOffsetStart_UI = 0;
			this.styleStr = null;
			this.showCodeLabels = true;
			this.useStops = true;
		}

		/// <summary>
		/// Scans each code's HTML for its first img tag and takes the largest width and height
		/// attributes; only codes with both attributes count. Example: images 40x20 and 60x15 give
		/// a 60x20 box. A box size is changed only when the found value is above 0.
		/// </summary>
		internal void setCodeLabelBoxDims(snapVariable qu)
		{
			if (qu.codes != null && ! qu.isCodesEmpty())
			{
				int maxWidth = 0;
				int maxHeight = 0;
				for (int i = 0; i < qu.getNumCodes(); i++)
				{
					stringUtils sUtils = new stringUtils();
					object obj = qu.codes.GetByIndex(i);
					if (obj != null)
					{
						string codeHtml = obj.ToString();
						string imgTag = sUtils.getHtmlTag(codeHtml, 0, "<img", ">");
						if (imgTag != null && imgTag != string.Empty)
						{
							string width = sUtils.getTagPropertyValue(imgTag, "width");
							string height = sUtils.getTagPropertyValue(imgTag, "height");
							if (width != null && width != string.Empty && height != null && height != string.Empty)
							{
								int w = convert.stringToInt(width);
								int h = convert.stringToInt(height);
								if (w > maxWidth)
								{
									maxWidth = w;
								}
								if (h > maxHeight)
								{
									maxHeight = h;
								}
							}
						}
					}
				}
				if (maxWidth > 0)
				{
					this.codeLabelBoxWidth = maxWidth;
				}
				if (maxHeight > 0)
				{
					this.codeLabelBoxHeight = maxHeight;
				}
			}
		}

		/// <summary>
		/// The value is rounded to the current decimalPlaces; changing decimalPlaces later does not
		/// round it again.
		/// </summary>
		internal void setMaxValue(string strVal)
		{
				double tmpDouble = convert.stringToDouble(strVal);
				this.maxValue = Math.Round(tmpDouble, this.decimalPlaces);
		}

		internal void setMinValue(string strVal)
		{
				double tmpDouble = convert.stringToDouble(strVal);
				this.minValue = Math.Round(tmpDouble, this.decimalPlaces);
		}

		/// <summary>
		/// Inclusive integer count; Convert.ToInt32 rounds halves to even, so min 1, max 10 gives
		/// 10, while min 0.5, max 2.5 gives 0 and 2, so 3.
		/// </summary>
		internal void setNumPoints()
		{
			this.numPoints = (Convert.ToInt32(this.maxValue) - Convert.ToInt32(this.minValue)) + 1;
		}

		/// <summary>
		/// Pixel start position of the button for the JavaScript slider, per default position and
		/// orientation; unknown positions give 0.
		/// </summary>
		internal int getDefaultButtonPos()
		{
			if (this.defaultButtonPos == POSITION_LEFT || this.defaultButtonPos == POSITION_TOP)
			{
				if (this.isVertical())
				{
					return (-this.barHeight + (-this.buttonHeight/2) + this.buttonTop - this.scaleOffsetStart_UI);
				}
				else
				{
					return ((-this.buttonWidth/2) + this.buttonLeft + this.scaleOffsetStart_UI );
				}
			}
			else if (this.defaultButtonPos == POSITION_MIDDLE)
			{
				double calibZeroEnd = -this.scaleOffsetStart_UI / 2;						// offset beyond end of bar to place button left end - divided by two to account for calibrated scale.
				double calibZeroStart = -this.scaleOffsetEnd_UI / 2;						// offset beyond end of bar to place button left end - divided by two to account for calibrated scale.
				// The halves above use integer division before conversion, so a start offset of 5
				// contributes -2.
				int calibZeroPointOffset = Convert.ToInt32(Math.Round(calibZeroEnd) + Math.Round(calibZeroStart));
				int pos = 0;
				// Even example: scale 180 with 10 points gives 18 per point times 4 = 72; with
				// scaleStart -9 this is -10, and a horizontal unreversed 20-pixel button adds 21
				// for 83. Reversed uses 18 times 6 = 108.
				if (this.numPoints > 0  && this.numPoints % 2 == 0)
				{
					// then even number of ticks, the button position is in the wrong place, so centre it so it'll snap into the exact center
					double dbl = Convert.ToDouble(this.getScaleLen());
					double dbl2 = Convert.ToDouble(this.numPoints);
					double dbl3 = Convert.ToDouble(this.numPoints / 2);
					double posDbl = dbl / dbl2 * (dbl3 - 1);
					if (this.codeDirectionReverse)
					{
						posDbl = Convert.ToDouble(this.getScaleLen()) / Convert.ToDouble(this.numPoints) * (this.numPoints / 2 + 1);
					}

					pos = this.getScaleStart() + Convert.ToInt32(Math.Floor(posDbl)) -1;
					if (! this.isVertical() && ! this.codeDirectionReverse)
					{
						pos += this.buttonWidth + 1;
					}
					else if (this.isVertical() && this.codeDirectionReverse)
					{
						pos -= this.buttonHeight - 3;
					}


				}
				else if (this.isVertical())							// then odd number of ticks, butotn is in the exact center
				{					
					pos = (-this.barHeight/2) + (-this.buttonHeight/2) + this.buttonTop  + calibZeroPointOffset;
				}
				else
				{					
					pos = (this.barWidth/2) + (-this.buttonWidth/2) + this.buttonLeft  + calibZeroPointOffset;
				}
				return pos;
			}
			else if (this.defaultButtonPos == POSITION_RIGHT || this.defaultButtonPos == POSITION_BOTTOM)
			{
				if (this.isVertical())
				{
					return ((-this.buttonHeight/2) + this.buttonTop - this.scaleOffsetEnd_UI);
				}
				else
				{
					return (this.barWidth + (-this.buttonWidth/2) + this.buttonLeft + this.scaleOffsetEnd_UI);
				}
			}
			return 0;
		}

		/// <summary>
		/// Each of these helpers emits one "slider.&lt;name&gt; = value;" line prefixed by
		/// iniSlidersTab.
		/// </summary>
		internal string getIniSlidersText_defaultPos()
		{
			return this.iniSlidersTab + "slider.defaultPos = " + this.getDefaultButtonPos().ToString() + ";";
		}
		internal string getIniSlidersText_isQuantity(snapVariable qu)
		{
			return this.iniSlidersTab + "slider.isQuantity = " + qu.isQuantityResponse().ToString().ToLower() + ";";
		}
		internal string getIniSlidersText_codeDirReverse()
		{
			return this.iniSlidersTab + "slider.codeDirReverse = " + this.codeDirectionReverse.ToString().ToLower() + ";";
		}
		internal string getIniSlidersText_mercuryBaseOffset()
		{
			return this.iniSlidersTab + "slider.mercuryBaseOffset = " + this.mercuryBaseOffset.ToString().ToLower() + ";";
		}
		internal string getIniSlidersText_ScaleEnd()
		{
			return this.iniSlidersTab + "slider.scaleEnd = " + this.getScaleEnd().ToString() + ";";
		}

		/// <summary>
		/// Replaces the images directory in a path with the configured tag so saved styles do not
		/// carry machine-specific folders; getAbsPath and loadStrAndReplacePathTag turn the tag
		/// back.
		/// </summary>
		internal string setImageFolderTagInPath(string filePath)
		{
			string returnStr = this.sUtils.replace(false, filePath, @global.appSett.imagesDirectory, @global.appSett.imagesDirTag);
			return returnStr;
		}

		/// <summary>
		/// Settings block between the start and end markers. styleOnly leaves out the serialized
		/// slider and the box size and value range lines. styleStr is recomputed from the bar path
		/// just before it is written.
		/// </summary>
		internal StringCollection getSaveFileLines(bool styleOnly)
		{
			StringCollection strCol = new StringCollection();
			strCol.Add(START_SLIDER_SETTINGS);
			if (! styleOnly)
			{
				// The whole slider as a style file holds it (points, pictures, colours), ahead of
				// the settings read from the lines below.
				strCol.Add("sliderData=" + Convert.ToBase64String(@global.serialiseSlider(@global.version, this)));
			}
			strCol.Add("barAltText=" + this.barAltText);
			strCol.Add("barHeight=" + this.barHeight.ToString());
			strCol.Add("barImagePath=" + setImageFolderTagInPath(this.barImagePath));		// replace base path with placeholder for styles directoory
			strCol.Add("barLeft=" + this.barLeft.ToString());
			strCol.Add("barTop=" + this.barTop.ToString());
			strCol.Add("barWidth=" + this.barWidth.ToString());
			strCol.Add("buttonAltText=" + this.buttonAltText);
			strCol.Add("buttonHeight=" + this.buttonHeight.ToString());
			strCol.Add("buttonImagePath=" + setImageFolderTagInPath(this.buttonImagePath));// replace base path with placeholder for styles directoory
			strCol.Add("buttonLeft=" + this.buttonLeft.ToString());
			strCol.Add("buttonTop=" + this.buttonTop.ToString());
			strCol.Add("buttonWidth=" + this.buttonWidth.ToString());
			strCol.Add("codeDirection=" + this.codeDirection);
			strCol.Add("codeDirectionReverse=" + this.codeDirectionReverse.ToString());
			strCol.Add("codeLabelBoxAlign=" + this.codeLabelBoxAlign);
			strCol.Add("codeLabelPosition=" + this.codeLabelPosition);				// left or right, equiv vertical...
			strCol.Add("codeLabelTabPercent=" + this.codeLabelTabPercent.ToString());
			strCol.Add("decimalPlaces=" + this.decimalPlaces.ToString());
			strCol.Add("defaultButtonPos=" + this.defaultButtonPos);
			strCol.Add("isThermStyle=" + this.isThermStyle);
			strCol.Add("isSet=" + this.isSet.ToString());
			strCol.Add("mercuryBaseOffset=" + this.mercuryBaseOffset.ToString());

			if (! styleOnly)
			{
				strCol.Add("codeLabelBoxHeight=" + this.codeLabelBoxHeight.ToString());
				strCol.Add("codeLabelBoxWidth=" + this.codeLabelBoxWidth.ToString());
				strCol.Add("maxValue=" + this.maxValue.ToString(NumberFormatInfo.InvariantInfo));
				strCol.Add("minValue=" + this.minValue.ToString(NumberFormatInfo.InvariantInfo));
				strCol.Add("numPoints=" + this.numPoints.ToString());
			}
			strCol.Add("scaleOffsetEnd_UI=" + this.scaleOffsetEnd_UI.ToString());
			strCol.Add("scaleOffsetStart_UI=" + this.scaleOffsetStart_UI.ToString());
			strCol.Add("showCodeLabels=" + this.showCodeLabels.ToString());
			setStyleStr();
			strCol.Add("styleStr=" + this.styleStr);
			strCol.Add("useStops=" + this.useStops.ToString());
			strCol.Add(END_SLIDER_SETTINGS);
			return strCol;
		}
		/// <summary>
		/// Tests the bar path against each marker in order and takes the first match (Black, Grey,
		/// Gloss, Therm, Fader); no match clears styleStr.
		/// </summary>
		internal void setStyleStr()
		{
            string skinsDir = @global.appSett.imagesDirectory;
			if (this.sUtils.instrAll(this.barImagePath, true, skinsDir, "_Black"))
			{
				this.styleStr = "Black";
			}
			else if (this.sUtils.instrAll(this.barImagePath, true, skinsDir, "_Grey"))
			{
				this.styleStr = "Grey";
			}

			else if (this.sUtils.instrAll(this.barImagePath, true, skinsDir, "_Gloss"))
			{
				this.styleStr = "Gloss";
			}

			else if (this.sUtils.instrAll(this.barImagePath, true, skinsDir, "_Therm"))
			{
				this.styleStr = "Therm";
			}

			else if (this.sUtils.instrAll(this.barImagePath, true, skinsDir, "_Fader"))
			{
				this.styleStr = "Fader";
			}
			else
			{
				this.styleStr = null;
			}
		}

		// returns true is style is enough to create the slider, otherwise false
		internal bool getIsReady()
		{
			// Paths that are empty or only whitespace count as missing.
			if (this.barImagePath != null && this.barImagePath.Trim() != "" && this.buttonImagePath != null && this.buttonImagePath.Trim() != "")
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		internal void setIsSet()
		{
			if (this.barImage != null || this.buttonImage != null)
			{
				this.isSet = true;
			}
			else
			{
				this.isSet = false;
			}
		}

		/// <summary>
		/// Empty or null text becomes the JavaScript literal null.
		/// </summary>
		internal string getStringOrNull(string str)
		{
			if (str == null || str.Length == 0)
			{
				return "null";
			}
			else
			{
				return str;
			}
		}

		internal void setCodeLabelArrayStr(snapVariable qu)
		{
			this.codeLabelArrayStr = this.getIniSlidersText_codeLabels(qu, qu.slider.pointCodes, true, false, false);
		}

		/// <summary>
		/// Builds the JavaScript "new &lt;slider&gt;(...)" call; the argument order must match the
		/// script's constructor. Single response passes 1 and the code count twice, quantities pass
		/// min, max and numPoints, then stops, orientation, name, default, decimals, scale ends,
		/// page, direction and label data follow.
		/// </summary>
		internal string getIniSlidersText(snapVariable qu, bool isPreview)
		{
            bool addImgSubPaths = isPreview;
            bool removeMsfTags = isPreview;

            string iniSliderStr = null;		// adding a tab to this function for consistency with the other getIniSlidersText variation
			iniSliderStr = "new " + @global.jsNames.sliderItemFunctionName + "(";
			if (qu.isSingleResponse())
			{
				iniSliderStr += "1,";
				if (qu.codes != null && ! qu.isCodesEmpty())
				{
					int numCodes = qu.getNumCodes();
					// A single code is written as 2 so the slider still has two ends.
					if (numCodes == 1)
					{
						numCodes = 2;
					}
					iniSliderStr += numCodes.ToString() + ",";	// min
					iniSliderStr += numCodes.ToString() + ",";	// max
				}
				else if (this.pointCodes != null)
				{
					iniSliderStr += this.pointCodes.Count.ToString() + ",";		// min
					iniSliderStr += this.pointCodes.Count.ToString() + ",";		// max
				}
			}
			else
			{
				iniSliderStr += this.minValue.ToString(NumberFormatInfo.InvariantInfo) + ",";
				iniSliderStr += this.maxValue.ToString(NumberFormatInfo.InvariantInfo) + ",";
				iniSliderStr += this.numPoints.ToString() + ",";
			}
			iniSliderStr += this.useStops.ToString().ToLower() + ",";
			iniSliderStr += this.isVertical().ToString().ToLower() + ",";
			iniSliderStr += "\"" + qu.vName + "\",";
			
			// Stores the rounded default as a side effect, which CompareStyle and isCompatWith
			// then see.
			this.defaultValue = Convert.ToInt32(getDefaultValue(qu));
			iniSliderStr += this.getStringOrNull(defaultValue.ToString()) + ",";
			iniSliderStr += this.decimalPlaces.ToString() + ",";

			int scaleStartWithCalibPointAdj = this.getScaleStart();
			iniSliderStr += scaleStartWithCalibPointAdj.ToString() + ",";

            int scaleEndCalibPonitAdj = this.getScaleEnd() + this.thermBarlenChange;
			iniSliderStr += scaleEndCalibPonitAdj + ",";

			iniSliderStr += qu.pageNumber.ToString() + ",";
			// Direction written to the script is the style direction flipped once for a reversed
			// point mapping; vertical thermometers flip the mapping first. Example: reversed
			// direction with reversed mapping gives false.
			bool isCodeMappingReversed = false;
			if (this.pointCodes != null)
			{
				isCodeMappingReversed = this.pointCodes.isCodeMappingReversed();
				if (this.isThermStyle & this.isVertical())
				{
					isCodeMappingReversed = ! isCodeMappingReversed;
				}
			}
			bool isDirectionReversed = this.codeDirectionReverse;
			if (isCodeMappingReversed)
			{
				isDirectionReversed = ! isDirectionReversed;
			}
			iniSliderStr += isDirectionReversed.ToString().ToLower() + ",";
			iniSliderStr += qu.isQuantityResponse().ToString().ToLower() + ",";
			iniSliderStr += "0,";

			// Previews embed the label array inline; published pages refer to the global labels
			// array at codeLabelArrayIndex.
			if (this.showCodeLabels)
			{
				if (isPreview)
				{
					if (qu.slider != null)
					{
						iniSliderStr += this.getIniSlidersText_codeLabels(qu, qu.slider.pointCodes, addImgSubPaths, removeMsfTags, isPreview) + ",";
					}
				}
				else
				{
					iniSliderStr += @global.jsNames.cLabelsName + "[" + qu.codeLabelArrayIndex.ToString() + "],";
				}
			}
			else
			{
				iniSliderStr += "null,";
			}

			iniSliderStr += this.isThermStyle.ToString().ToLower() + ",";
			iniSliderStr += this.mercuryBaseOffset.ToString() + ",";
			iniSliderStr += this.getIniSlidersText_imgOffset() + ",";
			iniSliderStr += this.getDefaultPointHtml(qu, isPreview);
			iniSliderStr += ");";
			return iniSliderStr;
		}

		internal string getIniSlidersText_min()
		{
			return this.iniSlidersTab + "slider.min = " + this.minValue.ToString(NumberFormatInfo.InvariantInfo) + ";";
		}

		internal string getIniSlidersText_max()
		{
			return this.iniSlidersTab + "slider.max = " + this.maxValue.ToString(NumberFormatInfo.InvariantInfo) + ";";
		}

		internal string getIniSlidersText_numPoints()
		{
			return this.iniSlidersTab + "slider.numPoints = " + this.numPoints.ToString() + ";";
		}

		internal string getIniSlidersText_decPlaces()
		{
			return this.iniSlidersTab + "slider.decPlaces = " + this.decimalPlaces.ToString() + ";";
		}

		internal string getIniSlidersText_useStops()
		{
			return this.iniSlidersTab + "slider.useStops = " + this.useStops.ToString().ToLower() + ";";
		}

		internal string getIniSlidersText_isVertical()
		{
			return this.iniSlidersTab + "slider.isVertical = " + this.isVertical().ToString().ToLower() + ";";
		}

		internal string getIniSlidersText_vName(string vName)
		{
			if (vName != null && vName.Trim() != "")
			{
				return this.iniSlidersTab + "slider.vName = \"" + vName.ToString() + "\";";

			}
			return null;
		}

		internal string getIniSlidersText_pos()
		{
			return this.iniSlidersTab + "slider.pos = " + this.getDefaultButtonPos().ToString() + ";";
		}

		/// <summary>
		/// Builds a JavaScript array literal with one HTML string per point, for example new
		/// Array("a", "b"). Points with no mapped code are skipped when the variable has codes.
		/// Returns "''" when nothing is built.
		/// </summary>
		internal string getIniSlidersText_codeLabels(snapVariable svar, styleCodeCollection pointCodes, bool addImgSubPaths, bool removeMsfTags, bool isPreview)
		{
			string varName = svar.vName;
			SortedList codes = svar.codes;
			string jsArrayString = null;
			if (codes != null || pointCodes != null)
			{
				int numPoints = 0;
				int numCodes = 0;
				int numMax = 0;

				if (codes != null && ! svar.isCodesEmpty())
				{
					numCodes = codes.Count; 
				}
				if (pointCodes != null)
				{
					numPoints = pointCodes.Count;
					numMax = numCodes > 0 ? numCodes : numPoints;
					// Preview bitmaps are made for the larger of codes or points in stand-alone
					// mode, and for the code count otherwise.
					if (isPreview && @global.isStandAloneMode)
					{
						pointCodes.checkCreateBitmaps(isPreview, svar, numMax, ! @global.isPollMode, svar.vName, svar.vName);
					}
					else if (isPreview && ! @global.isStandAloneMode)
					{
						pointCodes.checkCreateBitmaps(isPreview, svar, numCodes, ! @global.isPollMode, svar.vName, svar.vName);
					}
				}
				if (numPoints > 0)
				{
					jsArrayString = "new Array(";
				}
				bool areCodesAdded = false;
				bool isCodeMappingReversed = pointCodes.isCodeMappingReversed();
				for (int i = 0; i < numPoints; i++)
				{
					// With a reversed mapping the counter is mirrored at the top of the loop and
					// mirrored back at the bottom, so the loop still advances. Example with 3
					// points: i 0 handles point 2, then returns to 0.
					if (isCodeMappingReversed)
					{
						i = numPoints - 1 - i;
					}

					// In poll mode unset mappings are filled with the point index, changing the
					// point codes.
					if (@global.isPollMode && pointCodes[i].snapCodeIndex < 0)
					{
						pointCodes[i].snapCodeIndex = i;
					}

					string tmpStr = null;
					if (numCodes > 0 && pointCodes[i].snapCodeIndex >= 0)	// -1 means unset, no codes for this point - custom labels
					{
						int codeIndex = pointCodes[i].snapCodeIndex;
						if (codeIndex < codes.Count)
						{
							object obj = codes.GetByIndex(codeIndex);
							if (obj != null)
							{
								tmpStr = obj.ToString();
								// Double quotes become single quotes so the text fits inside the
								// double-quoted array items.
								tmpStr = tmpStr.Replace("\"", "'");
							}
						}
					}

                    bool addPath = true;
					if (numCodes > 0 && pointCodes[i].snapCodeIndex < 0)
					{
						addPath = false;
					}
					if (addPath)
					{
                        string variablePrefix = varName + "_" + i.ToString();                        
                        // Poll mode uses the URL placeholder; otherwise the preview directory.
                        string imgSubPath = (@global.isPollMode ? pointCodes.pollModeUrlPlaceHolder : pointCodes.previewTempDir);
						if (pointCodes[i].pointBitmap != null)
						{
							jsArrayString += "\"" + pointCodes[i].getHtml(isPreview, tmpStr, variablePrefix, imgSubPath, this.savedImgVname, @global.isPollMode) + "\"";

						}
						else
						{
							if (tmpStr != null && tmpStr != "")
							{
								jsArrayString += "\"" + tmpStr + "\"";
							}
							else
							{
								// Quantities have no codes, so the point's own HTML is used; a
								// coded point with empty text becomes ''.
								if (numCodes == 0)
								{
									// Entering here for the quantitiy preview or data view
									jsArrayString += "\"" + pointCodes[i].getHtml(isPreview, tmpStr, variablePrefix, imgSubPath, this.savedImgVname, @global.isPollMode) + "\"";
								}
								else
								{
									jsArrayString += "''";
								}
							}
						}
						jsArrayString += ", ";
						areCodesAdded = true;
					}
					if (isCodeMappingReversed)
					{
						i = numPoints - 1 - i;
					}
				}
				// Removes the trailing ", " left by the last item before closing the array.
				if (jsArrayString != null && jsArrayString.Length > 2)
				{
					if (areCodesAdded)
					{
						// remove last character to make array formatted correctly for js to work
						jsArrayString = jsArrayString.Substring(0, jsArrayString.Length - 2);
					}
					jsArrayString += ")";
				}
					
			}
			// IndexOf above 0 finds an img tag after the "new Array(" prefix; the survey's image
			// or file directory is then inserted before each src value.
			if (addImgSubPaths && jsArrayString != null && jsArrayString.ToLower().IndexOf("<img") > 0)
			{
				stringUtils sUtils = new stringUtils();
				if (! isPreview)
				{
					jsArrayString = sUtils.insertBeforeAllTagProps(jsArrayString, "img", "src", @global.survFile.getDirOnly(@global.survFile.imgSubPath, true, true));
				}
				else
				{
					jsArrayString = sUtils.insertBeforeAllTagProps(jsArrayString, "img", "src", @global.survFile.getDirOnly(@global.survFile.filePath, true, true));
				}
			}
			if (removeMsfTags && jsArrayString != null)
			{
				// this will not happen for preview mode as the placeholder is needed to get the images correct
				jsArrayString = jsArrayString.Replace(@global.msfImagePlaceholder, null);
			}

			// An empty result becomes '' so the script argument list stays well formed.
			if (jsArrayString == null || jsArrayString.Length == 0)
			{
				jsArrayString = "''";
			}

			return jsArrayString;
		}

		internal string getIniSlidersText_isThermStyle()
		{
			return this.iniSlidersTab + "slider.isThermStyle = " + this.isThermStyle.ToString().ToLower() + ";";
		}

		/// <summary>
		/// Null when the variable has no name; otherwise the default is written as a quoted string
		/// in invariant format.
		/// </summary>
		internal string getIniSlidersText_defaultValue(snapVariable qu)
		{
			if (qu.vName != null && qu.vName != "")
			{
				return this.iniSlidersTab + "slider.defaultValue = \"" + this.getDefaultValue(qu).ToString(NumberFormatInfo.InvariantInfo) + "\";";
			}
			else
			{
				return null;
			}
		}

		internal int getBarLen()
		{
			if (this.isVertical())
			{
				return this.barHeight;
			}
			else
			{
				return this.barWidth;
			}
		}

		/// <summary>
		/// Returns null whatever qu holds.
		/// </summary>
		internal string getIniSlidersText_globalDocAssign(snapVariable qu)
		{
			if (qu != null && qu.vName != null && qu.vName != "")
			{
                return null;
			}
			return null;
		}

		/// <summary>
		/// Reads the keys written by getSaveFileLines into the fields by ref. The image paths go
		/// through a temporary, so each path field changes only when a non-null value comes back.
		/// The serialized sliderData line is not read here.
		/// </summary>
		internal void loadSettingsLine(settingsLine line)
		{
			line.loadStr("barAltText", ref this.barAltText);
			line.loadInt("barHeight", ref this.barHeight);
			string srcStr = null;
			line.loadStrAndReplacePathTag("barImagePath", ref srcStr);
			if (srcStr != null)
			{
				m_barImagePath = srcStr;
			}
			line.loadInt("barLeft", ref this.barLeft);
			line.loadInt("barTop", ref this.barTop);
			line.loadInt("barWidth", ref this.barWidth);
			line.loadStr("buttonAltText", ref this.buttonAltText);
			line.loadInt("buttonHeight", ref this.buttonHeight);
			srcStr = null;
			line.loadStrAndReplacePathTag("buttonImagePath", ref srcStr);
			if (srcStr != null)
			{
				m_buttonImagePath = srcStr;
			}
			line.loadInt("buttonLeft", ref this.buttonLeft);
			line.loadInt("buttonTop", ref this.buttonTop);
			line.loadInt("buttonWidth", ref this.buttonWidth);
			line.loadStr("codeDirection", ref this.codeDirection);
			line.loadBool("codeDirectionReverse", ref this.codeDirectionReverse);
			line.loadStr("codeLabelBoxAlign", ref this.codeLabelBoxAlign);
			line.loadInt("codeLabelBoxHeight", ref this.codeLabelBoxHeight);
			line.loadInt("codeLabelBoxWidth", ref this.codeLabelBoxWidth);
			line.loadStr("codeLabelPosition", ref this.codeLabelPosition);
			line.loadInt("codeLabelTabPercent", ref this.codeLabelTabPercent);
			line.loadInt("decimalPlaces", ref this.decimalPlaces);
			line.loadStr("defaultButtonPos", ref this.defaultButtonPos);
			line.loadBool("isThermStyle", ref this.isThermStyle);
			line.loadBool("isSet", ref this.isSet);
			line.loadDouble("minValue", ref this.minValue);
			line.loadDouble("maxValue", ref this.maxValue);
			line.loadInt("mercuryBaseOffset", ref this.mercuryBaseOffset);
			line.loadInt("numPoints", ref this.numPoints);
			line.loadInt("scaleOffsetEnd_UI", ref this.scaleOffsetEnd_UI);
			line.loadInt("scaleOffsetStart_UI", ref this.scaleOffsetStart_UI);
			line.loadBool("showCodeLabels", ref this.showCodeLabels);
			line.loadStr("styleStr", ref this.styleStr);
			line.loadBool("useStops", ref this.useStops);
		}

		/// <summary>
		/// Standard button file under the images directory, chosen by orientation, thermometer flag
		/// and styleStr, with backslash separators.
		/// </summary>
		internal string getStdButtonFilePath()
		{
			string filePath = @global.appSett.imagesDirectory;
			if (! this.isVertical() && ! this.isThermStyle)
			{
				filePath += "H_Bar_"+ this.styleStr + "\\H_Button_" + this.styleStr + ".gif";
			}
			else if (! this.isVertical() && this.isThermStyle)
			{
				filePath += "H_Therm_Glass\\H_Merc_Orange.gif";
			}
			else if (this.isVertical() && ! this.isThermStyle)
			{
				filePath += "V_Bar_" + this.styleStr + "\\V_Button_" + this.styleStr + ".gif";
			}
			else if (this.isVertical() && this.isThermStyle)
			{
				filePath += "V_Therm_Glass\\V_Merc_Orange.gif";
			}
			return filePath;
		}

		/// <summary>
		/// Example: horizontal bar, styleStr "Gloss", 5 points gives
		/// "H_Bar_Gloss\H_Bar_5_Gloss.gif" under the images directory.
		/// </summary>
		internal string getStdBarFilePath(int calibPoints)
		{
			string filePath = @global.appSett.imagesDirectory;
			if (! this.isVertical() && ! this.isThermStyle)
			{
				filePath += "H_Bar_" + this.styleStr + "\\H_Bar_" + calibPoints.ToString() + "_" + this.styleStr + ".gif";
			}
			else if (! this.isVertical() && this.isThermStyle)
			{
				filePath += "H_Therm_Glass\\H_Therm_" + calibPoints.ToString()+ "_Glass.gif";
			}
			else if (this.isVertical() && ! this.isThermStyle)
			{
				filePath += "V_Bar_" + this.styleStr + "\\V_Bar_" + calibPoints.ToString() + "_" + this.styleStr + ".gif";
			}
			else if (this.isVertical() && this.isThermStyle)
			{
				filePath += "V_Therm_Glass\\V_Therm_" + calibPoints.ToString()+ "_Glass.gif";
			}
			return filePath;
		}

		/// <summary>
		/// The bar column takes what the code box leaves; with labels hidden it takes the full 100
		/// percent.
		/// </summary>
		internal int getBarBoxWidthPercent()
		{
			if (this.showCodeLabels)
			{
				return 100 - this.codeLabelTabPercent;
			}
			else
			{
				return 100;
			}
		}

		internal bool isVertical()
		{
			return (this.barHeight > this.barWidth);
		}

		/// <summary>
		/// Default value at the default position, counted from 1 to the point count for single
		/// response and from min to max otherwise. Middle uses getMidValue, unmatched positions
		/// give -1, and vertical thermometers mirror the result: max 10 and value 1 give 10.
		/// </summary>
		internal double getDefaultValue(snapVariable qu)
		{
			double val = -1;
			double defVal = this.minValue;
			bool singleResponse = true;
			if (qu != null)
			{
				singleResponse = qu.isSingleResponse();
			}
			double maxVal = this.maxValue;
			if (this.pointCodes != null)
			{
				if (singleResponse)
				{
					maxVal = this.pointCodes.Count;
				}
			}
			if (singleResponse)
			{
				defVal = 1;
			}
			
			if (! this.codeDirectionReverse)
			{
				if (this.defaultButtonPos == POSITION_LEFT || (this.defaultButtonPos == POSITION_TOP && (!this.isVertical() || !this.isThermStyle) || (this.defaultButtonPos == POSITION_BOTTOM && this.isThermStyle)))
				{
					val = defVal;
				}
				else if (this.defaultButtonPos == POSITION_RIGHT || (this.defaultButtonPos == POSITION_BOTTOM) || (this.isVertical() && this.isThermStyle && this.defaultButtonPos == POSITION_TOP))
				{
					val = maxVal;
				}
			}
			else
			{
				if (this.defaultButtonPos == POSITION_LEFT || (this.defaultButtonPos == POSITION_TOP && (!this.isVertical() || !this.isThermStyle)) || (this.defaultButtonPos == POSITION_BOTTOM && this.isVertical() && this.isThermStyle))
				{
					val = maxVal;
				}
				else if (this.defaultButtonPos == POSITION_RIGHT || (this.defaultButtonPos == POSITION_BOTTOM) || (this.isVertical() && this.isThermStyle && this.defaultButtonPos == POSITION_TOP))
				{
					val = defVal;
				}
			}
			if (this.defaultButtonPos == POSITION_MIDDLE)
			{
				val = this.getMidValue(qu);
			}
			if (this.isThermStyle && this.isVertical())
			{
				val = maxVal - val + 1;
			}
			return val;
		}
		
		/// <summary>
		/// Codes: integer half of the count, plus 1; 5 codes give 3, and 4 codes give 3.
		/// Quantities: min 1, max 10 gives (10 - (-1)) / 2 = 5.5, which Math.Round takes to 6; min
		/// 0, max 10 gives 6 - 1 = 5.
		/// </summary>
		internal double getMidValue(snapVariable qu)
		{
			double val = 0;
			if (qu != null && qu.isSingleResponse())
			{
				if (! qu.isCodesEmpty())
				{
					val = convert.round(qu.getNumCodes() / 2);
				}
				else if (qu.slider != null && qu.slider.pointCodes != null)
				{
					val = convert.round(qu.slider.pointCodes.Count / 2);
				}
				val++;
			}
			else
			{
				double maxDouble = Convert.ToDouble(this.maxValue);
				double minDouble = Convert.ToDouble(this.minValue);
				val = Math.Round((maxDouble - (minDouble - 2))/2, this.decimalPlaces) + (minDouble - 1);
			}		
			return val;
		}
				
		/// <summary>
		/// Bar image path for HTML: survey files of type msfSurveyFile get the image placeholder
		/// prefix, absolute mode uses the preview URL, relative mode adds a slash and the bar name.
		/// Example: "img" gives "img/sliderbar_Q1.png". Backslashes are doubled for embedding in
		/// script strings.
		/// </summary>
		internal string getFullBarPath(string imgSubPath, bool useAbsPaths)
		{
			string returnStr = null;
			if (@global.survFile.GetType() == typeof (msfSurveyFile))
			{
				returnStr = @global.msfImagePlaceholder;	
			}
			if (useAbsPaths)
			{
				returnStr += this.barImageWithTicksTempFilePathUrl;
			}
			else
			{
				returnStr += imgSubPath;
				if (returnStr != null && returnStr.Length > 0 && returnStr.Substring(returnStr.Length-1, 1) != "/")
				{
					returnStr += "/";
				}
				returnStr += this.barImageName;
			}
			if (returnStr != null && returnStr.Length > 0)
			{
				returnStr = returnStr.Replace("\\", "\\\\");
			}
			return returnStr;
		}

		/// <summary>
		/// Same as getFullBarPath, but absolute mode uses the button's source file path rather than
		/// a preview URL.
		/// </summary>
		internal string getFullButtonPath(string imgSubPath, bool useAbsPaths)
		{
			string returnStr = null;
			if (@global.survFile.GetType() == typeof (msfSurveyFile))
			{
				returnStr = @global.msfImagePlaceholder;	
			}
			if (useAbsPaths)
			{
				returnStr += this.buttonImagePath;
			}
			else
			{
				returnStr += imgSubPath;
				if (returnStr != null && returnStr.Length > 0 && returnStr.Substring(returnStr.Length-1, 1) != "/")
				{
					returnStr += "/";
				}
				returnStr += this.buttonImageName;
			}
			if (returnStr != null && returnStr.Length > 0)
			{
				returnStr = returnStr.Replace("\\", "\\\\");
			}
			return returnStr;
		}

		/// <summary>
		/// Inclusive pixel length of the scale, from the two ends above.
		/// </summary>
		internal int getScaleLen()
		{
			return ((getScaleEnd() - getScaleStart()) + 1);
		}
		/// <summary>
		/// Bar div style: relative position, size, and a resize cursor matching the axis (e-resize
		/// horizontal, n-resize vertical). Vertical thermometers get their size in the cursor
		/// block.
		/// </summary>
		internal string getBarBoxStyle()
		{
			string barBoxStyle = null;
			barBoxStyle = barBoxStyle + "position:relative;left:" + this.barLeft.ToString() + "px;top:" + this.barTop.ToString() + "px;";
			if (this.isVertical() && ! this.isThermStyle)
			{
				barBoxStyle = barBoxStyle + "width:" + this.barWidth.ToString() + "px;height:" + this.barHeight + "px;";
			}
			else if (! this.isVertical())
			{
				barBoxStyle = barBoxStyle + "width:" + this.barWidth + "px;height:" + this.barHeight.ToString() + "px;";
			}

			if (this.isThermStyle && ! this.isVertical())
			{
				barBoxStyle += "cursor:e-resize;";
			}
			else if (this.isThermStyle && this.isVertical())
			{
				barBoxStyle += "width:" + this.barWidth.ToString() + "px;height:" + this.barHeight + "px;";
				barBoxStyle += "cursor:n-resize;";
			}
			else if (this.isVertical())
			{
				barBoxStyle += "cursor:n-resize;";
			}
			else 
			{
				barBoxStyle += "cursor:e-resize;";
			}
			return barBoxStyle;
		}
		/// <summary>
		/// Vertical thermometers move the button left by the bar width and make it 1 pixel high;
		/// the isPreview argument does not change the result.
		/// </summary>
		internal string getButtonBoxStyle(bool isPreview)
		{
			string buttonBoxStyle = null;

			int buttonLeft = this.buttonLeft;
			if (this.isThermStyle && this.isVertical())
			{
				buttonLeft -= this.barWidth;
			}
			buttonBoxStyle += "position: relative;left:" + buttonLeft.ToString() + "px;top:" + this.buttonTop.ToString() + "px" ;
			buttonBoxStyle = buttonBoxStyle + ";width:" + this.buttonWidth.ToString() + "px;";
			if (this.isThermStyle && ! this.isVertical())
			{
				buttonBoxStyle = buttonBoxStyle + "height:" + this.buttonHeight.ToString() + "px;";
				buttonBoxStyle += "cursor:e-resize;";
			}
			else if (this.isThermStyle && this.isVertical())
			{
				buttonBoxStyle += "height:1px;";
				buttonBoxStyle += "cursor:n-resize;";
			}
			else if (this.isVertical())
			{
				buttonBoxStyle = buttonBoxStyle + "height:" + this.buttonHeight.ToString() + "px;";
				buttonBoxStyle += "cursor:n-resize;";
			}
			else 
			{
				buttonBoxStyle = buttonBoxStyle + "height:" + this.buttonHeight.ToString() + "px;";
				buttonBoxStyle += "cursor:e-resize;";
			}
			return buttonBoxStyle;
		}
		/// <summary>
		/// Only vertical bars turn the stored "Middle" into "Center"; horizontal bars keep the
		/// stored value.
		/// </summary>
		internal string getCodeBoxAlign()
		{
			// the value 'middle' is stored in settings file, html attribute needs to be 'center'
			if (this.codeLabelBoxAlign == "Middle" && this.isVertical())
			{
				return "Center";
			}
			else
			{
				return this.codeLabelBoxAlign;
			}
		}
		/// <summary>
		/// Inserts escaped onblur and onkeyup handlers before the tag's last character, its closing
		/// '&gt;', so the input updates the slider. A null tag returns null.
		/// </summary>
		internal string getTextBoxStr(string textBoxStr, string scopeStr)
		{
			string tmpStr = textBoxStr;
			if (textBoxStr != null)
			{
				string onBlurStr = " onblur=\\\"" + scopeStr + @global.jsNames.updateSliderFromInputName + "(this, true);\\\" onkeyup=\\\"" + scopeStr + @global.jsNames.updateSliderFromInputName + "(this);\\\"";
				tmpStr = tmpStr.Insert((tmpStr.Length-1), onBlurStr);
			}
			return tmpStr;
		}

		/// <summary>
		/// The bar image starts hidden; its src depends on poll mode, absolute preview paths or the
		/// relative image folder.
		/// </summary>
		private string getBarHtml(snapVariable qu, string imgSubPath, bool useAbsPaths)
		{
			stringUtils sUtils = new stringUtils();
			string html = "<div id='barbox_" + this.id.ToString() + "' style='" + this.getBarBoxStyle() + "'>";
			if (@global.isPollMode)
			{
				html += "<img src='" + this.barImageWithTicksPollModeFilePathUrl + "' id='bar_" + this.id.ToString() + "' width='" + this.barWidth + "' height='" + this.barHeight + "' ";
			}
			else if (useAbsPaths)
			{
				html += "<img src='" + this.barImageWithTicksTempFilePathUrl + "' id='bar_" + this.id.ToString() + "' width='" + this.barWidth + "' height='" + this.barHeight + "' ";
			}	
			else
			{
				html += "<img src='" + @global.relativeImgSubPath + this.barImageName + "' id='bar_" + this.id.ToString() + "' width='"+ this.barWidth+ "' height='" + this.barHeight + "' ";
			}
			if (this.barAltText != null && this.barAltText != "")
			{
				html += "alt='" + sUtils.encodeHtml(this.barAltText) + "' ";
			}
			html += "style='visibility: hidden;'";
			html += ">";
			html += "</div>";
			return html;
		}

		/// <summary>
		/// The button image is hidden only for non-thermometer styles; its id and name both carry
		/// this.id.
		/// </summary>
		private string getButtonHtml(snapVariable qu, string imgSubPath, bool useAbsPaths)
		{
			stringUtils sUtils = new stringUtils();
			string html = "<div id='buttonbox_" + this.id.ToString() + "' style='" + this.getButtonBoxStyle(useAbsPaths) + "'>";
			if (@global.isPollMode)
			{
				html += "<img src='" + this.buttonImagePollModeFilePathUrl + "' name='button_" + this.id.ToString() + "'";
			}
			else if (useAbsPaths)
			{
				html += "<img src='" + this.buttonImageTempFilePathUrl + "' name='button_" + this.id.ToString() + "'";
			}
			else
			{
 				html += "<img src='" + @global.relativeImgSubPath + this.buttonImageName + "' name='button_" + this.id.ToString() + "'";
			}
			if (this.buttonAltText != null && this.buttonAltText != "")
			{
				html = html + " alt='" + sUtils.encodeHtml(this.buttonAltText) + "'";
			}
			if (! this.isThermStyle)
			{
				html += " style='visibility: hidden;'";
			}
			html = html + " id='button_" + this.id.ToString() + "' width='"+this.buttonWidth+"' height='" + this.buttonHeight + "'>";
			html += "</div>";
			return html;
		}

		/// <summary>
		/// Vertical thermometers use a nested table with the bar and the mercury in two cells;
		/// every other style puts both in one cell.
		/// </summary>
		private string getBarAndButtonHtml(snapVariable qu, string imgSubPath, bool useAbsPaths)
		{
			string html = null;
			if (this.isVertical() && this.isThermStyle)
			{
				// do it in 2 columns - the bar is one, everything else is the other
				html = "<td width='" + this.getBarBoxWidthPercent().ToString() + "%' valign='top'><table width='" + this.barWidth + "' height='" + this.barHeight + "' cellspacing='0' cellpadding='0' border='0'><tr><td>";
				html += this.getBarHtml(qu, imgSubPath, useAbsPaths);
				html += "</td><td height='" + this.barHeight + "' valign='top'>";
				html += this.getButtonHtml(qu, imgSubPath, useAbsPaths);
				html += "</td></tr></table>";
			}
			else
			{
				// do it in one column
				html = "<td width='" + this.getBarBoxWidthPercent().ToString() + "%' valign='middle'>";
				html += this.getBarHtml(qu, imgSubPath, useAbsPaths);
				html += this.getButtonHtml(qu, imgSubPath, useAbsPaths);
				html += "</td>";
			}
			return html;
		}

		/// <summary>
		/// Bar width plus the label box width when labels are shown.
		/// </summary>
		private int getBoundingTableWidth()
		{
			int w = this.barWidth;
			if (this.showCodeLabels)
			{
				w += this.codeLabelBoxWidth;
			}
			return w;
		}

		/// <summary>
		/// The taller of the bar and, when labels are shown, the label box.
		/// </summary>
		private int getBoundingTableHeight()
		{
			int h = this.barHeight;
			if (this.showCodeLabels && this.codeLabelBoxHeight > this.barHeight)
			{
				h = this.codeLabelBoxHeight;
			}
			return h;
		}
		/// <summary>
		/// No-reply image HTML for single-response variables or style mode, using the name recorded
		/// for this code count when there is one; otherwise an empty script string literal.
		/// </summary>
		internal string getDefaultPointHtml(snapVariable svar, bool isPreview)
		{
			if (svar.isSingleResponse() || @global.isStyleMode())
			{
				if (this.pointCodes != null)
				{
					string imgPath = svar.vName;
					if (this.savedVnamesByNumcodes[svar.getNumCodes()] != null)
					{
						imgPath = this.savedVnamesByNumcodes[svar.getNumCodes()].ToString();
					}
					string defaultPointImgHtml = this.pointCodes.getNoReplyHtml(imgPath, isPreview, this.id, @global.isPollMode);
					return defaultPointImgHtml;
				}
			}
			return "\"\"";
		}

		/// <summary>
		/// Poll mode only: half of barLeft, negated for left-hand labels and capped at bar plus
		/// button width. Example: barLeft -40 with labels on the left gives left 20px.
		/// </summary>
		private string getBarButtonOffsetStr()
		{
			string offsetStr = null;
			if (@global.isPollMode)
			{
				int barAndButtonWidth = this.barWidth + this.buttonWidth;
				int barButtonOffset = 0;
				if (this.codeLabelPosition == POSITION_LEFT)
				{
					barButtonOffset = -this.barLeft; 
				}
				else
				{
					barButtonOffset = this.barLeft; 
				}
				if (barButtonOffset > barAndButtonWidth )
				{
					barButtonOffset = barAndButtonWidth;
				}
				int halfOffsetNegative = barButtonOffset / 2;				// this is the number needed to shift the code boxas right or left - so that the slider aligns correctly in the centre of the bitmap.
				if (halfOffsetNegative != 0)
				{
					offsetStr = "position:relative;left:" + halfOffsetNegative.ToString() + "px;";
				}
			}
			return offsetStr;
		}

		/// <summary>
		/// Width covered by bar and button. Horizontal example: button 20 gives half 10; start
		/// offset 10 and end offset -10 give sides 0 + 0, so the width is barWidth.
		/// </summary>
		private int getBarAndButtonWidth()
		{
			int barButtonWidth = 0;
			if (this.isVertical())
			{
				int barButtonLeft = this.getBarButtonLeft();
				int barButtonRight = this.getBarButtonRight();
				barButtonWidth = barButtonRight - barButtonLeft;
			}
			else if (this.isThermStyle)
			{
				int barLeft = 0;
				if (mercuryBaseOffset < 0)
				{
					barLeft = mercuryBaseOffset;
				}
				int rightEdgeAtScaleEnd = mercuryBaseOffset + this.scaleOffsetEnd_UI;
				int rightEdge = (rightEdgeAtScaleEnd > this.barRight ? rightEdgeAtScaleEnd : this.barRight);
				barButtonWidth = rightEdge - barLeft;
			}
			else
			{
				int buttonHalfWidth = (int)Math.Ceiling((double)this.buttonWidth / 2);
				int sideEdges = buttonHalfWidth - this.scaleOffsetStart_UI;
				sideEdges += buttonHalfWidth + this.scaleOffsetEnd_UI;
				if (sideEdges < 0)
				{
					sideEdges = 0;
				}
				barButtonWidth = this.barWidth + sideEdges;
			}
			return barButtonWidth;
		}

		/// <summary>
		/// The rightmost of the bar's and button's right edges.
		/// </summary>
		private int getBarButtonRight()
		{
			if (this.barRight <= this.buttonRight)
			{
				return this.buttonRight;
			}
			return this.barRight;
		}

		/// <summary>
		/// The leftmost of barLeft and the button's left edge in bar coordinates, with the mercury
		/// offset added for thermometers.
		/// </summary>
		private int getBarButtonLeft()
		{
			int barButtonLeft = this.buttonLeft + this.barWidth;
			if (this.isThermStyle)
			{
				barButtonLeft += this.mercuryBaseOffset;
			}

			if (this.barLeft < barButtonLeft)
			{
				return this.barLeft;
			}
			return barButtonLeft;
		}

		/// <summary>
		/// Only when labels are shown: label box plus bar and button width, adjusted by their left
		/// edge, and never narrower than either part. Right-hand labels also shift the table by
		/// -barLeft. With labels hidden the ref values are left as passed.
		/// </summary>
		internal void getRenderedWidth(ref int rendWidth, ref int tableShiftLeft)
		{
			int barButtonWidth = this.getBarAndButtonWidth();
			if (this.showCodeLabels)
			{
				if (this.codeLabelPosition == POSITION_LEFT)
				{
					rendWidth = (int)this.codeLabelBoxWidth + barButtonWidth + this.getBarButtonLeft(); 
				}
				else
				{
					rendWidth = (int)this.codeLabelBoxWidth + barButtonWidth - this.getBarButtonLeft(); 
					tableShiftLeft = -this.barLeft;
				}
				if (rendWidth < this.codeLabelBoxWidth)
				{
					rendWidth = this.codeLabelBoxWidth;
				}
				if (rendWidth < barButtonWidth)
				{
					rendWidth = barButtonWidth;
				}
			}
		}

		/// <summary>
		/// Builds the slider table: an optional overflow-hidden wrapper div of the rendered width,
		/// then the bar and button cell with the code box or quantity input on the configured side.
		/// sliderWidth is stored as a side effect.
		/// </summary>
		internal string getSliderHtml(snapVariable qu, string imgSubPath, bool useAbsPaths, string scopeStr)
		{
			string barAndButtonHtml = null;
			string html = null;
			int boundingTableWidth = this.getBoundingTableWidth();
			int boundingTableHeight = this.getBoundingTableHeight();
			int renderedWidth = 0;
			int tableShiftLeft = 0;
			this.getRenderedWidth(ref renderedWidth, ref tableShiftLeft);

			// Vertical thermometer previews with no other shift move the table by a quarter of bar
			// plus button width.
			if (useAbsPaths && tableShiftLeft == 0 && this.isThermStyle && this.isVertical())
			{
				tableShiftLeft = (this.barWidth + this.buttonWidth) / 4;
			}
			this.sliderWidth = renderedWidth;
			string tableShiftLeftStyle = null;
			if (tableShiftLeft != 0)
			{
				tableShiftLeftStyle = "position:relative; left: " + tableShiftLeft.ToString() + "px;";
			}
			
			if (renderedWidth > 0)
			{
				html += "<div style='overflow:hidden; width: " + renderedWidth.ToString() + "px; margin-left: " + this.wrapperDivLeftMargin + "px; margin-right: " + this.wrapperDivRightMargin + "px;'>";
			}
			html += "<table style='direction:ltr;" + tableShiftLeftStyle + "' border='0' width='" + boundingTableWidth + "' height='" + boundingTableHeight + "' cellspacing='0' cellpadding='0'><tr>";

			barAndButtonHtml = this.getBarAndButtonHtml(qu, imgSubPath, useAbsPaths);
			if (qu.isSingleResponse() || @global.isStyleMode())
			{
				// The code label div is created empty with the label font settings and its size
				// from the code box fields.
				string codeBoxHtml = "<td width='" + this.codeLabelTabPercent + "%' align='" + this.getCodeBoxAlign() + "'>";
				codeBoxHtml += "<div id='codelabel_" + this.id.ToString() + "' style='width:" + this.codeLabelBoxWidth.ToString() + "px; height:" + this.codeLabelBoxHeight.ToString() + "px";
				codeBoxHtml += ";font-family:" + styleCode.pointLabelFontName + ";font-size:" + styleCode.pointLabelFontSize.ToString() + "pt;";
				codeBoxHtml += "'></div></td>";
				if (! this.showCodeLabels)
				{
					html += barAndButtonHtml;
				}
				else if (this.codeLabelPosition == POSITION_LEFT)
				{
					html = html + codeBoxHtml + barAndButtonHtml; 
				}
				else if (this.codeLabelPosition == POSITION_RIGHT)
				{
					html = html + barAndButtonHtml + codeBoxHtml; 
				}
				html += "</tr></table>";
			}
			else if (qu.isQuantityResponse())
			{
				// Quantity sliders place the variable's input tag, with slider-update handlers
				// added, in the label cell.
				string tmpStr = this.getTextBoxStr(qu.inputTagHtml, scopeStr);
				string quantBoxHtml = "<td width='" + this.codeLabelTabPercent + "%' align='" + this.getCodeBoxAlign() + "'>" + tmpStr + "</td>";
				if (! this.showCodeLabels)
				{
					html += barAndButtonHtml;
				}
				else if (this.codeLabelPosition == POSITION_LEFT)
				{
					html = html + quantBoxHtml + barAndButtonHtml; 
				}
				else if (this.codeLabelPosition == POSITION_RIGHT)
				{
					html = html + barAndButtonHtml + quantBoxHtml; 
				}

				html += "</tr></table>";
				if (renderedWidth > 0)
				{
					html += "</div>";
				}
				if (! this.showCodeLabels)
				{
						// With labels hidden a hidden input still carries the variable name.
						html = html + "<input type='hidden' name='" + qu.vName + "'>";
				}
			}
			return html;
		}
	}
}
