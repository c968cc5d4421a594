/*
 * Base user control that adds a bindable Title string, defaulting to "Title", which derived
 * modules such as CultureSelector inherit.
 */
using System.Windows;
using System.Windows.Controls;

namespace ForumsBrowser
{
  public class ModuleControl : UserControl
  {
    #region Dependency Properites

    public static readonly DependencyProperty TitleProperty =
        DependencyProperty.Register(
              "Title", typeof (string), typeof (ModuleControl), new PropertyMetadata("Title"));

    #endregion

    public string Title
    {
      get { return (string) GetValue(TitleProperty); }
      set { SetValue(TitleProperty, value); }
    }
  }
}
