/*
 * Settings panel that shows the configured popup limit on a slider when loaded and reports the
 * slider's current value as an integer.
 */
using System.Windows;
using ForumsBrowser.Common;

namespace ForumsBrowser
{
    public partial class ToasterPopupSettings : ModuleControl
    {
        public ToasterPopupSettings()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            sliderNumberOfItems.Value = Configuration.MaxPopupsCount;
        }

        /// <summary>
        /// The cast truncates the slider's double value, so 3.7 reads as 3.
        /// </summary>
        public int MaxPopupsCount { get { return (int)sliderNumberOfItems.Value; } }
    }
}
