/*
 * Turns an object that may be a boxed DateTime or some text into a DateTime, falling back instead
 * of throwing. A boxed DateTime is returned as is; anything else is parsed from its ToString using
 * the current culture.
 */
using System;

namespace Zalrilia.Apis.CommonControl
{
    /// <summary>
    /// 尝试分析年月日，返回是否正确。
    /// </summary>
    public static class DateTimeHelper
    {
        public static DateTime Parse(object value)
        {
            try
            {
                if (value is DateTime)
                {
                    return (DateTime)value;
                }
                else
                {
                    return DateTime.Parse(value.ToString());
                }
            }
            catch
            {
                // A null value fails at ToString, so null and unparsable text both give MinValue.
                return DateTime.MinValue;
            }
        }

        public static DateTime Parse(object value, DateTime time)
        {
            try
            {
                if (value is DateTime)
                {
                    return (DateTime)value;
                }
                else
                {
                    return DateTime.Parse(value.ToString());
                }
            }
            catch
            {
                return time;
            }
        }

        public static bool TryParse(object value, out DateTime dt)
        {
            try
            {
                if (value is DateTime)
                {
                    dt = (DateTime)value;
                }
                else if (string.IsNullOrEmpty(value.ToString()))
                {
                    // Empty text succeeds with MinValue; only null or unparsable text makes
                    // TryParse return false.
                    dt = DateTime.MinValue;
                }
                else
                {
                    dt = DateTime.Parse(value.ToString());
                }
                return true;
            }
            catch
            {
                dt = DateTime.MinValue;
                return false;
            }
        }
    }
}
