/*
 * Keeps a list of map area shapes and runs bulk operations over them: variable-code assignment and
 * analysis counts, image filter chains, outlines, selection, movement, z-order and the saving and
 * publishing of area images. Most filter setters repeat one sequence per shape: back up the bitmap
 * when the transformation list is empty or restore that backup otherwise, place the filter through
 * the list, rerun the list, and mark the shape modified so crop will cut its image again. Filter
 * getters read only the first shape and return a default when nothing is found. Code assignment
 * often hands the same snapVariableCode instance to several shapes, so a later change to that code
 * is seen by all of them. The collection's own state is a single offset point, shared by scale,
 * clone and SetOffset.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace ZalleLia
{
	/// <summary>
	/// Serializable so the list can be stored with its shapes; the offset field is left out of
	/// serialization.
	/// </summary>
	[Serializable()]
	public class shapeCollection : List<IShape>
	{
		/// <summary>
		/// Excluded from serialization, so after deserialization it holds the default Point (0,0);
		/// SetOffset compares new offsets against it to compute how far to shift.
		/// </summary>
		[NonSerialized()]
		private Point m_ShapesOffset;

		public shapeCollection()
		{
			m_ShapesOffset = new Point(0, 0);
		}

        /// <summary>
        /// Returns a new collection of the matching shapes, or an empty one when codeLabel is null.
        /// The case-insensitive branch skips shapes whose label is null and compares both sides
        /// with ToLower.
        /// </summary>
        public shapeCollection getByCodeLabel(string codeLabel, bool caseSensitive)
        {
            shapeCollection retShapes = new shapeCollection();
            if (codeLabel != null)
            {
                foreach (IShape shape in this)
                {
                    if (
                        (caseSensitive && shape.varCode.codeLabel == codeLabel) ||
                        (!caseSensitive && shape.varCode.codeLabel != null &&
                        shape.varCode.codeLabel.ToLower() == codeLabel.ToLower())
                        )
                    {
                        retShapes.Add(shape);
                    }
                }
            }
            return retShapes;
        }

		/// <summary>
		/// Colours each shape that has a code value and absolute counts, using the colour the
		/// gradient returns; an empty colour leaves that shape untouched.
		/// </summary>
		public void setGradientFill(gradientFiller grad)
		{
			if (grad != null)
			{
				double maxCountDataValue = grad.maxDataValue - grad.minDataValue + grad.minDataValue;
				foreach (IShape shape in this)
				{
					if (shape != null && shape.varCode != null && shape.varCode.codeValue != null)
					{
						if (shape.absoluteCounts != null)
						{
							Color color = grad.getFillColor(shape.absoluteCounts, maxCountDataValue);

							if (!color.IsEmpty)
							{
								bool transformAdded = false;
								// With an empty transformation list the current bitmap is taken as
								// the backup; otherwise the backup is restored first so the rerun
								// chain starts from the unfiltered image instead of stacking on
								// the last result.
								if (shape.transformations.Count == 0)
								{
									shape.forceBackupImg();
								}
								else
								{
									shape.restoreBackupImg();
								}
								// The fill is placed through getSetSingletonItem and cast back,
								// then handed to removeExcept before the chain is rerun.
								fillerClass fill = ((fillerClass)shape.transformations.getSetSingletonItem(new fillerClass(shape, color), ref transformAdded));
								shape.transformations.removeExcept(fill);
								shape.transformations.run();
								shape.isModified = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Matches each shape's pointIndex against the values in varMapping, and the position k of
		/// the first match selects snapVar.codes[k]. Example: pointIndex 2 with varMapping [5, 2,
		/// 7] stops at k = 1, so the shape receives a clone of codes[1].
		/// </summary>
		public void setAssignmentByVarMapping(List<int> varMapping, snapVariable snapVar)
		{
			if (varMapping != null && snapVar != null && snapVar.codes != null)
			{
				foreach (IShape shape in this)
				{
					if (shape.varCode != null && shape.varCode.codeValue != null)
					{
						int mappedIndex = shape.varCode.pointIndex;
						bool done = false;
						for (int k = 0; k < varMapping.Count && !done; k++)
						{
							int val = varMapping[k];
							if (val == mappedIndex && k >= 0 && k < snapVar.codes.Count)
							{
								// A clone is used here, so this shape does not share the code
								// object with snapVar, unlike the update and assign methods below.
								shape.varCode = snapVar.codes[k].clone();
				                // The clone carries the code's own pointIndex, so the shape's
				                // original index is written back to keep later mappings stable.
				                shape.varCode.pointIndex = mappedIndex;
				                shape.absoluteCounts = shape.varCode.analysisData;
								done = true;
							}
						}
					}
				}
			}
		}

		public nonContigList getTransList()
		{
			//return the transform list of the first shape, which should be used to set all others
			if (this.Count > 0)
			{
				// Returns a copy of the first shape's list, so edits to the result do not touch
				// that shape; null when the collection is empty.
				return this[0].transformations.clone();
			}
			return null;
		}

		public void setHandleCursor(bool isHandCursor)
		{
			foreach (IShape shape in this)
			{
				foreach (handleControl handle in shape.handles)
				{
					handle.setCursor(isHandCursor);
				}
			}
		}
		/// <summary>
		/// Copies the label of the snap code whose codeValue matches each shape's code. A shape
		/// with no match gets a fresh, unassigned code that keeps only its code value. Example: a
		/// shape with value "3" and no "3" in svar ends with codeValue "3", a null label and
		/// isAssigned false.
		/// </summary>
		public void updateCodeLabels(snapVariable svar)
		{
			foreach (IShape shape in this)
			{
				bool labelSet = false;
				if (svar != null && svar.codes != null)
				{
					// The loop does not stop at the first match, so when codes repeat a value, the
					// label of the last match wins.
					for (int i = 0; i < svar.codes.Count; i++)
					{
						snapVariableCode snapCode = svar.codes[i];
						snapVariableCode varCode = shape.varCode;
						if (varCode.codeValue == snapCode.codeValue)
						{
							varCode.codeLabel = snapCode.codeLabel;
							shape.varCode = varCode;
							labelSet = true;
						}
					}
				}
				if (!labelSet)
				{
					snapVariableCode newVarCode = new snapVariableCode();
					//don't forget to copy codevalue!!!
					newVarCode.codeValue = shape.varCode.codeValue;
					newVarCode.isAssigned = false;
					shape.varCode = newVarCode;
				}
			}
		}
		
		/// <summary>
		/// False for an empty collection, otherwise true as soon as one shape's code is assigned.
		/// </summary>
		public bool isAnyAssigned()
		{
			if (this.Count == 0)
			{
				return false;
			}
			foreach (IShape shape in this)
			{
				if (shape.varCode.isAssigned)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Empty gives false rather than true, so callers can't treat an empty selection as fully
		/// assigned.
		/// </summary>
		public bool isAllAssigned()
		{
			if (this.Count == 0)
			{
				return false;
			}
			foreach (IShape shape in this)
			{
				if (!shape.varCode.isAssigned)
				{
					return false;
				}
			}
			return true;
		}
		

		/// <summary>
		/// svar and svar.codes are dereferenced without a null check. Every matching code
		/// overwrites both the code's analysis data and the shape's absolute counts.
		/// </summary>
		public void updateAnalysisData(snapVariable svar)
		{
			for (int i = 0; i < this.Count; i++)
			{
				IShape shape = this[i];
				foreach (snapVariableCode code in svar.codes)
				{
					if (code.codeValue == shape.varCode.codeValue)
					{
						shape.varCode.analysisData = code.analysisData;
						shape.absoluteCounts = code.analysisData;
					}
				}
			}
		}


		/// <summary>
		/// A matching code is marked assigned and becomes the shape's varCode by reference, so
		/// shapes with equal values share one object.
		/// </summary>
		public void updateAssignmentsByCodeValue(snapVariable svar, bool resetShapesOutsideCodeList)
		{
			for (int i = 0; i < this.Count; i++)
			{
				IShape shape = this[i];
				bool hit = false;
				for (int j = 0; j < svar.codes.Count; j++)
				{
					snapVariableCode code = svar.codes[j];
					if (code.codeValue == shape.varCode.codeValue)
					{
						code.isAssigned = true;
						shape.varCode = code;
						//update the absoluteCounts
						shape.absoluteCounts = code.analysisData;
						hit = true;
					}
				}
				// A shape with no matching value keeps its code but loses its analysis data,
				// assignment and data-view check; its counts are zeroed only when
				// resetShapesOutsideCodeList is set.
				if (!hit)
				{
					//then the shape is outside (too high or, perhaps, too low) of what's in the code list
					shape.varCode.analysisData = null;
					shape.varCode.isAssigned = false;
					shape.varCode.dataViewIsChecked = false;
					if (resetShapesOutsideCodeList)
					{
						shape.absoluteCounts = 0;
					}
				}
			}
		}

		/// <summary>
		/// Matches on label instead of value; any shape whose label is not found gets a blank code,
		/// which drops its code value too.
		/// </summary>
		public void updateAssignmentsByCodeLabel(snapVariable svar)
		{
			foreach (IShape shape in this)
			{
				bool hit = false;
				for (int j = 0; j < svar.codes.Count; j++)
				{
					snapVariableCode code = svar.codes[j];
					// Labels are compared with ==, so a null label on a shape matches the first
					// null-labelled code found in svar.
					if (code.codeLabel == shape.varCode.codeLabel)
					{
						code.isAssigned = true;
						shape.varCode = code;
						hit = true;
					}
				}
				if (!hit)
				{
					shape.varCode = new snapVariableCode();
				}
			}
		}
		

		/// <summary>
		/// Counts shapes with a non-null code value, whether or not isAssigned is set.
		/// </summary>
		public int getNumAssignedVars()
		{
			int count = 0;
			foreach (IShape shape in this)
			{
				if (shape.varCode.codeValue != null)
				{
					count++;
				}
			}
			return count;
		}

		public void scale(int scalePercent)
		{
			foreach (IShape shape in this)
			{
				// Every shape scales relative to the same shared offset that SetOffset keeps
				// current.
				shape.scale(scalePercent, m_ShapesOffset);
			}
		}

		/// <summary>
		/// Outside results mode, each shape receives its own clone of the painter's transformation
		/// list, re-parented to that shape. The outline pen is taken from the painter's outline
		/// transformation when it has one, otherwise from the pen argument.
		/// </summary>
		public void applyFormatPainter(nonContigList formatPainter, Pen pen)
		{
			outlineClass line = formatPainter.getItem(new outlineClass()) as outlineClass;
			foreach (IShape shape in this)
			{
				if (!global.imap.isResultsMode)
				{
					shape.transformations = formatPainter.clone();
					shape.transformations.setParentShape(shape);
				}
				if (line == null)
				{
					shape.setOutline(pen, true);
				}
				else
				{
					shape.setOutline(line.GetPen(), true);
				}
			}
		}

		/// <summary>
		/// Looks for filters other than brightness, contrast and outline across all shapes. It
		/// returns that filter when exactly one shape has one, and null when none does or when a
		/// second shape also has one, even if both are the same kind.
		/// </summary>
		public ITransform getTransformation()
		{
			brightnessClass tempBrighness = new brightnessClass();
			contrastClass tempContrast = new contrastClass();
			outlineClass tempOutline = new outlineClass();
			ITransform ret = null;
			foreach (IShape shape in this)
			{
				// The three new instances serve only to name the types that getItemExcept passes
				// over.
				ITransform filter = shape.transformations.getItemExcept(tempBrighness, tempContrast, tempOutline);
				if (filter != null)
				{
					if (ret == null)
					{
						ret = filter;
					}
					else
					{
						return null;
					}
				}
			}
			return ret;
		}

		public void removeFiltersExcept(ITransform exceptThisTran)
		{
			foreach (IShape shape in this)
			{
				shape.transformations.removeExcept(exceptThisTran);
			}
		}

		/// <summary>
		/// removeExcept is called with null here, and shapes whose includeOutline is false are
		/// given an outline again with their own pen, or the global pen when they have none.
		/// </summary>
		public void removeFilters()
		{
			foreach (IShape shape in this)
			{
				shape.transformations.removeExcept(null);
				if (!shape.includeOutline)
				{
					Pen p = (shape.pen == null) ? global.myPen : shape.pen;
					shape.setOutline(p, true);
				}
			}
		}

		/// <summary>
		/// Each remove method clears the shape's bitmap after taking the filter off, so the image
		/// has to be produced again before it is drawn.
		/// </summary>
		public void removeFill()
		{
			foreach (IShape shape in this)
			{
				shape.transformations.removeTransType(new fillerClass());
				shape.bitmap = null;
				shape.selectionBitmap = null;
			}
		}

		public void removeColourFilter()
		{
			foreach (IShape shape in this)
			{
				shape.transformations.removeTransType(new colourFilterClass());
				shape.bitmap = null;
			}
		}

		public void removeGrayscale()
		{
			foreach (IShape shape in this)
			{
				shape.transformations.removeTransType(new grayScaleClass());
				shape.bitmap = null;
			}
		}
		public void removeEmboss()
		{
			foreach (IShape shape in this)
			{
				shape.transformations.removeTransType(new embossFilterClass());
				shape.bitmap = null;
			}
		}
		public void removeEdgeDetect()
		{
			foreach (IShape shape in this)
			{
				shape.transformations.removeTransType(new edgeDetectionFilterClass());
				shape.bitmap = null;
			}
		}
		public void removeInversion()
		{
			foreach (IShape shape in this)
			{
				shape.transformations.removeTransType(new inverterClass());
				shape.bitmap = null;
			}
		}

		/// <summary>
		/// Searches every shape, not just the first, through getFilter, which matches the exact
		/// runtime type.
		/// </summary>
		public bool isAnyBrightnessContrastSet()
		{
			ITransform tranBrightness = new brightnessClass();
			ITransform tranContrast = new contrastClass();
			bool isSet = this.getFilter(tranBrightness.GetType()) != null || this.getFilter(tranContrast.GetType()) != null;
			return isSet;
		}

		public void removeBlur()
		{
			foreach (IShape shape in this)
			{
				shape.transformations.removeTransType(new blurClass());
				shape.bitmap = null;
			}
		}

		public void removeOilPainting()
		{
			foreach (IShape shape in this)
			{
				shape.transformations.removeTransType(new randomJitterClass());
				shape.bitmap = null;
			}
		}

		/// <summary>
		/// This and the following opacity getters read only the first shape's chain and return 255
		/// when the collection is empty or the filter is absent.
		/// </summary>
		public byte getGrayscaleOpacity()
		{
			if (this.Count > 0)
			{
				IShape shape = this[0];
				foreach (ITransform t in shape.transformations)
				{
					if (t is grayScaleClass)
					{
						grayScaleClass asCast = (grayScaleClass)t;
						return asCast.opacity.opacity;
					}
				}
			}
			return 255;
		}

		public byte getEdgeOpacity()
		{
			if (this.Count > 0)
			{
				IShape shape = this[0];
				foreach (ITransform t in shape.transformations)
				{
					if (t is edgeDetectionFilterClass)
					{
						edgeDetectionFilterClass asCast = (edgeDetectionFilterClass)t;
						return asCast.opacity.opacity;
					}
				}
			}
			return 255;
		}

		public byte getColourFilterOpacity()
		{
			if (this.Count > 0)
			{
				IShape shape = this[0];
				foreach (ITransform t in shape.transformations)
				{
					if (t is colourFilterClass)
					{
						colourFilterClass asCast = (colourFilterClass)t;
						return asCast.opacity.opacity;
					}
				}
			}
			return 255;
		}

		public byte getEmbossOpacity()
		{
			if (this.Count > 0)
			{
				IShape shape = this[0];
				foreach (ITransform t in shape.transformations)
				{
					if (t is embossFilterClass)
					{
						embossFilterClass asCast = (embossFilterClass)t;
						return asCast.opacity.opacity;
					}
				}
			}
			return 255;
		}

		public inverterClass getInversion()
		{
			if (this.Count > 0)
			{
				IShape shape = this[0];
				foreach (ITransform t in shape.transformations)
				{
					if (t is inverterClass)
					{
						inverterClass asCast = (inverterClass)t;
						return asCast;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the default Color, which is Color.Empty, when no fill is found on the first
		/// shape.
		/// </summary>
		public Color getFillColor()
		{
			Color ret = new Color();
			if (this.Count > 0)
			{
				IShape shape = this[0];
				foreach (ITransform t in shape.transformations)
				{
					if (t is fillerClass)
					{
						fillerClass asCast = (fillerClass)t;
						Color col = asCast.color;
						return col;
					}
				}
			}
			return ret;
		}

		public byte getOpacity()
		{
			if (this.Count > 0)
			{
				IShape shape = this[0];
				foreach (ITransform t in shape.transformations)
				{
					if (t is opacityFilterClass)
					{
						opacityFilterClass asCast = (opacityFilterClass)t;
						return asCast.opacity;
					}
				}
			}
			return 255;
		}

		/// <summary>
		/// Returns jitterValue minus one; for example a jitterValue of 4 reports 3. Returns 0 when
		/// there is no jitter filter.
		/// </summary>
		public short getOilPaintingValue()
		{
			if (this.Count > 0)
			{
				IShape shape = this[0];
				foreach (ITransform t in shape.transformations)
				{
					if (t is randomJitterClass)
					{
						randomJitterClass asCast = (randomJitterClass)t;
						return (short)(asCast.jitterValue - 1);
					}
				}
			}
			return 0;
		}

		public int getBrightness()
		{
			if (this.Count > 0)
			{
				IShape shape = this[0];
				foreach (ITransform t in shape.transformations)
				{
					if (t is brightnessClass)
					{
						brightnessClass asCast = (brightnessClass)t;
						return asCast.brightnessValue;
					}
				}
			}
			return 0;
		}

		public int getContrast()
		{
			if (this.Count > 0)
			{
				IShape shape = this[0];
				foreach (ITransform t in shape.transformations)
				{
					if (t is contrastClass)
					{
						contrastClass asCast = (contrastClass)t;
						return asCast.contrastValue;
					}
				}
			}
			return 0;
		}

		public int getBlur()
		{
			if (this.Count > 0)
			{
				IShape shape = this[0];
				foreach (ITransform t in shape.transformations)
				{
					if (t is blurClass)
					{
						blurClass asCast = (blurClass)t;
						return asCast.blurUiValue;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// counter is incremented for each shape but never read.
		/// </summary>
		public void setBrightness(int brightnessValue)
		{
			int counter = 0;
			foreach (IShape shape in this)
			{
				counter++;
				bool transformAdded = false;
				if (shape.transformations.Count == 0)
				{
					shape.forceBackupImg();
				}
				else
				{
					shape.restoreBackupImg();
				}
                // Unlike blur and the other image filters below, brightness and contrast are not
                // followed by removeExcept, so other filters in the chain are left in place when
                // the chain reruns.
                brightnessClass toSet = (brightnessClass)shape.transformations.getSetSingletonItem(new brightnessClass(shape, brightnessValue), ref transformAdded);
				shape.transformations.run();
				shape.isModified = true;
			}
		}

		public void setContrast(int contrastValue)
		{
			foreach (IShape shape in this)
			{
				bool transformAdded = false;
				if (shape.transformations.Count == 0)
				{
					shape.forceBackupImg();
				}
				else
				{
					shape.restoreBackupImg();
				}
                contrastClass toSet = (contrastClass)shape.transformations.getSetSingletonItem(new contrastClass(shape, contrastValue), ref transformAdded);
				shape.transformations.run();
				shape.isModified = true;
			}
		}

		public void setBlur(short blurValue)
		{
			bool transformAdded;
			foreach (IShape shape in this)
			{
				transformAdded = false;
				if (shape.transformations.Count == 0)
				{
					shape.forceBackupImg();
				}
				else
				{
					shape.restoreBackupImg();
				}
				blurClass blur = (blurClass)shape.transformations.getSetSingletonItem(new blurClass(shape, blurValue), ref transformAdded);
				shape.transformations.removeExcept(blur);
				shape.transformations.run();
				shape.isModified = true;
			}
		}

		public void setOilPainting(short oilPaintingValue)
		{
			bool transformAdded;
			foreach (IShape shape in this)
			{
				transformAdded = false;
				if (shape.transformations.Count == 0)
				{
					shape.forceBackupImg();
				}
				else
				{
					shape.restoreBackupImg();
				}
				randomJitterClass jitter = (randomJitterClass)shape.transformations.getSetSingletonItem(new randomJitterClass(shape, oilPaintingValue), ref transformAdded);
				shape.transformations.removeExcept(jitter);
				shape.transformations.run();
				shape.isModified = true;
			}
		}

		public void setGrayScale()
		{
			bool transformAdded;
			foreach (IShape shape in this)
			{
				transformAdded = false;
				if (shape.transformations.Count == 0)
				{
					shape.forceBackupImg();
				}
				else
				{
					shape.restoreBackupImg();
				}
				grayScaleClass grayscale = (grayScaleClass)shape.transformations.getSetSingletonItem(new grayScaleClass(shape), ref transformAdded);
				shape.transformations.removeExcept(grayscale);
				shape.transformations.run();
				shape.isModified = true;
			}
		}

		/// <summary>
		/// No backup or restore is done here; only the opacity filter itself is run, followed by
		/// checkRunOutline, instead of the whole chain.
		/// </summary>
		public void setOpacity(byte opacity)
		{
			bool transformAdded;
			foreach (IShape shape in this)
			{
				transformAdded = false;
				opacityFilterClass opacityFilter = (opacityFilterClass)shape.transformations.getSetSingletonItem(new opacityFilterClass(shape, opacity), ref transformAdded);
				opacityFilter.transform();
				shape.transformations.checkRunOutline();
				shape.isModified = true;
			}
		}

		public void setEmboss()
		{
			bool transformAdded;
			foreach (IShape shape in this)
			{
				transformAdded = false;
				if (shape.transformations.Count == 0)
				{
					shape.forceBackupImg();
				}
				else
				{
					shape.restoreBackupImg();
				}
				embossFilterClass emboss = (embossFilterClass)shape.transformations.getSetSingletonItem(new embossFilterClass(shape), ref transformAdded);
				shape.transformations.removeExcept(emboss);
				shape.transformations.run();
				shape.isModified = true;
			}
		}

		/// <summary>
		/// Only shapes that already have an inverter are changed; setGrayscaleOpacity and
		/// setEmbossOpacity below instead go through getSetSingletonItem.
		/// </summary>
		public void setInversionOpacity(byte opacity)
		{
			foreach (IShape shape in this)
			{
				inverterClass inverter = (inverterClass)shape.transformations.getItem(new inverterClass());
				if (inverter != null)
				{
					inverter.opacity.opacity = opacity;
					inverter.opacity.transform();
					shape.isModified = true;
				}
			}
		}

		public void setGrayscaleOpacity(byte opacity)
		{
			bool transformAdded;
			foreach (IShape shape in this)
			{
				transformAdded = false;
				grayScaleClass grayscale = (grayScaleClass)shape.transformations.getSetSingletonItem(new grayScaleClass(shape), ref transformAdded);
				grayscale.opacity.opacity = opacity;
				grayscale.opacity.transform();
				shape.isModified = true;
			}
		}

		public void setEmbossOpacity(byte opacity)
		{
			bool transformAdded;
			foreach (IShape shape in this)
			{
				transformAdded = false;
				embossFilterClass emboss = (embossFilterClass)shape.transformations.getSetSingletonItem(new embossFilterClass(shape), ref transformAdded);
				emboss.opacity.opacity = opacity;
				emboss.opacity.transform();
				shape.isModified = true;
			}
		}

		public void setColourFilterOpacity(byte opacity)
		{
			foreach (IShape shape in this)
			{
				colourFilterClass colourFilter = (colourFilterClass)shape.transformations.getItem(new colourFilterClass());
				if (colourFilter != null)
				{
					//necessary to ensure that the opacity bitmap is synced with the colourfilter bitmap
					colourFilter.opacity.parentShape.bitmap = shape.bitmap;
					colourFilter.opacity.opacity = opacity;
					colourFilter.opacity.transform();
					shape.isModified = true;
				}
			}
		}

		public void setEdgeOpacity(byte opacity)
		{
			bool transformAdded;
			foreach (IShape shape in this)
			{
				transformAdded = false;
				edgeDetectionFilterClass edge = (edgeDetectionFilterClass)shape.transformations.getSetSingletonItem(new edgeDetectionFilterClass(shape), ref transformAdded);
				edge.opacity.opacity = opacity;
				edge.opacity.transform();
				shape.isModified = true;
			}
		}

		public void setEdgeDetection()
		{
			bool transformAdded;
			foreach (IShape shape in this)
			{
				transformAdded = false;
				if (shape.transformations.Count == 0)
				{
					shape.forceBackupImg();
				}
				else
				{
					shape.restoreBackupImg();
				}
				edgeDetectionFilterClass edge = (edgeDetectionFilterClass)shape.transformations.getSetSingletonItem(new edgeDetectionFilterClass(shape), ref transformAdded);
				shape.transformations.removeExcept(edge);
				shape.transformations.run();
				shape.isModified = true;
			}
		}

		public void setOutline(Pen pen, bool includeLine)
		{
			foreach (IShape shape in this)
			{
				shape.setOutline(pen, includeLine);
			}
		}

		/// <summary>
		/// The rerun happens only when getSetSingletonItem reports the inverter as newly added. If
		/// the chain already held items, the old backup is restored first and then retaken, so the
		/// inverter works on the unfiltered image. An inverter that was already there leaves the
		/// shape unchanged.
		/// </summary>
		public void setInversion(byte opacity)
		{
			bool transformAdded;
			bool backupNeedsRestore;
			foreach (IShape shape in this)
			{
				transformAdded = false;
				backupNeedsRestore = false;
				if (shape.transformations.Count == 0)
				{
					shape.forceBackupImg();
				}
				else
				{
					backupNeedsRestore = true;
				}
				inverterClass inverter = (inverterClass)shape.transformations.getSetSingletonItem(new inverterClass(shape, opacity), ref transformAdded);
				shape.transformations.removeExcept(inverter);
				if (transformAdded)
				{
					if (backupNeedsRestore)
					{
						shape.restoreBackupImg();
					}
					shape.forceBackupImg();
					shape.transformations.run();
					shape.isModified = true;
				}
			}
		}

		public void restoreBackupBitmap()
		{
			foreach (IShape shape in this)
			{
				shape.restoreBackupImg();
			}
		}

		/// <summary>
		/// Returns the first filter whose exact runtime type equals filterType, searching shapes in
		/// list order; instances of a subclass do not match.
		/// </summary>
		public ITransform getFilter(Type filterType)
		{
			foreach (IShape shape in this)
			{
				foreach (ITransform t in shape.transformations)
				{
					if (t.GetType() == filterType)
					{
						return t;
					}
				}
			}
			return null;
		}

		public void setColourFilter(Color col)
		{
			bool transformAdded;
			foreach (IShape shape in this)
			{
				transformAdded = false;
				if (shape.transformations.Count == 0)
				{
					shape.forceBackupImg();
				}
				else
				{
					shape.restoreBackupImg();
				}
				colourFilterClass colcast = (colourFilterClass)shape.transformations.getSetSingletonItem(new colourFilterClass(shape, col), ref transformAdded);
				shape.transformations.removeExcept(colcast);
				shape.transformations.run();
				shape.isModified = true;
			}
		}

		public void setFill(Color col, bool isSelected)
		{
			bool transformAdded;
			foreach (IShape shape in this)
			{
				transformAdded = false;
				if (shape.transformations.Count == 0)
				{
					shape.forceBackupImg();
				}
				else
				{
					shape.restoreBackupImg();
				}
				fillerClass fill = (fillerClass)shape.transformations.getSetSingletonItem(new fillerClass(shape, col), ref transformAdded);
				shape.transformations.removeExcept(fill);
				shape.transformations.run();
				shape.isModified = true;
			}
		}

		/// <summary>
		/// Assumes every shape has a pen; the dash style is set on each shape's existing Pen
		/// object.
		/// </summary>
		public void setPenDashStyle(System.Drawing.Drawing2D.DashStyle dash)
		{
			foreach (IShape shape in this)
			{
				shape.pen.DashStyle = dash;
			}
		}

        public void crop(Image origImage, bool updateContainingRect)
        {
            crop(origImage, updateContainingRect, false);
        }

		/// <summary>
		/// With onlyTransformed, shapes whose chain holds nothing but an outline are skipped. A
		/// polygon can have its containing rectangle recomputed first, and the image is cut from
		/// origImage only when it was never created or the shape is modified.
		/// </summary>
		public void crop(Image origImage, bool updateContainingRect, bool onlyTransformed)
		{
			for (int i = 0; i < this.Count; i++)
			{
				IShape shape = this[i];
                bool crop = true;
                if (onlyTransformed)
                {
                    ITransform filter = shape.transformations.getItemExcept(new outlineClass());
                    if (filter == null)
                    {
                        crop = false;
                    }
                }
                if (crop)
                {
                    if (updateContainingRect && shape is polygon)
                    {
                        polygon poly = (polygon)shape;
                        poly.setContainingRect();
                    }
                    if ((!shape.isImageCreated || shape.isModified))
                    {
                        shape.cropImageFile(origImage, shape);
                    }
                }
            }
        }

		/// <summary>
		/// A brightness of 0 is dropped from the chain; any other value stays. removeZeroContrast
		/// applies the same rule to contrast.
		/// </summary>
		public void removeZeroBrightness()
		{
			foreach (IShape shape in this)
			{
				brightnessClass brightness = (brightnessClass)shape.transformations.getItem(new brightnessClass());
				if (brightness != null && brightness.brightnessValue == 0)
				{
					shape.transformations.removeTransType(new brightnessClass());
				}
			}
		}

		public void removeZeroContrast()
		{
			foreach (IShape shape in this)
			{
				contrastClass contrast = (contrastClass)shape.transformations.getItem(new contrastClass());
				if (contrast != null && contrast.contrastValue == 0)
				{
					shape.transformations.removeTransType(new contrastClass());
				}
			}
		}

		/// <summary>
		/// Gives a shape a new temp path when it has none or the file is gone, then writes its
		/// bitmap there as PNG bytes; shapes without a bitmap keep whatever file already exists.
		/// </summary>
		public void save()
		{
			fileUtils fu = new fileUtils();
			foreach (IShape shape in this)
			{
				if (shape.tempFilePath == null || !fu.checkFileExists(shape.tempFilePath))
				{
					shape.setTempFilePath();
				}
				MemoryStream ms = new MemoryStream();
				if (shape.bitmap != null)
				{
					shape.bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
					byte[] bufStr = ms.ToArray();
					fu.writeBinaryFile(shape.tempFilePath, bufStr);
				}
			}
		}

		/// <summary>
		/// Tests the shapes held by global.imap.shapes, not this collection's own items, and
		/// returns on the first hit.
		/// </summary>
		public bool isPointInShapes(Point pt, bool isCurrentlySelected)
		{
			shapeCollection shapes = global.imap.shapes;
			foreach (IShape shape in shapes)
			{
				if (shape.isPointInShape(pt, isCurrentlySelected))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Builds ids from vName and the code value. Shapes that share a value get numbered
		/// suffixes, and uncoded shapes use their 1-based position plus "x". Example with vName "v"
		/// and values "2", "2", "5", null gives v_2_1, v_2_2, v_5 and v_4x. Each divId is
		/// global.divIdPrefix followed by the id.
		/// </summary>
		public void setShapeIds(string vName)
		{
			string prefixStr = vName + "_";
			// isCompound is reset first so flags from an earlier call can't suppress numbering.
			for (int x = 0; x < this.Count; x++)
			{
				IShape shape = this[x];
				shape.isCompound = false;
			}
			
			for (int i = 0; i < this.Count; i++)
			{
				IShape shape1 = this[i];

				// A shape already numbered as the later member of a group is skipped, so it is not
				// renumbered when its own turn comes.
				if (!shape1.isCompound)
				{
					int k = 0;
					for (int j = i + 1; j < this.Count; j++)
					{
						IShape shape2 = this[j];
						if (shape1.varCode.codeValue != null && shape1.varCode.codeValue== shape2.varCode.codeValue)
						{
							if (k == 0)
							{
								k++;
								shape1.varIdStr = prefixStr + shape1.varCode.codeValue + "_" + k;
								shape1.divId = global.divIdPrefix + shape1.varIdStr;
								shape1.isCompound = true;
							}
							k++;
							shape2.varIdStr = prefixStr + shape2.varCode.codeValue + "_" + k;
							shape2.divId = global.divIdPrefix + shape2.varIdStr;
							shape2.isCompound = true;
						}
					}
				}
				
				if (!shape1.isCompound)
				{
					if (shape1.varCode.codeValue == null)
					{
						shape1.varIdStr = prefixStr + (i + 1) + "x";
						shape1.divId = global.divIdPrefix + shape1.varIdStr;
					}
					else
					{
						shape1.varIdStr = prefixStr + shape1.varCode.codeValue;
						shape1.divId = global.divIdPrefix + shape1.varIdStr;
					}
				}
			}
		}

		/// <summary>
		/// Builds each shape's divListStr as a quoted, comma-separated list of divIds, starting
		/// with its own. It lists every other shape with the same value when the shape is compound.
		/// Otherwise, under the inclusive single-bar scale, it lists every shape whose numeric
		/// value is at least its own, or at most its own when the scale is reversed. It must run
		/// after setShapeIds, because it reads isCompound and divId.
		/// </summary>
		private void setShapeIdLists()
		{
			for (int x = 0; x < this.Count; x++)
			{
				IShape shape = this[x];
				//initialize this to avoid "memory caching" problems between snapshots
				shape.divListStr = null;
			}
			for (int i = 0; i < this.Count; i++)
			{
				IShape shape1 = this[i];
				for (int j = 0; j < this.Count; j++)
				{
					if (i != j)
					{
						IShape shape2 = this[j];
						string var1Str = shape1.varCode.codeValue;
						string var2Str = shape2.varCode.codeValue;
						
						if (shape1.isCompound && var1Str!=null&& var1Str == var2Str)
						{
							if (shape1.divListStr == null)
							{
								shape1.divListStr = "'" + shape1.divId + "',";
							}
							shape1.divListStr += "'" + shape2.divId + "',";
						}
						else if (var1Str != null && var2Str != null && global.imap.GetInclusiveSingleBarScale())
						{
							bool add = false;
							if (!global.imap.isReversedScale)
							{
								// Convert.ToInt32 throws FormatException when a code value is not
								// a whole number.
								add = (Convert.ToInt32(var1Str) <= Convert.ToInt32(var2Str));
							}
							else
							{
								add = (Convert.ToInt32(var1Str) >= Convert.ToInt32(var2Str));
							}
							if (add)
							{
								if (shape1.divListStr == null)
								{
									shape1.divListStr = "'" + shape1.divId + "',";
								}
								shape1.divListStr += "'" + shape2.divId + "',";
							}
						}
					}
				}
				// Trims the trailing comma, so divIds "a" and "b" become 'a','b'. A shape that
				// collected nothing gets just its own quoted divId.
				if (shape1.divListStr != null && shape1.divListStr.Length > 0)
				{
					shape1.divListStr = shape1.divListStr.Substring(0, shape1.divListStr.Length - 1);
				}
				else
				{
					shape1.divListStr = "'" + shape1.divId + "'";
				}
			}
		}

		/// <summary>
		/// Order matters: ids and compound flags must exist before the lists are built.
		/// </summary>
		public void setDivListStr(string vName)
		{
			this.setShapeIds(vName);
			this.setShapeIdLists();
		}

		/// <summary>
		/// Copies each coded shape's temp image into folderStr and returns only the newly chosen
		/// publish paths. A path already stored on the shape is reused and is not added to the
		/// returned list.
		/// </summary>
		public StringCollection saveImages(string folderStr, snapVariable svar, string pubNamePrefix)
		{
			fileUtils fu = new fileUtils();
			StringCollection pubFilePaths = new StringCollection();
			if (!fu.checkDirExists(folderStr))
			{
				fu.createDir(folderStr);
			}

			for (int x = 0; x < this.Count; x++)
			{
				IShape shape = this[x];
				string codeImgStr = null;
				string imgFileName = fu.getFileName(shape.tempFilePath);
				// Convert.ToInt32 turns a null code value into 0, which the range check below then
				// skips.
				int codeValue = Convert.ToInt32(shape.varCode.codeValue);
				
				string path = null;
				
				//code values start at 1
				if (codeValue > 0 && codeValue <= svar.codes.Count)
				{
					if (shape.publishedFilePath != null)
					{
						path = shape.publishedFilePath; //re-use the existing path
					}
					else
					{
						codeImgStr = svar.codes[codeValue - 1].areaImagePath; //using 0-based
						if (codeImgStr != null)
						{
							imgFileName = codeImgStr;
						}
						string imageFileNameOnly = fu.getFileName(imgFileName);
						if (pubNamePrefix != null)
						{
							imageFileNameOnly = pubNamePrefix + "_" + shape.varIdStr + ".png";
						}
						// The name comes from the code's stored image path, or the temp file name
						// when that is null, unless pubNamePrefix is given. Example: prefix "pub"
						// and id "v_3" give "pub_v_3.png".
						path = folderStr + "\\" + imageFileNameOnly;
						pubFilePaths.Add(path);
						//store the path so we can re-use it next run
						shape.publishedFilePath = path;
					}
					File.Copy(shape.tempFilePath, path, true);
					//update the varcode so that we have the most current temp image
					//path to store in the serialized file.
					svar.codes[codeValue - 1].areaImagePath = shape.tempFilePath;
				}
			}
			return pubFilePaths;
		}

		/// <summary>
		/// The count comes from outline transformations, not from includeOutline. When no shape has
		/// one, all shapes get includeOutline true; otherwise all get false.
		/// </summary>
		public void setIncludeLine()
		{
			int numInc = this.getNumIncludeLine();
			if (numInc == 0)
			{
				//then set the whole shapes as included
				setIncludeLine(true);
			}
			else
			{
				//just reverse the selections so those that were selected are deselected and vice-versa
				setIncludeLine(false);
			}
		}


		/// <summary>
		/// When no shape is inactive, all become inactive; when at least one is, all become active.
		/// </summary>
		public void setInactive()
		{
			int numInc = this.getNumInactive();
			if (numInc == 0)
			{
				//then set the whole shapes as included
				setInactive(true);
			}
			else
			{
				//just reverse the selections so those that were selected are deselected and vice-versa
				setInactive(false);
			}
		}

		private void setInactive(bool isInactive)
		{
			foreach (IShape shape in this)
			{
				shape.isInactive = isInactive;
				shape.isModified = true;
			}
		}

		private void setIncludeLine(bool isInclude)
		{
			foreach (IShape shape in this)
			{
				shape.includeOutline = isInclude;
				shape.isModified = true;
			}
		}

		/// <summary>
		/// Compares containingRectangle area and keeps the first of equal minima. Indexing this[0]
		/// on an empty collection throws ArgumentOutOfRangeException.
		/// </summary>
		public IShape getSmallest()
		{
			if (Count == 1)
			{
				return this[0];
			}
			else
			{
				IShape smallest = this[0];
				for (int i = 0; i < Count; i++)
				{
					IShape shape = this[i];
					int myArea = shape.containingRectangle.Width * shape.containingRectangle.Height;
					int smallestArea = smallest.containingRectangle.Width * smallest.containingRectangle.Height;
					if (myArea < smallestArea)
					{
						smallest = shape;
					}
				}
				return smallest;
			}
		}

		public int getNumInactive()
		{
			int x = 0;
			for (int i = 0; i < Count; i++)
			{
				IShape shape = this[i];
				if (shape.isInactive)
				{
					x++;
				}
			}
			return x;
		}

		public void setSelection(bool visible, bool updateHandles)
		{
			foreach (IShape shape in this)
			{
				shape.setSelection(visible, updateHandles);
			}
		}

		/// <summary>
		/// rec is a struct copy, so Inflate affects only this method. A 100x50 rectangle at (10,10)
		/// becomes 110x60 at (5,5), and shapes nested in that bound are appended to selShapes.
		/// </summary>
		public void addShapesInRecToSelShapes(shapeCollection selShapes, Rectangle rec)
		{
			rec.Inflate(5, 5);
			rectangle bound = new rectangle(1);
			bound.containingRectangle = rec;
			foreach (IShape shape in this)
			{
				if (shape.isNestedIn(bound))
				{
					selShapes.Add(shape);
				}
			}
		}

		public void removeAllExceptThisShape(IShape notThisShape)
		{
			// Walks backwards so that removing an item does not shift the indexes still to be
			// visited.
			for (int i = this.Count - 1; i >= 0; i--)
			{
				IShape shape = this[i];
				if (shape != notThisShape)
				{
					shape.setSelection(false,true);
					this.Remove(shape);
				}
			}
		}

		public int getNumIncludeLine()
		{
			int numInc = 0;
			for (int index = 0; index < this.Count; index++)
			{
				IShape shape = this[index];
				ITransform t = shape.transformations.getItem(new outlineClass());
				if (t != null)
				{
					numInc++;
				}
			}
			return numInc;
		}

		/// <summary>
		/// Each shape receives a new Pen carrying only the colour and width of p.
		/// </summary>
		public void setPen(Pen p)
		{
			foreach(IShape shape in this)
			{
				shape.pen = new Pen(p.Color, p.Width);
			}
		}

		/// <summary>
		/// Asks the user through a yes/no box when the code already belongs to other areas, or when
		/// any shape here is assigned a different value. Returns true when no message is needed or
		/// the user accepts.
		/// </summary>
		private bool checkNewCode(snapVariableCode code)
		{
			bool cont = true;
			bool codeHasPolys = false;
			if (code.isAssigned)
			{
				codeHasPolys = true;
			}
			bool assignedHasDiffCodes = false;
			bool currentHasCode = false;
			foreach (IShape shape in this)
			{
				if (shape.varCode.isAssigned)
				{
					if (shape.varCode.codeValue != code.codeValue)
					{
						assignedHasDiffCodes = true;
					}
					else
					{
						currentHasCode = true;
					}
				}
			}
			string msg = null;
			// codeHasPolys comes only from code.isAssigned, and currentHasCode is true when some
			// assigned shape here already has this code's value.
			if (codeHasPolys && !currentHasCode)
			{
				msg = "This code is already assigned to a different area.\n";
			}
			if (assignedHasDiffCodes)
			{
				if (this.Count > 1)
				{
					// msg may still be null at this point; concatenating to null in C# yields just
					// the appended text.
					msg += "One or more of these areas is associated with a different code.\n";
				}
				else
				{
					msg += "This area is already associated with a different code.\n";
				}
			}

			if (msg != null)
			{
				msg += "Would you like to continue?";
				bool ok = global.msgBox_YesNo(msg);
				if (!ok)
				{
					cont = false;
				}
			}
			return cont;
		}

		public void setFirstCoords()
		{
			foreach (IShape shape in this)
			{
				shape.setFirstCoords();
			}
		}

		/// <summary>
		/// Returns the rotation of the first polygon whose rotation is set, or a new rotationData
		/// when none is.
		/// </summary>
		public rotationData getRotation()
		{
			foreach (IShape shape in this)
			{
				if (shape is polygon)
				{
					polygon poly = (polygon)shape;
					if (poly.rotation.isSet)
					{
						return poly.rotation;
					}
				}
			}
			rotationData rot = new rotationData();
			return rot;
		}

		internal bool isAnyAnalysisDataSet()
        {
            foreach (IShape shape in this)
            {
                if (shape.absoluteCounts != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Once checkNewCode passes, every shape gets the same code instance, and its counts come
        /// from global.imap for that code's value.
        /// </summary>
        public bool assignCode(ref snapVariableCode code)
		{
			if (checkNewCode(code))
			{
				for (int x = 0; x < this.Count; x++)
				{
					IShape shape = (IShape)this[x];
					shape.absoluteCounts = global.imap.getAnalysisData(code.codeValue);
					// The shape's previous code is unmarked before it is replaced, so that code no
					// longer appears assigned.
					shape.varCode.isAssigned = false;
					code.isAssigned = true;
					shape.varCode = code;
				}
                return true;
			}
            return false;
		}

		internal void setPointIndeces()
		{
			foreach (IShape shape in this)
			{
				// Code values are 1-based and point indexes 0-based, so "1" maps to 0; a null
				// value gives -1.
				shape.varCode.pointIndex = Convert.ToInt32(shape.varCode.codeValue) - 1;
			}
		}

		/// <summary>
		/// Reports a single kind only when every rectangle, circle and polygon in the list agrees;
		/// a mix returns none at the first conflict. Two squares give square, and square plus
		/// rectangle gives none. Empty lists and other shape kinds leave none.
		/// </summary>
		public shapeType_enum getShapeType()
		{
			shapeType_enum shapeType = shapeType_enum.none;
			foreach (IShape shape in this)
			{
				if (shape is rectangle)
				{
					rectangle rectangle = (rectangle)shape;
					if (rectangle.isSquare)
					{
						switch (shapeType)
						{
							case shapeType_enum.none:
							case shapeType_enum.square:
								shapeType = shapeType_enum.square;
								break;
							default:
								return shapeType_enum.none;
						}
					}
					else
					{
						switch (shapeType)
						{
							case shapeType_enum.none:
							case shapeType_enum.rectangle:
								shapeType = shapeType_enum.rectangle;
								break;
							default:
								return shapeType_enum.none;
						}
					}
				}
				else if (shape is circle)
				{
					switch (shapeType)
					{
						case shapeType_enum.none:
						case shapeType_enum.cirle:
							shapeType = shapeType_enum.cirle;
							break;
						default:
							return shapeType_enum.none;
					}
				}
				else if (shape is polygon)
				{
					switch (shapeType)
					{
						case shapeType_enum.none:
						case shapeType_enum.polygon:
							shapeType = shapeType_enum.polygon;
							break;
						default:
							return shapeType_enum.none;
					}
				}
			}
			return shapeType;
		}

		public void moveTo(int x, int y, Rectangle imgBounds)
		{
			foreach (IShape shape in this)
			{
				shape.moveTo(x, y, imgBounds);
			}
		}

		internal void setPointsBeforeResize()
		{
			foreach (IShape shape in this)
			{
				shape.setPointsBeforeResize();
			}
		}

		internal void setPointsBeforeResize(float sizeFactor)
		{
			foreach (IShape shape in this)
			{
				shape.setPointsBeforeResize(sizeFactor);
			}
		}

		/// <summary>
		/// A zero move is skipped, so shapes are not touched when nothing changes.
		/// </summary>
		public void moveBy(int x, int y, Rectangle imgBounds)
		{
			if (x != 0 || y != 0)
			{
				foreach (IShape shape in this)
				{
					shape.moveBy(x, y, imgBounds);
				}
			}
		}

		public void moveBy(int x, int y)
		{
			if (x != 0 || y != 0)
			{
				foreach (IShape shape in this)
				{
					shape.moveBy(x, y);
				}
			}
		}

		/// <summary>
		/// Returns a new Pen in both branches, so callers may change or dispose it without
		/// affecting any shape or the global pen.
		/// </summary>
		public Pen getPen()
		{
			if (this.Count > 0)
			{
				return new Pen(this[0].pen.Color, this[0].pen.Width);
			}
			return new Pen(global.myPen.Color, global.myPen.Width);
		}

		public void setIsSelected(shapeCollection selectedShapes)
		{
			for (int i = 0; i < this.Count; i++)
			{
				IShape shape = this[i];
				if (selectedShapes.Contains(shape))
				{
					shape.isSelected = true;
				}
				else
				{
					shape.isSelected = false;
				}
			}
		}

		/// <summary>
		/// Points every handle back at the shape that holds it, which is needed after handles are
		/// copied or deserialized.
		/// </summary>
		public void setHandleParent()
		{
			foreach (IShape shape in this)
			{
				foreach (handleControl handle in shape.handles)
				{
					handle.ownerShape = shape;
				}
			}
		}

		/// <summary>
		/// With deepCopy false, the new list holds the same shape objects. The offset is copied
		/// either way.
		/// </summary>
		public shapeCollection clone(bool deepCopy, bool copyHandles)
		{
            shapeCollection ret = new shapeCollection();
			ret.m_ShapesOffset = new Point(m_ShapesOffset.X, m_ShapesOffset.Y);
			foreach (IShape shape in this)
			{
				if (deepCopy)
				{
					ret.Add(shape.clone(copyHandles));
				}
				else
				{
					ret.Add(shape);
				}
			}
			return ret;
		}

		/// <summary>
		/// A shape counts only when the two overlap and neither is nested in the other. isInFront
		/// is set when an overlapping shape has a lower zOrder, or an equal zOrder and comes after
		/// testShap in the list. isBehind is set when it has a higher zOrder, or an equal one and
		/// comes before testShap.
		/// </summary>
		public shapeCollection getOverlaps(IShape testShap, ref bool isInFront, ref bool isBehind)
		{
			shapeCollection ret = new shapeCollection();
			bool done = false;
			foreach (IShape shape in this)
			{
				if (testShap == shape)
				{
					//necessary to avoid comparing a shape with itself(always overlaps!)
					//but need to still count the shapes that come after this
					done = true;
				}
				else if (testShap.overlaps(shape) || shape.overlaps(testShap))
				{
					if (!shape.isNestedIn(testShap) && !testShap.isNestedIn(shape))
					{
						ret.Add(shape);
						if (shape.zOrder == testShap.zOrder)
						{
							if (done)
							{
								isInFront = true;
							}
							else
							{
								isBehind = true;
							}
						}
						else if (shape.zOrder < testShap.zOrder)
						{
							isInFront = true;
						}
						else if (shape.zOrder > testShap.zOrder)
						{
							isBehind = true;
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// The range is inclusive at both ends: with from 2 and to 4, z-orders 2, 3 and 4 each go
		/// up by one, and others stay.
		/// </summary>
		public void incrementZorder(int from, int to)
		{
			foreach (IShape shape in this)
			{
				if (shape.zOrder >= from && shape.zOrder <= to)
				{
					shape.zOrder += 1;
				}
			}
		}

		public void decrementZorder(int from, int to)
		{
			foreach (IShape shape in this)
			{
				if (shape.zOrder >= from && shape.zOrder <= to)
				{
					shape.zOrder -= 1;
				}
			}
		}

		/// <summary>
		/// Zero also serves as the "not yet set" marker, so z-orders 3, 1 and 4 give 1. An empty
		/// list gives 0.
		/// </summary>
		public int getSmallestZorder()
		{
			int z = 0;
			foreach (IShape shape in this)
			{
				if (shape.zOrder < z || z == 0)
				{
					z = shape.zOrder;
				}
			}
			return z;
		}

		/// <summary>
		/// Starts at 0, so an empty list or one with no positive z-order returns 0.
		/// </summary>
		public int getLargestZorder()
		{
            int z = 0;
			foreach (IShape shape in this)
			{
				if (shape.zOrder > z)
				{
					z = shape.zOrder;
				}
			}
			return z;
		}

        /// <summary>
        /// Reorders the list in place and returns it. A shape nested in a later shape is moved to
        /// that later position, so it comes after the shape that contains it.
        /// </summary>
        public shapeCollection sortByNesting()
        {
            for (int i = 0; i < this.Count; i++)
			{
				IShape left = this[i];
				for (int j = i + 1; j < this.Count; j++)
				{
					IShape right = this[j];
					if (left.isNestedIn(right))
					{
						//move the nested shape after the one that contains it
						this.RemoveAt(i);
						this.Insert(j, left);
						//start counting from the beginning now that we've
						//swapped the ones at the beginning
						i--;
						j = this.Count; //finishes off
					}
				}
			}
            return this;
        }

        public void clearVarAssignments()
		{
			foreach (IShape shape in this)
			{
				shape.varCode = new snapVariableCode();
			}
		}

		// Compares two shapes by their z-order.
		private static int CompareShapesOrder(IShape x, IShape y)
		{   
			// If there is a net difference
			int diff = 0;
			if (x.zOrder > y.zOrder) 
			{
				diff = 1;
			}
			else if (x.zOrder < y.zOrder)
			{
				diff = -1;
			}
			return diff;
		}

		/// <summary>
		/// Works on a shallow copy, so this collection's order is untouched. List.Sort is not
		/// stable, so shapes with equal zOrder may swap before nesting is applied.
		/// </summary>
		public shapeCollection getSortedCopy(bool reverse)
		{
			shapeCollection sortedShapes = this.clone(false, false);
			sortedShapes.Sort(CompareShapesOrder);
			//decreasing the risk of overlaps is required at this stage
			sortedShapes.sortByNesting();
			if (reverse)
			{
				sortedShapes.Reverse();
			}
			return sortedShapes;
		}

		/// <summary>
		/// Returns null for an empty list, "[Unassigned]" when every label is null, "[Not all the
		/// same]" when labels differ, and otherwise the shared label, each prefixed with "Code
		/// label: ". Example: labels "A" and "A" give "Code label: A".
		/// </summary>
		public string getCodeLabel()
		{
			string label = null;
			bool sameAsOthers = true;
			bool allNull = true;
			for (int i = 0; i < this.Count; i++)
			{
				IShape shape = this[i];
				if (i > 0 && label != shape.varCode.codeLabel)
				{
					sameAsOthers = false;
				}
				label = shape.varCode.codeLabel;
				if (label != null)
				{
					allNull = false;
				}

			}
			if (this.Count == 0)
			{
				label = null;
			}
			else if (allNull)
			{
				label = "[Unassigned]";
			}
			else if (!sameAsOthers)
			{
				label = "[Not all the same]";
			}
			if (label != null)
			{
				label = "Code label: " + label;
			}
			return label;
		}

        public void FixBaseScale(int realPercent)
        {
            for (int i = 0; i < Count; i++)
			{
				IShape shape = this[i];
				shape.FixBaseScale(realPercent);
			}
        }

		public void useOriginalValues()
		{
			foreach (IShape shape in this)
			{
				shape.useOriginalValues();
			}
		}

		/// <summary>
		/// Counts the filters applied across all shapes.
		/// </summary>
		internal int CountFilters()
		{
			int count = 0;
			foreach (IShape shape in this)
			{
				if (shape.transformations != null)
				{
					count += shape.transformations.CountFilters();
				}
			}
			return count;
		}

		internal void SetOffset(Point offSet)
		{
			// Nothing happens when the offset is unchanged. Otherwise the first coordinates are
			// refreshed, every shape moves by the difference from the stored offset, and the
			// result is stored as the pre-resize points. Example: stored (0,0) and new (10,5) move
			// shapes by 10,5; a later (12,5) moves them by only 2,0.
			if (m_ShapesOffset != offSet)
			{
				//double-ensure that the first coords are proper
				this.setFirstCoords();
				//shift all of the points
				this.moveBy(offSet.X - m_ShapesOffset.X, offSet.Y - m_ShapesOffset.Y);
				//and store the shifted points
				this.setPointsBeforeResize();
				//this is how we'll know if we need to shift the points before moving...
				m_ShapesOffset = offSet;
			}
		}
	}
}
