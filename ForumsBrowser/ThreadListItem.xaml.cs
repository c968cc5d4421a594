/*
 * Shows one thread in the list and turns clicks on its parts into Browse, ViewLastPost or ViewPost
 * events carrying the bound Thread. Each click then marks the thread as no longer new, closes the
 * first NewThreadNotification in the item's visual tree and marks the mouse event handled.
 * FindVisualChildren searches the tree depth-first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ForumsBrowser.BusinessObjects;

namespace ForumsBrowser
{
    public partial class ThreadListItem : UserControl
    {
        public event EventHandler<ThreadSelectedEventArgs> Browse;
        public event EventHandler<ThreadSelectedEventArgs> ViewLastPost;
        public event EventHandler<ThreadSelectedEventArgs> ViewPost;
        System.Threading.Timer timer;

        public ThreadListItem()
        {
            InitializeComponent();
        }

        private void RaiseEvent(EventHandler<ThreadSelectedEventArgs> handler)
        {
            var arg = new ThreadSelectedEventArgs { Thread = DataContext as Thread };
            // Handlers run before IsNew is cleared, so they still see the thread as new.
            if (handler != null)
                handler(this, arg);
            arg.Thread.IsNew = false;
            // First requires at least one notification somewhere in this item's visual tree.
            FindVisualChildren<NewThreadNotification>(this).First().Close();
         
        }

        private void Border_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {            
            RaiseEvent(ViewLastPost);
            // Marking it handled stops the click from bubbling to the enclosing control's handler,
            // so one click raises one event.
            e.Handled = true;
        }

        private void Border_MouseLeftButtonDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            RaiseEvent(Browse);
            e.Handled = true;
        }

        private void UserControl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            RaiseEvent(ViewPost);
            e.Handled = true;
        }

        

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public void UpdateTimer(object value)
        {
           
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// Yields each match before its descendants, in child order; a null start yields nothing,
        /// and the recursion goes as deep as the tree.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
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
