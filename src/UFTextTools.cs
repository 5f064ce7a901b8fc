/*
 * Formats numbers as money or clock text and parses delimited lists into int or float arrays. It
 * also checks name characters against allowed code ranges, and ContainsIllegalChar relies on
 * IsChineseLetter for the 0x4E00-0x9FFF range.
 */
using System;

//文本处理工具
public class UFTextTools
{
    public static string GetCurrencyFormat(int number)
    {
        // N0 adds the current culture's group separators and no decimals, so under an English
        // culture 1234567 gives $1,234,567.
        string output = "$" + number.ToString("N0");
        return output;
    }

    public static string GetCurrencyFormatWithoutSymbol(int number)
    {
        string output = number.ToString("N0");
        return output;
    }

    public static string GetTimeFormat(float seconds)
    {
        TimeSpan t = TimeSpan.FromSeconds(seconds);
        // Only the Hours component is used, so whole days drop out: 90061 seconds (1 day, 1 h, 1
        // min, 1 s) gives 01:01:01.
        string str = t.Hours.ToString("D2") + ":"
        + t.Minutes.ToString("D2") + ":"
        + t.Seconds.ToString("D2");
        return str;
    }

    public static int[] GetIntArrayFromString(string content, char splitChar)
    {
        string[] parts = content.Split(splitChar);
        int[] outputArray = new int[parts.Length];
        for(int i=0;i<outputArray.Length;i++)
        {
            // int.Parse throws on an empty piece, such as the one after a trailing delimiter.
            outputArray[i] = int.Parse(parts[i]);
        }
        return outputArray;
    }

    public static float[] GetFloatArrayFromString(string content, char splitChar)
    {
        string[] parts = content.Split(splitChar);
        float[] outputArray = new float[parts.Length];
        for(int i=0;i<outputArray.Length;i++)
        {
            // float.Parse reads the decimal separator of the current culture.
            outputArray[i] = float.Parse(parts[i]);
        }
        return outputArray;
    }

    public static bool ContainsIllegalChar(string content, out char ch)
    {
        char[] charArray = content.ToLower().ToCharArray();
        for (int i=0;i<charArray.Length;i++)
        {
            int t = Convert.ToInt32(charArray[i]);
            // Allowed code points are 0x4E00-0x9FFF, digits 48-57, letters 97-122 and 65-90, and
            // the hyphen 45. The first other character of the lowercased text is returned in ch.
            if(!IsChineseLetter(t))
            {
                if(t < 48 || t > 57)
                {
                    if(t < 97 || t > 122)
                    {
                        if (t < 65 || t > 90)
                        {
                            if (t != 45)
                            {
                                ch = charArray[i];
                                return true;
                            }

                        }
                    }
                }
            }
        }
        ch = ' ';
        return false;
    }

    public static bool IsChineseLetter(int code)
    {
        int chineseBegin = Convert.ToInt32("4e00", 16);//和0x4e00相同 
        int chineseEnd = Convert.ToInt32("9fff", 16);//和0x9fff相同 
        if (code >= chineseBegin && code <= chineseEnd)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
