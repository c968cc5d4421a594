/*
 * Turns a DateTime into a relative phrase such as "5 minutes ago", choosing the coarsest unit by
 * comparing it with the current local time. Null, non-date values and DateTime.MinValue all give
 * an empty string, and converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ForumsBrowser
{
  public class DateTimeTextConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value != null)
      {
        if (value is DateTime || value is DateTime?)
        {
          DateTime date = (DateTime)value;
          DateTime nowTime = DateTime.Now;

          if (date == DateTime.MinValue)
            return string.Empty;
          else if (date > nowTime.AddMinutes(-1))
            return "Just now...";
          else if (date > nowTime.AddHours(-1))
          {
            // TimeSpan.Minutes is only the minutes component, but here the span is between one
            // minute and one hour, so it equals the whole minutes elapsed and is at least 1.
            var minutes = nowTime.Subtract(date).Minutes;
            return string.Format("{0} minute{1} ago", minutes, (minutes > 1 ? "s" : string.Empty));
          }
          else if (date > nowTime.AddDays(-1))
          {
            var hours = nowTime.Subtract(date).Hours;
            return string.Format("{0} hour{1} ago", hours, (hours > 1 ? "s" : string.Empty));
          }
          else if (date > nowTime.AddMonths(-1))
          {
            var days = nowTime.Subtract(date).Days;
            return string.Format("{0} day{1} ago", days, (days > 1 ? "s" : string.Empty));
          }
          else if (date > nowTime.AddYears(-1))
          {
            // Counts whole months by stepping back from now until it passes the date. For a date
            // 2.5 months ago, now minus 1 and minus 2 months are still later than the date and
            // minus 3 is not, so the result is "Over 2 months ago".
            var months = 0;
            while ((nowTime = nowTime.AddMonths(-1)) > date)
              months++;
            return string.Format("Over {0} month{1} ago", months, (months > 1 ? "s" : string.Empty));
          }
          else
          {
            var years = 0;
            while ((nowTime = nowTime.AddYears(-1)) > date)
              years++;
            return string.Format("Over {0} year{1} ago", years, (years > 1 ? "s" : string.Empty));
          }
        }
      }
      return string.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
