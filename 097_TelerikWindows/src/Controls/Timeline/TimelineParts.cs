using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telerik.Windows.Controls.Timeline;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A headered items control whose items can be shown or hidden.
    /// </summary>
    public class ExpandableHeaderedItemsControl : HeaderedItemsControl
    {
    }

    /// <summary>
    /// The items control that holds expandable headered items.
    /// </summary>
    public class ExpandableHeaderedItemsContainer : ItemsControl
    {
    }

    /// <summary>
    /// A timeline: a time bar whose items can be selected by click, or by dragging a region over them.
    /// </summary>
    public class RadTimeline : TimeBarBase
    {
        private readonly List<TimelineDataItem> selection = new List<TimelineDataItem>();

        /// <summary>
        /// The items selected now.
        /// </summary>
        public IEnumerable<TimelineDataItem> SelectedTimelineItems
        {
            get { return this.selection.Where(item => item.IsSelected).ToList(); }
        }

        /// <summary>
        /// Selects the item of the clicked element; with the shortcut key the others stay selected and the item toggles.
        /// </summary>
        internal void ChangeSelection(FrameworkElement selectedElement)
        {
            bool add = KeyboardModifiers.IsShortcutKeyDown;
            var item = selectedElement == null ? null : selectedElement.DataContext as TimelineDataItem;
            if (!add)
            {
                this.ClearSelection(item);
            }

            if (item != null)
            {
                item.IsSelected = !add || !item.IsSelected;
                this.Remember(item);
            }
        }

        /// <summary>
        /// Selects the items of the elements under a dragged region; with the shortcut key the others stay selected.
        /// </summary>
        internal void ChangeExtendedSelection(FrameworkElement[] selectedElements)
        {
            if (!KeyboardModifiers.IsShortcutKeyDown)
            {
                this.ClearSelection(null);
            }

            foreach (var item in selectedElements.Select(element => element.DataContext).OfType<TimelineDataItem>())
            {
                item.IsSelected = true;
                this.Remember(item);
            }
        }

        private void ClearSelection(TimelineDataItem except)
        {
            foreach (var item in this.selection.Where(item => item != except))
            {
                item.IsSelected = false;
            }

            this.selection.RemoveAll(item => !item.IsSelected);
        }

        private void Remember(TimelineDataItem item)
        {
            if (!this.selection.Contains(item))
            {
                this.selection.Add(item);
            }
        }
    }
}

namespace Telerik.Windows.Controls.Timeline
{
    /// <summary>
    /// The control of one timeline item.
    /// </summary>
    public class TimelineItemControlBase : Control
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(TimelineItemControlBase), new PropertyMetadata(false));

        public bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { this.SetValue(IsSelectedProperty, value); }
        }
    }

    /// <summary>
    /// The rectangle drawn while dragging a selection, from where the drag began to where it is now.
    /// </summary>
    public class SelectionRegion : Control
    {
        public static readonly DependencyProperty OriginPointProperty =
            DependencyProperty.Register("OriginPoint", typeof(Point), typeof(SelectionRegion), new PropertyMetadata(default(Point)));

        public static readonly DependencyProperty CurrentPointProperty =
            DependencyProperty.Register("CurrentPoint", typeof(Point), typeof(SelectionRegion), new PropertyMetadata(default(Point)));

        public Point OriginPoint
        {
            get { return (Point)this.GetValue(OriginPointProperty); }
            set { this.SetValue(OriginPointProperty, value); }
        }

        public Point CurrentPoint
        {
            get { return (Point)this.GetValue(CurrentPointProperty); }
            set { this.SetValue(CurrentPointProperty, value); }
        }
    }

    /// <summary>
    /// A group of timeline items shown together.
    /// </summary>
    public class TimelineGroupData
    {
    }

    /// <summary>
    /// The panel that stacks a timeline's item groups, scrolled vertically by its scroll bar.
    /// </summary>
    public class TimelineItemGroupsPanel : StackPanel
    {
        internal TimelineScrollBar VerticalScrollBar { get; set; }
    }
}

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// The automation peer of a timeline's item container, a list of item groups.
    /// </summary>
    public class TimelineItemContainerAutomationPeer : ItemsControlAutomationPeer
    {
        public TimelineItemContainerAutomationPeer(TimelineItemContainer owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "TimelineItemContainer";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.List;
        }

        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            return new ItemControlAutomationPeer(item, this);
        }
    }

    /// <summary>
    /// The automation peer of a group of timeline items.
    /// </summary>
    public class TimelineItemGroupControlAutomationPeer : ItemsControlAutomationPeer
    {
        public TimelineItemGroupControlAutomationPeer(TimelineItemGroupControl owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "TimelineItemGroupControl";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Group;
        }

        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            return new ItemControlAutomationPeer(item, this);
        }
    }
}
