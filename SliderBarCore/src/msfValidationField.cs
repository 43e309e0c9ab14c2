using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

/// <summary>
/// Reads a numeric min/max range from a hex-encoded field string, two hex characters per byte.
/// </summary>
internal class msfValidationField
{
    /// <summary>
    /// cgMin: zero length string
    /// cgMax: single byte (247) 2 character hex value storing value in the byte
    /// cgGuarantee: no data
    /// filter:
    /// convert(convert(MIN)+"-"+convert(MAX), Decimal)
    /// where convert(X, Hex)=hexString (lower case)
    /// 247 converted to a single hex value (F7)
    /// </summary>
    /// we are only interested in numeric data types
    /// 
	   /// Byte	2	Bits 6-7 are information flags while Bits 0-5 are the number of MRD bytes to read. Currently five values are possible.
        ///247	2	Integer numbers between 0 and 255. The first MRD byte is the number.
        ///253	4	Integer number stored in the next two MRD bytes.
        ///254	16	Decimal number storage. The next 16 MRD bytes make a double-precision number with 15 mantissa digits and a range of 22 orders of magnitude
    private const byte S_SHORT_INTEGER_NUMBER = 247;
    private const byte S_INTEGER_NUMBER = 253;
    private const byte S_DECIMAL_NUMBER = 254;
    /// <summary>
    /// After both values the parser expects these separators in order: TO (hex 20), STORE_VALUE
    /// (hex F8), then END (hex 00).
    /// </summary>
    private const int S_END = 0;
    private const int S_MIN = 11;
    private const int S_MAX = 12;
    private const int S_TO = 32;
    private const int S_STORE_VALUE = 248;
        private string fieldStr;
    internal msfValidationField(string fieldStr)
    {
        this.fieldStr = fieldStr;
    }
    
    /// <summary>
    /// Returns false for an unparseable or non-numeric type code. A parse exception is shown to the
    /// user and also yields false.
    /// </summary>
    private bool isNumberType(string hexStr)
    {
        int intRef = 0;
        try
        {
            if (convert.hexToInt32(hexStr, ref intRef))
            switch (intRef)
            {
                case S_SHORT_INTEGER_NUMBER:
                case S_INTEGER_NUMBER:
                case S_DECIMAL_NUMBER:
                    return true;
            }
        }
        catch (Exception e1)
        {
            MessageBox.Show("hexStr=" + hexStr + "\ne1.Message=" + e1.Message);
        }
        return false;
    }
    
    /// <summary>
    /// numTypeStr must be the two characters at startIndex, since startIndex moves past them before
    /// the value is read, even when the result is false. Value widths are 247 for 2 hex characters,
    /// 253 for 4 and 254 for 16. A string too short for the width makes Substring throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    internal bool getHexValue(string numTypeStr, string fieldStr, ref int startIndex, ref double dblVal)
    {
        string numberingField = null;
        byte hexByte = 0;
        if (convert.hexToByte(numTypeStr, ref hexByte))
        {

            startIndex = startIndex + 2;
            if (hexByte == S_SHORT_INTEGER_NUMBER)
            {
                numberingField = fieldStr.Substring(startIndex, 2);
                byte byteRef = 0;
                if (convert.hexToByte(numberingField, ref byteRef))
                {
                    dblVal = byteRef;
                    startIndex = startIndex + 2;
                    return true;
                }
            }
            else if (hexByte == S_INTEGER_NUMBER)
            {
                numberingField = fieldStr.Substring(startIndex, 4);
                Int64 int64Ref = 0;
                if (convert.hex16ToInt64(numberingField, ref int64Ref))
                {
                    startIndex = startIndex + 4;
                    dblVal = Convert.ToDouble(int64Ref);
                    return true;
                }
            }
            else if (hexByte == S_DECIMAL_NUMBER)
            {
                numberingField = fieldStr.Substring(startIndex, 16);
                if (convert.hex16ToDouble(numberingField, ref dblVal))
                {
                    startIndex = startIndex + 16;
                    return true;
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// The expected layout is type, min, type, max, then 20, F8, 00. For example, "f705f76420f800"
    /// gives min 5 and max 100. min and max are written only on full success. The length check
    /// covers only the first type code, so a truncated string throws from Substring.
    /// </summary>
    internal bool getMinMaxExpression(ref double min, ref double max)
    {
        int intRef = 0;
        double minVal = 0;
        double maxVal = 0;
        if ((fieldStr != null) && (fieldStr.Length > 4))
        {
            string numTypeStr = fieldStr.Substring(0, 2);
            int str_startIndex = 0;
            if (isNumberType(numTypeStr))
            {
                if (getHexValue(numTypeStr, fieldStr, ref str_startIndex, ref minVal))
                {
                    numTypeStr = fieldStr.Substring(str_startIndex, 2);
                    if (getHexValue(numTypeStr, fieldStr, ref str_startIndex, ref maxVal))
                    {
                        string seperator = fieldStr.Substring(str_startIndex, 2);
                        if (convert.hexToInt32(seperator, ref intRef) && intRef == S_TO)
                        {
                            str_startIndex += 2;
                            seperator = fieldStr.Substring(str_startIndex, 2);
                            if (convert.hexToInt32(seperator, ref intRef) && intRef == S_STORE_VALUE)
                            {
                                str_startIndex += 2;
                                seperator = fieldStr.Substring(str_startIndex, 2);
                                if (convert.hexToInt32(seperator, ref intRef) && intRef == S_END)
                                {
                                    min = minVal;
                                    max = maxVal;
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }
}
