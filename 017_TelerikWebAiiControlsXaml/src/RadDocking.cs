/*
 * Automates a docking layout by finding its parts in the visual tree and replaying mouse drags
 * over screen coordinates. The lists of split containers, tool windows, open windows and compass
 * buttons are built on first read, kept, and cleared when a new automation reference is assigned.
 * Each dock method works out a target point from a split container, a pane group or the docking
 * panel's edges. Root docking drags straight to that point; other docking presses, moves, then
 * releases over a visible compass indicator. Overloads taking an undock direction first drag the
 * element a few pixels, then dock whatever tool window is last in ToolWindows.
 */
using System;
using System.Drawing;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using System.Collections.Generic;
using System.Linq;

using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadDocking : ItemsControl, IRadDocking
    {
        /// <summary>
        /// Cached split containers; null means not yet built, and AssignReference sets it back to
        /// null.
        /// </summary>
        private IList<IRadSplitContainer> panelContainers;
        /// <summary>
        /// Cached tool windows from the whole application, reset to null by AssignReference.
        /// </summary>
        private IList<IToolWindow> toolWindows;
        /// <summary>
        /// Cached subset of ToolWindows that were open when first read, reset to null by
        /// AssignReference.
        /// </summary>
        private IList<IToolWindow> visibleWindows;
        /// <summary>
        /// Cached visible compass indicators, reset to null by AssignReference; it holds whatever
        /// was visible at the first read.
        /// </summary>
        private IList<FrameworkElement> compassButtons;

        public RadDocking()
            : base()
        {
        }

        #region Properties

        /// <summary>
        /// Looked up by name on every read and never cached, so each access searches again beneath
        /// this control.
        /// </summary>
        public AutoHideArea LeftAutoHide
        {
            get
            {
                return Find.ByName<AutoHideArea>("LeftAutoHide");
            }
        }

        public AutoHideArea RightAutoHide
        {
            get
            {
                return Find.ByName<AutoHideArea>("RightAutoHide");
            }
        }

        public AutoHideArea TopAutoHide
        {
            get
            {
                return Find.ByName<AutoHideArea>("TopAutoHide");
            }
        }

        public AutoHideArea BottomAutoHide
        {
            get
            {
                return Find.ByName<AutoHideArea>("BottomAutoHide");
            }
        }

        /// <summary>
        /// Built once from the direct children of DockingPanel whose XamlTag is the split-container
        /// tag. Nested containers are not included.
        /// </summary>
        public IList<IRadSplitContainer> SplitContainers
        {
            get
            {
                if (panelContainers == null)
                {
                    this.panelContainers = new List<IRadSplitContainer>();
                    FrameworkElement panel = DockingPanel;
                    // With no DockingPanel the empty list is still cached and returned until
                    // AssignReference clears it.
                    if (panel != null)
                    {
                        foreach (FrameworkElement container in panel.Children)
                        {
                            if (SplitContainerXamlTag.Equals(container.XamlTag))
                            {
                                this.panelContainers.Add(container.CastAs<RadSplitContainer>());
                            }
                        }
                    }
                }

                return this.panelContainers;
            }
        }

        public IList<IToolWindow> ToolWindows
        {
            get
            {
                // The application's visual tree is refreshed on every read, even when the cached
                // list is returned unchanged.
                Application.VisualTree.Refresh();
                if (toolWindows == null)
                {
                    this.toolWindows = new List<IToolWindow>();
                    // The search covers the whole application, not only elements under this
                    // control. It replaces the empty list created on the line before.
                    this.toolWindows = Application.Find.AllByType<IToolWindow>();
                }

                return this.toolWindows;
            }
        }

        /// <summary>
        /// Filters ToolWindows by IsOpen once. A window opened or closed later is not reflected
        /// until AssignReference clears the cache.
        /// </summary>
        public IList<IToolWindow> VisibleWindows
        {
            get
            {
                if (this.visibleWindows == null)
                {
                    this.visibleWindows = new List<IToolWindow>();
                    // The foreach casts each IToolWindow to the concrete ToolWindow type to read
                    // IsOpen.
                    foreach (ToolWindow window in ToolWindows)
                    {
                        if (window.IsOpen)
                        {
                            this.visibleWindows.Add(window);
                        }
                    }
                }

                return this.visibleWindows;
            }
        }

        /// <summary>
        /// Collects the five indicators in a fixed order (center, left, right, top, bottom),
        /// keeping only those visible at the first read. Reading this before a drag shows the
        /// compass caches an empty list.
        /// </summary>
        public IList<FrameworkElement> CompassButtons
        {
            get
            {
                if (this.compassButtons == null)
                {
                    this.compassButtons = new List<FrameworkElement>();
                    AddElementIfVisible("PART_CenterIndicator", ref this.compassButtons);
                    AddElementIfVisible("PART_LeftIndicator", ref this.compassButtons);
                    AddElementIfVisible("PART_RightIndicator", ref this.compassButtons);
                    AddElementIfVisible("PART_TopIndicator", ref this.compassButtons);
                    AddElementIfVisible("PART_BottomIndicator", ref this.compassButtons);
                }

                return this.compassButtons;
            }
        }

        /// <summary>
        /// Searched by name inside DockingPanel on each read; returns null when the docking panel
        /// is not found.
        /// </summary>
        public DocumentHost DocumentHost
        {
            get
            {
                FrameworkElement panel = DockingPanel;
                if (panel != null)
                {
                    return panel.Find.ByName<DocumentHost>("DocumentHost");
                }

                return null;
            }
        }

        private string SplitContainerXamlTag
        {
            get
            {
                return "radsplitcontainer";
            }
        }

        /// <summary>
        /// Found by type name on each read. SplitContainers and DocumentHost check it for null, but
        /// GetRootDropPoint uses it directly.
        /// </summary>
        private FrameworkElement DockingPanel
        {
            get
            {
                return Find.ByType("DockingPanel");
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// After rebinding to a new element, clearing every cache forces the next read of each list
        /// to search the new element's tree.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            this.panelContainers = null;
            this.toolWindows = null;
            this.visibleWindows = null;
            this.compassButtons = null;
        }

        #endregion

        #region Methods

        #region Toggle Pin

        /// <summary>
        /// Both TogglePin overloads click the header pin and then refresh. This is the same
        /// sequence as GroupHeaderPin and AutoHidePaneHeaderPin.
        /// </summary>
        public void TogglePin(RadPaneGroup paneGroup)
        {
            paneGroup.HeaderPin();
            this.Refresh();
        }

        public void TogglePin(AutoHideArea hideArea)
        {
            hideArea.HeaderPin();
            this.Refresh();
        }
        #endregion

        #region GroupHeader Pin and Close
        public void GroupHeaderPin(RadPaneGroup paneGroup)
        {
            paneGroup.HeaderPin();
            this.Refresh();
        }

        public void GroupHeaderClose(RadPaneGroup paneGroup)
        {
            paneGroup.HeaderClose();
            this.Refresh();
        }
        #endregion

        #region AutoHideArea Pin
        public void AutoHidePaneHeaderPin(AutoHideArea autoHideArea)
        {
            autoHideArea.HeaderPin();
            this.Refresh();
        }
        #endregion

        #region Dock RadPane
        /// <summary>
        /// Grabs the pane at its center and drags it 30 pixels from the container's center toward
        /// the requested side. It then releases over the matching compass indicator.
        /// </summary>
        public void DockPaneInContainer(RadPane pane, RadSplitContainer targetContainer, DockPosition position)
        {           
            DragPaneToPoint(pane, GetContainerDropPoint(targetContainer, position), position);
            Refresh();
        }

        /// <summary>
        /// Undocks first, so the pane becomes a floating tool window, then docks the last tool
        /// window. The Refresh at the end of DockWindowInContainer covers this overload.
        /// </summary>
        public void DockPaneInContainer(
            FrameworkElement pane,
            RadSplitContainer targetContainer, 
            DockPosition position,
            DockingDragDirection undockDirection)
        {
             UndockPane(pane, undockDirection);
            // Takes the last entry of ToolWindows; an empty list makes the index -1 and throws
            // ArgumentOutOfRangeException. ToolWindows returns its cached list once built, so what
            // is last depends on when it was first read.
            DockWindowInContainer(ToolWindows[ToolWindows.Count - 1], targetContainer, position);
        }

        public void DockDocumentPaneInContainer(RadPane pane, RadSplitContainer targetContainer, DockPosition position)
        {
            DragPaneToPoint(pane, GetContainerDropPoint(targetContainer, position), position);
            Refresh();
        }

        /// <summary>
        /// Same sequence as the pane overload but with the larger document-pane undock distance.
        /// DockWindowInContainer already refreshes, so this path refreshes twice at the end.
        /// </summary>
        public void DockDocumentPaneInContainer(
            FrameworkElement pane,
            RadSplitContainer targetContainer, 
            DockPosition position,
            DockingDragDirection undockDirection)
        {
            UndockDocumentPane(pane, undockDirection);
            DockWindowInContainer(ToolWindows[ToolWindows.Count - 1], targetContainer, position);
            Refresh();
        }

        /// <summary>
        /// Undocks the document pane, then docks the last tool window onto the target pane group's
        /// compass. The refresh comes from DockWindowInPaneGroup.
        /// </summary>
        public void DockDocumentPaneInPaneGroup(
            FrameworkElement pane, 
            RadPaneGroup targetGroup, 
            DockPosition position,
            DockingDragDirection undockDirection)
        {
            UndockDocumentPane(pane, undockDirection);
            DockWindowInPaneGroup(ToolWindows[ToolWindows.Count - 1], targetGroup, position);
        }

        public void DockDocumentPaneInPaneGroup(RadPane pane, RadPaneGroup targetGroup, DockPosition position)
        {            
            DragPaneToPoint(pane, GetPaneGroupDropPoint(targetGroup, position), position);
            Refresh();
        }        

        /// <summary>
        /// Root docking uses a plain drag and release near a panel edge, with no compass step. A
        /// position other than the four sides throws from GetRootDropPoint.
        /// </summary>
        public void DockPaneInRoot(RadPane pane, DockPosition position)
        {
            DragPaneToRoot(pane, GetRootDropPoint(position));
            Refresh();
        }
        #endregion

        #region Dock RadPaneGroup
        /// <summary>
        /// A group is grabbed by its PaneHeader rather than its body, then dropped on the
        /// container's compass.
        /// </summary>
        public void DockGroupInContainer(RadPaneGroup paneGroup, RadSplitContainer targetContainer, DockPosition position)
        {
            DragGroupToPoint(paneGroup, GetContainerDropPoint(targetContainer, position), position);
            Refresh();
        }

        public void DockGroupInContainer(
            RadPaneGroup paneGroup,
            RadSplitContainer targetContainer, 
            DockPosition position,
            DockingDragDirection undockDirection)
        {
            // UndockGroup drags the group header out. The last tool window is then docked into the
            // container.
            UndockGroup(paneGroup, undockDirection);
            DockWindowInContainer(ToolWindows[ToolWindows.Count - 1], targetContainer, position);
        }

        public void DockGroupInPaneGroup(RadPaneGroup paneGroup, RadPaneGroup targetGroup, DockPosition position)
        {
            DragGroupToPoint(paneGroup, GetPaneGroupDropPoint(targetGroup, position), position);
            Refresh();
        }

        public void DockGroupInPaneGroup(
            RadPaneGroup paneGroup, 
            RadPaneGroup targetGroup, 
            DockPosition position,
            DockingDragDirection undockDirection)
        {
            UndockGroup(paneGroup, undockDirection);
            DockWindowInPaneGroup(ToolWindows[ToolWindows.Count - 1], targetGroup, position);
        }

        /// <summary>
        /// Drags the group header straight to a point just inside the docking panel's edge.
        /// </summary>
        public void DockGroupInRoot(RadPaneGroup paneGroup, DockPosition position)
        {
            DragGroupToRoot(paneGroup, GetRootDropPoint(position));
            Refresh();
        }
        #endregion        

        #region Dock ToolWindow
        /// <summary>
        /// A tool window is grabbed at the center of its HeaderElement and released over the
        /// compass indicator for the position.
        /// </summary>
        public void DockWindowInContainer(IToolWindow window, RadSplitContainer targetContainer, DockPosition position)
        {
            DragWindowToPoint(window, GetContainerDropPoint(targetContainer, position), position);
            Refresh();
        }

        public void DockWindowInPaneGroup(IToolWindow window, RadPaneGroup targetGroup, DockPosition position)
        {
            DragWindowToPoint(window, GetPaneGroupDropPoint(targetGroup, position), position);
            Refresh();
        }

        /// <summary>
        /// Takes the concrete ToolWindow type because DragWindowToRoot does, unlike the IToolWindow
        /// used by the other two methods.
        /// </summary>
        public void DockWindowInRoot(ToolWindow window, DockPosition position)
        {
            DragWindowToRoot(window, GetRootDropPoint(position));
            Refresh();
        }
        #endregion

        #region Undock

        /// <summary>
        /// Panes are dragged 20 pixels from their center; the same 20 applies to a group's header.
        /// </summary>
        public void UndockPane(FrameworkElement pane, DockingDragDirection direction)
        {            
            UndockElement(pane, 20, direction);
        }

        /// <summary>
        /// Document panes get a longer pull of 35 pixels from their center.
        /// </summary>
        public void UndockDocumentPane(FrameworkElement documentPane, DockingDragDirection direction)
        {
            UndockElement(documentPane, 35, direction);
        }

        /// <summary>
        /// The group is pulled by its PaneHeader, so its center is the start of the drag.
        /// </summary>
        public void UndockGroup(RadPaneGroup paneGroup, DockingDragDirection direction)
        {
            UndockElement(paneGroup.PaneHeader, 20, direction);
        }
        #endregion
        

        /// <summary>
        /// Starts at the container's screen-rectangle center and shifts 30 pixels toward the side.
        /// If GetCenterPoint gives (300,350), Left yields (270,350) and Bottom yields (300,380).
        /// Any other position leaves the center unchanged, which then drops on the center
        /// indicator.
        /// </summary>
        private static Point GetContainerDropPoint(RadSplitContainer container, DockPosition position)
        {
            Point dropPoint = container.GetScreenRectangle().GetCenterPoint();

            switch (position)
            {
                case DockPosition.Left:
                    dropPoint.X -= 30;
                    break;
                case DockPosition.Right:
                    dropPoint.X += 30;
                    break;
                case DockPosition.Top:
                    dropPoint.Y -= 30;
                    break;
                case DockPosition.Bottom:
                    dropPoint.Y += 30;
                    break;
            }

            return dropPoint;
        }

        /// <summary>
        /// Same 30-pixel shift as GetContainerDropPoint, applied to the pane group's own rectangle.
        /// </summary>
        private static Point GetPaneGroupDropPoint(RadPaneGroup panegroup, DockPosition position)
        {
            Point dropPoint = panegroup.GetScreenRectangle().GetCenterPoint();

            switch (position)
            {
                case DockPosition.Left:
                    dropPoint.X -= 30;
                    break;
                case DockPosition.Right:
                    dropPoint.X += 30;
                    break;
                case DockPosition.Top:
                    dropPoint.Y -= 30;
                    break;
                case DockPosition.Bottom:
                    dropPoint.Y += 30;
                    break;
            }

            return dropPoint;
        }

        /// <summary>
        /// Presses at the element's center, moves offset pixels in the direction, releases, then
        /// refreshes. With center (500,120), Down and offset 20, the release is at (500,140). An
        /// unlisted direction leaves end equal to start, so the press and release happen at one
        /// point.
        /// </summary>
        private void UndockElement(
           FrameworkElement element,
           int offset,
           DockingDragDirection direction)
        {           
            Point start = element.GetScreenRectangle().GetCenterPoint();
            Point end = start;

            switch (direction)
            {
                case DockingDragDirection.Down:
                    {
                        end.Y += offset;
                        break;
                    }
                case DockingDragDirection.Up:
                    {
                        end.Y -= offset;
                        break;
                    }
                case DockingDragDirection.Left:
                    {
                        end.X -= offset;
                        break;
                    }
                case DockingDragDirection.Right:
                    {
                        end.X += offset;
                        break;
                    }
            }

            DragPointToPoint(start, end);
            Refresh();
        }        

        /// <summary>
        /// Picks a point 10 pixels inside the requested edge of the docking panel. For a panel at
        /// (0,0) sized 800x600 with center (400,300), Left gives (10,300), Right gives (790,300)
        /// and Bottom gives (400,590). Top also moves 5 pixels left, giving (395,10).
        /// </summary>
        private Point GetRootDropPoint(DockPosition position)
        {
            Rectangle rect = DockingPanel.GetScreenRectangle();
            Point targetPoint = rect.GetCenterPoint();

            switch (position)
            {
                case DockPosition.Left:
                    {
                        targetPoint.X = rect.Left + 10;
                        break;
                    }
                case DockPosition.Right:
                    {
                        targetPoint.X = rect.Right - 10;
                        break;
                    }
                case DockPosition.Top:
                    {
                        targetPoint.X -= 5;
                        targetPoint.Y = rect.Top + 10;
                        break;
                    }
                case DockPosition.Bottom:
                    {
                        targetPoint.Y = rect.Bottom - 10;
                        break;
                    }
                default:
                    {
                        // Any position other than the four sides, such as a center value, has no
                        // root edge and is rejected.
                        throw new InvalidOperationException(
                            "Docking to root panel is possible only for Left, Right, Top and Bottom position!");
                    }
            }

            return targetPoint;
        }

        /// <summary>
        /// A pane is grabbed at the center of its whole rectangle, then dropped through the
        /// compass.
        /// </summary>
        private void DragPaneToPoint(RadPane pane, Point targetPoint, DockPosition position)
        {
            DockPointToPoint(pane.GetScreenRectangle().GetCenterPoint(), targetPoint, position);
        }

        /// <summary>
        /// Root drops need no compass, so a straight press-move-release is enough.
        /// </summary>
        private void DragPaneToRoot(RadPane pane, Point targetPoint)
        {
            DragPointToPoint(pane.GetScreenRectangle().GetCenterPoint(), targetPoint);
        }

        /// <summary>
        /// Groups are always grabbed by their PaneHeader, whether dropped on the root or on a
        /// compass.
        /// </summary>
        private void DragGroupToRoot(RadPaneGroup paneGroup, Point targetPoint)
        {
            DragPointToPoint(paneGroup.PaneHeader.GetScreenRectangle().GetCenterPoint(), targetPoint);
        }

        private void DragGroupToPoint(RadPaneGroup paneGroup, Point targetPoint, DockPosition position)
        {            
            DockPointToPoint(paneGroup.PaneHeader.GetScreenRectangle().GetCenterPoint(), targetPoint, position);
        }

        /// <summary>
        /// Tool windows are grabbed by HeaderElement, the part that moves the floating window.
        /// </summary>
        private void DragWindowToRoot(ToolWindow window, Point targetPoint)
        {
            DragPointToPoint(window.HeaderElement.GetScreenRectangle().GetCenterPoint(), targetPoint);
        }

        private void DragWindowToPoint(IToolWindow window, Point targetPoint, DockPosition position)
        {
            DockPointToPoint(window.HeaderElement.GetScreenRectangle().GetCenterPoint(), targetPoint, position);            
        }

        /// <summary>
        /// Hovers first so the press lands on the element under start. The button is held for the
        /// whole move and released at end.
        /// </summary>
        private void DragPointToPoint(Point start, Point end)
        {
            Application.Desktop.Mouse.HoverOver(start);
            Application.Desktop.Mouse.Click(MouseClickType.LeftDown, start);
            Application.Desktop.Mouse.Move(start, end);
            Application.Desktop.Mouse.Click(MouseClickType.LeftUp, end);
        }

        /// <summary>
        /// The button is left pressed after the move. DropCursorInCompass must follow, because it
        /// performs the release over the indicator.
        /// </summary>
        private void DockPointToPoint(Point start, Point end, DockPosition position)
        {
            Application.Desktop.Mouse.HoverOver(start);
            Application.Desktop.Mouse.Click(MouseClickType.LeftDown, start);
            Application.Desktop.Mouse.Move(start, end);
            // At this point the compass buttons should appear
            // It is needed to refresh visual trees in order to take into account their visibility
            Application.RefreshVisualTrees(); 
            DropCursorInCompass(position);
        }

        /// <summary>
        /// Refreshes again and finds every element with the indicator's name across the
        /// application, then takes the first visible one. If none is visible, indexing the empty
        /// list throws ArgumentOutOfRangeException with the mouse button still down.
        /// </summary>
        private void DropCursorInCompass(DockPosition position)
        {
            Application.RefreshVisualTrees();
            switch (position)
            {
                case DockPosition.Left:
                    {
                        Rectangle compassButtonRect = this.Application.Find.AllByName("PART_LeftIndicator")
                            .Where((compassBtn) => { return compassBtn.IsVisible; }).ToList()[0].GetScreenRectangle();
                        // Targets 5 pixels inside the indicator's outer left edge at its vertical
                        // center, e.g. a rectangle from x=400 to 440 gives x=405.
                        int x = compassButtonRect.Left + 5;
                        int y = compassButtonRect.GetCenterPoint().Y;
                        Point endPoint = new Point(x, y);
                        // The move starts from the operating system's current cursor position,
                        // which is where the drag left the pointer.
                        Point cursorStartPos = System.Windows.Forms.Control.MousePosition;
                        Application.Desktop.Mouse.Move(cursorStartPos, endPoint);
                        // Releasing here ends the drag begun in DockPointToPoint.
                        Application.Desktop.Mouse.Click(MouseClickType.LeftUp, endPoint);
                        break;
                    }
                case DockPosition.Right:
                    {
                        Rectangle compassButtonRect = this.Application.Find.AllByName("PART_RightIndicator")
                            .Where((compassBtn) => { return compassBtn.IsVisible; }).ToList()[0].GetScreenRectangle();
                        // Right mirrors Left, 5 pixels inside the indicator's right edge.
                        int x = compassButtonRect.Right - 5;
                        int y = compassButtonRect.GetCenterPoint().Y;
                        Point endPoint = new Point(x, y);
                        Point cursorStartPos = System.Windows.Forms.Control.MousePosition;
                        Application.Desktop.Mouse.Move(cursorStartPos, endPoint);
                        Application.Desktop.Mouse.Click(MouseClickType.LeftUp, endPoint);
                        break;
                    }
                case DockPosition.Top:
                    {
                        Rectangle compassButtonRect = this.Application.Find.AllByName("PART_TopIndicator")
                            .Where((compassBtn) => { return compassBtn.IsVisible; }).ToList()[0].GetScreenRectangle();
                        int x = compassButtonRect.GetCenterPoint().X;
                        // Top aims 5 pixels below the indicator's top edge at its horizontal
                        // center.
                        int y = compassButtonRect.Top + 5;
                        Point endPoint = new Point(x, y);
                        Point cursorStartPos = System.Windows.Forms.Control.MousePosition;
                        Application.Desktop.Mouse.Move(cursorStartPos, endPoint);
                        Application.Desktop.Mouse.Click(MouseClickType.LeftUp, endPoint);
                        break;
                    }
                case DockPosition.Bottom:
                    {
                        Rectangle compassButtonRect = this.Application.Find.AllByName("PART_BottomIndicator")
                            .Where((compassBtn) => { return compassBtn.IsVisible; }).ToList()[0].GetScreenRectangle();
                        int x = compassButtonRect.GetCenterPoint().X;
                        // Bottom aims 5 pixels above the indicator's bottom edge at its horizontal
                        // center.
                        int y = compassButtonRect.Bottom - 5;
                        Point endPoint = new Point(x, y);
                        Point cursorStartPos = System.Windows.Forms.Control.MousePosition;
                        Application.Desktop.Mouse.Move(cursorStartPos, endPoint);
                        Application.Desktop.Mouse.Click(MouseClickType.LeftUp, endPoint);
                        break;
                    }
                // Any position not a side lands on the exact center of the center indicator.
                default:
                    {
                        Rectangle compassButtonRect = this.Application.Find.AllByName("PART_CenterIndicator")
                            .Where((compassBtn) => { return compassBtn.IsVisible; }).ToList()[0].GetScreenRectangle();
                        int x = compassButtonRect.GetCenterPoint().X;
                        int y = compassButtonRect.GetCenterPoint().Y;
                        Point endPoint = new Point(x, y);
                        Point cursorStartPos = System.Windows.Forms.Control.MousePosition;
                        Application.Desktop.Mouse.Move(cursorStartPos, endPoint);
                        Application.Desktop.Mouse.Click(MouseClickType.LeftUp, endPoint);
                        break;
                    }
            }
        }

        /// <summary>
        /// Appends every visible element with the name, which can be more than one or none. Names
        /// with no visible match add nothing.
        /// </summary>
        private void AddElementIfVisible(string elementName, ref IList<FrameworkElement> collection)
        {
            List<FrameworkElement> list = Application.Find.AllByName(elementName).Where((e) => { return e.IsVisible; }).ToList();
            if (list.Count > 0)
            {
                foreach (FrameworkElement item in list)
                {
                    collection.Add(item);
                }
            }
        }
        #endregion
    }
}
