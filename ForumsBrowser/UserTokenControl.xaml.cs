/*
 * A user control that exposes a User and a DateTime as dependency properties, so its markup and
 * callers can bind to both. The CLR properties only wrap GetValue and SetValue, so setting one
 * through code or through a binding has the same effect.
 */
namespace ForumsBrowser
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    using ForumsBrowser.BusinessObjects;

    /// <summary>
    /// Interaction logic for UserTokenControl.xaml
    /// </summary>
    public partial class UserTokenControl : UserControl
    {
        /// <summary>
        /// No metadata is given, so the default is null and no change callback runs.
        /// </summary>
        public static readonly DependencyProperty UserProperty = DependencyProperty.Register("User", typeof (User), typeof (UserTokenControl));

        /// <summary>
        /// No metadata is given, so the default is default(DateTime) rather than a current time.
        /// </summary>
        public static readonly DependencyProperty DateValueProperty = DependencyProperty.Register("DateValue", typeof (DateTime), typeof (UserTokenControl));

        public UserTokenControl()
        {
            this.InitializeComponent();
        }

        public User User
        {
            get
            {
                return (User)this.GetValue(UserProperty);
            }
            set
            {
                this.SetValue(UserProperty, value);
            }
        }

        public DateTime DateValue
        {
            get
            {
                // The cast is safe from null because the registered type is the value type
                // DateTime.
                return (DateTime)this.GetValue(DateValueProperty);
            }
            set
            {
                this.SetValue(DateValueProperty, value);    
            }
        }
    }
}
