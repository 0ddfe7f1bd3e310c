/*
 * An items host that wraps each timeline item in a container with tooltip bindings and marks that
 * container with an internal attached flag. TimelineItemContainer's hit-testing uses the flag to
 * recognise item controls. The flag is set when a container is prepared and reset when it is
 * cleared, so a cleared container no longer counts as an item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telerik.Windows.Automation.Peers;

namespace Telerik.Windows.Controls.Timeline
{
    /// <summary>
    /// Represents an items host for timeline items.
    /// </summary>
    public class TimelineItemGroupControl : ExpandableHeaderedItemsControl
    {
        /// <summary>
        /// Identifies the DataGroupsProperty property.
        /// </summary>
        public static readonly DependencyProperty DataGroupsProperty = DependencyPropertyExtensions.Register(nameof(DataGroups), typeof(IEnumerable<TimelineGroupData>), typeof(TimelineItemGroupControl), new PropertyMetadata());
        /// <summary>
        /// Internal attached flag with a default of false; true marks an element as a prepared item
        /// container.
        /// </summary>
        internal static readonly DependencyProperty IsTimelineItemControlProperty = DependencyProperty.RegisterAttached("IsTimelineItemControl", typeof(bool), typeof(TimelineItemGroupControl), new PropertyMetadata(false));

        /// <summary>
        /// Initializes a new instance of the <see cref="TimelineItemGroupControl"/> class.
        /// </summary>
        public TimelineItemGroupControl()
        {
        }

        static TimelineItemGroupControl()
        {
            // Points the default style lookup at this type, so it resolves its own style instead
            // of the base control's.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(TimelineItemGroupControl),
                new FrameworkPropertyMetadata(typeof(TimelineItemGroupControl)));
        }

        /// <summary>
        /// Gets or sets the grouped data of an TimelineItemGroupControl.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IEnumerable<TimelineGroupData> DataGroups
        {
            get
            {
                return (IEnumerable<TimelineGroupData>)this.GetValue(TimelineItemGroupControl.DataGroupsProperty);
            }
            set
            {
                this.SetValue(TimelineItemGroupControl.DataGroupsProperty, value);
            }
        }

        /// <summary>
        /// Reads the flag from any dependency object; an element that was never prepared returns
        /// the default of false.
        /// </summary>
        internal static bool GetIsTimelineItemControl(DependencyObject obj)
        {
            return (bool)obj.GetValue(TimelineItemGroupControl.IsTimelineItemControlProperty);
        }

        internal static void SetIsTimelineItemControl(DependencyObject obj, bool value)
        {
            obj.SetValue(TimelineItemGroupControl.IsTimelineItemControlProperty, value);
        }

        /// <summary>
        /// Overrides the E:System.Windows.FrameworkElement.Initialized event.
        /// </summary>
        /// <param name="e">A<see cref="T:System.Windows.RoutedEventArgs"/> that contains event data.This event data reports details about the Initialized event.</param>
        [Description("Raises the E:System.Windows.FrameworkElement.Initialized event. This method is invoked whenever P:System.Windows.FrameworkElement.IsInitialized is set to true internally.")]
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            StyleManager.SetDefaultStyleKey(this, typeof(TimelineItemGroupControl));
        }

        /// <summary>
        /// Override of <see cref="Control.OnCreateAutomationPeer"/>.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Off gives no peer, Basic gives the base peer, and any other mode gives the
            // group-specific peer.
            switch (AutomationManager.AutomationMode)
            {
                case Automation.Peers.AutomationMode.Off:
                    return null;
                case Automation.Peers.AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new TimelineItemGroupControlAutomationPeer(this);
            }
        }

        /// <summary>
        /// Prepares the element to display the specified item.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="item">The item.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "item")]
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var frameworkElement = element as FrameworkElement;
            RadToolTipService.SetBetweenShowDelay(frameworkElement, 0);
            // These bindings have no explicit source, so ToolTip, ToolTipTemplate and
            // ToolTipAvailable are resolved against the container's data context.
            frameworkElement.SetBinding(RadToolTipService.ToolTipContentProperty, new System.Windows.Data.Binding("ToolTip"));
            frameworkElement.SetBinding(RadToolTipService.ToolTipContentTemplateProperty, new System.Windows.Data.Binding("ToolTipTemplate"));
            frameworkElement.SetBinding(RadToolTipService.IsEnabledProperty, new System.Windows.Data.Binding("ToolTipAvailable"));
            // Flagging the container makes GetSelectedChildren and GetSelectedChild in
            // TimelineItemContainer accept it as a hit.
            SetIsTimelineItemControl(frameworkElement, true);
        }

        /// <summary>
        /// Undoes the effects of the <see cref="M:System.Windows.Controls.ItemsControl.PrepareContainerForItemOverride(System.Windows.DependencyObject,System.Object)"/> method.
        /// </summary>
        /// <param name="element">The container element.</param>
        /// <param name="item">The item.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "item")]
        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            base.ClearContainerForItemOverride(element, item);
            // Reset so that a cleared container is no longer picked up by selection hit-testing.
            SetIsTimelineItemControl(element, false);
        }
    }
}
