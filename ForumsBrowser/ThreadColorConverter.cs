using System;
using System.Windows.Media;
using System.Windows.Data;
using ForumsBrowser.BusinessObjects;

namespace ForumsBrowser
{
	/// <summary>
	/// Maps a thread's Type to a color: answer dark green, propose dark blue, question dark red;
	/// any other type, null or non-thread value gives dark gray. Conversion is one way only.
	/// </summary>
	public class ThreadColorConverter : IValueConverter
	{
		#region IValueConverter Members
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Null skips this check, then fails the thread test below and also ends in dark gray.
			if(value != null && !(value is Thread))
				return Colors.DarkGray;
            var thread = value as Thread;
            if (thread != null)
                switch (thread.Type)
                {
                    case "answer":
                        return Colors.DarkGreen;
                    case "propose":
                        return Colors.DarkBlue;
                    case "question":
                        return Colors.DarkRed;
                    default:
                        return Colors.DarkGray;
                }
		    return Colors.DarkGray;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
		#endregion
	}
}
