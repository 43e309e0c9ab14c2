using System;

namespace ZalleLia
{
    [Serializable()]
    public class snapVariableCode
    {
        /// <summary>
        /// Binary deserialization does not run field initializers, so after a round trip this is 0,
        /// not -1. analysisData likewise comes back null.
        /// </summary>
        [NonSerialized()]
        internal int pointIndex = -1;
        public string codeValue = null;
        public string codeLabel = null;
        public bool isAssigned= false;              // true if the snap variableCode has already been assigned to an ImageMap
        public bool dataViewIsChecked = false;      // used during analysis view
        public string areaImagePath = null;             //if not null this code will display a different background image
                                                        //but the image is not in the main imageMap

        [NonSerialized()]
        public double? analysisData = null;         //Not serialized!

        public snapVariableCode()
        {

        }

        /// <summary>
        /// Copies every field except pointIndex, which stays -1 in the copy. analysisData is copied
        /// even though it is never serialized.
        /// </summary>
        public snapVariableCode clone()
        {
            snapVariableCode snapVarCode = new snapVariableCode();
            snapVarCode.analysisData = analysisData;
            snapVarCode.areaImagePath = areaImagePath;
            snapVarCode.codeLabel = codeLabel;
            snapVarCode.codeValue = codeValue;
            snapVarCode.dataViewIsChecked = dataViewIsChecked;
            snapVarCode.isAssigned = isAssigned;

            return snapVarCode;

        }

        /// <summary>
        /// Null gives 0. Text that is not an integer throws FormatException, and values outside the
        /// int range throw OverflowException.
        /// </summary>
        public int getCodeValue()
        {
            if(codeValue!=null)
            {
                return Convert.ToInt32(codeValue);
            }
            else
            {
                return 0;
            }
        }

    }
}
