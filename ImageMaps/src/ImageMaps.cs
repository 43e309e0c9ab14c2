/*
 * Declares five COM-visible enumerations of status codes and option kinds, so COM clients can see
 * them.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace ImageMaps
{
    [ComVisible(true)]
    public enum eGetStatus
    {
        /// <summary>
        /// Members have no explicit values, so they number up from 0: gsOK is 0 and gsUnknownError
        /// is 5. Reordering or inserting members changes the numbers COM callers see.
        /// </summary>
        gsOK,
        gsBufferTooSmall,
        gsStyleNotFound,
        gsPathNotFound,
        gsCannotReadFile,
        gsUnknownError
    }

    [ComVisible(true)]
    public enum ePubType
    {
        pubFramed,
        pubDynamic,
        pubMsf,
        pubInvalid
    }

    [ComVisible(true)]
    public enum ePublishStatus
    {
        pbOK,
        pbInvalidMethod,
        pdInvalidVar,
        pdInvalidStyle,
        pdUnknownError
    }

    [ComVisible(true)]
    public enum eStyleType
    {
        QS_DESIGN,
        ANALYSIS
    }

    [ComVisible(true)]
    public enum eVarStatus
    {
        /// <summary>
        /// Values are implicit here too: vsOk is 0 and vsCodeCountInvalid is 6.
        /// </summary>
        vsOk,
        vsVarNotFound,
        vsCodeNotFound,
        vsInvalidResponse,
        vsUnknownError,
        vsStyleNotFound,
        vsCodeCountInvalid
    }
}
