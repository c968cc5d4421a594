/*
 * Makes a flow document viewer scroll several wheel steps per notch, set by the ScrollFactor
 * dependency property. Ctrl plus the wheel keeps a single default pass.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace ForumsBrowser
{
  public class FasterScrollingFlowDocumentScrollViewer : FlowDocumentScrollViewer
  {
    public int ScrollFactor
    {
      get { return (int) GetValue(ScrollFactorProperty); }
      set { SetValue(ScrollFactorProperty, value); }
    }

    protected override void OnMouseWheel(MouseWheelEventArgs e)
    {
      if ((Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.Control)
      {
        // Handled is cleared after each pass so the next base call still treats the event as new.
        // A factor of 0 scrolls nothing but still marks the event handled.
        for (int i = 0; i < ScrollFactor; i++)
        {
          base.OnMouseWheel(e);
          e.Handled = false;
        }
      }
      else
        base.OnMouseWheel(e);

      e.Handled = true; // else the event bubbles are re-entered.
    }

    public static readonly DependencyProperty ScrollFactorProperty =
        DependencyProperty.Register(
              "ScrollFactor", typeof (int), typeof (FasterScrollingFlowDocumentScrollViewer), new PropertyMetadata(1));
  }
}
