using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.LayoutControl;
using Telerik.Windows.Controls.LayoutControl.Serialization;
using Telerik.Windows.DragDrop;
using System.Windows.Threading;
using DragEventArgs = System.Windows.DragEventArgs;
using DragEventHandler = System.Windows.DragEventHandler;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// LayoutControl is control for aranging child objects using panels like: HorizontalStackPanel, VerticalStackPanel, GridPanel.
    /// It extends the functionaly with context menu, drag and drop support.
    /// </summary>
    [LicenseProvider(typeof(Telerik.Licensing.TelerikLicenseProvider))]
    [TelerikToolboxCategory("Containers")]
    public class RadLayoutControl : LayoutControlGroupBase, IThemable
    {
        #region Constants
        /// <summary>
        /// Fraction of an element's size used for edge drop indicators and for the start of the
        /// central drop zone; with width 300, the edge indicators share 99 pixels and the centre
        /// zone begins 99 pixels in.
        /// </summary>
        private const double DropIndicatorSizePercent = 0.33;
        /// <summary>
        /// Tolerance in pixels when GetNearbyGroups decides whether an enclosing group's edge lines
        /// up with the hovered element's edge; edges within 5 pixels of each other count as
        /// aligned.
        /// </summary>
        private const double CloseGroupOffset = 5;
        #endregion
        #region Dependency properties

        /// <summary>
        /// DependencyProperty for the serialization identifier  for the object.
        /// </summary>
        public static readonly DependencyProperty SerializationIdProperty =
            DependencyProperty.RegisterAttached("SerializationId",
                                                typeof(string),
                                                typeof(RadLayoutControl),
                                                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the IsInEditMode DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.Register("IsInEditMode",
                                        typeof(bool),
                                        typeof(RadLayoutControl),
                                        new PropertyMetadata(false, IsInEditModeChanged));

        /// <summary>
        /// Identifies the SelectedItem DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem",
                                        typeof(object),
                                        typeof(RadLayoutControl),
                                        new PropertyMetadata(SelectedItemChanged));

        /// <summary>
        /// Identifies the AdditionalCanvasItems DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty AdditionalCanvasItemsProperty =
            DependencyProperty.Register("AdditionalCanvasItems",
                                        typeof(FreezableCollection<FrameworkElement>),
                                        typeof(RadLayoutControl),
                                        new PropertyMetadata(null));

        #endregion

        #region Events

        /// <summary>
        /// RoutedEvent holding the ChildContainerPrepared handlers collection.
        /// </summary>
        internal static readonly RoutedEvent ChildContainerPreparedEvent =
            EventManager.RegisterRoutedEvent("ChildContainerPrepared",
                                             RoutingStrategy.Bubble,
                                             typeof(RoutedEventHandler),
                                             typeof(RadLayoutControl));

        /// <summary>
        /// RoutedEvent holding the SelectedItemPropertyChanged handlers collection.
        /// </summary>
        internal static readonly RoutedEvent SelectedItemPropertyChangedEvent =
            EventManager.RegisterRoutedEvent("SelectedItemPropertyChanged",
                                             RoutingStrategy.Bubble,
                                             typeof(RoutedEventHandler),
                                             typeof(RadLayoutControl));

        /// <summary>
        /// Occurs after the selection has changed.
        /// </summary>
        public event EventHandler<LayoutControlSelectionChangedEventArgs> SelectionChanged;
        #endregion

        #region Fields

        /// <summary>
        /// Pool of drop indicators reused by index across drag-over passes;
        /// GetOrCreateDropIndicator grows it and CollapseUnusedDropIndicators hides the tail
        /// instead of removing entries.
        /// </summary>
        private List<LayoutControlDropIndicator> dropIndicators;
        /// <summary>
        /// Non-null only while this control handles a drag; set in OnDragInitialized or OnDragEnter
        /// and cleared in OnDrop or the drag-drop-completed handler.
        /// </summary>
        private LayoutDragDropInfo dragDropInfo;
        /// <summary>
        /// Overlay canvas from the template that receives mouse input in edit mode and holds every
        /// indicator; when the template lacks it, none of the overlay wiring happens.
        /// </summary>
        private Canvas editAdorner;
        private LayoutControlSelectionIndicator resizerControl;
        /// <summary>
        /// Template part that is hit-tested to find the element under the mouse, so lookups ignore
        /// the overlay's own children.
        /// </summary>
        private UIElement renderSurface;

        /// <summary>
        /// Recomputed in UpdateContextItem and read by the command CanExecute handlers and by
        /// DeleteSelectedItem and SelectParentItem.
        /// </summary>
        private bool canDeleteSelectedItem;
        private bool canSelectParentItem;

        /// <summary>
        /// Each flag marks a pending dispatcher post, so repeated requests made before it runs
        /// collapse into one update.
        /// </summary>
        private bool isUpdatePositionsScheduled;
        private bool isUpdateContextItemScheduled;

        private LayoutControlMouseOverIndicator mouseOverIndicator;
        private FrameworkElement hoveredItem;
        /// <summary>
        /// Cached visual container of SelectedItem, filled lazily by EnsureSelectedItemContainer
        /// and reset whenever the selection or the tree changes.
        /// </summary>
        private FrameworkElement selectedItemContainer;

        /// <summary>
        /// Kept collapsed in the overlay; OnDragInitialized copies its Style onto each new drag
        /// visual.
        /// </summary>
        private LayoutControlDragVisual dragVisualProxy;

        /// <summary>
        /// Allowed actions left in the SelectionChanged args by handlers for the current selection;
        /// OnDragInitialized cancels a drag unless they include Drag.
        /// </summary>
        private LayoutControlAllowedActions selectedItemAllowedActions;
        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether a drag operation is in progress.
        /// </summary>
        internal bool IsDragDropInProgress
        {
            get
            {
                // True from the start of a drag, or its entry from outside, until the drop or
                // completion handler clears the state.
                return this.dragDropInfo != null;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the RadLayoutControl is in edit mode.
        /// </summary>
        public bool IsInEditMode
        {
            get
            {
                return (bool)this.GetValue(IsInEditModeProperty);
            }
            set
            {
                this.SetValue(IsInEditModeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected item of this LayoutControl instance.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                return this.GetValue(SelectedItemProperty);
            }
            set
            {
                this.SetValue(SelectedItemProperty, value);
            }
        }

        /// <summary>
        /// Gets a collection containing additional items to be appended to the edit adorner.
        /// </summary>
        public FreezableCollection<FrameworkElement> AdditionalCanvasItems
        {
            get
            {
                return (FreezableCollection<FrameworkElement>)GetValue(AdditionalCanvasItemsProperty);
            }
        }

        internal LayoutControlSelectionIndicator ResizerControl
        {
            get
            {
                return this.resizerControl;
            }
        }

        internal LayoutControlAllowedActions SelectedItemAllowedActions
        {
            get
            {
                return this.selectedItemAllowedActions;
            }
        }

        private FrameworkElement HoveredItem
        {
            get
            {
                return this.hoveredItem;
            }
            set
            {
                // Only a real change repositions the hover frame, so moving the mouse within one
                // element does not redo the work on every move.
                if (this.hoveredItem != value)
                {
                    this.hoveredItem = value;
                    this.OnHoveredItemChanged();
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the LayoutControl class.
        /// </summary>
        public RadLayoutControl()
        {
            TelerikLicense.Verify(this);
            // Drag handlers sit on the control itself, so drags that start inside its content and
            // drags entering from outside both reach them.
            DragDropManager.AddDragInitializeHandler(this, new DragInitializeEventHandler(this.OnDragInitialized));
            DragDropManager.AddDragOverHandler(this, new DragEventHandler(this.OnDragOver));
            DragDropManager.AddDragLeaveHandler(this, new DragEventHandler(this.OnDragLeft));
            DragDropManager.AddDragEnterHandler(this, new DragEventHandler(this.OnDragEnter));
            DragDropManager.AddDropHandler(this, new DragEventHandler(this.OnDrop));
            DragDropManager.AddDragDropCompletedHandler(this, new DragDropCompletedEventHandler(this.OnDragDropCompletedHandler));
            // Each instance gets its own collection; its change notifications keep the overlay in
            // step with items added after the template was applied.
            var customItems = new FreezableCollection<FrameworkElement>();
            this.SetValue(AdditionalCanvasItemsProperty, customItems);

            ((INotifyCollectionChanged)customItems).CollectionChanged += this.RadLayoutControl_CollectionChanged;

            this.dropIndicators = new List<LayoutControlDropIndicator>();

            this.SizeChanged += this.OnSizeChanged;
            // Panel arrangement and container preparation bubble up to here and trigger overlay
            // refreshes; the handlers mark these events handled.
            this.AddHandler(LayoutControlPanel.ArrangedEvent, new RoutedEventHandler(this.LayoutControlPanelArranged));
            this.AddHandler(ChildContainerPreparedEvent, new RoutedEventHandler(this.LayoutControlPanelVisualChildChanged));
            this.AddHandler(LayoutControlManipulationPane.ContextItemAlignmentChangedEvent, new RoutedEventHandler(this.ManipulationPane_ContextItemAlignmentChanged));

            // The selection indicator, hover frame and drag proxy are created once here and moved
            // into each new overlay in OnApplyTemplate.
            this.resizerControl = new LayoutControlSelectionIndicator(this);
            this.resizerControl.IsResizingChanged += this.ResizerControl_IsResizingChanged;
            this.mouseOverIndicator = new LayoutControlMouseOverIndicator();
            // Not hit-test visible, like the pooled drop indicators, so it never takes mouse input
            // itself.
            this.mouseOverIndicator.IsHitTestVisible = false;
            this.mouseOverIndicator.Visibility = Visibility.Collapsed;

            this.dragVisualProxy = new LayoutControlDragVisual();
            this.dragVisualProxy.Visibility = Visibility.Collapsed;
        }

        static RadLayoutControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadLayoutControl),
                new FrameworkPropertyMetadata(typeof(RadLayoutControl)));

            // Registered per class, so the Delete and SelectParent commands route to any instance
            // and are enabled only by its cached flags.
            CommandManager.RegisterClassCommandBinding(
                typeof(RadLayoutControl), 
                new CommandBinding(
                    LayoutControlCommands.DeleteSelectedItem,
                    ExecutedDeleteSelectedItemCommand,
                    CanExecuteDeleteSelectedItemCommand));

            CommandManager.RegisterClassCommandBinding(
                typeof(RadLayoutControl), 
                new CommandBinding(
                    LayoutControlCommands.SelectParentItem, 
                    ExecutedSelectParentItemCommand,
                    CanExecuteSelectParentItemCommand));
        }

        #endregion

        #region Methods

        #region Protected methods

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code
        /// or internal processes (such as a rebuilding layout pass) call <see
        /// cref="M:System.Windows.Controls.Control.ApplyTemplate" />. In simplest
        /// terms, this means the method is called just before a UI element
        /// displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Handlers and shared children leave the previous overlay first; a WPF visual can have
            // only one parent, so re-adding them to the new canvas would fail otherwise.
            if (this.editAdorner != null)
            {
                this.editAdorner.MouseLeave -= this.EditAdorner_MouseLeave;
                this.editAdorner.MouseMove -= this.EditAdorner_MouseMove;
                this.editAdorner.MouseLeftButtonDown -= this.EditAdorner_MouseLeftButtonDown;
                this.editAdorner.Children.Remove(this.resizerControl);
                this.editAdorner.Children.Remove(this.mouseOverIndicator);
                this.editAdorner.Children.Remove(this.dragVisualProxy);

                foreach (var item in this.AdditionalCanvasItems)
                {
                    this.editAdorner.Children.Remove(item);
                }
            }

            if (this.resizerControl != null)
            {
                this.resizerControl.Dispose();
            }

            // Pooled indicators are dropped from the list; new ones are created on demand inside
            // the new overlay.
            this.dropIndicators.Clear();

            this.editAdorner = this.GetTemplateChild("PART_EditAdorner") as Canvas;
            this.renderSurface = this.GetTemplateChild("PART_RenderSurface") as UIElement;

            // The render surface takes its theme from this control.
            StyleManager.SetThemeFromParent(this.renderSurface, this);

            if (this.editAdorner != null)
            {
                this.editAdorner.MouseLeave += this.EditAdorner_MouseLeave;
                this.editAdorner.MouseMove += this.EditAdorner_MouseMove;
                this.editAdorner.MouseLeftButtonDown += this.EditAdorner_MouseLeftButtonDown;
                this.editAdorner.Children.Add(this.resizerControl);
                // A refresh is posted so the selection indicator picks up the current selection
                // inside the new overlay.
                this.ScheduleUpdateContextItem();

                this.editAdorner.Children.Add(this.mouseOverIndicator);
                this.editAdorner.Children.Add(this.dragVisualProxy);

                foreach (var item in this.AdditionalCanvasItems)
                {
                    this.editAdorner.Children.Add(item);
                }
            }
        }

        /// <summary>
        /// Deserializes the RadLayoutControl, restoring its state and children from the provided <see cref="Telerik.Windows.Controls.LayoutControl.Serialization.SerializationInfo"/>.
        /// </summary>
        /// <param name="info">The <see cref="Telerik.Windows.Controls.LayoutControl.Serialization.SerializationInfo"/> used to deserialize the RadLayoutControl.</param>
        public override void Deserialize(SerializationInfo info)
        {
            base.Deserialize(info);

            bool isInEditMode;
            // The stored value goes through ToString and bool.TryParse, so both a bool and text
            // such as "True" restore; a missing or unparseable value leaves IsInEditMode
            // unchanged.
            if (info["IsInEditMode"] != null && bool.TryParse(info["IsInEditMode"].ToString(), out isInEditMode))
            {
                this.IsInEditMode = isInEditMode;
            }
        }

        /// <summary>
        /// Resets the theme used.
        /// </summary>
        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(RadLayoutControl));
        }

        /// <summary>
        /// Stores the information about the RadLayoutControl such as the edit state and its children in the <see cref="Telerik.Windows.Controls.LayoutControl.Serialization.SerializationInfo"/> so that it can be used for serialization purposes.
        /// </summary>
        /// <param name="element">The child element for serialization.</param>
        /// <param name="info">The <see cref="Telerik.Windows.Controls.LayoutControl.Serialization.SerializationInfo"/> object used for serialization.</param>
        internal override void OnElementSaved(FrameworkElement element, SerializationInfo info)
        {
            if (info != null)
            {
                // Written under the same key that Deserialize reads back.
                info["IsInEditMode"] = this.IsInEditMode;
            }
            
            base.OnElementSaved(element, info);
        }

        /// <summary>
        /// Places an overlay item over childElement by mapping childElement's origin into
        /// parentElement and removing this control's left and top border from the offset. A general
        /// transform is kept as a render transform; otherwise only Canvas.Left and Canvas.Top are
        /// set and any render transform is cleared. Nothing happens unless parentElement is an
        /// ancestor of childElement.
        /// </summary>
        internal void UpdateItemPositionInCanvas(UIElement item, Visual childElement, Visual parentElement)
        {
            if (item != null && childElement != null && parentElement != null && parentElement.IsAncestorOf(childElement))
            {
                var translateTransformation = childElement.TransformToAncestor(parentElement);
                Transform transform = translateTransformation as Transform;
                if (transform != null)
                {
                    // transform can be non-affine so we set RenderTransform as a TransformGroup
                    // which has Merge to deal with that.
                    var transformGroup = new TransformGroup();
                    transformGroup.Children.Add(transform);
                    // The border offset comes after the element's own transform in the group, so
                    // it applies in parent coordinates.
                    transformGroup.Children.Add(new TranslateTransform(-this.BorderThickness.Left, -this.BorderThickness.Top));
                    item.RenderTransform = transformGroup;
                }
                else
                {
                    // Example: a child at (40, 20) relative to the parent, with a 1-pixel border,
                    // lands at Canvas (39, 19).
                    var transformedItemPosition = translateTransformation.Transform(new Point());
                    Canvas.SetLeft(item, transformedItemPosition.X - this.BorderThickness.Left);
                    Canvas.SetTop(item, transformedItemPosition.Y - this.BorderThickness.Top);

                    item.RenderTransform = null;
                }
            }
        }

        /// <summary>
        /// Removes the selected item from the group hosting its container, announces the change
        /// with a bubbling event, then selects that host group, or nothing when the host is this
        /// control.
        /// </summary>
        internal void DeleteSelectedItem()
        {
            // The flag comes from UpdateContextItem and is false outside edit mode or when no
            // hosting group was found.
            if (!this.canDeleteSelectedItem)
            {
                return;
            }

            if (this.EnsureSelectedItemContainer())
            {
                var itemsHost = this.selectedItemContainer.ParentOfType<LayoutControlGroupBase>();
                if (itemsHost != null)
                {
                    itemsHost.Items.Remove(this.SelectedItem);

                    // Raised after removal and before the selection moves, so listeners see the
                    // item already gone.
                    this.RaiseEvent(new RoutedEventArgs(SelectedItemPropertyChangedEvent));

                    this.SelectedItem = itemsHost != this ? itemsHost : null;
                }
            }
        }

        /// <summary>
        /// Moves the selection one level up to the nearest enclosing group; canSelectParentItem is
        /// false when that group is this control, so the root itself is never selected this way.
        /// </summary>
        internal void SelectParentItem()
        {
            if (!this.canSelectParentItem)
            {
                return;
            }

            if (this.EnsureSelectedItemContainer())
            {
                var itemsHost = this.selectedItemContainer.ParentOfType<LayoutControlGroupBase>();

                if (itemsHost != null)
                {
                    this.SelectedItem = itemsHost;
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event. This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized"/> is set to true internally.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadLayoutControl));
        }

        /// <summary>
        /// Creates AutomationPeer (<see cref="T:System.Windows.Automation.Peers.UIElementAutomationPeer"/>) for <see cref="RadLayoutControl"/> control.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled mode creates no peer, Basic uses the base peer, and any other mode uses the
            // control-specific peer.
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }

            if (AutomationManager.AutomationMode == AutomationMode.Basic)
            {
                return base.OnCreateAutomationPeer();
            }

            return new RadLayoutControlAutomationPeer(this);
        }
        #endregion

        #region Event handlers
        private static void SelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadLayoutControl layoutControl = (RadLayoutControl)d;
            layoutControl.OnSelectedItemChanged(e.OldValue, e.NewValue);
        }

        private static void IsInEditModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadLayoutControl layoutControl = (RadLayoutControl)d;
            // Entering or leaving edit mode refreshes the selection indicator and hides the hover
            // frame.
            layoutControl.ScheduleUpdateContextItem();
            layoutControl.HoveredItem = null;
        }

        private static void ExecutedDeleteSelectedItemCommand(object sender, ExecutedRoutedEventArgs e)
        {
            RadLayoutControl layoutControl = (RadLayoutControl)sender;
            layoutControl.DeleteSelectedItem();
        }

        private static void CanExecuteDeleteSelectedItemCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            RadLayoutControl layoutControl = (RadLayoutControl)sender;
            // CanExecute only reflects the cached flag, which UpdateContextItem refreshes before
            // calling InvalidateRequerySuggested.
            e.CanExecute = layoutControl.canDeleteSelectedItem;
        }

        private static void ExecutedSelectParentItemCommand(object sender, ExecutedRoutedEventArgs e)
        {
            RadLayoutControl layoutControl = (RadLayoutControl)sender;
            layoutControl.SelectParentItem();
        }

        private static void CanExecuteSelectParentItemCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            RadLayoutControl layoutControl = (RadLayoutControl)sender;
            e.CanExecute = layoutControl.canSelectParentItem;
        }

        #endregion

        #endregion

        #region Overrides

        #region Drag drop

        /// <summary>
        /// Starts a new drag state for draggedItem; Dock and the drop target stay unset until the
        /// first drag-over.
        /// </summary>
        internal void InitializeDragDropInfo(FrameworkElement draggedItem)
        {
            this.dragDropInfo = new LayoutDragDropInfo();
            this.dragDropInfo.DraggedLayoutElement = draggedItem;
        }

        /// <summary>
        /// On each drag-over, finds the element under the mouse and a dock side, collects the chain
        /// of aligned enclosing groups, and lays out one indicator per group along the dock edge.
        /// The indicator whose rectangle contains the mouse marks its group as the drop target, and
        /// indicators beyond the chain are collapsed.
        /// </summary>
        internal void DoDragOver(Point mousePosition)
        {
            FrameworkElement layoutElementUnderMouse;
            Point itemPosition;
            bool isValid = this.TryGetDragOverData(mousePosition, out layoutElementUnderMouse, out itemPosition);

            if (!isValid)
            {
                // With no valid target all indicators are hidden and the target is cleared, so a
                // drop at this point changes nothing.
                this.CollapseUnusedDropIndicators(0);
                this.dragDropInfo.DropLayoutElementTarget = null;
                return;
            }

            var nearbyGroups = this.GetNearbyGroups(layoutElementUnderMouse, itemPosition, this.dragDropInfo.Dock);

            // Edge indicators split the outer third of the hovered element evenly: width 300 with
            // 3 groups gives 300 * 0.33 / 3 = 33 pixels each.
            double indicatorWidth = layoutElementUnderMouse.ActualWidth * DropIndicatorSizePercent / nearbyGroups.Count;
            double indicatorHeight = layoutElementUnderMouse.ActualHeight * DropIndicatorSizePercent / nearbyGroups.Count;

            Point newPosition = new Point();
            // The centre case keeps the middle 34 percent: width 300 gives 300 - 198 = 102 pixels.
            if (this.dragDropInfo.Dock == LayoutControlDock.Center)
            {
                indicatorWidth = layoutElementUnderMouse.ActualWidth - layoutElementUnderMouse.ActualWidth * DropIndicatorSizePercent * 2;
                indicatorHeight = layoutElementUnderMouse.ActualHeight - layoutElementUnderMouse.ActualHeight * DropIndicatorSizePercent * 2;
            }

            for (int i = 0; i < nearbyGroups.Count; ++i)
            {
                var kvPair = nearbyGroups[i];

                // Across the dock axis an indicator spans its whole group, so a Top dock uses each
                // group's full width and keeps the computed height.
                indicatorWidth = IsHorizontalDock(this.dragDropInfo.Dock) ? indicatorWidth : kvPair.Key.ActualWidth;
                indicatorHeight = IsVerticalDock(this.dragDropInfo.Dock) ? indicatorHeight : kvPair.Key.ActualHeight;
                
                var dropIndicator = this.GetOrCreateDropIndicator(i);

                // For Left and Top the order is reversed, so the innermost entry (i = 0) gets the
                // highest index and sits nearest the element's interior while outer groups sit
                // towards the edge; with 3 groups, i = 0 becomes index 2.
                var realIndex = this.dragDropInfo.Dock == LayoutControlDock.Left || this.dragDropInfo.Dock == LayoutControlDock.Top ?
                    nearbyGroups.Count - 1 - i : i;

                newPosition.X = this.CalculateDropIndicatorLeftOffset(this.dragDropInfo.Dock, kvPair, indicatorWidth, layoutElementUnderMouse.ActualWidth, realIndex);
                newPosition.Y = this.CalculateDropIndicatorTopOffset(this.dragDropInfo.Dock, kvPair, indicatorHeight, layoutElementUnderMouse.ActualHeight, realIndex);

                var indicatorRect = new Rect(newPosition, new Size(indicatorWidth, indicatorHeight));
                // A later indicator that also contains the mouse replaces an earlier one as the
                // target.
                bool isDropTarget = indicatorRect.Contains(mousePosition);

                dropIndicator.SetIsDropTarget(isDropTarget);
                if (isDropTarget)
                {
                    this.dragDropInfo.DropLayoutElementTarget = kvPair.Key;
                }

                UpdateLayoutSlot(dropIndicator, newPosition, indicatorWidth, indicatorHeight);
            }

            this.CollapseUnusedDropIndicators(nearbyGroups.Count);
        }

        internal void DoDrop()
        {
            if (this.dragDropInfo == null)
            {
                return;
            }

            LayoutControlGroupBase dropTargetParent = GetParentLayoutGroup(this.dragDropInfo.DropLayoutElementTarget);

            var draggedElementParent = GetParentLayoutGroup(this.dragDropInfo.DraggedLayoutElement);
            // A null parent means the target is this control itself, so the root becomes the
            // receiving group.
            bool shouldAddInRoot = dropTargetParent == null;
            if (shouldAddInRoot)
            {
                dropTargetParent = this;
            }
            if (this.dragDropInfo.DropLayoutElementTarget != null)
            {
                // An item entering from outside has no layout parent, so the element itself serves
                // as the item.
                object draggedItem = draggedElementParent == null ? this.dragDropInfo.DraggedLayoutElement : GetItem(this.dragDropInfo.DraggedLayoutElement, draggedElementParent);
                object dropTarget = GetItem(this.dragDropInfo.DropLayoutElementTarget, dropTargetParent);
                var dragItemPersistData = new DragDropPersistData(draggedItem, this.dragDropInfo.Dock, this.dragDropInfo.DraggedLayoutElement, this.dragDropInfo.DropLayoutElementTarget);
                // The dragged item leaves its group before any target index is looked up below, so
                // indexes describe the tree without it.
                RemoveItemFromParent(this.dragDropInfo.DraggedLayoutElement, draggedElementParent);

                var dropTargetGroup = this.dragDropInfo.DropLayoutElementTarget as LayoutControlGroupBase;
                if (this.dragDropInfo.Dock == LayoutControlDock.Center)
                {
                    // CalculateDock only yields Center for a group with no items, so the target is
                    // a group here.
                    dropTargetGroup.Items.Add(draggedItem);
                    RemoveGroupIfContainsOneChild(draggedElementParent);
                    this.selectedItemContainer = null;
                    return;
                }
                if ((dropTargetParent is LayoutControlTabGroup)
                    && (this.dragDropInfo.DropLayoutElementTarget is LayoutControlTabGroupItem))
                {
                    RemoveItemFromParent(this.dragDropInfo.DraggedLayoutElement, draggedElementParent);
                    int tabItemIndex = GetItemIndex(dropTargetParent, dropTarget);
                    // Right inserts after the target tab and any other side before it; the
                    // inserted tab is then selected.
                    tabItemIndex += this.dragDropInfo.Dock == LayoutControlDock.Right ? 1 : 0;
                    dropTargetParent.Items.Insert(tabItemIndex, draggedItem);
                    LayoutControlTabGroupItem insertedItem = dropTargetParent.ItemContainerGenerator.ContainerFromItem(draggedItem) as LayoutControlTabGroupItem;
                    if (insertedItem != null)
                    {
                        insertedItem.IsSelected = true;
                    }

                    RemoveGroupIfContainsOneChild(draggedElementParent);
                    return;
                }
                bool shouldCreateHorizontalGroup = ShouldCreateHorizontalGroup(dropTargetParent, this.dragDropInfo.Dock);
                bool shouldCreateVerticalGroup = ShouldCreateVerticalGroup(dropTargetParent, this.dragDropInfo.Dock);
                
                bool shouldCreateGroup = shouldCreateVerticalGroup || shouldCreateHorizontalGroup;
                if (shouldCreateGroup)
                {
                    // Example: root Horizontal [A, B], drop with dock Top on the root. A and B
                    // move into a new Horizontal group G, root becomes [G], the dragged D is
                    // inserted at 0 giving [D, G], and the root flips to Vertical so D sits above
                    // the row A, B.
                    if (shouldAddInRoot)
                    {
                        RemoveItemFromParent(this.dragDropInfo.DropLayoutElementTarget, dropTargetParent);
                        this.dragDropInfo.DropLayoutElementTarget = this.CreateRootGroup();
                        this.Items.Add(this.dragDropInfo.DropLayoutElementTarget);
                        var insertIndex = this.dragDropInfo.Dock == LayoutControlDock.Left || this.dragDropInfo.Dock == LayoutControlDock.Top ? 0 : 1;
                        this.DragItemPersistData = dragItemPersistData;
                        this.Items.Insert(insertIndex, draggedItem);
                        this.Orientation = this.Orientation == Orientation.Horizontal ? Orientation.Vertical : Orientation.Horizontal;
                    }
                    else
                    {
                        // The target's index is read before it is removed, so the new group takes
                        // exactly its slot.
                        int dropTargetIndex = GetItemIndex(dropTargetParent, dropTarget);
                        RemoveItemFromParent(this.dragDropInfo.DropLayoutElementTarget, dropTargetParent);
                        LayoutControlGroup newGroup = CreateGroup(draggedItem, dropTarget, shouldCreateHorizontalGroup, this.dragDropInfo.Dock);
                        var dropTargetPersistData = new DragDropPersistData(newGroup, this.dragDropInfo.DropLayoutElementTarget);
                        dropTargetParent.DropTargetPersistData = dropTargetPersistData;
                        dropTargetParent.Items.Insert(dropTargetIndex, newGroup);
                    }
                }
                else
                {
                    int dropTargetIndex = GetItemIndex(dropTargetParent, dropTarget);
                    // Example: parent [B, C], dropping on C with Right gives index 1 + 1 = 2, so
                    // the item lands after C; Left or Top keep index 1, before C.
                    int insertrIndex = CalculateDropIndex(this.dragDropInfo.Dock, dropTargetIndex);
                    dropTargetParent.DragItemPersistData = dragItemPersistData;
                    dropTargetParent.Items.Insert(insertrIndex, draggedItem);
                }

                RemoveGroupIfContainsOneChild(draggedElementParent);
                // The tree changed, so the cached container is dropped and found again on next
                // use.
                this.selectedItemContainer = null;
            }
        }

        private static LayoutControlGroup CreateGroup(object draggedItem, object dropTarget, bool isHorizontal, LayoutControlDock dock)
        {
            var group = new LayoutControlGroup();

            group.Orientation = isHorizontal ? Orientation.Horizontal : Orientation.Vertical;
            group.IsAutoGenerated = true;
            var first = isHorizontal && dock == LayoutControlDock.Left || !isHorizontal && dock == LayoutControlDock.Top
                ? draggedItem
                : dropTarget;
            var second = first == dropTarget ? draggedItem : dropTarget;

            group.DragItemPersistData = new DragDropPersistData(draggedItem, HorizontalAlignment.Stretch, VerticalAlignment.Stretch);
            group.DropTargetPersistData = new DragDropPersistData(dropTarget, HorizontalAlignment.Stretch, VerticalAlignment.Stretch);

            group.Items.Add(first);
            group.Items.Add(second);

            return group;
        }

        /// <summary>
        /// True when a Left or Right drop needs a new horizontal group: inside a tab group for any
        /// such dock, otherwise only when the parent is vertical, because a horizontal parent takes
        /// the item directly beside the target.
        /// </summary>
        private static bool ShouldCreateHorizontalGroup(LayoutControlGroupBase parent, LayoutControlDock dock)
        {
            var isHorizontalOrientation = dock == LayoutControlDock.Left || dock == LayoutControlDock.Right;
            if (parent is LayoutControlTabGroup)
            {
                return isHorizontalOrientation;
            }
            if (!isHorizontalOrientation)
            {
                return false;
            }
            return parent.Orientation == Orientation.Vertical;
        }

        /// <summary>
        /// Mirror of ShouldCreateHorizontalGroup: Top or Bottom needs a new vertical group inside a
        /// tab group or under a horizontal parent.
        /// </summary>
        private static bool ShouldCreateVerticalGroup(LayoutControlGroupBase parent, LayoutControlDock dock)
        {
            var isVerticalOrientation = dock == LayoutControlDock.Top || dock == LayoutControlDock.Bottom;

            if (parent is LayoutControlTabGroup)
            {
                return isVerticalOrientation;
            }
            if (!isVerticalOrientation)
            {
                return false;
            }
            return parent.Orientation == Orientation.Horizontal;
        }

        /// <summary>
        /// Bottom and Right insert after the target; other docks insert at its index.
        /// </summary>
        private static int CalculateDropIndex(LayoutControlDock dock, int itemIndex)
        {
            var newItemIndex = itemIndex;
            if (dock == LayoutControlDock.Bottom || dock == LayoutControlDock.Right)
                newItemIndex++;
            return newItemIndex;
        }

        /// <summary>
        /// Walks up to the nearest enclosing group with the given orientation, skipping item
        /// itself; null when none exists.
        /// </summary>
        private static LayoutControlGroupBase GetLayoutGroupParentByOrientation(FrameworkElement item, Orientation orientation)
        {
            var parent = item.ParentOfType<LayoutControlGroupBase>();
            while (parent != null && parent.Orientation != orientation)
            {
                parent = parent.ParentOfType<LayoutControlGroupBase>();
            }

            return parent;
        }

        /// <summary>
        /// Picks the dock side from the mouse position on the element. The central box (33 to 67
        /// percent on each axis) gives Center for an empty group and None otherwise. Outside it,
        /// the two diagonals split the element into four triangles: on a 100 by 100 element at the
        /// origin, (10, 50) passes both tests and yields Left, (50, 10) Top, (90, 50) Right and
        /// (50, 90) Bottom.
        /// </summary>
        private static LayoutControlDock CalculateDock(FrameworkElement element, Point itemPosition, Point mousePosition)
        {
            Rect middleRect = CalculateMiddleRect(itemPosition, element.ActualWidth, element.ActualHeight);
            if (middleRect.Contains(mousePosition))
            {
                var group = element as LayoutControlGroupBase;
                if (group != null && group.Items.Count == 0)
                {
                    return LayoutControlDock.Center;
                }
                return LayoutControlDock.None;
            }

            var topLeft = itemPosition;
            var topRight = new Point(itemPosition.X + element.ActualWidth, itemPosition.Y);
            var bottomRight = new Point(itemPosition.X + element.ActualWidth, itemPosition.Y + element.ActualHeight);
            var bottomLeft = new Point(itemPosition.X, itemPosition.Y + element.ActualHeight);

            // Each test gives the side of one diagonal that the mouse is on.
            var topRightCheck = AreClockwiseOnScreen(topRight, bottomLeft, mousePosition);
            var topLeftCheck = AreClockwiseOnScreen(topLeft, bottomRight, mousePosition);

            if (topRightCheck)
            {
                return topLeftCheck ? LayoutControlDock.Left : LayoutControlDock.Top;
            }

            return !topLeftCheck ? LayoutControlDock.Right : LayoutControlDock.Bottom;
        }

        /// <summary>
        /// Width 300 at X 0 gives a box from 99 to 201: it starts at 0.33 of the size and spans
        /// 0.34 of it.
        /// </summary>
        private static Rect CalculateMiddleRect(Point topLeft, double width, double height)
        {
            double distanceFromCenter = 0.34;

            double newWidth = distanceFromCenter * width;
            var newHeight = distanceFromCenter * height;
            double newX = topLeft.X + width * DropIndicatorSizePercent;
            double newY = topLeft.Y + height * DropIndicatorSizePercent;

            var rect = new Rect(newX, newY, newWidth, newHeight);
            return rect;
        }

        private static bool AreClockwiseOnScreen(Point point1, Point point2, Point point3)
        {
            // Positive 2D cross product of (point2 - point1) and (point3 - point1); with Y growing
            // downwards this means the three points turn clockwise on screen.
            return (point2.X - point1.X) * (point3.Y - point1.Y) - (point2.Y - point1.Y) * (point3.X - point1.X) > 0;
        }

        private static void UpdateLayoutSlot(LayoutControlDropIndicator indicator, Point newPosition, double width, double height)
        {
            Canvas.SetLeft(indicator, newPosition.X);
            Canvas.SetTop(indicator, newPosition.Y);
            indicator.Width = width;
            indicator.Height = height;
        }

        private static LayoutControlGroupBase GetParentLayoutGroup(FrameworkElement element)
        {
            if (element == null)
            {
                return null;
            }
            return element.ParentOfType<LayoutControlGroupBase>();
        }

        /// <summary>
        /// Items may be the elements themselves or data items shown through generated containers,
        /// so an element not found in Items is mapped back to its data item before removal.
        /// </summary>
        private static void RemoveItemFromParent(FrameworkElement item, LayoutControlGroupBase parent)
        {
            if (parent == null || item == null)
            {
                return;
            }
            if (parent.Items.Contains(item))
            {
                parent.Items.Remove(item);
            }
            else
            {
                var actualItem = parent.ItemContainerGenerator.ItemFromContainer(item);
                parent.Items.Remove(actualItem);
            }
        }

        /// <summary>
        /// Same lookup as RemoveItemFromParent: a direct match first, then the data item behind a
        /// container; -1 when neither is present.
        /// </summary>
        private static int GetItemIndex(LayoutControlGroupBase parent, object item)
        {
            int index = parent.Items.IndexOf(item);
            if (index == -1)
            {
                var actualItem = parent.ItemContainerGenerator.ItemFromContainer(item as DependencyObject);
                  index = parent.Items.IndexOf(actualItem);
            }

            return index;
        }

        private static void RemoveGroupIfContainsOneChild(LayoutControlGroupBase group)
        {
            if (group == null)
            {
                return;
            }

            var isAutoGenerated = group.IsAutoGenerated;
            if (DesignerProperties.GetIsInDesignMode(group))
            {
                isAutoGenerated = !(group is LayoutControlTabGroup);
            }

            if (group != null && group.Items.Count == 1)
            {
                if (isAutoGenerated)
                {
                    var parent = group.ParentOfType<LayoutControlGroupBase>();
                    if (parent != null)
                    {
                        var insertIndex = parent.Items.IndexOf(group);
                        var item = group.Items[0];
                        group.Items.Remove(item);
                        parent.Items.Remove(group);
                        parent.DropTargetPersistData = new DragDropPersistData(item, group);
                        parent.Items.Insert(insertIndex, item);
                        RemoveGroupIfContainsOneChild(parent);
                    }
                }
            }
        }

        /// <summary>
        /// True when the dock runs along the parent group's own axis, such as Left in a horizontal
        /// group; GetNearbyGroups then climbs past that parent, since a drop there is inserted
        /// beside the element in that parent.
        /// </summary>
        private static bool ShouldSkipFirstGroup(Orientation orientation, LayoutControlDock dock)
        {
            var shouldSkipFirstGroup = false;
            if (orientation == Orientation.Horizontal)
            {
                if (dock == LayoutControlDock.Left || dock == LayoutControlDock.Right)
                {
                    shouldSkipFirstGroup = true;
                }
            }
            if (orientation == Orientation.Vertical)
            {
                if (dock == LayoutControlDock.Top || dock == LayoutControlDock.Bottom)
                {
                    shouldSkipFirstGroup = true;
                }
            }
            return shouldSkipFirstGroup;
        }

        /// <summary>
        /// Center counts as both horizontal and vertical, so DoDragOver keeps the computed centre
        /// width and height.
        /// </summary>
        private static bool IsHorizontalDock(LayoutControlDock dock)
        {
            return dock == LayoutControlDock.Left
                || dock == LayoutControlDock.Right
                || dock == LayoutControlDock.Center;
        }

        private static bool IsVerticalDock(LayoutControlDock dock)
        {
            return dock == LayoutControlDock.Top
                || dock == LayoutControlDock.Bottom
                || dock == LayoutControlDock.Center;
        }

        /// <summary>
        /// Returns the nearest ancestor that is a layout group or a tab item, skipping item itself;
        /// null at the top of the tree.
        /// </summary>
        private static FrameworkElement GetLayoutElementParent(FrameworkElement item)
        {
            var currentElement = item;
            while (currentElement != null)
            {
                currentElement = currentElement.ParentOfType<FrameworkElement>();
                if (currentElement is LayoutControlGroupBase
                    || currentElement is LayoutControlTabGroupItem)
                {
                    break;
                }
            }
            return currentElement;
        }

        /// <summary>
        /// X of an indicator in overlay coordinates. Top and Bottom indicators start at the group's
        /// left; Left ones step inwards from the group's left edge by index; Right ones start one
        /// element-third before the group's right edge and step outwards. Example Right: group at X
        /// 0, width 300, element width 300, indicator 33, index 1 gives 0 + 300 - 99 + 33 = 234,
        /// less the border.
        /// </summary>
        private double CalculateDropIndicatorLeftOffset(LayoutControlDock dock, KeyValuePair<FrameworkElement, Point> group, double dropIndicatorWidth, double itemUnderMouseWidth, int index)
        {
            double offset;
            if (dock == LayoutControlDock.Center)
            {
                offset = group.Value.X + itemUnderMouseWidth * DropIndicatorSizePercent;
            }
            else if (dock == LayoutControlDock.Top || dock == LayoutControlDock.Bottom)
            {
                offset = group.Value.X;
            }
            else if (dock == LayoutControlDock.Left)
            {
                offset = group.Value.X + (dropIndicatorWidth * index);
            }
            else
            {
                offset = group.Value.X + group.Key.ActualWidth - itemUnderMouseWidth * DropIndicatorSizePercent + dropIndicatorWidth * index;
            }
            return offset - this.BorderThickness.Left;
        }

        /// <summary>
        /// Vertical counterpart of the left offset: Left and Right indicators start at the group's
        /// top, Top ones step down from it, Bottom ones start one element-third above the group's
        /// bottom edge.
        /// </summary>
        private double CalculateDropIndicatorTopOffset(LayoutControlDock dock, KeyValuePair<FrameworkElement, Point> group, double dropIndicatorHeight, double itemUnderMouseHeight, int index)
        {
            double offset;
            if (dock == LayoutControlDock.Center)
            {
                offset = group.Value.Y + itemUnderMouseHeight * DropIndicatorSizePercent;
            }
            else if (dock == LayoutControlDock.Left || dock == LayoutControlDock.Right)
            {
                offset = group.Value.Y;
            }
            else if (dock == LayoutControlDock.Top)
            {
                offset = group.Value.Y + (dropIndicatorHeight * index);
            }
            else
            {
                offset = group.Value.Y + group.Key.ActualHeight - itemUnderMouseHeight * DropIndicatorSizePercent + dropIndicatorHeight * index;
            }
            return offset - this.BorderThickness.Top;
        }

        /// <summary>
        /// Reuses the pooled indicator at index and shows it, or creates a non-hit-testable one and
        /// adds it to both the pool and the overlay. DoDragOver asks for indexes in order from 0,
        /// so the pool never has gaps.
        /// </summary>
        private LayoutControlDropIndicator GetOrCreateDropIndicator(int index)
        {
            LayoutControlDropIndicator result;
            if (index < this.dropIndicators.Count)
            {
                result = this.dropIndicators[index];
                result.Visibility = Visibility.Visible;
                return result;
            }
            LayoutControlDropIndicator newIndicator = new LayoutControlDropIndicator();
            newIndicator.IsHitTestVisible = false;
            this.dropIndicators.Add(newIndicator);
            this.editAdorner.Children.Add(newIndicator);
            return newIndicator;
        }

        /// <summary>
        /// Top-left corner of element in this control's coordinates.
        /// </summary>
        private Point GetElementPosition(FrameworkElement element)
        {
            var position = new Point();
            position = element.TranslatePoint(new Point(0, 0), this);
            return position;
        }

        private void OnDragInitialized(object sender, DragInitializeEventArgs e)
        {
            // if the drag is occured right after resizing - we must not start
            if (this.resizerControl.IsResizing || !this.IsInEditMode || !this.selectedItemAllowedActions.HasFlag(LayoutControlAllowedActions.Drag))
            {
                e.Cancel = true;
                return;
            }

            // With allowOnlyContainers, only an element flagged by
            // LayoutControlGroupBase.GetIsContainer can start a drag; plain groups are passed over
            // on the walk up.
            var itemUnderMouse = this.GetTopLayoutElement(e.RelativeStartPoint, true);
            if (itemUnderMouse == null)
            {
                e.Cancel = true;
                return;
            }
            this.InitializeDragDropInfo(itemUnderMouse);
            e.AllowedEffects = DragDropEffects.Move;
            var visual = new LayoutControlDragVisual();

            // in tab groups we want the header of the TabGroupItem and the content of the TabGroup
            LayoutControlTabGroupItem tabItem = itemUnderMouse as LayoutControlTabGroupItem;
            // For a tab header the drag visual shows its tab group's content element instead of
            // the header.
            if (tabItem != null && tabItem.ParentLayoutControlTabGroup != null)
            {
                visual.SetContextItem(tabItem.ParentLayoutControlTabGroup.ContentElement);
            }
            else
            {
                visual.SetContextItem(this.dragDropInfo.DraggedLayoutElement);
            }
            visual.Style = this.dragVisualProxy.Style;
            e.DragVisual = visual;
            // The offset is the dragged element's position in this control, so the drag visual
            // starts over the element.
            e.DragVisualOffset = this.GetElementPosition(itemUnderMouse);
            this.ScheduleUpdatePositions();
        }

        /// <summary>
        /// Resolves the element under the mouse and its dock side, rejecting the dragged element
        /// itself, anything inside it, and, when a tab header is dragged, content of its own tab
        /// group. A non-empty element hit in its centre yields None and is rejected as well.
        /// </summary>
        private bool TryGetDragOverData(Point mousePosition, out FrameworkElement layoutElementUnderMouse, out Point itemPosition)
        {
            layoutElementUnderMouse = GetTopLayoutElement(mousePosition);
            itemPosition = new Point();

            bool isTabItemCaption = this.dragDropInfo.DraggedLayoutElement is LayoutControlTabGroupItem;
            
            bool isChildTabItem = isTabItemCaption && layoutElementUnderMouse != null && !(layoutElementUnderMouse is LayoutControlTabGroupItem)
                && ((LayoutControlTabGroupItem)this.dragDropInfo.DraggedLayoutElement).ParentLayoutControlTabGroup != null
                && ((LayoutControlTabGroupItem)this.dragDropInfo.DraggedLayoutElement).ParentLayoutControlTabGroup.IsAncestorOf(layoutElementUnderMouse);

            bool isValid = layoutElementUnderMouse != null
                 && this.dragDropInfo != null
                 && layoutElementUnderMouse != this.dragDropInfo.DraggedLayoutElement
                 && !this.dragDropInfo.DraggedLayoutElement.IsAncestorOf(layoutElementUnderMouse)
                 && !isChildTabItem;
            
            if (!isValid)
            {
                return false;
            }

            itemPosition = this.GetElementPosition(layoutElementUnderMouse);
            this.dragDropInfo.Dock = CalculateDock(layoutElementUnderMouse, itemPosition, mousePosition);
            var tabGroup = layoutElementUnderMouse.ParentOfType<LayoutControlTabGroup>();

            // Over the selected item of an enclosing tab group only a Center drop is kept; edge
            // docks become None.
            if (tabGroup != null && tabGroup.SelectedItem == layoutElementUnderMouse &&
                this.dragDropInfo.Dock != LayoutControlDock.Center)
            {
                this.dragDropInfo.Dock = LayoutControlDock.None;
            }

            isValid = this.dragDropInfo.Dock != LayoutControlDock.None;

            return isValid;
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            // Drags that neither started nor entered here carry no state and are ignored.
            if (this.dragDropInfo == null)
            {
                return;
            }

            Point mousePosition = e.GetPosition(this);

            this.DoDragOver(mousePosition);
        }

        private void OnDragEnter(object sender, DragEventArgs e)
        {
            // A foreign drag is accepted only when its payload holds a hierarchical node proxy;
            // the proxy's OriginalItem becomes the dragged element.
            if (this.dragDropInfo == null)
            {
                var nodeProxy = DragDropPayloadManager.GetDataFromObject(e.Data, typeof(LayoutControlHierarchicalNodeProxy)) as LayoutControlHierarchicalNodeProxy;
                if (nodeProxy != null)
                {
                    this.InitializeDragDropInfo(nodeProxy.OriginalItem as FrameworkElement);
                } 
            }
        }

        private void OnDragLeft(object sender, DragEventArgs e)
        {
            if (this.dragDropInfo == null)
            {
                return;
            }
            // Leaving hides every indicator and clears the target, so releasing outside does not
            // drop onto the last hovered group.
            this.CollapseUnusedDropIndicators(0);
            this.dragDropInfo.DropLayoutElementTarget = null;
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            // DoDrop returns at once without state; afterwards the state is cleared and the
            // selection indicator repositioned.
            this.DoDrop();

            if (this.dragDropInfo == null)
            {
                return;
            }
            
            this.CollapseUnusedDropIndicators(0);
            this.dragDropInfo = null;

            this.ScheduleUpdatePositions();
        }

        private void OnDragDropCompletedHandler(object sender, DragDropCompletedEventArgs e)
        {
            // Outside design mode the drop only happens in OnDrop, and this handler just cleans up
            // after a drag that left state behind; in design mode the pending drop is also applied
            // here.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                this.DoDrop();
            }

            if (this.dragDropInfo == null)
            {
                return;
            }

            this.CollapseUnusedDropIndicators(0);
            this.dragDropInfo = null;

            this.ScheduleUpdatePositions();
        }

        private LayoutControlGroup CreateRootGroup()
        {
            var group = new LayoutControlGroup();
            group.Orientation = this.Orientation;
            group.IsAutoGenerated = true;

            var itemsCount = this.Items.Count;

            for (int i = 0; i < itemsCount; i++)
            {
                var itemToMove = this.Items[0];
                this.Items.Remove(itemToMove);
                group.Items.Add(itemToMove);
            }

            return group;
        }

        /// <summary>
        /// Lists the hovered element and then the enclosing groups whose edge on the dock side
        /// lines up with it within CloseGroupOffset, each with its position, innermost first; each
        /// step climbs to the next group whose orientation runs across the dock. Center returns
        /// only the element; no parent, or a target inside the dragged tab's own content, returns
        /// an empty list.
        /// </summary>
        private List<KeyValuePair<FrameworkElement, Point>> GetNearbyGroups(FrameworkElement item, Point itemPosition, LayoutControlDock dock)
        {
            var result = new List<KeyValuePair<FrameworkElement, Point>>();
            // Left and Right docks look for vertical groups, Top and Bottom for horizontal ones.
            Orientation orientation = dock == LayoutControlDock.Left || dock == LayoutControlDock.Right ? Orientation.Vertical : Orientation.Horizontal;
            var currentGroup = GetLayoutElementParent(item);
            
            if (dock == LayoutControlDock.Center)
            {
                result.Add(new KeyValuePair<FrameworkElement, Point>(item, itemPosition));
                return result;
            }

            var isTabItemMove = false;
            if (this.dragDropInfo.DraggedLayoutElement is LayoutControlTabGroupItem)
            {
                var oldTabGroup =
                    ((LayoutControlTabGroupItem)this.dragDropInfo.DraggedLayoutElement).ParentOfType<LayoutControlTabGroup>();
                if (oldTabGroup != null
                    && oldTabGroup.ContentElement != null)
                {
                    isTabItemMove = oldTabGroup.ContentElement
                                .ChildrenOfType<FrameworkElement>()
                                .FirstOrDefault(x => x == item) != null;
                }
            }
            if (currentGroup == null || isTabItemMove)
            {
                return result;
            }

            var currentLayoutGroup = currentGroup as LayoutControlGroupBase;
            var shouldSkipFirstGroup = currentLayoutGroup != null ? ShouldSkipFirstGroup(currentLayoutGroup.Orientation, dock) : false;

            var currentItem = item;

            var shouldAdd = true;
            while (shouldAdd)
            {
                // Climbing stops at a tab group unless the hovered element is a tab header.
                if (currentItem == null || currentGroup is LayoutControlTabGroup && !(item is LayoutControlTabGroupItem))
                {
                    break;
                }
                // Inside a tab item, the tab item stands for the current element.
                if (currentGroup is LayoutControlTabGroupItem)
                {
                    currentItem = currentGroup;
                }

                Point groupPosition = this.GetElementPosition(currentItem);

                switch (dock)
                {
                    case LayoutControlDock.Bottom:
                        if (currentItem is LayoutControlTabGroupItem && currentGroup is LayoutControlTabGroup)
                        {
                            currentItem = GetLayoutGroupParentByOrientation(currentItem, orientation);
                            groupPosition = this.GetElementPosition(currentItem);
                        }
                        // Example Bottom: element bottom at 200, group bottom at 203; 200 >= 203 -
                        // 5, so the group counts as aligned and is added.
                        shouldAdd = itemPosition.Y + item.ActualHeight >= groupPosition.Y + currentItem.ActualHeight - CloseGroupOffset;
                        break;
                    case LayoutControlDock.Left:
                        shouldAdd = itemPosition.X <= groupPosition.X + CloseGroupOffset;
                        break;
                    case LayoutControlDock.Right:
                        shouldAdd = itemPosition.X + item.ActualWidth >= groupPosition.X + currentItem.ActualWidth - CloseGroupOffset;
                        break;
                    case LayoutControlDock.Top:
                        if (currentItem is LayoutControlTabGroupItem && currentGroup is LayoutControlTabGroup)
                        {
                            currentItem = GetLayoutGroupParentByOrientation(currentItem, orientation);
                            groupPosition = this.GetElementPosition(currentItem);
                        }

                        shouldAdd = itemPosition.Y <= groupPosition.Y + CloseGroupOffset;
                        break;
                }

                if (shouldAdd)
                {
                    var kvPairToAdd = new KeyValuePair<FrameworkElement, Point>(currentItem, groupPosition);
                    result.Add(kvPairToAdd);
                    // When the first parent runs along the dock axis, the climb restarts from that
                    // parent so the parent itself is never listed.
                    if (shouldSkipFirstGroup)
                    {
                        currentItem = currentGroup;
                        shouldSkipFirstGroup = false;
                    }
                    // The loop ends when no group of the needed orientation remains or the next
                    // group's edge is not aligned.
                    currentItem = GetLayoutGroupParentByOrientation(currentItem, orientation);
                    currentGroup = currentItem != null ? GetLayoutElementParent(currentItem) : null;
                }
            }
            return result;
        }

        /// <summary>
        /// Hides pooled indicators from index onward; 0 hides them all.
        /// </summary>
        private void CollapseUnusedDropIndicators(int index)
        {
            for (int i = index; i < this.dropIndicators.Count; i++)
            {
                this.dropIndicators[i].Visibility = Visibility.Collapsed;
            }
        }
        #endregion
        #endregion

        #region Static methods

        /// <summary>
        /// Gets the value of the SerializationId dependency property.
        /// </summary>
        /// <param name="obj">The DependencyObject from which to read value.</param>
        /// <returns>Returns the serialization identifier of the supplied object.</returns>
        public static string GetSerializationId(DependencyObject obj)
        {
            return (string)obj.GetValue(SerializationIdProperty);
        }

        /// <summary>
        /// Sets the value of the SerializationId dependency property.
        /// </summary>
        /// <param name="obj">The DependencyObject to which to write the value.</param>
        /// <param name="value">The serialization identifier of the object.</param>
        public static void SetSerializationId(DependencyObject obj, string value)
        {
            obj.SetValue(SerializationIdProperty, value);
        }

        #region Serialization

        /// <summary>
        /// Saves the current state and children of the RadLayoutControl in an xml string so that it can be used for serialization purposes.
        /// </summary>
        /// <returns>An xml string containing information about the current state of RadLayoutControl and its children.</returns>
        public string SaveToXmlString()
        {
            SerializationInfo info = this.Serialize();

            // Empty string when Serialize returns null.
            string value = info != null ? info.GetXmlString() : string.Empty;

            return value;
        }

        /// <summary>
        /// Loads the state and children of the RadLayoutControl from an xml string generated by the <see cref="SaveToXmlString"/> method.
        /// </summary>
        /// <param name="xmlValue">An xml string containing valid serialized settings for the RadLayoutControl.</param>
        public void LoadFromXmlString(string xmlValue)
        {
            // Null or empty input leaves the layout unchanged.
            if (string.IsNullOrEmpty(xmlValue))
            {
                return;
            }

            // Building the map flattens the current tree and detaches every child from its group,
            // header or content, so the restore can place each element again under its saved
            // parent; elements absent from the XML stay detached.
            var currentMap = GetCurrentObjectsMap(this);

            XDocument doc = XDocument.Parse(xmlValue);
            // The root node is restored without being added to any parent group.
            this.TryRestoreSerializedHierarchy(currentMap, doc.Root, false);
        }
        #endregion

        /// <summary>
        /// Adds <paramref name="element"/> to its parent's <paramref name="group"/> at the specified <paramref name="index"/>
        /// </summary>
        /// <param name="index"></param>
        /// <param name="group"></param>
        /// <param name="element"></param>
        private static void AddInParentItems(int index, LayoutControlGroupBase group, FrameworkElement element)
        {
            if (group == null)
            {
                return;
            }

            // An index past the end appends: with 2 items, index 5 adds at position 2.
            if (group.Items.Count >= index)
            {
                group.Items.Insert(index, element);
            }
            else
            {
                group.Items.Add(element);
            }
        }

        /// <summary>
        /// Adds the <paramref name="currentControl"/> to it's new parent
        /// </summary>
        /// <param name="currentMap">a map with all elements in the layout</param>
        /// <param name="xNode">the node to which the element serialization ID is saved</param>
        /// <param name="xParentId">the parent serialization ID</param>
        /// <param name="currentControl">the layout element which needs to be added</param>
        private static void AddInParentGroup(Dictionary<string, FrameworkElement> currentMap, XElement xNode, string xParentId, FrameworkElement currentControl)
        {
            // A parent id missing from the map, or mapped to an element that is not a group,
            // leaves the element unplaced.
            LayoutControlGroupBase parent = currentMap.ContainsKey(xParentId) ? currentMap[xParentId] as LayoutControlGroupBase : null;

            if (parent != null)
            {
                // The slot is the count of all sibling nodes before this one, so as siblings are
                // restored first to last each lands in its saved position.
                var index = xNode.NodesBeforeSelf().Count();
                AddInParentItems(index, parent, currentControl);

                string xId = (string)xNode.Attribute("SerializationId") ?? null;
                if (!string.IsNullOrEmpty(xId))
                {
                    currentMap[xId] = currentControl;
                }
            }
        }

        private static FrameworkElement GetOrCreateElement(Dictionary<string, FrameworkElement> currentMap, string xId, SerializationInfo info)
        {
            FrameworkElement element;
            if (currentMap.TryGetValue(xId, out element))
            {
                return element;
            }
            
            bool isAutoGenerated;
            if (bool.TryParse(info["IsAutoGenerated"] as string, out isAutoGenerated))
            {
                if (isAutoGenerated)
                {
                    return new LayoutControlGroup();
                }
            }

            return null;
        }

        private static void SetChildObject(Dictionary<string, FrameworkElement> currentMap, FrameworkElement element, string property, XElement childNode)
        {
            string value = (string)childNode.Attribute("SerializationId");
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            // The indexer throws when the id is absent. The caller runs only after the child's
            // restore succeeded, and that restore stored the id in this map.
            FrameworkElement childElement = currentMap[value];
            if (childElement != null)
            {
                // Assigns the restored child through reflection to the property named by property,
                // which the callers pass as Header or Content.
                PropertyInfo pi = element.GetType().GetProperty(property);
                pi.SetValue(element, childElement, null);
            }
        }

        /// <summary>
        /// Walks up the XML ancestors and returns the nearest SerializationId, so wrapper elements
        /// such as Items without an id are passed over; empty string when none has one.
        /// </summary>
        private static string GetParentId(XElement element)
        {
            string id;

            XElement currentNode = element.Parent;

            while (currentNode != null)
            {
                id = (string)currentNode.Attribute("SerializationId");
                if (!string.IsNullOrEmpty(id))
                {
                    return id;
                }

                currentNode = currentNode.Parent;
            }

            return string.Empty;
        }

        /// <summary>
        /// Maps each SerializationId to its element; elements without an id are left out, and a
        /// repeated id keeps the last element seen.
        /// </summary>
        private static Dictionary<string, FrameworkElement> GetCurrentObjectsMap(LayoutControlGroupBase rootGroup)
        {
            var children = ConvertHierarchyToFlatList(rootGroup);

            var result = new Dictionary<string, FrameworkElement>();
            foreach (FrameworkElement child in children)
            {
                var id = GetSerializationId(child);
                if (!string.IsNullOrEmpty(id))
                {
                    result[id] = child;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns rootGroup and all its descendants depth first, detaching them as it goes: each
        /// group's Items are cleared after its children are read, and tab and expander headers and
        /// content are set to null.
        /// </summary>
        private static List<FrameworkElement> ConvertHierarchyToFlatList(LayoutControlGroupBase rootGroup)
        {
            var allChildren = new List<FrameworkElement>() { rootGroup };
            foreach (var child in rootGroup.Items)
            {
                // The container only decides whether the entry is visited; what gets collected is
                // the item itself, so an item that is not a FrameworkElement adds nothing.
                var childContainer = child as FrameworkElement ?? rootGroup.ItemContainerGenerator.ContainerFromItem(child) as FrameworkElement;
                if (childContainer != null)
                {
                    var tabItem = child as LayoutControlTabGroupItem;
                    if (tabItem != null)
                    {
                        // A tab item or expander group may be added here and again by the generic
                        // step below; the dictionary built from the list absorbs such repeats.
                        allChildren.AddRange(TryCollectChildElements(tabItem));
                    }
                    var expanderGroup = child as LayoutControlExpanderGroup;
                    if (expanderGroup != null)
                    {
                        allChildren.AddRange(TryCollectChildElements(expanderGroup));
                    }

                    TryCollectChildElements(allChildren, child);
                }
            }

            // Clearing Items after the walk frees every child of this group, so it can be inserted
            // elsewhere during the restore.
            rootGroup.Items.Clear();
            return allChildren;
        }

        /// <summary>
        /// Collects the expander and its header, then clears the header so that element can be
        /// attached again.
        /// </summary>
        private static List<FrameworkElement> TryCollectChildElements(LayoutControlExpanderGroup expanderGroup)
        {
            var allChildren = new List<FrameworkElement>() { expanderGroup };

            TryCollectChildElements(allChildren, expanderGroup.Header);
            expanderGroup.Header = null;

            return allChildren;
        }

        /// <summary>
        /// Collects the tab item with its header and content, clearing both so those elements can
        /// be attached again.
        /// </summary>
        private static List<FrameworkElement> TryCollectChildElements(LayoutControlTabGroupItem tabItem)
        {
            var allChildren = new List<FrameworkElement>() { tabItem };

            TryCollectChildElements(allChildren, tabItem.Header);
            tabItem.Header = null;

            TryCollectChildElements(allChildren, tabItem.Content);
            tabItem.Content = null;

            return allChildren;
        }

        /// <summary>
        /// Groups are flattened recursively and other elements added as they are; anything that is
        /// not a FrameworkElement, null included, is ignored.
        /// </summary>
        private static void TryCollectChildElements(List<FrameworkElement> allChildren, object child)
        {
            var childGroup = child as LayoutControlGroupBase;
            if (childGroup != null)
            {
                allChildren.AddRange(ConvertHierarchyToFlatList(childGroup));
                childGroup.Items.Clear();
            }
            else
            {
                var fe = child as FrameworkElement;
                if (fe != null)
                {
                    allChildren.Add(fe);
                }
            }
        }

        /// <summary>
        /// Walks up from the hit element to the first one flagged as a container, or also the first
        /// layout group unless allowOnlyContainers is set; null when none is found.
        /// </summary>
        private static FrameworkElement GetFirstLayoutElementParent(FrameworkElement elementUnderMouse, bool allowOnlyContainers = false)
        {
            var currentElement = elementUnderMouse;
            while (currentElement != null)
            {
                bool isLayoutElement = LayoutControlGroupBase.GetIsContainer(currentElement);
                isLayoutElement = allowOnlyContainers ? isLayoutElement : isLayoutElement || currentElement is LayoutControlGroupBase;
                if (isLayoutElement)
                {
                    return currentElement;
                }

                currentElement = currentElement.ParentOfType<FrameworkElement>();
            }

            return null;
        }

        private static object GetItem(FrameworkElement element, LayoutControlGroupBase parent)
        {
            if (parent == null)
            {
                return null;
            }

            object item;
            if (parent.Items.Contains(element))
            {
                item = element;
            }
            else
            {
                item = parent.ItemContainerGenerator.ItemFromContainer(element);
            }

            // UnsetValue from the generator means no item matches that container, and it becomes
            // null.
            if (item == DependencyProperty.UnsetValue)
            {
                item = null;
            }

            return item;
        }

        /// <summary>
        /// Restores one XML node and its subtree: resolves or creates the element, lets
        /// OnElementLoading veto or replace it, records it in the map, attaches it to its saved
        /// parent when nested, applies its properties, then recurses into its items followed by
        /// Header and Content. Returns false for a node without an id or one that was cancelled.
        /// </summary>
        private bool TryRestoreSerializedHierarchy(Dictionary<string, FrameworkElement> currentMap, XElement rootNode, bool shouldAddInParentItems)
        {
            string xId = (string)rootNode.Attribute("SerializationId");
            if (string.IsNullOrEmpty(xId))
            {
                return false;
            }

            var info = SerializationUtilities.CreateInfoFromXElement(rootNode);
            var element = GetOrCreateElement(currentMap, xId, info);

            LayoutElementLoadingEventArgs e = new LayoutElementLoadingEventArgs(element, info);
            this.OnElementLoading(e);

            if (e.Cancel || e.Element == null)
            {
                // A rejected node loses its children and attributes, so nothing below it is
                // restored.
                rootNode.RemoveAll();
                return false;
            }

            // The element is stored before its children are restored so they can find it as their
            // parent through the map.
            currentMap[xId] = e.Element;

            if (shouldAddInParentItems)
            {
                var parentId = GetParentId(rootNode);
                if (!string.IsNullOrEmpty(parentId) && e.Element != null)
                {
                    AddInParentGroup(currentMap, rootNode, parentId, e.Element);
                }
            }

            // Elements implementing ISerializable read their own info; others get their properties
            // set generically.
            ISerializable serializable = e.Element as ISerializable;
            if (serializable != null)
            {
                serializable.Deserialize(info);
            }
            else
            {
                SerializationUtilities.RestorePropertiesFromInfo(e.Element, info);
            }

            var items = rootNode.Element("Items");
            // Children come from an Items element when present, else from every child element; any
            // child element lacking a SerializationId attribute is skipped by the id check.
            var itemNodes = items != null ? items.Elements() : rootNode.Elements();
            if (itemNodes != null && itemNodes.Count() > 0)
            {
                foreach (var itemNode in itemNodes)
                {
                    this.TryRestoreSerializedHierarchy(currentMap, itemNode, true);
                }
            }
            // Header and Content are restored after the items, each from the first element inside
            // the matching child node.
            this.TryRestoreChild(currentMap, e.Element, rootNode, "Header");
            this.TryRestoreChild(currentMap, e.Element, rootNode, "Content");

            this.OnElementLoaded(e.Element, info);
            return true;
        }

        /// <summary>
        /// Restores only the first element inside the named node, without adding it to any group,
        /// and assigns it to the property of the same name when that restore succeeded.
        /// </summary>
        private void TryRestoreChild(Dictionary<string, FrameworkElement> currentMap, FrameworkElement element, XElement node, string childPropertyName)
        {
            var childNode = node.Element(childPropertyName);
            if (childNode != null && childNode.HasElements)
            {
                var firstChild = childNode.Elements().First();
                var restoreResult = TryRestoreSerializedHierarchy(currentMap, firstChild, false);
                if (restoreResult)
                {
                    SetChildObject(currentMap, element, childPropertyName, firstChild);
                }
            }
        }
        private void RadLayoutControl_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Before a template is applied nothing is mirrored; OnApplyTemplate adds the whole
            // collection later.
            if (this.editAdorner == null)
            {
                return;
            }

            if (e.NewItems != null)
            {
                // Only FrameworkElement entries are mirrored into the overlay, in both directions.
                foreach (FrameworkElement item in e.NewItems.OfType<FrameworkElement>())
                {
                    this.editAdorner.Children.Add(item);
                }
            }

            if (e.OldItems != null)
            {
                foreach (FrameworkElement item in e.OldItems.OfType<FrameworkElement>())
                {
                    this.editAdorner.Children.Remove(item);
                }
            }
        }

        private void EditAdorner_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the overlay hides the hover frame.
            this.HoveredItem = null;
        }

        private void EditAdorner_MouseMove(object sender, MouseEventArgs e)
        {
            if (!this.IsInEditMode)
            {
                return;
            }

            Point mousePosition = e.GetPosition(this);

            var itemUnderMouse = this.GetTopLayoutElement(mousePosition);
            // The hover frame is hidden over the current selection, while resizing, and over the
            // selection indicator's own thumbs.
            if (itemUnderMouse == null || this.SelectedItem == itemUnderMouse
                || this.resizerControl.IsResizing || this.IsMouseOverResizerThumbs(e.OriginalSource as DependencyObject))
            {
                this.HoveredItem = null;
                return;
            }

            this.HoveredItem = itemUnderMouse;
        }

        private void EditAdorner_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!this.IsInEditMode)
            {
                return;
            }

            // the selection is from the editorAdorner so we select the renderSurface item
            if (this.renderSurface == null)
            {
                return;
            }

            Point mousePosition = e.GetPosition(this);
            var itemUnderMouse = this.GetTopLayoutElement(mousePosition);

            if (itemUnderMouse == null)
            {
                return;
            }

            // A tab header clicked inside a tab group is also made the selected tab.
            LayoutControlGroupBase parent = itemUnderMouse.ParentOfType<LayoutControlGroupBase>();

            LayoutControlTabGroupItem tabItem = itemUnderMouse as LayoutControlTabGroupItem;
            LayoutControlTabGroup tabGroup = parent as LayoutControlTabGroup;

            if (tabItem != null && tabGroup != null)
            {
                tabItem.IsSelected = true;
            }

            object actualItem = GetItem(itemUnderMouse, parent);

            // SelectedItem gets the data item behind the element; GetItem returns null when the
            // element has no parent group.
            this.SelectedItem = actualItem;
            // Set after SelectedItem, because the change callback clears the cached container; the
            // reverse order would lose it.
            this.selectedItemContainer = itemUnderMouse;
        }

        /// <summary>
        /// Clears the cached container, raises SelectionChanged and keeps the allowed actions its
        /// handlers left in the args, hides the hover frame, then posts a refresh of the selection
        /// indicator.
        /// </summary>
        private void OnSelectedItemChanged(object oldItem, object newItem)
        {
            this.selectedItemContainer = null;

            var args = this.RaiseSelectionChanged(oldItem, newItem);
            this.selectedItemAllowedActions = args.AllowedActions;

            this.HoveredItem = null;

            this.ScheduleUpdateContextItem();
        }

        /// <summary>
        /// Coalesces refresh requests: only the first call before the dispatcher runs posts work,
        /// and the flag is cleared just before UpdateContextItem, so a request made during it
        /// schedules another pass.
        /// </summary>
        private void ScheduleUpdateContextItem()
        {
            if (this.isUpdateContextItemScheduled)
            {
                return;
            }

            this.isUpdateContextItemScheduled = true;
            this.Dispatcher.BeginInvoke(
                (Action)delegate
                {
                    if (this.isUpdateContextItemScheduled)
                    {
                        this.isUpdateContextItemScheduled = false;

                        this.UpdateContextItem();
                    }
                });
        }

        private LayoutControlSelectionChangedEventArgs RaiseSelectionChanged(object oldItem, object newItem)
        {
            // The args are returned even with no handler attached, so their default allowed
            // actions then apply.
            var eh = this.SelectionChanged;
            var args = new LayoutControlSelectionChangedEventArgs(oldItem, newItem);

            if (eh != null)
            {
                eh(this, args);
            }
            return args;
        }

        /// <summary>
        /// Maps a point in this control to the element under it on the render surface, subtracting
        /// the border so the point is relative to the surface. Design mode first tries a visual hit
        /// test without that correction; a hit that is not a FrameworkElement, such as a content
        /// element from InputHitTest, resolves to its nearest FrameworkElement ancestor.
        /// </summary>
        private FrameworkElement GetElementAtPosition(Point position)
        {
            if (this.renderSurface == null)
            {
                return null;
            }

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                var hitTestResult = VisualTreeHelper.HitTest(this.renderSurface, position);
                if (hitTestResult != null)
                {
                    return hitTestResult.VisualHit as FrameworkElement ?? hitTestResult.VisualHit.ParentOfType<FrameworkElement>();
                }
            }

            var element = this.renderSurface.InputHitTest(new Point(position.X - this.BorderThickness.Left, position.Y - this.BorderThickness.Top));
            
            FrameworkElement fe = element as FrameworkElement;
            if (fe != null)
            {
                return fe;
            }

            DependencyObject dependencyObject = element as DependencyObject;
            if (dependencyObject != null)
            {
                return dependencyObject.ParentOfType<FrameworkElement>();
            }

            return null;
        }

        private FrameworkElement GetTopLayoutElement(Point mousePosition, bool allowOnlyContainers = false)
        {
            var elementUnderMouse = this.GetElementAtPosition(mousePosition);
            return GetFirstLayoutElementParent(elementUnderMouse, allowOnlyContainers);
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only edit mode repositions the selection indicator; outside it UpdateContextItem
            // gives the indicator no item.
            if (this.IsInEditMode)
            {
                this.ScheduleUpdatePositions();
            }
        }

        private void LayoutControlPanelArranged(object sender, RoutedEventArgs e)
        {
            if (this.IsInEditMode)
            {
                this.ScheduleUpdatePositions();
            }
            // Marking the event handled stops it at the innermost layout control, so outer ones do
            // not also react.
            e.Handled = true;
        }

        private void LayoutControlPanelVisualChildChanged(object sender, RoutedEventArgs e)
        {
            this.ScheduleUpdateContextItem();
            e.Handled = true;
        }

        private void ManipulationPane_ContextItemAlignmentChanged(object sender, RoutedEventArgs e)
        {
            // Input priority is below Render, so the request is only made after the pending layout
            // and render work; ScheduleUpdatePositions then posts once more at the default
            // priority.
            this.Dispatcher.BeginInvoke(new Action(this.ScheduleUpdatePositions), DispatcherPriority.Input);
            e.Handled = true;
        }

        /// <summary>
        /// Coalesced like ScheduleUpdateContextItem; the pending pass only repositions the
        /// selection indicator.
        /// </summary>
        private void ScheduleUpdatePositions()
        {
            if (this.isUpdatePositionsScheduled)
            {
                return;
            }

            this.isUpdatePositionsScheduled = true;
            this.Dispatcher.BeginInvoke((Action)delegate
            {
                if (this.isUpdatePositionsScheduled)
                {
                    this.isUpdatePositionsScheduled = false;
                    if (this.resizerControl != null)
                    {
                        this.resizerControl.UpdatePosition();
                    }
                }
            });
        }

        /// <summary>
        /// True only for a thumb inside this control's own selection indicator, so thumbs of a
        /// nested layout control's indicator do not count.
        /// </summary>
        private bool IsMouseOverResizerThumbs(DependencyObject originalSource)
        {
            if (originalSource == null)
            {
                return false;
            }

            Thumb thumb = originalSource.ParentOfType<Thumb>();
            if (thumb == null)
            {
                return false;
            }

            LayoutControlSelectionIndicator indicator = thumb.ParentOfType<LayoutControlSelectionIndicator>();

            return indicator == this.resizerControl;
        }

        /// <summary>
        /// Places and sizes the hover frame over the new hovered element, or hides it when there is
        /// none; the size is read once and does not follow later size changes of that element.
        /// </summary>
        private void OnHoveredItemChanged()
        {
            if (this.mouseOverIndicator == null)
            {
                return;
            }
            if (this.hoveredItem != null)
            {
                this.UpdateItemPositionInCanvas(this.mouseOverIndicator, this.hoveredItem, this);
                this.mouseOverIndicator.Width = this.hoveredItem.ActualWidth;
                this.mouseOverIndicator.Height = this.hoveredItem.ActualHeight;
                this.mouseOverIndicator.Visibility = Visibility.Visible;
            }
            else
            {
                this.mouseOverIndicator.Visibility = Visibility.Collapsed;
            }
        }

        private void ResizerControl_IsResizingChanged(object sender, EventArgs e)
        {
            // The start and the end of a resize both hide the hover frame.
            this.HoveredItem = null;
        }

        /// <summary>
        /// Recomputes the selected container from scratch, in edit mode only, hands it to the
        /// selection indicator, and derives the command flags: delete needs a hosting group,
        /// select-parent also needs that group to differ from this control. The requery afterwards
        /// updates bound command states.
        /// </summary>
        private void UpdateContextItem()
        {
            this.selectedItemContainer = null;
            LayoutControlGroupBase groupAddedTo = null;

            if (this.IsInEditMode && this.EnsureSelectedItemContainer())
            {
                groupAddedTo = this.selectedItemContainer.ParentOfType<LayoutControlGroupBase>();
            }

            this.resizerControl.SetContextItem(this.selectedItemContainer);
            this.resizerControl.UpdatePosition();

            canSelectParentItem = groupAddedTo != null && groupAddedTo != this;
            canDeleteSelectedItem = groupAddedTo != null;

            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Returns the cached container when present; otherwise finds the group whose Items hold
        /// SelectedItem, asks its generator for the container and falls back to the item itself. A
        /// result outside this control is discarded, so a stale selection yields false.
        /// </summary>
        private bool EnsureSelectedItemContainer()
        {
            if (this.selectedItemContainer != null)
            {
                return true;
            }

            var item = this.SelectedItem;
            var parentHost = this.GetParentGroupBaseRecursive(this, item);
            if (parentHost != null)
            {
                this.selectedItemContainer = parentHost.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;
                if (this.selectedItemContainer == null)
                {
                    this.selectedItemContainer = this.SelectedItem as FrameworkElement;
                }
            }
            if (this.selectedItemContainer != null && !this.IsAncestorOf(this.selectedItemContainer))
            {
                this.selectedItemContainer = null;
            }
            return this.selectedItemContainer != null;
        }

        /// <summary>
        /// Depth-first search for the group whose Items contain item by reference; it descends into
        /// nested groups and into tab item content when that content is a group, and returns null
        /// when nothing matches.
        /// </summary>
        private LayoutControlGroupBase GetParentGroupBaseRecursive(LayoutControlGroupBase root, object item)
        {
            foreach (var rootItem in root.Items)
            {
                if (rootItem == item)
                {
                    return root;
                }
                LayoutControlGroupBase group = rootItem as LayoutControlGroupBase;
                var tabItem = rootItem as LayoutControlTabGroupItem;
                if (tabItem != null)
                {
                    group = tabItem.Content as LayoutControlGroupBase;
                }

                if (group != null)
                {
                    LayoutControlGroupBase result = this.GetParentGroupBaseRecursive(group, item);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
