/*
 * Wraps a scheduler div for test automation. It locates the control by class, queries client-side
 * state through script method calls, reads and sets form text, and clicks navigation links.
 * AssignElement caches the navigation anchors and the inline and advanced form divs once, and only
 * when the element validates. Form visibility, form text and navigation all work from those cached
 * references, so they reflect the page as it was at assignment. The modal dialog, the calendar
 * wrapper and the appointments are searched again on each read.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using System.Globalization;

namespace Telerik.Web.UI.Translators.RadScheduler
{
  public class RadSchedulerHtmlControl : HtmlDiv
  {
      
    private HtmlAnchor nextDayLink;
    private HtmlAnchor prevDayLink;       
    private HtmlAnchor dayViewLink;  
    private HtmlAnchor weekViewLink;   
    private HtmlAnchor monthViewLink;
    private HtmlAnchor timeLineViewLink;
    private HtmlAnchor todayLink;
    private HtmlAnchor datePickerLink;
    private HtmlAnchor changeHoursLink;
    /// <summary>
    /// Built by InitializeSchedulerLocator in both constructors, so Locator is set before any
    /// element is assigned.
    /// </summary>
    private FindParam slocator;
    private HtmlDiv inlineFormDiv;
    private HtmlDiv advancedFormDiv;


    public RadSchedulerHtmlControl() : base()
    {
      InitializeSchedulerLocator();
    }

    public RadSchedulerHtmlControl(Element element) : base(element)
    {
      InitializeSchedulerLocator();
    }

    public override FindParam Locator
    {
      get { return slocator; }
    }

    public override string ClientSideLocator
    {
      // Example: an ID of Scheduler1 gives the client expression $find('Scheduler1').
      get { return string.Format("$find('{0}')", ID); }
    }

    public IList<RadSchedulerAppointmentHtmlControl> Appointments
    {
      // Returns a fresh list on each read, filled with every appointment control found under this
      // element.
      get { return new List<RadSchedulerAppointmentHtmlControl>(Find.AllControls<RadSchedulerAppointmentHtmlControl>()); }
    }

    public DateTime FirstDayStart
    {
      get
      {
        // The client formats the date with the current culture's short date pattern, for example
        // M/d/yyyy under en-US, and CallMethod<DateTime> converts that text.
        string format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        return CallMethod<DateTime>(string.Format("get_firstDayStart().format(\"{0}\")", format));        
      }
    }

    public bool AdvancedFormVisible
    {
      get
      {
        // True only if AssignElement found the rsAdvancedEdit div. A form opened later is not seen
        // until the element is assigned again.
        return AdvancedFormDiv != null;
      }
    }

    public string AdvancedFormText
    {
      get
      {
        if (AdvancedFormVisible)
        {
          HtmlTextArea textField = AdvancedFormDiv.Find.ByCustom<HtmlTextArea>(area => area.ID.EndsWith("_Form_Subject", StringComparison.OrdinalIgnoreCase));
          return textField.Text;
        }
        // Returns null, not an empty string, when no advanced form was cached; the inline form
        // text below behaves the same way.
        return null;
      }
    }


    public bool InlineFormVisible
    {
      get
      {
        return inlineFormDiv!=null;
      }
    }

    public string InlineFormText
    {
      get
      {
        if (InlineFormVisible)
        {
          HtmlTextArea textField = InlineFormDiv.Find.ByCustom<HtmlTextArea>(area => area.ID.EndsWith("_SubjectTextBox", StringComparison.OrdinalIgnoreCase));
          return textField.Text;
        }
        return null;
      }
    }

    public ViewNavigationType SelectedView
    {
        get
        {
            // The client returns a numeric view index: 0, 1, 2 and 4 map to day, week, month and
            // timeline. Any other value falls back to DayView.
            int value = CallMethod<int>("get_selectedView()");
            ViewNavigationType ret = ViewNavigationType.DayView;
            switch ( value)
            {
                case 0:
                    return ViewNavigationType.DayView;
                case 1:
                    return ViewNavigationType.WeekView;
                case 2:
                    return ViewNavigationType.MonthView;
                case 4:
                    return ViewNavigationType.TimelineView;
            }
            return ret;
        }
    }

    public HtmlInputCheckBox AdvancedFormAllDayCheckBox
    {
        get
        {
            // With no advanced form there is no checkbox, so this returns null and the Checked
            // property below returns false.
            if (AdvancedFormDiv == null)
                return null;

            return AdvancedFormDiv.Find.ByCustom<HtmlInputCheckBox>(checkbox => checkbox.ID.EndsWith("_Form_AllDayEvent", StringComparison.OrdinalIgnoreCase));
        }
    }

    public bool AdvancedFormAllDayCheckBoxChecked
    {
        get
        {
            if (AdvancedFormDiv == null)
                return false;

            return AdvancedFormAllDayCheckBox.Checked;
        }
    }

    public HtmlInputCheckBox AdvancedFormRecurrenceCheckBox
    {
        get
        {
            return AdvancedFormDiv.Find.ByCustom<HtmlInputCheckBox>(checkbox => checkbox.ID.EndsWith("_Form_RecurrentAppointment", StringComparison.OrdinalIgnoreCase));
        }
    }

    public bool AdvancedFormRecurrenceCheckBoxChecked
    {
        get
        {
            if (AdvancedFormDiv == null)
                return false;

            return AdvancedFormRecurrenceCheckBox.Checked;
        }
    }

    public HtmlDiv AdvancedFormRecurrencePanel
    {
        get
        {
            if (AdvancedFormDiv != null)
            {
                return AdvancedFormDiv.Find.ByCustom<HtmlDiv>(div => div.ID.EndsWith("_Form_RecurrencePanel", StringComparison.OrdinalIgnoreCase));
            }
            return null;
        }
    }

    public bool AdvancedFormRecurrencePanelVisible
    {
        get
        {
            if (AdvancedFormRecurrencePanel == null)
                return false;

            // The panel counts as visible only when its display style is exactly "block"; any
            // other value reads as false.
            return AdvancedFormRecurrencePanel.Styles["DISPLAY"] == "block";
        }
    }

    public HtmlDiv AdvancedFormMoreControlsPanel
    {
        get
        {
            if (AdvancedFormDiv != null)
            {
                return AdvancedFormDiv.Find.ByCustom<HtmlDiv>(div => div.ID.EndsWith("_Form_AdvancedControlsPanel", StringComparison.OrdinalIgnoreCase));
            }
            return null;
        }
    }

    public bool AdvancedFormMoreControlsPanelVisible
    {
        get
        {
            // Only the panel's presence is checked, not its style.
            return AdvancedFormMoreControlsPanel != null;
        }
    }

    public bool IsVisibleModalDialog
    {
        get
        {
            // Searched on every read; any div whose class contains rsModalDialog counts as an open
            // dialog.
            HtmlDiv modalDiv = Find.ByCustom<HtmlDiv>(div => div.BaseElement.GetAttributeValueOrEmpty("class").Contains("rsModalDialog"));
            return modalDiv != null;
        }
    }

    public string ModalDialogTitle
    {
        get
        {
            if (IsVisibleModalDialog)
            {
                // Matches the full class value, unlike the partial =~ form used elsewhere. The
                // property returns an empty string, not null, when no dialog exists.
                Element titleElement = Find.ByAttributes("class=rsModalTitle");
                return titleElement.TextContent;
            }
            else
                return String.Empty;
        }
    }

    public HtmlDiv CalendarWrapper
    {
        get
        {
            // Looked up again on each read, so CalendarVisible, which reads it twice, searches
            // twice.
            return Find.ByAttributes<HtmlDiv>("class=rsDatePickerWrapper");
        }
    }

    public bool CalendarVisible
    {
        get
        {
            if (CalendarWrapper == null)
                return false;
            // The calendar counts as open when the wrapper's overflow style is "visible".
            return CalendarWrapper.Styles["OVERFLOW"] == "visible";
        }
    }

    public string ChangeHoursLinkText
    {
        get
        {
            return changeHoursLink.TextContent;
        }
    }


    private HtmlDiv AdvancedFormDiv
    {
        get
        {
            return advancedFormDiv;
        }
    }

    private HtmlDiv InlineFormDiv
    {
        get
        {
            return inlineFormDiv;
        }
    }



    public override void AssignElement(Element e)
    {
      base.AssignElement(e);

      // The lookups run only when ValidateControl succeeds. Otherwise the cached links and forms
      // keep their previous values, which are null on a new instance.
      if (ValidateControl())
      {
        prevDayLink = Find.ByAttributes<HtmlAnchor>("class=rsPrevDay");
        nextDayLink = Find.ByAttributes<HtmlAnchor>("class=rsNextDay");
          todayLink = Find.ByAttributes<HtmlAnchor>("class=rsToday");
          dayViewLink = Find.ByAttributes<HtmlAnchor>("class=rsHeaderDay");    
          weekViewLink = Find.ByAttributes<HtmlAnchor>("class=rsHeaderWeek");   
          monthViewLink = Find.ByAttributes<HtmlAnchor>("class=rsHeaderMonth"); 
          timeLineViewLink = Find.ByAttributes<HtmlAnchor>("class=rsHeaderTimeline"); 
          datePickerLink = Find.ByAttributes<HtmlAnchor>("class=rsDatePickerActivator");
          // The form divs are cached here as well, so form visibility is a snapshot taken at
          // assignment.
          inlineFormDiv = Find.ByAttributes<HtmlDiv>("class=rsAptEditSizingWrapper");
          advancedFormDiv = Find.ByAttributes<HtmlDiv>("class=rsAdvancedEdit");
          changeHoursLink = Find.ByAttributes<HtmlAnchor>("class=rsFullTime");

      }
    }

    /// <summary>
    /// Does nothing when no inline form was cached; AdvancedFormSetText below does the same for the
    /// advanced form.
    /// </summary>
    public void InlineFormSetText(string text)
    {
        if (this.InlineFormVisible)
        {
            HtmlTextArea textField = this.inlineFormDiv.Find.ByCustom<HtmlTextArea>(area => area.ID.EndsWith("_SubjectTextBox", StringComparison.OrdinalIgnoreCase));
            textField.Text = text;           
        }
    }

    public void AdvancedFormSetText(string text)
    {
        if (this.AdvancedFormVisible)
        {
            HtmlTextArea textField = this.advancedFormDiv.Find.ByCustom<HtmlTextArea>(area => area.ID.EndsWith("_Form_Subject", StringComparison.OrdinalIgnoreCase));
            textField.Text = text;
        }
    }

    /// <summary>
    /// Each navigation method clicks a link cached by AssignElement. These references stay null
    /// until an assignment validates.
    /// </summary>
    public void GoNext()
    {
        nextDayLink.Click();
    }
    public void GoPrevious()
    {
      prevDayLink.Click();  
    }
    public void GoToday()
    {
        todayLink.Click();    
    }
    
    public void NavigateDayView()
    {
        dayViewLink.Click();
   }

    public void NavigateMonthView()
    {
        monthViewLink.Click();
    }

    public void NavigateWeekView()
    {
        weekViewLink.Click();
    }

    public void NavigateTimelineView()
    {
        timeLineViewLink.Click();
    }

    public void OpenCalendar()
    {
        datePickerLink.Click();
    }
    public void ChangeHours()
    {
        changeHoursLink.Click();
    }
 
    private void InitializeSchedulerLocator()
    {
      // Partial class match for a div whose class contains "RadScheduler RadScheduler".
      slocator = new FindParam("class=~RadScheduler RadScheduler");
      slocator.TagName = "div";
    }
  }
}
