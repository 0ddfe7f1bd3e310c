/*
 * Wraps a live schedule-view control in a running app as a test-automation peer and exposes its
 * parts: the navigation header, time ruler panels, appointments panel, scroll bars and highlight
 * overlays. Most parts are looked up by name or type again on every access rather than kept. The
 * string-based methods resolve appointments, group headers and time ruler items by text, throw on
 * the first lookup that returns null, and then call overloads that take the resolved elements.
 * Position checks and mouse actions both work from on-screen rectangles, picking the axis from the
 * time ruler panel's orientation and the group headers' orientation, so the control must be
 * visible on screen when they run.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    using System;
    using System.Linq;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    using T = ArtOfTest.WebAii.Silverlight.FrameworkElement;
    using Control = ArtOfTest.WebAii.Silverlight.UI.Control;

    /// <summary>
    /// Builds on the generic Control peer, whose Find, GetProperty, SetProperty, Refresh and User
    /// members do the tree searches, native property access and real mouse input used throughout.
    /// </summary>
    public class RadScheduleView : Control, IRadScheduleView
    {
        /// <summary>
        /// Wrapper handed out by NavigationHeader and reused across calls; only its Element is
        /// swapped when the header is found again, so a caller holding the wrapper keeps working
        /// after the header is rebuilt.
        /// </summary>
        private INavigationHeader navigationHeader;
        /// <summary>
        /// The names given here are read and written on the native control through GetProperty and
        /// SetProperty, and the declared type matches the casts in the CurrentDate and
        /// ActiveViewDefinitionIndex getters.
        /// </summary>
        static AutomationProperty currentDate = new AutomationProperty("CurrentDate", typeof(DateTime));
        static AutomationProperty activeViewDefinitionIndex = new AutomationProperty("ActiveViewDefinitionIndex", typeof(int));

        /// <summary>
        /// Construct a peer wrapper around a natively existing RadScheduleView.
        /// 
        /// To be used when wrapping an EXISTING RadScheduleView.
        /// </summary>
        public RadScheduleView() { }

        /// <summary>
        /// Takes the first StackPanel under the header element, not a named part;
        /// NavigationDatePicker and DateHeaderText are built on it, so each access repeats the
        /// header search and this search.
        /// </summary>
        [Obsolete("The property is deprecated. Please use RadScheduleView.NavigationHeader.NavigationPanel property instead.")]
        public T NavigationPanel
        {
            get { return this.NavigationHeader.Element.Find.ByType<StackPanel>(); }
        }

        [Obsolete("The property is deprecated. Please use RadScheduleView.NavigationHeader.NavigationPanel.NavigationDatePicker property instead.")]
        public IRadDatePicker NavigationDatePicker
        {
            // Runs the NavigationPanel search on each access and then finds the picker part by
            // name inside that panel.
            get { return this.NavigationPanel.Find.ByName<RadDatePicker>("PART_NavigationPicker"); }
        }

        [Obsolete("The property is deprecated. Please use RadScheduleView.NavigationHeader.ViewButtonsListBox property instead.")]
        public ListBox ViewButtonsListBox
        {
            get { return this.NavigationHeader.Element.Find.ByName<ListBox>("ViewModeSelection"); }
        }

        [Obsolete("The property is deprecated. Please use RadScheduleView.NavigationHeader.NavigationPanel.DateHeaderText property instead.")]
        public string DateHeaderText
        {
            // Reads the second TextBlock (index 1) in the panel; if the panel holds fewer than two
            // TextBlocks the index is out of range.
            get { return this.NavigationPanel.Find.AllByType<TextBlock>()[1].Text; }
        }

        public DateTime CurrentDate
        {
            // Read from the native control each time; nothing is cached on this peer.
            get { return (DateTime)GetProperty(currentDate); }
            set { SetProperty(currentDate, value); }
        }

        public int ActiveViewDefinitionIndex
        {
            // This is the native property; GetActiveViewDefinitionIndex below reads the selected
            // index of the header's view list box instead, and the two are not tied together here.
            get { return (int)GetProperty(activeViewDefinitionIndex); }
            set { SetProperty(activeViewDefinitionIndex, value); }
        }

        public INavigationHeader NavigationHeader
        {
            get
            {
                // Searched on every access so that a header rebuilt by the control is picked up
                // before the cached wrapper is returned.
                T element = this.Find.ByName("ScheduleViewHeader");
                if (this.navigationHeader != null)
                {
                    // When the found element differs from the cached one, only the element is
                    // replaced, so the same wrapper instance is always returned after the first
                    // call.
                    if (element != this.navigationHeader.Element)
                    {
                        this.navigationHeader.Element = element;
                    }
                }
                else
                {
                    // First access creates the wrapper around whatever the search returned.
                    this.navigationHeader = new NavigationHeader(element);
                }
                return this.navigationHeader;
            }
        }

        /// <summary>
        /// Returns a native FrameworkElement using the name 'AppointmentsPanelGrid'.
        /// </summary>
        /// <returns>A native FrameworkElement using the name 'AppointmentsPanelGrid'.</returns>
        public T AppointmentsPanelGrid
        {
            // The rectangle of this grid serves as the visible viewport in
            // HorizontalScrollToVisible and VerticalScrollToVisible.
            get { return Find.ByName("AppointmentsPanelGrid"); }
        }

        public ITimeRulerPanel TimeRulerPanel
        {
            get
            {
                // Returns only the first panel with this part name. Every orientation check and
                // every text lookup of a ruler item in this class goes through this single panel,
                // while TimeRulerPanels lists all of them.
                return this.Find.ByName<TimeRulerPanel>("PART_TimeRulerPanel");
            }
        }

        public IList<ITimeRulerPanel> TimeRulerPanels
        {
            get
            {
                // Items are copied into a new list typed by the interface because a list of
                // TimeRulerPanel cannot be handed out as IList<ITimeRulerPanel>; with no panels
                // the list is empty.
                IList<ITimeRulerPanel> result = new List<ITimeRulerPanel>();
                foreach (TimeRulerPanel timeRulerPanel in this.Find.AllByType<TimeRulerPanel>())
                {
                    result.Add(timeRulerPanel);
                }
                return result;
            }
        }

        public ITimeRulerLinesPanel TimeRulerLinesPanel
        {
            // FirstOrDefault gives null when no panel has this name, instead of failing.
            get { return this.Find.AllByName<TimeRulerLinesPanel>("PART_TimeRulerLinesPanel").FirstOrDefault(); }
        }

        public T HeadersHeight
        {
            // HeadersHeight and HeadersWidth are used in two ways: their visibility decides
            // GroupHeadersOrientation, and their rectangles bound the all-day area in
            // IsAppointmentShownInTheAllDayArea.
            get { return Find.ByName("HeadersHeight"); }
        }

        public T HeadersWidth
        {
            get { return Find.ByName("HeadersWidth"); }
        }

        public ScrollBar VerticalScrollBar
        {
            // The element found by name is cast to the ScrollBar peer so its Value and parts can
            // be used by the scrolling methods.
            get { return Find.ByName("PART_VerticalScrollBar").CastAs<ScrollBar>(); }
        }

        public ScrollBar HorizontalScrollBar
        {
            get { return Find.ByName("PART_HorizontalScrollBar").CastAs<ScrollBar>(); }
        }

        [Obsolete("The HighlightedItem property is obsolated. Please use MouseOverHighlightedItem, SelectedHighlightedItems, SpecialSlotsHighlightedItems, ReadOnlyHighlightedItems, DragDropHighlightedItems or ResizeHighlightedItem.")]
        public IHighlightItem HighlightedItem
        {
            get
            {
                // Takes the last highlight item in find order, whatever its kind and whether or
                // not it is visible.
                return this.Find.AllByType<HighlightItem>().LastOrDefault();
            }
        }

        public Orientation GroupHeadersOrientation
        {
            get
            {
                // Horizontal wins when both header elements are visible. When neither is, an
                // ArgumentNullException is thrown, and every caller that reads this property (slot
                // clicks, drags, the all-day check) throws with it.
                if (HeadersHeight.IsVisible)
                    return Orientation.Horizontal;
                else if (HeadersWidth.IsVisible)
                    return Orientation.Vertical;
                else
                    throw new ArgumentNullException("There is no  group headers panel!");
            }
        }

        public IAppointmentsPanel AppointmentsPanel
        {
            get
            {
                // First appointments panel found by type; every lookup of an appointment or group
                // header by text in this class goes through it.
                return this.Find.ByType<AppointmentsPanel>();
            }
        }

        public ISchedulerWindow OpenedDialogWindow
        {
            get
            {
                // Waits for motion to stop so that a dialog still animating open is found in its
                // final state.
                Wait.ForNoMotion(500, 200, 15000);
                // The visual tree of the first app in the active browser is refreshed and then
                // searched as a whole, not this control's subtree; at least one app must exist or
                // the index fails. With no dialog open the result is null.
                SilverlightAppFinder.SilverlightApps(Manager.Current.ActiveBrowser)[0].RefreshVisualTrees();
                return SilverlightAppFinder.SilverlightApps(Manager.Current.ActiveBrowser)[0].Find.AllByType<SchedulerWindow>().FirstOrDefault();
            }
        }

        /// <summary>
        /// Each of these highlight properties scans every HighlightItem again and keeps visible
        /// ones whose ItemType equals one label; the list ones return an empty list when none
        /// match.
        /// </summary>
        public List<HighlightItem> SelectedHighlightedItems
        {
            get
            {
                return (from i in this.Find.AllByType<HighlightItem>() where i.IsVisible && i.ItemType == "Selection" select i).ToList();
            }
        }

        public List<HighlightItem> SpecialSlotsHighlightedItems
        {
            get
            {
                return (from i in this.Find.AllByType<HighlightItem>() where i.IsVisible && i.ItemType == "Special" select i).ToList();
            }
        }

        public List<HighlightItem> ReadOnlyHighlightedItems
        {
            get
            {
                return (from i in this.Find.AllByType<HighlightItem>() where i.IsVisible && i.ItemType == "ReadOnly" select i).ToList();
            }
        }

        public List<HighlightItem> DragDropHighlightedItems
        {
            get
            {
                return (from i in this.Find.AllByType<HighlightItem>() where i.IsVisible && i.ItemType == "DragDrop" select i).ToList();
            }
        }

        /// <summary>
        /// Single-valued kinds take the first visible match, or null when there is none.
        /// </summary>
        public HighlightItem ResizeHighlightedItem
        {
            get
            {
                return (from i in this.Find.AllByType<HighlightItem>() where i.IsVisible && i.ItemType == "Resize" select i).FirstOrDefault();
            }
        }

        public HighlightItem MouseOverHighlightedItem
        {
            get
            {
                return (from i in this.Find.AllByType<HighlightItem>() where i.IsVisible && i.ItemType == "MouseOver" select i).FirstOrDefault();
            }
        }

        /// <summary>
        /// Clicks the Forward navigate button of the RadScheduleView.
        /// </summary>
        public void NavigateForward()
        {
            // Goes through NavigationHeader, so the header is searched again before the click.
            this.NavigationHeader.NavigationPanel.NavigateForward();
        }

        /// <summary>
        /// Clicks the Back navigate button of the RadScheduleView.
        /// </summary>
        public void NavigateBack()
        {
            this.NavigationHeader.NavigationPanel.NavigateBack();
        }

        /// <summary>
        /// Changes the view of the RadScheduleView.
        /// </summary>
        /// <param name="viewIndex">The index of the view to be activated [zero-based].</param>
        public void ChangeView(int viewIndex)
        {
            // Two header layouts are handled: a list of view buttons, or, when that list is empty,
            // the first RadListBox under the header element.
            if (this.NavigationHeader.ViewButtons.Count > 0)
            {
                // Bounds check on the button count; for example with three buttons index 2 clicks
                // the third button and index 3 throws IndexOutOfRangeException.
                if (viewIndex < this.NavigationHeader.ViewButtons.Count & viewIndex >= 0)
                {
                    this.NavigationHeader.ViewButtons[viewIndex].User.Click();
                    // Waiting for motion and then Refresh lets later lookups see the tree of the
                    // newly shown view.
                    Wait.ForNoMotion(300, 200, 20000);
                    Refresh();
                }
                else
                    throw new IndexOutOfRangeException();
            }
            else
            {
                // Fallback layout: the view is chosen by selecting an item in the first list box
                // found under the header.
                IList<RadListBox> tiles = this.NavigationHeader.Element.Find.AllByType<RadListBox>();
                if (tiles.Count > 0)
                {
                    RadListBox viewsBox = tiles.FirstOrDefault();
                    // Same bounds check as above, against the item count of that list box.
                    if (viewIndex < viewsBox.Items.Count & viewIndex >= 0)
                    {
                        viewsBox.SelectItem(viewIndex);
                        Wait.ForNoMotion(300, 200, 20000);
                        Refresh();
                    }
                    else
                        throw new IndexOutOfRangeException();
                }
                else
                    throw new NullReferenceException("No buttons are found!");
            }
        }

        /// <summary>
        /// Changes the view of the RadScheduleView.
        /// </summary>
        /// <param name="viewText">The text of the view to be activated.</param>
        public void ChangeView(string viewText)
        {
            // The loop does not stop at a match, so if several buttons share the text the last one
            // is clicked.
            ListBoxItem viewItemToBeActivated = null;
            foreach (IListBoxItem viewButton in this.NavigationHeader.ViewButtons)
            {
                // Compared after GetListBoxItemText strips the leading underscore of the four
                // known labels, so "Day" matches a button whose text is "_Day". Only the view
                // buttons are searched here, not the list-box fallback used by the index overload.
                if (GetListBoxItemText(viewButton) == viewText)
                {
                    viewItemToBeActivated = viewButton as ListBoxItem;
                }
            }
            // A missing match, or a match that is not a ListBoxItem, leaves the variable null and
            // ends in the exception below.
            if (viewItemToBeActivated != null)
            {
                viewItemToBeActivated.User.Click();
                Wait.ForNoMotion(300, 200, 20000);
                Refresh();
            }
            else
                throw new ArgumentNullException(string.Format("Cannot locate View with text \"{0}\"!", viewText));
        }

        public string GetActiveViewDefinitionText()
        {
            // Uses the list box selected index to index ViewButtons, so it relies on both listing
            // the views in the same order.
            IListBoxItem item = this.NavigationHeader.ViewButtons[GetActiveViewDefinitionIndex()];
            return GetListBoxItemText(item);
        }

        public int GetActiveViewDefinitionIndex()
        {
            return this.NavigationHeader.ViewButtonsListBox.SelectedIndex;
        }

        public ITimeRulerMonthViewItem GetMonthViewTimeRulerItemByTextAndGroupHeader(string timeRulerText, string groupHeaderText)
        {
            // The group header is found first; the panel whose first month-view item lies inside
            // that header's rectangle is taken as the panel for that group.
            IGroupHeader groupHeader = this.AppointmentsPanel.GetGroupHeaderByText(groupHeaderText, true);
            foreach (var panel in TimeRulerPanels)
            {
                if (panel.TimeRulerMonthViewItems.Count > 0)
                {
                    if (IsElementInGroupHeader(panel.TimeRulerMonthViewItems.FirstOrDefault() as T, groupHeader))
                    {
                        // Returns the first item in that panel whose text matches exactly, or
                        // null; the remaining panels are not checked once a panel matches.
                        return panel.TimeRulerMonthViewItems.Where(item => item.Text == timeRulerText).FirstOrDefault();
                    }
                }
            }
            // Reached when no panel has month-view items inside the group header.
            return null;
        }

        public bool IsElementInTimeInterval(T element, ITimeRulerItem timeRulerItem)
        {
            // Both rectangles are screen coordinates, so the element and the ruler item must be
            // laid out on screen at the same time.
            System.Drawing.Rectangle elementRect = element.GetScreenRectangle();
            System.Drawing.Rectangle timeRulerRect = (timeRulerItem as T).GetScreenRectangle();
            // Only the axis of the ruler is checked. For a horizontal ruler item spanning x 100 to
            // 200, an element from 110 to 190 is inside, one from 110 to 205 is not; equal edges
            // count as inside.
            if (TimeRulerPanel.Orientation == Orientation.Horizontal)
            {
                if (elementRect.Left >= timeRulerRect.Left && elementRect.Right <= timeRulerRect.Right)
                    return true;
            }
            else
            {
                if (elementRect.Top >= timeRulerRect.Top && elementRect.Bottom <= timeRulerRect.Bottom)
                    return true;
            }

            return false;
        }

        public bool IsElementInTimeInterval(T element, ITimeRulerItem startTimeRulerItem, ITimeRulerItem endTimeRulerItem)
        {
            System.Drawing.Rectangle elementRect = element.GetScreenRectangle();
            System.Drawing.Rectangle startTimeRulerRect = (startTimeRulerItem as T).GetScreenRectangle();
            System.Drawing.Rectangle endTimeRulerRect = (endTimeRulerItem as T).GetScreenRectangle();

            // With a horizontal ruler the element must end at or before the end item's left edge;
            // with a vertical ruler it may extend to the end item's bottom edge.
            if (TimeRulerPanel.Orientation == Orientation.Horizontal)
            {
                // Example: start item Left 100, end item Left 300; an element from x 120 to 290 is
                // inside, one from 120 to 310 is not.
                if (elementRect.Left >= startTimeRulerRect.Left && elementRect.Right <= endTimeRulerRect.Left)
                    return true;
            }
            else
            {
                if (elementRect.Top >= startTimeRulerRect.Top && elementRect.Bottom <= endTimeRulerRect.Bottom)
                    return true;
            }
            return false;
        }

        public bool IsElementInGroupHeader(T element, IGroupHeader groupHeader)
        {
            // Full two-dimensional containment: every edge of the element must lie within the
            // header's rectangle, equal edges included.
            return (groupHeader as T).GetScreenRectangle().Contains(element.GetScreenRectangle());
        }

        public bool IsElementInSlot(T element, IGroupHeader groupHeader, ITimeRulerItem timeRulerItem)
        {
            // A slot is the crossing of a time interval and a group, so both checks must pass.
            if (IsElementInTimeInterval(element, timeRulerItem) && IsElementInGroupHeader(element, groupHeader))
                return true;

            return false;
        }

        public bool IsElementInSlot(T element, IGroupHeader groupHeader, ITimeRulerItem startTimeRulerItem, ITimeRulerItem endTimeRulerItem)
        {
            if (IsElementInGroupHeader(element, groupHeader) && IsElementInTimeInterval(element, startTimeRulerItem, endTimeRulerItem))
                return true;
            return false;
        }

        public bool IsAppointmentShownInTheAllDayArea(string appointmentSubject)
        {
            // Throws when no appointment has this subject; otherwise the check depends on which
            // header element is visible.
            IAppointmentItem appointment = this.AppointmentsPanel.GetAppointmentBySubject(appointmentSubject, true);
            if (appointment != null)
            {
                // GroupHeadersOrientation throws when neither header element is visible, before
                // the null checks below are reached.
                if (GroupHeadersOrientation == Orientation.Horizontal)
                {
                    if (HeadersHeight != null)
                        return HeadersHeight.GetScreenRectangle().Contains((appointment as T).GetScreenRectangle());
                    else
                        throw new ArgumentNullException("Cannot find the \"HeadersHeight\" element!");
                }
                else
                {
                    if (HeadersWidth != null)
                        return HeadersWidth.GetScreenRectangle().Contains((appointment as T).GetScreenRectangle());
                    else
                        throw new ArgumentNullException("Cannot find the \"HeadersWidth\" element!");
                }
            }
            else
                throw new ArgumentNullException(string.Format("Cannot find appointment with subject \"{0}\"!", appointmentSubject));
        }

        public bool IsAppoinmentInGroupHeader(IAppointmentItem appointment, IGroupHeader groupHeader)
        {
            // The appointment is used through its element peer so its screen rectangle can be
            // compared.
            return IsElementInGroupHeader(appointment as T, groupHeader);
        }

        public bool IsAppoinmentInGroupHeader(string appointmentSubject, string groupHeaderText)
        {
            // Each lookup is checked in turn and the first one that finds nothing throws, naming
            // the text it searched for.
            IAppointmentItem appointment = this.AppointmentsPanel.GetAppointmentBySubject(appointmentSubject, true);
            if (appointment != null)
            {
                IGroupHeader groupHeader = this.AppointmentsPanel.GetGroupHeaderByText(groupHeaderText, true);
                if (groupHeader != null)
                    return IsAppoinmentInGroupHeader(appointment, groupHeader);
                else
                    throw new ArgumentNullException(string.Format("Cannot locate group header with text \"{0}\"!", groupHeaderText));
            }
            else
                throw new ArgumentNullException(string.Format("Cannot locate appointment with subject \"{0}\"!", appointmentSubject));
        }

        public bool IsAppoinmentInTimeInterval(IAppointmentItem appointment, ITimeRulerItem timeRulerItem)
        {
            return IsElementInTimeInterval(appointment as T, timeRulerItem);
        }

        public bool IsAppoinmentInTimeInterval(string appointmentSubject, string timeRulerItemText)
        {
            IAppointmentItem appointment = this.AppointmentsPanel.GetAppointmentBySubject(appointmentSubject, true);
            if (appointment != null)
            {
                // The ruler item is resolved from the single panel returned by TimeRulerPanel, not
                // from all ruler panels.
                ITimeRulerItem timeRulerItem = this.TimeRulerPanel.GetTimeRulerByText(timeRulerItemText, true);
                if (timeRulerItem != null)
                    return IsAppoinmentInTimeInterval(appointment, timeRulerItem);
                else
                    throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", timeRulerItemText));
            }
            else
                throw new ArgumentNullException(string.Format("Cannot locate appointment with subject \"{0}\"!", appointmentSubject));
        }

        public bool IsAppoinmentInTimeInterval(IAppointmentItem appointment, ITimeRulerItem startTimeRulerItem, ITimeRulerItem endTimeRulerItem)
        {
            return IsElementInTimeInterval(appointment as T, startTimeRulerItem, endTimeRulerItem);
        }

        public bool IsAppoinmentInTimeInterval(string appointmentSubject, string startTimeRulerItemText, string endTimeRulerItemText)
        {
            IAppointmentItem appointment = this.AppointmentsPanel.GetAppointmentBySubject(appointmentSubject, true);
            if (appointment != null)
            {
                ITimeRulerItem startTimeRulerItem = this.TimeRulerPanel.GetTimeRulerByText(startTimeRulerItemText, true);
                if (startTimeRulerItem != null)
                {
                    ITimeRulerItem endTimeRulerItem = this.TimeRulerPanel.GetTimeRulerByText(endTimeRulerItemText, true);
                    if (endTimeRulerItem != null)
                        return IsAppoinmentInTimeInterval(appointment, startTimeRulerItem, endTimeRulerItem);
                    else
                        throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", endTimeRulerItemText));
                }
                else
                    throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", startTimeRulerItemText));
            }
            else
                throw new ArgumentNullException(string.Format("Cannot locate appointment with subject \"{0}\"!", appointmentSubject));
        }

        public bool IsAppoinmentInSlot(IAppointmentItem appointment, IGroupHeader groupHeader, ITimeRulerItem timeRulerItem)
        {
            return IsElementInSlot(appointment as T, groupHeader, timeRulerItem);
        }

        public bool IsAppoinmentInSlot(string appointmentSubject, string groupHeaderText, string timeRulerItemText)
        {
            // Unlike the other overloads, every appointment with this subject is collected; an
            // empty list throws.
            IList<IAppointmentItem> appointments = this.AppointmentsPanel.GetAllAppointmentsBySubject(appointmentSubject, true);
            if (appointments.Count != 0)
            {
                IGroupHeader groupHeader = this.AppointmentsPanel.GetGroupHeaderByText(groupHeaderText, true);
                if (groupHeader != null)
                {
                    ITimeRulerItem timeRulerItem = this.TimeRulerPanel.GetTimeRulerByText(timeRulerItemText, true);
                    if (timeRulerItem != null)
                    {
                        // Results are OR-ed over all appointments without stopping early, so the
                        // answer is true when any one of them lies in the slot; for example with
                        // two matches, one inside and one outside, the result is true.
                        bool result = false;
                        foreach (IAppointmentItem appointment in appointments)
                        {
                            result |= IsAppoinmentInSlot(appointment, groupHeader, timeRulerItem);
                        }
                        return result;
                    }
                    else
                        throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", timeRulerItemText));
                }
                else
                    throw new ArgumentNullException(string.Format("Cannot locate group header with text \"{0}\"!", groupHeaderText));
            }
            else
                throw new ArgumentNullException(string.Format("Cannot locate appointment with subject \"{0}\"!", appointmentSubject));
        }

        public bool IsAppoinmentInSlot(IAppointmentItem appointment, IGroupHeader groupHeader, ITimeRulerItem startTimeRulerItem, ITimeRulerItem endTimeRulerItem)
        {
            return IsElementInSlot(appointment as T, groupHeader, startTimeRulerItem, endTimeRulerItem);
        }

        /// <summary>
        /// This overload checks only the one appointment returned by GetAppointmentBySubject, not
        /// all that share the subject.
        /// </summary>
        public bool IsAppoinmentInSlot(string appointmentSubject, string groupHeaderText, string startTimeRulerItemText, string endTimeRulerItemText)
        {
            IAppointmentItem appointment = this.AppointmentsPanel.GetAppointmentBySubject(appointmentSubject, true);
            if (appointment != null)
            {
                IGroupHeader groupHeader = this.AppointmentsPanel.GetGroupHeaderByText(groupHeaderText, true);
                if (groupHeader != null)
                {
                    ITimeRulerItem startTimeRulerItem = this.TimeRulerPanel.GetTimeRulerByText(startTimeRulerItemText, true);
                    if (startTimeRulerItem != null)
                    {
                        ITimeRulerItem endTimeRulerItem = this.TimeRulerPanel.GetTimeRulerByText(endTimeRulerItemText, true);
                        if (endTimeRulerItem != null)
                            return IsAppoinmentInSlot(appointment, groupHeader, startTimeRulerItem, endTimeRulerItem);
                        else
                            throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", endTimeRulerItemText));
                    }
                    else
                        throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", startTimeRulerItemText));
                }
                else
                    throw new ArgumentNullException(string.Format("Cannot locate group header with text \"{0}\"!", groupHeaderText));
            }
            else
                throw new ArgumentNullException(string.Format("Cannot locate appointment with subject \"{0}\"!", appointmentSubject));
        }

        /// <summary>
        /// Performs a click with the specified mouse button type in the applicate slot.
        /// </summary>
        /// <param name="clickType">The mouse click type to perform.</param>
        public void ClickInSlot(MouseClickType clickType, IGroupHeader groupHeader, ITimeRulerItem timeRulerItem, bool shouldScrollToSlot)
        {
            // Scrolling, when asked for, brings the ruler item and then the group header into view
            // along their own axes; the boolean each scroll call returns is ignored.
            System.Drawing.Point point = new System.Drawing.Point();
            if (shouldScrollToSlot)
            {
                if (this.TimeRulerPanel.Orientation == Orientation.Horizontal)
                {
                    HorizontalScrollToVisible(timeRulerItem as T);
                }
                else
                {
                    VerticalScrollToVisible(timeRulerItem as T);
                }
                if (GroupHeadersOrientation == Orientation.Horizontal)
                {
                    HorizontalScrollToVisible(groupHeader as T);
                }
                else
                {
                    VerticalScrollToVisible(groupHeader as T);
                }
            }


            // The click point is built from the ruler item's centre on the ruler axis. On the
            // other axis it is the group header's centre, unless headers and ruler run the same
            // way, in which case it is 5 pixels past the ruler item's outer edge. Example: both
            // horizontal, ruler item spanning x 100 to 200 with bottom 40 gives the point (150,
            // 45).
            if (this.TimeRulerPanel.Orientation == Orientation.Horizontal)
            {
                point.X = (timeRulerItem as T).GetScreenRectangle().GetCenterPoint().X;
                if (GroupHeadersOrientation == Orientation.Horizontal)
                {
                    point.Y = (timeRulerItem as T).GetScreenRectangle().Bottom + 5;
                }
                else
                {
                    point.Y = (groupHeader as T).GetScreenRectangle().GetCenterPoint().Y;
                }
            }
            else
            {
                point.Y = (timeRulerItem as T).GetScreenRectangle().GetCenterPoint().Y;
                if (GroupHeadersOrientation == Orientation.Horizontal)
                {
                    point.X = (groupHeader as T).GetScreenRectangle().GetCenterPoint().X;
                }
                else
                {
                    point.X = (timeRulerItem as T).GetScreenRectangle().Right + 5;
                }
            }
            // The point is computed after any scrolling, so it reflects the positions after the
            // slot was brought into view.
            this.User.ClickPoint(clickType, point);
        }

        /// <summary>
        /// Performs a click with the specified mouse button type in the applicate slot.
        /// </summary>
        /// <param name="clickType">The mouse click type to perform.</param>
        public void ClickInSlot(MouseClickType clickType, string groupHeaderText, string timeRulerItemText, bool shouldScrollToSlot)
        {
            IGroupHeader groupHeader = this.AppointmentsPanel.GetGroupHeaderByText(groupHeaderText, true);
            if (groupHeader != null)
            {
                ITimeRulerItem timeRulerItem = this.TimeRulerPanel.GetTimeRulerByText(timeRulerItemText, true);
                if (timeRulerItem != null)
                {
                    ClickInSlot(clickType, groupHeader, timeRulerItem, shouldScrollToSlot);
                }
                else
                 throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", timeRulerItemText));
            }
            else
                throw new ArgumentNullException(string.Format("Cannot locate group header with text \"{0}\"!", groupHeaderText));
        }

        public bool IsHighlightedItemInSlot(string groupHeaderText, string timeRulerItemText)
        {
            // Resolves the header and then the ruler item, throwing on the first one not found.
            IGroupHeader groupHeader = this.AppointmentsPanel.GetGroupHeaderByText(groupHeaderText, true);
            if (groupHeader != null)
            {
                ITimeRulerItem timeRulerItem = this.TimeRulerPanel.GetTimeRulerByText(timeRulerItemText, true);
                if (timeRulerItem != null)
                {
                    // Only the first visible selection highlight is checked; when there is none,
                    // the result is false.
                    HighlightItem selectedItem = this.SelectedHighlightedItems.FirstOrDefault();
                    return selectedItem != null && IsElementInSlot(selectedItem, groupHeader, timeRulerItem);
                }
                else
                    throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", timeRulerItemText));
            }
            else
                throw new ArgumentNullException(string.Format("Cannot locate group header with text \"{0}\"!", groupHeaderText));
        }

        public bool DragAppointmentToSlot(IAppointmentItem sourceAppointment, IGroupHeader groupHeader, ITimeRulerItem timeRulerItem)
        {
            // Chain of convenience overloads: this one drops the appointment, the next uses the
            // centre of each element with zero offsets.
            return DragAppointmentToSlot(sourceAppointment, groupHeader, timeRulerItem, true);
        }

        public bool DragAppointmentToSlot(IAppointmentItem sourceAppointment, IGroupHeader groupHeader, ITimeRulerItem timeRulerItem, bool shouldDrop)
        {
            return DragAppointmentToSlot(sourceAppointment, OffsetReference.AbsoluteCenter, 0, 0, groupHeader, OffsetReference.AbsoluteCenter, 0, 0, timeRulerItem, OffsetReference.AbsoluteCenter, 0, 0, shouldDrop);
        }

        public bool DragAppointmentToSlot(IAppointmentItem sourceAppointment, OffsetReference appointmentOffsetRef, int appointmentXOffset, int appointmentYOffset, IGroupHeader groupHeader, OffsetReference headertOffsetRef, int headerXOffset, int headerYOffset, ITimeRulerItem timeRulerItem, OffsetReference timeRulerOffsetRef, int timeRulerXOffset, int timeRulerYOffset, bool shouldDrop)
        {
            // This changes the mouse move interval on the shared desktop mouse, and the new value
            // stays in force after the method returns.
            Manager.Current.Desktop.Mouse.MouseMoveIntervalTime = 150;
            float simulateMoveSpeed = Manager.Current.Settings.SimulatedMouseMoveSpeed;
            // Passed to GetPointForSlot as the distance past the ruler item's edge when headers
            // and ruler share an orientation.
            int ofset = 5;

            // The grab point is computed from the appointment's rectangle using the given
            // reference and offsets, for example its absolute centre when both offsets are zero.
            System.Drawing.Point start = ArtOfTest.WebAii.Win32.Mouse.CalculateOffset((sourceAppointment as T).GetScreenRectangle(), new System.Drawing.Point(appointmentXOffset, appointmentYOffset), appointmentOffsetRef);
            System.Drawing.Point drop = GetPointForSlot(groupHeader, headertOffsetRef, headerXOffset, headerYOffset, timeRulerItem, timeRulerOffsetRef, timeRulerXOffset, timeRulerYOffset, ofset);

            // With shouldDrop the button is pressed at the start, held for the pause, and then a
            // full drag and drop is done to the slot point.
            if (shouldDrop)
            {
                Manager.Current.Desktop.Mouse.Click(MouseClickType.LeftDown, start);
                // !!!!!PROBLEM With the tests - the test takes the draging action to fast and sometimes does not drag the appointment in the slot!!!!!
                System.Threading.Thread.Sleep(800);
                Manager.Current.Desktop.Mouse.DragDrop(start, drop);
                Manager.Current.Desktop.NotifyMouseAction(drop);
            }
            else
            {
                // Without a drop the button is pressed twice and the mouse only moved; no button
                // release is sent here, so the drag is still in progress when the method returns.
                Manager.Current.Desktop.Mouse.Click(MouseClickType.LeftDown, start);
                System.Threading.Thread.Sleep(800);
                Manager.Current.Desktop.Mouse.Click(MouseClickType.LeftDown, start);
                Manager.Current.Desktop.Mouse.Move(start, drop);
                Manager.Current.Desktop.NotifyMouseAction(drop);
            }
            // Always returns true; success of the drag is not checked.
            return true;
        }

        public bool DragAppointmentToSlot(string sourceAppointmentSubject, string groupHeaderText, string timeRulerItemText)
        {
            return DragAppointmentToSlot(sourceAppointmentSubject, groupHeaderText, timeRulerItemText, true);
        }

        public bool DragAppointmentToSlot(string sourceAppointmentSubject, string groupHeaderText, string timeRulerItemText, bool shouldDrop)
        {
            // Each lookup is checked in turn and the first one that finds nothing throws before
            // any mouse input is sent.
            IAppointmentItem sourceAppointment = this.AppointmentsPanel.GetAppointmentBySubject(sourceAppointmentSubject, true);
            if (sourceAppointment != null)
            {
                IGroupHeader groupHeader = this.AppointmentsPanel.GetGroupHeaderByText(groupHeaderText, true);
                if (groupHeader != null)
                {
                    ITimeRulerItem timeRulerItem = this.TimeRulerPanel.GetTimeRulerByText(timeRulerItemText, true);
                    if (timeRulerItem != null)
                        return DragAppointmentToSlot(sourceAppointment, groupHeader, timeRulerItem, shouldDrop);
                    else
                     throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", timeRulerItemText));
                }
                else
                    throw new ArgumentNullException(string.Format("Cannot locate group header with text \"{0}\"!", groupHeaderText));
            }
            else
                throw new ArgumentNullException(string.Format("Cannot locate appointment with subject \"{0}\"!", sourceAppointmentSubject));
        }

        public void DragToSelectSlots(string startGroupHeaderText, string startTimeRulerItemText, string endGroupHeaderText, string endTimeRulerItemText, bool shouldDrop)
        {
            // Four lookups are done in order (start header, start ruler item, end header, end
            // ruler item), and the first one that finds nothing throws.
            IGroupHeader startGroupHeader = this.AppointmentsPanel.GetGroupHeaderByText(startGroupHeaderText, true);
            if (startGroupHeader != null)
            {
                ITimeRulerItem startTimeRulerItem = this.TimeRulerPanel.GetTimeRulerByText(startTimeRulerItemText, true);
                if (startTimeRulerItem != null)
                {
                    IGroupHeader endGroupHeader = this.AppointmentsPanel.GetGroupHeaderByText(endGroupHeaderText, true);
                    if (endGroupHeader != null)
                    {
                        ITimeRulerItem endTimeRulerItem = this.TimeRulerPanel.GetTimeRulerByText(endTimeRulerItemText, true);
                        if (endTimeRulerItem != null)
                        {
                            DragToSelectSlots(startGroupHeader, startTimeRulerItem, endGroupHeader, endTimeRulerItem, shouldDrop);
                        }
                        else
                         throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", endTimeRulerItemText));
                    }
                    else
                        throw new ArgumentNullException(string.Format("Cannot locate group header with text \"{0}\"!", endGroupHeaderText));
                }
                else
                    throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", startTimeRulerItemText));
            }
            else
                throw new ArgumentNullException(string.Format("Cannot locate group header with text \"{0}\"!", startGroupHeaderText));
        }

        public void DragToSelectSlots(IGroupHeader startGroupHeader, ITimeRulerItem startTimeRulerItem, IGroupHeader endGroupHeader, ITimeRulerItem endTimeRulerItem, bool shouldDrop = true)
        {
            // Uses the centre of every element with zero offsets; shouldDrop defaults to true when
            // left out.
            DragToSelectSlots(startGroupHeader, OffsetReference.AbsoluteCenter, 0, 0, startTimeRulerItem, OffsetReference.AbsoluteCenter, 0, 0, endGroupHeader, OffsetReference.AbsoluteCenter, 0, 0, endTimeRulerItem, OffsetReference.AbsoluteCenter, 0, 0, shouldDrop);
        }

        public void DragToSelectSlots(IGroupHeader startGroupHeader, OffsetReference startHeadertOffsetRef, int startHeaderXOffset, int startHeaderYOffset, ITimeRulerItem startTimeRulerItem, OffsetReference startTimeRulerOffsetRef, int startTimeRulerXOffset, int startTimeRulerYOffset, IGroupHeader endgroupHeader, OffsetReference endHeadertOffsetRef, int endHeaderXOffset, int endHeaderYOffset, ITimeRulerItem endTimeRulerItem, OffsetReference endTimeRulerOffsetRef, int endTimeRulerXOffset, int endTimeRulerYOffset, bool shouldDrop)
        {
            int ofset = 5;
            // Both points are computed before the mouse moves and no scrolling is done here, so
            // both slots must already be on screen.
            System.Drawing.Point start = GetPointForSlot(startGroupHeader, startHeadertOffsetRef, startHeaderXOffset, startHeaderYOffset, startTimeRulerItem, startTimeRulerOffsetRef, startTimeRulerXOffset, startTimeRulerYOffset, ofset);
            System.Drawing.Point drop = GetPointForSlot(endgroupHeader, endHeadertOffsetRef, endHeaderXOffset, endHeaderYOffset, endTimeRulerItem, endTimeRulerOffsetRef, endTimeRulerXOffset, endTimeRulerYOffset, ofset);
            // Same press, pause and drag sequence as in DragAppointmentToSlot; without a drop no
            // button release is sent.
            if (shouldDrop)
            {
                Manager.Current.Desktop.Mouse.Click(MouseClickType.LeftDown, start);
                // !!!!!PROBLEM With the tests - the test takes the draging action to fast and sometimes does not drag the appointment in the slot!!!!!
                System.Threading.Thread.Sleep(800);
                Manager.Current.Desktop.Mouse.DragDrop(start, drop);
                Manager.Current.Desktop.NotifyMouseAction(drop);
            }
            else
            {
                Manager.Current.Desktop.Mouse.Click(MouseClickType.LeftDown, start);
                System.Threading.Thread.Sleep(800);
                Manager.Current.Desktop.Mouse.Click(MouseClickType.LeftDown, start);
                Manager.Current.Desktop.Mouse.Move(start, drop);
                Manager.Current.Desktop.NotifyMouseAction(drop);
            }
        }

        public bool DragAppointmentToAppointment(IAppointmentItem sourceAppointment, IAppointmentItem destinationAppointment, DropLocationType dropLocation)
        {
            float simulateMoveSpeed = Manager.Current.Settings.SimulatedMouseMoveSpeed;
            System.Drawing.Point dropPoint = new System.Drawing.Point();

            // The drop point is derived from the destination appointment's screen rectangle.
            System.Drawing.Rectangle destinationRectangle = (destinationAppointment as T).GetScreenRectangle();

            int offset = 5;

            // Edge locations drop 5 pixels outside that edge, centred on the other axis. For a
            // rectangle at x 100, y 50, width 80, height 40 (centre 140, 70): Top gives (140, 45),
            // Bottom (140, 95), Left (95, 70), Right (185, 70), Inside (140, 70). A location not
            // listed leaves the point at (0, 0).
            switch (dropLocation)
            {
                case DropLocationType.Top:
                    dropPoint.X = destinationRectangle.GetCenterPoint().X;
                    dropPoint.Y = destinationRectangle.Top - offset;
                    break;
                case DropLocationType.Bottom:
                    dropPoint.X = destinationRectangle.GetCenterPoint().X;
                    dropPoint.Y = destinationRectangle.Bottom + offset;
                    break;
                case DropLocationType.Left:
                    dropPoint.X = destinationRectangle.Left - offset;
                    dropPoint.Y = destinationRectangle.GetCenterPoint().Y;
                    break;
                case DropLocationType.Right:
                    dropPoint.X = destinationRectangle.Right + offset;
                    dropPoint.Y = destinationRectangle.GetCenterPoint().Y;
                    break;
                case DropLocationType.Inside:
                    dropPoint = destinationRectangle.GetCenterPoint();
                    break;
            }
            // The drag starts from the centre of the source appointment; unlike the slot drags,
            // there is no button press and pause first.
            Manager.Current.Desktop.Mouse.DragDrop((sourceAppointment as T).GetScreenRectangle().GetCenterPoint(), dropPoint);
            return true;
        }

        public bool DragAppointmentToAppointment(string sourceAppointmentSubject, string destinationAppointmentSubject, DropLocationType dropLocation)
        {
            // Source is resolved before destination, and whichever is missing first throws.
            IAppointmentItem sourceAppointment = this.AppointmentsPanel.GetAppointmentBySubject(sourceAppointmentSubject, true);
            if (sourceAppointment != null)
            {
                IAppointmentItem destinationAppointment = this.AppointmentsPanel.GetAppointmentBySubject(destinationAppointmentSubject, true);
                if (destinationAppointment != null)
                {
                    return DragAppointmentToAppointment(sourceAppointment, destinationAppointment, dropLocation);
                }
                else
                 throw new ArgumentNullException(string.Format("Cannot locate appointment with subject \"{0}\"!", destinationAppointmentSubject));
            }
            else
                throw new ArgumentNullException(string.Format("Cannot locate appointment with subject \"{0}\"!", sourceAppointmentSubject));
        }

        /// <summary>
        /// The type parameter T hides the file's T alias inside this method, so here T is the
        /// caller's element type. Going through OpenedDialogWindow means waiting for motion and
        /// refreshing the tree on every call; the element found by automation id is passed to the
        /// callback and its result returned.
        /// </summary>
        public bool PerformActionOnTheOpenedDialogWindow<T>(string controlAutomationId, Func<T, bool> applyAction)
            where T : IFrameworkElement
        {
            IFrameworkElement openedDialogWindow = this.OpenedDialogWindow;
            if (openedDialogWindow == null)
                throw new ArgumentNullException("There are no openned scheduleview dialog windows!");
            T element = openedDialogWindow.Find.ByAutomationId<T>(controlAutomationId);
            return applyAction(element);
        }

        public void VerifyPropertyInTheOpenedDialogWindow<T>(string controlAutomationId, Action<T> verifyProperty)
            where T : IFrameworkElement
        {
            // Same dialog lookup as above; verification and any assertion failures are left to the
            // callback.
            IFrameworkElement openedDialogWindow = this.OpenedDialogWindow;
            if (openedDialogWindow == null)
                throw new ArgumentNullException("There are no openned scheduleview dialog windows!");
            T element = openedDialogWindow.Find.ByAutomationId<T>(controlAutomationId);
            verifyProperty(element);
        }

        public bool HorizontalScrollToVisible(T item)
        {
            // The grid's rectangle is the viewport. Growing width and height by 1 pixel lets an
            // item whose right or bottom edge touches the viewport's edge still count as inside.
            System.Drawing.Rectangle visibleRect = this.AppointmentsPanelGrid.GetScreenRectangle();
            System.Drawing.Rectangle destinationRect = item.GetScreenRectangle();
            // The item's on-screen width is replaced by its ActualWidth, so an item that is partly
            // clipped still has to fit in full.
            destinationRect.Width = (int)item.ActualWidth;
            visibleRect.Height += 1;
            visibleRect.Width += 1;
            // Already visible items return true at once with no scrolling.
            if (visibleRect.Contains(destinationRect))
                return true;
            if (HorizontalScrollBar != null)
            {
                // Scrolling starts from the beginning of the range so the loop can search forward
                // in one direction.
                HorizontalScrollBar.Value = 0;
                T horizontalScrollBarThumb = HorizontalScrollBar.Find.ByName("HorizontalThumb");
                T horizontalScrollBarLargeIncrease = HorizontalScrollBar.Find.ByName("HorizontalLargeIncrease");
                destinationRect.Width = (int)item.ActualWidth;
                int safeCounter = 0;
                // Each pass drags the thumb 30 pixels right, releases the button, refreshes and
                // checks again. It stops when the large-increase part has no width (thumb at the
                // end) or after 200 passes, returning false if the item never fits.
                while (horizontalScrollBarLargeIncrease.ActualWidth > 0 && safeCounter < 200)
                {
                    safeCounter++;
                    Manager.Current.Desktop.Mouse.DragDrop(horizontalScrollBarThumb.GetScreenRectangle(), 0, 0, OffsetReference.AbsoluteCenter, horizontalScrollBarThumb.GetScreenRectangle(), 30, 0, OffsetReference.AbsoluteCenter);
                    horizontalScrollBarThumb.User.Click(MouseClickType.LeftUp);
                    Refresh();
                    destinationRect = item.GetScreenRectangle();
                    destinationRect.Width = (int)item.ActualWidth;
                    // The viewport rectangle is not re-read in the loop; only the item's position
                    // changes between checks.
                    if (visibleRect.Contains(destinationRect))
                        return true;
                }
            }
            return false;
        }

        public bool VerticalScrollToVisible(T item)
        {
            // Same approach as HorizontalScrollToVisible, on the vertical axis with the item's
            // ActualHeight.
            System.Drawing.Rectangle visibleRect = AppointmentsPanelGrid.GetScreenRectangle();
            System.Drawing.Rectangle destinationRect = item.GetScreenRectangle();
            destinationRect.Height = (int)item.ActualHeight;
            visibleRect.Height += 1;
            visibleRect.Width += 1;
            if (visibleRect.Contains(destinationRect))
                return true;
            if (VerticalScrollBar != null)
            {
                VerticalScrollBar.Value = 0;
                T verticalScrollBarThumb = VerticalScrollBar.Find.ByName("VerticalThumb");
                T verticalScrollBarLargeIncrease = VerticalScrollBar.Find.ByName("VerticalLargeIncrease");
                int safeCounter = 0;
                // Each pass drags the thumb 30 pixels down and rechecks, ending when the
                // large-increase part has no height or after 200 passes.
                while (verticalScrollBarLargeIncrease.ActualHeight > 0 && safeCounter < 200)
                {
                    safeCounter++;
                    Manager.Current.Desktop.Mouse.DragDrop(verticalScrollBarThumb.GetScreenRectangle(), 0, 0, OffsetReference.AbsoluteCenter, verticalScrollBarThumb.GetScreenRectangle(), 0, 30, OffsetReference.AbsoluteCenter);
                    Refresh();
                    destinationRect = item.GetScreenRectangle();
                    destinationRect.Height = (int)item.ActualHeight;
                    if (visibleRect.Contains(destinationRect))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the text of the listboxitem button depending on the automation text.
        /// </summary>
        private string GetListBoxItemText(IListBoxItem item)
        {
            string s = null;
            // Four labels with a leading underscore are mapped to the bare word; any other text,
            // including null, is returned unchanged.
            s = item.TextBlockContent;
            switch (s)
            {
                case "_Day":
                    s = "Day";
                    break;
                case "_Week":
                    s = "Week";
                    break;
                case "_Month":
                    s = "Month";
                    break;
                case "_Timeline":
                    s = "Timeline";
                    break;
            }
            return s;
        }

        private System.Drawing.Point GetPointForSlot(IGroupHeader groupHeader, OffsetReference headertOffsetRef, int headerXOffset, int headerYOffset, ITimeRulerItem timeRulerItem, OffsetReference timeRulerOffsetRef, int timeRulerXOffset, int timeRulerYOffset, int ofset)
        {
            System.Drawing.Point point = new System.Drawing.Point();
            // Offset points are computed for both the ruler item and the header, though only some
            // of their coordinates are used below.
            System.Drawing.Point offsetTimeRulerPoint = ArtOfTest.WebAii.Win32.Mouse.CalculateOffset((timeRulerItem as T).GetScreenRectangle(), new System.Drawing.Point(timeRulerXOffset, timeRulerYOffset), timeRulerOffsetRef);
            System.Drawing.Point offsetHeaderPoint = ArtOfTest.WebAii.Win32.Mouse.CalculateOffset((groupHeader as T).GetScreenRectangle(), new System.Drawing.Point(headerXOffset, headerYOffset), headertOffsetRef);
            // As in ClickInSlot, the ruler axis takes the ruler item's offset point and the other
            // axis takes the header's offset point, except when both run the same way; then it is
            // ofset pixels past the ruler item's outer edge and the header offsets are ignored.
            // Example: vertical ruler and vertical headers, ruler item right edge 80, ofset 5
            // gives X 85.
            if (this.TimeRulerPanel.Orientation == Orientation.Horizontal)
            {
                point.X = offsetTimeRulerPoint.X;
                if (GroupHeadersOrientation == Orientation.Horizontal)
                {
                    point.Y = (timeRulerItem as T).GetScreenRectangle().Bottom + ofset;
                }
                else
                {
                    point.Y = offsetHeaderPoint.Y;
                }
            }
            else
            {
                point.Y = offsetTimeRulerPoint.Y;
                if (GroupHeadersOrientation == Orientation.Horizontal)
                {
                    point.X = offsetHeaderPoint.X;
                }
                else
                {
                    point.X = (timeRulerItem as T).GetScreenRectangle().Right + ofset;
                }
            }
            return point;
        }
    }
}
