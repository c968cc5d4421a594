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
            PrintLogicalTree(this);
        }

        public void PrintLogicalTree(DependencyObject obj1)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj1); i++)
            {
                if (obj1 is TextBox)
                {
                    ((TextBox)obj1).IsEnabled = false;
                }

                DependencyObject obj = VisualTreeHelper.GetChild(obj1, i);

                PrintLogicalTree(obj);
            }
        }
    }
}
