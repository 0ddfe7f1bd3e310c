/*
 * Holds two calendar steps: one selects a month and the other a year on a Silverlight calendar
 * element. Each stores a single number. Execute uses it by converting the primary target to
 * ICalendar and calling SelectMonth or SelectYear. ToCode emits the same call on the element
 * reference with the number as a literal. Both fix SimulateRealUser at true and describe the step
 * with the target's friendly name.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.Xaml;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    [DataContract(Namespace = Consts.WAA_SERIALIZATION_NAMESPACE)]
    [Serializable]
    public class CalendarDrillDownMonthActionDescriptor : Extensibility.XamlActionDescriptor
    {
        /// <summary>
        /// Holds the month number as passed to the int constructor, which does not check the value.
        /// The label constructor produces only non-zero values.
        /// </summary>
        int _month;

        public CalendarDrillDownMonthActionDescriptor() { }

        public CalendarDrillDownMonthActionDescriptor(IFrameworkElement calendar, int month)
            : base(calendar)
        {
            _month = month;
        }

        /// <summary>
        /// Converts an abbreviated month label to its number. A result of 0 marks an unrecognized
        /// label and throws ArgumentException, so this constructor never produces a descriptor
        /// holding 0.
        /// </summary>
        public CalendarDrillDownMonthActionDescriptor(IFrameworkElement calendar, string monthLabel)
            : base(calendar)
        {
            _month = Common.DateTimeFormatHelper.AbbrMonthToInt(monthLabel);
            if (_month == 0)
                throw new ArgumentException(string.Format("Unrecognized month '{0}'", monthLabel));
        }

        [Category("Execution"),
        DataMember(Name = "Month"),
        PrimaryProperty]
        public int Month
        {
            set
            {
                // The equality guard means setting the same month again raises no PropertyChanged
                // notification.
                if (_month != value)
                {
                    _month = value;
                    OnPropertyChanged("Month");
                }
            }
            get
            {
                return _month;
            }
        }

        [
        Browsable(false),
        DataMember(Name = "SimulateRealUser", IsRequired = false)
        ]
        public override bool SimulateRealUser
        {
            get
            {
                return true;
            }
            set
            {
                //nothing can change this...
            }
        }

        public override string FriendlyDescription
        {
            get
            {
                // Displays the month's name, not its number, and reads the primary target's
                // friendly name through ElementDescriptors. Both must resolve when this is called.
                return string.Format("Select '{0}' in '{1}'", Common.DateTimeFormatHelper.IntToMonthName(_month),
                    ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName);
            }
        }

        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication hostApp)
        {
            // CastAs returns null when the target can't act as an ICalendar. The check that
            // follows turns that case into an InvalidOperationException.
            ICalendar calendar = ((IFrameworkElement)Targets[PrimaryTargetKey]).CastAs<ICalendar>();
            if (calendar == null)
                throw new InvalidOperationException("Invalid Calendar target for step.");

            calendar.SelectMonth(_month);
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(
                new CodeCommentStatement(CustomOrFriendlyDescription));

            CodeMethodReferenceExpression methodRef = new CodeMethodReferenceExpression(
                    CreateElementReference(PrimaryTargetKey), "SelectMonth");

            // Emits "<element>.SelectMonth(n)" with the stored month as an integer literal; for
            // example, 3 gives SelectMonth(3).
            TestMethod.Statements.Add(new CodeMethodInvokeExpression(methodRef, new CodePrimitiveExpression(_month)));
        }
    }

    [DataContract(Namespace = Consts.WAA_SERIALIZATION_NAMESPACE)]
    [Serializable]
    public class CalendarDrillDownYearActionDescriptor : Extensibility.XamlActionDescriptor
    {
        int _year;

        public CalendarDrillDownYearActionDescriptor() { }

        public CalendarDrillDownYearActionDescriptor(IFrameworkElement calendar, int year)
            : base(calendar)
        {
            _year = year;
        }

        [Category("Execution"),
         DataMember(Name = "Year"),
         PrimaryProperty]
        public int Year
        {
            set
            {
                if (_year != value)
                {
                    _year = value;
                    OnPropertyChanged("Year");
                }
            }
            get
            {
                return _year;
            }
        }

        [
        Browsable(false),
        DataMember(Name = "SimulateRealUser", IsRequired = false)
        ]
        public override bool SimulateRealUser
        {
            get
            {
                return true;
            }
            set
            {
                //nothing can change this...
            }
        }

        public override string FriendlyDescription
        {
            get
            {
                // The year is written as a plain number inside quotes, for example "Select '2010'
                // in <friendly name>".
                return string.Format("Select '{0}' in {1}", _year,
                    ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName);
            }
        }

        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication hostApp)
        {
            ((IFrameworkElement)Targets[PrimaryTargetKey]).CastAs<ICalendar>().SelectYear(_year);
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(
                new CodeCommentStatement(CustomOrFriendlyDescription));

            CodeMethodReferenceExpression methodRef = new CodeMethodReferenceExpression(
                    CreateElementReference(PrimaryTargetKey), "SelectYear");

            // Emits "<element>.SelectYear(n)" after the description comment, with the same literal
            // that Execute passes to SelectYear.
            TestMethod.Statements.Add(new CodeMethodInvokeExpression(methodRef, new CodePrimitiveExpression(_year)));
        }
    }
}
