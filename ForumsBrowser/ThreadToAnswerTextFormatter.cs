/*
 * A binding converter that turns a forum Thread into an "Answered by ..." caption. The caption
 * lists the distinct display names of the authors whose messages are marked as answers. A null
 * value, or a thread with no answers, gives an empty string, and ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

using ForumsBrowser.BusinessObjects;

namespace ForumsBrowser
{
    public class ThreadToAnswerTextFormatter : IValueConverter
    {
        #region Implemented interfaces

        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var retVal = string.Empty;
            if (value != null)
            {
                // A value that is not null and not a Thread throws instead of returning empty.
                if (!(value is ForumsBrowser.BusinessObjects.Thread))
                {
                    throw new NotSupportedException("Wrong Type!");
                }

                var thread = value as ForumsBrowser.BusinessObjects.Thread;
                // Distinct lists an author of several answers only once, in order of first
                // appearance.
                var authors = thread.Messages
                    .Where(m => m.Answer)
                    .Select(m => m.Author.DisplayName)
                    .Distinct()
                    .ToArray();

                if (authors.Length > 1)
                {   
                    // Joins all but the last name with commas. For example, X, Y, Z gives
                    // "Answered by X, Y and Z", and two names give "Answered by X and Y".
                    retVal = string.Format("Answered by {0} and {1}", string.Join(", ", authors.Take(authors.Length - 1).ToArray()), authors.Last());
                }
                else if (authors.Length == 1)
                {
                    retVal = string.Format("Answered by {0}", authors.Last());
                }
            }

            return retVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        #endregion
    }
}
