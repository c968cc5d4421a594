/*
 * Multiplies a double binding value by a factor parsed from the converter parameter with invariant
 * rules, so "0.5" turns 200 into 100. A missing or unparseable parameter leaves the factor at 1,
 * and a non-double value throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ForumsBrowser
{
  public class DoublePercentConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      var percentage = 1.0d;
      double parsed;
      if (parameter != null && double.TryParse(parameter.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
        percentage = parsed;

      if (!(value is double))
        throw new ArgumentException("wrong type!");

      return ((double) value)*percentage;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
