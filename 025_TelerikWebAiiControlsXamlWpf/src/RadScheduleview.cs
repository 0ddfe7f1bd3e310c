using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml;
using AccessText = ArtOfTest.WebAii.Controls.Xaml.Wpf.AccessText;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;
using ListBox = ArtOfTest.WebAii.Silverlight.UI.ListBox;
using ListBoxItem = ArtOfTest.WebAii.Controls.Xaml.Wpf.ListBoxItem;
using Orientation = ArtOfTest.WebAii.Silverlight.UI.Orientation;
using ScrollBar = ArtOfTest.WebAii.Controls.Xaml.Wpf.ScrollBar;
using StackPanel = ArtOfTest.WebAii.Controls.Xaml.Wpf.StackPanel;
using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;
using UserInteractionHelper = ArtOfTest.WebAii.Silverlight.UserInteractionHelper;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents an automation peer for the <see cref="RadScheduleView"/> control. 
    /// </summary>
    public class RadScheduleView : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadScheduleView
    {
        /// <summary>
        /// Registered once per type. Each instance reads and writes the control's CurrentDate value
        /// through it.
        /// </summary>
        private static ArtOfTest.WebAii.Silverlight.AutomationProperty currentDate = new ArtOfTest.WebAii.Silverlight.AutomationProperty("CurrentDate", typeof(DateTime));

        private static ArtOfTest.WebAii.Silverlight.AutomationProperty activeViewDefinitionIndex = new ArtOfTest.WebAii.Silverlight.AutomationProperty("ActiveViewDefinitionIndex", typeof(int));

        private INavigationHeader navigationHeader;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadScheduleView"/> class.
        /// </summary>
        public RadScheduleView()
        {
        }

        /// <summary>
        /// Gets the navigation panel.
        /// </summary>
        /// <value>The navigation panel.</value>
        [Obsolete("The property is deprecated. Please use RadScheduleView.NavigationHeader.NavigationPanel property instead.")]
        public FrameworkElement NavigationPanel
        {
            get
            {
                return this.NavigationHeader.Element.Find.ByType<StackPanel>();
            }
        }

        /// <summary>
        /// Gets the navigation date picker.
        /// </summary>
        /// <value>The navigation date picker.</value>
        [Obsolete("The property is deprecated. Please use RadScheduleView.NavigationHeader.NavigationPanel.NavigationDatePicker property instead.")]
        public IRadDatePicker NavigationDatePicker
        {
            get
            {
                return this.NavigationPanel.Find.ByName<RadDatePicker>("PART_NavigationPicker");
            }
        }

        /// <summary>
        /// Gets the navigation panel view buttons listbox.
        /// </summary>
        /// <value>The view buttons listbox.</value>
        [Obsolete("The property is deprecated. Please use RadScheduleView.NavigationHeader.ViewButtonsListBox property instead.")]
        public ListBox ViewButtonsListBox
        {
            get
            {
                return this.NavigationHeader.Element.Find.ByName<ListBox>("ViewModeSelection");
            }
        }

        /// <summary>
        /// Gets the date header text.
        /// </summary>
        /// <value>The date header text.</value>
        [Obsolete("The property is deprecated. Please use RadScheduleView.NavigationHeader.NavigationPanel.DateHeaderText property instead.")]
        public string DateHeaderText
        {
            get
            {
                // The date header is taken to be the second TextBlock in the navigation panel.
                // Fewer than two TextBlocks throws.
                return this.NavigationPanel.Find.AllByType<TextBlock>()[1].Text;
            }
        }

        /// <summary>
        /// Gets or sets the shown date.
        /// </summary>
        /// <value>The shown date.</value>
        public DateTime CurrentDate
        {
            get
            {
                // The cast selects the AutomationObject overload of GetProperty for the registered
                // property.
                return (DateTime)((ArtOfTest.WebAii.Silverlight.AutomationObject<FrameworkElement>)this).GetProperty(RadScheduleView.currentDate);
            }
            set
            {
                this.SetProperty(RadScheduleView.currentDate, value);
            }
        }

        /// <summary>
        /// Gets or sets the active view definition index.
        /// </summary>
        /// <value>The active view definition index.</value>
        public int ActiveViewDefinitionIndex
        {
            get
            {
                return (int)this.GetProperty(RadScheduleView.activeViewDefinitionIndex);
            }

            set
            {
                this.SetProperty(RadScheduleView.activeViewDefinitionIndex, value);
            }
        }

        /// <summary>
        /// Gets the navigation panel.
        /// </summary>
        /// <value>The navigation panel.</value>
        public INavigationHeader NavigationHeader
        {
            // The header element is looked up again on every access. The cached wrapper is
            // re-pointed when the visual tree has produced a new element, so the same
            // NavigationHeader instance stays valid after refreshes.
            get
            {
                FrameworkElement element = this.Find.ByName("ScheduleViewHeader");

                // Return the instance, if it is already created.
                if (this.navigationHeader != null)
                {
                    if (element != this.navigationHeader.Element)
                    {
                        this.navigationHeader.Element = element;
                    }

                    return this.navigationHeader;
                }

                // First access creates the wrapper. Later accesses reuse it.
                this.navigationHeader = new NavigationHeader(element);
                return this.navigationHeader;
            }
        }

        /// <summary>
        /// Gets AppointmentsPanelGrid.
        /// </summary>
        /// <value>The AppointmentsPanelGrid.</value>
        public FrameworkElement AppointmentsPanelGrid
        {
            get
            {
                return this.Find.ByName("AppointmentsPanelGrid");
            }
        }

        /// <summary>
        /// Gets the TimeRulerPanel.
        /// </summary>
        /// <value>The TimeRulerPanel.</value>
        public ITimeRulerPanel TimeRulerPanel
        {
            get
            {
                // Only the first TimeRulerPanel is used by the slot and interval helpers. For
                // month view with several panels, use TimeRulerPanels.
                return this.Find.ByName<TimeRulerPanel>("PART_TimeRulerPanel");
            }
        }

        /// <summary>
        /// Gets the TimeRulerPanels.
        /// </summary>
        /// <value>The TimeRulerPanels.</value>
        public IList<ITimeRulerPanel> TimeRulerPanels
        {
            get
            {
                IList<ITimeRulerPanel> list = new List<ITimeRulerPanel>();

                var elements = this.Find.AllByType<TimeRulerPanel>();

                foreach (var element in elements)
                {
                    list.Add(element);
                }

                return list;
            }
        }

        /// <summary>
        /// Gets the TimeRulerLinesPanel.
        /// </summary>
        /// <value>The TimeRulerLinesPanel.</value>
        public ITimeRulerLinesPanel TimeRulerLinesPanel
        {
            get
            {
                // Null when the view has no lines panel. Several may exist, and the first is used.
                return this.Find.AllByName<TimeRulerLinesPanel>("PART_TimeRulerLinesPanel").FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets HeadersHeight.
        /// </summary>
        /// <value>The HeadersHeight.</value>
        public FrameworkElement HeadersHeight
        {
            get
            {
                return this.Find.ByName("HeadersHeight");
            }
        }

        /// <summary>
        /// Gets HeadersWidth.
        /// </summary>
        /// <value>The HeadersWidth.</value>
        public FrameworkElement HeadersWidth
        {
            get
            {
                return this.Find.ByName("HeadersWidth");
            }
        }

        /// <summary>
        /// Gets the appointment vertical ScrollBar.
        /// </summary>
        /// <value>The appointment vertical ScrollBar.</value>
        public ScrollBar VerticalScrollBar
        {
            get
            {
                return this.Find.ByName("PART_VerticalScrollBar").CastAs<ScrollBar>();
            }
        }

        /// <summary>
        /// Gets the appointment horizontal ScrollBar.
        /// </summary>
        /// <value>The appointment horizontal ScrollBar.</value>
        public ScrollBar HorizontalScrollBar
        {
            get
            {
                return this.Find.ByName("PART_HorizontalScrollBar").CastAs<ScrollBar>();
            }
        }

        /// <summary>
        /// Gets the highlighted item.
        /// </summary>
        /// <value>The highlighted item.</value>
        [Obsolete("The HighlightedItem property is obsolated. Please use MouseOverHighlightedItem, SelectedHighlightedItems, SpecialSlotsHighlightedItems, ReadOnlyHighlightedItems, DragDropHighlightedItems or ResizeHighlightedItem.")]
        public IHighlightItem HighlightedItem
        {
            get
            {
                // Returns the last HighlightItem of any type, visible or not, or null when none
                // exist.
                return this.Find.AllByType<HighlightItem>().LastOrDefault();
            }
        }

        /// <summary>
        /// Gets the group header orientation.
        /// </summary>
        /// <value>The group header orientation.</value>
        public Orientation GroupHeadersOrientation
        {
            get
            {
                // HeadersHeight is checked first. If both header areas are visible, the
                // orientation is reported as horizontal.
                if (HeadersHeight.IsVisible)
                {
                    return Orientation.Horizontal;
                }
                else if (HeadersWidth.IsVisible)
                {
                    return Orientation.Vertical;
                }
                else
                {
                    // Thrown when neither header area is visible, for example when no grouping is
                    // shown.
                    throw new ArgumentNullException("There is no  group headers panel!");
                }
            }
        }

        /// <summary>
        /// Gets the appointments panel.
        /// </summary>
        /// <value>The appointments panel.</value>
        public IAppointmentsPanel AppointmentsPanel
        {
            get
            {
                return this.Find.ByType<AppointmentsPanel>();
            }
        }

        /// <summary>
        /// Gets the opened window.
        /// </summary>
        /// <value>The opened window, if any.</value>
        public ISchedulerWindow OpenedDialogWindow
        {
            get
            {
                // Waits until the UI stops moving before looking for the new window. Otherwise an
                // opening animation could be read half-drawn.
                this.Wait.ForNoMotion(500, 200, 15000);

                SchedulerWindow dialog = null;
                // Polls for up to 40 × 250 ms = 10 s until a second window exists. When the time
                // runs out it carries on and searches whatever windows are there.
                for (int i = 0; i < 40; i++)
                {
                    if (ArtOfTest.WebAii.Core.Manager.Current.ActiveApplication.Windows.Count > 1)
                    {
                        break;
                    }

                    Thread.Sleep(250);
                }

                // refresh all windows
                foreach (ArtOfTest.WebAii.Wpf.WpfWindow window in ArtOfTest.WebAii.Core.Manager.Current.ActiveApplication.Windows)
                {
                    window.RefreshVisualTrees();
                }

                // get last window
                ArtOfTest.WebAii.Wpf.WpfWindow lastWindow = ArtOfTest.WebAii.Core.Manager.Current.ActiveApplication.Windows.LastOrDefault();

                // refresh last window (again)
                lastWindow.RefreshVisualTrees();

                // find the dialog window
                dialog = lastWindow.Find.AllByType<SchedulerWindow>().FirstOrDefault();

                // A null result means no SchedulerWindow was found in the last window. Callers
                // such as PerformActionOnTheOpenedDialogWindow turn that into an exception.
                if (dialog != null)
                {
                    // this is needed since by default it adds wrapper element which screws the tree
                    dialog.Refresh();
                }

                return dialog;
            }
        }

        /// <summary>
        /// Gets the <see cref="HighlightItem"/> selected slot items.
        /// </summary>
        /// <value>The <see cref="HighlightItem"/> selected slot items.</value>
        public List<HighlightItem> SelectedHighlightedItems
        {
            get
            {
                // Only visible items count. Hidden highlight elements stay in the tree and would
                // otherwise be matched by type.
                return this.Find.AllByType<HighlightItem>().Where(i => i.IsVisible == true && i.ItemType == "Selection").ToList();
            }
        }

        /// <summary>
        /// Gets the <see cref="HighlightItem"/> special slots.
        /// </summary>
        /// <value>The <see cref="HighlightItem"/> special slots.</value>
        public List<HighlightItem> SpecialSlotsHighlightedItems
        {
            get
            {
                return this.Find.AllByType<HighlightItem>().Where(i => i.IsVisible == true && i.ItemType == "Special").ToList();
            }
        }

        /// <summary>
        /// Gets the <see cref="HighlightItem"/> read-only slots.
        /// </summary>
        /// <value>The <see cref="HighlightItem"/> read-only slots.</value>
        public List<HighlightItem> ReadOnlyHighlightedItems
        {
            get
            {
                return this.Find.AllByType<HighlightItem>().Where(i => i.IsVisible == true && i.ItemType == "ReadOnly").ToList();
            }
        }

        /// <summary>
        /// Gets the <see cref="HighlightItem"/> slots for drag and drop.
        /// </summary>
        /// <value>The <see cref="HighlightItem"/> slots for drag and drop.</value>
        public List<HighlightItem> DragDropHighlightedItems
        {
            get
            {
                return this.Find.AllByType<HighlightItem>().Where(i => i.IsVisible == true && i.ItemType == "DragDrop").ToList();
            }
        }

        /// <summary>
        /// Gets the resize highlight item.
        /// </summary>
        /// <value>The resize highlight item.</value>
        public HighlightItem ResizeHighlightedItem
        {
            get
            {
                // At most one resize highlight is expected, so the first visible one is returned,
                // or null.
                return this.Find.AllByType<HighlightItem>().Where(i => i.IsVisible == true && i.ItemType == "Resize").FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the <see cref="HighlightItem"/> the highlight element that shows when the mouse is over.
        /// </summary>
        /// <value>The <see cref="HighlightItem"/> highlight element that shows when the mouse is over.</value>
        public HighlightItem MouseOverHighlightedItem
        {
            get
            {
                // Null when the mouse is not over a slot.
                return this.Find.AllByType<HighlightItem>().Where(i => i.IsVisible == true && i.ItemType == "MouseOver").FirstOrDefault();
            }
        }

        /// <summary>
        /// Navigates the forward.
        /// </summary>
        public void NavigateForward()
        {
            this.NavigationHeader.NavigationPanel.NavigateForward();
        }

        /// <summary>
        /// Navigates the back.
        /// </summary>
        public void NavigateBack()
        {
            this.NavigationHeader.NavigationPanel.NavigateBack();
        }

        /// <summary>
        /// Changes the active view definition.
        /// </summary>
        /// <param name="viewIndex">Index of the view.</param>
        /// <exception cref="IndexOutOfRangeException"></exception>
        public void ChangeView(int viewIndex)
        {
            // if View values are defined with IViewButton's
            if (this.NavigationHeader.ViewButtons.Count > 0)
            {
                // there are RadScheduleViewViewDefinition
                if (viewIndex < this.NavigationHeader.ViewButtons.Count && viewIndex >= 0)
                {
                    this.NavigationHeader.ViewButtons[viewIndex].User.Click();

                    // Waits up to 20 s for the view change animation to settle, then refreshes.
                    // Otherwise elements found afterwards would come from the old view.
                    this.Wait.ForNoMotion(300, 200, 20000);

                    // refresh the whole ScheduleView
                    this.Refresh();
                }
                else
                {
                    throw new IndexOutOfRangeException();
                }
            }
            // if View values are defined with listboxitems
            else
            {
                var listBoxes = this.NavigationHeader.Element.Find.AllByType<RadListBox>();

                if (listBoxes.Count > 0)
                {
                    RadListBox listBox = listBoxes.FirstOrDefault();

                    if (viewIndex < listBox.Items.Count && viewIndex >= 0)
                    {
                        listBox.SelectItem(viewIndex);

                        this.Wait.ForNoMotion(300, 200, 20000);

                        // refresh the whole ScheduleView
                        this.Refresh();
                    }
                    else
                    {
                        throw new IndexOutOfRangeException();
                    }
                }
                else
                {
                    // Neither view buttons nor a list box are present in the header.
                    throw new NullReferenceException("No buttons are found!");
                }
            }
        }

        /// <summary>
        /// Changes the view.
        /// </summary>
        /// <param name="viewText">The new active view definition header text.</param>
        public void ChangeView(string viewText)
        {
            ListBoxItem activeViewDefinitionHeaderButton = null;

            // Every button is checked. If several match viewText, the last match wins.
            foreach (IListBoxItem viewDefinitionHeaderButton in this.NavigationHeader.ViewButtons)
            {
                if (this.GetListBoxItemText(viewDefinitionHeaderButton) == viewText)
                {
                    // A matching button that is not a ListBoxItem leaves the result null and leads
                    // to the exception below.
                    activeViewDefinitionHeaderButton = viewDefinitionHeaderButton as ListBoxItem;
                }
            }

            if (activeViewDefinitionHeaderButton != null)
            {
                activeViewDefinitionHeaderButton.User.Click();

                this.Wait.ForNoMotion(300, 200, 20000);

                this.Refresh();
            }
            else
            {
                throw new ArgumentNullException(string.Format("Cannot locate View with text \"{0}\"!", viewText));
            }
        }

        /// <summary>
        /// Gets the active view definition text.
        /// </summary>
        /// <returns>Active view definition text.</returns>
        public string GetActiveViewDefinitionText()
        {
            // The selected index of the view buttons list box doubles as the index into
            // ViewButtons. A selected index of -1 throws.
            IListBoxItem viewDefinitionHeaderButton = this.NavigationHeader.ViewButtons[this.GetActiveViewDefinitionIndex()];

            return this.GetListBoxItemText(viewDefinitionHeaderButton);
        }

        /// <summary>
        /// Gets the active view definition index.
        /// </summary>
        /// <returns>The active view definition index.</returns>
        public int GetActiveViewDefinitionIndex()
        {
            return this.NavigationHeader.ViewButtonsListBox.SelectedIndex;
        }

        /// <summary>
        /// Gets the month-view time ruler item by text.
        /// </summary>
        /// <param name="timeRulerText">The wanted "TimeRuler" content.</param>
        /// <param name="groupHeaderText">The wanted "GroupHeader" content exact text.</param>
        /// <returns>Returns MonthViewTimeRulerItem within defined group header.</returns>
        public ITimeRulerMonthViewItem GetMonthViewTimeRulerItemByTextAndGroupHeader(string timeRulerText, string groupHeaderText)
        {
            // The group header is resolved once and every time ruler panel is tested against it.
            // In month view each group appears to have its own ruler panel.
            IGroupHeader groupHeader = this.AppointmentsPanel.GetGroupHeaderByText(groupHeaderText, true);

            foreach (var timeRulerPanel in this.TimeRulerPanels)
            {
                // get if the specific "TimeRulerPanel" belonges to selected "GroupHeader"
                if (timeRulerPanel.TimeRulerMonthViewItems.Count > 0
                    && this.IsElementInGroupHeader(timeRulerPanel.TimeRulerMonthViewItems.FirstOrDefault() as FrameworkElement, groupHeader))
                {
                    // Null when the owning panel has no item with that exact text. Later panels
                    // are not searched.
                    return timeRulerPanel.TimeRulerMonthViewItems.Where(item => item.Text == timeRulerText).FirstOrDefault();
                }
            }

            // Null also when no panel belongs to the group header.
            return null;
        }

        /// <summary>
        /// Determines whether element is in time interval.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="timeRulerItem">The time ruler item.</param>
        /// <returns>The boolean to determine whether element is in time interval.</returns>
        public bool IsElementInTimeInterval(FrameworkElement element, ITimeRulerItem timeRulerItem)
        {
            // Containment is checked only along the time axis given by the ruler orientation. The
            // element must lie fully within the ruler item's span, edges included.
            Rectangle el = element.GetScreenRectangle();
            Rectangle item = (timeRulerItem as FrameworkElement).GetScreenRectangle();

            if (this.TimeRulerPanel.Orientation == Orientation.Horizontal)
            {
                if (el.Left >= item.Left && el.Right <= item.Right)
                {
                    return true;
                }
            }
            else
            {
                if (el.Top >= item.Top && el.Bottom <= item.Bottom)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether element is in time interval.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="startTimeRulerItem">The start time ruler item.</param>
        /// <param name="endTimeRulerItem">The end time ruler item.</param>
        /// <returns>The boolean to determine whether element is in time interval.</returns>
        public bool IsElementInTimeInterval(FrameworkElement element, ITimeRulerItem startTimeRulerItem, ITimeRulerItem endTimeRulerItem)
        {
            // For a horizontal ruler the element must end by the end item's left edge, so the end
            // item itself is excluded. For a vertical ruler it may reach the end item's bottom, so
            // the end item is included.
            Rectangle el = element.GetScreenRectangle();
            Rectangle startItem = (startTimeRulerItem as FrameworkElement).GetScreenRectangle();
            Rectangle endItem = (endTimeRulerItem as FrameworkElement).GetScreenRectangle();

            if (this.TimeRulerPanel.Orientation == Orientation.Horizontal)
            {
                if (el.Left >= startItem.Left && el.Right <= endItem.Left)
                {
                    return true;
                }
            }
            else
            {
                if (el.Top >= startItem.Top && el.Bottom <= endItem.Bottom)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether element is in group header.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="groupHeader">The group header.</param>
        /// <returns>The boolean to determine whether element is in group header.</returns>
        public bool IsElementInGroupHeader(FrameworkElement element, IGroupHeader groupHeader)
        {
            // Rectangle.Contains requires the element to lie fully inside the header's screen
            // rectangle. An element sticking out by one pixel fails.
            Rectangle el = element.GetScreenRectangle();
            Rectangle item = (groupHeader as FrameworkElement).GetScreenRectangle();

            return item.Contains(el);
        }

        /// <summary>
        /// Determines whether element is in slot.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="groupHeader">The group header.</param>
        /// <param name="timeRulerItem">The time ruler item.</param>
        /// <returns>
        ///   <c>true</c> if element is in slot; otherwise, <c>false</c>.
        /// </returns>
        public bool IsElementInSlot(FrameworkElement element, IGroupHeader groupHeader, ITimeRulerItem timeRulerItem)
        {
            // The slot test is the intersection of the time span test and the group header
            // containment test.
            if (this.IsElementInTimeInterval(element, timeRulerItem) && this.IsElementInGroupHeader(element, groupHeader))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether element is in slot.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="groupHeader">The group header.</param>
        /// <param name="startTimeRulerItem">The start time ruler item.</param>
        /// <param name="endTimeRulerItem">The end time ruler item.</param>
        /// <returns>
        ///   <c>true</c> if element is in slot; otherwise, <c>false</c>.
        /// </returns>
        public bool IsElementInSlot(FrameworkElement element, IGroupHeader groupHeader, ITimeRulerItem startTimeRulerItem, ITimeRulerItem endTimeRulerItem)
        {
            if (this.IsElementInGroupHeader(element, groupHeader) && this.IsElementInTimeInterval(element, startTimeRulerItem, endTimeRulerItem))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get is appointment shown in the all day area.
        /// </summary>
        /// <param name="appointmentSubject">Appointment subject</param>
        /// <returns>True if is appointment shown in the all day area.</returns>
        public bool IsAppointmentShownInTheAllDayArea(string appointmentSubject)
        {
            // Throws when no appointment with the subject is found, instead of returning false.
            IAppointmentItem appointment = this.AppointmentsPanel.GetAppointmentBySubject(appointmentSubject, true);

            if (appointment != null)
            {
                // The all-day area is the HeadersHeight part for horizontal groups and the
                // HeadersWidth part for vertical ones. The appointment must lie fully inside it.
                if (this.GroupHeadersOrientation == Orientation.Horizontal)
                {
                    if (this.HeadersHeight != null)
                    {
                        return this.HeadersHeight.GetScreenRectangle().Contains((appointment as FrameworkElement).GetScreenRectangle());
                    }
                    else
                    {
                        throw new ArgumentNullException("Cannot find the \"HeadersHeight\" element!");
                    }
                }
                else
                {
                    if (this.HeadersWidth != null)
                    {
                        return this.HeadersWidth.GetScreenRectangle().Contains((appointment as FrameworkElement).GetScreenRectangle());
                    }
                    else
                    {
                        throw new ArgumentNullException("Cannot find the \"HeadersWidth\" element!");
                    }
                }
            }
            else
            {
                throw new ArgumentNullException(string.Format("Cannot find appointment with subject \"{0}\"!", appointmentSubject));
            }
        }

        /// <summary>
        /// Determines whether the specified appointment boolean value is in group header.
        /// </summary>
        /// <param name="appointment">The appointment.</param>
        /// <param name="groupHeader">The group header.</param>
        /// <returns>The boolean value is in group header.</returns>
        public bool IsAppoinmentInGroupHeader(IAppointmentItem appointment, IGroupHeader groupHeader)
        {
            return this.IsElementInGroupHeader(appointment as FrameworkElement, groupHeader);
        }

        /// <summary>
        /// Determines whether the specified appointment boolean value is in group header.
        /// </summary>
        /// <param name="appointmentSubject">The appointment subject.</param>
        /// <param name="groupHeaderText">The group header text.</param>
        /// <returns>The boolean value is in group header.</returns>
        public bool IsAppoinmentInGroupHeader(string appointmentSubject, string groupHeaderText)
        {
            IAppointmentItem appointment = this.AppointmentsPanel.GetAppointmentBySubject(appointmentSubject, true);

            if (appointment != null)
            {
                IGroupHeader groupHeader = this.AppointmentsPanel.GetGroupHeaderByText(groupHeaderText, true);

                if (groupHeader != null)
                {
                    return this.IsAppoinmentInGroupHeader(appointment, groupHeader);
                }
                else
                {
                    throw new ArgumentNullException(string.Format("Cannot locate group header with text \"{0}\"!", groupHeaderText));
                }
            }
            else
            {
                throw new ArgumentNullException(string.Format("Cannot locate appointment with subject \"{0}\"!", appointmentSubject));
            }
        }

        /// <summary>
        /// Determines whether the specified appointment boolean value is in given time interval.
        /// </summary>
        /// <param name="appointment">The appointment.</param>
        /// <param name="timeRulerItem">The timeRuler item.</param>
        /// <returns>The boolean value is in given time interval.</returns>
        public bool IsAppoinmentInTimeInterval(IAppointmentItem appointment, ITimeRulerItem timeRulerItem)
        {
            return this.IsElementInTimeInterval(appointment as FrameworkElement, timeRulerItem);
        }

        /// <summary>
        /// Determines whether the specified appointment boolean value is in given time interval.
        /// </summary>
        /// <param name="appointmentSubject">The appointment subject.</param>
        /// <param name="timeRulerItemText">The timeRuler item text.</param>
        /// <returns>The boolean value is in given time interval.</returns>
        public bool IsAppoinmentInTimeInterval(string appointmentSubject, string timeRulerItemText)
        {
            IAppointmentItem appointment = this.AppointmentsPanel.GetAppointmentBySubject(appointmentSubject, true);

            if (appointment == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate appointment with subject \"{0}\"!", appointmentSubject));
            }

            ITimeRulerItem time = this.TimeRulerPanel.GetTimeRulerByText(timeRulerItemText, true);

            if (time == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", timeRulerItemText));
            }

            return this.IsAppoinmentInTimeInterval(appointment, time);
        }

        /// <summary>
        /// Determines whether the specified appointment boolean value is in given time interval.
        /// </summary>
        /// <param name="appointment">The appointment.</param>
        /// <param name="startTimeRulerItem">The start time ruler item.</param>
        /// <param name="endTimeRulerItem">The end time ruler item.</param>
        /// <returns>The boolean value is in given time interval.</returns>
        public bool IsAppoinmentInTimeInterval(IAppointmentItem appointment, ITimeRulerItem startTimeRulerItem, ITimeRulerItem endTimeRulerItem)
        {
            return this.IsElementInTimeInterval(appointment as FrameworkElement, startTimeRulerItem, endTimeRulerItem);
        }

        /// <summary>
        /// Determines whether the specified appointment boolean value is in given time interval.
        /// </summary>
        /// <param name="appointmentSubject">The appointment subject.</param>
        /// <param name="startTimeRulerItemText">The start timeRuler item text.</param>
        /// <param name="endTimeRulerItemText">The end timeRuler item text.</param>
        /// <returns>The boolean value is in given time interval.</returns>
        public bool IsAppoinmentInTimeInterval(string appointmentSubject, string startTimeRulerItemText, string endTimeRulerItemText)
        {
            IAppointmentItem appointment = this.AppointmentsPanel.GetAppointmentBySubject(appointmentSubject, true);

            if (appointment == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate appointment with subject \"{0}\"!", appointmentSubject));
            }

            ITimeRulerItem startTime = this.TimeRulerPanel.GetTimeRulerByText(startTimeRulerItemText, true);

            if (startTime == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", startTimeRulerItemText));
            }

            ITimeRulerItem endTime = this.TimeRulerPanel.GetTimeRulerByText(endTimeRulerItemText, true);

            if (endTime == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", endTimeRulerItemText));
            }

            return this.IsAppoinmentInTimeInterval(appointment, startTime, endTime);
        }

        /// <summary>
        /// Determines whether the specified appointment, boolean value is in given slot.
        /// </summary>
        /// <param name="appointment">The appointment.</param>
        /// <param name="groupHeader">The group header.</param>
        /// <param name="timeRulerItem">The timeRuler item.</param>
        /// <returns>The boolean value is in given slot.</returns>
        public bool IsAppoinmentInSlot(IAppointmentItem appointment, IGroupHeader groupHeader, ITimeRulerItem timeRulerItem)
        {
            return this.IsElementInSlot(appointment as FrameworkElement, groupHeader, timeRulerItem);
        }

        /// <summary>
        /// Determines whether the specified appointment subject, boolean value is in given slot.
        /// </summary>
        /// <param name="appointmentSubject">The appointment subject.</param>
        /// <param name="groupHeaderText">The group header text.</param>
        /// <param name="timeRulerItemText">The timeRuler item text.</param>
        /// <returns>The boolean value is in given slot.</returns>
        public bool IsAppoinmentInSlot(string appointmentSubject, string groupHeaderText, string timeRulerItemText)
        {
            // All appointments with the subject are fetched. A recurring or multi-slot appointment
            // is accepted if any of its pieces sits in the slot.
            IList<IAppointmentItem> appointments = this.AppointmentsPanel.GetAllAppointmentsBySubject(appointmentSubject, true);

            // No matches throws rather than returning false, so a wrong subject is not mistaken
            // for wrong placement.
            if (appointments.Count == 0)
            {
                throw new ArgumentNullException(string.Format("Cannot locate appointment with subject \"{0}\"!", appointmentSubject));
            }

            IGroupHeader groupHeader = this.AppointmentsPanel.GetGroupHeaderByText(groupHeaderText, true);

            if (groupHeader == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate group header with text \"{0}\"!", groupHeaderText));
            }

            ITimeRulerItem time = this.TimeRulerPanel.GetTimeRulerByText(timeRulerItemText, true);

            if (time == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", timeRulerItemText));
            }

            bool result = false;
            foreach (var appointment in appointments)
            {
                // Every piece is checked even after a match. The result is the OR over all of
                // them.
                result |= this.IsAppoinmentInSlot(appointment, groupHeader, time);
            }

            return result;
        }

        /// <summary>
        /// Determines whether the specified appointment boolean value is in given slot.
        /// </summary>
        /// <param name="appointment">The appointment.</param>
        /// <param name="groupHeader">The group header.</param>
        /// <param name="startTimeRulerItem">The start timeRuler item.</param>
        /// <param name="endTimeRulerItem">The end timeRuler item.</param>
        /// <returns>The boolean value is in given slot.</returns>
        public bool IsAppoinmentInSlot(IAppointmentItem appointment, IGroupHeader groupHeader, ITimeRulerItem startTimeRulerItem, ITimeRulerItem endTimeRulerItem)
        {
            return this.IsElementInSlot(appointment as FrameworkElement, groupHeader, startTimeRulerItem, endTimeRulerItem);
        }

        /// <summary>
        /// Determines whether the specified appointment boolean value is in given slot.
        /// </summary>
        /// <param name="appointmentSubject">The appointment subject.</param>
        /// <param name="groupHeaderText">The group header text.</param>
        /// <param name="startTimeRulerItemText">The start timeRuler item text.</param>
        /// <param name="endTimeRulerItemText">The end timeRuler item text.</param>
        /// <returns>The boolean value is in given slot.</returns>
        public bool IsAppoinmentInSlot(string appointmentSubject, string groupHeaderText, string startTimeRulerItemText, string endTimeRulerItemText)
        {
            IAppointmentItem appointment = this.AppointmentsPanel.GetAppointmentBySubject(appointmentSubject, true);

            if (appointment == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate appointment with subject \"{0}\"!", appointmentSubject));
            }

            IGroupHeader groupHeader = this.AppointmentsPanel.GetGroupHeaderByText(groupHeaderText, true);

            if (groupHeader == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate group header with text \"{0}\"!", groupHeaderText));
            }

            ITimeRulerItem strartTime = this.TimeRulerPanel.GetTimeRulerByText(startTimeRulerItemText, true);

            if (strartTime == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", startTimeRulerItemText));
            }

            ITimeRulerItem endTime = this.TimeRulerPanel.GetTimeRulerByText(endTimeRulerItemText, true);

            if (endTime == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", endTimeRulerItemText));
            }

            return this.IsAppoinmentInSlot(appointment, groupHeader, strartTime, endTime);
        }

        /// <summary>
        /// Clicks in slot.
        /// </summary>
        /// <param name="clickType">Type of the click.</param>
        /// <param name="groupHeader">The group header.</param>
        /// <param name="timeRulerItem">The time ruler item.</param>
        /// <param name="shouldScrollToSlot">if set to <c>true</c> [should scroll to slot].</param>
        public void ClickInSlot(ArtOfTest.WebAii.Core.MouseClickType clickType, IGroupHeader groupHeader, ITimeRulerItem timeRulerItem, bool shouldScrollToSlot)
        {
            // Scrolling runs before any rectangles are read. Coordinates taken before the scroll
            // would point at where the item used to be.
            if (shouldScrollToSlot)
            {
                // first scroll if required to the time ruler item
                if (this.TimeRulerPanel.Orientation == Orientation.Horizontal)
                {
                    this.HorizontalScrollToVisible(timeRulerItem as FrameworkElement);
                }
                else
                {
                    this.VerticalScrollToVisible(timeRulerItem as FrameworkElement);
                }

                // then scroll, if required to the group header
                if (this.GroupHeadersOrientation == Orientation.Horizontal)
                {
                    this.HorizontalScrollToVisible(groupHeader as FrameworkElement);
                }
                else
                {
                    this.VerticalScrollToVisible(groupHeader as FrameworkElement);
                }
            }

            // The click point follows the same axis rules as GetPointForSlot. Here the ruler
            // coordinate is always the item's centre, and the fixed 5 px step past the item's edge
            // applies when both panels share an orientation.
            Point clickPoint = new Point();

            // this is depending of Orientation.Vertical/Horizontal => depends on the GroupHeader orientation and TimeRulerPanel orientation
            if (this.TimeRulerPanel.Orientation == Orientation.Horizontal)
            {
                clickPoint.X = UserInteractionHelper.GetCenterPoint((timeRulerItem as FrameworkElement).GetScreenRectangle()).X;

                if (this.GroupHeadersOrientation == Orientation.Horizontal)
                {
                    // Both panels are horizontal, so the header gives no Y. The click lands 5 px
                    // below the ruler item, inside the top slot row.
                    clickPoint.Y = (timeRulerItem as FrameworkElement).GetScreenRectangle().Bottom + 5;
                }
                else
                {
                    clickPoint.Y = UserInteractionHelper.GetCenterPoint((groupHeader as FrameworkElement).GetScreenRectangle()).Y;
                }
            }
            else
            {
                clickPoint.Y = UserInteractionHelper.GetCenterPoint((timeRulerItem as FrameworkElement).GetScreenRectangle()).Y;

                if (this.GroupHeadersOrientation == Orientation.Horizontal)
                {
                    clickPoint.X = UserInteractionHelper.GetCenterPoint((groupHeader as FrameworkElement).GetScreenRectangle()).X;
                }
                else
                {
                    // Both panels are vertical, so the header gives no X. The click lands 5 px
                    // right of the ruler item, inside the first slot column.
                    clickPoint.X = (timeRulerItem as FrameworkElement).GetScreenRectangle().Right + 5;
                }
            }

            this.User.ClickPoint(clickType, clickPoint);
        }

        /// <summary>
        /// Clicks in slot.
        /// </summary>
        /// <param name="clickType">Type of the click.</param>
        /// <param name="groupHeaderText">The group header text.</param>
        /// <param name="timeRulerItemText">The time ruler item text.</param>
        /// <param name="shouldScrollToSlot">if set to <c>true</c> [should scroll to slot].</param>
        public void ClickInSlot(ArtOfTest.WebAii.Core.MouseClickType clickType, string groupHeaderText, string timeRulerItemText, bool shouldScrollToSlot)
        {
            // Both targets are resolved before any scrolling or clicking, so a bad name throws
            // with no mouse input sent.
            IGroupHeader groupHeader = this.AppointmentsPanel.GetGroupHeaderByText(groupHeaderText, true);

            if (groupHeader == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate group header with text \"{0}\"!", groupHeaderText));
            }

            ITimeRulerItem time = this.TimeRulerPanel.GetTimeRulerByText(timeRulerItemText, true);

            if (time == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", timeRulerItemText));
            }

            this.ClickInSlot(clickType, groupHeader, time, shouldScrollToSlot);
        }

        /// <summary>
        /// Determines if the slot dafined with group header and time ruler item is highlighted.
        /// </summary>
        /// <param name="groupHeaderText">The group header text.</param>
        /// <param name="timeRulerItemText">The time ruler item text.</param>
        /// <returns>bool value indicating if the slot is highlighted.</returns>
        public bool IsHighlightedItemInSlot(string groupHeaderText, string timeRulerItemText)
        {
            IGroupHeader groupHeader = this.AppointmentsPanel.GetGroupHeaderByText(groupHeaderText, true);

            if (groupHeader == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate group header with text \"{0}\"!", groupHeaderText));
            }

            ITimeRulerItem time = this.TimeRulerPanel.GetTimeRulerByText(timeRulerItemText, true);

            if (time == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", timeRulerItemText));
            }

            // Only the first visible selection highlight is tested. When nothing is
            // selected, the result is false.
            HighlightItem selectedItem = this.SelectedHighlightedItems.FirstOrDefault();
            return selectedItem != null && this.IsElementInSlot(selectedItem, groupHeader, time);
        }

        /// <summary>
        /// Drag the appointment until the group header and the time ruler item position occupies same position 
        /// and automatically change view button(shouldDrop is true).
        /// </summary>
        /// <param name="sourceAppointment">Desired source appointment.</param>
        /// <param name="groupHeader">Desired group header /CategoryItem/ where the drop target is to be placed.</param>
        /// <param name="timeRulerItem">Desired time ruler item where the drop target is to be placed.</param>
        /// <returns>The drag operations is finished.</returns>
        public bool DragAppointmentToSlot(IAppointmentItem sourceAppointment, IGroupHeader groupHeader, ITimeRulerItem timeRulerItem)
        {
            return this.DragAppointmentToSlot(sourceAppointment, groupHeader, timeRulerItem, true);
        }

        /// <summary>
        /// Drag the appointment until the group header and the time ruler item position occupies same position.
        /// </summary>
        /// <param name="sourceAppointment">Desired source appointment.</param>
        /// <param name="groupHeader">Desired group header /CategoryItem/ where the drop target is to be placed.</param>
        /// <param name="timeRulerItem">Desired time ruler item where the drop target is to be placed.</param>
        /// <param name="shouldDrop">if set to <c>true</c> [should drop].</param>
        /// <returns>The drag operations is finished.</returns>
        public bool DragAppointmentToSlot(IAppointmentItem sourceAppointment, IGroupHeader groupHeader, ITimeRulerItem timeRulerItem, bool shouldDrop)
        {
            // All offsets are zero from the centre, so the drag starts at the appointment's centre
            // and the slot point comes from the centres of the header and ruler item.
            return this.DragAppointmentToSlot(sourceAppointment, OffsetReference.AbsoluteCenter, 0, 0, groupHeader, OffsetReference.AbsoluteCenter, 0, 0, timeRulerItem, OffsetReference.AbsoluteCenter, 0, 0, shouldDrop);
        }

        /// <summary>
        /// Drag the appointment until the group header and the time ruler item position occupies same position.
        /// </summary>
        /// <param name="sourceAppointment">Desired source appointment.</param>
        /// <param name="appointmentOffsetRef">The appointment offset reference.</param>
        /// <param name="appointmentXOffset">The appointment X offset.</param>
        /// <param name="appointmentYOffset">The appointment Y offset.</param>
        /// <param name="groupHeader">Desired group header /CategoryItem/ where the drop target is to be placed.</param>
        /// <param name="headertOffsetRef">The group header offset reference.</param>
        /// <param name="headerXOffset">The group header X offset.</param>
        /// <param name="headerYOffset">The group header Y offset.</param>
        /// <param name="timeRulerItem">Desired time ruler item where the drop target is to be placed.</param>
        /// <param name="timeRulerOffsetRef">The time ruler item offset reference.</param>
        /// <param name="timeRulerXOffset">The time ruler item X offset.</param>
        /// <param name="timeRulerYOffset">The time ruler item Y offset.</param>
        /// <param name="shouldDrop">if set to <c>true</c> [should drop].</param>
        /// <returns>The drag operations is finished.</returns>
        public bool DragAppointmentToSlot(IAppointmentItem sourceAppointment, OffsetReference appointmentOffsetRef, int appointmentXOffset, int appointmentYOffset, IGroupHeader groupHeader, OffsetReference headertOffsetRef, int headerXOffset, int headerYOffset, ITimeRulerItem timeRulerItem, OffsetReference timeRulerOffsetRef, int timeRulerXOffset, int timeRulerYOffset, bool shouldDrop)
        {
            // A 150 ms step between simulated mouse moves slows the drag so the control can track
            // it. This setting is global to the desktop mouse and stays in effect after the call.
            ArtOfTest.WebAii.Core.Manager.Current.Desktop.Mouse.MouseMoveIntervalTime = 150;
            float mouseMoveSpeed = ArtOfTest.WebAii.Core.Manager.Current.Settings.SimulatedMouseMoveSpeed;

            // Pixel distance used to push the target point just past the ruler item when both
            // panels share an orientation.
            int valueOfset = 5;

            Point appointmentPoint = ArtOfTest.WebAii.Win32.Mouse.CalculateOffset((sourceAppointment as FrameworkElement).GetScreenRectangle(), new Point(appointmentXOffset, appointmentYOffset), appointmentOffsetRef);

            Point slotPoint = this.GetPointForSlot(groupHeader, headertOffsetRef, headerXOffset, headerYOffset, timeRulerItem, timeRulerOffsetRef, timeRulerXOffset, timeRulerYOffset, valueOfset);

            // With shouldDrop the button is pressed, held 500 ms so the control can start the
            // drag, then dragged and released on the slot. Without it the mouse only moves to the
            // slot, leaving the drag in progress so tests can inspect the drag/drop highlights.
            if (shouldDrop)
            {
                ArtOfTest.WebAii.Core.Manager.Current.Desktop.Mouse.Click(ArtOfTest.WebAii.Core.MouseClickType.LeftDown, appointmentPoint);
                Thread.Sleep(500);
                ArtOfTest.WebAii.Core.Manager.Current.Desktop.Mouse.DragDrop(appointmentPoint, slotPoint);
                // Tells WebAii where the mouse ended so its later actions start from that point.
                ArtOfTest.WebAii.Core.Manager.Current.Desktop.NotifyMouseAction(slotPoint);
            }
            else
            {
                ArtOfTest.WebAii.Core.Manager.Current.Desktop.Mouse.Click(ArtOfTest.WebAii.Core.MouseClickType.LeftDown, appointmentPoint);
                Thread.Sleep(500);
                ArtOfTest.WebAii.Core.Manager.Current.Desktop.Mouse.Click(ArtOfTest.WebAii.Core.MouseClickType.LeftDown, appointmentPoint);
                ArtOfTest.WebAii.Core.Manager.Current.Desktop.Mouse.Move(appointmentPoint, slotPoint);
                ArtOfTest.WebAii.Core.Manager.Current.Desktop.NotifyMouseAction(slotPoint);
            }

            // Always returns true. Failures surface as exceptions from the lookup overloads, never
            // as false.
            return true;
        }

        /// <summary>
        /// Drag the appointment until the group header and the time ruler item position occupies same position.
        /// </summary>
        /// <param name="sourceAppointmentSubject">Desired source appointment.</param>
        /// <param name="groupHeaderText">Desired group header /CategoryItem/ where the drop target is to be placed.</param>
        /// <param name="timeRulerItemText">Desired time ruler item where the drop target is to be placed.</param>
        /// <returns>The drag operations is finished.</returns>
        public bool DragAppointmentToSlot(string sourceAppointmentSubject, string groupHeaderText, string timeRulerItemText)
        {
            return this.DragAppointmentToSlot(sourceAppointmentSubject, groupHeaderText, timeRulerItemText, true);
        }

        /// <summary>
        /// Drags the appointment until the group header and the time ruler item position occupies same position.
        /// </summary>
        /// <param name="sourceAppointmentSubject">Desired source appointment.</param>
        /// <param name="groupHeaderText">Desired group header /CategoryItem/ where the drop target is to be placed.</param>
        /// <param name="timeRulerItemText">Desired time ruler item where the drop target is to be placed.</param>
        /// <param name="shouldDrop">if set to <c>true</c> [should drop].</param>
        /// <returns>The drag operations is finished.</returns>
        public bool DragAppointmentToSlot(string sourceAppointmentSubject, string groupHeaderText, string timeRulerItemText, bool shouldDrop)
        {
            IAppointmentItem appointmentItem = this.AppointmentsPanel.GetAppointmentBySubject(sourceAppointmentSubject, true);

            if (appointmentItem == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate appointment with subject \"{0}\"!", sourceAppointmentSubject));
            }

            IGroupHeader destinationGroupHeader = this.AppointmentsPanel.GetGroupHeaderByText(groupHeaderText, true);

            if (destinationGroupHeader == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate group header with text \"{0}\"!", groupHeaderText));
            }

            ITimeRulerItem destinationTime = this.TimeRulerPanel.GetTimeRulerByText(timeRulerItemText, true);

            if (destinationTime == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", timeRulerItemText));
            }

            return this.DragAppointmentToSlot(appointmentItem, destinationGroupHeader, destinationTime, shouldDrop);
        }

        /// <summary>
        /// Drag to select slot range.
        /// </summary>
        /// <param name="startGroupHeaderText">Start group header text.</param>
        /// <param name="startTimeRulerItemText">Start time ruler text.</param>
        /// <param name="endGroupHeaderText">End group header text.</param>
        /// <param name="endTimeRulerItemText">End time ruler text.</param>
        /// <param name="shouldDrop">if set to <c>true</c> [should drop].</param>
        public void DragToSelectSlots(string startGroupHeaderText, string startTimeRulerItemText, string endGroupHeaderText, string endTimeRulerItemText, bool shouldDrop)
        {
            // All four targets are resolved before the mouse is touched. A bad name therefore
            // never leaves the button held down.
            IGroupHeader startGroupHeader = this.AppointmentsPanel.GetGroupHeaderByText(startGroupHeaderText, true);

            if (startGroupHeader == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate group header with text \"{0}\"!", startGroupHeaderText));
            }

            ITimeRulerItem startTime = this.TimeRulerPanel.GetTimeRulerByText(startTimeRulerItemText, true);

            if (startTime == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", startTimeRulerItemText));
            }

            IGroupHeader endGroupHeader = this.AppointmentsPanel.GetGroupHeaderByText(endGroupHeaderText, true);

            if (endGroupHeader == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate group header with text \"{0}\"!", endGroupHeaderText));
            }

            ITimeRulerItem endTime = this.TimeRulerPanel.GetTimeRulerByText(endTimeRulerItemText, true);

            if (endTime == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate timeruller with text \"{0}\"!", endTimeRulerItemText));
            }

            this.DragToSelectSlots(startGroupHeader, startTime, endGroupHeader, endTime, shouldDrop);
        }

        /// <summary>
        /// Drag to select slot range.
        /// </summary>
        /// <param name="startGroupHeader">Start group header.</param>
        /// <param name="startTimeRulerItem">Start time ruler.</param>
        /// <param name="endGroupHeader">End group header.</param>
        /// <param name="endTimeRulerItem">End time ruler.</param>
        /// <param name="shouldDrop">if set to <c>true</c> [should drop].</param>
        public void DragToSelectSlots(IGroupHeader startGroupHeader, ITimeRulerItem startTimeRulerItem, IGroupHeader endGroupHeader, ITimeRulerItem endTimeRulerItem, bool shouldDrop = true)
        {
            // Zero offsets from the centre for all four references.
            this.DragToSelectSlots(startGroupHeader, OffsetReference.AbsoluteCenter, 0, 0, startTimeRulerItem, OffsetReference.AbsoluteCenter, 0, 0, endGroupHeader, OffsetReference.AbsoluteCenter, 0, 0, endTimeRulerItem, OffsetReference.AbsoluteCenter, 0, 0, shouldDrop);
        }

        /// <summary>
        /// Drag to select slot range.
        /// </summary>
        /// <param name="startGroupHeader">Start group header.</param>
        /// <param name="startHeadertOffsetRef">Start group header offset reference.</param>
        /// <param name="startHeaderXOffset">The start group header X offset.</param>
        /// <param name="startHeaderYOffset">The start group header Y offset.</param>
        /// <param name="startTimeRulerItem">Start time ruler.</param>
        /// <param name="startTimeRulerOffsetRef">Start time ruler offset reference.</param>
        /// <param name="startTimeRulerXOffset">The start time ruler X offset.</param>
        /// <param name="startTimeRulerYOffset">The start time ruler Y offset.</param>
        /// <param name="endgroupHeader">End group header.</param>
        /// <param name="endHeadertOffsetRef">End group header offset reference.</param>
        /// <param name="endHeaderXOffset">The end group header X offset.</param>
        /// <param name="endHeaderYOffset">The end group header Y offset.</param>
        /// <param name="endTimeRulerItem">End time ruler.</param>
        /// <param name="endTimeRulerOffsetRef">End time ruler offset reference.</param>
        /// <param name="endTimeRulerXOffset">The end time ruler X offset.</param>
        /// <param name="endTimeRulerYOffset">The end time ruler Y offset.</param>
        /// <param name="shouldDrop">if set to <c>true</c> [should drop].</param>
        public void DragToSelectSlots(IGroupHeader startGroupHeader, OffsetReference startHeadertOffsetRef, int startHeaderXOffset, int startHeaderYOffset, ITimeRulerItem startTimeRulerItem, OffsetReference startTimeRulerOffsetRef, int startTimeRulerXOffset, int startTimeRulerYOffset, IGroupHeader endgroupHeader, OffsetReference endHeadertOffsetRef, int endHeaderXOffset, int endHeaderYOffset, ITimeRulerItem endTimeRulerItem, OffsetReference endTimeRulerOffsetRef, int endTimeRulerXOffset, int endTimeRulerYOffset, bool shouldDrop)
        {
            // Same 5 px push past the ruler item as in DragAppointmentToSlot, so the selection
            // start and end points land inside slots.
            int valueOfset = 5;

            Point startPoint = this.GetPointForSlot(startGroupHeader, startHeadertOffsetRef, startHeaderXOffset, startHeaderYOffset, startTimeRulerItem, startTimeRulerOffsetRef, startTimeRulerXOffset, startTimeRulerYOffset, valueOfset);
            Point endPoint = this.GetPointForSlot(endgroupHeader, endHeadertOffsetRef, endHeaderXOffset, endHeaderYOffset, endTimeRulerItem, endTimeRulerOffsetRef, endTimeRulerXOffset, endTimeRulerYOffset, valueOfset);

            // The press, 500 ms hold and release mirror DragAppointmentToSlot. Without shouldDrop
            // the button stays down and the selection is left open at endPoint.
            if (shouldDrop)
            {
                ArtOfTest.WebAii.Core.Manager.Current.Desktop.Mouse.Click(ArtOfTest.WebAii.Core.MouseClickType.LeftDown, startPoint);
                Thread.Sleep(500);
                ArtOfTest.WebAii.Core.Manager.Current.Desktop.Mouse.DragDrop(startPoint, endPoint);
                ArtOfTest.WebAii.Core.Manager.Current.Desktop.NotifyMouseAction(endPoint);
            }
            else
            {
                ArtOfTest.WebAii.Core.Manager.Current.Desktop.Mouse.Click(ArtOfTest.WebAii.Core.MouseClickType.LeftDown, startPoint);
                Thread.Sleep(500);
                ArtOfTest.WebAii.Core.Manager.Current.Desktop.Mouse.Click(ArtOfTest.WebAii.Core.MouseClickType.LeftDown, startPoint);
                ArtOfTest.WebAii.Core.Manager.Current.Desktop.Mouse.Move(startPoint, endPoint);
                ArtOfTest.WebAii.Core.Manager.Current.Desktop.NotifyMouseAction(endPoint);
            }
        }

        /// <summary>
        /// Drags the source appointment to given place on the destination appointment.
        /// </summary>
        /// <param name="sourceAppointment">The source appointment.</param>
        /// <param name="destinationAppointment">The destination appointment.</param>
        /// <param name="dropLocation">The drop location.</param>
        /// <returns>The drag operations is finished.</returns>
        public bool DragAppointmentToAppointment(IAppointmentItem sourceAppointment, IAppointmentItem destinationAppointment, DropLocationType dropLocation)
        {
            float mouseMoveSpeed = ArtOfTest.WebAii.Core.Manager.Current.Settings.SimulatedMouseMoveSpeed;

            Point endPostion = new Point();
            Rectangle destinationAppointmentPosition = (destinationAppointment as FrameworkElement).GetScreenRectangle();

            // Top, Bottom, Left and Right drop 5 px outside the destination's edge, so the drop
            // lands next to the appointment rather than on it. Inside drops on its middle.
            int valueOfset = 5;

            // A dropLocation outside the listed cases leaves endPostion at (0,0), the screen
            // origin.
            switch (dropLocation)
            {
                case DropLocationType.Top:
                    endPostion.X = UserInteractionHelper.GetCenterPoint(destinationAppointmentPosition).X;
                    endPostion.Y = destinationAppointmentPosition.Top - valueOfset;
                    break;
                case DropLocationType.Bottom:
                    endPostion.X = UserInteractionHelper.GetCenterPoint(destinationAppointmentPosition).X;
                    endPostion.Y = destinationAppointmentPosition.Bottom + valueOfset;
                    break;
                case DropLocationType.Left:
                    endPostion.X = destinationAppointmentPosition.Left - valueOfset;
                    endPostion.Y = UserInteractionHelper.GetCenterPoint(destinationAppointmentPosition).Y;
                    break;
                case DropLocationType.Right:
                    endPostion.X = destinationAppointmentPosition.Right + valueOfset;
                    endPostion.Y = UserInteractionHelper.GetCenterPoint(destinationAppointmentPosition).Y;
                    break;
                case DropLocationType.Inside:
                    endPostion = UserInteractionHelper.GetCenterPoint(destinationAppointmentPosition);
                    break;
            }

            // The drag always starts from the centre of the source appointment.
            ArtOfTest.WebAii.Core.Manager.Current.Desktop.Mouse.DragDrop(UserInteractionHelper.GetCenterPoint((sourceAppointment as FrameworkElement).GetScreenRectangle()), endPostion);

            return true;
        }

        /// <summary>
        /// Drag source appointment to specified point on the destination appointment.
        /// </summary>
        /// <param name="sourceAppointmentSubject">The source appointment subject.</param>
        /// <param name="destinationAppointmentSubject">The destination appointment subject.</param>
        /// <param name="dropLocation">The drop location.</param>
        /// <returns>The drag operations is finished.</returns>
        public bool DragAppointmentToAppointment(string sourceAppointmentSubject, string destinationAppointmentSubject, DropLocationType dropLocation)
        {
            // Both appointments are resolved before dragging, so a wrong subject throws before any
            // input.
            IAppointmentItem sourceAppointment = this.AppointmentsPanel.GetAppointmentBySubject(sourceAppointmentSubject, true);

            if (sourceAppointment == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate appointment with subject \"{0}\"!", sourceAppointmentSubject));
            }

            IAppointmentItem destinationAppointment = this.AppointmentsPanel.GetAppointmentBySubject(destinationAppointmentSubject, true);

            if (destinationAppointment == null)
            {
                throw new ArgumentNullException(string.Format("Cannot locate appointment with subject \"{0}\"!", destinationAppointmentSubject));
            }

            return this.DragAppointmentToAppointment(sourceAppointment, destinationAppointment, dropLocation);
        }

        /// <summary>
        /// Performs action on the open dialog window.
        /// </summary>
        /// <typeparam name="T">The specific type, for which to search.</typeparam>
        /// <param name="controlAutomationId">The control automation ID.</param>
        /// <param name="applyAction">The action delegate.</param>
        /// <returns>The boolean operation value after performed action.</returns>
        public bool PerformActionOnTheOpenedDialogWindow<T>(string controlAutomationId, Func<T, bool> applyAction) where T : IFrameworkElement
        {
            // Reading OpenedDialogWindow can block for up to about 25 s while it waits for motion
            // and for the window.
            IFrameworkElement window = this.OpenedDialogWindow;

            if (window == null)
            {
                throw new ArgumentNullException("There are no openned scheduleview dialog windows!");
            }

            // Controls are looked up by automation id inside the dialog only, not in the main
            // window.
            T control = window.Find.ByAutomationId<T>(controlAutomationId);

            // Returns the delegate's result unchanged. The delegate also receives whatever the
            // lookup produced when the id is not found.
            return applyAction.Invoke(control);
        }

        /// <summary>
        /// Verifies the property in the opened dialog window.
        /// </summary>
        /// <typeparam name="T">The specific type, for which tos earch.</typeparam>
        /// <param name="controlAutomationId">The control automation ID.</param>
        /// <param name="verifyProperty">The verify property delegate.</param>
        public void VerifyPropertyInTheOpenedDialogWindow<T>(string controlAutomationId, Action<T> verifyProperty) where T : IFrameworkElement
        {
            // The dialog lookup and its waits are the same as in
            // PerformActionOnTheOpenedDialogWindow.
            IFrameworkElement window = this.OpenedDialogWindow;

            if (window == null)
            {
                throw new ArgumentNullException("There are no openned scheduleview dialog windows!");
            }

            T control = window.Find.ByAutomationId<T>(controlAutomationId);

            verifyProperty.Invoke(control);
        }

        /// <summary>
        /// Source item scrolman to visible.
        /// </summary>
        /// <param name="item">Desired item to be scrolled.</param>
        /// <returns>An instance of the <see cref="bool"/> representing whether the item is really visible, even inside the ScheduleView.</returns>
        public bool HorizontalScrollToVisible(FrameworkElement item)
        {
            Rectangle scrollviewer = this.AppointmentsPanelGrid.GetScreenRectangle();

            Rectangle target = item.GetScreenRectangle();

            // The viewport is grown by 1 px in each direction. A target whose edge lies exactly on
            // the viewport's right or bottom edge then counts as contained, since
            // Rectangle.Contains excludes those edges.
            scrollviewer.Height += 1;
            scrollviewer.Width += 1;

            if (scrollviewer.Contains(target))
            {
                return true;
            }

            // Scrolling starts from the far left. The thumb is then stepped right by 30 px until
            // the target fits or the PageUp area shrinks to zero width, which means the thumb has
            // reached the start side. At most 200 steps are taken.
            if (this.HorizontalScrollBar != null)
            {
                // Drag drop thumb to the left and then with 30px if it is still not visible.
                this.HorizontalScrollBar.Value = 0;
                FrameworkElement thumb = this.HorizontalScrollBar.Find.ByName("thumb");
                FrameworkElement pageUpButton = this.HorizontalScrollBar.Find.ByName("PageUp");
                int loopCounter = 0;

                while (pageUpButton.ActualWidth > 0 && loopCounter < 200)
                {
                    loopCounter++;

                    ArtOfTest.WebAii.Core.Manager.Current.Desktop.Mouse.DragDrop(thumb.GetScreenRectangle(), 0, 0, OffsetReference.AbsoluteCenter, thumb.GetScreenRectangle(), 30, 0, OffsetReference.AbsoluteCenter);

                    // The explicit LeftUp on the thumb ends the drag before the tree is refreshed.
                    thumb.User.Click(ArtOfTest.WebAii.Core.MouseClickType.LeftUp);

                    // Rectangles are only up to date after a refresh. Without it the target would
                    // appear not to move and the loop would run all 200 steps.
                    this.Refresh();

                    target = item.GetScreenRectangle();

                    if (scrollviewer.Contains(target))
                    {
                        return true;
                    }
                }
            }

            // False means the target could not be fitted into view. A missing scroll bar also
            // gives false when the target is not already visible.
            return false;
        }

        /// <summary>
        /// Source item scrolman to visible.
        /// </summary>
        /// <param name="item">Desired item to be scrolled.</param>
        /// <returns>An instance of the <see cref="bool"/> representing whether the item is really visible, even inside the ScheduleView.</returns>
        public bool VerticalScrollToVisible(FrameworkElement item)
        {
            Rectangle scrollviewer = this.AppointmentsPanelGrid.GetScreenRectangle();

            Rectangle target = item.GetScreenRectangle();

            scrollviewer.Height += 1;
            scrollviewer.Width += 1;

            if (scrollviewer.Contains(target))
            {
                return true;
            }

            // Same approach as the horizontal case on the Y axis: reset to the top, then step the
            // thumb down 30 px with at most 200 steps, while the PageUp area still has height.
            if (this.VerticalScrollBar != null)
            {
                // Drag drop thumb to the top and then with 30px if it is still not visible.
                this.VerticalScrollBar.Value = 0;
                FrameworkElement thumb = this.VerticalScrollBar.Find.ByName("thumb");
                FrameworkElement pageUpButton = this.VerticalScrollBar.Find.ByName("PageUp");
                int loopCounter = 0;

                while (pageUpButton.ActualHeight > 0 && loopCounter < 200)
                {
                    loopCounter++;

                    ArtOfTest.WebAii.Core.Manager.Current.Desktop.Mouse.DragDrop(thumb.GetScreenRectangle(), 0, 0, OffsetReference.AbsoluteCenter, thumb.GetScreenRectangle(), 0, 30, OffsetReference.AbsoluteCenter);

                    this.Refresh();

                    target = item.GetScreenRectangle();

                    if (scrollviewer.Contains(target))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the button's AccessText. In WPF the underscore marks the access key, so the known
        /// view names are stripped of it to match plain text such as "Day". Other texts are
        /// returned unchanged.
        /// </summary>
        private string GetListBoxItemText(IListBoxItem item)
        {
            string buttonText = null;
            buttonText = item.Find.ByType<AccessText>().Text;

            switch (buttonText)
            {
                case "_Day":
                    buttonText = "Day";
                    break;
                case "_Week":
                    buttonText = "Week";
                    break;
                case "_Month":
                    buttonText = "Month";
                    break;
                case "_Timeline":
                    buttonText = "Timeline";
                    break;
            }

            return buttonText;
        }

        /// <summary>
        /// Builds the screen point of a slot by taking one coordinate from the time ruler item and
        /// the other from the group header. The exception is when both run the same way; then the
        /// second coordinate is placed just past the ruler item's far edge. For example, with both
        /// horizontal, a ruler item spanning Y 100..120 and ofset 5 gives Y = 125.
        /// </summary>
        private Point GetPointForSlot(IGroupHeader groupHeader, OffsetReference headertOffsetRef, int headerXOffset, int headerYOffset, ITimeRulerItem timeRulerItem, OffsetReference timeRulerOffsetRef, int timeRulerXOffset, int timeRulerYOffset, int ofset)
        {
            Point slotPoint = new Point();

            Point timeRulerItemPoint = ArtOfTest.WebAii.Win32.Mouse.CalculateOffset((timeRulerItem as FrameworkElement).GetScreenRectangle(), new Point(timeRulerXOffset, timeRulerYOffset), timeRulerOffsetRef);
            Point groupHeaderPoint = ArtOfTest.WebAii.Win32.Mouse.CalculateOffset((groupHeader as FrameworkElement).GetScreenRectangle(), new Point(headerXOffset, headerYOffset), headertOffsetRef);

            // A horizontal ruler lays time out along X, so the ruler item fixes X. A vertical
            // ruler lays time out along Y, so it fixes Y.
            if (this.TimeRulerPanel.Orientation == Orientation.Horizontal)
            {
                slotPoint.X = timeRulerItemPoint.X;

                // When group headers share the ruler's orientation, they cannot fix the other
                // axis. The point is then pushed ofset pixels below the ruler item into the first
                // row of slots.
                if (this.GroupHeadersOrientation == Orientation.Horizontal)
                {
                    slotPoint.Y = (timeRulerItem as FrameworkElement).GetScreenRectangle().Bottom + ofset;
                }
                else
                {
                    slotPoint.Y = groupHeaderPoint.Y;
                }
            }
            else
            {
                slotPoint.Y = timeRulerItemPoint.Y;

                if (this.GroupHeadersOrientation == Orientation.Horizontal)
                {
                    slotPoint.X = groupHeaderPoint.X;
                }
                else
                {
                    // Both panels are vertical here, so the point is pushed ofset pixels to the
                    // right of the ruler item into the first slot column.
                    slotPoint.X = (timeRulerItem as FrameworkElement).GetScreenRectangle().Right + ofset;
                }
            }

            return slotPoint;
        }
    }
}
