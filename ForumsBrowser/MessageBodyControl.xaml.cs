/*
 * Hosts a message body whose text is exposed as the Text dependency property so XAML can bind to
 * it.
 */
using System.Windows;
using System.Windows.Controls;

namespace ForumsBrowser
{
    public partial class MessageBodyControl : System.Windows.Controls.UserControl
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(MessageBodyControl));

        public MessageBodyControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bindings set TextProperty directly without going through this wrapper, so logic added to
        /// the getter or setter would not run for bound values.
        /// </summary>
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }
    }
}
