/*
 * On load, walks this window's visual tree depth-first and sets IsEnabled to false on the TextBox
 * elements it reaches.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace ForumsBrowser
{
    public partial class TestWindow : Window
    {
        public TestWindow()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TestWindow_Loaded);
        }

        void TestWindow_Loaded(object sender, RoutedEventArgs e)
        {
            DisableTextBoxes(this);
        }

        public void DisableTextBoxes(DependencyObject parent)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                if (parent is TextBox)
                {
                    ((TextBox)parent).IsEnabled = false;
                }

                DependencyObject child = VisualTreeHelper.GetChild(parent, i);

                // Each visual child is passed back in as the new parent, so the walk descends
                // through every level below the window.
                DisableTextBoxes(child);
            }
        }
    }
}
