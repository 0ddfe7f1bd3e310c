using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq.Expressions;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a ViewDefinition used in a RadScheduleView control, which is displayed as 
    /// a column/row layout view. This ViewDefinition is suitable when the content is 
    /// grouped by some custom criteria. 
    /// </summary>
    /// <remarks>If custom grouping is applied a GroupHeader is shown above the content 
    /// for every group.</remarks>
    public class CustomViewDefinition : MultidayViewDefinition
    {
        private ObservableCollection<GroupDescription> groupDescriptions;
        
        /// <summary>
        /// Identifies the <see cref="CurrentVisibleRangeFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CurrentVisibleRangeFormatProperty =
            DependencyProperty.Register("CurrentVisibleRangeFormat", typeof(string), typeof(CustomViewDefinition), 
            new FrameworkPropertyMetadata("{0:d} - {1:d}", new PropertyChangedCallback(OnCurrentVisibleRangeFormatChanged)));

        static CustomViewDefinition()
        {
            // The custom view defaults to horizontal layout while the base registration defaults
            // to vertical; overriding metadata changes only the default for this type.
            OrientationProperty.OverrideMetadata(typeof(CustomViewDefinition),
                new FrameworkPropertyMetadata(Orientation.Horizontal));
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomViewDefinition"/> class.
        /// </summary>
        public CustomViewDefinition()
            : base()
        {
            // The collection is created once and never replaced, so the CollectionChanged handler
            // attached next stays valid for the instance's lifetime.
            this.groupDescriptions = new ObservableCollection<GroupDescription>();
            this.groupDescriptions.CollectionChanged += OnGroupByCollectionChanged;
            // Setting the value locally as well means it takes precedence over styles, not just
            // over the default.
            this.Orientation = Orientation.Horizontal;
        }

        /// <summary>
        /// Gets the collection of <see cref="GroupDescription"/> 
        /// objects that describe how the items in the CustomViewDefinition should be grouped.
        /// </summary>
        public ObservableCollection<GroupDescription> GroupDescriptions
        {
            get
            {
                return this.groupDescriptions;
            }
        }
        

        /// <summary>
        /// Gets or sets the string used to format the visible range text of the RadScheduleView control when using this <see cref="CustomViewDefinition"/>.
        /// A visible range text for the RadScheduleView control is the title displayed at the top of the control.
        /// </summary>
        /// <remarks>
        /// The currently visible date can also be used. The place holder for 
        /// the currently visible date in the format string is {2}.
        /// </remarks>
        public string CurrentVisibleRangeFormat
        {
            get
            {
                return (string)this.GetValue(CustomViewDefinition.CurrentVisibleRangeFormatProperty);
            }

            set
            {
                this.SetValue(CustomViewDefinition.CurrentVisibleRangeFormatProperty, value);
            }
        }

        /// <summary>
        /// Gets the <see cref="DateGroupDescription"/> of this <see cref="CustomViewDefinition"/>.
        /// </summary>
        protected override DateGroupDescription DateGroupDescription
        {
            get
            {
                // Returning null means this view adds no implicit date grouping; grouping comes
                // only from GroupDescriptions.
                return null;
            }
        }

        /// <summary>
        /// Gets the content of the formatted visible range text.
        /// </summary>
        protected internal override string FormatVisibleRangeText(System.IFormatProvider formatInfo, DateTime rangeStart, DateTime rangeEnd, DateTime currentDate)
        {
            // Arguments are {0} range start, {1} range end and {2} the current date; the default
            // "{0:d} - {1:d}" shows both range ends as short dates.
            return string.Format(formatInfo, this.CurrentVisibleRangeFormat, rangeStart, rangeEnd, currentDate);
        }

        protected override IEnumerable<GroupDescription> GetGroupDescriptions()
        {
            return groupDescriptions;
        }

        protected override Freezable CreateInstanceCore()
        {
            // Freezable cloning needs a new instance of this exact type; returning the base type
            // would lose the custom grouping behaviour.
            return new CustomViewDefinition();
        }

        private static void OnCurrentVisibleRangeFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CustomViewDefinition viewDefinition = d as CustomViewDefinition;
            if (viewDefinition != null)
            {
                viewDefinition.OnPropertyChanged(() => viewDefinition.CurrentVisibleRangeFormat);
            }
        }

        private void OnGroupByCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove or reset of a group description is reported as a change of the whole
            // GroupDescriptions property so the layout regroups.
            this.OnPropertyChanged(() => this.GroupDescriptions);
        }
    }
}
