/*
 * Code-behind that wires the child controls together. Picks and subscriptions in the
 * available-forums list go to the selected-forums list and the thread list, and thread-list events
 * drive the thread viewer. A settings dialog writes its values into Configuration, and minimising
 * moves the thread list into a separate mini view window. _miniView is non-null exactly while the
 * thread list lives in that window.
 */
using System;
using System.Linq;
using System.Windows;
using ForumsBrowser.Common;

namespace ForumsBrowser
{
    /// <summary>
    /// The main window: joins the forum lists, the thread list and the thread viewer, the settings and the mini view.
    /// </summary>
    public partial class MainWindow : Window
    {
        private MiniView _miniView;

        public MainWindow()
        {
            InitializeComponent();
        }

        private void availableForums_ForumSelected(object sender, ForumSelectedEventArgs e)
        {
            forumView.BindThreads(e.ForumShortName, true);
        }

        private void availableForums_ForumSubscribed(object sender, ForumSubscribeEventArgs e)
        {
            selectedForums.AddForum(e.Forum);
        }

        private void availableForums_ForumUnsubscribed(object sender, ForumSubscribeEventArgs e)
        {
            selectedForums.RemoveForum(e.Forum);
        }

        private void availableForums_FinishedLoading(object sender, ViewSelectedForumsEventArgs e)
        {
            foreach (var forum in e.SelectedForums)
            {
                // Forums are compared by ShortName, so a forum already listed under the same name
                // is skipped even when it is a different object.
                selectedForums.SelectedForums.AddUnique(forum, (a, b) => a.ShortName == b.ShortName);
            }
        }

        private void selectedForums_ViewSelected(object sender, ViewSelectedForumsEventArgs e)
        {
            forumView.BindThreads(e.SelectedForums.Select(f => f.ShortName));
        }

        private void forumView_ThreadSelected(object sender, ThreadSelectedEventArgs e)
        {
            threadViewer.ViewThread(e.Thread);
        }

        private void forumView_ViewLastPost(object sender, ThreadSelectedEventArgs e)
        {
            // LastOrDefault gives null for a thread with no messages, and that null is passed to
            // ViewMessage as it is.
            threadViewer.ViewMessage(e.Thread.Messages.LastOrDefault(), true);
        }

        private void forumView_Browse(object sender, ThreadSelectedEventArgs e)
        {
            threadViewer.Browse(e.Thread);
        }

        private void Settings_Click(object sender, RoutedEventArgs e)
        {
            var settings = new UserSettings();
            var window = new Window { Title = "Settings", Content = settings, Owner = this, Width = 400, Height = 500 };
            // The values reach Configuration only on Done. Cancel just closes the window and
            // leaves Configuration unchanged.
            settings.Done += delegate
            {
                Configuration.Culture = settings.SelectedCulture;
                Configuration.IsMiniViewEnabled = settings.IsMiniViewEnabled;
                Configuration.MiniViewMinHeight = settings.MiniViewMinHeight;
                Configuration.MaxPopupsCount = settings.MaxPopupsCount;
                window.Close();
            };
            settings.Cancel += delegate { window.Close(); };
            // ShowDialog blocks until the window is closed, by one of the two handlers or by the
            // user.
            window.ShowDialog();
        }

        // Minimised, the thread list moves into the mini view; restored, it comes back.
        private void Window_StateChanged(object sender, EventArgs e)
        {
            // The _miniView == null test stops a second minimise event from making a second mini
            // view. The setting is read only here, so turning it off while minimised still lets
            // the restore branch bring the list back.
            if (WindowState == WindowState.Minimized && _miniView == null && Configuration.IsMiniViewEnabled)
            {
                // The control leaves its host before the mini view takes it, because a WPF element
                // can have only one logical parent.
                forumViewHost.Children.Remove(forumView);
                _miniView = new MiniView();
                _miniView.ThreadSelected += miniView_ThreadSelected;
                _miniView.SetForumView(forumView);
                _miniView.Show();
            }
            else if (WindowState != WindowState.Minimized && _miniView != null)
            {
                // The thread list goes back into the host before the mini view closes.
                forumViewHost.Children.Add(_miniView.RemoveForumView());
                _miniView.Close();
                // Cleared so that the next minimise builds a new mini view.
                _miniView = null;
            }
        }

        // The thread list still shows the chosen thread in the thread viewer; the main window comes back to show it.
        private void miniView_ThreadSelected(object sender, ThreadSelectedEventArgs e)
        {
            WindowState = WindowState.Normal;
            Activate();
        }
    }
}
