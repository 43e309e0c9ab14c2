/*
 * Static number helpers: rounding, parsing and testing integers and doubles, and converting hex
 * strings to bytes, integers and doubles. All text parsing uses the en-GB culture, so '.' is the
 * decimal point and ',' groups thousands whatever the machine's settings. The ref-returning
 * methods give false and leave the ref value alone on bad input, while the one-argument
 * stringToInt and stringToDouble return -1.
 */
using System;
using System.Globalization;
using System.IO;

public class convert
{
    public convert()
    {

    }
    /// <summary>
    /// Rounds halves upward: 2.5 gives 3, -2.5 gives -2 and 2.4 gives 2.
    /// </summary>
    internal static int round(double d)
    {
        d = d + 0.5;
        return Convert.ToInt32(Math.Floor(d));
    }
    internal static bool isDouble(string str)
    {
        double dblVal = 0;

        CultureInfo enGbCulture = new CultureInfo("en-GB");

        if (double.TryParse(str, System.Globalization.NumberStyles.Number, enGbCulture, out dblVal))
        {
            return true;
        }
        else return false;

    }
    /// <summary>
    /// Parses as a double with Integer style, so '12' and ' -3 ' pass but '1.5' and '1,000' fail;
    /// whole values beyond the int range still pass.
    /// </summary>
    internal static bool isInt(string str)
    {
        int intValue = 0;

        CultureInfo enGbCulture = new CultureInfo("en-GB");

        double dblVal = 0;
        if (double.TryParse(str, System.Globalization.NumberStyles.Integer, enGbCulture, out dblVal))
        {
            return true;
        }
        else { return false; }

    }
    /// <summary>
    /// True for '0' through '9'; a sign or a space alone fails.
    /// </summary>
    internal static bool isInt(char c)
    {
        int intValue = 0;

        CultureInfo enGbCulture = new CultureInfo("en-GB");

        double dblVal = 0;
        string str = Convert.ToString(c);
        if (double.TryParse(str, System.Globalization.NumberStyles.Integer, enGbCulture, out dblVal))
        {
            return true;
        }
        else { return false; }

    }
    /// <summary>
    /// Integer style admits no fraction, so Convert.ToInt32 gets a whole value, but one outside the
    /// int range throws OverflowException.
    /// </summary>
    internal static bool stringToInt(string str, ref int intValue)
    {
        double dblVal = 0;

        CultureInfo enGbCulture = new CultureInfo("en-GB");

        if (double.TryParse(str, System.Globalization.NumberStyles.Integer, enGbCulture, out dblVal))
        {
            intValue = Convert.ToInt32(dblVal);
            return true;
        }
        else return false;
    }

    /// <summary>
    /// Number style accepts a sign, a decimal point and thousands commas; for example '1,234.5'
    /// gives 1234.5.
    /// </summary>
    internal static bool stringToDouble(string str, ref double doubleValue)
    {
        double dblVal = 0;

        CultureInfo enGbCulture = new CultureInfo("en-GB");

        if (double.TryParse(str, System.Globalization.NumberStyles.Number, enGbCulture, out dblVal))
        {
            doubleValue = Convert.ToDouble(dblVal);
            return true;
        }
        else return false;
    }

    /// <summary>
    /// Each two hex digits become one byte in order, and the first eight are read as a
    /// little-endian double by BinaryReader. Fewer than eight bytes throws EndOfStreamException,
    /// and an odd digit count throws from Substring.
    /// </summary>
    internal static bool hex16ToDouble(string hex, ref double dblValue)
    {

        double retVal = 0;
        //PREPARE THE STREAM FOR READING

        using (MemoryStream ms = new MemoryStream())
        {

            //SIMPLE CONVERSION HEX16 STRING TO BYTE TO STREAM
            for (int x = 0; x < hex.Length; x += 2)
            {
                string hs = hex.Substring(x, 2);
                byte h = Convert.ToByte(hs, 16);
                ms.WriteByte(h);
            }

            ms.Seek(0, SeekOrigin.Begin);


            using (BinaryReader br = new BinaryReader(ms))
            {
                retVal = br.ReadDouble();
                dblValue = retVal;
                return true;
            }
        }
    }

    internal static bool hex16ToInt64(string hex,ref Int64 int64Val)
    {
        Int64 retVal = 0;

        // Pads with 14 zero digits (7 bytes) so that short input still gives the 8 bytes ReadInt64
        // needs. The first byte is least significant, so "01" gives 1 and "0001" gives 256.
        hex = hex + "00000000000000";
        using (MemoryStream ms = new System.IO.MemoryStream())
        {

            //SIMPLE CONVERSION HEX16 STRING TO BYTE TO STREAM
            for (int x = 0; x < hex.Length; x += 2)
            {
                string hs = hex.Substring(x, 2);
                byte h = Convert.ToByte(hs, 16);
                ms.WriteByte(h);
            }
    
                    //PREPARE THE STREAM FOR READING

            ms.Seek(0, SeekOrigin.Begin);


            using (BinaryReader br = new BinaryReader(ms))
            {

                //CONVERT FROM STREAM TO INT64
                retVal = br.ReadInt64();

                int64Val =  retVal;
                return true;
            }
        }
    }

    /// <summary>
    /// Parses one or two hex digits into a byte; errors are rethrown, so the method either returns
    /// true or throws.
    /// </summary>
    internal static bool hexToByte(string hexStr, ref byte byteVal)
    {
        
        try
        {
            byte retVal = Byte.Parse(hexStr.ToUpper(), System.Globalization.
                              NumberStyles.HexNumber);
            byteVal = retVal;
            return true;
        }
        catch (Exception e)
        {
            throw;
        }
    }
    /// <summary>
    /// Reads the hex as a long and converts it to a double; for example 'FF' gives 255, and 16
    /// digits with the top bit set give a negative value.
    /// </summary>
    internal static bool hexToDouble(string hexStr,ref double dblVal)
    {
        try
        {
            double retVal = long.Parse(hexStr.ToUpper(), System.Globalization.
                              NumberStyles.HexNumber);
            dblVal = retVal;
            return true;
        }
        catch (Exception e)
        {
            throw;
        }
    }
    /// <summary>
    /// Base-16 Convert.ToInt32 accepts an optional 0x prefix and treats eight digits with the top
    /// bit set as negative; for example 'FFFFFFFF' gives -1.
    /// </summary>
    internal static bool hexToInt32(string hexStr, ref int intVal)
    {
        try
        {
            int retVal = Convert.ToInt32(hexStr, 16);
            intVal = retVal;
            return true;
        }
        catch (Exception e)
        {
            throw;
        }
    }

    /// <summary>
    /// Returns -1 on failure, which cannot be told apart from successfully parsing '-1'.
    /// </summary>
    internal static double stringToDouble(string str)
    {
        double dblVal = 0;

        CultureInfo enGbCulture = new CultureInfo("en-GB");

        if (double.TryParse(str, System.Globalization.NumberStyles.Number, enGbCulture, out dblVal))
        {
            return Convert.ToDouble(dblVal);
        }
        else return -1;
    }

    /// <summary>
    /// Same rules as the ref overload, but failure returns -1 instead of false.
    /// </summary>
    internal static int stringToInt(string str)
    {
        int intValue = 0;

        CultureInfo enGbCulture = new CultureInfo("en-GB");

        double dblVal = 0;
        if (double.TryParse(str, System.Globalization.NumberStyles.Integer, enGbCulture, out dblVal))
        {
            return Convert.ToInt32(dblVal);
        }
        else return -1;
    }

}
