using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using SliderBarCore;

namespace SliderBarCore
{
	/// <summary>
	/// Snapshot in memory point skin for collection of points for a question.
	/// With some logic to sync with codes on the question.
	/// </summary>
	[Serializable]
	public class styleCodeCollection:System.Collections.Generic.List<styleCode>
	{
		public string previewTempDir;
		
		//the placeholder is used only while writing, if set to null, normal files names are used instead
		[NonSerialized]
		internal string pollModeUrlPlaceHolder;

		#region getters
		public styleCodeCollection()
		{
		}

		#endregion
		
		public styleCodeCollection clone()
		{
			styleCodeCollection collClone=new styleCodeCollection();
			
			for(int i=0; i<Count; i++)
			{
				styleCode styleCode =(styleCode)this[i];
				collClone.Add(styleCode.clone());
			}

			collClone.pollModeUrlPlaceHolder = this.pollModeUrlPlaceHolder;
			return collClone;
		}

		internal void resetPublishImgVars()
		{
			foreach(styleCode styleCode in this)
			{
				if (styleCode != null)
				{
					styleCode.isPreviewBitmapSaved = false;
				}
			}
		}

		/// <summary>
		/// Reversed means a mapped index smaller than an earlier mapped one; points with -1 are
		/// ignored.
		/// </summary>
		internal bool isCodeMappingReversed()
		{
			int previousCodeIndex = -1;
			foreach(styleCode styleCode in this)
			{
				if (styleCode.snapCodeIndex >= 0)
				{
					if (styleCode.snapCodeIndex < previousCodeIndex)
						return true;
					else
						previousCodeIndex = styleCode.snapCodeIndex;
				}
			}
			return false;
		}

		/// <summary>
		/// Compares style item by item and in order; a null collection or a different count counts
		/// as not similar.
		/// </summary>
		internal bool CompareStyle(styleCodeCollection coll)
		{
			bool isSimilar = true;
			if (coll != null && this.Count == coll.Count)
			{
				for (int i = 0; i < Count && isSimilar != false; i++)
				{
					styleCode thisStyleCode = this[i];
					styleCode collStyleCode = coll[i];
					if (!thisStyleCode.CompareStyle(collStyleCode))
					{
						isSimilar = false;
					}
				}
			}
			else
			{
				isSimilar = false;
			}
			return isSimilar;
		}

		internal String getImgPreloadJs()
		{
			// __pl keeps Image objects referenced so the browser preloads them.
			// pollModeUrlPlaceHolder may be null, and then the file name is used alone.
			String result = "var __pl=new Array();";
			int plIndex = 0;
			foreach(styleCode pkt in this)
			{
				if(pkt.pointBitmap!=null)
				{
					result+="__pl["+ plIndex + "]=new Image();";
					result+="__pl["+ plIndex + "].src='"+this.pollModeUrlPlaceHolder+pkt.originalImageFileName+"';";
					plIndex++;
				}
			}

			return result;
		}

		/// <summary>
		/// Returns null for an empty collection and gives no trailing tab; labels are joined in
		/// point order.
		/// </summary>
		internal string getPointLabelsInTSV()
		{
			string labelsInTsv = null;
			for(int i = 0; i< this.Count; i++)
			{
				styleCode pkt = this[i];
				labelsInTsv += pkt.pointLabel;
				if (Count - 1 != i)
					labelsInTsv += "\t";
			}
			return labelsInTsv;
		}

		internal bool isAnyImagesSet()
		{
			Boolean areAnyPointsSet = false;
			foreach(styleCode pkt in this)
			{
				if(pkt.pointBitmap!=null)
				{
					areAnyPointsSet = true;
				}
			}
			return areAnyPointsSet;
		}

		/// <summary>
		/// Auto-inserted points are left out, and points restore originalCodeIndex, so a saved copy
		/// holds only user points with their pre-resize mapping. For settings, the colourised
		/// bitmap replaces the base one.
		/// </summary>
		public styleCodeCollection getSaveCopy(bool isSaveToSettings)
		{
			styleCodeCollection saveCopy = new styleCodeCollection();
			foreach(styleCode pt in this)
			{
				if (!pt.isAutoInserted)
				{
					styleCode ptCopy = pt.clone();
					if (isSaveToSettings && !ptCopy.bitmapColour.IsEmpty)
					{
						ptCopy.pointBitmap = ptCopy.colourisedBitmap;
						ptCopy.colourisedBitmap = null;
						ptCopy.bitmapColour = Color.Empty;
					}

					//Reversing back codes pressed that were pressed because of resize
					if (ptCopy.originalCodeIndex >= 0)
						ptCopy.snapCodeIndex = ptCopy.originalCodeIndex;
					saveCopy.Add(ptCopy);
				}
			}
			return saveCopy;
		}

		/// <summary>
		/// An out-of-range index leaves all no-reply images as they are; otherwise only that point
		/// keeps one.
		/// </summary>
		public void setNoReplyBitmap(int defaultPointIndex)
		{
			if (defaultPointIndex >= 0 && defaultPointIndex < this.Count)
			{
				for (int i = 0; i < this.Count; i++)
				{
					if (i == defaultPointIndex)
					{
						this[i].setNoReplyBitmap();
					}
					else
					{
						this[i].noReplyBitmap = null;
					}
				}
			}
		}

		internal SortedList getLabelsAsSortedList()
		{
			SortedList labelsSortedList = new SortedList();
			for (int i = 0; i < Count; i++)
			{
				styleCode pkt = this[i];
				// Keys are 1-based point positions.
				labelsSortedList.Add(i + 1, pkt.pointLabel);
			}
			return labelsSortedList;
		}
		public string getNoReplyHtml(string vName, bool isPreview, int sliderId, bool isPollMode)
		{
			// When several points hold a no-reply bitmap, the last one wins. With none, the result
			// is the JavaScript empty string literal.
			string noReplyHtmlResult = "\"\"";
			foreach(styleCode pt in this)
			{
				if(pt.noReplyBitmap!=null)
				{
					if (isPollMode)
					{
						noReplyHtmlResult = pt.getNRhtml(vName, isPreview, isPollMode, this.pollModeUrlPlaceHolder, sliderId);
					}
					else
					{
						noReplyHtmlResult = pt.getNRhtml(vName, isPreview, isPollMode, previewTempDir, sliderId);
					}
				} 
			}
			return noReplyHtmlResult;
		}

		public Bitmap getNoReplyBitmap()
		{
			foreach(styleCode pkt in this)
			{
				if(pkt.noReplyBitmap!=null)
				{
					return pkt.noReplyBitmap;
				}
			}
			return null;
		}

		public string getNoReplyBitmapFileName(string vName)
		{
			foreach(styleCode pkt in this)
			{
				if(pkt.noReplyBitmap!=null)
				{
					return pkt.getNoReplyBitmapFileName(vName);
				}
			}
			return null;
		}

		internal void setSequentialSnapIndeces()
		{
			for(int i=0;i<Count;i++)
			{
				styleCode pkt = (styleCode)this[i];
				pkt.snapCodeIndex = i;
			}
		}

		public void setBitmapColour(Color col, ref bool areAnyPixGray)
		{
			bool tempIsPixGray = false;
			foreach(styleCode pt in this)
			{
				pt.setBitmapColour(col, ref tempIsPixGray);
				if (tempIsPixGray)
				{
					areAnyPixGray = true;
				}
			}
		}

		public void setDefaultMapping(snapVariable svar)
		{
			int numCodes=0;
			if(svar.codes!=null)
			{
				numCodes = svar.getNumCodes();
			}
			// Resizes only when the code count differs from the point count. Auto-inserted points go
			// first, so the remaining user points keep their order before resizeTo rebuilds them.
			if(numCodes!=this.Count)
			{
				//Remove auto-inserted styleCodes if any, this will preserve the sequential(1,2,3..) mapping of preview points
				for (int i = 0; i < this.Count; i++)
				{
					styleCode pt = this[i];
					if (pt.isAutoInserted)
					{
						this.RemoveAt(i);
						i--;
					}
				}

				//we have to use originalCodeIndex, because The snapCode indexes get jumbled when we resize.
				//problem scenario 9->10->9
				//Originally Indexes gone from 0->8, after reszing to 0->9 SnapIndexes gone to 0->4,0,5->9
				//after resizing back to 9, indexes are unchanged (0->4,0,5->9)
				//Also the resize functions wont resize up properly because the snapCodeIndexes are unordered
				//when we resize down. So to counter this problem we copy the originalIndexes over always
				foreach (styleCode pt in this)
				{
					// Removing inside foreach throws once the collection changes. This is reached
					// only if the loop above left an auto-inserted point behind.
					if (pt.isAutoInserted)
						this.Remove(pt);//anything that is autoinserted - it is removed from the collection (because it is expected to be messy/untrustworthy state after the resize)
					else if (pt.originalCodeIndex >= 0)
						pt.snapCodeIndex = pt.originalCodeIndex;
					else
						pt.originalCodeIndex = pt.snapCodeIndex;
				}
				this.resizeTo(numCodes);
			}
			// Equal counts keep the stored links, but the points of a style saved by the stand-alone
			// wizard have none: code c then goes to point c, as frmAddModify.loadSavedVarCodes does.
			else if (getPointIndexFromCodeIndex(0) < 0)
				setSequentialSnapIndeces();
		}

		/// <summary>
		/// An empty collection is never resized, nor is one resized to no codes (a quantity).
		/// </summary>
		public void resizeTo(int targetCount)
		{
			if(this.Count>0 && targetCount>0)
			{
				if(targetCount>this.Count)
				{
					expand(targetCount, false);
					int snapIndex = 0;
					foreach (styleCode pkt in this)
					{
						pkt.snapCodeIndex = snapIndex;
						snapIndex++;
					}
				}
				else if(targetCount<this.Count)
				{
					contract(targetCount);
				}
			}
		}
		
		private void setMappingByLabel(snapVariable svar)
		{
			SortedList variableCodes = svar.codes;
			if (variableCodes != null && !svar.isCodesEmpty())
			{
				string tempLabelMap=null;
				string lastMapKey = null;
				for(int i = 0; i < this.Count; i++)
				{
					if (i > 0 && lastMapKey != null && lastMapKey == this[i].pointLabel)
					{
						this[i].snapCodeIndex = -1;
					}
					else
					{
						tempLabelMap=this[i].pointLabel;
						if (tempLabelMap != null)
						{
							tempLabelMap = tempLabelMap.ToLower();
							tempLabelMap = tempLabelMap.Replace(" ", null);
						}
						bool hasBeenMapped=false;
						if(tempLabelMap!=null)
						{
							for(int j=0; (j<svar.getNumCodes() && !hasBeenMapped); j++)
							{
								string mapString = null;
								object mapObject = variableCodes.GetByIndex(j);
								if (mapObject != null)
									mapString = (string)mapObject;
								if (mapString != null)
								{
									mapString = mapString.ToLower();
									mapString = mapString.Replace(" ", null);
								}
								if(mapString==tempLabelMap)
								{
									this[i].snapCodeIndex=j;
									hasBeenMapped=true;
									lastMapKey = this[i].pointLabel;
								}
							}
						}
					}
				}								
			}
		}
		/// <summary>
		/// Works out which points to drop by expanding a blank list of targetCount back up to
		/// Count. Positions that expand marks as auto-inserted get -1, and the rest get codes from
		/// targetCount-1 down to 0.
		/// </summary>
		private void contract(int targetCount)
		{
			styleCodeCollection tempColl = new styleCodeCollection();
			int i=0;
			foreach(styleCode styleCodePressed in this)
			{
				styleCodePressed.snapCodeIndex = i;
				i++;
			}
			for (i = 0; i < targetCount; i++)
			{
				tempColl.Add(new styleCode());
			}
			tempColl.expand(Count, true);
			int snapCodeIndex = targetCount - 1;
			for(i=tempColl.Count-1;i>=0;i--)
			{
				if (tempColl[i].isAutoInserted)
					this[i].snapCodeIndex=-1;
				else
				{
					this[i].snapCodeIndex=snapCodeIndex;
					snapCodeIndex--;
				}
			}
			// With one code, the first point takes code 0 and the last gets -1.
			if (targetCount == 1)
			{
				this[0].snapCodeIndex = 0;
				this[this.Count - 1].snapCodeIndex = -1;	// -1 here will just use center code
			}
			tempColl=null;
		}
		
		#region Expanding styleCodeCollection for mapping
		/// <summary>
		/// Spreads the added points in three parts. First each point gets innerDivisor copies. Then
		/// pairs go at both ends. Then any odd remainder goes near the middle. Example: 3 to 8
		/// means 5 added, innerDivisor 1, leaving 2, so one pair of ends and no leftover.
		/// </summary>
		private void expand(int targetCount, bool test)
		{
			int upResizeBy = targetCount-this.Count;
			// Count is above zero here because resizeTo checks it.
			int innerDivisor = (int)Math.Floor((double)upResizeBy/this.Count);
			upResizeBy = upResizeBy - (innerDivisor * this.Count);

			int allEndsDivisor = (int) Math.Floor((double)upResizeBy/2);

			upResizeBy = upResizeBy - allEndsDivisor*2;

			int leftoverResizeBy = upResizeBy;

			if(innerDivisor>0)
			{
				int InternalResizeStep= innerDivisor+1;
				for(int i=0;i<this.Count;i=i+InternalResizeStep)
				{

					styleCode styleCodePressed=this[i];
					
					for(int j=0;j<innerDivisor;j++)
					{
						int placecodeIndex=i+j+1;
						if(placecodeIndex==this.Count)
						{
							//zero index = off by 1
							placecodeIndex--;
						}
						else if(i>0 && j%2==0)
						{
							placecodeIndex = i;
						}
						Insert(placecodeIndex, styleCodePressed.getCopyForAutoInsert());
					}
				}
			}
			if (allEndsDivisor > 0)
			{
				for(int i=0;i<allEndsDivisor;i++)
				{
					Insert(i+1, this[0].getCopyForAutoInsert());
				}
				for(int i=0;i<allEndsDivisor;i++)
				{
					Insert(this.Count-1, this[this.Count-1].getCopyForAutoInsert());
				}
			}
			if(leftoverResizeBy>0)
			{
				// this.Count/2 is already integer division, so middle rounds down.
				int middle = convert.round(this.Count/2);
				int leftoverInsertPos =  middle;
				if(innerDivisor%2 != 0)
					//if an odd number of codes inserted here, insert after middle
					leftoverInsertPos++;
			
				for(int i=0;i<leftoverResizeBy;i++)
				{
					Insert(leftoverInsertPos, this[middle].getCopyForAutoInsert());
				}
			}
		}
		#endregion

		public void setMapping(int pointIndex, int snapCodeIndex)
		{
			if (pointIndex >= 0 && pointIndex < Count)
			{
				this[pointIndex].snapCodeIndex = snapCodeIndex;
			}
		}

		#region Preview Files Procs
		public void deleteTempPreviewFiles()
		{
			fileUtil util = new fileUtil();
			util.deleteFolderAndContents(this.previewTempDir);
			this.previewTempDir = null;
		}
		#endregion

		/// <summary>
		/// Returns the first point mapped to the code, or -1.
		/// </summary>
		internal int getPointIndexFromCodeIndex(int codeIndex)
		{
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].snapCodeIndex == codeIndex)
				{
					return i;
				}
			}
			return -1;
		}

		public StringCollection checkCreateBitmaps(bool isPreviewing, snapVariable svar , int varNumCodes, bool savePointBitmaps, string selectedPointVname, string nrVname)
		{
			fileUtil util = new fileUtil();
			StringCollection DownloadFiles = new StringCollection();
			if (isPreviewing)
			{
				if (this.previewTempDir == null)
				{
					this.previewTempDir = util.createTempFolder();
				}
			}
			else 
			{
				if (!util.checkDirExists(global.absoluteImagePath) && util.isValidPath(global.absoluteImagePath))
				{
					util.createDir(global.absoluteImagePath);
				}
			}
			string directory = isPreviewing ? previewTempDir : global.absoluteImagePath ;
			directory = util.getDirOnly(directory, false, true);
			
			//If codes are loaded use mappings else revert to sequential mappings
			if (!svar.isCodesEmpty())
			{
				for(int i=0;i<Count;i++)
				{
					int mappedTo=this[i].snapCodeIndex;
					if(i>=0)
					{
						this[i].checkSaveBitmap(util, isPreviewing, directory, selectedPointVname, mappedTo, ref DownloadFiles, savePointBitmaps, nrVname);
					}
				}
			}
			else
			{
				//For sequential point mapping - simply use the index as the point index
				for(int i=0;i<Count;i++)
				{
					int mappedTo=i; //sequential mapping
					this[i].checkSaveBitmap(util, isPreviewing, directory, selectedPointVname, mappedTo, ref DownloadFiles, savePointBitmaps, nrVname);
				}
			}
			return DownloadFiles;
		}

		/// <summary>
		/// Only sets the flags to true, so callers must clear them first. Clash means two points
		/// share a code; not assigned means some code in 0..numCodes-1 has no point.
		/// </summary>
		public void checkValidMapping(bool isSnapCodesLoaded, int numCodes, ref bool codeNotAssigned, ref bool isMappingClash)
		{
			if (isSnapCodesLoaded)
			{
				for(int codeIndex = 0; codeIndex < numCodes; codeIndex++)
				{
					bool isCodeMapped = false;
					for (int pointIndex = 0; pointIndex < this.Count; pointIndex++)
					{
						if(this[pointIndex].snapCodeIndex==codeIndex)
						{
							if(isCodeMapped==true)
							{
								isMappingClash=true;
							}
							isCodeMapped=true;
						}
					}
					if (!isCodeMapped)
					{
						codeNotAssigned=true;
					}
				}
			}
		}

		internal void savePointBitmaps(string folderPath, ref bool isSavedAnyPointBitmaps, ref bool isSavedAllPointBitmaps, ref string errMsg)
		{
			string msg = null;
			isSavedAnyPointBitmaps = false;
			isSavedAllPointBitmaps = false;
			// An empty collection reports that not all points were saved.
			if (this.Count > 0)
			{
				isSavedAllPointBitmaps = true;
			}
			for (int i = 0; i < Count; i++)
			{
				styleCode styleCode = this[i];
				if (styleCode.savePointBitmap(folderPath, i, ref msg))
				{
					isSavedAnyPointBitmaps = true;
				}
				else
				{
					isSavedAllPointBitmaps = false;
					// errMsg collects one line per failed point, and earlier contents are kept.
					if (msg != null)
						errMsg += msg + "\n";
				}				
			}

		}
	}

}
