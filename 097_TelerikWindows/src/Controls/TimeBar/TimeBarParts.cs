using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.Timeline;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A selected range from Start to End.
    /// </summary>
    public struct SelectionRange<T>
    {
        public SelectionRange(T start, T end)
            : this()
        {
            this.Start = start;
            this.End = end;
        }

        public T Start { get; set; }

        public T End { get; set; }

        public override string ToString()
        {
            return this.Start + " - " + this.End;
        }
    }

    /// <summary>
    /// A control that selects a range of values.
    /// </summary>
    public interface IRangeSelector<T>
    {
        SelectionRange<T> Selection { get; set; }

        T SelectionStart { get; set; }

        T SelectionEnd { get; set; }
    }

    /// <summary>
    /// How the visible period of a time bar may change.
    /// </summary>
    public enum TimeBarScrollMode
    {
        ScrollAndZoom,
        ScrollOnly,
        None
    }

    /// <summary>
    /// A control that shows the visible part of a period of time; swipes and pinches move and zoom the visible period.
    /// </summary>
    public class TimeBarBase : ContentControl
    {
        public static readonly DependencyProperty PeriodStartProperty =
            DependencyProperty.Register("PeriodStart", typeof(DateTime), typeof(TimeBarBase), new PropertyMetadata(DateTime.MinValue));

        public static readonly DependencyProperty PeriodEndProperty =
            DependencyProperty.Register("PeriodEnd", typeof(DateTime), typeof(TimeBarBase), new PropertyMetadata(DateTime.MaxValue));

        public static readonly DependencyProperty VisiblePeriodStartProperty =
            DependencyProperty.Register("VisiblePeriodStart", typeof(DateTime), typeof(TimeBarBase), new PropertyMetadata(DateTime.MinValue));

        public static readonly DependencyProperty VisiblePeriodEndProperty =
            DependencyProperty.Register("VisiblePeriodEnd", typeof(DateTime), typeof(TimeBarBase), new PropertyMetadata(DateTime.MaxValue));

        public static readonly DependencyProperty MinZoomRangeProperty =
            DependencyProperty.Register("MinZoomRange", typeof(TimeSpan), typeof(TimeBarBase), new PropertyMetadata(TimeSpan.Zero));

        public static readonly DependencyProperty MaxZoomRangeProperty =
            DependencyProperty.Register("MaxZoomRange", typeof(TimeSpan), typeof(TimeBarBase), new PropertyMetadata(TimeSpan.Zero));

        public TimeBarBase()
        {
            this.ViewManager = new TimeBar.ViewManager();
        }

        public DateTime PeriodStart
        {
            get { return (DateTime)this.GetValue(PeriodStartProperty); }
            set { this.SetValue(PeriodStartProperty, value); }
        }

        public DateTime PeriodEnd
        {
            get { return (DateTime)this.GetValue(PeriodEndProperty); }
            set { this.SetValue(PeriodEndProperty, value); }
        }

        public DateTime VisiblePeriodStart
        {
            get { return (DateTime)this.GetValue(VisiblePeriodStartProperty); }
            set { this.SetValue(VisiblePeriodStartProperty, value); }
        }

        public DateTime VisiblePeriodEnd
        {
            get { return (DateTime)this.GetValue(VisiblePeriodEndProperty); }
            set { this.SetValue(VisiblePeriodEndProperty, value); }
        }

        /// <summary>
        /// The shortest visible period a zoom may reach.
        /// </summary>
        public TimeSpan MinZoomRange
        {
            get { return (TimeSpan)this.GetValue(MinZoomRangeProperty); }
            set { this.SetValue(MinZoomRangeProperty, value); }
        }

        /// <summary>
        /// The longest visible period a zoom may reach; zero for no limit.
        /// </summary>
        public TimeSpan MaxZoomRange
        {
            get { return (TimeSpan)this.GetValue(MaxZoomRangeProperty); }
            set { this.SetValue(MaxZoomRangeProperty, value); }
        }

        public TimeSpan ActualVisiblePeriodRange
        {
            get { return this.VisiblePeriodEnd - this.VisiblePeriodStart; }
        }

        public TimeSpan ActualMinZoomRange
        {
            get { return this.MinZoomRange; }
        }

        internal TimeBar.ViewManager ViewManager { get; private set; }
    }

    /// <summary>
    /// A time bar: a period of time with a selected part, chosen by dragging over its intervals.
    /// </summary>
    public class RadTimeBar : TimeBarBase
    {
        public static readonly DependencyProperty SelectionStartProperty =
            DependencyProperty.Register("SelectionStart", typeof(DateTime), typeof(RadTimeBar), new PropertyMetadata(DateTime.MinValue));

        public static readonly DependencyProperty SelectionEndProperty =
            DependencyProperty.Register("SelectionEnd", typeof(DateTime), typeof(RadTimeBar), new PropertyMetadata(DateTime.MinValue));

        public static readonly DependencyProperty HoveredPeriodProperty =
            DependencyProperty.Register("HoveredPeriod", typeof(SelectionRange<DateTime>), typeof(RadTimeBar), new PropertyMetadata(new SelectionRange<DateTime>()));

        public DateTime SelectionStart
        {
            get { return (DateTime)this.GetValue(SelectionStartProperty); }
            set { this.SetValue(SelectionStartProperty, value); }
        }

        public DateTime SelectionEnd
        {
            get { return (DateTime)this.GetValue(SelectionEndProperty); }
            set { this.SetValue(SelectionEndProperty, value); }
        }

        /// <summary>
        /// The period under a drag, before it becomes the selection.
        /// </summary>
        public SelectionRange<DateTime> HoveredPeriod
        {
            get { return (SelectionRange<DateTime>)this.GetValue(HoveredPeriodProperty); }
            private set { this.SetValue(HoveredPeriodProperty, value); }
        }

        /// <summary>
        /// The selection held within the period.
        /// </summary>
        public DateTime ActualSelectionStart
        {
            get { return TimeControlsCommon.DateTimeBoundsExtensions.CoerceToBounds(this.SelectionStart, this.PeriodStart, this.PeriodEnd); }
        }

        public DateTime ActualSelectionEnd
        {
            get { return TimeControlsCommon.DateTimeBoundsExtensions.CoerceToBounds(this.SelectionEnd, this.PeriodStart, this.PeriodEnd); }
        }

        public TimeSpan LargeChange { get; set; }

        public TimeSpan SmallChange { get; set; }

        public TimeBarScrollMode ScrollMode { get; set; }

        public TimeSpan MinSelectionRange { get; set; }

        public TimeSpan MaxSelectionRange { get; set; }

        public string SelectionTitleFormatString { get; set; }

        public Visibility LeftSelectionIndicatorVisibility { get; set; }

        public Visibility RightSelectionIndicatorVisibility { get; set; }

        public bool IsSnapToIntervalEnabled { get; set; }

        public bool EnableSparklineVirtualization { get; set; }

        internal void ChangeHoveredPeriod(SelectionRange<DateTime> range)
        {
            this.HoveredPeriod = range;
        }

        internal void SetSelection(SelectionRange<DateTime> selection)
        {
            this.SelectionStart = selection.Start;
            this.SelectionEnd = selection.End;
        }
    }
}

namespace Telerik.Windows.Controls.TimeControlsCommon
{
    internal struct VisiblePeriodResult
    {
        internal DateTime NewStart;
        internal DateTime NewEnd;
    }

    internal static class DateTimeBoundsExtensions
    {
        /// <summary>
        /// The time held between the two bounds.
        /// </summary>
        internal static DateTime CoerceToBounds(this DateTime value, DateTime min, DateTime max)
        {
            if (value < min)
            {
                return min;
            }

            return value > max ? max : value;
        }
    }
}

namespace Telerik.Windows.Controls.Timeline
{
    /// <summary>
    /// The vertical scroll bar of a timeline: its selection is the visible part, from 0 to 1.
    /// </summary>
    public class TimelineScrollBar : Control
    {
        public static readonly DependencyProperty SelectionProperty =
            DependencyProperty.Register("Selection", typeof(SelectionRange<double>), typeof(TimelineScrollBar), new PropertyMetadata(new SelectionRange<double>(0, 1)));

        public SelectionRange<double> Selection
        {
            get { return (SelectionRange<double>)this.GetValue(SelectionProperty); }
            set { this.SetValue(SelectionProperty, value); }
        }

        public double SelectionStart
        {
            get { return this.Selection.Start; }
        }

        public double SelectionEnd
        {
            get { return this.Selection.End; }
        }
    }
}

namespace Telerik.Windows.Controls.TimeBar
{
    /// <summary>
    /// A span of time that starts at StartDate and lasts a duration; spans sort by start, then by end.
    /// </summary>
    public class PeriodSpan : IPeriodSpan, IComparable<PeriodSpan>, IComparable
    {
        public PeriodSpan(DateTime start, TimeSpan duration)
        {
            this.StartDate = start;
            this.EndDate = start.AddToExtrema(duration);
        }

        public DateTime StartDate { get; private set; }

        public DateTime EndDate { get; private set; }

        public int CompareTo(PeriodSpan other)
        {
            int result = this.StartDate.CompareTo(other.StartDate);
            return result != 0 ? result : this.EndDate.CompareTo(other.EndDate);
        }

        int IComparable.CompareTo(object obj)
        {
            return this.CompareTo((PeriodSpan)obj);
        }
    }

    /// <summary>
    /// A label to measure, and the width it needs once measured (0 until then).
    /// </summary>
    public interface ILabelMeasurement
    {
        string Label { get; }

        double RequiredWidth { get; set; }
    }

    /// <summary>
    /// The labels of an interval format: its labels and its interval span labels, each measured from a table of strings.
    /// </summary>
    public interface ILabelMeasurementGroup
    {
        IEnumerable<ILabelMeasurement> LabelMeasurements { get; }

        IEnumerable<ILabelMeasurement> IntervalSpanLabelMeasurements { get; }

        string[] CreateStringMeasurementTable();

        string[] CreateIntervalSpanStringMeasurementTable();
    }

    /// <summary>
    /// A panel that measures the width of labels as it would show them.
    /// </summary>
    public interface ISupportLabelMeasurement
    {
        double[] MeasureLabels(string[] labels);
    }

    /// <summary>
    /// The label groups waiting to be measured.
    /// </summary>
    internal class LabelMeasurementGroupCollection : IEnumerable<ILabelMeasurementGroup>
    {
        private readonly List<ILabelMeasurementGroup> groups = new List<ILabelMeasurementGroup>();

        public event EventHandler LabelMeasurementGroupAdded;

        public int Count
        {
            get { return this.groups.Count; }
        }

        public void Add(ILabelMeasurementGroup group)
        {
            this.groups.Add(group);
            var handler = this.LabelMeasurementGroupAdded;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Forgets the groups whose labels all have their width now.
        /// </summary>
        public void Update()
        {
            this.groups.RemoveAll(group => group.LabelMeasurements.Concat(group.IntervalSpanLabelMeasurements).All(m => m.RequiredWidth > 0));
        }

        public IEnumerator<ILabelMeasurementGroup> GetEnumerator()
        {
            return this.groups.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>
    /// What the time bar's interval containers share: the label formats they measure.
    /// </summary>
    internal class ViewManager
    {
        public ViewManager()
        {
            this.IntervalFormatsToMeasure = new LabelMeasurementGroupCollection();
        }

        internal LabelMeasurementGroupCollection IntervalFormatsToMeasure { get; private set; }
    }

    /// <summary>
    /// The control of one interval of a time bar, with a header.
    /// </summary>
    public class TimeIntervalControlBase : Control
    {
        public static readonly DependencyProperty HeaderStyleProperty =
            DependencyProperty.Register("HeaderStyle", typeof(Style), typeof(TimeIntervalControlBase), new PropertyMetadata(null));

        public Style HeaderStyle
        {
            get { return (Style)this.GetValue(HeaderStyleProperty); }
            set { this.SetValue(HeaderStyleProperty, value); }
        }
    }

    /// <summary>
    /// An interval of a time bar that a drag can pass over.
    /// </summary>
    public class TimeBarIntervalControlBase : TimeIntervalControlBase
    {
        public static readonly DependencyProperty IsDragSelectedProperty =
            DependencyProperty.Register("IsDragSelected", typeof(bool), typeof(TimeBarIntervalControlBase), new PropertyMetadata(false));

        public bool IsDragSelected
        {
            get { return (bool)this.GetValue(IsDragSelectedProperty); }
            set { this.SetValue(IsDragSelectedProperty, value); }
        }
    }

    /// <summary>
    /// The groups row of a time bar (the larger intervals).
    /// </summary>
    public class GroupContainer : TimeBarIntervalContainerBase
    {
        protected override IEnumerable<TimeBarIntervalControlBase> GetHoveredChildren(Point dragStartPoint, Point dragEndPoint, UIElement subtree)
        {
            return IntervalHitTest.Between(this, dragStartPoint.X, dragEndPoint.X, subtree);
        }

        protected override IEnumerable<TimeBarIntervalControlBase> GetHoveredChildren(Point point, UIElement subtree)
        {
            return IntervalHitTest.Between(this, point.X, point.X, subtree);
        }

        internal override void SaveMeasuredResults(IEnumerable<ILabelMeasurement> labelMeasurements, double[] results)
        {
            IntervalHitTest.Save(labelMeasurements, results);
        }
    }

    /// <summary>
    /// The items row of a time bar (the smaller intervals).
    /// </summary>
    public class ItemContainer : TimeBarIntervalContainerBase
    {
        protected override IEnumerable<TimeBarIntervalControlBase> GetHoveredChildren(Point dragStartPoint, Point dragEndPoint, UIElement subtree)
        {
            return IntervalHitTest.Between(this, dragStartPoint.X, dragEndPoint.X, subtree);
        }

        protected override IEnumerable<TimeBarIntervalControlBase> GetHoveredChildren(Point point, UIElement subtree)
        {
            return IntervalHitTest.Between(this, point.X, point.X, subtree);
        }

        internal override void SaveMeasuredResults(IEnumerable<ILabelMeasurement> labelMeasurements, double[] results)
        {
            IntervalHitTest.Save(labelMeasurements, results);
        }
    }

    internal static class IntervalHitTest
    {
        /// <summary>
        /// The intervals of the panel that reach between the two X positions of the container.
        /// </summary>
        internal static IEnumerable<TimeBarIntervalControlBase> Between(UIElement container, double x1, double x2, UIElement subtree)
        {
            double from = Math.Min(x1, x2);
            double to = Math.Max(x1, x2);
            var panel = subtree as Panel;
            if (panel == null)
            {
                return Enumerable.Empty<TimeBarIntervalControlBase>();
            }

            return panel.Children.OfType<TimeBarIntervalControlBase>().Where(child =>
            {
                double left = child.TranslatePoint(new Point(), container).X;
                return left <= to && from <= left + child.ActualWidth;
            }).ToList();
        }

        /// <summary>
        /// Gives each label its measured width, in order.
        /// </summary>
        internal static void Save(IEnumerable<ILabelMeasurement> labelMeasurements, double[] results)
        {
            int index = 0;
            foreach (var measurement in labelMeasurements)
            {
                if (index >= results.Length)
                {
                    break;
                }

                measurement.RequiredWidth = results[index++];
            }
        }
    }
}
