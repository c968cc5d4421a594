/*
 * Maps a message status string to a Color for bindings. "answer" gives DarkGreen, "propose" gives
 * DarkBlue, and any other string or null gives DarkGray.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace ForumsBrowser
{
    public class MessageColorConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-null value that is not a string, such as an int status, throws. Null passes
            // this check and falls through to DarkGray.
            if (value != null && value is string == false)
                throw new NotSupportedException("Wrong Type");

            var status = value as string;
            if (status != null)
                switch (status)
                {
                    case "answer":
                        return Colors.DarkGreen;
                    case "propose":
                        return Colors.DarkBlue;
                    default:
                        return Colors.DarkGray;
                }
            return Colors.DarkGray;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture){
            throw new NotImplementedException();
        }
    }
}
