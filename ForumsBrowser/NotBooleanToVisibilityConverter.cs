/*
 * Negates a boolean and hands it to the framework's BooleanToVisibilityConverter, so false makes
 * the element visible and true collapses it; ConvertBack negates the inner result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ForumsBrowser
{
    public class NotBooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast throws when value is null or not a bool.
            return new BooleanToVisibilityConverter().Convert(!(bool)value, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !(bool)new BooleanToVisibilityConverter().ConvertBack(value, targetType, parameter, culture);
        }
    }
}
