/*
 * Represents one line of a survey format file, tracking which block and page the line falls in and
 * splitting its comma-separated fields so a question's type, validation and content can be read.
 * Block flags are derived from the previous line, so lines must get their properties in file
 * order, each after its predecessor. setProperties runs the setters, and it only splits fields and
 * derives min/max and grid state for lines on a page. addSliderHtml and removeInsertedCode rewrite
 * the raw line text to insert or strip slider markup, and getHtml does both in turn before
 * returning the content field.
 */
using System;
using System.Collections.Specialized;

namespace SliderBarCore
{
    //---------------------------------------------------------------
    // base class for any type of snap survey format line.
    //
    class msfSurveyLine: surveyLine
    {
        /// <summary>
        /// Single-letter type codes, matched against the text after "=" in the first field by
        /// getResponseType and getInputType, and written into the line by setVariableType.
        /// </summary>
        internal  const string TYPE_SINGLE = "S";
        internal  const string TYPE_MULTIPLE = "M";
        internal  const string TYPE_DATE = "D";
        internal  const string TYPE_LITERAL = "L";
        internal  const string TYPE_QUANTITY = "Q";
        internal  const string TYPE_NOTE = "N";
        internal  const string TYPE_COMBO = "C";
        internal  const string TYPE_MULTISELECT = "O";
        internal  const string TYPE_TIME = "T";

        /// <summary>
        /// Positions in the fields collection built by setFields. Each getter returns null when the
        /// line has too few fields, so a short line yields null rather than an index error.
        /// </summary>
        internal  const int FIELD_INDEX_TYPE = 0;
        internal  const int FIELD_INDEX_VARINDEX = 1;
        internal  const int FIELD_INDEX_LENGTH = 2;
        internal  const int FIELD_INDEX_ROUTING = 3;
        internal  const int FIELD_INDEX_VALIDATION = 4;
        internal  const int FIELD_INDEX_ANSWERTYPE = 5;
        internal  const int FIELD_INDEX_RAW_LENGTH = 6;
        internal  const int FIELD_INDEX_CODING_METHOD = 7;
        internal  const int FIELD_INDEX_RAW_DATA = 8;
        internal  const int FIELD_INDEX_DEFAULT_VALUE = 9;
        internal  const int FIELD_INDEX_PATTERN_NAME = 10 ; // only used on man traits
        internal  const int FIELD_INDEX_QUESTION_NAME = 11; // only used on man traits

        /// <summary>
        /// Marker texts; the rotation markers are matched against whole trimmed lines, while
        /// END_PAGES_SECTION is found anywhere in a line by setPageNumber.
        /// </summary>
        internal  const string ROTATION_START= "ROTATION_START";
        internal  const string ROTATION_END= "ROTATION_END";
        internal  const string END_PAGES_SECTION= "END_PAGES";

        /// <summary>
        /// Previous line in the file. The block flags below are carried forward from it, so it must
        /// already have had setProperties run.
        /// </summary>
        internal  msfSurveyLine lastLine;
        internal  bool isInSplusLabelBlock;
        internal  bool inRotationBlock;
        internal  bool inJavaScriptBlock;
        internal string rotationVname;

        /// <summary>
        /// Fields of the line in order, filled by setFields; the last one holds the HTML content.
        /// </summary>
        internal  StringCollection fields = new StringCollection();

        /// <summary>
        /// Copies state and flags from another line; lastLine is not copied and stays null in the
        /// new object.
        /// </summary>
        internal msfSurveyLine( msfSurveyLine copyThis )
        {               
            this.atEventHandlersInsertPoint = copyThis.atEventHandlersInsertPoint;
            this.atFunctionsInsertPoint = copyThis.atFunctionsInsertPoint;
            this.atIniSlidersCallPoint = copyThis.atIniSlidersCallPoint;
            this.atProgramTagInsertPoint = copyThis.atProgramTagInsertPoint;
            // The collection is shared with the source line, but setFields assigns a new
            // collection rather than editing it, so re-splitting one line leaves the other's
            // fields as they were.
            this.fields = copyThis.fields; 
            this.inGrid = copyThis.inGrid;
            this.inJavaScriptBlock = copyThis.inJavaScriptBlock;
            this.inPageHtmlSection = copyThis.inPageHtmlSection;
            this.inRotationBlock= copyThis.inRotationBlock;
            this.isAdded = copyThis.isAdded;
            this.isCommentedCgridLine = copyThis.isCommentedCgridLine;
            this.isInSplusLabelBlock = copyThis.isInSplusLabelBlock;
            this.isModified = copyThis.isModified;
            this.lineIndex = copyThis.lineIndex;
            this.lstr = copyThis.lstr;
            this.pageNumber = copyThis.pageNumber;
            // The question object is replaced by the result of getCopy instead of being shared.
            this.qu = copyThis.qu.getCopy();
            this.rotationVname= copyThis.rotationVname;
            this.vName = copyThis.vName;
        }
        internal msfSurveyLine()
        {
        }

        /// <summary>
        /// Gives lastLine an empty line, so code reading lastLine's flags sees defaults rather than
        /// null.
        /// </summary>
        internal msfSurveyLine( string lstr )
        {
            this.lastLine = new msfSurveyLine();
            this.lstr = lstr;
        }

        internal override surveyLine copyThis()
        {
            msfSurveyLine ss = new msfSurveyLine( this );
            return ss;
        }

        /// <summary>
        /// This class declares its own lastLine, which hides the base one, so both are set to keep
        /// code in surveyLine and in this class looking at the same previous line.
        /// </summary>
        internal override void copyLast( object lastLine )
        {
            this.lastLine = (msfSurveyLine) lastLine;
            base.lastLine = (msfSurveyLine) lastLine;
        }

        /// <summary>
        /// Checks run in order and the first match wins. With lines START, A, B, END, C, the START
        /// line is not in the block, A is in because its predecessor is the start tag, B inherits
        /// it, END is out because it is the end tag, and C is out because its predecessor is the
        /// end tag.
        /// </summary>
        internal void setIsInSplusLabelBlock()
        {
            // get isInSplusLabelBlock
            if( lastLine!= null && lastLine.sUtils.isLineThisString( lastLine.lstr, @global.appSett.msf_blockTag_SURVEYPLUS_START )) {
                isInSplusLabelBlock = true;
                return;
            }
            if( sUtils.isLineThisString( lstr, @global.appSett.msf_blockTag_SURVEYPLUS_END ) ) {
                isInSplusLabelBlock = false;
                return;
            }
            if( lastLine!= null && lastLine.sUtils.isLineThisString( lastLine.lstr, @global.appSett.msf_blockTag_SURVEYPLUS_END )) {
                isInSplusLabelBlock = false;
                return;
            }
            if( lastLine!= null && lastLine.isInSplusLabelBlock ) {
                isInSplusLabelBlock = true;
                return;
            }
            isInSplusLabelBlock = false;
        }

        /// <summary>
        /// Only ever sets the flag to true, never back to false, so a value carried in by the copy
        /// constructor stays.
        /// </summary>
        internal void setAtFunctionsInsertPoint()
        {
            if( this.inJavaScriptBlock ) {
                atFunctionsInsertPoint = true;
            }
        }

        /// <summary>
        /// True only on the line that is itself the survey-plus end tag; every other line is reset
        /// to false.
        /// </summary>
        internal void setAtProgramTagInsertPoint()
        {
            if( sUtils.isLineThisString( lstr, @global.appSett.msf_blockTag_SURVEYPLUS_END ) ) {
                atProgramTagInsertPoint = true;
            }
            else {
                atProgramTagInsertPoint = false;
            }
        }

        /// <summary>
        /// The flag holds for the end-tag line alone and is not inherited from lastLine.
        /// </summary>
        internal void setInJavaScriptBlock()
        {
            // get isInJavaScriptBlock
            if (sUtils.isLineThisString(lstr, @global.appSett.msf_blockTag_JAVASCRIPT_END))
            {
                inJavaScriptBlock = true;
            }
            else
            {
                inJavaScriptBlock = false;
            }
        }

        /// <summary>
        /// Inside a rotation block, a line that sUtils.isLeftLineStringIntString accepts with "V"
        /// and "=c" stores the text left of "=" as the rotation variable name; other lines keep the
        /// earlier value.
        /// </summary>
        internal void setRotationVname()
        {
            if (inRotationBlock)
            {
                if (sUtils.isLeftLineStringIntString(lstr, "V", "=c"))
                {
                    rotationVname = sUtils.getLeftStr(lstr, "=");
                }
            }
        }

        internal override void setDispersedProps( surveyFile file)
        {
        }

        /// <summary>
        /// getMinMaxExpression writes qu.min and qu.max by reference; when it succeeds the slider
        /// gets one point per whole number in the range, so min 1 and max 7 give 7 points and 0 to
        /// 10 give 11. Needs setFields to have run first.
        /// </summary>
        internal void setMinMax()
        {
            string validationStr = getField_validation();
            msfValidationField vf = new msfValidationField(validationStr);
            if (vf.getMinMaxExpression(ref qu.min, ref qu.max))
            {
                qu.slider.numPoints = Convert.ToInt32(qu.max) - Convert.ToInt32(qu.min) + 1;
            }
        }
        /// <summary>
        /// The start marker line is not in the block; the next line is. Any later line inherits
        /// from its predecessor until a line reading ROTATION_END, in any case, switches it off.
        /// The end check here compares without upper-casing, but the branch below catches an end
        /// marker in any case anyway.
        /// </summary>
        internal void setInRotationBlock()
        {
            // get isInRotationBlock
            if ( this.lstr != null
                && this.lastLine != null
                && this.lastLine.lstr != null
                && this.lastLine.lstr.Trim().ToUpper() == ROTATION_START
                && this.lstr.Trim() != ROTATION_END )
            {
                inRotationBlock = true;;
            }
            else
            {
                if ( this.lstr != null
                    && this.lstr.Trim().ToUpper() == ROTATION_END)
                {
                    inRotationBlock = false;
                }
                else
                {
                    if (this.lastLine != null && this.lastLine.inRotationBlock)
                    {
                        inRotationBlock = true;
                    }
                    else
                    {
                        this.inRotationBlock = false;
                    }
                }
            }
        }
        /// <summary>
        /// The passed line becomes lastLine and is also given to the base constructor.
        /// </summary>
        internal  msfSurveyLine( msfSurveyLine lastLine, string lstr ): base( lastLine, lstr )
        {
            this.lastLine = new msfSurveyLine();
            this.lastLine = lastLine;
        }

        /// <summary>
        /// When a slider is set, inserted code is first removed and then added again with null
        /// image sub-path and absolute paths. The returned text is the last field with its outer
        /// quotes trimmed, and with \" turned into plain quotes when unEscape is set.
        /// </summary>
        internal override string getHtml( bool unEscape, string scopeStr )
        {
            // scopeStr : 
            //    "page"
            //    "item" (allows single line insertSections)
            //    null (assumes whole page, fullPage scriptTags and javascript sliderStartups)
            if( this.qu.slider.isSet ) {
                // remove first
                removeInsertedCode();

                // always re-add it
                addSliderHtml( null, true , scopeStr);
            }
            string str = getField_content( true );
            if( unEscape ) {
                str = sUtils.replace( false, str, "\\\"", "\"" );
            }
            return str;
        }

        internal string getField_type()
        {
            if( fields.Count > FIELD_INDEX_TYPE ) {
                return sUtils.getRightStr( fields[FIELD_INDEX_TYPE], "=" );
            }
            return null;
        }
        internal string getField_varIndex()
        {
            if( fields.Count > FIELD_INDEX_VARINDEX ) {
                return fields[FIELD_INDEX_VARINDEX];
            }
            return null;
        }
        internal string getField_length()
        {
            if( fields.Count > FIELD_INDEX_LENGTH ) {
                return fields[FIELD_INDEX_LENGTH];
            }
            return null;
        }
        internal string getField_routing()
        {
            if( fields.Count > FIELD_INDEX_ROUTING ) {
                return fields[FIELD_INDEX_ROUTING];
            }
            return null;
        }
        internal string getField_validation()
        {
            if( fields.Count > FIELD_INDEX_VALIDATION ) {
                return fields[FIELD_INDEX_VALIDATION];
            }
            return null;
        }
        internal string getField_answerType()
        {
            if( fields.Count > FIELD_INDEX_ANSWERTYPE ) {
                return fields[FIELD_INDEX_ANSWERTYPE];
            }
            return null;
        }
        internal string getField_rawLength()
        {
            if( fields.Count > FIELD_INDEX_RAW_LENGTH ) {
                return fields[FIELD_INDEX_RAW_LENGTH];
            }
            return null;
        }

        internal string getField_codingMethod()
        {
            if( fields.Count > FIELD_INDEX_CODING_METHOD ) {
                return fields[FIELD_INDEX_CODING_METHOD];
            }
            return null;
        }

        internal string getField_rawData()
        {
            if( fields.Count > FIELD_INDEX_RAW_DATA ) {
                return fields[FIELD_INDEX_RAW_DATA];
            }
            return null;
        }

        internal string getField_defaultValue()
        {
            if( fields.Count > FIELD_INDEX_DEFAULT_VALUE ) {
                return fields[FIELD_INDEX_DEFAULT_VALUE];
            }
            return null;
        }

        internal string getField_patternName()
        {
            if( fields.Count > FIELD_INDEX_PATTERN_NAME ) {
                return fields[FIELD_INDEX_PATTERN_NAME];
            }
            return null;
        }

        /// <summary>
        /// Strips every double quote, so a field "Q1" in quotes returns Q1; a missing or empty
        /// field returns null.
        /// </summary>
        internal string getField_questionName()
        {
            if( fields.Count > FIELD_INDEX_QUESTION_NAME ) {
                string r = fields[FIELD_INDEX_QUESTION_NAME] ;
                if( r != null && r != string.Empty) {

                    // remove all quotes
                    r = r.Replace("\"",null);
                    return r;
                }
            }
            return null;
        }

        /// <summary>
        /// Same content as getHtml but trimmed, and without any slider removal or re-insertion.
        /// </summary>
        internal override string getLineHTML( bool unEscape )
        {
            string str = getField_content( true );
            str = str.Trim();
            if( unEscape ) {
                str = sUtils.replace( false, str, "\\\"", "\"" );
            }
            return str;
        }

        internal override string getQname()
        {
            string qName = getField_questionName();
            return qName;
        }

        /// <summary>
        /// Content is the last field. When there are no fields, the text between the first pair of
        /// double quotes in the raw line is taken instead, with backslash passed as the character
        /// to avoid so that escaped quotes do not end it.
        /// </summary>
        internal string getField_content( bool trimQuotes )
        {
            if( fields != null && fields.Count > 0 ){
                string r = fields[ fields.Count-1];
                if( trimQuotes ) {
                    r = sUtils.trimString( r, "\"" );
                }
                return r;
            }
            else {
                return sUtils.getMidStrOrderedAvoid( lstr, 0, "\"", "\"", "\\", null , false, false );
            }
        }

        /// <summary>
        /// Always returns false; its only effect is to set rotationVname as setRotationVname does,
        /// using a different sUtils check.
        /// </summary>
        internal override bool getUsesCodeRotation()
        {
            if( inRotationBlock ) {
                if (sUtils.isLineStringIntString(lstr, "V", "=c", true))
                {
                    rotationVname = sUtils.getLeftStr(lstr, "=");
                }
            }
            return false;
        }

        /// <summary>
        /// Only sets the caller's flag to true, never false, so one matching line inside a label
        /// block marks the whole survey.
        /// </summary>
        internal override void setIsSurveyPlusLabel( ref bool usesSplus )
        {
            if( isInSplusLabelBlock ) {
                if( sUtils.instrAny( lstr, false, 
                    "rating check"
                    , "totalise"
                    , "compound grid"
                    ) ) {
                    usesSplus =  true;
                }
            }
        }

        /// <summary>
        /// Splits lstr on commas, treating a field that starts with a quote as running to its
        /// matching unescaped quote. For S,V1,"a,b",x the fields are S, V1, "a,b" with its quotes
        /// kept, and x. A trailing comma adds no empty last field, since the loop stops once
        /// lastPos reaches the end. A null or empty line gives an empty collection.
        /// </summary>
        internal void setFields( bool unEscapeFields  )
        {
            int lastPos = 0;
            int commaPos = 0;
            bool isDone = false;
            string field = null;
            StringCollection cl = new StringCollection();
            while( lstr!= null && lstr.Length > 0 && false == isDone && lastPos < lstr.Length ) {

                // initialize
                commaPos = lastPos;

                // check for any quoted fields
                if( lstr.Substring( lastPos , 1 ) == "\"" ) {

                    // avoid the embedded comma
                    commaPos = sUtils.getNextUnescapedQuotePos( lstr, lastPos+1 );

                    // Steps past the closing quote so the comma search starts after the quoted
                    // text.
                    commaPos ++;
                }

                // this is where the next field starts
                commaPos = lstr.IndexOf( ",", commaPos );

                // comma pos can be -1 if at end of line
                if( ( commaPos >= lastPos) || ( lastPos >= 0 && commaPos < 0 )){
                    if( commaPos >= 0 ) {
                        field = lstr.Substring( lastPos, commaPos-lastPos );
                    }
                    else {
                        field = lstr.Substring( lastPos );
                        isDone = true;
                    }
                    if( unEscapeFields) {
                        field = sUtils.unescapeCSVfield( field );
                    }

                    // The field keeps its surrounding quotes unless unEscapeFields is set;
                    // getField_content trims them later.
                    cl.Add( field );
                    if( commaPos >= 0) {
                        lastPos = commaPos +1;
                    }                
                }
                else {
                    isDone = true;
                }
            }
            fields = cl;
        }

        /// <summary>
        /// Order matters: setPageNumber comes before setInPageHtmlSection, which reads pageNumber;
        /// setInRotationBlock before setRotationVname; and setFields before setMinMax, which reads
        /// the validation field. setAtFunctionsInsertPoint runs twice, so its second call sees the
        /// inJavaScriptBlock value set for this line.
        /// </summary>
        internal override void setProperties(surveyFile survFile)
        {
            // base
            base.setProperties(survFile);

            if (isAdded)
            {
                // For an added line, the lineIndex left by the base setProperties is reduced by
                // one.
                lineIndex--;
            }
            setAtFunctionsInsertPoint();
            setIsInSplusLabelBlock();
            setPageNumber();
            setInPageHtmlSection();
            setInRotationBlock();
            setRotationVname();
            setInJavaScriptBlock();
            setAtFunctionsInsertPoint();
            setAtProgramTagInsertPoint();
            // Field-based properties are derived only for lines on a page (pageNumber above zero).
            if (this.inPageHtmlSection)
            {
                setFields(false);
                setVname();
                setMinMax();
                setInGrid();
                setIsCommentedCgridLine();
                setQuUsesSurveyPlus();
            }
        }

        internal override bool checkCgridOnLine()
        {
            return false;
        }
        /// <summary>
        /// Compares, ignoring case, the start of the trimmed line with the configured comment text;
        /// with comment //CG, the line "  //cg x" matches. It is false off-page, for empty lines,
        /// or when no comment text is set.
        /// </summary>
        internal override void setIsCommentedCgridLine()
        {
            this.isCommentedCgridLine = false;
            if( this.inPageHtmlSection 	
                && null != this.lstr
                    && String.Empty != this.lstr) {

                string comment = @global.appSett.msf_Cgrid_comment_line;
                if( null != comment 
                    && String.Empty != comment 
                    && this.lstr.Trim().Length >= comment.Length ) {
                    string teststr = this.lstr.Trim().Substring( 0, @global.appSett.msf_Cgrid_comment_line.Length);
                    if( teststr.ToUpper() == comment.ToUpper() ) {

                        this.isCommentedCgridLine = true;
                    }
                }
            }
        }

        internal override bool removeInsertedCode()
        {
            // this method will the change in all cases
            // but can still return false without any change
            //
            if( base.removeInsertedCode() ) {
                // Only a single-response question or a line containing <select is switched back to
                // the combo type and re-split. Other lines return false even if the base call
                // changed them.
                if( this.qu.isSingleResponse() || sUtils.instrAny( lstr,false,"<select") ) {
                    setVariableType( TYPE_COMBO );
                    setFields( false );

                    // we pretended to change things for the sake of tightly spaced tags - but now change it back
                    this.isModified = false;
                    return true;
                }
                else {
                    return false;
                }
            }
            return false;
        }

        internal void setSbarImages( msfSurveyFile file )
        {
            // must look for whether it exists first
            // so that it won't change the file line unnecessarily
            if( lstr!= null && lstr.IndexOf( @global.appSett.sol_image_list_start_tag)>=0){
                // The text between the image list tags is split on "|" by split2 into the file's
                // slider image list.
                string list = sUtils.getMidStrOrdered( lstr, 0, @global.appSett.sol_image_list_start_tag, @global.appSett.sol_image_list_end_tag, false, false, true);
                file.sbarImages = sUtils.split2( list, "|",false);
            }
        }
        /// <summary>
        /// The body tag must be on a line that also contains BODY=. Only its bgcolor and background
        /// values are kept, written as attributes to file.bodyProps, which each matching line
        /// overwrites.
        /// </summary>
        internal override void setBodyProps( surveyFile file )
        {
            if( sUtils.instrAll( lstr, "BODY=", "<body" ) ) {
                string bodyHtmlTag = sUtils.getHtmlTag( lstr, 0, "<body", ">" );
                if( bodyHtmlTag != null && bodyHtmlTag != String.Empty) {
                    string newbodyHtmlTag = "bgcolor='" + sUtils.getTagPropertyValue( bodyHtmlTag, "bgcolor") + "'";
                    newbodyHtmlTag += " background='" + sUtils.getTagPropertyValue( bodyHtmlTag, "background") + "'";

                    // for any image background images we have to cope with the fact that they will be getting
                    // copied by the software too. The doubled up path will be different to the SBAR since they are always
                    // in the same folder. So get rid of it here.
                    //
                    newbodyHtmlTag = newbodyHtmlTag.Replace( @global.msfImagePlaceholder, null);
                    // Removes the placeholder in both its own and upper case, since the tag may
                    // use either.
                    newbodyHtmlTag = newbodyHtmlTag.Replace( @global.msfImagePlaceholder.ToUpper(), null);

                    file.bodyProps = newbodyHtmlTag;
                }
            }

            // style sheet files
            if( sUtils.instrAll( lstr, "<link", ".css") ) {
                string link = sUtils.getHtmlTag( lstr, 0, "<link", ">");

                string href = sUtils.getTagPropertyValue( link, "href");
                if( href != null) {
                    // The href is prefixed with the file's directory, and every occurrence of the
                    // href text in the tag is replaced. A link without href is kept unchanged.
                    // cssLinks is appended to, so links from several lines accumulate.
                    string relPath = file.getDirOnly( file.filePath, false, true) + href;
                    link = link.Replace( href, relPath);
                }
                file.cssLinks += link;
            }
        }
        internal override SnVarResponse getResponseType( string inputTagHtml )
        {
            // inputTagHtml : only needed for CATI if type is not specified explicitly
            //
            string varType = getField_type();

            // A null or unknown type code falls to default and gives no response type.
            switch( varType ) {

                    // categorical
                case TYPE_COMBO :
                    return SnVarResponse.N_VR_SINGLE;

                case TYPE_LITERAL :
                    return SnVarResponse.N_VR_LITERAL;

                case TYPE_MULTIPLE :
                    return SnVarResponse.N_VR_MULTI;

                case TYPE_MULTISELECT:
                    return SnVarResponse.N_VR_MULTI;

                case TYPE_NOTE :
                    return SnVarResponse.N_VR_NONE;

                    // varies
                case TYPE_QUANTITY :
                    // A quantity line that carries a select with options is treated as a
                    // single-choice response; getInputType makes the same test.
                    if( sUtils.instrAll(lstr, "<select", "<option") ) {
                        return SnVarResponse.N_VR_SINGLE;
                    }
                    else {
                        return SnVarResponse.N_VR_QUANTITY;
                    } 


                    // gen
                case TYPE_SINGLE :
                    return SnVarResponse.N_VR_SINGLE;

                case TYPE_TIME : 
                    return SnVarResponse.N_VR_TIME;

                case TYPE_DATE :
                    return SnVarResponse.N_VR_DATE;

                default :
                    return SnVarResponse.N_VR_NONE;
            }
        }
        internal override snapVariable.inputType_enum getInputType( string inputTagHtml)
        {
            string varType = this.getField_type();
            snapVariable.inputType_enum inputType;
            snapVariable.inputType_enum inputTextType;


            // get the type of input element the response will be
            //
            inputType = snapVariable.inputType_enum.none;
            inputTextType = snapVariable.inputType_enum.none;
            // <textarea is tested first because it also contains "text"; with the order reversed,
            // a textarea would be reported as a text input.
            if( sUtils.instrAny( inputTagHtml, false, "<textarea")) {
                inputTextType = snapVariable.inputType_enum.textarea;
            }
            else if( sUtils.instrAny( inputTagHtml, false, "text")) {
                inputTextType = snapVariable.inputType_enum.text ;
            }

            switch( varType ) {
                case msfSurveyLine.TYPE_COMBO :
                    inputType = snapVariable.inputType_enum.select;
                    break;

                case msfSurveyLine.TYPE_DATE :
                    inputType = inputTextType;
                    break;

                case msfSurveyLine.TYPE_LITERAL :
                    inputType = inputTextType;
                    break;

                case msfSurveyLine.TYPE_MULTIPLE :
                    inputType = snapVariable.inputType_enum.checkbox;
                    break;

                case msfSurveyLine.TYPE_MULTISELECT :
                    inputType = snapVariable.inputType_enum.selectMultiple;
                    break;

                case msfSurveyLine.TYPE_NOTE :
                    inputType = snapVariable.inputType_enum.none;
                    break;

                case msfSurveyLine.TYPE_QUANTITY :
                    if( sUtils.instrAll(lstr, "<select", "<option") ) {
                        inputType = snapVariable.inputType_enum.select;
                    }
                    else {
                        inputType = inputTextType;
                    }
                    break;

                case msfSurveyLine.TYPE_SINGLE :
                    inputType = snapVariable.inputType_enum.none;
                    break;

                case msfSurveyLine.TYPE_TIME :
                    inputType= inputTextType;
                    break;
                default:
                    inputType = snapVariable.inputType_enum.none;
                    break;
            }
            return inputType;
        }

        /// <summary>
        /// Replaces the one character just before the first comma, so "S,V1,..." with C becomes
        /// "C,V1,...". Lines with no comma, or a comma first, are unchanged. fields is not re-split
        /// here; removeInsertedCode calls setFields afterwards.
        /// </summary>
        internal void setVariableType( string varType) 
        {
            if( lstr != null
                && lstr != String.Empty) {

                // get off the old varType and put on the new
                int i = lstr.IndexOf(",");
                if( i > 0 ) {
                    lstr = lstr.Substring( 0, i-1 ) + varType + lstr.Substring( i);
                }
            }
        }

        /// <summary>
        /// Works on the raw line text. For a single-response question the select is wrapped in the
        /// slider comment markers, and the slider plus a hidden input named after the variable is
        /// placed after them. The type is then set to TYPE_QUANTITY, which removeInsertedCode later
        /// turns back into TYPE_COMBO. isModified is set whenever a slider is set, even if neither
        /// branch ran.
        /// </summary>
        internal override void addSliderHtml( string imgSubPath, bool useAbsPaths, string scopeStr )
        {
            if( qu.slider.isSet) {
                string sliderHtml = qu.slider.getSliderHtml( qu, imgSubPath, useAbsPaths, scopeStr);// <- data already setup here

                // if single response question - add hidden input field to submit the value 
                if( qu.isSingleResponse()) {

                    // add a hidden field to hold the selected value -
                    sliderHtml += @"<input type=\""hidden\"" name=\""" + qu.vName + @"\"">";
                    // The verbatim string writes the hidden input with backslash-escaped quotes,
                    // matching the escaped quotes in the stored line that getHtml unescapes.
                    sliderHtml = @global.appSett.insertStartTag + sliderHtml + @global.appSett.insertEndTag;

                    // put before the select tag in the comment
                    lstr = sUtils.insertBeforeText( lstr, "<select", @global.appSett.sliderHtmlCommentStart );
                    lstr = sUtils.insertAfterText( lstr, @"</select>", @global.appSett.sliderHtmlCommentEnd );

                    // put the slider html after the comments
                    lstr = sUtils.insertAfterText( lstr, @global.appSett.sliderHtmlCommentEnd, sliderHtml );


                    // change type to multiple choice - get rid of combo box
                    setVariableType( TYPE_QUANTITY );
                }
                else
                if( qu.isQuantityResponse()) {

                    sliderHtml = @global.appSett.insertStartTag + sliderHtml + @global.appSett.insertEndTag;

                    // put the slider html before the first input tag
                    string tagstr = sUtils.getNextInputTag( lstr, 0);
                    // The slider goes before the first input tag, and the comment markers are then
                    // placed around that tag, giving slider, comment start, tag, comment end.
                    lstr = sUtils.insertBeforeText( lstr, tagstr, sliderHtml );

                    // put the comment start, end
                    lstr = sUtils.insertBeforeText( lstr, tagstr, @global.appSett.sliderHtmlCommentStart );
                    lstr = sUtils.insertAfterText( lstr, tagstr, @global.appSett.sliderHtmlCommentEnd );
                }

                // is it modified?
                isModified = true;
            }
        }
        internal override void getSnapVersion( ref int snapVersion )
        {
            // <meta name="gen.non.snap" content="TRUE" UNTIL=12 VERSION="Snap 11.15.0 (10/88542) - Snap HD 5.7 (42)">
            if( sUtils.isLineStringIntString( lstr, "VERSION=\"" , "\"",true)) {
                // The number is read from offset 0 of the whole line, not from the VERSION
                // attribute.
                snapVersion = sUtils.getFirstNumberInString( lstr, 0);
            }
        }

        /// <summary>
        /// Sets the flag only on lines inside a survey-plus label block that contain the program
        /// name; it never clears it.
        /// </summary>
        internal override void getUsesSliderBar(ref bool usesSliderBar )
        {
            // check depends on being in a survey plus block
            if( isInSplusLabelBlock) {
                if( sUtils.instrAny( lstr, false, @global.appSett.programName)) {
                    usesSliderBar = true;
                }
            }
        }
            
        internal override void setInPageHtmlSection()
        {
            // A line that follows an END_PAGES line, with pageNumber back at 0, counts as outside
            // the pages.
            this.inPageHtmlSection = ( this.pageNumber >0);
        }

        /// <summary>
        /// A line with neither a PAGE attribute nor END_PAGES keeps whatever pageNumber it already
        /// holds.
        /// </summary>
        internal override void setPageNumber()
        {
            if( sUtils.isLineStringIntString( lstr, "PAGE=\"" , "\"",true)) {
                pageNumber = sUtils.getFirstNumberInString( lstr, 0);
            }
            else {
                if( sUtils.instrAny( lstr, false, END_PAGES_SECTION )) {
                    pageNumber = 0;
                }
            }
        }

        /// <summary>
        /// Returns true whatever input types are asked for.
        /// </summary>
        internal override bool isInputInLine( params string[] inputTypes)
        {
            // until we decide how to parse the snap html - any input field vname will have to be checked againt the answer set.
            return true;
        }

    }
}
