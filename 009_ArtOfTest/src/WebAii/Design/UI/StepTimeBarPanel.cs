/*
 * Lays out step containers side by side, sizing and placing each one by the share of the parent
 * StepTimeBarItemsControl's Start to End span that its StartTime and StopTime cover. For example,
 * with Start at 1000 ticks, End at 3000, a step from 1500 to 2500 and a width of 400, Normalize
 * gives 0.25 and 0.75, so the step is placed at x = 100 with a width of 200. The measure pass also
 * sets each step's tooltip and error border. On initialization the panel also ties the surrounding
 * time bar's stack panel to the main view model's selection state.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.TestStudio.Interfaces.Profiler;
using Telerik.TestingFramework.Extensions;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TimeBar;
using Binding = System.Windows.Data.Binding;

namespace ArtOfTest.WebAii.Design.UI
{
    public class StepTimeBarPanel : Panel
    {
        private StepTimeBarItemsControl _timeBarStepItemsControl;

        #region Properties

        /// <summary>
        /// Found once, on first use, by walking up the visual tree, and kept afterwards. It assumes
        /// this panel lives inside a StepTimeBarItemsControl.
        /// </summary>
        private StepTimeBarItemsControl ParentTimeBarStepItemsControl
        {
            get
            {
                if (_timeBarStepItemsControl == null)
                {
                    _timeBarStepItemsControl = this.GetVisualParent<StepTimeBarItemsControl>();
                }
                return _timeBarStepItemsControl;
            }
        }

        #endregion

        #region Methods
        
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);

            var timeBarContentPanel = this.ParentOfType<TimeBarContentPanel>();
            // First() throws if the time bar's parent holds no TimeBarStackPanel.
            var stackPanel = timeBarContentPanel.Parent.ChildrenOfType<TimeBarStackPanel>().First();
            Binding binding = new Binding("ActiveProfile.IsEntireViewingTimeRangeNotSelected");
            // The path is resolved on the main view model, reached through this panel's
            // DataContext, which is expected to be a PerformanceProfileViewModel.
            binding.Source = (DataContext as PerformanceProfileViewModel).MainViewModel;
            stackPanel.SetBinding(UIElement.IsHitTestVisibleProperty, binding);

            // Both get the same raised z-order, which puts them above their siblings that keep the
            // default of 0.
            Panel.SetZIndex(timeBarContentPanel, 1);
            Panel.SetZIndex(stackPanel, 1);
        }

        protected override Size MeasureOverride(Size availableSize)
        {

            // Only Border children are visited here, which matches the containers
            // StepTimeBarItemsControl creates.
            foreach (Border child in this.Children.OfType<Border>())
            {
                var range = child.DataContext as PerformanceTestStepViewModel;

                double start = Normalize(range.StartTime.Ticks);
                double end = Normalize(range.StopTime.Ticks);
                double x = start * availableSize.Width;
                double x1 = end * availableSize.Width;

                // The tooltip is set again on every pass before the error prefix is added, so
                // repeated measures do not stack "ERROR: " more than once.
                child.ToolTip = "{0}".FormatWith(range.StepText);

                if (range.InError)
                {
                    child.BorderBrush = (Brush)FindResource("WarningColorBrush");
                    child.ToolTip = "ERROR: " + child.ToolTip;
                }

                // A step whose end maps to or before its start is neither measured nor arranged.
                // This includes every step when the span is zero.
                if (x1 > x)
                {
                    // .Ticks especially of 'now' are so small they don't translate well.
                    child.Measure(new Size(x1 - x, availableSize.Height));
                }
            }

            return base.MeasureOverride(availableSize);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Unlike the measure pass, this casts every child to FrameworkElement, not only
            // Borders.
            foreach (FrameworkElement child in Children)
            {
                var range = child.DataContext as PerformanceTestStepViewModel;

                double start = Normalize(range.StartTime.Ticks);
                double end = Normalize(range.StopTime.Ticks);
                double x = start * finalSize.Width;
                double x1 = end * finalSize.Width;

                if (x1 > x)
                {
                    // .Ticks especially of 'now' are so small they don't translate well.
                    child.Arrange(new Rect(new Point(x, 0), new Size(x1 - x, finalSize.Height)));
                }
            }

            return base.ArrangeOverride(finalSize);
        }

        /// <summary>
        /// Maps a tick count to its fraction of the Start to End span. Values outside the span give
        /// a result below 0 or above 1.
        /// </summary>
        private double Normalize(double value)
        {
            long start = ParentTimeBarStepItemsControl.Start.Ticks;
            long duration = ParentTimeBarStepItemsControl.End.Ticks - start;

            // For a zero-length span it returns 0, so start and end both map to x = 0 and the size
            // check above skips the child.
            if( duration != 0)
                return (value - start) / duration;

            return 0;
        }

        #endregion
    }
}
