/*
 * Items control for time bar interval items that also measures the label formats queued in the
 * owning TimeBarBase's ViewManager. When formats are pending and ItemsSource is empty, a one-tick
 * placeholder PeriodSpan is added so that a container gets prepared and an items panel exists.
 * Preparing a container dispatches MeasureIntervalFormats once. That method measures each group
 * through the panel, hands the sizes to the abstract SaveMeasuredResults, removes the placeholder
 * and calls Update on the queue. A group added later resets the flag and starts the cycle again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Telerik.Windows.Controls.TimeBar
{
    /// <summary>
    /// Serves as a basis for all time control items containers.
    /// </summary>
    [StyleTypedProperty(Property = "ItemHeaderStyle", StyleTargetType = typeof(Border))]
    public abstract class TimeIntervalContainerBase : ItemsControl
    {
        /// <summary>
        /// Identifies the <see cref="ItemHeaderStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemHeaderStyleProperty =
            DependencyProperty.Register("ItemHeaderStyle", typeof(Style), typeof(TimeIntervalContainerBase), new PropertyMetadata(null));

        /// <summary>
        /// Keeps container preparation from dispatching more than one measurement per batch; it is
        /// reset only by OnLabelMeasurementGroupAdded.
        /// </summary>
        private bool intervalFormatsMeasurementTriggered = false;
        private ViewManager manager;
        private TimeBarBase owner;

        /// <summary>
        /// Gets or sets the HeaderStyle for every period item.
        /// </summary>
        [Description("Gets or sets the HeaderStyle for every period item.")]
        public Style ItemHeaderStyle
        {
            get { return (Style)this.GetValue(ItemHeaderStyleProperty); }
            set { this.SetValue(ItemHeaderStyleProperty, value); }
        }

        internal TimeBarBase TimeBarBase
        {
            get
            {
                // The owner is cached only once the lookup succeeds, so a null result is retried
                // on the next access.
                if (this.owner == null)
                {
                    this.owner = this.GetParent<TimeBarBase>();
                }

                return this.owner;
            }
        }

        private ViewManager Manager
        {
            get
            {
                if (this.manager == null)
                {
                    // Returns null without caching while there is no owner, so a later access can
                    // still pick up the ViewManager.
                    if (this.TimeBarBase == null)
                    {
                        return null;
                    }

                    this.manager = this.TimeBarBase.ViewManager;
                }

                return this.manager;
            }
        }

        /// <summary>
        /// Placeholder span held so that RemoveDummyItem can tell it apart from real spans.
        /// </summary>
        private PeriodSpan DummyItem { get; set; }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (this.Manager != null)
            {
                // Formats that were queued before the template was applied are handled here; the
                // event below catches groups added afterwards.
                if (this.Manager.IntervalFormatsToMeasure.Count > 0)
                {
                    this.EnsureIntervalFormatsMeasurement();
                }

                this.Manager.IntervalFormatsToMeasure.LabelMeasurementGroupAdded += this.OnLabelMeasurementGroupAdded;
            }
        }

        /// <summary>
        /// Called when a container is prepared to display a specified item.
        /// </summary>
        /// <param name="element">The container element.</param>
        /// <param name="item">The item to be displayed in the container.</param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            StyleManager.SetThemeFromParent(element, this);

            var intervalIndicator = element as TimeIntervalControlBase;
            if (intervalIndicator != null)
            {
                intervalIndicator.HeaderStyle = this.ItemHeaderStyle;
            }

            if (this.Manager != null && this.Manager.IntervalFormatsToMeasure.Count > 0 && !this.intervalFormatsMeasurementTriggered)
            {
                // Deferred through the dispatcher so the measurement runs after this preparation
                // call returns, not inside it.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.MeasureIntervalFormats();
                }));

                this.intervalFormatsMeasurementTriggered = true;
            }
        }

        private void AddDummyItem()
        {
            var periodSpans = this.ItemsSource as IList<PeriodSpan>;
            // A span is added only when the list is empty; existing spans already give the panel
            // something to measure with.
            if (periodSpans.Count != 0)
            {
                return;
            }

            // One tick long at VisiblePeriodStart, the smallest span that still produces a
            // container.
            this.DummyItem = new PeriodSpan(this.TimeBarBase.VisiblePeriodStart, TimeSpan.FromTicks(1));
            periodSpans.Add(this.DummyItem);
        }

        private void RemoveDummyItem()
        {
            var periodSpans = this.ItemsSource as IList<PeriodSpan>;
            // The list is cleared only when it holds exactly the placeholder, so real spans added
            // in the meantime are never removed.
            if (periodSpans.Count != 1 || !periodSpans[0].Equals(this.DummyItem))
            {
                return;
            }

            periodSpans.Clear();
            this.DummyItem = null;
        }

        private void EnsureIntervalFormatsMeasurement()
        {
            // Without an ItemsSource no placeholder can be added, so measurement waits until a
            // later trigger.
            if (this.ItemsSource == null)
            {
                return;
            }

            this.AddDummyItem();
        }

        private void MeasureIntervalFormats()
        {
            if (this.Manager == null)
            {
                return;
            }

            foreach (var formatGroup in this.Manager.IntervalFormatsToMeasure)
            {
                this.MeasureRequiredLabelFormatSize(formatGroup);
            }

            // The placeholder is removed only after every group has been measured; the queue is
            // then updated.
            this.RemoveDummyItem();
            this.Manager.IntervalFormatsToMeasure.Update();
        }

        private void MeasureRequiredLabelFormatSize(ILabelMeasurementGroup intervalFormats)
        {
            // Only panels that implement ISupportLabelMeasurement can measure labels; with any
            // other panel the group is skipped.
            var periodsPanel = this.GetItemsPanel() as ISupportLabelMeasurement;
            if (periodsPanel == null)
            {
                return;
            }

            // Each group is measured twice, once for plain labels and once for interval span
            // labels, and each result array is stored against its matching measurement collection.
            var sizes = periodsPanel.MeasureLabels(intervalFormats.CreateStringMeasurementTable());
            this.SaveMeasuredResults(intervalFormats.LabelMeasurements, sizes);

            sizes = periodsPanel.MeasureLabels(intervalFormats.CreateIntervalSpanStringMeasurementTable());
            this.SaveMeasuredResults(intervalFormats.IntervalSpanLabelMeasurements, sizes);
        }

        private void OnLabelMeasurementGroupAdded(object sender, EventArgs e)
        {
            // Clearing the flag lets the next container preparation dispatch a new measurement for
            // the added group.
            this.intervalFormatsMeasurementTriggered = false;
            this.EnsureIntervalFormatsMeasurement();
        }

        /// <summary>
        /// Derived containers decide how the results array maps onto the label measurements.
        /// </summary>
        internal abstract void SaveMeasuredResults(IEnumerable<ILabelMeasurement> labelMeasurements, double[] results);
    }
}
