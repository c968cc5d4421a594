/*
 * Shows one thread summary whose DataContext is a Thread and turns three click handlers into
 * Browse, ViewLastPost and ViewPost events. Each handler goes through RaiseEvent. RaiseEvent
 * passes the Thread to subscribers, clears its IsNew flag and plays the close animation of the
 * first NewThreadNotification in the item's visual tree. Every handler then marks the mouse event
 * handled so it stops routing after one of them runs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

namespace ForumsBrowser
{
    public class ThreadSelectedEventArgs : EventArgs
    {
        public ForumsBrowser.BusinessObjects.Thread Thread { get; set; }
    }

    public partial class ThreadListSummaryItem : System.Windows.Controls.UserControl
    {
        public ThreadListSummaryItem()
        {
            InitializeComponent();
        }

        public event EventHandler<ThreadSelectedEventArgs> Browse;
        public event EventHandler<ThreadSelectedEventArgs> ViewLastPost;
        public event EventHandler<ThreadSelectedEventArgs> ViewPost;

        /// <summary>
        /// Subscribers run before IsNew is cleared, so they still see the thread as new. The
        /// notification lookup uses First, which throws if the item's visual tree holds no
        /// NewThreadNotification.
        /// </summary>
        private void RaiseEvent(EventHandler<ThreadSelectedEventArgs> handler)
        {
            var newArgs = new ThreadSelectedEventArgs { Thread = this.DataContext as ForumsBrowser.BusinessObjects.Thread };
            if (handler != null)
            {
                handler(this, newArgs);
            }

            newArgs.Thread.IsNew = false;
            FindVisualChildren<NewThreadNotification>(this).First().Close();
        }

        private void Border_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.RaiseEvent(this.ViewLastPost);
            e.Handled = true;
        }

        private void Border_MouseLeftButtonDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.RaiseEvent(this.Browse);
            e.Handled = true;
        }

        private void UserControl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.RaiseEvent(this.ViewPost);
            e.Handled = true;
        }

        /// <summary>
        /// Yields matches in depth-first pre-order, so a matching child comes before its own
        /// matching descendants. A null root yields nothing.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }
    }
}
