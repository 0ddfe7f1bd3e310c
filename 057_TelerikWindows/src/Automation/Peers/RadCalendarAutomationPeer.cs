/*
 * Exposes a RadCalendar to UI Automation as a Calendar control that supports the MultipleView and
 * Selection patterns. The view ids offered to clients are the integer values of four DisplayMode
 * members, fixed at construction, and switching the view writes straight to the owner's
 * DisplayMode. Children are an optional group peer for the navigation header, followed by one peer
 * per calendar view. The view peers are built lazily and cached until
 * InvalidateAutomationPeersCache clears them. Selection is read by matching each selected calendar
 * view to its cached peer and asking that peer for item peers of the selected buttons. In test
 * automation mode, item status carries a serialized list of the calendar's properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Calendar;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Provides infrastructure for automation over the RadCalendar control.
    /// </summary>
    public class RadCalendarAutomationPeer : FrameworkElementAutomationPeer, IMultipleViewProvider, ISelectionProvider
    {
        /// <summary>
        /// Created only when the owner has a navigation header at construction time. Otherwise it
        /// stays null, and GetChildrenCore leaves it out.
        /// </summary>
        private readonly AutomationPeer navigationHeaderAutomationPeer;
        /// <summary>
        /// Integer ids of the supported views in the order month, year, decade, century;
        /// GetSupportedViews hands out this same array.
        /// </summary>
        private readonly int[] viewModes;

        /// <summary>
        /// Lazily built cache of peers for the owner's calendar views. Null means the cache is not
        /// built yet, so it is rebuilt on the next access.
        /// </summary>
        private List<AutomationPeer> calendarViewPeers;

        /// <summary>
        /// Initializes a new instance of the <see cref=" RadCalendarAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The <paramref name="owner"/> to create the peer for.</param>
        public RadCalendarAutomationPeer(Controls.RadCalendar owner)
            : base(owner)
        {
            // The query turns each DisplayMode from GetDisplayModeValues into its integer value,
            // because the MultipleView pattern identifies views by int.
            this.viewModes = (from int displayMode in GetDisplayModeValues() select displayMode).ToArray();

            if (RadCalendarOwner.NavigationHeader != null)
            {
                // Wraps the header in a group peer with a fixed name and control type, so
                // automation clients see the navigation buttons as one labelled group.
                this.navigationHeaderAutomationPeer = new SimpleGroupAutomationPeer(RadCalendarOwner.NavigationHeader)
                {
                    LocalizedControlType = "Calendar navigation buttons",
                    Name = "calendar navigation"
                };
            }
        }

        /// <summary>
        /// Gets the view that the object is displaying.
        /// </summary>
        public int CurrentView
        {
            // Casts the owner's current DisplayMode to its integer id, which matches the ids
            // returned by GetSupportedViews.
            get { return (int)RadCalendarOwner.DisplayMode; }
        }

        /// <summary>
        /// Gets a value indicating whether the selected session of the control allows more than one child element to be selected concurrently.
        /// </summary>
        public bool CanSelectMultiple
        {
            // Every selection mode except Single counts as allowing multiple selection.
            get { return RadCalendarOwner.SelectionMode != System.Windows.Controls.SelectionMode.Single; }
        }

        /// <summary>
        /// Gets a value indicating whether the selected session of the control is strictly enforcing item selection.
        /// </summary>
        public bool IsSelectionRequired
        {
            // Always false, so an empty selection is reported as allowed.
            get { return false; }
        }

        /// <summary>
        /// Reads CalendarViews once and maps each element to its automation peer. Later calls
        /// return the same cached list until InvalidateAutomationPeersCache sets the field back to
        /// null, so the cache reflects the views present when it was built.
        /// </summary>
        internal List<AutomationPeer> CalendarViewPeers
        {
            get
            {
                if (this.calendarViewPeers == null)
                {
                    this.calendarViewPeers = RadCalendarOwner.CalendarViews
                        .Select(UIElementAutomationPeer.CreatePeerForElement)
                        .ToList();
                }
                return this.calendarViewPeers;
            }
        }
        
        private RadCalendar RadCalendarOwner
        {
            get { return (RadCalendar)this.Owner; }
        }

        /// <summary>
        /// Gets the supported views.
        /// </summary>
        /// <returns>Collection of the supported views.</returns>
        public int[] GetSupportedViews()
        {
            // Returns the cached array itself, not a copy.
            return this.viewModes;
        }

        /// <summary>
        /// Gets the view name corresponding to the viewId.
        /// </summary>
        /// <param name="viewId">A view identifier.</param>
        /// <returns>The name of the view.</returns>
        public string GetViewName(int viewId)
        {
            // Ids outside DisplayMode give an empty name instead of throwing.
            if (!Enum.IsDefined(typeof(DisplayMode), viewId))
            {
                return string.Empty;
            }

            // The view name is the enum member name; for example, the id of DisplayMode.YearView
            // gives "YearView".
            return ((DisplayMode)viewId).ToString();
        }

        /// <summary>
        /// Sets the current view.
        /// </summary>
        /// <param name="viewId">The view identifier.</param>
        public void SetCurrentView(int viewId)
        {
            // Ids not defined in DisplayMode are ignored silently, and the current view stays
            // unchanged.
            if (Enum.IsDefined(typeof(DisplayMode), viewId))
            {
                RadCalendarOwner.DisplayMode = (DisplayMode)viewId;
            }
        }

        /// <summary>
        /// Returns the selected children of the control. 
        /// </summary>
        /// <returns>A collection of UI Automation providers that represent the selected items.</returns>
        public IRawElementProviderSimple[] GetSelection()
        {
            // With no selected dates the method returns null, not an empty array.
            if (RadCalendarOwner.SelectedDates.Count > 0)
            {
                List<IRawElementProviderSimple> selectedElements = new List<IRawElementProviderSimple>();

                // Only views that hold a selection are walked. For each one, the matching cached
                // peer is found by comparing the peer's Owner with the view.
                foreach (CalendarView calendarView in RadCalendarOwner.SelectedCalendarViews)
                {
                    CalendarViewAutomationPeer viewPeer = this.CalendarViewPeers
                        .OfType<CalendarViewAutomationPeer>()
                        .FirstOrDefault(peer => peer.Owner == calendarView);
                    // A view with no matching CalendarViewAutomationPeer in the cache adds nothing
                    // to the result.
                    if (viewPeer != null)
                    {
                        // Each selected button content is turned into an item peer by the view
                        // peer and then into a provider. The result therefore lists the selected
                        // buttons across all selected views, in view order.
                        foreach (var item in calendarView.ItemsSource
                            .OfType<CalendarButtonContent>()
                            .Where(cb => cb.IsSelected))
                        {
                            selectedElements.Add(ProviderFromPeer(viewPeer.GetItemAutomationPeer(item)));
                        }
                    }
                }
                return selectedElements.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Gets the control pattern, if it exists.
        /// </summary>
        /// <param name="patternInterface">A value from the <see cref="PatternInterface"/> enumeration.</param>
        /// <returns>
        /// The object that implements the pattern interface, or null.
        /// </returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // This peer implements both patterns itself, so it returns itself; any other pattern
            // falls through to the base peer.
            if (patternInterface == PatternInterface.MultipleView ||
                patternInterface == PatternInterface.Selection)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Drops the cached view peers, so the next CalendarViewPeers access rebuilds them from the
        /// current CalendarViews.
        /// </summary>
        internal void InvalidateAutomationPeersCache()
        {
            this.calendarViewPeers = null;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Calendar;
        }

        protected override string GetLocalizedControlTypeCore()
        {
            return "rad calendar";
        }

        protected override string GetNameCore()
        {
            // The automation name is the calendar's HeaderContent.
            return RadCalendarOwner.HeaderContent;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            // The navigation header peer, when present, comes first, followed by the calendar view
            // peers in CalendarViews order.
            List<AutomationPeer> calendarViewAutomationPeers = new List<AutomationPeer>();
            if (this.navigationHeaderAutomationPeer != null)
            {
                calendarViewAutomationPeers.Add(this.navigationHeaderAutomationPeer);
            }
            calendarViewAutomationPeers.AddRange(this.CalendarViewPeers);
            return calendarViewAutomationPeers;
        }

        /// <summary>
        /// Defines both the supported view ids and their order.
        /// </summary>
        private static DisplayMode[] GetDisplayModeValues()
        {
            return new[]
            {
                DisplayMode.MonthView,
                DisplayMode.YearView,
                DisplayMode.DecadeView,
                DisplayMode.CenturyView
            };
        }

        /// <summary>
        /// Gets the custom property value pairs describing the object.
        /// </summary>
        internal virtual IList<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            // Starts from the control's common property list and appends calendar-specific
            // name/value pairs. These names become the keys in the serialized item status.
            RadCalendar calendar = this.RadCalendarOwner;
            List<PropertyValuePair> properties = calendar.ListControlProperties();

            if (calendar == null)
            {
                return properties;
            }

            properties.Add(new PropertyValuePair("YearViewHeaderFormat", calendar.YearViewHeaderFormat));
            properties.Add(new PropertyValuePair("ViewsHeaderVisibility", calendar.ViewsHeaderVisibility));
            properties.Add(new PropertyValuePair("SelectableDateStart", calendar.SelectableDateStart));
            properties.Add(new PropertyValuePair("SelectionMode", calendar.SelectionMode));
            properties.Add(new PropertyValuePair("SelectableDateEnd", calendar.SelectableDateEnd));
            properties.Add(new PropertyValuePair("SelectedDate", calendar.SelectedDate));
            properties.Add(new PropertyValuePair("Orientation", calendar.Orientation));
            properties.Add(new PropertyValuePair("Rows", calendar.Rows));
            properties.Add(new PropertyValuePair("MonthViewHeaderFormat", calendar.MonthViewHeaderFormat));
            properties.Add(new PropertyValuePair("IsTodayHighlighted", calendar.IsTodayHighlighted));
            properties.Add(new PropertyValuePair("IsReadOnly", calendar.IsReadOnly));
            properties.Add(new PropertyValuePair("HeaderVisibility", calendar.HeaderVisibility));
            properties.Add(new PropertyValuePair("FirstDayOfWeek", calendar.FirstDayOfWeek));
            properties.Add(new PropertyValuePair("DisplayMode", calendar.DisplayMode));
            properties.Add(new PropertyValuePair("DisplayDateStart", calendar.DisplayDateStart));
            properties.Add(new PropertyValuePair("DisplayDateEnd", calendar.DisplayDateEnd));
            properties.Add(new PropertyValuePair("DisplayDate", calendar.DisplayDate));
            properties.Add(new PropertyValuePair("DecadeViewHeaderFormat", calendar.DecadeViewHeaderFormat));
            properties.Add(new PropertyValuePair("Columns", calendar.Columns));
            properties.Add(new PropertyValuePair("Culture", calendar.Culture));
            properties.Add(new PropertyValuePair("CalendarWeekRule", calendar.CalendarWeekRule));
            properties.Add(new PropertyValuePair("AreWeekNamesVisible", calendar.AreWeekNamesVisible));
            properties.Add(new PropertyValuePair("AreWeekNumbersVisible", calendar.AreWeekNumbersVisible));
            properties.Add(new PropertyValuePair("DateSelectionMode", calendar.DateSelectionMode));

            return properties;
        }

        protected override string GetClassNameCore()
        {
            return "RadCalendar";
        }

        protected override string GetHelpTextCore()
        {
            return "RadCalendar";
        }

        protected override string GetItemStatusCore()
        {
            // The item status carries the serialized property list only in Test automation mode;
            // otherwise the base status is returned.
            if (AutomationManager.AutomationMode == AutomationMode.Test)
            {
                IList<PropertyValuePair> property = this.GetCustomPropertyValuesCore();
                string serialized = property.Serialize();
                return serialized;
            }
            else
            {
                return base.GetItemStatusCore();   
            }
        }
    }
}
