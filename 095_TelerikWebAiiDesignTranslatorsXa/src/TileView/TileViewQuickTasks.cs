/*
 * Quick tasks that offer one-step verifications of the current value on a tile view item, a tile
 * view or a fluid content control. Each Initialize casts the element to a control type and reads
 * one property. It may decline by returning false, may store the header text used in the wording,
 * and then hands the value to the base Initialize. GetTask later builds a verification from
 * ControlElement and Value with a fixed property name, so Initialize has to succeed first. For the
 * item tasks, that name has to match a case in the matching descriptor's GetValueByProperty.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TileView
{
    #region TileViewItem

    /// <summary>
    /// Declines an item whose MinimizedHeight is exactly 0. An item headed "Docs" with height 120
    /// yields Value 120 and the description "'Docs' minimized height".
    /// </summary>
    public class ItemMinimizedHeightQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Filled only by a successful Initialize; while null, the description formats as "''
        /// minimized height".
        /// </summary>
        private string itemText = null;
        protected override string PropertyDescription
        {
            get { return string.Format("'{0}' minimized height", itemText); }
        }

        public override AutomationDescriptor GetTask()
        {
            // The name "MinimizedHeight" must equal the case in
            // TileViewItemDoublePropertyVerification.GetValueByProperty, or reading the value
            // throws.
            return new TileViewItemDoublePropertyVerification(ControlElement, Value, "MinimizedHeight", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            var item = element.CastAs<IRadTileViewItem>();
            double minimizedHeight = item.MinimizedHeight;

            // check value
            if (minimizedHeight == 0)
                return false;

            // Read only after the zero check passes, so a declined element leaves itemText as it
            // was.
            itemText = item.HeaderText;

            Initialize("radtileviewitem", element, minimizedHeight);

            return true;
        }
    }

    /// <summary>
    /// Same flow as the height task, but for MinimizedWidth. The test is exact double equality, so
    /// a width of 0.5 still yields a task.
    /// </summary>
    public class ItemMinimizedWidthQuickTask : RadControlPropertyQuickTask
    {
        private string itemText = null;
        protected override string PropertyDescription
        {
            get { return string.Format("'{0}' minimized width", itemText); }
        }
        public override AutomationDescriptor GetTask()
        {
            return new TileViewItemDoublePropertyVerification(ControlElement, Value, "MinimizedWidth", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            var item = element.CastAs<IRadTileViewItem>();
            double minimizedWidth = item.MinimizedWidth;

            // check value
            if (minimizedWidth == 0)
                return false;

            itemText = item.HeaderText;

            Initialize("radtileviewitem", element, minimizedWidth);

            return true;
        }
    }

    /// <summary>
    /// Targets a RadFluidContentControl, cast to the class itself rather than an interface.
    /// Initialize returns true for every State value.
    /// </summary>
    public class FluidContentStateQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "state"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new FluidContentPropertyVerification(ControlElement, Value, "State", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            var item = element.CastAs<RadFluidContentControl>();
            var contentControlState = item.State;

            // Uses the "radfluidcontentcontrol" tag rather than a tile view tag.
            Initialize("radfluidcontentcontrol", element, contentControlState);

            return true;
        }
    }

    /// <summary>
    /// Offered only while the item is restored, so the Value handed to the base Initialize is
    /// always true.
    /// </summary>
    public class ItemIsRestoredQuickTask : RadControlIsOrIsNotQuickTask
    {
        private string itemText = null;
        protected override string DescriptionStart
        {
            // Wraps the header text in single quotes, e.g. "'Docs'", and is passed to the
            // verification as its descriptionStart.
            get { return string.Format("'{0}'", itemText); }
        }

        protected override string PropertyDescription
        {
            get { return "restored"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TileViewItemIsOrIsNotVerification(ControlElement, Value, "IsRestored", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            var item = element.CastAs<IRadTileViewItem>();
            var restoreValue = item.IsRestored;

            // check value
            if (!restoreValue)
                return false;

            // Captured after the state check, so only a restored item sets the label text.
            itemText = item.HeaderText;

            Initialize("radtileviewitem", element, restoreValue);

            return true;
        }
    }

    /// <summary>
    /// Offered only while IsMinimized is true; a maximized or restored item returns false and
    /// records nothing.
    /// </summary>
    public class ItemIsMinimizedQuickTask : RadControlIsOrIsNotQuickTask
    {
        private string itemText = null;
        protected override string DescriptionStart
        {
            get { return string.Format("'{0}'", itemText); }
        }

        protected override string PropertyDescription
        {
            get { return "minimized"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "IsMinimized" must match a case in
            // TileViewItemIsOrIsNotVerification.GetValueByProperty.
            return new TileViewItemIsOrIsNotVerification(ControlElement, Value, "IsMinimized", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            var item = element.CastAs<IRadTileViewItem>();
            var minimizedValue = item.IsMinimized;

            // check value
            if (!minimizedValue)
                return false;

            itemText = item.HeaderText;

            Initialize("radtileviewitem", element, minimizedValue);

            return true;
        }
    }

    /// <summary>
    /// Offered only while IsMaximized is true, so Value is always true. The header is quoted into
    /// DescriptionStart as in the other state tasks.
    /// </summary>
    public class ItemIsMaximizedQuickTask : RadControlIsOrIsNotQuickTask
    {
        private string itemText = null;
        protected override string DescriptionStart
        {
            get { return string.Format("'{0}'", itemText); }
        }

        protected override string PropertyDescription
        {
            get { return "maximized"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TileViewItemIsOrIsNotVerification(ControlElement, Value, "IsMaximized", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            var item = element.CastAs<IRadTileViewItem>();
            var maximizedValue = item.IsMaximized;

            // check value
            if (!maximizedValue)
                return false;

            itemText = item.HeaderText;

            Initialize("radtileviewitem", element, maximizedValue);

            return true;
        }
    }

    /// <summary>
    /// Never declines, even for an empty or null header. Value is the header text itself, and the
    /// description carries no item name.
    /// </summary>
    public class ItemHeaderTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "header text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TileViewItemStringPropertyVerification(ControlElement, Value, "HeaderText", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            var item = element.CastAs<IRadTileViewItem>();
            var headerText = item.HeaderText;

            Initialize("radtileviewitem", element, headerText);

            return true;
        }
    }

    /// <summary>
    /// Never declines, so an index of 0 is recorded like any other. An item headed "Docs" at index
    /// 2 yields Value 2 and the description "'Docs' index".
    /// </summary>
    public class ItemIndexQuickTask : RadControlPropertyQuickTask
    {
        private string itemText = null;
        protected override string PropertyDescription
        {
            get { return string.Format("'{0}' index", itemText); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TileViewItemIntegerPropertyVerification(ControlElement, Value, "ItemIndex", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            var item = element.CastAs<IRadTileViewItem>();

            var index = item.ItemIndex;
            itemText = item.HeaderText;

            Initialize("radtileviewitem", element, index);

            return true;
        }
    }

    #endregion

    #region TileView

    /// <summary>
    /// Records IsItemsAnimationEnabled whether it is true or false, unlike the item state tasks,
    /// which decline false. The wording is fixed: "item animation" and "enabled".
    /// </summary>
    public class IsItemAnimationEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string DescriptionStart
        {
            get { return "item animation"; }
        }

        protected override string PropertyDescription
        {
            get { return "enabled"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The property name spells "Items" in the plural, matching the IRadTileView member
            // read in Initialize.
            return new TileViewIsOrIsNotVerification(ControlElement, Value, "IsItemsAnimationEnabled", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            var item = element.CastAs<IRadTileView>();
            var isItemsAnimationEnabled = item.IsItemsAnimationEnabled;

            Initialize("radtileview", element, isItemsAnimationEnabled);

            return true;
        }
    }

    /// <summary>
    /// Records IsItemDraggingEnabled for either value and never declines.
    /// </summary>
    public class IsItemDraggingEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string DescriptionStart
        {
            get { return "item dragging"; }
        }

        protected override string PropertyDescription
        {
            get { return "enabled"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TileViewIsOrIsNotVerification(ControlElement, Value, "IsItemDraggingEnabled", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            var item = element.CastAs<IRadTileView>();
            var isItemDraggingEnabled = item.IsItemDraggingEnabled;

            Initialize("radtileview", element, isItemDraggingEnabled);

            return true;
        }
    }

    /// <summary>
    /// Never declines, so a MinimizedRowHeight of 0 is recorded, unlike the item-level minimized
    /// size tasks.
    /// </summary>
    public class MinimizedRowHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "minimized row height"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TileViewDoublePropertyVerification(ControlElement, Value, "MinimizedRowHeight", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            var item = element.CastAs<IRadTileView>();
            var minimizedRowHeight = item.MinimizedRowHeight;

            Initialize("radtileview", element, minimizedRowHeight);

            return true;
        }
    }

    /// <summary>
    /// Never declines; a MinimizedColumnWidth of 0 still becomes the Value.
    /// </summary>
    public class MinimizedColumnWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "minimized column width"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TileViewDoublePropertyVerification(ControlElement, Value, "MinimizedColumnWidth", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            var item = element.CastAs<IRadTileView>();
            var minimizedColumnWidth = item.MinimizedColumnWidth;

            Initialize("radtileview", element, minimizedColumnWidth);

            return true;
        }
    }

    /// <summary>
    /// Declines when MaxRows equals int.MaxValue; a view with MaxRows 3 yields a task with Value 3.
    /// </summary>
    public class MaxRowsQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "max rows"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TileViewIntegerPropertyVerification(ControlElement, Value, "MaxRows", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            var item = element.CastAs<IRadTileView>();
            var maxRows = item.MaxRows;

            // check value
            if (maxRows == int.MaxValue)
                return false;

            Initialize("radtileview", element, maxRows);

            return true;
        }
    }

    /// <summary>
    /// Mirrors MaxRowsQuickTask: int.MaxValue returns false, and any other value, e.g. 4, becomes
    /// the Value.
    /// </summary>
    public class MaxColumnsQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "max columns"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TileViewIntegerPropertyVerification(ControlElement, Value, "MaxColumns", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            var item = element.CastAs<IRadTileView>();
            var maxColumns = item.MaxColumns;

            // check value
            if (maxColumns == int.MaxValue)
                return false;

            Initialize("radtileview", element, maxColumns);

            return true;
        }
    }

    /// <summary>
    /// Counts the view's item elements when Initialize runs, and an empty view records 0. The
    /// verification receives the dotted path "TileViewItemElements.Count", the same path read here.
    /// </summary>
    public class ItemCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "item count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TileViewIntegerPropertyVerification(ControlElement, Value, "TileViewItemElements.Count", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            var item = element.CastAs<IRadTileView>();
            var itemCount = item.TileViewItemElements.Count;

            Initialize("radtileview", element, itemCount);

            return true;
        }
    }

    #endregion
}
