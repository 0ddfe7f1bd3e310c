/*
 * Wraps a scheduler's root div so browser tests can read its state and drive it. Child anchors and
 * form divs are looked up once in AssignElement and cached in fields. Some properties read those
 * fields, some search the DOM again under this element, and others call the scheduler's
 * client-side script object through CallMethod, reached through the $find expression in
 * ClientSideLocator. The navigation methods ask RenderMode first. In Lightweight mode they search
 * for a span; in every other mode they click the cached anchor. The cached fields and the
 * appointment list reflect the page only as of the last AssignElement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// DesignTime wrapper control for the RAD Scheduler.
    /// </summary>
    public class RadScheduler : HtmlDiv
    {
        #region Members

        /// <summary>
        /// Navigation and view-switch anchors set by AssignElement; each is null when no matching
        /// anchor exists. The Classic and default branches of the navigation methods click these
        /// directly.
        /// </summary>
        HtmlAnchor nextDayLink;
        HtmlAnchor prevDayLink;
        HtmlAnchor dayViewLink;
        HtmlAnchor weekViewLink;
        HtmlAnchor monthViewLink;
        HtmlAnchor timeLineViewLink;
        HtmlAnchor multiDayViewLink;
        HtmlAnchor todayLink;
        HtmlAnchor datePickerLink;
        HtmlAnchor changeHoursLink;
        /// <summary>
        /// The inline form div at the last AssignElement; InlineFormVisible is true exactly when
        /// this is non-null.
        /// </summary>
        HtmlDiv inlineFormDiv;
        HtmlDiv advancedFormDiv;
        HtmlDiv advancedFormInsertDiv;
        /// <summary>
        /// Matched by an exact two-class expression; AdvancedFormVisible treats it as a second sign
        /// that the advanced form is open.
        /// </summary>
        HtmlDiv advancedFormModalDiv;
        HtmlDiv reminderDialog;
        /// <summary>
        /// Cache behind Appointments: null means not built yet, and AssignElement sets it back to
        /// null so the next read rebuilds it.
        /// </summary>
        IList<SchedulerAppointment> appList = null;
        /// <summary>
        /// Built by InitializeSchedulerLocator in both constructors and returned from
        /// LocatorExpression.
        /// </summary>
        HtmlFindExpression expressionList;

        #endregion //Members

        #region Constructor(s)

        /// <summary>
        /// Both constructors build the locator expression, so LocatorExpression is never null after
        /// construction.
        /// </summary>
        public RadScheduler()
        {
            // Intialize the config Expression Locator
            InitializeSchedulerLocator();
        }

        public RadScheduler(ArtOfTest.WebAii.ObjectModel.Element element)
            : base(element)
        {
            // Intialize the config Expression Locator
            InitializeSchedulerLocator();
        }
        #endregion //Constructor(s)

        #region Overwrriden Methods

        public override IFindExpression LocatorExpression
        {
            // Describes how to find this control: a div whose class matches RadScheduler.
            get { return expressionList; }
        }

        public override string ClientSideLocator
        {
            get
            {
                // The client object is found by the element ID; for example ID "RadScheduler1"
                // gives $find('RadScheduler1').
                return string.Format("$find('{0}')", ID);
            }
        }
        #endregion

        #region Client-Side Properties Wrappers 

        public IList<SchedulerAppointment> Appointments
        {
            // Built once: the client call runs first, then every SchedulerAppointment found under
            // this element is copied into a list. Later reads return that same list until
            // AssignElement clears it, even if appointments were added or removed on the page
            // since.
            get
            {                
                if (appList == null)
                {
                    InitializeAppointments();
                    appList = new List<SchedulerAppointment>(Find.AllControls<SchedulerAppointment>());
                }

                return appList;
            }
        }

        public void InitializeAppointments()
        {
            // The client call's result is discarded; it is made before appointments are gathered
            // or searched.
            CallMethod("get_appointments()");
        }

        public SchedulerAppointment FindAppointmentBySubject(string subject)
        {
            // Matches on exact, case-sensitive equality of the subject; the first appointment
            // found by the custom search is returned.
            return FindAppointment( 
                delegate(SchedulerAppointment appointment)
                {
                    return appointment.Subject == subject; 
                });
        }

        public SchedulerAppointment FindAppointment(Predicate<SchedulerAppointment> predicate)
        {
            // Unlike Appointments, this searches the live DOM on every call and ignores the cached
            // list.
            InitializeAppointments();
            return Find.ByCustom<SchedulerAppointment>(predicate);
        }

        public string HeaderText
        {
            get
            {
                // Null while the advanced form is open; otherwise the inner text of the first h2
                // inside the rsHeader div.
                if (!AdvancedFormVisible)
                {
                    return Find.ByAttributes<HtmlDiv>("class=rsHeader")
                               .Find.AllByTagName("h2")[0].InnerText;
                }
                else
                {
                    return null;
                }
            }
        }

        public DateTime FirstDayStart
        {
            get
            {
                // The local culture's short date pattern is passed into the client call, so the
                // client formats the first day in that pattern; for example, under en-US the call
                // formats with "M/d/yyyy".
                string format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                return CallMethod<DateTime>(string.Format("get_firstDayStart().format(\"{0}\")", format));
            }
        }

        public bool AdvancedFormVisible
        {
            get
            {
                // When the rsHiddenAdvancedForm div exists, the form counts as visible only if the
                // edit or insert wrapper's parent div has this scheduler's ID. Otherwise
                // visibility falls back to whether either cached advanced form div was found.
                HtmlDiv editButtons = Find.ByAttributes<HtmlDiv>("class=rsHiddenAdvancedForm");
                HtmlDiv insertButtons = Find.ByAttributes<HtmlDiv>("class=rsAdvancedInsertWrapper");
                HtmlDiv saveButtons = Find.ByAttributes<HtmlDiv>("class=rsAdvancedEditWrapper");

                if (editButtons != null)
                {
                    //return (save buttons) is inside scheduler    OR    insert buttons is inside scheduler
                    return (saveButtons != null && saveButtons.Parent<HtmlDiv>().ID == this.ID) || (insertButtons != null && insertButtons.Parent<HtmlDiv>().ID == this.ID);
                }
                else
                    return AdvancedFormDiv != null || advancedFormModalDiv != null;

            }
        }

        public string AdvancedFormText
        {
            get
            {
                // Reads the value of the first RadInput in the advanced form whose ID contains
                // "_Form_Subject"; null while the form is not visible.
                if (AdvancedFormVisible)
                    return AdvancedFormDiv.Find.ByCustom<RadInput>(
                        delegate(RadInput input)
                        {
                            return input.ID.Contains("_Form_Subject");
                        })
                        .InputValue;
                return null;
            }
        }

        public bool InlineFormVisible
        {
            // Depends on the cached field, so the result is as of the last AssignElement, not a
            // fresh DOM check.
            get { return inlineFormDiv != null; }
        }

        public string InlineFormText
        {
            get
            {
                // Text of the textarea whose ID ends with "_SubjectTextBox" in any letter case;
                // null while the inline form is not visible.
                if (InlineFormVisible)
                    return InlineFormDiv.Find.ByCustom<HtmlTextArea>(
                        delegate(HtmlTextArea area)
                        {
                            return area.ID.EndsWith("_SubjectTextBox", StringComparison.OrdinalIgnoreCase);
                        })
                        .Text;
                return null;
            }
        }

        public SchedulerViewNavigationType SelectedView
        {
            get 
            {
                // Client view numbers map as 0 Day, 1 Week, 2 Month, 4 Timeline and 5 MultiDay.
                // Any other number, 3 included, falls back to DayView through returnValue.
                int selectedView = CallMethod<int>("get_selectedView()");
                SchedulerViewNavigationType returnValue = SchedulerViewNavigationType.DayView;

                switch (selectedView)
                {
                    case 0:
                        return SchedulerViewNavigationType.DayView;
                    case 1:
                        return SchedulerViewNavigationType.WeekView;
                    case 2:
                        return SchedulerViewNavigationType.MonthView;
                    case 4:
                        return SchedulerViewNavigationType.TimelineView;
                    case 5:
                        return SchedulerViewNavigationType.MultiDayView;
                    default:
                        return returnValue;
                }
            }
        }

        /// <summary>
      /// Returns null if the form is not found, or an INPUT of type checkbox otherwise.
      /// </summary>
      public HtmlInputCheckBox AdvancedFormAllDayCheckBox
      {
          get
          {
              // Null when no advanced form was cached; otherwise the checkbox whose ID ends with
              // "Form_AllDayEvent", ignoring case.
              if (AdvancedFormDiv == null)
                  return null;

              return AdvancedFormDiv.Find.ByCustom<HtmlInputCheckBox>(
                                         delegate(HtmlInputCheckBox checkbox)
                                         {
                                             return checkbox.ID.EndsWith("Form_AllDayEvent", StringComparison.OrdinalIgnoreCase);
                                         });
          }
      }

        /// <summary>
      /// Returns false if the form is not found or if the value
      /// of the AdvancedFormAllDayCheckBox is false, true otherwise.
      /// </summary>
      public bool AdvancedFormAllDayCheckBoxChecked
      {
          get
          {
              // False when no advanced form was cached; otherwise the Checked state of a checkbox
              // found by a fresh search through AdvancedFormAllDayCheckBox.
              if ( AdvancedFormDiv == null)
                  return false;

              return AdvancedFormAllDayCheckBox.Checked;
          }
      }

        /// <summary>
      /// Returns null if the form is not found, or an INPUT of type checkbox otherwise.
      /// </summary>
      public HtmlInputCheckBox AdvancedFormRecurrenceCheckBox
      {
          get
          {
              // Same search as the all-day checkbox, matching IDs that end with
              // "Form_RecurrentAppointment".
              if (AdvancedFormDiv == null)
                 return null;

              return AdvancedFormDiv.Find.ByCustom<HtmlInputCheckBox>(
                                         delegate(HtmlInputCheckBox checkbox)
                                         {
                                             return checkbox.ID.EndsWith("Form_RecurrentAppointment", StringComparison.OrdinalIgnoreCase);
                                         });
          }
      }

        /// <summary>
      /// Returns false if the form is not found or if the value
      /// of the AdvancedFormRecurrenceCheckBox is false, true otherwise.
      /// </summary>
      public bool AdvancedFormRecurrenceCheckBoxChecked
      {
          get
          {
              // False without a cached advanced form; otherwise reads Checked on a freshly
              // searched recurrence checkbox.
              if (AdvancedFormDiv == null)
                  return false;

              return AdvancedFormRecurrenceCheckBox.Checked;
          }
      }

        /// <summary>
        /// Returns null if the form is not found, or an DIV of the recurrence panel otherwise.
        /// </summary>
      public HtmlDiv AdvancedFormRecurrencePanel
      {
          get
          {
              // Searches the cached advanced form for a div whose ID ends with
              // "Form_RecurrencePanel", ignoring case.
              if (AdvancedFormDiv != null)
              {
                  return AdvancedFormDiv.Find.ByCustom<HtmlDiv>(
                     delegate (HtmlDiv div)
                      {
                          return div.ID.EndsWith("Form_RecurrencePanel", StringComparison.OrdinalIgnoreCase);
                      }
                  );
              }
              else
              {
                  return null;
              }
          }
      }

      /// <summary>
      /// Returns false if the form is not found or if  AdvancedFormRecurrencePanel is hidden
      /// returns false otherwise true.
      /// </summary>
      public bool AdvancedFormRecurrencePanelVisible
      {
          get
          {
              // Each use of AdvancedFormRecurrencePanel repeats the search. The panel counts as
              // visible when it has no inline styles, or when its DISPLAY style is anything other
              // than "none"; for example, display:none gives false, and display:block or no
              // display style gives true.
              if (AdvancedFormRecurrencePanel != null)
              {
                  if (AdvancedFormRecurrencePanel.Styles.Count == 0 ||
                      AdvancedFormRecurrencePanel.Styles.Get("DISPLAY") != "none")
                  {
                      return true;
                  }
                  else
                  {
                      return false;
                  }
              }
              else
              {
                  return false;
              }
          }
      }

        /// <summary>
      /// Returns null if the form is not found, or an DIV of the
        /// more controls panel otherwise.
      /// </summary>
      public HtmlDiv AdvancedFormMoreControlsPanel
      {
          get
          {
              // Searches the cached advanced form for a div whose ID ends with
              // "Form_AdvancedControlsPanel".
              if (AdvancedFormDiv != null)
              {
                  return AdvancedFormDiv.Find.ByCustom<HtmlDiv>(
                     delegate(HtmlDiv div)
                     {
                         return div.ID.EndsWith("Form_AdvancedControlsPanel", StringComparison.OrdinalIgnoreCase);
                     }
                  );
              }
              else
              {
                  return null;
              }
          }
      }

      /// <summary>
      /// Returns false if the form is not found or if  AdvancedFormMoreControlsPanel is not found,
      /// otherwise true.
      /// </summary>
      public bool AdvancedFormMoreControlsPanelVisible
      {
          get
          {
              // Presence only: a found panel counts as visible whatever its style.
              if (AdvancedFormMoreControlsPanel == null)
              {
                  return false;
              }
              else 
              {
                  return true;
              }

          }
      }

        /// <summary>
      /// Checks if the ReminderDialog is visibile
      /// </summary>
      public bool ReminderDialogVisible
      {
          get
          { 
              // Reads the client object's _reminderDialogShown member, so each reminder button
              // accessor makes a client call before searching.
              return  CallMethod<bool>("_reminderDialogShown");
          }
      }


        public bool IsVisibleModalDialog
        {
            get
            {
                // True when any div under this element has a CssClass containing "rsModalDialog";
                // it is a substring test on the class string.
                return this.Find.ByCustom<HtmlDiv>(delegate(HtmlDiv div) { return div.CssClass.Contains("rsModalDialog"); }) != null;
            }
        }

        public string ModalDialogTitle
        {
            get
            {
                // Returns the empty string, not null, when no modal dialog is present; the title
                // comes from the element with class rsModalTitle.
                if (IsVisibleModalDialog)
                    return this.Find.ByAttributes("class=rsModalTitle").TextContent;

                return string.Empty;
            }
        }

        public HtmlDiv CalendarWrapper
        {
            get
            {
                // Searched afresh on each read; null when the date picker wrapper is absent.
                return Find.ByAttributes<HtmlDiv>("class=rsDatePickerWrapper");
            }
        }

        public bool CalendarVisible
        {
            get
            {
                // Firefox, Safari and Chrome are checked through the wrapper's "overflow" style,
                // other browsers through "overflow-y". Either way the calendar counts as shown
                // only when the value is "visible", and a missing wrapper gives false.
                BrowserType type = this.OwnerBrowser.BrowserType;

                if (type == BrowserType.FireFox || type == BrowserType.Safari || type == BrowserType.Chrome)
                {
                    if (CalendarWrapper == null)
                        return false;
                    else
                        return CalendarWrapper.Styles.Get("overflow") == "visible";
                }
                else
                { 
                    if (CalendarWrapper == null)
                        return false;
                    else
                        return CalendarWrapper.Styles.Get("overflow-y") == "visible";
                }
            }
        }

        public string ChangeHoursLinkText
        { 
            get
            {
                // Reads the cached rsFullTime anchor found at the last AssignElement.
                return changeHoursLink.TextContent;
            }
        }

        public string ResourceTypesString
        {
            get
            {
                // Builds a list of resource types, each followed by "; ". For example, types Room,
                // User, Room give "Room; User; ", and zero resources give the empty string.
                var result = string.Empty;

                var count = CallMethod<int>("get_resources().get_count()");

                for (var i = 0; i < count; i++)
                {
                    var currentResourceType = CallMethod<string>(string.Format("get_resources().getResource({0}).get_type()", i));

                    // A type is skipped when its text already appears anywhere in the result built
                    // so far, so the test is on the accumulated string, not on whole entries.
                    if (!result.Contains(currentResourceType))
                    {
                        var resourceType = CallMethod<string>(string.Format("get_resources().getResource({0}).get_type()", i));
                        result += resourceType + "; ";
                    }
                }

                return result;
            }
        }

        #endregion //Client-Side Properties Wrappers

        #region Child Controls

        public HtmlDiv ReminderDialog
        {
            // Cached at the last AssignElement; null if no reminder dialog div matched then.
            get { return reminderDialog; }

        }

        /// <summary>
        /// Cached advanced form div that the form-related properties search within.
        /// </summary>
        public HtmlDiv AdvancedFormDiv
        {
            get { return advancedFormDiv; }
        }

        public HtmlAnchor AdvancedFormInsertButton
        {
            get
            {
                // Searches the cached insert wrapper for the first anchor whose id partially
                // matches Form_InsertButton.
                return advancedFormInsertDiv.Find.ByAttributes<HtmlAnchor>("id=~Form_InsertButton");
            }
        }

        public HtmlAnchor AdvancedFormSaveButton
        {
            get
            {
                // Save and cancel buttons are searched inside the cached advanced form div, one by
                // class and one by id.
                return advancedFormDiv
                    .Find.ByAttributes<HtmlAnchor>("class=~rsAdvEditSave");
            }
        }

        public HtmlAnchor AdvancedFormCancelButton
        {
            get
            {
                return advancedFormDiv
                    .Find.ByAttributes<HtmlAnchor>("id=~Form_CancelButton");
            }
        }

        public HtmlDiv InlineFormDiv
        {
            // Cached inline form div; null when no inline form was found at the last
            // AssignElement.
            get { return inlineFormDiv; }

        }

        public RadListBox RemindersList
        {
            get
            {
                // Finds the reminders list element inside the cached dialog and wraps it as a
                // RadListBox.
                return reminderDialog.Find.ByAttributes("id=~ReminderDialog_RemindersList").As<RadListBox>();
            }
        }

        public HtmlAnchor ReminderDialogCloseButton
        {
            get
            {
                // Each reminder button accessor returns null unless the client reports the dialog
                // shown, then searches the cached dialog by partial class match.
                if (ReminderDialogVisible)
                    return ReminderDialog.Find.ByAttributes<HtmlAnchor>("class=~rsRemTitleBarCloseBtn");

                return null;
            }
        }    

        public HtmlAnchor ReminderDialogSnoozeButton
        {
            get 
            {
                if (ReminderDialogVisible)
                    return ReminderDialog.Find.ByAttributes<HtmlAnchor>("class=~rsRemSnoozeBtn");

                return null;
            }

        }

        public HtmlAnchor ReminderDialogDismissButton
        {
            get 
            {
                if (ReminderDialogVisible)
                    return ReminderDialog.Find.ByAttributes<HtmlAnchor>("class=~rsRemDismissBtn");

                return null;
            }
        }

        public HtmlAnchor ReminderDialogDismissAllButton
        {
            get 
            {
                if (ReminderDialogVisible)
                    return ReminderDialog.Find.ByAttributes<HtmlAnchor>("class=~rsRemDismissAllBtn");

                return null;
            }
        }

        public string ReminderDialogTitleBarText
        {
            get 
            {                 
                // Text of the title bar div in the reminder dialog, or null when the client
                // reports it hidden.
                if (ReminderDialogVisible)
                    return (ReminderDialog.Find.ByAttributes<HtmlDiv>("class=~rsRemTitleBarText")).TextContent;

                return null;
            }
        }


        #endregion //Child Controls

        #region Client-Side Methods

        public SchedulerTimeSlot GetDayViewAllDayTimeSlot
        {
            get
	        {
                // First td of the rsAllDayTable, wrapped as a time slot.
                return new SchedulerTimeSlot(Find.ByAttributes<HtmlTable>("class=rsAllDayTable").
                    Find.ByTagIndex("td", 0));
            }
        }

        public SchedulerTimeSlot GetDayViewTimeSlot(int index)
        {
            // The index counts td cells in document order across the whole content table, not per
            // row.
            return new SchedulerTimeSlot(Find.ByAttributes<HtmlTable>("class=rsContentTable").
                Find.ByTagIndex("td", index));
        }

        public SchedulerTimeSlot GetDayViewTimeSlot(int index, int resourceIndex)
        {
            // Picks a row of the content table by index, then a cell within that row by
            // resourceIndex.
            return new SchedulerTimeSlot(Find.ByAttributes<HtmlTable>("class=rsContentTable").
                Find.ByTagIndex<HtmlTableRow>("tr", index).
                Find.ByTagIndex("td", resourceIndex));
        }

        public SchedulerTimeSlot GetWeekViewTimeSlot(int index, int dayIndex)
        {
            // The day is taken from the row's direct children by dayIndex, so any cell in the row
            // before the day columns is counted too.
            return new SchedulerTimeSlot(Find.ByAttributes<HtmlTable>("class=rsContentTable").
                Find.ByTagIndex("tr", index).Children[dayIndex]);            
        }

        public SchedulerTimeSlot GetMonthViewTimeSlot(int index, int dayIndex)
        {
            // Same row-and-child lookup as the week view, applied to the month's content table.
            return new SchedulerTimeSlot(Find.ByAttributes<HtmlTable>("class=rsContentTable").
                Find.ByTagIndex("tr", index).Children[dayIndex]);
        }

        public SchedulerTimeSlot GetWeekViewAllDayTimeSlot(int dayIndex)
        {
            // Picks the td at dayIndex across the whole rsAllDayTable.
            return new SchedulerTimeSlot(Find.ByAttributes<HtmlTable>("class=rsAllDayTable").
                Find.ByTagIndex("td", dayIndex));
        }

        public SchedulerTimeSlot GetTimeLineTimeSlot(int dayIndex)
        {
            // Uses the same all-day table lookup as GetWeekViewAllDayTimeSlot.
            return new SchedulerTimeSlot(Find.ByAttributes<HtmlTable>("class=rsAllDayTable").
                Find.ByTagIndex("td", dayIndex));
        }

        #endregion //Client-Side Methods

        #region Public Methods

        public RenderMode RenderMode
        {
            get
            {
                try
                {
                    // Client values map as 1 Classic, 2 Lightweight, 3 Native and 4 Mobile; any
                    // other value gives Classic.
                    int renderMode = CallMethod<int>("get_renderMode()");

                    RenderMode result = Telerik.WebAii.Controls.Html.RenderMode.Classic;

                    switch (renderMode)
                    {
                        case 1:
                            return Telerik.WebAii.Controls.Html.RenderMode.Classic;
                        case 2:
                            return Telerik.WebAii.Controls.Html.RenderMode.Lightweight;
                        case 3:
                            return Telerik.WebAii.Controls.Html.RenderMode.Native;
                        case 4:
                            return Telerik.WebAii.Controls.Html.RenderMode.Mobile;
                        default:
                            return result;
                    }

                }
                catch (Exception ex)
                {
                    // Only an exception of exactly the ExecuteCommandException type (subclasses
                    // excluded) is turned into Classic; anything else is thrown again.
                    if (ex.GetType().Equals(typeof(ArtOfTest.WebAii.Exceptions.ExecuteCommandException)))
                    {
                        return Telerik.WebAii.Controls.Html.RenderMode.Classic;
                    }
                    else
                    {
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Called by framework when linking the base control object with its DOM element
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            // The base link comes first so that the Find calls below search within the new
            // element. If ValidateControl fails, every cached field keeps its earlier value.
            base.AssignElement(e);

            if (ValidateControl())
            {
                // Dropping the cache makes the next Appointments read rebuild the list for the new
                // element.
                appList = null;

                //if child objects are NOT found set them to null, otherwise, if they are found - assign them to local variables.

                prevDayLink = Find.ByAttributes<HtmlAnchor>("class=~rsPrevDay");

                nextDayLink = Find.ByAttributes<HtmlAnchor>("class=~rsNextDay");

                todayLink = Find.ByAttributes<HtmlAnchor>("class=~rsToday");

                dayViewLink = Find.ByAttributes<HtmlAnchor>("class=~rsHeaderDay");
              
                weekViewLink = Find.ByAttributes<HtmlAnchor>("class=~rsHeaderWeek");

                monthViewLink = Find.ByAttributes<HtmlAnchor>("class=~rsHeaderMonth");

                timeLineViewLink = Find.ByAttributes<HtmlAnchor>("class=~rsHeaderTimeline");

                multiDayViewLink = Find.ByAttributes<HtmlAnchor>("class=~rsHeaderMultiDay");

                datePickerLink = Find.ByAttributes<HtmlAnchor>("class=~rsDatePickerActivator");

                inlineFormDiv = Find.ByAttributes<HtmlDiv>("class=~rsAptEditSizingWrapper");  

                advancedFormDiv = Find.ByAttributes<HtmlDiv>("class=~rsAdvancedEdit");

                advancedFormInsertDiv = Find.ByAttributes<HtmlDiv>("class=~rsAdvancedInsertWrapper");
            
                // Exact class string, unlike the partial matches used for the other children.
                advancedFormModalDiv = Find.ByAttributes<HtmlDiv>("class=rsAdvancedEdit rsAdvancedModal");

                changeHoursLink = Find.ByAttributes<HtmlAnchor>("class=rsFullTime");

                reminderDialog = Find.ByAttributes<HtmlDiv>("class=~ReminderDialog ReminderDialog");
            }
        }

        public RadControlAssert ControlAssert()
        {
            // Returns a new assertion helper bound to this scheduler on each call.
            return new RadControlAssert(this);
        }

        public void InlineFormSetText(string text)
        {
            // Does nothing when the inline form was not cached; otherwise sets the subject
            // textarea's text.
            if (this.InlineFormVisible)
            {
                this.InlineFormDiv.Find.ByCustom<HtmlTextArea>(
                                            delegate(HtmlTextArea area)
                                            {
                                                return area.ID.EndsWith("_SubjectTextBox", StringComparison.OrdinalIgnoreCase);
                                            })
                        .Text = text;
            }
        }

        public void AdvancedFormSetText(string text)
        {
            // Writes to a textarea whose ID ends with "_Form_Subject", while AdvancedFormText
            // reads a RadInput whose ID contains it. The write is skipped when the form is not
            // visible.
            if (AdvancedFormVisible)
            {
                advancedFormDiv.Find.ByCustom<HtmlTextArea>(
                                             delegate(HtmlTextArea area)
                                             {
                                                 return area.ID.EndsWith("_Form_Subject", StringComparison.OrdinalIgnoreCase);
                                             })
                        .Text = text;
            }
        }

        public void GoNext()
        {
            // Each navigation call first reads RenderMode through a client call. Lightweight mode
            // finds a span with the matching class at click time; Classic, Native and Mobile click
            // the anchor cached at the last AssignElement.
            switch (this.RenderMode)
            {
                case RenderMode.Classic:
                    nextDayLink.Click();
                    break;

                case RenderMode.Lightweight:
                    Find.ByAttributes<HtmlSpan>("class=~rsNextDay").Click();
                    break;

                default:
                    nextDayLink.Click();
                    break;
            }
        }

        public void GoPrevious()
        {
            // Same mode split as GoNext, using rsPrevDay.
            switch (this.RenderMode)
            {
                case RenderMode.Classic:
                    prevDayLink.Click();
                    break;

                case RenderMode.Lightweight:
                    Find.ByAttributes<HtmlSpan>("class=~rsPrevDay").Click();
                    break;

                default:
                    prevDayLink.Click();
                    break;
            }
        }

        public void GoToday()
        {
            // Same mode split, using rsToday.
            switch (this.RenderMode)
            {
                case RenderMode.Classic:
                    todayLink.Click();
                    break;

                case RenderMode.Lightweight:
                    Find.ByAttributes<HtmlSpan>("class=~rsToday").Click();
                    break;

                default:
                    todayLink.Click();
                    break;
            }
        }
        
        public void NavigateDayView()
        {
            // Same mode split, using rsHeaderDay.
            switch (this.RenderMode)
            {
                case RenderMode.Classic:
                    dayViewLink.Click();
                    break;

                case RenderMode.Lightweight:
                    Find.ByAttributes<HtmlSpan>("class=~rsHeaderDay").Click();
                    break;

                default:
                    dayViewLink.Click();
                    break;
            }
        }

        public void NavigateMonthView()
        {
            // Same mode split, using rsHeaderMonth.
            switch (this.RenderMode)
            {
                case RenderMode.Classic:
                    monthViewLink.Click();
                    break;

                case RenderMode.Lightweight:
                    Find.ByAttributes<HtmlSpan>("class=~rsHeaderMonth").Click();
                    break;

                default:
                    monthViewLink.Click();
                    break;
            }
        }

        public void NavigateWeekView()
        {
            // Same mode split, using rsHeaderWeek.
            switch (this.RenderMode)
            {
                case RenderMode.Classic:
                    weekViewLink.Click();
                    break;

                case RenderMode.Lightweight:
                    Find.ByAttributes<HtmlSpan>("class=~rsHeaderWeek").Click();
                    break;

                default:
                    weekViewLink.Click();
                    break;
            }
        }

        public void NavigateTimelineView()
        {
            // Same mode split, using rsHeaderTimeline.
            switch (this.RenderMode)
            {
                case RenderMode.Classic:
                    timeLineViewLink.Click();
                    break;

                case RenderMode.Lightweight:
                    Find.ByAttributes<HtmlSpan>("class=~rsHeaderTimeline").Click();
                    break;

                default:
                    timeLineViewLink.Click();
                    break;
            }
        }

        public void NavigateMultiDayView()
        {
            // Same mode split, using rsHeaderMultiDay.
            switch (this.RenderMode)
            {
                case RenderMode.Classic:
                    multiDayViewLink.Click();
                    break;

                case RenderMode.Lightweight:
                    Find.ByAttributes<HtmlSpan>("class=~rsHeaderMultiDay").Click();
                    break;

                default:
                    multiDayViewLink.Click();
                    break;
            }
        }

        public void OpenCalendar()
        {
            // Same mode split, using rsDatePickerActivator; CalendarVisible reports the result.
            switch (this.RenderMode)
            {
                case RenderMode.Classic:
                    datePickerLink.Click();
                    break;

                case RenderMode.Lightweight:
                    Find.ByAttributes<HtmlSpan>("class=~rsDatePickerActivator").Click();
                    break;

                default:
                    datePickerLink.Click();
                    break;
            }
        }

        public void ChangeHours()
        {
            // Same mode split; Classic and other modes click the cached rsFullTime anchor, while
            // Lightweight matches rsFullTime partially on a span.
            switch (this.RenderMode)
            {
                case RenderMode.Classic:
                    changeHoursLink.Click();
                    break;

                case RenderMode.Lightweight:
                    Find.ByAttributes<HtmlSpan>("class=~rsFullTime").Click();
                    break;

                default:
                    changeHoursLink.Click();
                    break;
            }
        }

        #endregion //Public Methods

        #region << Private methods >>
        /// <summary>
        /// Matches a div tag whose class matches the RadScheduler class expression;
        /// LocatorExpression returns it.
        /// </summary>
        private void InitializeSchedulerLocator()
        {
            // Initialize the config Expression Locator
            expressionList = new HtmlFindExpression("class=~RadScheduler RadScheduler", "TagName=div");
        }

        #endregion
    }
}
