/*
 * Lets the user choose a culture from a list box. The public SelectedCulture field starts at the
 * configured culture, the list preselects that culture, and each new selection replaces the field.
 */
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Media;
using ForumsBrowser.Common;

namespace ForumsBrowser
{
  /// <summary>
  /// Interaction logic for CultureSelector.xaml
  /// </summary>

  public partial class CultureSelector : ModuleControl
  {
    public CultureInfo SelectedCulture = Configuration.Culture;

    public CultureSelector()
    {
      InitializeComponent();
      listBox1.SelectedItem = Configuration.Culture;
    }

    /// <summary>
    /// Every render pass scrolls the configured culture into view, not the current selection.
    /// </summary>
    protected override void OnRender(DrawingContext drawingContext)
    {
      listBox1.ScrollIntoView(Configuration.Culture);
      base.OnRender(drawingContext);
    }

    private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if(e.AddedItems.Count > 0)
        SelectedCulture = e.AddedItems[0] as CultureInfo;
    }
  }
}
