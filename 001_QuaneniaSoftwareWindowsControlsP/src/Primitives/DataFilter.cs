using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
    /// <summary>
    /// Represents a base class for all <see cref="DataFilter"/> implementations.
    /// </summary>
    public abstract class DataFilter : FrameworkElement, IDataFilter, QuaneniaSoftware.Windows.ILogicalParent
    {
        #region Static Members

        /// <summary>
        /// Identifies the <see cref="FilterChanged"/> routed event.
        /// </summary>
        public static readonly RoutedEvent FilterChangedEvent;

        #endregion

        #region Instance Members

        /// <summary>
        /// Occurs when a <see cref="DataFilter"/> has changed and it should be reapplied.
        /// </summary>
        [Description("Occurs when a DataFilter has changed and it should be reapplied.")]
        public event EventHandler<RoutedEventArgs> FilterChanged
        {
            add { this.AddHandler(DataFilter.FilterChangedEvent, value); }
            remove { this.RemoveHandler(DataFilter.FilterChangedEvent, value); }
        }

        /// <summary>
        /// Filters the specified <see cref="IDataAccessor"/> object and returns a value indicating whether it should be displayed.
        /// </summary>
        /// <param name="dataAccessor">The <see cref="IDataAccessor"/> to process.</param>
        /// <returns>
        /// <c>true</c> if the <see cref="IDataAccessor"/> should be displayed; otherwise, <c>false</c>.
        /// </returns>
        public abstract bool Filter(IDataAccessor dataAccessor);

        #endregion

        #region ILogicalParent Implementation

        void QuaneniaSoftware.Windows.ILogicalParent.AddLogicalChild(object child)
        {
            this.AddLogicalChild(child);
        }

        void QuaneniaSoftware.Windows.ILogicalParent.RemoveLogicalChild(object child)
        {
            this.RemoveLogicalChild(child);
        }

        #endregion

        #region Static Constructor

        /// <summary>
        /// Called when the control type is initialized.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static DataFilter()
        {
            DataFilter.FilterChangedEvent = EventManager.RegisterRoutedEvent("FilterChanged", RoutingStrategy.Bubble, typeof(EventHandler<RoutedEventArgs>), typeof(DataFilter));
            DataFilter.IsEnabledProperty.OverrideMetadata(typeof(DataFilter), new FrameworkPropertyMetadata(true, DataFilter.OnEffectingPropertyChanged));
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Gets a value indicating whether the parent <see cref="DataFilter"/>, if any, suppresses the <see cref="FilterChanged"/> event.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the parent suppresses the <see cref="FilterChanged"/> event; otherwise, <c>false</c>.
        /// </value>
        private bool IsParentFilterChangedEventSuppressed
        {
            get
            {
                DataFilter parentFilter = this.Parent as DataFilter;
                if (parentFilter != null)
                    return parentFilter.IsFilterChangedEventSuppressed;

                return false;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Occurs when a property value is changed.
        /// </summary>
        /// <param name="d">The dependency object whose property has changed.</param>
        /// <param name="e">A <see cref="DependencyPropertyChangedEventArgs"/> containing information about the event.</param>
        private static void OnEffectingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataFilter filter = (DataFilter)d;
            if (!filter.IsParentFilterChangedEventSuppressed)
                filter.OnFilterChanged(true);
        }

        #endregion

        #region Event Methods

        /// <summary>
        /// Called when the <see cref="FilterChanged"/> event is raised.
        /// </summary>
        protected void OnFilterChanged()
        {
            this.OnFilterChanged(false);
        }
        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets a value indicating whether the <see cref="FilterChanged"/> event should be suppressed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the <see cref="FilterChanged"/> event should be suppressed; otherwise, <c>false</c>.
        /// </value>
        protected virtual bool IsFilterChangedEventSuppressed
        {
            get
            {
                if (!this.IsEnabled)
                    return true;

                return this.IsParentFilterChangedEventSuppressed;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Called when the <see cref="FilterChanged"/> event is raised.
        /// </summary>
        /// <param name="force">Indicates whether the event should be forced, even if it could indicate the <see cref="IsFilterChangedEventSuppressed"/> property.</param>
        protected virtual void OnFilterChanged(bool force)
        {
            if ((!force) && (this.IsFilterChangedEventSuppressed))
                return;

            this.RaiseEvent(new RoutedEventArgs(DataFilter.FilterChangedEvent, this));
        }

        #endregion
    }
}
