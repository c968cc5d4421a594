/*
 * Parses service date strings with the exact format given in the DateTimeXmlFormat app setting,
 * and returns null when parsing fails.
 */
using System;
using System.Configuration;
using System.Globalization;

namespace ForumsBrowser.ObjectGateway
{
    internal static class StringExtensions
    {
        public static DateTime? FromXmlToDateTime(this string value)
        {
            DateTime result;
            // AssumeUniversal treats a string without an offset as UTC and gives local time.
            // Callers that read .Value throw on a null result.
            if (DateTime.TryParseExact(value, ConfigurationManager.AppSettings["DateTimeXmlFormat"], 
                CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out result))
            {
                return result;
            }
            return null;
        }
    }
}
