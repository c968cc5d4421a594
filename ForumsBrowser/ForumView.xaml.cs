/*
 * Lists the threads of one or more forums, subscribing to gateway updates per forum name and
 * merging arriving threads into one collection kept in the control's resources. BindThreads
 * disables updates for the forums recorded so far and empties the list before subscribing again;
 * the single-name overload does this only when asked to clear. ForumUpdates runs on the UI thread,
 * records the forum, inserts its threads newest first and raises a popup per thread that has
 * messages. List selection, item clicks and popup clicks are re-raised as this control's
 * ThreadSelected, Browse and ViewLastPost events.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using ForumsBrowser.BusinessObjects;
using ForumsBrowser.ObjectGateway;
using System;
using System.Windows.Controls;
using ForumsBrowser.Common;

namespace ForumsBrowser
{
    public partial class ForumView : UserControl
    {
        /// <summary>
        /// Defaults to true, and every change calls SetStyle so the list switches item template at
        /// once.
        /// </summary>
        public static readonly DependencyProperty DetailProperty =
            DependencyProperty.Register("Detail", typeof(bool), typeof(ForumView), new PropertyMetadata(true, (d, e) => ((ForumView)d).SetStyle()));

        public bool Detail
        {
            get { return (bool)GetValue(DetailProperty); }
            set { SetValue(DetailProperty, value); }
        }

        private ObservableCollection<Thread> Threads
        {
            // The list and the update handler share this one instance, stored under the resource
            // key "threads".
            get { return (ObservableCollection<Thread>)Resources["threads"]; }
        }

        public event EventHandler<ThreadSelectedEventArgs> ThreadSelected;
        public event EventHandler<ThreadSelectedEventArgs> ViewLastPost;
        public event EventHandler<ThreadSelectedEventArgs> Browse;
        public ForumView()
        {
            InitializeComponent();
            // Needed here because the property-changed callback does not run for the default
            // value, so without it no template would be set initially.
            SetStyle();
        }

        

        private void SetStyle()
        {
            if(Detail)
                listView1.ItemTemplate = (DataTemplate)Resources["DetailedItem"];
            else
                listView1.ItemTemplate = (DataTemplate)Resources["SummaryItem"];
        }

        /// <summary>
        /// Filled only in ForumUpdates, so it holds forums that have delivered an update;
        /// BindThreads disables updates for these by ShortName.
        /// </summary>
        private List<BusinessObjects.Forum> _currentForums = new List<BusinessObjects.Forum>();

        /// <summary>
        /// With clear false, the forum is added alongside existing subscriptions and the threads
        /// already listed stay.
        /// </summary>
        public void BindThreads(string forumName, bool clear)
        {
            if (clear)
            {
                _currentForums.ForEach(f => Gateway.ForumDisableUpdates(f.ShortName));
                _currentForums.Clear();
                Threads.Clear();
                
            }
            Gateway.ForumEnableUpdates(forumName, ForumUpdates);
        }

        /// <summary>
        /// Always resets subscriptions and the list first, then subscribes to each name in order.
        /// </summary>
        public void BindThreads(IEnumerable<string> forumNames)
        {
            _currentForums.ForEach(f => Gateway.ForumDisableUpdates(f.ShortName));
            _currentForums.Clear();
            Threads.Clear();
            foreach (var forumName in forumNames)
            {
                Gateway.ForumEnableUpdates(forumName, ForumUpdates);
                
            }
        }

        void ForumUpdates(object sender, ForumUpdateEventArgs e)
        {
            // When called from another thread, Dispatcher.Invoke re-enters this method
            // synchronously on the UI thread, so the observable collection is only changed there.
            if (Dispatcher.CheckAccess())
            {
                _currentForums.AddUnique(e.Forum);
                // Negating CompareTo sorts by LastUpdate descending, so a thread updated at 10:05
                // goes before one updated at 09:30.
                Threads.InsertRangeInOrder(e.Forum.Threads, t => t.LastUpdate, (d1, d2) => -d1.CompareTo(d2));
                var newThreads = e.Forum.Threads.OrderByDescending(t => t.LastUpdate).Where(t => t.Messages.Count > 0).ToList();
                // PopupAlert.Show stops adding popups once its configured maximum is open, so on a
                // burst only the newest threads get one.
                newThreads.ForEach(m => PopupAlert.Show(m, ThreadListItem_ViewPost));
            }
            else
                Dispatcher.Invoke(new EventHandler<ForumUpdateEventArgs>(ForumUpdates), sender, e);
        }

        private void listView1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first added Thread is forwarded; a change that adds no Thread, such as
            // clearing the selection, raises nothing.
            var item = e.AddedItems.OfType<Thread>().FirstOrDefault();
            var handler = ThreadSelected;
            if (handler != null && item != null)
                handler(this, new ThreadSelectedEventArgs { Thread = item });
        }

        private void ThreadListItem_Browse(object sender, ThreadSelectedEventArgs e)
        {
            // Keeps the item's sender, whereas ThreadSelected reports this control as sender.
            var handler = Browse;
            if (handler != null)
                handler(sender, e);
        }

        private void ThreadListItem_ViewLastPost(object sender, ThreadSelectedEventArgs e)
        {
            var handler = ViewLastPost;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Popup clicks arrive here, so choosing a popup is reported the same way as selecting a
        /// list row.
        /// </summary>
        private void ThreadListItem_ViewPost(object sender, ThreadSelectedEventArgs e)
        {
            var handler = ThreadSelected;
            if (handler != null)
                handler(this, e);
        }
    }

    /// <summary>
    /// Adds no members of its own to ObservableCollection&lt;Thread&gt;.
    /// </summary>
    public class ThreadList : ObservableCollection<Thread> 
    {
    }
}
