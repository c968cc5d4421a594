/*
 * Code-behind for a tooltip control that only loads its markup.
 */
using System.Windows.Controls;

namespace ForumsBrowser
{
    public partial class ThreadTooltip : UserControl
    {
        public ThreadTooltip()
        {
            InitializeComponent();
        }

    }
}
