/*
 * Keeps the user's selected forums in a ForumList taken from the control's resources, and reports
 * each add or remove to Gateway.ForumSetSelected. It raises ViewSelected when the user picks
 * forums to view. Forums are matched by ShortName throughout. A separate list of short names
 * records which check boxes are ticked, so the event can carry just those forums.
 */
namespace ForumsBrowser
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System;
    using System.Collections.Generic;
    using ForumsBrowser.ObjectGateway;
    using ForumsBrowser.BusinessObjects;
    using Common;

    /// <summary>
    /// Interaction logic for SelectedForumsView.xaml
    /// </summary>
    public partial class SelectedForumsView : UserControl
    {
        public event EventHandler<ViewSelectedForumsEventArgs> ViewSelected;

        /// <summary>
        /// Holds the Tag values, taken as short names, of the check boxes that are currently
        /// ticked.
        /// </summary>
        private List<string> _activeForums;

        public SelectedForumsView()
        {
            this.InitializeComponent();
            this._activeForums = new List<string>();
        }

        public ForumList SelectedForums
        {
            get
            {
                // Returns null if the resource is missing or is not a ForumList.
                return this.Resources["forums"] as ForumList;
            }
        }

        public void AddForum(Forum f)
        {
            // The gateway is told even when a forum with the same ShortName was already in the
            // list.
            this.SelectedForums.AddUnique(f, (a, b) => a.ShortName == b.ShortName);
            Gateway.ForumSetSelected(f.ShortName, true);
        }

        public void RemoveForum(Forum f)
        {
            this.SelectedForums.Remove(f, (a, b) => a.ShortName == b.ShortName);
            Gateway.ForumSetSelected(f.ShortName, false);
        }

        protected virtual void OnViewSelected(ViewSelectedForumsEventArgs e)
        {
            EventHandler<ViewSelectedForumsEventArgs> handler = ViewSelected;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void Label_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // A label click passes the whole selected list, whatever the ticked state of the check
            // boxes.
            OnViewSelected(new ViewSelectedForumsEventArgs() { SelectedForums = SelectedForums });
        }

        private void Border_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        public void ClearSelectedForums()
        {
            // Walking backwards keeps each index valid while RemoveForum shrinks the list.
            for (int i = this.SelectedForums.Count - 1; i >= 0; i--)
            {
                this.RemoveForum(this.SelectedForums[i]);
            }
        }

        private void CheckBox_CheckedChanged(object sender, RoutedEventArgs e)
        {
            var chk = sender as System.Windows.Controls.Primitives.ToggleButton;
            // This expects a two-state toggle; a null IsChecked would throw here.
            if (chk.IsChecked.Value)
            {
                this._activeForums.Add(chk.Tag.ToString());
            }
            else
            {
                this._activeForums.Remove(chk.Tag.ToString());
            }

            ViewSelectedForumsEventArgs eventArgs = new ViewSelectedForumsEventArgs();
            // Join keeps the forums in SelectedForums order. For example, with selected A, B, C
            // and ticked C, A, it gives A, C. The query is evaluated lazily, when a handler
            // enumerates it.
            eventArgs.SelectedForums = this.SelectedForums.Join(this._activeForums, f => f.ShortName, shortName => shortName, (f, shortName) => f);
            this.OnViewSelected(eventArgs);
        }
    }
}
