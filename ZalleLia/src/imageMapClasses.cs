/*
 * Maps data values to colours for an image map and provides bitmap helpers used around it.
 * gradientFiller keeps an ordered list of dataPoint bins, each holding a dataDef range, a colour
 * and a lock flag. It builds default bins from its min and max, fills unlocked points by
 * interpolating between locked ones, and turns a value into a colour either by nearest bin or by
 * blending neighbouring points. dataPoint reads tagged text into a range and renders its label
 * from a template. resizer scales bitmaps, opacityFilter rewrites GIF transparency or flattens
 * alpha over a colour, and outlineClass strokes a shape's bitmap with a pen it can save as text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SliderBarCore;

namespace ZalleLia {
	[Serializable]
	public class dataPointList : List<dataPoint> {

		public void Insert(Int32 index, dataPoint code) {
		}
	}

	
	/// <summary>
	/// Holds the bins of one data series plus the settings that decide how values become colours;
	/// fields marked NonSerialized are dropped when the object is binary-serialized and come back
	/// as defaults.
	/// </summary>
	[Serializable]
	public class gradientFiller {
		[NonSerialized]public const Int32 MAX_NUM_POINTS = 10;
		[NonSerialized]public const String MINIMUM_VALUE_LABEL = "Use minimum value";
		[NonSerialized]public const String MAXIMUM_VALUE_LABEL = "Use maximum value";
		[NonSerialized]public const String MID_VALUE_LABEL = "Insert mid-point value";
		/// <summary>
		/// Placeholder tags held in dataPoint expressions: setCodeValueFromText swaps {min} and
		/// {max} for numbers and strips {mid}, and updateDataPointsMinMax re-anchors points whose
		/// expression is exactly {min} or {max}.
		/// </summary>
		[NonSerialized]public const String MINIMUM_VALUE_TS_TAG = "{min}";
		[NonSerialized]public const String MAXIMUM_VALUE_TS_TAG = "{max}";
		[NonSerialized]public const String MID_VALUE_TS_TAG = "{mid}";
		[NonSerialized]public const String CODE_LABEL_VALUE_TS_TAG = "{value}";

		/// <summary>
		/// Range read by the {min} and {max} tags and by setDefaultDataGrouping; it is set either
		/// directly or widened from the bins by setMinMaxFromDataPoints.
		/// </summary>
		public Double minDataValue;
		public Double maxDataValue;
		/// <summary>
		/// Chooses between nearest-bin colouring and blending between neighbouring points in
		/// getFillColor.
		/// </summary>
		public dataStepTypeEnum stepType;
		/// <summary>
		/// Picks HSL or RGB blending, both in getFillColor and when setColours fills the unlocked
		/// points.
		/// </summary>
		public colorModelEnum colorModel;
		public List<dataPoint> dataPoints;
		/// <summary>
		/// singleOrMulti uses single-value tagged points that updateDataPoints respaces; quantity
		/// uses from-to ranges built by setDefaultDataGrouping.
		/// </summary>
		public responseTypeEnum responseType;
		public Int32 originalNumCodes;
		[NonSerialized]internal Int32 seriesFormLastTabIndex;
		[NonSerialized]public Int32 CsvCodeLabelFieldIndex = 0;
		[NonSerialized]public Int32 CsvDataFieldIndex = 0;
		/// <summary>
		/// Once true, setMinMaxFromDataPoints only widens the current min and max instead of
		/// seeding them from the first bin; the copy constructor carries it across.
		/// </summary>
		private Boolean m_minMaxHaveBeenSet = false;
		public legendClass legend;


		/// <summary>
		/// Starts with no bins, continuous HSL blending and a 1 to 10 range; the list stays empty
		/// until setDefaultDataGrouping or a caller fills it, and legend is left null.
		/// </summary>
		public gradientFiller() {
			dataPoints = new List<dataPoint>();
			stepType = dataStepTypeEnum.continuous;
			colorModel = colorModelEnum.HSL;
			minDataValue = 1;
			maxDataValue = 10;
			responseType = responseTypeEnum.singleOrMulti;
		}

		/// <summary>
		/// Each dataPoint is copied into a new one, so edits to this copy's bins leave the source
		/// alone. An empty or null source list is replaced by the default grouping, which reads the
		/// min, max and response type, so those are copied before it. The legend is rebuilt for
		/// this instance, taking only dialog settings from the source.
		/// </summary>
		public gradientFiller(gradientFiller copyFrom) {
			this.colorModel =				copyFrom.colorModel;
			this.CsvCodeLabelFieldIndex =	copyFrom.CsvCodeLabelFieldIndex;
			this.CsvDataFieldIndex =		copyFrom.CsvDataFieldIndex;
			this.m_minMaxHaveBeenSet =		copyFrom.m_minMaxHaveBeenSet;
			this.maxDataValue =				copyFrom.maxDataValue;
			this.minDataValue =				copyFrom.minDataValue;
			this.originalNumCodes =			copyFrom.originalNumCodes;
			this.responseType =				copyFrom.responseType;
			this.seriesFormLastTabIndex =	copyFrom.seriesFormLastTabIndex;
			this.stepType =					copyFrom.stepType;

			this.dataPoints = new List<dataPoint>();
			if(copyFrom.dataPoints == null || copyFrom.dataPoints.Count == 0) {
				this.setDefaultDataGrouping();
			} else {
				foreach(dataPoint dp in copyFrom.dataPoints) {
					this.dataPoints.Add(new dataPoint(dp));
				}
			}
			this.legend = new legendClass(null, this);
			this.legend.CopyDialogSettings(copyFrom.legend);
		}

		/// <summary>
		/// Colours given to the first and last bins by setDefaultColours when the first bin is not
		/// locked.
		/// </summary>
		internal Color defaultFromColour {
			get {
				return Color.Red;
			}
		}

		internal Color defaultToColour {
			get {
				return Color.FromArgb(0,128,0);
			}
		}


		/// <summary>
		/// Only positions strictly between the first and last bins are accepted, so the end bins
		/// never move; index 0 or Count returns false. For singleOrMulti the new point carries the
		/// {mid} tag and a 0 to 0 range until something sets it; otherwise it spans min to max.
		/// </summary>
		public Boolean insertCode(Int32 index) {
			if (index > 0 && index < this.dataPoints.Count) {
				if(this.responseType == responseTypeEnum.singleOrMulti) {
					this.dataPoints.Insert(index, new dataPoint(MID_VALUE_TS_TAG));
				} else {
					this.dataPoints.Insert(index, new dataPoint(minDataValue, maxDataValue, null));
				}
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// The list must keep at least one point after removal, because both ends are then indexed
		/// and locked so that interpolation in updateDataPoints and setColours anchors on them.
		/// </summary>
		public void deleteCode(Int32 index) {
			this.dataPoints.RemoveAt(index);
			this.dataPoints[ 0                   ].isSetByUser = true;
			this.dataPoints[ this.dataPoints.Count - 1 ].isSetByUser = true;
			if(this.responseType == responseTypeEnum.singleOrMulti) {
				this.updateDataPoints();
			}
		}

		/// <summary>
		/// Returns Color.Empty when no rule matches. In stepped mode a null value is cast directly,
		/// so it needs a value there; in continuous mode every lifted comparison with null is
		/// false, so a null value gives Color.Empty.
		/// </summary>
		public Color getFillColor(Double? dataValue, Double total) {
			if(this.stepType == dataStepTypeEnum.stepped) {
				// Stepped mode takes the bin whose nearer edge is closest, ties going to the
				// earlier bin. Example: bins 1 to 5 and 6 to 10 with value 5.6 give distances 0.6
				// and 0.4, so the second bin's colour is returned.
				Double closest = 0;
				Int32 closestPoint = 0;
				for(Int32 x = 0; x < dataPoints.Count; x++) {
					dataDef cV = this.dataPoints[x].codeValue;
					Double to = Math.Abs((Double)dataValue - cV.fromValue);
					Double from = Math.Abs((Double)dataValue - cV.toValue);
					if(from < to) { to = from; }
					if(x == 0 || to < closest) {
						closest = to;
						closestPoint = x;
					}
				}
				return this.dataPoints[closestPoint].color;
			} else if(this.stepType == dataStepTypeEnum.continuous) {
				// Continuous mode walks consecutive pairs using only each point's fromValue,
				// blending by the value's fraction of the way between them. Example: points at 0
				// and 10 with value 2.5 give pos 0.25. A list with fewer than two points skips the
				// loop and returns Color.Empty.
				for(Int32 x = 1; x < this.dataPoints.Count; x++) {
					dataPoint thisCol = this.dataPoints[x];
					dataPoint prevCol = this.dataPoints[x-1];

					// Ascending pairs are handled here and descending pairs in the next branch, so
					// a gradient may run either way. Equal fromValues give diff 0 and fall through
					// to the next pair.
					if( dataValue >= prevCol.codeValue.fromValue && dataValue <= thisCol.codeValue.fromValue ) {
						Double diff = thisCol.codeValue.fromValue - prevCol.codeValue.fromValue;
						if( diff != 0) {
							Double pos = ((Double)dataValue - prevCol.codeValue.fromValue) / diff;
							if(colorModel == colorModelEnum.HSL) {
								return colorConverter.calcFromHsl(prevCol.color, thisCol.color, (Single)pos);

							} else if(colorModel == colorModelEnum.RGB) {
								return colorConverter.calcFromRgb(prevCol.color, thisCol.color, (Single)pos);
							}
						}
					} else if( dataValue <= prevCol.codeValue.fromValue && dataValue >= thisCol.codeValue.fromValue ) {
						Double diff = prevCol.codeValue.fromValue - thisCol.codeValue.fromValue;
						if(diff != 0) {
							Double pos = (prevCol.codeValue.fromValue - (Double)dataValue) / diff;

							if(colorModel == colorModelEnum.HSL) {
								return colorConverter.calcFromHsl(prevCol.color, thisCol.color, (Single)pos);
							} else if(colorModel == colorModelEnum.RGB) {
								return colorConverter.calcFromRgb(prevCol.color, thisCol.color, (Single)pos);
							}
						}
					}
					// On the last pair, a value at or beyond either end gets that end's colour
					// instead of none.
					if(x == dataPoints.Count - 1) {
						if(dataPoints[0].codeValue.fromValue >= dataValue) {
							return dataPoints[0].color;
						} else if(dataPoints[dataPoints.Count - 1].codeValue.toValue <= dataValue) {
							return dataPoints[dataPoints.Count - 1].color;
						}
					}
				}
			}
			return Color.Empty;
		}

		/// <summary>
		/// Walks backwards from fromIndex to the nearest earlier locked point, falling back to
		/// index 0 when none is found.
		/// </summary>
		private Int32 getPrevLockedPoint(Int32 fromIndex) {
            while(fromIndex > 0) {
				fromIndex--;
				if(this.dataPoints[fromIndex].isSetByUser) { return fromIndex; }
			}
			return 0;
		}

		/// <summary>
		/// Walks forward to the next locked point, falling back to the last index when none is
		/// found.
		/// </summary>
		private Int32 getNextLockedIndex(Int32 fromIndex) {
			while(fromIndex < this.dataPoints.Count - 1  ) { 
				fromIndex++; 
				if(this.dataPoints[fromIndex].isSetByUser) { return fromIndex; }
			}
			return this.dataPoints.Count - 1;
		}

		/// <summary>
		/// prevLock is only moved on index 0 and on the last index, so every interior point is
		/// placed by getMidPoint between the first and the last point, whatever its isSetByUser
		/// flag. Example: four points from 1 to 10 give 4 and 7 for the two in between.
		/// </summary>
		internal void updateDataPoints() {
			Int32 prevLock = 0;
			Int32 nextLock = this.dataPoints.Count - 1;
			for(Int32 x = 0; x < this.dataPoints.Count; x++) {
				if(x != 0 && x != nextLock) {
					this.dataPoints[x].codeValue = dataPoint.getMidPoint(
						                               this.dataPoints[prevLock].codeValue, 
						                               this.dataPoints[nextLock].codeValue, 
						                               nextLock - prevLock, 
						                               x - prevLock);
					if(this.responseType == responseTypeEnum.singleOrMulti) {
						this.dataPoints[x].codeValue.fromValue = this.dataPoints[x].codeValue.fromValue;
						this.dataPoints[x].codeValue.toValue = this.dataPoints[x].codeValue.toValue;
					}
				} else { prevLock = x; }
			}
		}

		/// <summary>
		/// Does nothing unless max is greater than min, and then only for singleOrMulti or
		/// quantity; any other response type keeps its current list.
		/// </summary>
		public void setDefaultDataGrouping() {
			Int32 numBins = 2;
			if(maxDataValue > minDataValue) {
				if(this.responseType == responseTypeEnum.singleOrMulti) {
					dataPoints.Clear();
					dataPoints.Add(new dataPoint(minDataValue, minDataValue, MINIMUM_VALUE_TS_TAG));
					dataPoints.Add(new dataPoint(maxDataValue, maxDataValue, MAXIMUM_VALUE_TS_TAG));
				} else if(this.responseType == responseTypeEnum.quantity) {
					dataPoints.Clear();
					Double range = maxDataValue - minDataValue;
					// For the default two bins, e.g. min 1 and max 10: range 9, first floor 4,
					// leftover 1, then extra width floor(1/2) = 0 and remainder 1.
					Int32 fromOnlyBinWithNoRound = (Int32)Math.Floor(range / numBins);
					Double anyRemainingVal = (range - (fromOnlyBinWithNoRound*numBins));
					Int32 binWithNoRound = (Int32)Math.Floor(anyRemainingVal / numBins);
					Double remainingVal = (anyRemainingVal - (binWithNoRound*numBins));
					fromOnlyBinWithNoRound += binWithNoRound;
					Double currentlyAt = minDataValue;
					// Continuing the 1 to 10 case, the bins come out as 1 to 5 and 5 to 10, the
					// remainder going only to the last bin.
					for(Int32 x = 1; x <= numBins; x++) {
						Double toVal = currentlyAt + fromOnlyBinWithNoRound;
						if(x == numBins) {
							toVal += remainingVal;
						}
						dataPoint newPoint = new dataPoint(currentlyAt, toVal, null);
						dataPoints.Add(newPoint);
						// Adding the width makes neighbouring bins share their edge value.
						currentlyAt += fromOnlyBinWithNoRound;
					}
				}
			}
		}

		/// <summary>
		/// Keeps tagged points in step after min or max change; a null list is skipped. Expressions
		/// are stored lowercased, which matches the lowercase tags.
		/// </summary>
		internal void updateDataPointsMinMax() {
			if(dataPoints != null) {
				for(Int32 intCi = 0; intCi < dataPoints.Count; intCi++) {
					dataPoint codeItem = dataPoints[intCi];
					if( codeItem.expression == MINIMUM_VALUE_TS_TAG) {
						codeItem.codeValue.fromValue = minDataValue;
						codeItem.codeValue.toValue = minDataValue;
					} else if( codeItem.expression == MAXIMUM_VALUE_TS_TAG) {
						codeItem.codeValue.fromValue = maxDataValue;
						codeItem.codeValue.toValue = maxDataValue;
					}
				}
			}
		}

		/// <summary>
		/// Example with the flag clear: bins 2 to 4 and 1 to 9 set min 2 and max 4, then 1 and 9.
		/// Later calls never narrow the range, and an empty list changes nothing.
		/// </summary>
		public void setMinMaxFromDataPoints() {
			foreach(dataPoint dp in this.dataPoints) {
				if(!this.m_minMaxHaveBeenSet) {
					this.minDataValue = dp.codeValue.fromValue;
					this.maxDataValue = dp.codeValue.toValue;
					this.m_minMaxHaveBeenSet = true;
				} else {
					if(dp.codeValue.fromValue < this.minDataValue) { this.minDataValue = dp.codeValue.fromValue; }
					if(dp.codeValue.toValue > this.maxDataValue) { this.maxDataValue = dp.codeValue.toValue; }
				}
			}
		}

		/// <summary>
		/// Needs at least one point; also locks both ends so setColours can blend between them.
		/// </summary>
		internal void setDefaultColours() {
			this.dataPoints[ 0                   ].color = this.defaultFromColour;
			this.dataPoints[ 0                   ].isSetByUser = true;
			this.dataPoints[ this.dataPoints.Count - 1 ].color = this.defaultToColour;
			this.dataPoints[ this.dataPoints.Count - 1 ].isSetByUser = true;
		}

		/// <summary>
		/// Blends each run of unlocked points between the locked colours on either side. Example:
		/// locks at 0 and 4 give points 1 to 3 positions 0.25, 0.5 and 0.75. getNextSetIndex always
		/// returns a later index while prevLock is below the last one, so the loop ends; a
		/// one-point list skips it.
		/// </summary>
		public void setColours() {
			Int32 prevLock = 0;
			if(!this.dataPoints[ 0 ].isSetByUser) { setDefaultColours(); }
			while(prevLock < dataPoints.Count - 1) {
				Int32 i = this.getNextSetIndex(prevLock);
				Color startColour = this.dataPoints[prevLock].color;
				Color endColour = this.dataPoints[i].color;
				Int32 gap = i - prevLock;
				for(Int32 x = prevLock + 1; x < i; x++) {
					Single pos = (Single)(x-prevLock)/(Single)gap;
					if(colorModel == colorModelEnum.HSL) {
						this.dataPoints[x].color = colorConverter.calcFromHsl(startColour, endColour, pos);
					} 
					else if(colorModel == colorModelEnum.RGB) {
						this.dataPoints[x].color = colorConverter.calcFromRgb(startColour, endColour, pos);
					} 
				}
				prevLock = i;
			}
		}

		/// <summary>
		/// The last-index fallback also ends the run at the final point when no later lock exists.
		/// </summary>
		private Int32 getNextSetIndex(Int32 fromThisIndex) {
			for(Int32 i = fromThisIndex + 1; i < this.dataPoints.Count; i++) {
				if(this.dataPoints[i].isSetByUser) { return i; }
			}
			return this.dataPoints.Count - 1;
		}

		//lets the user set the code label dependent on an expression
		internal void setCodeLabelsFromExpression() {
			// The getter supplies the {value} tag when none is stored, so the check passes for
			// each point and every label is rebuilt from the current range.
			foreach(dataPoint dp in this.dataPoints) {
				if(dp.codeLabelExpression != null) {
					dp.setCodeLabelFromExpression();
				}
			}
		}
	}


	/// <summary>
	/// One bin: a range, its colour, a lock flag that makes it an anchor for interpolation, the
	/// lowercased expression it was typed as, and a label built from a template.
	/// </summary>
	[Serializable]
	public class dataPoint {
		private String m_expression;
		private String m_codeLabelExpression;
		private dataDef m_codeValue;
		public Color color;
		public Boolean isSetByUser;
		public String codeLabel;

		/// <summary>
		/// Reading creates a 0 to 0 range on demand, so callers and the constructors can write
		/// fromValue and toValue without allocating first.
		/// </summary>
		public dataDef codeValue { 
			get {
				if(this.m_codeValue == null) { this.m_codeValue = new dataDef(); }
				return this.m_codeValue;
			} 
			set {
				this.m_codeValue = value;
			}
		}

		/// <summary>
		/// Private fields are assigned directly, so the expression is not lowercased again and the
		/// label is not regenerated.
		/// </summary>
		public dataPoint(dataPoint copyFrom) {
			this.codeLabel = copyFrom.codeLabel;
			this.color = copyFrom.color;
			this.isSetByUser = copyFrom.isSetByUser;
			this.m_codeLabelExpression = copyFrom.m_codeLabelExpression;
			// Copies the values into a new dataDef, so the copy is independent of the original.
			this.codeValue.fromValue = copyFrom.codeValue.fromValue;
			this.codeValue.toValue = copyFrom.codeValue.toValue;
			this.m_expression = copyFrom.m_expression;
		}

		public dataPoint(Double dataPointvalue, String expressionStr) : this(expressionStr) {
			this.codeValue.fromValue = dataPointvalue;
			this.codeValue.toValue = dataPointvalue;
		}

		public dataPoint(String expressionStr) : this() {
			this.expression = expressionStr;
		}

		public dataPoint() {
			this.color = Color.Empty;
			this.isSetByUser = false;
		}

		public dataPoint(Double fromValue, Double toValue, String expressionStr) : this(expressionStr) {
			this.codeValue.fromValue = fromValue;
			this.codeValue.toValue = toValue;
			this.isSetByUser = false;
		}

		/// <summary>
		/// Lowercasing on set lets tag comparisons such as updateDataPointsMinMax match text typed
		/// as {MIN}; null passes through unchanged.
		/// </summary>
		public String expression {
			get { return this.m_expression; }
			set {
				this.m_expression = this.cleanExpression(value); 
			}
		}

		/// <summary>
		/// Setting the template rebuilds codeLabel at once from the current range.
		/// </summary>
		public String codeLabelExpression {
			get {
				if(this.m_codeLabelExpression == null) {
					this.m_codeLabelExpression = gradientFiller.CODE_LABEL_VALUE_TS_TAG;
				}
				return this.m_codeLabelExpression;
			}
			set {
				this.m_codeLabelExpression = this.cleanCodeLabelExpression(value);
				this.setCodeLabelFromExpression();
			}
		}

		/// <summary>
		/// Replaces every {value} in the template with the formatted range. Example: template
		/// "{value} people" with range 2 to 5 and one decimal place gives "2.0 to 5.0 people".
		/// </summary>
		internal void setCodeLabelFromExpression() {
			this.codeLabel = this.codeLabelExpression;
			if(this.codeLabel != null) {
				this.codeLabel = this.codeLabel.Replace(gradientFiller.CODE_LABEL_VALUE_TS_TAG, getDataExpression());
			}
		}

		private String cleanCodeLabelExpression(String expr) {
			return expr;
		}

		/// <summary>
		/// Places a point index steps into listGap equal steps, from lastPoint's upper edge to
		/// nextPoint's lower edge. Example: 1, 10, listGap 3, index 1 gives distance 3 and a single
		/// value of 4. When lastPoint is a range and nextPoint a single value, the gap between them
		/// is filled instead: 1 to 5 and 10 give 6 to 9, whatever the index.
		/// </summary>
		public static dataDef getMidPoint(dataDef lastPoint, dataDef nextPoint, Int32 listGap, Int32 index) {
			dataDef returnDD = new dataDef();
			Double start = lastPoint.toValue;
			Double end = nextPoint.fromValue;
			Double gap = end - start;
			Double distance = (Double)gap / listGap;
			if(lastPoint.fromValue != lastPoint.toValue && nextPoint.fromValue == nextPoint.toValue) {
				returnDD.fromValue = lastPoint.toValue + 1;
				returnDD.toValue = nextPoint.fromValue - 1;
			} else {
				returnDD.fromValue = returnDD.toValue = start + (distance * index);
			}
			return returnDD;
		}

		private String cleanExpression(String expressionStr) {
			if(expressionStr != null) {
				expressionStr = expressionStr.ToLower();
			}
			return expressionStr;
		}


		public void setCodeValueFromText(String s, Double min, Double max) {
			if(s != null) {
				this.expression = s;
				s = s.Replace(gradientFiller.MINIMUM_VALUE_TS_TAG, min.ToString(System.Globalization.NumberFormatInfo.CurrentInfo));
				s = s.Replace(gradientFiller.MAXIMUM_VALUE_TS_TAG, max.ToString(System.Globalization.NumberFormatInfo.CurrentInfo));
				s = s.Replace(gradientFiller.MID_VALUE_TS_TAG, null);
				// The "to" position is found after tags are replaced, so it matches the parsed text.
				Int32 toPos = s.IndexOf("to");
				if(s != null && s != String.Empty) {
					if(toPos >= 0) {
						// Parsing uses the current culture, as do the min and max written above.
						this.codeValue.fromValue = Convert.ToDouble(s.Substring(0, toPos));
						this.codeValue.toValue = Convert.ToDouble(s.Substring(toPos + 2));
					} else {
						this.codeValue.fromValue = Convert.ToDouble(s);
						this.codeValue.toValue = Convert.ToDouble(s);
					}
				}
			}
		}


		private String getDataExpression() {
			Int32 i = @global.imap.legendDecimalPlaces;
			if(codeValue.fromValue == codeValue.toValue) {
				return codeValue.fromValue.ToString("N" + i);
			} else {
				return codeValue.fromValue.ToString("N" + i) + " to " + codeValue.toValue.ToString("N" + i);
			}
		}
	}

	/// <summary>
	/// Equal from and to mean a single-value point; otherwise the pair is a range.
	/// </summary>
	[Serializable]
	public class dataDef {
		public Double fromValue;
		public Double toValue;
	}

	[Serializable]
	public static class resizer {

		/// <summary>
		/// Example: 50 becomes a factor of 0.5. The cast holds because the other overload returns a
		/// Bitmap or null.
		/// </summary>
		public static Bitmap scaleByPercent(Bitmap bmp, Int32 percent) {
			Single factor = percent / 100.0F;
			return (Bitmap)scaleByPercent(bmp, factor);
		}

		/// <summary>
		/// Every non-null input yields a new bitmap owned by the caller; a factor of 1, zero or
		/// below returns a same-size copy.
		/// </summary>
		public static Image scaleByPercent(Bitmap img, Single factor) {
			if(img != null) {
				Bitmap returnBmp = null;
				if(factor > 0 && factor != 1) {
					Int32 imageWidth = img.Width;
					Int32 imageHeight = img.Height;
					Int32 sourceX = 0;
					Int32 sourceY = 0;
					Int32 destX = 0;
					Int32 destY = 0;

					// Sizes truncate: 101 pixels at 0.5 gives 50. A factor small enough to
					// truncate a side to 0 makes the Bitmap constructor throw.
					Int32 destWidth = (Int32)(imageWidth * factor);
					Int32 destHeight = (Int32)(imageHeight * factor);

					returnBmp = new Bitmap(destWidth, destHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
					// libgdiplus reports 0 dpi for pictures that carry none, and SetResolution
					// refuses 0.
					if (img.HorizontalResolution > 0 && img.VerticalResolution > 0)
						returnBmp.SetResolution(img.HorizontalResolution, img.VerticalResolution);

					Graphics grPhoto = Graphics.FromImage(returnBmp);
					grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

					// Draws the whole source rectangle into the whole destination rectangle, which
					// is what performs the scaling.
					grPhoto.DrawImage(
						img,
						new Rectangle(
							destX,
							destY,
							destWidth,
							destHeight),
						new Rectangle(
							sourceX,
							sourceY,
							imageWidth,
							imageHeight),
						GraphicsUnit.Pixel);

					grPhoto.Dispose();
				} else {
					returnBmp = new Bitmap(img);
				}
				return returnBmp;

			} else { return null; }
		}
	}



	/// <summary>
	/// Holds a bitmap and a colour for run, which works on that bitmap itself.
	/// </summary>
	[Serializable]
	public class opacityFilter {
		private Byte m_opacity;
		private Bitmap m_bmap;
		private Color m_col;

		public opacityFilter() {
		}

		public opacityFilter(Bitmap bmap, Color col) {
			this.m_col = col;
			this.m_bmap = bmap;
		}

		//this method changes the transparent colour of a transparency gif
		public static Bitmap MakeTransparentGif(Bitmap bitmap, Color color) {
			// Re-encodes the bitmap as GIF in memory and copies it byte by byte, changing only the
			// graphic control extension so that the palette index matching the colour becomes
			// transparent. If several table entries match, the last one wins. Returns null for a
			// null input, a stream without the GIF signature or a truncated sub-block.
			if(bitmap != null) {
				Byte R = color.R;
				Byte G = color.G;
				Byte B = color.B;

				System.IO.MemoryStream inMs = new System.IO.MemoryStream();
				bitmap.Save(inMs, System.Drawing.Imaging.ImageFormat.Gif);

				// Bytes are only altered in place, so the output is the same length as the input.
				System.IO.MemoryStream outMs = new System.IO.MemoryStream((Int32)inMs.Length);

				Int32 bytesRead = 0;
				Byte[] buf = new Byte[256];
				Byte transparentIdx = 0;


				//register the read point to the beginning of the byte array
				inMs.Seek(0, System.IO.SeekOrigin.Begin);

				//copy the first 13 bytes of the header as is to the out buffer
				bytesRead = inMs.Read(buf, 0, 13);
				if(buf[0] != 'G' || buf[1] != 'I' || buf[2] != 'F') {
					//not a GIF
					return null;
				}
				outMs.Write(buf, 0, 13);

				// The low three bits of the packed byte give a table of 2 to the power of (bits +
				// 1) entries, so 7 means 256.
				Int32 colorEntriesCount = 0;
				//copy the global color table if it exists (byte 10 holds the flag)
				if((buf[10] & 0x80) > 0) {
					//only a color table of 256 entries is gone through
					colorEntriesCount = 1 << ((buf[10] & 0x07) + 1) == 256 ? 256 : 0;
					// The count runs down from 256, so the first entry read maps to index 0 and
					// the tenth to index 9.
					for(; colorEntriesCount != 0; colorEntriesCount--) {
						//read RGB
						inMs.Read(buf, 0, 3);
						//check if they are the same
						if((buf[0] == R) && (buf[1] == G) && (buf[2] == B)) {
							//note the index of this color as the transparent color
							transparentIdx = (Byte)(256 - colorEntriesCount);
						}
						//write the bytes to the new byte stream
						outMs.Write(buf, 0, 3);
					}
				}

				// Tracks whether the extension being copied is a graphic control extension, the
				// only block whose data is rewritten.
				Boolean isTransparentIndex = false;

				//write the rest = this contains the data interesting to us
				do {
					//read the block introducer
					inMs.Read(buf, 0, 1);
					//write it into the outbuffer
					outMs.Write(buf, 0, 1);
					// '!' starts an extension; any other introducer, such as an image descriptor,
					// switches to a raw copy of the rest of the stream.
					if(buf[0] == '!') {
						//check for the control
						inMs.Read(buf, 0, 1);
						outMs.Write(buf, 0, 1);
						//249 is the graphic control extension
						isTransparentIndex = (buf[0] == 249);
						// Extension data arrives as sub-blocks, each preceded by its length,
						// ending at a zero length.
						do {
							//read the size and then, if necessary, the data
							//buf[0] contains the number of bytes to read/write
							inMs.Read(buf, 0, 1);
							//pass on to buffer
							outMs.Write(buf, 0, 1);
							//if buf is a 0 then were breaking out of the loop
							if(buf[0] == 0) break;
							bytesRead = (Int32)buf[0];
							if(inMs.Read(buf, 0, bytesRead) != bytesRead)
								//invalid GIF = end of buffer before the bytes where all red
								return null;
							// The graphic control sub-block is 4 bytes: a packed byte whose lowest
							// bit flags transparency, a two-byte delay, and the transparent colour
							// index.
							if(isTransparentIndex && bytesRead == 4) {
								//set the transparency flag and the transparent colour index
								buf[0] |= 0x01;
								buf[3] = transparentIdx;
							}
							//write to the stream
							outMs.Write(buf, 0, (int)bytesRead);
						} while(true);
					} else {
						//copy the image data and the trailer as they are
						while(bytesRead > 0) {
							// Copies until a read returns 0 at the end of the stream, which also
							// ends the outer loop.
							bytesRead = inMs.Read(buf, 0, 1);
							outMs.Write(buf, 0, 1);
						}
					}
				} while(bytesRead != 0);
				inMs.Close();

				outMs.Flush();

				// outMs is left open because a Bitmap built from a stream needs that stream for
				// the image's lifetime.
				return new Bitmap(outMs);
			}else { return null; }
		}

		/// <summary>
		/// Makes every pixel opaque on the held bitmap: fully transparent pixels take m_col's RGB,
		/// others keep their colour but lose any partial transparency. Locking as 32bpp ARGB lays
		/// each pixel out as blue, green, red, alpha bytes, the order written below.
		/// </summary>
		public unsafe Bitmap run() {
			System.Drawing.Imaging.BitmapData bmpData
				= this.m_bmap.LockBits(new Rectangle(0, 0,
					this.m_bmap.Width, this.m_bmap.Height),
				System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb
				);

			IntPtr Scan0 = bmpData.Scan0;

			Int32 stride = bmpData.Stride;

			Byte* p = (Byte*)(void*)Scan0;

			// Bytes between the end of one row's pixels and the start of the next; adding it after
			// each row puts p on the next row's first pixel.
			Int32 nOffset = stride - this.m_bmap.Width * 4;
			Int32 nWidth = this.m_bmap.Width;

			for(Int32 y = 0, nHeight = this.m_bmap.Height; y < nHeight; ++y) {
				for(Int32 x = 0; x < nWidth; ++x) {
					//always 4 bytes - always 32bpp
					if(*(p + 3) == 0) {
						*(p + 2) = this.m_col.R;
						*(p + 1) = this.m_col.G;
						*(p + 0) = m_col.B;
					}
					*(p + 3) = 255;
					p += 4;
				}
				p += nOffset;
			}
			// Unlocking writes the changed pixels back into the bitmap.
			this.m_bmap.UnlockBits(bmpData);

			bmpData = null;

			return this.m_bmap;
		}

	}




	/// <summary>
	/// The GDI+ Pen is not serialized; its colour and width are, so the pen property rebuilds it on
	/// first use after loading.
	/// </summary>
	[Serializable]
	public class outlineClass : ITransform {
		[NonSerialized]private Pen m_pen = null;
		private Color m_penColor;
		private Single m_penWidth;
		private IShape m_parentShape = null;

		public Pen GetPen()	{
			return this.pen;
		}
	
		/// <summary>
		/// The setter records colour and width so the serialized fields always follow the current
		/// pen.
		/// </summary>
		private Pen pen {
			get {
				if(this.m_pen == null) {
					this.m_pen = new Pen(this.m_penColor, this.m_penWidth);
				}
				return this.m_pen;
			}
			set {
				this.m_pen = value;
				this.m_penColor = this.m_pen.Color;
				this.m_penWidth = this.m_pen.Width;
			}
		}

		public outlineClass() {
		}

		//this is the outline transformation constructor
		public outlineClass(IShape shap, Pen somePen) {
			// Builds its own pen, so later changes to the caller's pen do not reach this outline.
			this.m_parentShape = shap;
			this.m_pen = new Pen(somePen.Color, somePen.Width);
			this.m_penColor = somePen.Color;
			this.m_penWidth = somePen.Width;
		}

		/// <summary>
		/// Expects "argb,width", e.g. "-16777216,2" for opaque black of width 2. With fewer than
		/// two parts the fields keep their defaults, an empty colour and width 0, and the pen is
		/// built from those.
		/// </summary>
		public  outlineClass(IShape shap, stringUtils sUtils, String loadSettingsStr) {
			this.m_parentShape = shap;
			String[] arrParams = sUtils.split(loadSettingsStr, ",");
			if(arrParams.Length > 1) {
				//1st param - convert to color
				Color col = Color.FromArgb(Convert.ToInt32(arrParams[0]));
				//2nd param - the width of the pen
				Single currBrsh = (Single)Convert.ToDouble(arrParams[1]);
				this.pen = new Pen(col, currBrsh);
			}
		}

		/// <summary>
		/// Produces text such as "outlineClass=-16777216,2".
		/// </summary>
		public String getSaveSettingsStr() {
			// Uses the pen property, which rebuilds the pen from the stored colour and width when
			// needed.
			return "outlineClass=" + this.pen.Color.ToArgb() + "," + this.pen.Width;
		}

		/// <summary>
		/// Copies only the pen; parentShape is left null for the caller to set.
		/// </summary>
		public ITransform clone() {
			outlineClass newOutlineOp = new outlineClass();
			newOutlineOp.pen = new Pen(this.pen.Color, this.pen.Width);
			return newOutlineOp;
		}

		public IShape parentShape {
			get { return this.m_parentShape; }
			set { this.m_parentShape = value; }
		}

		/// <summary>
		/// parentShape must be set. Returns false when the shape has no bitmap, and true otherwise
		/// even if the shape matches none of the three kinds.
		/// </summary>
		public Boolean transform() {
			if(m_parentShape.bitmap != null) {
				Int32 widthInt = (Int32)pen.Width;
				Int32 x = m_parentShape.containingRectangle.X - widthInt / 2;
				Int32 y = m_parentShape.containingRectangle.Y - widthInt / 2;

				polygon pg;

				Graphics g = Graphics.FromImage(m_parentShape.bitmap);
				// The shape is inset by half the pen width, e.g. width 4 draws at 2,2, so the
				// stroke stays within the bitmap; polygons draw themselves from the shape's origin
				// shifted by the same amount.
				Rectangle newSpot = new Rectangle(widthInt / 2, widthInt / 2, m_parentShape.containingRectangle.Width, m_parentShape.containingRectangle.Height);

				if(m_parentShape is polygon) {
					pg = (polygon)m_parentShape;
					pg.draw(g, x, y);
				} else if(m_parentShape is circle) {
					g.DrawEllipse(pen, newSpot);
				} else if(m_parentShape is rectangle) {
					g.DrawRectangle(pen, newSpot);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// The cast throws if tran is another ITransform type; only the pen colour and width are
		/// taken.
		/// </summary>
		public void update(ITransform tran) {
			outlineClass OC = ((outlineClass)tran);
			this.pen = new Pen(OC.pen.Color, OC.pen.Width);
		}
	}
}
