/*
 * Holds a 3x3 integer convolution kernel, a flat WinForms button that draws its own border while
 * idle, a parser for single "key=value" settings lines, and an error logger that appends
 * timestamped entries to a log file. A settingsLine wraps one line of text, and its load helpers
 * look up a key through getStringProperty. They overwrite the caller's ref variable only when a
 * non-empty value is found. The errorHandler constructor stores the settings in a static field
 * shared by every instance and makes sure the log file exists.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ZalleLia;


using SliderBarCore;
namespace ZalleLia
{
  /// <summary>
  /// Summary description for ConvMatrix.
  /// </summary>
  public class ConvMatrix
  {
    /// <summary>
    /// The defaults, with only the centre cell at 1, Factor 1 and Offset 0, form an identity
    /// kernel.
    /// </summary>
    public int TopLeft = 0, TopMid = 0, TopRight = 0;
    public int MidLeft = 0, Pixel = 1, MidRight = 0;
    public int BottomLeft = 0, BottomMid = 0, BottomRight = 0;
    public int Factor = 1;
    public int Offset = 0;
    /// <summary>
    /// Sets all nine cells, Pixel included, but leaves Factor and Offset unchanged.
    /// </summary>
    public void SetAll(int nVal)
    {
      TopLeft = TopMid = TopRight = MidLeft = Pixel = MidRight = BottomLeft = BottomMid = BottomRight =  nVal;
    }
  }
  /// <summary>
  /// A button that, while the mouse is neither over it nor pressing it, draws a one-pixel
  /// ControlDark border on top of the Popup look.
  /// </summary>
  public class CColourPanel : Button
  {
    // Has the mouse entered the control area?
    bool neutralState = true;

    public CColourPanel()
    {
      //  Hook into the mouse enter and mouse leave events
      MouseEnter += new EventHandler(OnMouseEnterPanel);
      MouseLeave += new EventHandler(OnMouseLeavePanel);
      MouseDown += new MouseEventHandler(OnMouseDownPanel);

      // Force the control to FlatStyle.Popup as this is the only mode that
      // allows a control to have a border and yet still be flat!
      FlatStyle = System.Windows.Forms.FlatStyle.Popup;
    }
    private void OnMouseEnterPanel(object sender, System.EventArgs e)
    {
      neutralState = false;
    }
    private void OnMouseLeavePanel(object sender, System.EventArgs e)
    {
      neutralState = true;
    }
    /// <summary>
    /// A press also counts as leaving the neutral state, so the border is not drawn while the
    /// button is held down.
    /// </summary>
    private void OnMouseDownPanel(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      neutralState = false;
    }
    /// <summary>
    /// The border is drawn after base painting so that it lies on top of what the base class drew.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      // Let base class do most of the painting
      base.OnPaint(e);

      // If neutral, then paint a ControlDark line around the outside edge of the control
      if (neutralState)
      {
        Pen TopLeftPen = SystemPens.ControlDark;
        Pen BotRightPen = SystemPens.ControlDark;

        Rectangle rect = ClientRectangle;
        Point pt1 = new Point(rect.Left, rect.Top);
        // Right and Bottom are exclusive edges, so 1 is subtracted to stay on the last visible
        // pixel.
        Point pt2 = new Point(rect.Right - 1, rect.Top);
        Point pt3 = new Point(rect.Left, rect.Bottom - 1);
        Point pt4 = new Point(rect.Right - 1, rect.Bottom - 1);
        e.Graphics.DrawLine(TopLeftPen, pt1, pt2);
        e.Graphics.DrawLine(TopLeftPen, pt1, pt3);
        e.Graphics.DrawLine(BotRightPen, pt2, pt4);
        e.Graphics.DrawLine(BotRightPen, pt3, pt4);
      }
    }
  }
}
  /////////////////////////////////////// settingsLine /////////////////////////////
  internal class settingsLine
  {
    private string lstr = null;
    private stringUtils sUtils = new stringUtils();

    internal settingsLine(string settingsLine)
    {
        lstr = settingsLine;
    }
    internal settingsLine() { ; }

    internal settingsLine(settingsLine lastLine, string lstr)
    {
      this.lstr = lstr;
    }

    /// <summary>
    /// Swaps the configured images-directory tag in the path for the real images directory.
    /// </summary>
    internal string getAbsPath(string filePath)
    {
        string str = sUtils.replace(false, filePath, global.appSett.imagesDirTag, global.appSett.imagesDirectory);
        return str;
    }

    internal void loadStrAndReplacePathTag(string searchStr, ref string prop)
    {
        string s1 = getStringProperty(searchStr);
        if ((s1 != null) && (s1 != String.Empty)) prop = getAbsPath(s1);
    }

    /// <summary>
    /// Returns true only when the key matched with a non-empty value; otherwise prop keeps its
    /// earlier value.
    /// </summary>
    internal bool loadStr(string searchStr, ref string prop)
    {
        string s1 = getStringProperty(searchStr);
        if ((s1 != null) && (s1 != String.Empty))
        {
            prop = s1;
            return true;
        }
        return false;
    }

    internal bool loadBool(string searchStr, ref bool prop)
    {
        string s1 = getStringProperty(searchStr);
        if ((s1 != null) && (s1 != String.Empty))
        {
            // Convert.ToBoolean accepts "true" or "false" in any case; other text such as "1"
            // throws FormatException.
            prop = Convert.ToBoolean(s1);
            return true;
        }
        return false;
    }

    /// <summary>
    /// A non-numeric value makes Convert.ToInt32 throw, and a missing key leaves prop unchanged.
    /// </summary>
    internal void loadInt(string searchStr, ref int prop)
    {
        string s1 = getStringProperty(searchStr);
        if ((s1 != null) && (s1 != String.Empty)) prop = Convert.ToInt32(s1);
    }

    internal void loadDouble(string searchStr, ref double prop)
    {
        string s1 = getStringProperty(searchStr);
        if ((s1 != null) && (s1 != String.Empty)) prop = Convert.ToDouble(s1);
    }
    //: string is form "key=value" (key cannot have a space within it)
    internal string getStringProperty(string nameStr)
    {
        // default null
        string propString = null;
        // Returns null when the line or the key asked for is null or empty.
        if ((this.lstr != null) && (this.lstr != String.Empty) && (nameStr != null) && (nameStr != String.Empty))
        {
            // find index of "="
            int idx = this.lstr.IndexOf("=");
            // Only the first '=' splits the line, so later '=' characters stay in the value; idx >
            // 0 rejects lines that begin with '='.
            if (idx > 0)
            {
                // " width = 123 " ==> "width"

                string key = this.lstr.Substring(0, idx).Trim().ToLower();
                // Keys match without regard to case, e.g. " Width = 123 " asked for as "width"
                // gives "123".
                if (key == nameStr.ToLower())
                {
                    propString = this.lstr.Substring(idx + 1).Trim();
                }
            }
        }
        return propString;
    }
  }

  //////////////////////////////////////////////// errorHandler ////////////////////
  internal class errorHandler
  {
    internal errorHandler(appSettings appSett) 
    {
      appSet = appSett;
      fUtil = new fileUtils();

      // create error log file if request or does not exist
      this.checkCreateLogFile();
    }
    internal errorHandler(){;}

    internal bool checkCreateLogFile()
    {
      bool success = fUtil.checkCreateFile(appSet.error_log_filePath);
      return false;
    }

    internal const string fileHeaderText = "Date/Time\tError information";
    /// <summary>
    /// Static, so the settings passed to the latest constructor call are seen by all instances.
    /// </summary>
    internal static appSettings appSet;
    internal fileUtils fUtil;
    /// <summary>
    /// Each entry is four lines: the current time, the trimmed stack trace, the message and a
    /// separator line.
    /// </summary>
    internal void logError(Exception e)
    {
      fileUtils fUtils = new fileUtils();
      // StackTrace is null for an exception that was never thrown, so the trimming is skipped
      // then.
      string st = e.StackTrace;
      if (st != null)
      {
        st = st.Trim();
        // Replace is case-sensitive, so the same directory prefix is removed in two spellings.
        st = st.Replace("c:\\vb\\projects\\sliderbar\\sliderbar\\", "");
        st = st.Replace("C:\\vb\\projects\\SliderBar\\SliderBar\\", "");
      }

      string[] astr = new string[4] { DateTime.Now.ToString(), st, e.Message, "****************************************************************" };
      fUtils.appendToFile(global.appSett.error_log_filePath, astr);
    }

  }
