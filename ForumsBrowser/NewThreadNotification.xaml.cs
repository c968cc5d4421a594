/*
 * Close plays the "shrink" storyboard from this control's resources on its Glimmer element;
 * ThreadListSummaryItem calls it once a thread is no longer new.
 */
using System.Windows.Controls;

namespace ForumsBrowser
{
    public partial class NewThreadNotification : UserControl
    {
        public NewThreadNotification()
        {
            InitializeComponent();
        }

        internal void Close()
        {
            ((System.Windows.Media.Animation.Storyboard)this.Resources["shrink"]).Begin(this.Glimmer);
        }
    }
}
