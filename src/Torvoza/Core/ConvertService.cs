using System;

namespace Torvoza.Core
{
    /// <summary>Conversions that take null and DBNull as empty.</summary>
    public static class ConvertService
    {
        public static string ConvertToString(object value)
        {
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }

        public static DateTime ConvertToDateTime(object value)
        {
            DateTime result;
            if (value is DateTime) return (DateTime)value;
            return DateTime.TryParse(ConvertToString(value), out result) ? result : DateTime.MinValue;
        }

        /// <summary>True for "TRUE" in any case; false for anything else.</summary>
        public static bool ConvertToBool(object value)
        {
            bool result;
            return bool.TryParse(ConvertToString(value).Trim(), out result) && result;
        }
    }
}
