/*
 * Hosts a ForumView inside a window that can be dragged by a text block, minimized and closed.
 * SetForumView moves the view in, turns off its detail mode, forwards its ThreadSelected event and
 * caches the first scrollbar found beneath the grid. RemoveForumView reverses those steps and
 * hands the view back. Mouse enter and leave play the open and close storyboards and fade the
 * cached scrollbar in or out.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ForumsBrowser
{
  public partial class MiniView
  {
    public static readonly DependencyProperty MiniViewMinHeightProperty =
        DependencyProperty.Register(
              "MiniViewMinHeight", typeof (double), typeof (MiniView), new PropertyMetadata(79.0d));

    public event EventHandler<ThreadSelectedEventArgs> ThreadSelected;

    private Storyboard closeList { get; set; }
    private Storyboard openList { get; set; }

    public MiniView()
    {
      InitializeComponent();

      openList = (Storyboard) Resources["openList"];
      closeList = (Storyboard) Resources["closeList"];
    }

    protected override void OnToolTipClosing(ToolTipEventArgs e)
    {
      e.Handled = true;
      base.OnToolTipClosing(e);
    }

    private ThreadViewer _threadViewer;
    private ForumView _forumView;
    private ScrollBar scrollbar;

    /// <summary>
    /// Depth-first search of the visual tree that stores the first ScrollBar it reaches and stops
    /// there. It returns false when none exists, leaving the field unchanged.
    /// </summary>
    public bool FindScrollbar(DependencyObject obj)
    {
      if (obj is ScrollBar)
      {
        scrollbar = (ScrollBar) obj;
        return true;
      }

      for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
      {
        if (FindScrollbar(VisualTreeHelper.GetChild(obj, i)))
          return true;
      }
      return false;
    }
    public void SetForumView(ForumView view)
    {
      _forumView = view;
      mainGrid.Children.Clear();
      mainGrid.Children.Add(_forumView);
      _forumView.ThreadSelected += forumView_ThreadSelected;

      FindScrollbar(mainGrid);

      _forumView.Detail = false;
      // Each configured row adds 59 units plus a fixed 22, so a setting of 3 gives 199.
      MiniViewMinHeight = (Common.Configuration.MiniViewMinHeight * 59) + 22;
    }

    public double MiniViewMinHeight
    {
      get { return (double)GetValue(MiniViewMinHeightProperty); }
      set { SetValue(MiniViewMinHeightProperty, value); }
    }

    /// <summary>
    /// Expects an earlier SetForumView call, since the stored view is used without a null check.
    /// </summary>
    public ForumView RemoveForumView()
    {
      mainGrid.Children.Clear();
      _forumView.Detail = true;
      _forumView.ThreadSelected -= forumView_ThreadSelected;
      return _forumView;
    }

    private void forumView_ThreadSelected(object sender, ThreadSelectedEventArgs e)
    {
      // Copying the delegate first keeps a concurrent unsubscribe from nulling it between the
      // check and the call.
      var handler = ThreadSelected;
      if (handler != null)
        handler(sender, e);
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }

    private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
    {
      if (e.ChangedButton == MouseButton.Left)
        miniWindow.DragMove();
    }

    public void FadeOut()
    {
      if (IsVisible && ActualHeight != double.NaN)
      {
        closeList.Begin(this, true);
        ((Storyboard)Resources["fadeOut"]).Begin(scrollbar);
      }
    }

    private void miniWindow_MouseEnter(object sender, MouseEventArgs e)
    {
      if (IsVisible && ActualHeight != double.NaN)
      {
        openList.Begin(this, true);
        ((Storyboard)Resources["fadeIn"]).Begin(scrollbar);
      }
    }
    private void miniWindow_MouseLeave(object sender, MouseEventArgs e)
    {
      FadeOut();
    }

    private void Button_Click_1(object sender, RoutedEventArgs e)
    {
      WindowState = WindowState.Minimized;
    }
  }
}
