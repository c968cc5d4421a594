using System.Windows;
using System.Windows.Controls;
using ForumsBrowser.BusinessObjects;

namespace ForumsBrowser
{
  /// <summary>
  /// Interaction logic for ThreadHeader.xaml: the head of a thread's document.
  /// </summary>
  public partial class ThreadHeader : UserControl
  {
    /// <summary>
    /// The XAML binds to this property. It is registered with no default, so it stays null until it
    /// is set.
    /// </summary>
    public static readonly DependencyProperty ThreadProperty =
        DependencyProperty.Register("Thread", typeof(Thread), typeof(ThreadHeader));

    public ThreadHeader()
    {
      InitializeComponent();
    }

    public Thread Thread
    {
      get { return (Thread) GetValue(ThreadProperty); }
      set { SetValue(ThreadProperty, value); }
    }
  }
}
