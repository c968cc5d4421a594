/*
 * Draws a star polygon that is filled with FillBrush only when Achieved reaches Threshhold. All
 * four values are dependency properties, defaulting to 0, 0, yellow and black. Star_Loaded builds
 * the polygon once from them and the current ActualHeight, and makes it the control's content.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using ForumsBrowser.BusinessObjects;
using System.Windows.Controls;

namespace ForumsBrowser
{
    public partial class Star : UserControl
    {
        public Star()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty ThreshholdProperty = DependencyProperty.Register("Threshhold", typeof(int), typeof(Star));
        public static readonly DependencyProperty AchievedProperty = DependencyProperty.Register("Achieved", typeof(int), typeof(Star));        
        public static readonly DependencyProperty FillBrushProperty = DependencyProperty.Register("FillBrush", typeof(Brush), typeof(Star), new PropertyMetadata(Brushes.Yellow));        
        public static readonly DependencyProperty EdgeProperty = DependencyProperty.Register("Edge", typeof(Brush), typeof(Star), new PropertyMetadata(Brushes.Black));

        public int Achieved
        {
            get { return (int)GetValue(AchievedProperty); }
            set { SetValue(AchievedProperty, value); }
        }
        public int Threshhold
        {
            get { return (int)GetValue(ThreshholdProperty); }
            set { SetValue(ThreshholdProperty, value); }
        }
        public Brush FillBrush
        {
            get { return (Brush)GetValue(FillBrushProperty); }
            set { SetValue(FillBrushProperty, value); }
        }
        public Brush Edge
        {
            get { return (Brush)GetValue(EdgeProperty); }
            set { SetValue(EdgeProperty, value); }
        }

        private void Star_Loaded(object sender, RoutedEventArgs e)
        {
            var star = new Polygon();
            // The star is filled only when Achieved is at least Threshhold. Achieved 3 with
            // Threshhold 5 leaves a transparent outline, 5 and 5 fills it, and with both left at 0
            // the star is filled.
            star.Fill = Achieved < Threshhold ? Brushes.Transparent : FillBrush;
            star.Stroke = Edge;

            // The size is taken from ActualHeight when this handler runs. None of the properties
            // has a change callback, so later changes to them or to the size do not redraw the
            // star.
            star.Points = StarPointsGenerator.Generate(this.ActualHeight, 5);

            this.Content = star;
        }
    }
}
