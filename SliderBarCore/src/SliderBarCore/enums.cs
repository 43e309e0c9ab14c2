using System.Runtime.InteropServices;

namespace SliderBarCore
{
    [ComVisible(true)]
    public enum SnVarResponse : int
    {
        N_VR_SINGLE = 1,
        N_VR_MULTI = 2,
        N_VR_QUANTITY = 3,
        N_VR_LITERAL = 4,
        N_VR_NONE = 5,
        N_VR_DATE = 6,
        N_VR_TIME = 7,
    }

    /// <summary>
    /// How barGenerator stretches the bar image to the slider's length.
    /// </summary>
    public enum eImageStretchMethod
    {
        widthAndHeight
    }

    /// <summary>
    /// The columns of frmAddModify.tableCodes.
    /// </summary>
    internal enum MagicNumberCodeDisplay
    {
        POINT_LIST_SNAP = 0,
        POINT_LIST_LABLE = 1,
        POINT_LIST_PIC = 2,
        POINT_LIST_BROWSE = 3,
        POINT_LIST_INSERT = 4,
        POINT_LIST_DELETE = 5
    }
}
