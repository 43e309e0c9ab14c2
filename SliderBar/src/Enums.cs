/*
 * Integer-valued COM-visible status and option codes that the ISliderBar methods accept or return;
 * the success value of each status enum is 0, so callers can test for zero.
 */
using System.Runtime.InteropServices;

namespace SliderBar
{
    [ComVisible(true)]
    public enum eEditStatus : int
    {
        esOk = 0,
        esUserCancel = 1,
        esInvalidVar = 2,
        esInvalidStyle = 3,
        esUnknownError = 4,
    }

    [ComVisible(true)]
    public enum eGetStatus : int
    {
        gsOK = 0,
        gsBufferTooSmall = 1,
        gsStyleNotFound = 2,
        gsPathNotFound = 3,
        gsCannotReadFile = 4,
        gsUnknownError = 5,
    }

    /// <summary>
    /// IsPubMethodValid accepts only pubDynamic and pubMsf; pubFramed and pubInvalid are rejected.
    /// </summary>
    [ComVisible(true)]
    public enum ePubType : int
    {
        pubFramed = 0,
        pubDynamic = 1,
        pubMsf = 2,
        pubInvalid = 3,
    }

    [ComVisible(true)]
    public enum ePublishStatus : int
    {
        pbOK = 0,
        pbInvalidMethod = 1,
        pdInvalidVar = 2,
        pdInvalidStyle = 3,
        pdUnknownError = 4,
    }

    [ComVisible(true)]
    public enum eStyleType : int
    {
        QS_DESIGN = 0,
        ANALYSIS = 1,
    }

    [ComVisible(true)]
    public enum eVarStatus : int
    {
        vsOk = 0,
        vsVarNotFound = 1,
        vsCodeNotFound = 2,
        vsInvalidResponse = 3,
        vsUnknownError = 4,
        vsStyleNotFound = 5,
        vsCodeCountInvalid = 6,
    }
}
