using System;
using System.Collections.Generic;

public class StringEx
{
    /// <summary>
    /// Fills {0}, {1}, ... of format with the arguments in order; an array argument gives one value per
    /// element. Placeholders without an argument stay as they are.
    /// </summary>
    public static string ComposeString(string format, params object[] args)
    {
        if (format == null) return string.Empty;
        List<object> values = new List<object>();
        if (args != null)
        {
            foreach (object arg in args)
            {
                // An array argument is spread, so ComposeString("{0}-{1}", new uint[]{3,5}) gives
                // "3-5".
                Array array = arg as Array;
                if (array == null)
                {
                    values.Add(arg);
                    continue;
                }
                foreach (object element in array) values.Add(element);
            }
        }

        string text = format;
        for (int i = 0; i < values.Count; i++)
            text = text.Replace("{" + i + "}", Convert.ToString(values[i]));
        return text;
    }
}
