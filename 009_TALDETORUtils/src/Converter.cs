/*
 * Lenient conversion helpers that turn arbitrary objects into numbers, strings, colours and date
 * text, returning a caller-given fallback instead of throwing when the input is null or does not
 * parse. Each works on obj.ToString(), so any object whose text parses is accepted. DataProvider
 * uses ToInt, ToFloat and FormatDate when it reads server JSON.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;

namespace TALDETOR.Utils
{
    public static class Converter
    {
        /// <summary>
        /// Only this method is an extension method, so it can also be called as value.ToInt();
        /// TryParse here uses the current culture.
        /// </summary>
        public static int ToInt(this object obj, int returnValue = 0)
        {
            if (obj == null || !int.TryParse(obj.ToString(), out int value))
                return returnValue;
            else
                return value;
        }

        public static float ToFloat(object obj, float returnValue = 0)
        {
            if (obj == null || !float.TryParse(obj.ToString(), out float value))
                return returnValue;
            else
                return value;
        }

        public static double ToDouble(object obj, double returnValue = 0)
        {
            if (obj == null || !double.TryParse(obj.ToString(), out double value))
                return returnValue;
            else
                return value;
        }

        public static decimal ToDecimal(object obj, decimal returnValue = 0)
        {
            if (obj == null || !decimal.TryParse(obj.ToString(), out decimal value))
                return returnValue;
            else
                return value;
        }

        /// <summary>
        /// Returns the object's text cut to at most length characters: "abcdef" with length 3 gives
        /// "abc", and a null length keeps the whole text.
        /// </summary>
        public static string ToString(object obj, string returnValue = "", int? length = null)
        {
            if (obj == null)
                return returnValue;
            else
            {
                string text = obj.ToString();
                if (length == null || text.Length <= length)
                    return text;
                else
                    return text.Substring(0, (int)length);
            }
        }

        /// <summary>
        /// 去html标记
        /// </summary>
        public static string RemoveHtmlTag(object obj, string returnValue = "", int? length = null)
        {
            if (obj == null)
                return returnValue;
            else
            {
                // Strips anything between angle brackets and every &nbsp; before trimming, so
                // "<b>Hi</b>&nbsp;" becomes "Hi"; truncation then applies to the cleaned text.
                string text = Regex.Replace(obj.ToString(), "<[^>]+>", "").Replace("&nbsp;","").Trim();
                if (length == null || text.Length <= length)
                    return text;
                else
                    return text.Substring(0, (int)length);
            }
        }

        public static bool ToBoolean(object obj, bool returnValue = false)
        {
            if (obj == null || !bool.TryParse(obj.ToString(), out bool value))
                return returnValue;
            else
                return value;
        }

        /// <summary>
        /// Returns the smallest step for a value with the given number of decimal places, ten to
        /// the power of minus places, so 2 gives 0.01; values outside 0 to 10, including negatives,
        /// fall back to 1.
        /// </summary>
        public static decimal GetIncrement(int places)
        {
            switch (places)
            {
                case 0:
                    return 1;
                case 1:
                    return 0.1M;
                case 2:
                    return 0.01M;
                case 3:
                    return 0.001M;
                case 4:
                    return 0.0001M;
                case 5:
                    return 0.00001M;
                case 6:
                    return 0.000001M;
                case 7:
                    return 0.0000001M;
                case 8:
                    return 0.00000001M;
                case 9:
                    return 0.000000001M;
                case 10:
                    return 0.0000000001M;
                default:
                    return 1;
            }
        }
        /// <summary>
        /// ColorTranslator.FromHtml throws on text it cannot read, so any failure returns the
        /// default colour.
        /// </summary>
        public static Color ColorFromHtml(object obj, Color defaultColor)
        {
            if (obj == null)
                return defaultColor;
            else
            {
                try
                {
                    return ColorTranslator.FromHtml(obj.ToString());
                }
                catch
                {
                    return defaultColor;
                }
            }
        }
        //获取时间戳
        public static long GetUnixTime()
        {
            // The epoch is converted to local time and compared with local Now, so the result is
            // milliseconds since the epoch, not seconds, rounded to a whole number.
            DateTime epoch = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
            DateTime nowTime = DateTime.Now;
            return (long)Math.Round((nowTime - epoch).TotalMilliseconds, MidpointRounding.AwayFromZero);
        }

        // 计算日期差
        public static string GetYearDiff(object obj)
        {
            // Subtracts only the year numbers, so a time from late in the previous year gives "1"
            // even if only days have passed; null or unparsable input gives an empty string.
            if (obj == null)
                return "";
            DateTime time;
            if(!DateTime.TryParse(obj.ToString(),out time))
                return "";
            else
                return (DateTime.Now.Year - time.Year).ToString();
        }

        // 格式化日期
        public static string FormatDate(object obj, string format)
        {
            // Null input gives "" but unparsable text gives null, so callers can get either;
            // format is a composite format string such as "{0:HH:mm:ss}".
            if (obj == null)
                return "";
            DateTime time;
            if (!DateTime.TryParse(obj.ToString(), out time))
                return null;
            else
                return string.Format(format,time);
        }
    }
}
