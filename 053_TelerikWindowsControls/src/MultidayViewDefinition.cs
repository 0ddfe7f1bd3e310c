using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    using System.Linq.Expressions;

    /// <summary>
    /// Represents a base class for <see cref="CustomViewDefinition"/> and
    /// <see cref="DayViewDefinition"/>.
    /// </summary>
    public abstract class MultidayViewDefinition : ViewDefinitionBase
    {
        /// <summary>
        /// Identifies the <see cref="GroupHeaderDateStringFormat"/>  dependency property.
        /// </summary>
        public static readonly DependencyProperty GroupHeaderDateStringFormatProperty =
            DependencyProperty.Register("GroupHeaderDateStringFormat",
                typeof(string),
                typeof(MultidayViewDefinition),
                new FrameworkPropertyMetadata("{0:dd dddd}", new PropertyChangedCallback(OnGroupHeaderDateStringFormatPropertyChanged)));
        
        /// <summary>
        /// Identifies the <see cref="Orientation"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(MultidayViewDefinition),
            new FrameworkPropertyMetadata(Orientation.Vertical, new PropertyChangedCallback(OnOrientationChanged)));

        /// <summary>
        /// Identifies the <see cref="MinorTickLength"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinorTickLengthProperty =
            DependencyProperty.Register("MinorTickLength", typeof(ITickProvider), typeof(MultidayViewDefinition),
            new FrameworkPropertyMetadata(AutomaticTickLengthProvider.MinorProvider, new PropertyChangedCallback(OnMinorTickLengthChanged)));
        
        /// <summary>
        /// Identifies the <see cref="MajorTickLength"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MajorTickLengthProperty =
            DependencyProperty.Register("MajorTickLength", typeof(ITickProvider), typeof(MultidayViewDefinition),
            new FrameworkPropertyMetadata(AutomaticTickLengthProvider.MajorProvider, new PropertyChangedCallback(OnMajorTickLengthChanged)));

        /// <summary>
        /// Identifies the <see cref="TimerulerMinorTickStringFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TimerulerMinorTickStringFormatProperty =
            DependencyProperty.Register(
                "TimerulerMinorTickStringFormat",
                typeof(string),
                typeof(MultidayViewDefinition),
                new FrameworkPropertyMetadata(
                    string.Empty,
                    new PropertyChangedCallback(OnTimerulerMinorTickStringFormatPropertyChanged)));

        /// <summary>
        /// Abstract base for the day and custom views; it only registers the shared properties and
        /// adds no construction logic of its own.
        /// </summary>
        protected MultidayViewDefinition()
            : base()
        {
        }

        /// <summary>
        /// Gets or sets the string used to format the content of the group headers when they are grouped by <see cref="DateTime"/>.
        /// </summary>
        public string GroupHeaderDateStringFormat
        {
            get
            {
                return (string)this.GetValue(MultidayViewDefinition.GroupHeaderDateStringFormatProperty);
            }
            set
            {
                this.SetValue(MultidayViewDefinition.GroupHeaderDateStringFormatProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the orientation in which the content of the RadScheduleView 
        /// expands when new content is added.
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                return (Orientation)this.GetValue(MultidayViewDefinition.OrientationProperty);
            }
            set
            {
                this.SetValue(MultidayViewDefinition.OrientationProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value defining the amount of time (in <see cref="Timeruler.MinorTick"/>),
        /// that an <see cref="Appointment"/> and an empty area in the content presenter of the <see cref="CustomViewDefinition"/> will occupy.
        /// </summary>
        /// <remarks>By default it is automatically calculated based on the length of the <see cref="ViewDefinitionBase.Range"/>
        /// defined on the <see cref="CustomViewDefinition"/>.</remarks>
        public ITickProvider MinorTickLength
        {
            get
            {
                return (ITickProvider)this.GetValue(MultidayViewDefinition.MinorTickLengthProperty);
            }
            set
            {
                this.SetValue(MultidayViewDefinition.MinorTickLengthProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets a value defining the amount of time (in <see cref="Timeruler.MajorTick"/>),
        /// that an <see cref="Appointment"/> and an empty area in the content presenter of the <see cref="CustomViewDefinition"/> will occupy.
        /// </summary>
        /// <remarks>By default it is automatically calculated based on the length of the <see cref="ViewDefinitionBase.Range"/>
        /// defined on the <see cref="CustomViewDefinition"/>.</remarks>
        public ITickProvider MajorTickLength
        {
            get
            {
                return (ITickProvider)this.GetValue(MultidayViewDefinition.MajorTickLengthProperty);
            }
            set
            {
                this.SetValue(MultidayViewDefinition.MajorTickLengthProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the string used to format the content of the minor ticks(displayed when <see cref="Timeruler.TimerulerFormat"/>
        /// is set to <see cref="TimerulerFormat.LargeTicksFirst"/>).
        /// </summary>
        /// <remarks>
        /// The content of the minor ticks is also influenced by the <see cref="MinorTickLength"/> property.
        /// </remarks>
        public string TimerulerMinorTickStringFormat
        {
            get
            {
                return (string)this.GetValue(MultidayViewDefinition.TimerulerMinorTickStringFormatProperty);
            }

            set
            {
                this.SetValue(MultidayViewDefinition.TimerulerMinorTickStringFormatProperty, value);
            }
        }

        protected override DateGroupDescription DateGroupDescription
        {
            get 
            { 
                return this.dateGroupDescription;
            }
        }

        /// <summary>
        /// Each instance owns its own date group description, returned by the DateGroupDescription
        /// override, so instances never share grouping state.
        /// </summary>
        DateGroupDescription dateGroupDescription = new DateGroupDescription();

        /// <summary>
        /// Gets the orientation in which the content of the RadScheduleView 
        /// expands when new content is added.
        /// </summary>
        public override Orientation GetOrientation()
        {
            // Returns the dependency property value, so the per-type default in a subclass's
            // metadata applies.
            return this.Orientation;
        }
                
        /// <summary>
        /// Tick text is built per tick; only the minor case is specialised here.
        /// </summary>
        internal override string FormatTimerulerTickContent(
            System.IFormatProvider formatInfo, TickData tick)
        {
            switch(tick.Type)
            {
                case TickType.Minor:
                    // Minor ticks go through the tick provider, so the same
                    // TimerulerMinorTickStringFormat can render differently depending on the tick
                    // length. Major ticks keep the base formatting. The provider comes from
                    // GetMinorTickLength so a null property value still formats.
                    return this.GetMinorTickLength().GetFormatString(formatInfo, this.TimerulerMinorTickStringFormat, tick.DateTime);
                default:
                    return base.FormatTimerulerTickContent(formatInfo, tick);
            }
        }

        /// <summary>
        /// Gets the amount of time (in <see cref="Timeruler.MinorTick"/>),
        /// that an <see cref="Appointment"/> and an empty area in the content presenter of the <see cref="MultidayViewDefinition"/> will occupy.
        /// </summary>
        /// <remarks>By default it is automatically calculated based on the length of the <see cref="ViewDefinitionBase.Range"/>
        /// defined on the <see cref="MultidayViewDefinition"/>.</remarks>
        protected internal override ITickProvider GetMinorTickLength()
        {
            // A null MinorTickLength, set explicitly or through a binding, falls back to the
            // automatic minor provider, so tick formatting and layout always get a provider.
            return MinorTickLength ?? AutomaticTickLengthProvider.MinorProvider;
        }
        
        /// <summary>
        /// Gets the amount of time (in <see cref="Timeruler.MajorTick"/>),
        /// that an <see cref="Appointment"/> and an empty area in the content presenter of the <see cref="MultidayViewDefinition"/> will occupy.
        /// </summary>
        /// <remarks>By default it is automatically calculated based on the length of the <see cref="ViewDefinitionBase.Range"/>
        /// defined on the <see cref="MultidayViewDefinition"/>.</remarks>
        protected internal override ITickProvider GetMajorTickLength()
        {
            // Same fallback as the minor length: a null MajorTickLength resolves to the automatic
            // major provider rather than reaching callers as null.
            return MajorTickLength ?? AutomaticTickLengthProvider.MajorProvider;
        }

        /// <summary>
        /// Gets the content of the individual group header.
        /// </summary>
        protected internal override string FormatGroupHeaderName(System.IFormatProvider formatInfo, object groupName)
        {
            if (groupName is DateTime)
            {
                // Only DateTime group names use GroupHeaderDateStringFormat; the name is argument
                // {0}, so with the default "{0:dd dddd}" a date shows as a two-digit day followed
                // by the weekday name. A format that refers to {1} or higher throws
                // FormatException here.
                return string.Format(formatInfo, this.GroupHeaderDateStringFormat, groupName);
            }

            // Resource and other non-date group names keep the base formatting.
            return base.FormatGroupHeaderName(formatInfo, groupName);
        }

        private static void OnOrientationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MultidayViewDefinition viewDefinition = d as MultidayViewDefinition;
            if (viewDefinition != null)
            {
                // Each callback re-raises the dependency property change as a named property
                // change so listeners of the view definition, not just WPF bindings, see it. The
                // type check skips unrelated objects passed to the callback.
                viewDefinition.OnPropertyChanged(() => viewDefinition.Orientation);
            }
        }
        
        private static void OnMajorTickLengthChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MultidayViewDefinition viewDefinition = d as MultidayViewDefinition;
            if (viewDefinition != null)
            {
                viewDefinition.OnPropertyChanged(() => viewDefinition.MajorTickLength);
            }
        }

        private static void OnMinorTickLengthChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MultidayViewDefinition viewDefinition = d as MultidayViewDefinition;
            if (viewDefinition != null)
            {
                viewDefinition.OnPropertyChanged(() => viewDefinition.MinorTickLength);
            }
        }

        private static void OnGroupHeaderDateStringFormatPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MultidayViewDefinition view = d as MultidayViewDefinition;

            if (view != null)
            {
                view.OnPropertyChanged(() => view.GroupHeaderDateStringFormat);
            }
        }

        private static void OnTimerulerMinorTickStringFormatPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MultidayViewDefinition view = d as MultidayViewDefinition;

            if (view != null)
            {
                view.OnPropertyChanged(() => view.TimerulerMinorTickStringFormat);
            }
        }
    }
}
