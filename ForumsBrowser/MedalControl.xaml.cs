/*
 * Exposes a fill brush defaulting to yellow, an integer Achieved defaulting to zero and an edge
 * brush defaulting to black as dependency properties for the control's markup to bind to; the CLR
 * properties only wrap GetValue and SetValue.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ForumsBrowser
{
    public partial class MedalControl : UserControl
    {
        public static readonly DependencyProperty FillBrushProperty = DependencyProperty.Register("FillBrush", typeof(Brush), typeof(MedalControl), new PropertyMetadata(Brushes.Yellow));
        /// <summary>
        /// No validation or change callback is registered, so any int, negatives included, is
        /// stored as given.
        /// </summary>
        public static readonly DependencyProperty AchievedProperty = DependencyProperty.Register("Achieved", typeof (int), typeof (MedalControl), new PropertyMetadata(default(int)));
        public static readonly DependencyProperty EdgeProperty = DependencyProperty.Register("Edge", typeof(Brush), typeof(MedalControl), new PropertyMetadata(Brushes.Black));
        
        public MedalControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bindings and styles set the value through the dependency property without calling this
        /// setter, so logic added here would be skipped.
        /// </summary>
        public Brush FillBrush
        {
            set
            {
                SetValue(FillBrushProperty, value);
            }
            get
            {
                return (Brush)GetValue(FillBrushProperty);
            }
        }

        public int Achieved
        {
            get
            {
                return (int) GetValue(AchievedProperty);
            }
            set
            {
                SetValue(AchievedProperty, value);
            }
        }

        public Brush Edge
        {
            get
            {
                return (Brush) GetValue(EdgeProperty);
            }
            set
            {
                SetValue(EdgeProperty, value);
            }
        }
    }
}
