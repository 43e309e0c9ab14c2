using System;
using System.Runtime.InteropServices;

namespace ImageMaps
{
	//
	// ImageMap interface functions
	// These functions can be accessed by an external application.
	// Each function declaration takes the form of ..
	//
	// RETURN_TYPE FunctionName  ( OPTIONAL_ARG1, OPTIONAL_ARG2, OPTIONAL_ARG3 )
	//
	// Functions that return a value have a return_type that is specified after the function keyword.
	// e.g. public RETURN_TYPE FunctionName()
	//
	// Functions with no return type, return_type field is left blank.
	// e.g. public  FunctionName()
	//
	
	// where RETURN_TYPE can be
	//   
	//    ValueDescription
	//    IntIndicates a (+/-) 32 bit integer number.
	//    boolIndicates a value that can be either true or false.
	//    voidIndicates the method does not return a value.
	//    IntPtrAssociated with MetaFiles, IntPtr is a handle. 
	//    StringIndicates a string of characters.
	//    byteIndicates an unsigned integer between 0 and 255.

	// FUNCTION ARGUMENTS
	// ref/out/""
	// Either:
	// Functions with the parameter ' ref bName' expect an existing valid memory buffer. e.g. bName = new byte[a.length]
	// OR
	// Functions with the parameter ' [MarshalAs(UnmanagedType.LPArray)] out bName' expect no existing memory buffer. e.g. bName = null
	// OR
	// Functions with the parameter ' bName' expect an existing valid memory buffer. e.g. bName = a
	
	// ARGUMENT TYPES
	// Certain parameters require additional attributes to be attached to the function call.
	// e.g.
	//  ref string rPath - no extra attributes.
	//  [MarshalAs(UnmanagedType.LPArray)] out byte[] bName - extra marshalling attribute.
	//  RETURN_TYPE FunctionName  ( OPTIONAL_ARG1, OPTIONAL_ARG2, OPTIONAL_ARG3 )

	// function arg type can be..
	//
	//    ValueDescription
	//    refCan be changed inside the framework.
	//    byte[]An array of bytes in which to store a string of binary data.   
	//    [MarshalAs(UnmanagedType.LPArray)] out byte[] ByteArr_name Explicitly defines how an array of bytes should be marshalled into unmanaged memory.
	//    [MarshalAs(UnmanagedType.LPStruct)E.g. [MarshalAs (UnmanagedType.LPStruct)] imageMapTypeDef pVarDef     

	[ComVisible(true)]
	public interface IImageMap
	{
		//
		// --------------------------------------------- STYLE FUNCTIONS -------------------------------
		//
		//
		// void ResetStyles()
		//    This function deletes all current styles.

		void ResetStyles();
		
		//
		// int NewStyle()
		//    This function allows a new style (imap data) to be created in the framework.
		// Returns : The function Returns a Int - an integer representing the index of the style for manipulation.
		
		int NewStyle();
		
		//
		// int AddStyle(byte[] pBuffer, eStyleType styleType)
		//    This function allows a style to be added to the framework. The input should be a valid
		//    serialised imap as provided by GetStyle AND stypeType which indicates whether the style can only be used
		//    for analysis or if it can be used for analysis and image capture.
		// Arguments : byte[] pBuffer
		// Returns : int - an integer representing the index of the style for manipulation.
		
		int AddStyle(byte[] pBuffer, eStyleType styleType);
		
		//
		// eRetVal SetStyle(int styleIndex, [MarshalAs(UnmanagedType.LPArray)] byte[] pBuffer)
		//    This function  assigns a style to a style slot maintained by the framework. The input should be a valid
		//    serialised imap as provided by GetStyle.
		// Arguments  : int styleIndex
		//           : byte[] pBuffer
		// Returns : eRetVal - an enumertated type indicating success (eRetVal.retvalOk) or the type of error.
		
		eGetStatus SetStyle(int styleIndex, byte[] pBuffer);
		
		//
		// eRetVal eGetStatus(int StyleIndex, [MarshalAs(UnmanagedType.LPArray)] out byte[] outByteArr, [MarshalAs(UnmanagedType.LPArray)] out int dataLen)
		//    This function returns a style to the calling process. The
		// Arguments  : int styleIndex
		//           : [MarshalAs(UnmanagedType.LPArray)] out byte[] outByteArr 
		// Returns : eRetVal - an enumertated type indicating success (eRetVal.retvalOk) or the type of error.		
		eGetStatus GetStyle(int styleIndex, ref byte[] pBuffer, ref int dataLen);
		
		//
		// eRetVal DeleteStyle(int StyleIndex)
		//    This function deletes the given style at the given style slot maintained 
		//    by the framework.
		// Arguments  : int StyleIndex
		// Returns : eRetVal - an enumertated type indicating success (eRetVal.retvalOk) or the type of error.

		eGetStatus DeleteStyle(int styleIndex);
		
		//
		// int SetStylePath(string rPath)
		// 	  This function opens a serialised imap (as produced by the client app) and
		//    Returns : The function Returns an int - an integer representing the index of the style 
		//    added to the global statles array. A return value of -1 indicates an error. Use GetStatus
		//    for the type of error.

		int SetStylePath(string Path);

		//
		// eGetStatus eGetStatus SetStylePath(int styleIndex, string rPath)
		//    The function assigns the style style path to styelSlot.
		// Arguments : Int StyleIndex[in]
		//           : string rPath [in]
		// Returns : `eGetStatus` - a enum indicating success or error type.

		eGetStatus SetStylePath(int styleIndex, string Path);

		//
		//    This function returns the default filepath to the calling process. The function always returns
		//    at least one valid path - if none have been loaded then the first and default imap is returned.
		// Arguments : string rPath to be used as the default imap and has been set using SetStylePath
		//           : `Int` styleIndex
		// Returns : `eRetVal` - a enum indicating success or error type.
		
		eGetStatus GetDefaultStylePath(ref string rPath);
		
		//
		// eGetStatus GetStylePath(int StyleIndex, string rPath)
		//    This function returns any path associated with a particular style.
		// Arguments : int StyleIndex
		//           : string rPath
		// Returns : `eGetStatus` - a enum indicating success or error type.

		eGetStatus GetStylePath(int styleIndex, ref string rPath);

		//
		// Bool IsValid(int StyleIndex)
		//    This Function reports whether a particular style slot is valid i.e. has a BMP image
		//    associated with it.
		// Arguments : int StyleIndex
		// Returns : `bool` - indicates whether style is valid.

		bool IsValid(int StyleIndex);
		
		//
		// bool CompareStyles(int StyleIndex1 ,int StyleIndex2)
		//    This function reports whether two styles are equal or not.
		// Arguments : int StyleIndex1
		//           : int StyleIndex2
		// Returns : `bool` - indicates whether style is valid.

		bool CompareStyles(int StyleIndex1 ,int StyleIndex2);
		
		//
		// int SynthesiseStyle(int StyleA1, int StyleA2, int StyleB1)
		//   This function blends two styles with a third to provide a third variant.
		// Arguments : int StyleA1
		//           : int StyleA2
		//           : int StyleB1
		// Returns : `int` - the index of the resulting style.

		int SynthesiseStyle(int StyleA1, int StyleA2, int StyleB1);
				
		//
		// --------------------------------------------- VARIABLE FUNCTIONS -------------------------------
		//
		//

		// void ResetVariables()
		// This function deletes all current variables.

		void ResetVariables();

		//
		// int AddVariable(SnVarResponse responseType, string vName)
		// The function Returns a Int - an integer representing the index of the variable for manipulation.
		// It automatically decides on a name and sets the imap vName if not already provided.
		// Returns : `int` - The function Returns a Int - an integer representing the index of the variable.		
		
		int AddVariable(SnVarResponse responseType, String vName);
		
		//
		// eRetVal DeleteVariable(int VarIndex)
		//    This function deletes the variable definition (resets the values to undefined.)
		// Returns : Delete variables associated with an imap control.
		// eRetVal

		eVarStatus DeleteVariable(int varIndex);
		
		//
		// bool IsVarCodesChanged(int varIndex)
		// Returns : if the variable code labels, values have been modified.
		// bool - 

		bool IsVarCodesChanged(int varIndex);

		//
		// string GetVariableCodeLabel(int varIndex, int codeIndex)
		// Returns : the code label of the code at the local code index
		// null if varIndex or codeIndex are invalid and a string of length m if valid.

		string GetVariableCodeLabel(int varIndex, int codeIndex);

		//
		// int GetNumCodes(int varIndex)
		// Returns : the number of variable codes. -1 indicates an indexing error.

		int GetNumCodes(int varIndex);

		//
		// eRetVal validateNumCodes(int StyleIndex, int numCodes)
		// Returns : `eRetVal` - function will fail if the number of codes does not correspond to the
		// number of codes in the style spec provided or the number is invalid.

		eVarStatus validateNumCodes(int StyleIndex, int numCodes);
		//
		// eRetVal SetVarResponseType(int varIndex, int responseType)
		//   Variable types : N_VR_SINGLE, N_VR_MULTI, N_VR_QUANTITY
		// Returns

		eVarStatus SetVarResponseType(int varIndex, int responseType);
		
		//
		// eRetVal SetVarCodeCount(int varIndex, int numCodes)
		// Resets the number of variable codes.
		// Default code value and code labels are assigned after code label if number of codes has increased.
		// Code labels are re-assigned if codes decrease and new number simply leaves off last codes.

		eVarStatus SetVarCodeCount(int varIndex, int numCodes);
		
		//
		// eRetVal SetVarCodeLabel(int varIndex, int codeIndex, string codeLabel)
		//   This function sets a single variable code label character string.
		// Returns : 

		eVarStatus SetVarCodeLabel(int varIndex, int codeIndex, string codeLabel);
		
		//
		//  eRetVal SetVarGridLabel(int varIndex, string gridLabel)
		//		This function sets a single variable grid label character string.
		//

		eVarStatus SetVarGridLabel(int varIndex, string gridLabel);
		
		//
		// eRetVal SetVarPage(int varIndex, int pageNumber)
		//   This function sets the optional function belows to the given page number.
		// Returns : eRetVal

		eVarStatus SetVarPage(int varIndex, int pageNumber);

		//
		// eRetVal SetVarStyle(int varIndex, int styleIndex)
		//   This function assigns a style to a given variable index. The style provides
		// the mapping of variable codes and can also provide sugget display parameters
		// when the client is created.
		// Returns : eRetVal

		eVarStatus SetVarStyle(int varIndex, int styleIndex);
		
		//
		// --------------------------------------------- EDIT FUNCTIONS -------------------------------
		//

		//
		// eEditStatus EditStyle(IntPtr hwnd, int styleIndex, int varIndex)
		// Returns : eEditStatus enumerated type providing information the style editing process.
		// Arguments : IntPtr parent window handle.
		//           : Style index
		//           : Variable index

		eEditStatus EditStyle(IntPtr hwnd, int styleIndex, int varIndex);
		
		//
		// --------------------------------------------- IMAGE CAPTURE FUNCTIONS (NEW IN VERSION 4) -------------------------------
		//

		//
		// byte[] GetPreviewBitmap(int varIndex, int styleIndex, int targetWidth, bool isDataView)
		// Arguments:
		//   varIndex
		//   styleIndex
		//	 targetWidth - the size of the preview
		//   isDataView  - if isDataView then the variable data is displayed using ImageMaps star ratings otherwise the images are 
		//                 displayed using a gradient fill..
		// Returns : 
		// byte[]

		byte[] GetPreviewBitmap(int varIndex, int styleIndex, int targetWidth, bool isDataView);

		//
		// IntPtr GetPreviewMetafile(int varIndex, int styleIndex, int targetWidth, bool isDataView)
		// Arguments:
		//   varIndex
		//   styleIndex
		//	 targetWidth - the size of the preview
		//   isDataView  - if isDataView then the variable data is displayed using ImageMaps star ratings otherwise the images are 
		//                 displayed using a gradient fill..
		// Returns : 
		// IntPtr

		IntPtr GetPreviewMetafile(int varIndex, int styleIndex, int targetWidth, bool isDataView);
		
		//
		// --------------------------------------------- DATA FUNCTIONS -------------------------------
		//

		//
		// bool ClearResponseData(int varIndex)
		// Returns :
		// bool

		bool ClearResponseData(int varIndex);
		
		//
		// bool SetSingleResponseData(int varIndex, int codeValue) 
		//  	This function sets a given answer for a single response variable.
		// Returns : `true` if the code was found.

		bool SetSingleResponseData(int varIndex, int codeValue);
		
		//
		// bool SetQuantityData(int varIndex, int Value) 
		//   This function sets a given answer for a single response variable.	
		// Returns : `bool`

		bool SetQuantityData(int varIndex, int Value);
		
		//
		// bool SetMultiResponseData(int varIndex, string csv)
		//   This function sets a group of possible answers for a multiple choice variable.
		// The Function returns true if any of the answers are valid and false if the answers are all unassigned.
		// Returns : `bool` value indicating success of partially failed opeartion.

		bool SetMultiResponseData(int varIndex, string csv);
		
		//
		// --------------------------------------------- PUBLISHING (NEW IN VERSION 4) --------------------
		//
		//

		//
		// ePubValid isPubMethodValid(ePubType pubMethod)
		//
		// Arguments: ePubType pubMethod
		// Returns  : ePubValid
		
		ePublishStatus IsPubMethodValid(ePubType pubMethod);
		
		//
		// ePublishStatus PreparePublish(ePubType pubMethod, string absoluteImagePath, string relativePath, string accessName)
		// Arguments:
		//   pubMethod            -
		//   absoluteImagePath    - the path where the images will be placed on the server
		//	 relativePath         - the path that will be used to access the images (e.g. img/)
		//   accessName           - 
		// Returns  : A ePublishStatus enumeration indicating whether the operation succeeded. 

		ePublishStatus PreparePublish(ePubType pubMethod, string absoluteImagePath, string relativeImagePath, string accessName);
		
		//
		// ePubRetVal GetGeneralJavascript(ePubType pubMethod, string accessName)
		// Arguments:
		//   pubMethod
		// Returns  : ePubRetVal

		string GetGeneralJavascript(ePubType pubMethod, string accessName);

		/// <summary>
		/// This returns script text for a single page, where GetGeneralJavascript covers the whole
		/// publication. Page numbers are the ones given to variables through SetVarPage. The same
		/// ePubType should be used here as in PreparePublish, so the page script matches the
		/// prepared images.
		/// </summary>
		string GetPageJavaScript(ePubType pubMethod, int pageNumber);
				
		//
		// string GetVariableCodeArea(int varIndex)
		// Returns : String representing the HTML necessary to display a single HTML code area.

		string GetVariableCodeArea(ePubType pubMethod, int varIndex);

		//
		// int getNumPubImages();

		int getNumPubImages();

		//
		// string GetPubImagePath(int imageIndex)

		string GetPubImagePath(int imageIndex);


		//
		// --------------------------------------------- ANALYSIS (NEW IN VERSION 5) --------------------
		//
		//


		//
		// SetAnalysisData(int varIndex, string csvData)
		// Arguments : int varIndex
		// Argyments : Sting csv - an array of data values that will be used to change the appearance of the image map. 
		//                         The data can be of length varIndex.codes.count or >varIndex.codes.count
		// Returns   : `bool`


		bool SetAnalysisData(int varIndex, string csvData);

		//
		// byte[] GetAnalysisBitmap(int varIndex, int styleIndex, int targetWidth)
		// Arguments:
		//   varIndex
		//   styleIndex
		//	 targetWidth - the size of the preview
		// Returns : 
		// byte[]

		byte[] GetAnalysisBitmap(int varIndex, int styleIndex, int targetWidth);

		//
		// IntPtr GetAnalysisMetafile(int varIndex, int styleIndex, int targetWidth)
		// Arguments:
		//   varIndex
		//   styleIndex
		//	 targetWidth - the size of the preview
		// Returns : 
		// IntPtr

		IntPtr GetAnalysisMetafile(int varIndex, int styleIndex, int targetWidth);

	}

	//// Note this type should be maintained to match the same type in SnapDLL
	[ComVisible(true)]
	public enum SnVarResponse 
	{
		/// <summary>
		/// The numbers, not the names, are what crosses the COM boundary. SetVarResponseType takes
		/// a plain int, so a caller passes 1, 2 or 3 directly, and those integers must keep meaning
		/// the same members. Renumbering or reordering here silently changes what existing callers
		/// ask for.
		/// </summary>
		N_VR_SINGLE		= 1,
		N_VR_MULTI		= 2,
		N_VR_QUANTITY	= 3,
		N_VR_LITERAL	= 4,
		/// <summary>
		/// N_VR_NONE is an explicit value of 5, not the zero default. A variable whose response
		/// field was never written is therefore not N_VR_NONE.
		/// </summary>
		N_VR_NONE		= 5,
		N_VR_DATE		= 6,
		/// <summary>
		/// Any new response type should take the next free number, 8, and leave every existing
		/// value untouched. Filling a gap or reusing a number would change the meaning of integers
		/// that callers already send.
		/// </summary>
		N_VR_TIME		= 7
	}
	
	/// <summary>
	/// eEditStatus is the result type of EditStyle. The attribute still applies across the blank
	/// line, so this enum is exposed to COM. As with SnVarResponse, clients see the integer values,
	/// which must stay fixed.
	/// </summary>
	[ComVisible(true)]

	public enum eEditStatus
	{
		/// <summary>
		/// esOk is 0, which is also default(eEditStatus). An uninitialised status variable
		/// therefore reads as success, so code that builds a result should assign a failure value
		/// explicitly before reporting esOk.
		/// </summary>
		esOk = 0,
		/// <summary>
		/// Every value other than esOk means the edit did not complete normally. A caller can test
		/// for != esOk to catch them all, and then use the specific value to tell a user cancel
		/// apart from a bad argument.
		/// </summary>
		esUserCancel = 1,
		/// <summary>
		/// This is reported when the varIndex passed to EditStyle is rejected. It is kept separate
		/// from esInvalidStyle so the caller knows which of the two indices to correct.
		/// </summary>
		esInvalidVar = 2,
		/// <summary>
		/// This is reported when the styleIndex passed to EditStyle is rejected.
		/// </summary>
		esInvalidStyle = 3,
		/// <summary>
		/// This is the catch-all for failures that match no other value. New, more specific
		/// statuses should take 5 onward, so the numbers already returned to COM clients do not
		/// shift.
		/// </summary>
		esUnknownError = 4
	}


}
