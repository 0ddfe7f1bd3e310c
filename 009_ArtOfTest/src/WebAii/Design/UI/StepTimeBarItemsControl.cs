/*
 * Shows test steps on a time bar, wrapping each item in a clickable Border that holds the step
 * number and step text. Start and End mark the time span the bar covers, and StepTimeBarPanel
 * reads them to turn step times into positions. Clicking a step sets the ViewingTimeRange of the
 * control's DataContext, which must be a PerformanceProfileViewModel, to that step.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI
{
    public class StepTimeBarItemsControl : ItemsControl
    {
        #region Properties


        public static readonly DependencyProperty StartProperty = DependencyProperty.Register(
            "Start", typeof(DateTime), typeof(StepTimeBarItemsControl), new PropertyMetadata());

        [Description("Gets or sets the Start")]
        public DateTime Start
        {
            get { return (DateTime)GetValue(StartProperty); }
            set { SetValue(StartProperty, value); }
        }

        public static readonly DependencyProperty EndProperty = DependencyProperty.Register(
            "End", typeof(DateTime), typeof(StepTimeBarItemsControl), new PropertyMetadata());

        [Description("Gets or sets the End")]
        public DateTime End
        {
            get { return (DateTime)GetValue(EndProperty); }
            set { SetValue(EndProperty, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Makes the theme look up its default style by this type instead of by ItemsControl.
        /// </summary>
        static StepTimeBarItemsControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(StepTimeBarItemsControl), new FrameworkPropertyMetadata(typeof(StepTimeBarItemsControl)));
        }

        #endregion

        #region Methods

        internal PerformanceProfileViewModel ViewModel
        {
            get { return DataContext as PerformanceProfileViewModel; }
        }

        /// <summary>
        /// Returning false makes every item, even one that is already a UI element, get the Border
        /// built below.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return false;
        }

        /// <summary>
        /// The two bindings have no source, so they resolve against the container's DataContext,
        /// which the ItemsControl sets to the item. FindResource throws if any of the three style
        /// keys cannot be found.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal };

            var tb1 = new TextBlock { Style = (Style)FindResource("StepTimeBarItemNumberTextBlock") };
            tb1.SetBinding(TextBlock.TextProperty, "StepNumber");
            panel.Children.Add(tb1);

            var tb2 = new TextBlock { Style = (Style)FindResource("StepTimeBarItemStepTextBlock") };
            tb2.SetBinding(TextBlock.TextProperty, "StepText");
            panel.Children.Add(tb2);

            var border = new Border { Style = (Style)FindResource("StepTimeBarItemBorder"), Child = panel, Cursor = Cursors.Hand };
            // Each new container gets this handler, and the click is how the user narrows the
            // viewing range to one step.
            border.MouseLeftButtonDown += border_MouseLeftButtonDown;

            return border;
        }
        
        void border_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Telerik.TestingFramework.CursorManager.DoWaitUntilIdle(this);

            // The clicked Border's DataContext is its item. If that item is not a
            // PerformanceTestStepViewModel, the cast gives null, and null is what gets assigned.
            Telerik.TestStudio.Interfaces.Profiler.IPerformanceDataRange range = (sender as Border).DataContext as PerformanceTestStepViewModel;
            ViewModel.ViewingTimeRange = range;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
        }

        #endregion
    }
}
