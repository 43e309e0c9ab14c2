using SliderBarCore;

namespace ZalleLia {
	using System;
	using System.Collections.Generic;

	[Serializable]
	public class snapVariable {
		public string qName;
		public string vName;
		public Boolean isSingleResponse;
		public int styleIndex;
		public int pageNum;
		public SnVarResponse responseType;
        public List<snapVariableCode> codes;
        [NonSerialized]public Boolean haveCodesBeenEdited;
	
        public snapVariable() {
        }

        /// <summary>Searches for codes with a given codeLabel.</summary>
        /// <param name="codeLabel">The code label to search for</param>
        /// <param name="caseSensitive">True if the codeLabel should be case sensitive</param>
        /// <param name="spaceSensitive">True if space is significent in
        /// the codelabel.  If not all whitespace characters are removed from
        /// the codelabels links for comparison</param>
		/// <returns>
		/// Returns the index of the code matching the specified codeLabel.
		/// Returns -1 if there isn't a code in the variable with the 
		/// specified codeLabel.
		/// </returns>
		public int getCodeIndex(string codeLabel, Boolean caseSensitive,
                                 Boolean spaceSensitive)
		{
            // Both the search label and each code label are normalised the same way before
            // comparing. The first match wins, and a null label matches a code whose label is
            // null.
            stringUtils stutils = new stringUtils();
			if(codes != null) {
                if(codeLabel != null) {
                    if(!spaceSensitive) {
                        codeLabel = stutils.removeWhiteSpace(codeLabel);
                    }
                    if(!caseSensitive) {
                        codeLabel = codeLabel.ToLower();
                    }
                }
				for(int i=0; i<codes.Count; i++) {
                    string cl = ((snapVariableCode)codes[i]).codeLabel;
                    if(cl != null) {
                        if(!spaceSensitive) {
                            cl = stutils.removeWhiteSpace(cl);
                        }
                        if(!caseSensitive) {
                            cl = cl.ToLower();
                        }
                    }                 
                    if(cl == codeLabel) {
						return i;
					}
				}
			}
			return -1;
		}

        /// <summary>Deturns true if the code list contsins absolutely no 
        /// code data.</summary>
		public Boolean isCodesEmpty()
		{
			if(codes == null || codes.Count == 0) {
				return true;
			}
			// A single code with a null or "" label counts as empty. This is a placeholder entry,
			// not real data.
			if(codes.Count == 1) {
                if(((snapVariableCode)codes[0]).codeLabel == null 
                || ((snapVariableCode) codes[0]).codeLabel == "" ) 
                { 
				    return true;
			    }
            }
			return false;
		}
        
        /// <summary>Creates a list of codes indexes that map the codes from one 
        /// variable to the style variable.  For a given code index in this 
        /// variable the method will return the index of the code in the 
        /// supplied style variable with the same code label.
        /// label is not found in the style variable the method will return 
        /// -1 for the code.</summary>
        /// <param name="styleVar">The style that we are mapping the codes of this variable
        /// to.</param>
        /// <returns>Returns a list of code indexes that map the codes from one 
        /// variable to the style variable.
        /// For a given code index in this variable the method will return the index
        /// of the code in the supplied style variable with the same code label.  If a
        /// label is not found in the style variable the method will return -1 for the
        /// code.</returns>
        internal List<int> getVarMapping(snapVariable styleVar) {
            List<int> retList = new List<int>();
            for(int j = 0; j < codes.Count; j++) {
                snapVariableCode scode = (snapVariableCode)codes[j];
                retList.Add(styleVar.getCodeIndex(scode.codeLabel, false, false));
            }
            return retList;
        }

        /// <summary>Makes code assignments based on the shape to variable code assignments.</summary>
        /// <param name="shapes">The image maps shapes</param>
        public void setVarAssignments(shapeCollection shapes) {
            // Flags on both the variable's codes and the shapes' codes are cleared first, so codes
            // no longer linked to a shape do not keep an old assignment.
            if(codes != null) {
                int i;
                for(i=0; i<codes.Count; i++) {
                    codes[i].isAssigned = false;
                }
                foreach(IShape shape in shapes) {// this is so that ties go to the the earlier codes
                    if(shape.varCode != null) {
                        shape.varCode.isAssigned = false;
                    }
                }
                int dest;
                foreach(IShape shape in shapes) {
                    if(shape.varCode != null && shape.varCode.codeValue != null) {
                        // codeValue is read as a 1-based position in codes; value "3" marks
                        // codes[2]. Values that are zero, negative or past the end are skipped. A
                        // non-numeric value throws.
                        dest = Convert.ToInt32(shape.varCode.codeValue);
                        if(dest > 0 && dest-1 < codes.Count) {
                            codes[dest-1].isAssigned = true;                        
                            if((object)shape.varCode != (object)codes[dest-1]) {// we are setting values to a clone of a code
                                shape.varCode.isAssigned = true;
                                shape.varCode.dataViewIsChecked = codes[dest-1].dataViewIsChecked;
                                shape.varCode.analysisData = codes[dest-1].analysisData;
                            }
                        }
                    }
                }
            }
        }        

        /// <summary>Sets the star scale for the DataView on single bar scales</summary>
        public void setDataViewStarScale(imageMap imap) {
           // Only the last checked code counts, because each checked code overwrites checkedVal.
           // Every code on its far side of the scale is then checked too. With 5 codes and 3
           // checked, 4 and 5 get checked; on a reversed scale 1 and 2 do.
           if(imap.isInclusiveSingleBarScale && isSingleResponse) {
                int checkedVal = 0;
                for(int i=0; i<codes.Count; i++) {
                    snapVariableCode c = (snapVariableCode)codes[i];
                    if(c != null && c.dataViewIsChecked) {
                        checkedVal = c.getCodeValue();
                    }
                }
                if(checkedVal > 0) {
                    for(int i=0; i<codes.Count; i++) {
                        snapVariableCode c = (snapVariableCode)codes[i];
                        if(c != null) {
                            if(imap.isReversedScale) {
                                if(c.getCodeValue() < checkedVal) {
                                    c.dataViewIsChecked = true;
                                }                                
                            } else {
                                if(c.getCodeValue() > checkedVal) {
                                    c.dataViewIsChecked = true;
                                }                                
                            }
                        }
                    }
                }
            }
        }

        /// <summary>Returns true all the code labels in the variables are the same.</summary>
        /// <param name="svar">The variable ot compare</param>
        /// <returns>Returns true all the code labels in the variables are the same.</returns>
        public Boolean isCodeLabelsSame(snapVariable svar) {
            if(svar == null) {
                return false;
            }
            if(codes != null && svar.codes == null) {
                return false;
            }
            if(codes == null && svar.codes != null) {
                return false;
            }
            if(svar.codes == null && codes == null) {
                return true;
            }
            if(svar.codes != null && codes != null) {
                if(svar.codes.Count != codes.Count) {
                    return false;
                } 
                for(int i=0; i<codes.Count; i++) {
                    if(codes[i].codeLabel != svar.codes[i].codeLabel) {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>Creates clone of this instance with all data.</summary>
        public snapVariable clone() {
            snapVariable retVar = new snapVariable();
            retVar.CopyCodes(this);
            retVar.isSingleResponse = this.isSingleResponse;
            retVar.pageNum = this.pageNum;
            retVar.qName = this.qName;
            retVar.responseType = this.responseType;
            retVar.styleIndex = this.styleIndex;
            retVar.vName = this.vName;
            retVar.haveCodesBeenEdited = this.haveCodesBeenEdited;
            return retVar;
        }


        /// <summary>Copies all codes from another snapVariable instance to this instance.</summary>
        public void CopyCodes(snapVariable rVar) {
            // Always replaces codes with a new list. A source with null codes gives an empty list,
            // not null.
            this.codes = new List<snapVariableCode>();
            if(rVar.codes != null) {
                foreach(snapVariableCode c in rVar.codes) {
                    this.codes.Add(c.clone());
                }
            }
        }

        /// <summary>Clears the code values and sets them
        /// based on code ordering.</summary>
        public void setCodeValuesByOrder() {
            for(int i=0; i<codes.Count; i++) {
                snapVariableCode c = (snapVariableCode)codes[i];
                c.codeValue = ((Int32)(i+1)).ToString();
            }
        }

        /// <summary>Switches the order of two codes with the given indecies.</summary>
        /// <param name="index1">The code to switch with code 2.</param>
        /// <param name="index2">The code to switch with code 1.</param>
        public void swapCodes(int index1, int index2) {
            // Out-of-range indexes are ignored without error, so callers may pass positions at the
            // ends of the list without checking.
            if(index1 < 0 ||
               index2 < 0 ||
               index1 >= codes.Count ||
               index2 >= codes.Count) {
                   return;
            }
            
            snapVariableCode temp = codes[index1];
            codes[index1] = null;
            codes[index1] = codes[index2];
            codes[index2] = null;
            codes[index2] = temp;
        }

        /// <summary>
        /// Returns true if any code data has analysis data associated with it.
        /// </summary>
        /// <returns>
        /// Returns true if any code data has analysis data associated with it.
        /// </returns>
        public bool isAnyAnalysisDataSet() {
            if(codes != null) {
                foreach(snapVariableCode c in codes) {
                    if(c.analysisData != null) {
                        return true;
                    }
                }
            }
            return false;
        }
	}
}
