/*
 * A settings panel for the mini view. On load it shows the stored Configuration values, and its
 * two properties report what the user has chosen since.
 */
using System.Windows;
using System.Windows.Controls;
using ForumsBrowser.Common;

namespace ForumsBrowser
{
    /// <summary>
    /// Interaction logic for MiniBrowserSettings.xaml
    /// </summary>
    public partial class MiniBrowserSettings : ModuleControl
    {
        public MiniBrowserSettings()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.chkAllowMiniView.IsChecked = Configuration.IsMiniViewEnabled;
            this.sliderNumberOfItems.Value = Configuration.MiniViewMinHeight;
        }

        public bool IsMiniViewEnabled
        {
            // An indeterminate check box, whose value is null, counts as enabled.
            get { return this.chkAllowMiniView.IsChecked ?? true; }
        }

        public int MiniViewMinHeight
        {
            // The cast truncates the slider value, so 7.9 becomes 7.
            get { return (int)this.sliderNumberOfItems.Value;}
        }
    }
}
