/*
 * Declares the enums and small structs the image-map editor shares: the choices for color model,
 * label position, frame, font, response, gradient, data step, fill and shape type, plus rotation
 * settings and one undo history entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using SliderBarCore;
using System.Xml.Serialization;

namespace ZalleLia
{
    public enum colorModelEnum
    {
        RGB,
        HSL
    }

    public enum locationPresetEnum
    {
        /// <summary>
        /// Eight positions: the four corners and the four edge midpoints, with no centre.
        /// </summary>
        topLeft,
        topMid,
        topRight,
        midLeft,
        midRight,
        bottomLeft,
        bottomMid,
        bottomRight
    }
    
    public enum frameStyleEnum
    {
        none,
        singleLine,
        doubleLine,
        thickInner,
        thickOuter
    }

    public enum fontStyleEnum
    {
        regular,
        bold,
        italic,
        boldItalic
    }

    public enum responseTypeEnum
    {
        singleOrMulti,
        quantity
    }
    
    public enum gradientTypeEnum
    {
        solid,
        horizontal,
        vertical,
        rectangle,
        oval
    }
        
    public enum dataStepTypeEnum
    {
        continuous,
        stepped
    }

    /// <summary>
    /// Marked serializable so it can take part in serialization; isSet tells a rotation that was
    /// set apart from the default zero-degree value.
    /// </summary>
    [Serializable()]
    public struct rotationData
    {
        public bool isSet;
        public bool isClockwise;
        public int rotationDegrees;
    }

    public enum fillTypeEnum
    {
        none,
        gradient,
        brush
    }

    public enum shapeType_enum
    {
        none,
        cirle,
        rectangle,
        polygon,
        square
    }

    /// <summary>
    /// Captures one step of editor state, namely zoom percentage, shape collection, polygon in
    /// progress, first click point, click count and drawing mode, with a text label for the action.
    /// </summary>
    public struct history_element
    {
        public int imagePercentSize;
        public shapeCollection shapeColl;
        public polygon polygon_temp;
        public System.Drawing.Point firstClickPoint;
        public int clickCount;
        public shapeType_enum shapeMode;
        public string actionLabel;
    }
}
