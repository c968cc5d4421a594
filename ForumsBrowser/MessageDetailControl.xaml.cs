using System.Windows;
using System.Windows.Controls;
using ForumsBrowser.BusinessObjects;

namespace ForumsBrowser
{
  /// <summary>
  /// Interaction logic for MessageDetailControl.xaml: the head of a message in a thread's document.
  /// </summary>
  public partial class MessageDetailControl : UserControl
  {
    /// <summary>
    /// No default and no change callback, so the value stays null until FlowDocumentGenerator sets
    /// it for each message.
    /// </summary>
    public static readonly DependencyProperty MessageProperty =
        DependencyProperty.Register("Message", typeof(Message), typeof(MessageDetailControl));

    public MessageDetailControl()
    {
      InitializeComponent();
    }

    public Message Message
    {
      get { return (Message) GetValue(MessageProperty); }
      set { SetValue(MessageProperty, value); }
    }
  }
}
