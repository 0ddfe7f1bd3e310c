/*
 * Declares the automation contract for a schedule view: navigation and view switching, read access
 * to its panels, headers and time rulers, and geometric checks, clicks and drags keyed to slots. A
 * slot is addressed by a group header plus either one time ruler item or a start and end pair.
 * Appointment checks, slot clicks and drags come both as object overloads and as overloads on
 * display text. CurrentDate and ActiveViewDefinitionIndex are the only writable members.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadScheduleView : IControl, IFrameworkElement, ITargetElement
	{
		#region Fields

		FrameworkElement NavigationPanel { get; }
		
		IRadDatePicker NavigationDatePicker { get; }

		ListBox ViewButtonsListBox { get; }

		string DateHeaderText { get; }

		/// <summary>
		/// Writable, unlike the other state members here; NavigateForward and NavigateBack change
		/// the shown period through methods instead.
		/// </summary>
		DateTime CurrentDate { get; set; }

		/// <summary>
		/// GetActiveViewDefinitionIndex and the ChangeView overloads read and change the same
		/// active view through methods.
		/// </summary>
		int ActiveViewDefinitionIndex { get; set; }

		INavigationHeader NavigationHeader { get; }

		FrameworkElement AppointmentsPanelGrid { get; }

		ITimeRulerPanel TimeRulerPanel { get; }

		IList<ITimeRulerPanel> TimeRulerPanels { get; }

		ITimeRulerLinesPanel TimeRulerLinesPanel { get; }

		FrameworkElement HeadersHeight { get; }

		FrameworkElement HeadersWidth { get; }

		Orientation GroupHeadersOrientation { get; }

		IAppointmentsPanel AppointmentsPanel { get; }

		ISchedulerWindow OpenedDialogWindow { get; }

        #endregion // Fields

		#region Methods

        void NavigateForward();

        void NavigateBack();

        /// <summary>
        /// Views are chosen either by index or by their text, the same two forms
        /// GetActiveViewDefinitionIndex and GetActiveViewDefinitionText read back.
        /// </summary>
        void ChangeView(int viewIndex);

        void ChangeView(string viewText);

		string GetActiveViewDefinitionText();

        int GetActiveViewDefinitionIndex();

        ITimeRulerMonthViewItem GetMonthViewTimeRulerItemByTextAndGroupHeader(string timeRulerText, string groupHeaderText);

        /// <summary>
        /// Element checks relate any FrameworkElement to the schedule layout; the one-item form
        /// tests a single ruler item and the two-item form a start-to-end range.
        /// </summary>
        bool IsElementInTimeInterval(FrameworkElement element, ITimeRulerItem timeRulerItem);

        bool IsElementInTimeInterval(FrameworkElement element, ITimeRulerItem startTimeRulerItem, ITimeRulerItem endTimeRulerItem);

        bool IsElementInGroupHeader(FrameworkElement element, IGroupHeader groupHeader);

        bool IsElementInSlot(FrameworkElement element, IGroupHeader groupHeader, ITimeRulerItem timeRulerItem);

        bool IsElementInSlot(FrameworkElement element, IGroupHeader groupHeader, ITimeRulerItem startTimeRulerItem, ITimeRulerItem endTimeRulerItem);

        /// <summary>
        /// Appointment checks follow the element checks, adding overloads that take the appointment
        /// subject and header or ruler texts instead of objects.
        /// </summary>
        bool IsAppoinmentInGroupHeader(IAppointmentItem appointment, IGroupHeader groupHeader);

        bool IsAppoinmentInGroupHeader(string appointmentSubject, string groupHeaderText);

        bool IsAppoinmentInTimeInterval(IAppointmentItem appointment, ITimeRulerItem timeRulerItem);

        bool IsAppoinmentInTimeInterval(string appointmentSubject, string timeRulerItemText);

        bool IsAppoinmentInTimeInterval(IAppointmentItem appointment, ITimeRulerItem startTimeRulerItem, ITimeRulerItem endTimeRulerItem);

        bool IsAppoinmentInTimeInterval(string appointmentSubject, string startTimeRulerItemText, string endTimeRulerItemText);

        bool IsAppoinmentInSlot(IAppointmentItem appointment, IGroupHeader groupHeader, ITimeRulerItem timeRulerItem);
        
        bool IsAppoinmentInSlot(string appointmentSubject, string groupHeaderText, string timeRulerItemText);

        bool IsAppoinmentInSlot(IAppointmentItem appointment, IGroupHeader groupHeader, ITimeRulerItem startTimeRulerItem, ITimeRulerItem endTimeRulerItem);

        bool IsAppoinmentInSlot(string appointmentSubject, string groupHeaderText, string startTimeRulerItemText, string endTimeRulerItemText);

        /// <summary>
        /// Both ClickInSlot overloads take a MouseClickType and a shouldScrollToSlot flag alongside
        /// the slot address.
        /// </summary>
        void ClickInSlot(MouseClickType clickType, IGroupHeader groupHeader, ITimeRulerItem timeRulerItem, bool shouldScrollToSlot);

        void ClickInSlot(MouseClickType clickType, string groupHeaderText, string timeRulerItemText, bool shouldScrollToSlot);

        bool IsHighlightedItemInSlot(string groupHeaderText, string timeRulerItemText);

        /// <summary>
        /// Drag methods report a bool; two overloads add a shouldDrop flag, and the longest one
        /// pairs an OffsetReference with x and y offsets for the appointment, header and ruler
        /// points.
        /// </summary>
        bool DragAppointmentToSlot(IAppointmentItem sourceAppointment, IGroupHeader groupHeader, ITimeRulerItem timeRulerItem);

        bool DragAppointmentToSlot(IAppointmentItem sourceAppointment, IGroupHeader groupHeader, ITimeRulerItem timeRulerItem, bool shouldDrop);

        bool DragAppointmentToSlot(string sourceAppointmentSubject, string groupHeaderText, string timeRulerItemText);

        bool DragAppointmentToAppointment(IAppointmentItem sourceAppointment, IAppointmentItem destinationAppointment, DropLocationType dropLocation);

        bool DragAppointmentToSlot(IAppointmentItem sourceAppointment,
        OffsetReference appointmentOffsetRef, int appointmentXOffset, int appointmentYOffset,
        IGroupHeader groupHeader, OffsetReference headertOffsetRef, int headerXOffset, int headerYOffset,
        ITimeRulerItem timeRulerItem, OffsetReference timeRulerOffsetRef, int timeRulerXOffset, int timeRulerYOffset,
        bool shouldDrop);

        bool DragAppointmentToAppointment(string sourceAppointmentSubject, string destinationAppointmentSubject, DropLocationType dropLocation);

        /// <summary>
        /// Both dialog methods take a control automation id and a delegate over T, which must be an
        /// IFrameworkElement; the Func form returns a bool and the Action form returns nothing.
        /// </summary>
        bool PerformActionOnTheOpenedDialogWindow<T>(string controlAutomationId, Func<T, bool> applyAction) where T : IFrameworkElement;

        void VerifyPropertyInTheOpenedDialogWindow<T>(string controlAutomationId, Action<T> verifyProperty) where T : IFrameworkElement;

        bool HorizontalScrollToVisible(FrameworkElement item);

        bool VerticalScrollToVisible(FrameworkElement item);

        #endregion // Method
    }
}
