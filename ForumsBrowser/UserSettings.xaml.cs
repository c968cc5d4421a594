/*
 * Edits culture, mini-view and popup settings and reports the outcome through Done or Cancel. The
 * public fields start from Configuration. OK copies values from the culture, minibrowsersettings
 * and toasterpopupsettings child controls, and Cancel resets the fields to Configuration.
 * Configuration itself is not written here.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using ForumsBrowser.Common;

namespace ForumsBrowser
{
    public partial class UserSettings : UserControl
    {
        public UserSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Field initializers run at construction, so these hold the Configuration values from when
        /// the control was created until OK or Cancel runs.
        /// </summary>
        public CultureInfo SelectedCulture = Configuration.Culture;
        public bool IsMiniViewEnabled = Configuration.IsMiniViewEnabled;
        public int MiniViewMinHeight = Configuration.MiniViewMinHeight;
        public int MaxPopupsCount = Configuration.MaxPopupsCount;

        public event EventHandler Done;
        public event EventHandler Cancel;
        private void OKClick(object sender, RoutedEventArgs e)
        {
            SelectedCulture = culture.SelectedCulture;
            IsMiniViewEnabled = minibrowsersettings.IsMiniViewEnabled;
            MiniViewMinHeight = minibrowsersettings.MiniViewMinHeight;
            MaxPopupsCount = toasterpopupsettings.MaxPopupsCount;

            if (Done != null)
            {
                Done(this, EventArgs.Empty);
            }
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            SelectedCulture = Configuration.Culture;
            IsMiniViewEnabled = Configuration.IsMiniViewEnabled;
            MiniViewMinHeight = Configuration.MiniViewMinHeight;
            MaxPopupsCount = Configuration.MaxPopupsCount;

            if (Cancel != null)
            {
                Cancel(this, EventArgs.Empty);
            }
        }
    }
}
