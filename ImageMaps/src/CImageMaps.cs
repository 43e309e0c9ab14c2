/*
 * Exposes, through a COM interface, the styles (serialised image maps) and the survey variables
 * that a host application builds up by index. It also covers editing, response and analysis data,
 * publishing and preview images. Styles and variables are kept in lists on global rather than on
 * this instance, and indices are handed back to the caller. Deleting an entry nulls its slot
 * instead of removing it, so indices the caller already holds stay valid, and every lookup checks
 * for both range and null. Publishing has a set order: PreparePublish creates the file and string
 * helpers and collects image paths. The JavaScript and code-area getters then read those helpers
 * and the current global.imap that earlier calls leave behind.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO; 
using System.Collections.Generic;

namespace ImageMaps
{
	using ZalleLia;
	using stringUtils = SliderBarCore.stringUtils;

	[ComVisible(true)]
	public class CImageMaps : IImageMap
	{
		/// <summary>
		/// Created by PreparePublish and passed to the script builders in GetGeneralJavascript and
		/// GetPageJavaScript.
		/// </summary>
		internal fileUtils fUtils;
		/// <summary>
		/// Created only when PreparePublish finds the image directory, and then passed to
		/// getVariableCodeArea.
		/// </summary>
		internal stringUtils sUtils;
		/// <summary>
		/// Filled by each style's preparePublish during PreparePublish and cleared at the start of
		/// each PreparePublish; getNumPubImages and GetPubImagePath read it by index.
		/// </summary>
		internal StringCollection pubImages = new StringCollection();


		#region General Integration




		public CImageMaps()
		{
			// Runs global setup on every construction and marks the code as hosted rather than
			// stand-alone.
			global.init();
			global.isStandAloneMode = false;
		}

		private byte[] serialiseOb(object ob)
		{
			if (ob!=null)
			{
				IFormatter formatter = new BinaryFormatter();
				// Create the destination memory stream.
				MemoryStream stream = new MemoryStream();

				// Call serialize.
				formatter.Serialize(stream, ob); 

				stream.Close();
				
				// GetBuffer is still allowed after Close on a MemoryStream. It returns the
				// stream's whole underlying array, which can be longer than the bytes actually
				// serialised.
				return stream.GetBuffer();
			}
			return null;
		}

		
		#endregion

		#region  Styles

		public bool IsValid(int StyleIndex)
		{
			bool isOk = false;

			if (StyleIndex>=0 && StyleIndex < global.imaps.Count)
			{
				// A style counts as valid only when its slot is non-null and it carries an
				// original bitmap, so a style loaded without an image is reported as invalid.
				if(global.imaps[StyleIndex] != null && global.imaps[StyleIndex].bmpOriginal != null) isOk = true;
			}

			return isOk;
		}

		private static void streamToBuffer(MemoryStream stream, ref byte[] data)
		{
			data = stream.GetBuffer();
		}

		public void ResetStyles()
		{
			// Clears every slot, so any styleIndex still held by a variable no longer points at a
			// style.
			global.imaps.Clear();
		}

		public int NewStyle()
		{
			int styleIndex = 0;
			

		    return styleIndex;
		}

		public int AddStyle(byte[] pBuffer, eStyleType styleType)
		{
			int retval = -1;

			try
			{
				// A buffer that does not deserialise is replaced with the default map, so the new
				// style is still appended and gets an index.
				imageMap imap = global.deserialiseImap(pBuffer, false);

				if(imap == null) imap = global.getDefaultImap();

				// Styles added as ANALYSIS are flagged as results mode. The publishing methods
				// skip such styles, while the analysis images still use them.
				imap.isResultsMode = (styleType == eStyleType.ANALYSIS);

				global.imaps.Add(imap);

				// The new style is always last, so its index is Count-1. For example, with three
				// slots (even if some are null), the new index is 3.
				retval = global.imaps.Count-1;

				return retval;
			}
			catch(Exception e)
			{
				global.msgBox_error(e);
			}
			return retval;
		}
        

		public eGetStatus DeleteStyle(int styleIndex)
		{
			// Detach any variables using this style.
			eGetStatus status = eGetStatus.gsOK;

			try
			{
				// A null slot means the style has already been deleted, so a second delete of the
				// same index reports gsStyleNotFound.
				if(styleIndex < 0 || styleIndex >= global.imaps.Count || global.imaps[styleIndex] == null)
				{
					status = eGetStatus.gsStyleNotFound;
				}
				else
				{
					for(int varIndex = 0; varIndex < global.variables.Count; varIndex ++)
					{
						if(global.variables[varIndex] != null && global.variables[varIndex].styleIndex == styleIndex)
						{
							// A styleIndex of -1 makes the publishing and page loops skip this
							// variable, because they require styleIndex >= 0.
							global.variables[varIndex].styleIndex = -1; // No style
						}
					}

					// Need to tidy up any stored files.
					global.imaps[styleIndex].deleteTmpFiles();

					// The slot is nulled rather than removed, so styles after it keep their
					// indices.
					global.imaps[styleIndex] = null;
				}
				
			}
			catch(Exception)
			{
				status  = eGetStatus.gsUnknownError;
			}
			return status;
		}

		private string getDebugLocationStr(imageMap imap)
		{
			string debugLocationStr = null;
			if(imap != null && imap.gradientFill != null && imap.gradientFill.legend != null)
			{
				debugLocationStr = imap.gradientFill.legend.locationPreset.ToString();
			}
			return debugLocationStr;
		}

		public eGetStatus SetStyle(int styleIndex, byte[] pBuffer)
		{
			eGetStatus status;

			try
			{
				status = eGetStatus.gsOK;
				if(styleIndex < 0 || styleIndex >= global.imaps.Count)
				{
					status = eGetStatus.gsStyleNotFound;
				}
				else
				{
					imageMap imap = global.deserialiseImap(pBuffer, false);
					
					// As in AddStyle, an unreadable buffer gives the default map rather than an
					// error.
					if(imap == null) imap = global.getDefaultImap();

					if(global.imaps[styleIndex] != null)
					{
						// The replaced style's results-mode flag is carried over, so SetStyle
						// cannot turn an analysis style into a capture style or the reverse.
						imap.isResultsMode = global.imaps[styleIndex].isResultsMode;
					}

					global.imaps[styleIndex] = imap;
				}
			}
			catch(Exception e)
			{
                global.msgBox_error(e);
				status  = eGetStatus.gsUnknownError;
			}

			return status;
		}

		public eGetStatus GetStyle(int styleIndex, ref byte[] pBuffer, ref int dataLen)
		{

			eGetStatus status;

			try
			{
				status = eGetStatus.gsOK;
                
				if(styleIndex < 0 || styleIndex >= global.imaps.Count)
				{
					status = eGetStatus.gsStyleNotFound;
				}
				else
				{
					// Serialised with the current global.version. The caller's buffer is replaced
					// by a new array, not filled in.
					pBuffer = global.serialiseImap(global.version, global.imaps[styleIndex]);
			
					if(pBuffer == null)
					{
						status = eGetStatus.gsUnknownError;
					}
					else
					{
						if(pBuffer.Length > 0)
						{
							// dataLen is written only when a non-empty buffer is produced; on
							// every other path the caller's value is left as it was.
							dataLen = pBuffer.Length;
							status = eGetStatus.gsOK;
						}
						else
						{
							status = eGetStatus.gsBufferTooSmall;
						}
					}
				}
				return status;
			}
			catch(Exception e)
			{
                global.msgBox_error(e);
				status  = eGetStatus.gsUnknownError;
				return status;
			}
		}

		public int SetStylePath(string Path)
		{
			int retval = -1;
			return retval;
		}

		public eGetStatus SetStylePath(int styleIndex, string filePath)
		{
			eGetStatus status = eGetStatus.gsPathNotFound;

			fileUtils fUtils = new fileUtils();
			// Reads the whole file and passes it to SetStyle, so a bad index still yields
			// gsStyleNotFound after the file has been read.
			if(fUtils.checkFileExists(filePath))
			{
				byte[] bIn = fUtils.readBinaryFile2(filePath);
				if(bIn != null && bIn.Length > 0)
				{
					status = SetStyle(styleIndex, bIn);
				}
				else
				{
					status = eGetStatus.gsCannotReadFile;
				}
			}
			else
			{
				status = eGetStatus.gsPathNotFound;
			}

			return status;
		}

		public eGetStatus GetDefaultStylePath(ref string rPath)
		{
			eGetStatus status = eGetStatus.gsStyleNotFound;
			return status;
		}

		public eGetStatus GetStylePath(int styleIndex, ref string rPath)
		{
			eGetStatus status = eGetStatus.gsOK;

			rPath = "ｽﾅﾌﾟ";

			return status;
		}

		public bool CompareStyles(int StyleIndex1, int StyleIndex2)
		{
			bool isEqual = false;

			return isEqual;
		}
	
		public int SynthesiseStyle(int StyleA1, int StyleA2, int StyleB1)
		{
			int styleIndex = 0;

			return styleIndex;
		}

		#endregion

		#region Variables

		public void ResetVariables()
		{
			global.variables.Clear();
		}

		public eVarStatus DeleteVariable(int varIndex)
		{
			eVarStatus status = eVarStatus.vsOk;
			try
			{
				// The same null-slot rule as styles: a deleted variable keeps its index and cannot
				// be deleted twice.
				if(varIndex < 0 || varIndex >= global.variables.Count || global.variables[varIndex] == null)
				{
					status = eVarStatus.vsVarNotFound;
				}
				else
				{
					// Nulling the variable does not touch any imap whose snapVar still refers to
					// this object.
					global.variables[varIndex] = null; // delete all information including any style references
				}
			}
			catch(Exception e)
			{
				 status = eVarStatus.vsUnknownError;
                global.msgBox_error(e);
			}

			return status;
		}

		private bool isValidResponseType(SnVarResponse responseType)
		{
			// Only three of the seven SnVarResponse values are accepted. LITERAL, NONE, DATE and
			// TIME make AddVariable return -1.
			if(responseType == SnVarResponse.N_VR_SINGLE || responseType == SnVarResponse.N_VR_QUANTITY || responseType == SnVarResponse.N_VR_MULTI)
			{
				return true;
			}
			return false;
		}

		public bool IsVarCodesChanged(int varIndex)
		{
			if(varIndex < 0 || varIndex >= global.variables.Count)
			{
				return false;
			}
			if(global.variables[varIndex] == null)
			{
				return false;
			}
			// The flag is set in EditStyle when the editor reports edited codes.
			return global.variables[varIndex].haveCodesBeenEdited;
		}

		public string GetVariableCodeLabel(int varIndex, int codeIndex)
		{
			if(varIndex >= 0 && varIndex < global.variables.Count && global.variables[varIndex] != null)
			{
				snapVariable snapVar = global.variables[varIndex];
				if(snapVar.codes != null && codeIndex >= 0 && codeIndex < snapVar.codes.Count)
				{
					return snapVar.codes[codeIndex].codeLabel;
				}
			}
			return null;
		}
		
		public int GetNumCodes(int varIndex)
		{
			if(varIndex >= 0 && varIndex < global.variables.Count && global.variables[varIndex] != null && global.variables[varIndex].codes != null)
			{
				return global.variables[varIndex].codes.Count;
			}
			else
			{
				// -1 marks a bad index or a missing code list, while an empty list returns 0.
				return -1;
			}
		}
		
		public int AddVariable(SnVarResponse responseType, String vName)
		{
			int varIndex = -1;

			try
			{
				if(isValidResponseType(responseType))
				{
					// A null or empty name falls back to global.defaultVname, so several variables
					// can share that same name.
					if(vName == null || vName == String.Empty) vName = global.defaultVname;

					snapVariable svar;
					// varIndex is still -1 at this point, so each accepted call builds a fresh
					// variable with an empty code list and appends it.
					if (varIndex < 0)
					{
						svar = new snapVariable();
						svar.codes = new List<snapVariableCode>();

						svar.vName = vName;
					}
					else
					{
						svar = global.variables[varIndex];
					}

					setResponseType(ref svar, responseType);

					if (varIndex < 0)
					{
						global.variables.Add(svar);
						// The index returned is the new last position in global.variables.
						varIndex = global.variables.Count-1;
					}
				}

			}
			catch(Exception e)
			{
                global.msgBox_error(e);
			}
			return varIndex;
		}

		public eVarStatus validateNumCodes(int styleIndex, int numCodes)
		{
			eVarStatus status;

			try
			{
				status = eVarStatus.vsOk;

				// Checks a requested code count against the codes the style itself carries, not
				// against any variable.
				if(styleIndex < 0 || styleIndex >= global.imaps.Count || global.imaps[styleIndex] == null)
				{
					status = eVarStatus.vsStyleNotFound;
				}
				else if(global.imaps[styleIndex].styleVar == null || global.imaps[styleIndex].styleVar.isCodesEmpty())
				{
					//Pre-style assigned variable codes can be edited,
					//OR style assigned codes have not yet been loaded.

					status = eVarStatus.vsCodeCountInvalid;
				}
				else if(numCodes < 1 || numCodes > global.imaps[styleIndex].styleVar.codes.Count)
				{
					// The count must lie between 1 and the style's code count. For example, with 5
					// style codes, 5 passes and 0 or 6 give vsCodeCountInvalid.
					status = eVarStatus.vsCodeCountInvalid;
				}
				
			}
			catch(Exception e)
			{
				status = eVarStatus.vsUnknownError;
                global.msgBox_error(e);
			}
			return status;
		}

		private void setResponseType(ref snapVariable svar, SnVarResponse rType)
		{
            // QUANTITY is stored as single response, the same as SINGLE; only MULTI sets
            // isSingleResponse to false.
            svar.isSingleResponse = (rType == SnVarResponse.N_VR_SINGLE || rType == SnVarResponse.N_VR_QUANTITY);
		}


		public eVarStatus SetVarResponseType(int varIndex, int responseType)
		{
			eVarStatus status;

			try
			{
				status = eVarStatus.vsOk;
				// The int is cast without a range check, so any number reaches the explicit test
				// below, and only 1, 2 or 3 pass it.
				SnVarResponse rType = (SnVarResponse)responseType;

				if(rType != SnVarResponse.N_VR_MULTI && rType != SnVarResponse.N_VR_QUANTITY && 
					(rType != SnVarResponse.N_VR_SINGLE) )
				{
					status = eVarStatus.vsInvalidResponse;
				}
				else if(varIndex < 0 || varIndex >= global.variables.Count || global.variables[varIndex] == null || 
					global.variables[varIndex].vName == null)
				{
					status = eVarStatus.vsVarNotFound;
				}
				else
				{
					snapVariable svar = global.variables[varIndex];
					setResponseType(ref svar, rType);
					status = eVarStatus.vsOk;
				}

				return status;
			}
			catch(Exception e)
			{
				status = eVarStatus.vsUnknownError;
                global.msgBox_error(e);
				return status;
			}

		}

		public eVarStatus SetVarCodeCount(int varIndex, int numCodes)
		{
			eVarStatus status;

			try
			{
				status = eVarStatus.vsOk;
				if(varIndex < 0 || varIndex >= global.variables.Count || global.variables[varIndex] == null)
				{
					status = eVarStatus.vsVarNotFound;
				}
				else if( numCodes < 0 )
				{
					status = eVarStatus.vsCodeCountInvalid;
				}
				else
				{
					snapVariable svar = global.variables[varIndex];
					
					// A null code list is replaced by an empty one first, so the resize below
					// always works on a list.
					if(svar.codes == null) svar.codes = new List<snapVariableCode>();
						

					// Reduce or increase the number of codes
					int numOrigCodes = svar.codes.Count;
					
					if(numCodes < numOrigCodes)
					{
						// Shrinking drops codes from the end. For example, going from 3 codes to 1
						// calls RemoveRange(1, 2) and keeps only the first code.
						svar.codes.RemoveRange(numCodes, numOrigCodes-numCodes);
					}
					else if(numCodes > numOrigCodes)
					{
						for(int i = numOrigCodes; i < numCodes; i++)
						{
							snapVariableCode new_code = new snapVariableCode();
							// New codes get 1-based string values from their position. For
							// example, growing from 2 to 5 adds codes valued "3", "4" and "5" with
							// no label.
							new_code.codeValue = (i+1).ToString();
									
							svar.codes.Add(new_code);
						}
					}
					else
					{
						//num codes is unchanged
					}

					status = eVarStatus.vsOk;
				}
				return status;
			}
			catch(Exception e)
			{
				status = eVarStatus.vsUnknownError;
                global.msgBox_error(e);
				return status;

			}
		}

		public eVarStatus SetVarCodeLabel(int varIndex, int codeIndex, string codeLabel)
		{
			eVarStatus status;

			try
			{
				status = eVarStatus.vsOk;
				if(varIndex < 0 || varIndex >= global.variables.Count || global.variables[varIndex] == null)
				{
					status = eVarStatus.vsVarNotFound;
				}
				else
				{

					snapVariable svar = global.variables[varIndex];
					// The code index is checked against the variable's current list, so labels can
					// only be set after SetVarCodeCount (or loaded codes) has made room.
					if(codeIndex < 0 || svar.codes == null || codeIndex >= svar.codes.Count)
					{
						status = eVarStatus.vsCodeNotFound;
					}
					else
					{
						svar.codes[codeIndex].codeLabel = codeLabel;
					}
				}
			}
			catch(Exception e)
			{
				status = eVarStatus.vsUnknownError;
                global.msgBox_error(e);
			}
			return status;
		}
		
		public eVarStatus SetVarGridLabel(int varIndex, string gridLabel)
		{
			eVarStatus status = eVarStatus.vsOk;
			return status;

		}

		public eVarStatus SetVarPage(int varIndex, int pageNumber)
		{
			eVarStatus status = eVarStatus.vsOk;

			if(varIndex < 0 || varIndex >= global.variables.Count || global.variables[varIndex] == null)
			{
				status = eVarStatus.vsVarNotFound;
			}
			else
			{
				// The page number is stored without checks. GetPageJavaScript matches it exactly
				// when it builds per-page script.
				global.variables[varIndex].pageNum = pageNumber; 
			}
			return status;
		}

		public eVarStatus SetVarStyle(int varIndex, int styleIndex)
		{
			eVarStatus status;

			try
			{
				status = eVarStatus.vsOk;

				if(styleIndex < 0 || styleIndex >= global.imaps.Count || global.imaps[styleIndex] == null)
				{
					status = eVarStatus.vsStyleNotFound;
				}
				else if(varIndex < 0 || varIndex >= global.variables.Count || global.variables[varIndex] == null)
				{
					status = eVarStatus.vsVarNotFound;
				}
				else
				{
					imageMap imap = global.imaps[styleIndex];

					if(global.imaps[styleIndex] != null && global.variables[varIndex] != null)
					{
						// Links both ways: the style points at the variable here, and the
						// variable's styleIndex is set below.
						global.imaps[styleIndex].snapVar = global.variables[varIndex];

						if(global.imaps[styleIndex].shapes != null)
						{
							// Shape assignments are matched by code value, so codes keep their
							// shapes as long as their values are the same.
							global.imaps[styleIndex].shapes.updateAssignmentsByCodeValue(global.variables[varIndex], false);
						}

						global.variables[varIndex].styleIndex = styleIndex;
						// Makes this style the current map, which GetGeneralJavascript and the
						// editor read through global.imap.
						global.imap = global.imaps[styleIndex];
					}

				}
			}
			catch(Exception e)
			{
                global.msgBox_error(e);
				status = eVarStatus.vsUnknownError;
			}

			return status;
		}




		#endregion
		
		#region  Edit Mode

		public eEditStatus EditStyle(IntPtr hwnd, int styleIndex, int varIndex)
		{
			eEditStatus status;

			try
			{
				NativeWindow nwin = new NativeWindow();
				// Wraps the host's window handle so the editor dialog can be shown modal to the
				// host window.
				nwin.AssignHandle(hwnd);
                
				frmImageMaps frmImgMaps = new frmImageMaps(false);

				// A negative varIndex is allowed and means the style is edited without a variable;
				// only an index past the end, or a null slot, is rejected.
				if(varIndex >= global.variables.Count || (varIndex>=0 && global.variables[varIndex] == null))
				{
					// No variable found or associated data is corrupt
					status = eEditStatus.esInvalidVar;
				}
				else if(styleIndex < 0 || styleIndex >= global.imaps.Count || global.imaps[styleIndex] == null)
				{
					// Either:
					// No styles provided
					// External user has provided invalid style index.
					status = eEditStatus.esInvalidStyle;
				}
				else
				{
					frmImgMaps.loadImap(varIndex, styleIndex);

					System.Windows.Forms.DialogResult result = frmImgMaps.ShowDialog(nwin);
					frmImgMaps.Dispose();
					nwin.ReleaseHandle();
					if(result == System.Windows.Forms.DialogResult.OK)
					{ 
						status = eEditStatus.esOk;

						// The edited map is read from global.imap after the dialog closes and
						// stored back into the style slot.
						global.imaps[styleIndex] = global.imap;
						if(varIndex >= 0)
						{
							snapVariable svar = global.variables[varIndex];
							svar.styleIndex = styleIndex;

							// Edited codes are copied from the map's variable into the caller's
							// variable, and the variable is flagged so that IsVarCodesChanged
							// reports true.
							if(global.imap.snapVar.haveCodesBeenEdited)
							{
								svar.haveCodesBeenEdited = true;
								svar.CopyCodes(global.imap.snapVar);
							}
						}
					}
					else
					{
						status = eEditStatus.esUserCancel;
					}
				}	
			}
			catch(Exception e)
			{
				status = eEditStatus.esUnknownError;
                global.msgBox_error(e);
			}
			return status;

		}

		#endregion

		#region  General Functions

		private byte[] bitmapToBuffer(Bitmap bmp)
		{
			if(bmp != null)
			{
				MemoryStream ms = new MemoryStream();
				bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
				// As with serialiseOb, GetBuffer can return more bytes than the BMP holds; the BMP
				// header records the real size.
				return ms.GetBuffer();
			}
			return null;
		}

		#endregion

		#region Data

		public bool ClearResponseData(int varIndex)
		{
			bool isOk = false;
			return isOk;
		}

		public bool SetSingleResponseData(int varIndex, int codeValue)
		{
            // Set a single answer for a single choice variable

			bool isOk = false;

			if(varIndex >= 0 && varIndex < global.variables.Count && global.variables[varIndex] != null && 
				codeValue >= 0 && global.variables[varIndex].codes != null && codeValue <= global.variables[varIndex].codes.Count)
			{
				String varCodeValue = System.Convert.ToString(codeValue);
			
				for(int i=0; i<global.variables[varIndex].codes.Count; i++)
				{
					snapVariableCode snapVarCode = (snapVariableCode)global.variables[varIndex].codes[i];
					// Matching is by the code's value string, not by position. For example,
					// codeValue 2 becomes "2", which checks the code valued "2" and unchecks every
					// other code.
					if(snapVarCode.codeValue == varCodeValue)
					{
						snapVarCode.dataViewIsChecked = true;
						isOk = true;
					}
					else
					{
						snapVarCode.dataViewIsChecked = false;
					}
				}
			}
			return isOk;
		}

		public bool SetQuantityData(int varIndex, int Value)
		{
            // Return value for Quantity (N_VR_QUANTITY) variables
			bool isOk = false;
			return isOk;
		}

		public bool SetMultiResponseData(int varIndex, string csv)
		{
			bool isOk = false;

			if(varIndex >= 0 && varIndex < global.variables.Count && global.variables[varIndex] != null && csv != null)
			{
				// Entries are compared exactly, so a value written with spaces around the comma,
				// such as " 3", matches no code.
				String[] sCodes = (csv).Split(",".ToCharArray());

				if(sCodes != null && sCodes.Length > 0 && global.variables[varIndex].codes != null)
				{
					// Unassign all the answers
					for(int i=0; i<global.variables[varIndex].codes.Count; i++)
					{
						// All checks are cleared first, so each call replaces the earlier answer
						// set instead of adding to it.
						if(global.variables[varIndex].codes[i] != null)
						{
							global.variables[varIndex].codes[i].dataViewIsChecked = false;
						}
					}

					for(int j=0; j<sCodes.Length; j++)
					{

						for(int i=0; i<global.variables[varIndex].codes.Count; i++)
						{
							snapVariableCode snapVarCode = (snapVariableCode)global.variables[varIndex].codes[i];
							// True is returned if at least one entry matched. For example, "1,9"
							// against codes "1" to "3" checks code 1 and returns true.
							if(sCodes[j] != null && sCodes[j] == global.variables[varIndex].codes[i].codeValue)
							{
								snapVarCode.dataViewIsChecked = true;
								isOk = true;
							}
						}
					}
				}
			}
			return isOk;
		}

		#endregion

		#region Publishing

		public ePublishStatus IsPubMethodValid(ePubType pubMethod)
		{
			ePublishStatus status = ePublishStatus.pbInvalidMethod;

			// Only the dynamic and MSF methods are accepted.
			if(pubMethod == ePubType.pubDynamic || pubMethod == ePubType.pubMsf)
			{
				status = ePublishStatus.pbOK;
			}

			return status;
		}

		public ePublishStatus PreparePublish(ePubType pubMethod, string absoluteImagePath, string relativeImagePath, string accessName)
		{
			ePublishStatus status = ePublishStatus.pbInvalidMethod;
			
			fUtils = new fileUtils();
			global.accessName = accessName;
			// Image paths from any earlier publish are dropped before the new pass fills the list
			// again.
			pubImages.Clear();

			if(!fUtils.checkDirExists(absoluteImagePath))
			{
				status = ePublishStatus.pdUnknownError;
			}
			else
			{
				sUtils = new stringUtils();
						
				// Remove any existing associations between imaps and shapes with published image --------
				foreach (imageMap imap in global.imaps)
				{
					if (imap != null)
					{
						// Old published paths are cleared on every map and shape first, so a style
						// that is not published this time keeps no stale path.
						imap.publishedMapFilePath = null;

						foreach (IShape shape in imap.shapes)
						{
							if (shape != null)
							{
								shape.publishedFilePath = null;
							}
						}
					}
				}

				// Prepare all the imaps -----------------------------
				
				int varIndex;
				snapVariable snapVar;

				for(varIndex = 0; varIndex < global.variables.Count; varIndex ++ )
				{
					if(global.variables[varIndex] != null)
					{
						snapVar = (snapVariable)global.variables[varIndex];
						// Only variables whose style exists and is not in results mode are
						// prepared. Variables with styleIndex -1 are skipped.
						if(snapVar.styleIndex >= 0 && snapVar.styleIndex < global.imaps.Count)
						{
							global.imap = global.imaps[snapVar.styleIndex];
							if(global.imap != null && !global.imap.isResultsMode)
							{
								global.imaps[snapVar.styleIndex].snapVar = snapVar;
								global.imaps[snapVar.styleIndex].shapes.setDivListStr(snapVar.vName);
								// Each prepared map adds its image paths to pubImages through the
								// ref argument.
								global.imaps[snapVar.styleIndex].preparePublish(fUtils, true, absoluteImagePath, relativeImagePath, accessName, ref pubImages);
							}
						}
					}
				}

                status = ePublishStatus.pbOK;
			}
			return status;
		}
        
		public string GetGeneralJavascript(ePubType pubMethod, string accessName)
		{
			// Requires a current map, which SetVarStyle, EditStyle, PreparePublish or the analysis
			// images set; without one the result is null.
			if(global.imap != null)
			{
				string generalJS = global.imap.getGeneralJS(false, false, pubMethod == ePubType.pubMsf);

			
				string variablesJS = null;
			
				// For MSF the per-variable script is left null, and adding null to a string adds
				// nothing, so only the general script is returned.
				if(pubMethod != ePubType.pubMsf)
				{
					variablesJS = "function initImapAreas()\r\n";
					variablesJS += "{\r\n";
				
					// initVariableAreas  
					for(int varIndex = 0; varIndex < global.variables.Count; varIndex ++ )
					{
						if(global.variables[varIndex] != null)
						{
							snapVariable snapVar = (snapVariable)global.variables[varIndex];

							if(snapVar.styleIndex >= 0 && snapVar.styleIndex < global.imaps.Count 
								&& global.imaps[snapVar.styleIndex] != null && !global.imaps[snapVar.styleIndex].isResultsMode)
							{
								global.imaps[snapVar.styleIndex].snapVar = snapVar;

								global.imaps[snapVar.styleIndex].shapes.setDivListStr(global.imaps[snapVar.styleIndex].getCurrVarName());
								// The sorted shape copy is stored in shapeColl, and
								// GetVariableCodeArea later checks for it before updating labels.
								global.imaps[snapVar.styleIndex].shapeColl = global.imaps[snapVar.styleIndex].shapes.getSortedCopy(true);
						
								variablesJS += global.imaps[snapVar.styleIndex].getVariableJavaScript(fUtils, false, accessName, false, false);
							}
						}
					} //for

					variablesJS += "}\n";
				}

				return generalJS + variablesJS;
			}
			return null;

		}
		
		public string GetPageJavaScript(ePubType pubMethod, int pageNumber)
		{
			string pageJavascript = null;
			// Only MSF publishing produces page script; any other method returns null.
			if(pubMethod == ePubType.pubMsf)
			{
				bool wasCallMade = false;

				for(int varIndex = 0; varIndex < global.variables.Count; varIndex ++ )
				{
					snapVariable snapVar = (snapVariable)global.variables[varIndex];

					if(snapVar != null && snapVar.styleIndex >= 0 && snapVar.styleIndex >= 0 && snapVar.styleIndex < global.imaps.Count
						&& global.imaps[snapVar.styleIndex] != null && snapVar.pageNum == pageNumber && !global.imaps[snapVar.styleIndex].isResultsMode 
						&& global.imaps[snapVar.styleIndex].bmpOriginal != null)
					{
						// The init_ImageMaps() call is emitted once, just before the first
						// variable on this page. The string starts as null, and += on null starts
						// a new string.
						if(!wasCallMade)
						{
							pageJavascript += "init_ImageMaps();";
							wasCallMade = true;
						}

						global.imaps[snapVar.styleIndex].snapVar = snapVar;
			
						global.imaps[snapVar.styleIndex].shapes.setDivListStr(snapVar.vName);

						pageJavascript += global.imaps[snapVar.styleIndex].getVariableJavaScript(fUtils, false, global.accessName, false, true);
					}
				}
			}
			return pageJavascript;
		}

		public string GetVariableCodeArea(ePubType pubMethod, int varIndex)
		{
			if(varIndex >= 0 && varIndex < global.variables.Count && global.variables[varIndex] != null)
			{
				snapVariable snapVar = (snapVariable)global.variables[varIndex];
				if(snapVar.styleIndex >= 0 && snapVar.styleIndex >= 0 && snapVar.styleIndex < global.imaps.Count 
					&& global.imaps[snapVar.styleIndex] != null && !global.imaps[snapVar.styleIndex].isResultsMode)
				{
					global.imaps[snapVar.styleIndex].snapVar = snapVar;

					// Labels are refreshed only when an earlier GetGeneralJavascript call has
					// built shapeColl; in that case this style also becomes the current map.
					if(global.imaps[snapVar.styleIndex].shapeColl != null)
					{
						global.imap = global.imaps[snapVar.styleIndex];
						global.imaps[snapVar.styleIndex].shapes.setDivListStr(snapVar.vName);
						global.imaps[snapVar.styleIndex].shapeColl.updateCodeLabels(snapVar);
								
					}
				
					// sUtils comes from PreparePublish.
					return global.imaps[snapVar.styleIndex].getVariableCodeArea(false, sUtils, varIndex, true, false, pubMethod == ePubType.pubMsf);
				}
			}
			return null;
		}
		
		public int getNumPubImages()
		{
			return pubImages.Count;
		}

		public string GetPubImagePath(int imageIndex)
		{
			string path = null;
			if(imageIndex >= 0 && imageIndex < pubImages.Count)
			{
				// Paths are in the order the maps added them during PreparePublish.
				path = pubImages[imageIndex];
			}

			return path;
		}
        #endregion

        #region Analysis
        public bool SetAnalysisData(int varIndex, string csvData)
		{
			bool isOk = false;

			if(varIndex >= 0 && varIndex < global.variables.Count && global.variables[varIndex] != null && csvData != null)
			{
				// Values are matched to codes by position. For example, "4,,2.5" against three
				// codes sets 4, null and 2.5; values past the code count are ignored here.
				String [] sValues = (csvData).Split(",".ToCharArray());
				snapVariable snapVar = (snapVariable)global.variables[varIndex];

				if(sValues != null && sValues.Length > 0)
				{
					for(int j=0; j<sValues.Length; j++)
					{
						if(j < snapVar.codes.Count)
						{
							snapVariableCode snapVarCode = (snapVariableCode)snapVar.codes[j];
							if(sValues[j] == null || sValues[j] == String.Empty)
							{
								snapVarCode.analysisData = null;
							}
							else
							{
								snapVarCode.analysisData = System.Convert.ToDouble(sValues[j]);
							}
							isOk = true;
						}
					}

					if(snapVar.styleIndex >= 0 && snapVar.styleIndex < global.imaps.Count)
					{
						// The full split array, including any extra values, is stored on the style
						// as well as on the codes.
						global.imaps[snapVar.styleIndex].analysisDataValues = sValues;

                        if (global.imaps[snapVar.styleIndex] != null && global.imaps[snapVar.styleIndex].shapes != null)
                        {
                            global.imaps[snapVar.styleIndex].shapes.updateAnalysisData(snapVar);
                        }
					}
				}
			}
			return isOk;
		}

		private imageMap PrepareForPreviewImage(int varIndex, int styleIndex, int targetWidth)
		{
			imageMap imap = null;

			if(varIndex >= 0 && varIndex < global.variables.Count && global.variables[varIndex] != null 
				&& styleIndex >= 0 && styleIndex < global.imaps.Count
				&& global.variables[varIndex].vName != null && global.imaps[styleIndex] != null)
			{
				// Works on the stored map itself, so the variable link and assignments set here
				// remain after the preview.
				imap = global.imaps[styleIndex];

				imap.snapVar = global.variables[varIndex];
				imap.snapVar.setVarAssignments(imap.shapes);

				imap.snapVar.setDataViewStarScale(imap);
			}

			return imap;
		}

		public byte[] GetPreviewBitmap(int varIndex, int styleIndex, int targetWidth, bool isDataView)
		{
			Bitmap bitmap = null;
			
			try
			{
				// Any failure is shown through msgBox_error and the caller gets null.
				imageMap imap = PrepareForPreviewImage(varIndex, styleIndex, targetWidth);
				if(imap != null)
                {
					bitmap = imap.getPreviewBitmap(targetWidth, isDataView);
				}
			}
			catch(Exception e)
			{
                global.msgBox_error(e);
			}

			if(bitmap != null)
            {
				return bitmapToBuffer(bitmap);
			}
            else
            {
				return null;
			}
		}

		public IntPtr GetPreviewMetafile(int varIndex, int styleIndex, int targetWidth, bool isDataView)
		{
			IntPtr hEnhMetaFile = IntPtr.Zero;

			try
			{
				imageMap imap = PrepareForPreviewImage(varIndex, styleIndex, targetWidth);
				if(imap != null)
                {
					Metafile metafile = imap.getPreviewMetaFile(targetWidth, isDataView);
					if(metafile != null)
                    {
						// The enhanced metafile handle goes to the caller, who then owns it;
						// IntPtr.Zero signals failure.
						hEnhMetaFile = metafile.GetHenhmetafile();
					}
				}
			}
			catch(Exception e)
			{
                global.msgBox_error(e);
			}
			return hEnhMetaFile;
		}

		private imageMap PrepareForAnalysisImage(int varIndex, int styleIndex, int targetWidth)
		{
			imageMap imap = null;

			if(varIndex >= 0 && varIndex < global.variables.Count && styleIndex >= 0 && styleIndex < global.imaps.Count
                && global.variables[varIndex] != null  && global.imaps[styleIndex] != null)
			{
				// Analysis works on a clone, so analysis data does not change the stored style.
				// The clone becomes global.imap, however.
				imap = global.imaps[styleIndex].clone();
				snapVariable snapVar = global.variables[varIndex];

				global.imap = imap;

				imap.snapVar = snapVar;
				imap.snapVar.setVarAssignments(imap.shapes);


				// Applies the codes' analysisData, which SetAnalysisData filled, so that call must
				// come first to show data.
				imap.setAnalysisData();
			}

			return imap;
		}

		public byte[] GetAnalysisBitmap(int varIndex, int styleIndex, int targetWidth)
		{
            Bitmap bitmap = null;

			try
			{
				imageMap imap = PrepareForAnalysisImage(varIndex, styleIndex, targetWidth);
				if(imap != null)
                {
					// The same null-on-failure pattern as GetPreviewBitmap.
					bitmap = imap.getAnalysisBitmap(targetWidth, false);
				}
			}
			catch(Exception e)
			{
                global.msgBox_error(e);
			}

			if(bitmap != null)
            {
				return bitmapToBuffer(bitmap);
			}
            else
            {
				return null;
			}
		}

		public IntPtr GetAnalysisMetafile(int varIndex, int styleIndex, int targetWidth)
		{
			IntPtr hEnhMetaFile = IntPtr.Zero;

			try
			{
                imageMap imap = PrepareForAnalysisImage(varIndex, styleIndex, targetWidth);
				if(imap != null)
                {
					Metafile metafile = imap.getAnalysisMetafile(targetWidth);
					if(metafile != null)
                    {
						// As with the preview, ownership of the handle passes to the caller.
						hEnhMetaFile = metafile.GetHenhmetafile();
					}
				}
			}
			catch(Exception e)
			{
                global.msgBox_error(e);
			}
			return hEnhMetaFile;
		}

		#endregion
	}
}
