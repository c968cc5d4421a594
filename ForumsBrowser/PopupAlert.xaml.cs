/*
 * Shows stacked toast windows for threads, limited by a configured maximum and an on/off setting.
 * A static counter gives each new popup a slot that fixes its height above the bottom of the
 * primary screen's work area. Closing a popup frees a slot and raises a static event to which open
 * popups subscribed, starting each one's drop storyboard. Each popup unsubscribes before closing,
 * and clicking one passes its thread to the handler given at creation and then closes it.
 */
using System;
using System.Windows;
using ForumsBrowser.Common;
using ForumsBrowser.BusinessObjects;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace ForumsBrowser
{
    public partial class PopupAlert : Window
    {
        /// <summary>
        /// Number of open popups, shared by all of them; it also supplies the slot index of the
        /// next popup.
        /// </summary>
        private static int _count = 0;
        private static object m_lock = new object();
        int _myCount;
        private event EventHandler<ThreadSelectedEventArgs> ViewThread;
        private Thread _thread;

        private static event EventHandler CauseFall;

        public static void Show(Thread thread, EventHandler<ThreadSelectedEventArgs> handler)
        {
            if (_count >= Configuration.MaxPopupsCount || !Configuration.PopupsEnabled)
                return;
            var counter = ++_count;
            var popup = new PopupAlert(thread, handler);
            // Keeps keyboard focus in the window the user is working in.
            popup.ShowActivated = false;
            popup._myCount = counter;
            popup.Show();
            // Subscribed after showing, so this popup drops when any other one later closes.
            CauseFall += popup.Fall;
        }

        public void Fall(object sender, EventArgs e)
        {
            ((Storyboard)Resources["dropItem"]).Begin(this);
        }

        public Nullable<TimeSpan> PopupDuration
        {
            // Converts the configured seconds, e.g. 5, into a span of 00:00:05.
            get { return new TimeSpan(0, 0, Configuration.PopupDuration); }
        }

        /// <summary>
        /// Private so that only Show creates popups and the open count stays in step.
        /// </summary>
        private PopupAlert(Thread thread, EventHandler<ThreadSelectedEventArgs> handler)
        {
            try
            {
                InitializeComponent();
                _thread = thread;
                DataContext = _thread;
                ViewThread = handler;
            }
            // ReSharper disable EmptyGeneralCatchClause
            catch
                // ReSharper restore EmptyGeneralCatchClause
            {
                // ignored
            }
        }

        private void PopupAlert_Loaded(object sender, RoutedEventArgs e)
        {
            // Each slot is 90 pixels high; with a work area 1040 high, slot 3 gets Top = 1040 -
            // 270 = 770.
            Top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - (_myCount * 90);
            // ActualWidth is known only after layout, which is why right-alignment happens in
            // Loaded.
            Left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - ActualWidth;


            Topmost = true;
        }

        protected override void OnClosed(EventArgs e)
        {
            // The closing popup already left CauseFall in OnClosing, so only the others run their
            // drop animation.
            _count--;
            if (CauseFall != null)
                CauseFall(this, EventArgs.Empty);
            base.OnClosed(e);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            CauseFall -= Fall;
            base.OnClosing(e);
        }

        private void DoubleAnimation_Completed(object sender, EventArgs e)
        {
            // Unsubscribes first so a close raised by another popup no longer reaches this one.
            CauseFall -= Fall;
            Close();
        }

        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var handler = ViewThread;
            if (handler != null)
                handler(sender, new ThreadSelectedEventArgs { Thread = _thread });
            Close();
        }
    }
}
