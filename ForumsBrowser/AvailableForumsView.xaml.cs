/*
 * Builds a category tree of forums with subscription checkboxes and passes user actions to a host
 * as events. BindData asks Gateway for the categories, clears stackPanel1 and rebuilds it. It adds
 * one tree item per category and one checkbox-plus-label row per forum, then raises
 * FinishedLoading with the forums already marked selected. Checking or unchecking a box raises
 * ForumSubscribed or ForumUnsubscribed with the Forum stored in the box's Tag. Clicking a label
 * raises ForumSelected with the forum's long and short names. The Loaded handler binds with
 * forcerefresh false, while the button handler passes true.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ForumsBrowser.BusinessObjects;
using ForumsBrowser.ObjectGateway;
using System.Linq;

namespace ForumsBrowser
{
    public class ViewSelectedForumsEventArgs : EventArgs
    {
        public IEnumerable<Forum> SelectedForums { get; set; }
    }

    public class ForumSubscribeEventArgs : EventArgs
    {
        public Forum Forum { get; set; }
    }
    
    public partial class AvailableForumsView : System.Windows.Controls.UserControl
    {
        public AvailableForumsView()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(AvailableForumsView_Loaded);
        }

        void AvailableForumsView_Loaded(object sender, RoutedEventArgs e)
        {
            BindData(false);
        }

        /// <summary>
        /// Rebuilds the whole panel on each call and hands forcerefresh straight to
        /// Gateway.AvailableForumsGet.
        /// </summary>
        public void BindData(bool forcerefresh)
        {
            // GetIsInDesignMode on a fresh DependencyObject reports the designer's state, so in
            // the designer the panel stays empty and Gateway is never called.
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                var forumCategories = Gateway.AvailableForumsGet(forcerefresh);
                // Clearing first means a refresh replaces the old rows instead of appending a
                // second copy of every category.
                stackPanel1.Children.Clear();
                foreach (var forumCategory in forumCategories)
                {
                    var forumCategoryItem = new TreeViewItem
                    {
                        Header = forumCategory.CategoryName,
                        Foreground = System.Windows.Media.Brushes.White
                    };
                    foreach (var forum in forumCategory.Forums)
                    {
                        var forumItem = new TreeViewItem
                                            {
                                                Header = forum.LongName,
                                                Tag = forum.ShortName
                                            };

                        forumItem.Selected += new RoutedEventHandler(TreeViewItem_Selected);
                        forumCategoryItem.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;

                        var forumStackPanel = new StackPanel() { Orientation = Orientation.Horizontal };
                        // The checkbox carries the whole Forum in Tag so AddForum and RemoveForum
                        // can read it back from the sender.
                        var checkbox = new CheckBox { Tag = forum };
                        // IsChecked is set before the Checked and Unchecked handlers are attached,
                        // so a forum that starts selected does not raise ForumSubscribed while
                        // binding.
                        checkbox.IsChecked = forum.IsSelected;
                        checkbox.Checked += new RoutedEventHandler(AddForum);
                        checkbox.Unchecked += new RoutedEventHandler(RemoveForum);
                        forumStackPanel.Children.Add(checkbox);

                        // Text holds the long name and Tag the short name, and
                        // TreeViewItem_Selected reads both from the clicked TextBlock.
                        var forumText = new TextBlock { Text = forum.LongName, Tag = forum.ShortName };
                        forumText.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(TreeViewItem_Selected);
                        forumText.Foreground = System.Windows.Media.Brushes.White;
                        forumStackPanel.Children.Add(forumText);

                        forumCategoryItem.Items.Add(forumStackPanel);
                    }
                    stackPanel1.Children.Add(forumCategoryItem);
                }
                // SelectedForums is a deferred LINQ query, so it reflects each Forum's IsSelected
                // value when a handler enumerates it, not when the event is raised.
                if (FinishedLoading != null)
                    FinishedLoading(this, new ViewSelectedForumsEventArgs() { SelectedForums = forumCategories.SelectMany(cat => cat.Forums).Where(f => f.IsSelected) });
            }
        }

        public event EventHandler<ForumSelectedEventArgs> ForumSelected;
        public event EventHandler<ForumSubscribeEventArgs> ForumSubscribed;
        public event EventHandler<ForumSubscribeEventArgs> ForumUnsubscribed;
        public event EventHandler<ViewSelectedForumsEventArgs> FinishedLoading;

        void RemoveForum(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            var forum = checkBox.Tag as Forum;
            if (ForumUnsubscribed != null)
                ForumUnsubscribed(this, new ForumSubscribeEventArgs() { Forum = forum });
        }

        void AddForum(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            var forum = checkBox.Tag as Forum;
            this.OnForumSubscribed(forum);
        }
        
        private void OnForumSubscribed(Forum forum)
        {
            if (ForumSubscribed != null)
                ForumSubscribed(this, new ForumSubscribeEventArgs(){Forum=forum});
        }

        /// <summary>
        /// Reached from a label's MouseLeftButtonDown, so the sender is cast directly to TextBlock
        /// and its Tag gives the short name.
        /// </summary>
        void TreeViewItem_Selected(object sender, RoutedEventArgs e)
        {
            var tb = (TextBlock)sender;            
            var args = new ForumSelectedEventArgs { ForumLongName = tb.Text, ForumShortName = tb.Tag.ToString() };
            this.OnForumSelected(args);
        }

        private void OnForumSelected(ForumSelectedEventArgs e)
        {
            if (ForumSelected != null)
                ForumSelected(this, e);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            BindData(true);
        }
    }
}
