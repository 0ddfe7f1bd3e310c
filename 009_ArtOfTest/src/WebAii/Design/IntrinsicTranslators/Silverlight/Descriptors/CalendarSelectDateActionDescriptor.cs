/*
 * Records a date selection on a Silverlight calendar, replays it against a running app, and writes
 * equivalent test code. The first constructor notes whether the calendar sits inside a DatePicker,
 * and the second also stores a clicked day button as the secondary target. SelectedDate is filled
 * from gathered data or the property grid, and a real change removes the secondary element
 * descriptor. Execute and ToCode each take one of three paths: a data-bound string, a simulated
 * click on a day, or a direct SelectedDate assignment.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Collections.Generic;

using System.Runtime.Serialization;

using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common.Design.CodeGeneration;

// Custom namespaces
using ArtOfTest.WebAii.Silverlight;
using Sun = ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    /// <summary>
    /// Hold data about one Silverlight action
    /// </summary>
    [Serializable]
    [DataContract(
        Namespace = "http://vendor.example/schemas/WebAiiDesignCanvas/2.0.0")]
    public class CalendarSelectDateActionDescriptor : XamlActionDescriptor
    {
        #region Private Members

        private DateTime? _selectedDate;
        private bool _inDatePicker;

        #endregion Private Members

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="calendar"></param>
        public CalendarSelectDateActionDescriptor(FrameworkElement calendar)
            : base(calendar)
        {
            // A non-null DatePicker parent sets the flag that later makes Execute close that
            // picker's drop-down after assigning the date.
            if (calendar.As<Sun.Calendar>().Parent<Sun.DatePicker>() != null)
                _inDatePicker = true;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="calendar"></param>
        /// <param name="dayButton"></param>
        public CalendarSelectDateActionDescriptor(FrameworkElement calendar, FrameworkElement dayButton)
            : this(calendar)
        {
            // Set the day button as a secondary target
            this.Targets.Add(SecondaryTargetKey, dayButton);
        }

        /// <summary>
        /// Private, but it is a data member, so the DatePicker flag is kept when the step is
        /// serialized and restored.
        /// </summary>
        [DataMember(Name="IsInDatePicker")]
        private bool IsInDatePicker
        {
            get { return _inDatePicker; }
            set { _inDatePicker = value; }
        }

        /// <summary>
        /// Gets/sets the date to select
        /// </summary>
        [DataMember(Name = "SelectedDate")]
        [DataDriven]
        [Category("Execution")]
        public DateTime? SelectedDate
        {
            get { return _selectedDate; }

            set
            {
                // Assigning the same date is a no-op, so the secondary target stays and no change
                // notification is raised.
                if( _selectedDate != value)
                {
                    _selectedDate = value;
                    // Remove the day button as a secondary target so that the 
                    // shadowbox is recalculated again
                    this.ElementDescriptors.Remove(SecondaryTargetKey);
                    OnPropertyChanged("SelectedDate");
                }
            }
        }

        /// <summary>
        /// Gets the friendly description for this action
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                string dateDesc;
                // A null date gives, for example, "Select nothing in <friendly name of the primary
                // target>".
                if (_selectedDate == null)
                    dateDesc = "nothing";
                else
                    dateDesc = _selectedDate.Value.ToShortDateString();

                return string.Format("Select {0} in {1}", dateDesc,
                    this.ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName);
            }
        }

        /// <summary>
        /// Override this method to handle how the gathered
        /// data will be set on the control
        /// </summary>
        /// <param name="data"></param>
        public override void OnDataGathered(object data)
        {
            // The `as` cast turns any data that is not a DateTime into null, so non-date input
            // clears the selection.
            SelectedDate = data as DateTime?;
        }

        /// <summary>
        /// Method that will execute the Actions against the application
        /// </summary>
        /// <param name="autoHost"></param>
        public override void Execute(SilverlightApp autoHost)
        {
            Sun.Calendar calendar = ((FrameworkElement)Targets[PrimaryTargetKey]).As<Sun.Calendar>();

            if (calendar == null)
                throw new InvalidOperationException("Invalid target for step");

            // Data binding wins over SimulateRealUser. The bound value is read as a string, and
            // text that will not parse sets the calendar to no date.
            if (IsDataBound("SelectedDate"))
            {
                string dataDriven = BindData<string>("SelectedDate");
                DateTime date;
                if (DateTime.TryParse(dataDriven, out date) == true)
                    calendar.SelectedDate = date;
                else
                    calendar.SelectedDate = null;

                // Runs only when a DatePicker parent was found at construction and can still be
                // found now.
                if (_inDatePicker)
                {
                    Sun.DatePicker datepicker = calendar.Parent<Sun.DatePicker>();
                    if (datepicker != null)
                        datepicker.IsDropDownOpen = false;
                }

                return;
            }

            if (SimulateRealUser == true)
            {
                FrameworkElement control = null;

                // A null date has no day to click, so it is cleared through the property instead.
                if (SelectedDate == null)
                {
                    calendar.SelectedDate = null;
                    return;
                }

                //try to get the control from targets collection
                if (Targets.ContainsKey(SecondaryTargetKey))
                {
                    control = (FrameworkElement)Targets[SecondaryTargetKey];
                }
                else
                {
                    // else, we get the date
                    int day = SelectedDate.Value.Day;
                    // With no recorded day button, the code looks inside the "MonthView" element
                    // for text blocks whose text equals the day number.
                    FrameworkElement monthView = calendar.Find.ByName("MonthView");

                    IList<FrameworkElement> foundDays = monthView.Find.AllByExpression(new XamlFindExpression("xamltag=textblock", "textcontent=" + day));
                    // When the number shows up more than once, days 1–7 take the first match and
                    // later days take the second. For example, day 5 picks foundDays[0] and day 28
                    // picks foundDays[1].
                    if (foundDays.Count > 1)
                    {
                        if (day <= 7)
                            control = foundDays[0];
                        else
                            control = foundDays[1];
                    }
                    else
                        control = foundDays[0];
                }

                control.User.Click();
            }
            else
            {
                // Without user simulation, the date, or null, is assigned directly.
                calendar.SelectedDate = SelectedDate;

                if (_inDatePicker)
                {
                    Sun.DatePicker datepicker = calendar.Parent<Sun.DatePicker>();
                    if (datepicker != null)
                        datepicker.IsDropDownOpen = false;
                }
            }
        }

        /// <summary>
        /// Adds the friendly description as a code comment, then emits statements that follow the
        /// same branch order as Execute.
        /// </summary>
        public override void ToCode()
        {
            TestMethod.Statements.Add(
                    new CodeCommentStatement(this.FriendlyDescription));

            if (IsDataBound("SelectedDate"))
            {
                CodeExpression targetRef = CreateElementReference(PrimaryTargetKey);

                // The bound value is typed as string, and the generated code passes it to
                // SetDateByText on the primary target.
                DataBound boundExpression = (DataBound)BindDataCode("SelectedDate", "SelectedDate", typeof(string));

                CodeExpression dateExpr = boundExpression.GetDataStatement(this.CodeGenMode, this.GetProjectLanguage());

                this.TestMethod.Statements.Add(
                    new CodeMethodInvokeExpression(targetRef, "SetDateByText", dateExpr));

                return;
            }

            // A click is generated only while the secondary element descriptor still exists. Once
            // SelectedDate has changed, the descriptor is gone, so the generated code falls back
            // to assigning the property. Execute in the same case searches MonthView instead.
            if (SimulateRealUser == true && ElementDescriptors.ContainsKey(SecondaryTargetKey))
            {
                CodeExpression targetRef = CreateElementReference(SecondaryTargetKey);

                this.TestMethod.Statements.Add(
                    new CodeMethodInvokeExpression(
                        new CodePropertyReferenceExpression(targetRef, "User"), 
                        "Click"));
            }
            else
            {
                CodeExpression targetRef = CreateElementReference(PrimaryTargetKey);
                CodeExpression value;

                if (SelectedDate == null)
                    value = new CodePrimitiveExpression(null);
                else
                {
                    CodeMethodReferenceExpression parseDateTime = new CodeMethodReferenceExpression(
                        new CodeTypeReferenceExpression(typeof (DateTime)), "Parse");

                    // The generated code rebuilds the date at run time as DateTime.Parse over the
                    // text that SelectedDate.ToString() produces now.
                    value = new CodeMethodInvokeExpression(parseDateTime,
                        new CodePrimitiveExpression(SelectedDate.ToString()));
                }

                CodeAssignStatement assignStatement = new CodeAssignStatement(
                new CodePropertyReferenceExpression(
                    targetRef, "SelectedDate"),
                    value);

                this.TestMethod.Statements.Add(assignStatement);
            }
        }
    }
}
