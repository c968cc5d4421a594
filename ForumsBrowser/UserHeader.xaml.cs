/*
 * User control carrying a bindable User dependency property registered without metadata, so its
 * value stays null until a binding or caller sets it.
 */
using System.Windows;
using System.Windows.Controls;
using ForumsBrowser.BusinessObjects;

namespace ForumsBrowser
{
  /// <summary>
  /// Interaction logic for UserHeader.xaml
  /// </summary>
  public partial class UserHeader : UserControl
  {
    public static readonly DependencyProperty UserProperty =
        DependencyProperty.Register("User", typeof(User), typeof(UserHeader));
    public UserHeader()
    {
      InitializeComponent();
    }

    public User User
    {
      get { return (User) GetValue(UserProperty); }
      set { SetValue(UserProperty, value); }
    }
  }
}
