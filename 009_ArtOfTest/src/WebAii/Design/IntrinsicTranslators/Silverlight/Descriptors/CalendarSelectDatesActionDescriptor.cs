/*
 * Records selecting one or more dates in a Silverlight calendar, optionally one inside a date
 * picker, replays the step and writes matching test code. A step is built in one of three ways:
 * from an explicit date collection, from the day button that was clicked, or from the calendar
 * alone. In the calendar-only case the dates are read on a thread-pool callback about 100 ms
 * later, and until then the description shows "...". At replay and in code generation a recorded
 * day button comes first: it is clicked and the stored dates are ignored. Otherwise the whole date
 * list is passed to the calendar's SelectDates.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using System.ComponentModel;
using System.CodeDom;
using System.Threading;
using Attribute = System.Attribute;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
   [System.Serializable]
   [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/2.0.0")]
   public class CalendarSelectDatesActionDescriptor : XamlActionDescriptor
   {
      /// <summary>
      /// Field initializers do not run when the data-contract serializer creates the object, so the
      /// list is created here before SelectedDates is assigned from the stream.
      /// </summary>
      [OnDeserializing]
      private void OnDeserializing(StreamingContext sc)
      {
         _selectedDates = new List<System.DateTime>();
      }

      private bool _inDatePicker;
      /// <summary>
      /// Private but still serialized under the name IsInDatePicker. It is passed as the last
      /// argument to SelectDates, both at replay and in generated code.
      /// </summary>
      [DataMember(Name = "IsInDatePicker")]
      private bool IsInDatePicker
      {
         get
         {
            return _inDatePicker;
         }
         set
         {
            _inDatePicker = value;
         }
      }
      
      private List<System.DateTime> _selectedDates = new List<System.DateTime>();
      [DataMember(Name = "SelectedDates")]
      [Category("Execution")]
      public IList<System.DateTime> SelectedDates
      {
         // Returns a copy, so editing the returned list does not change the step; assign the
         // property to change it.
         get
         {
            return new List<System.DateTime>(_selectedDates);
         }
         set
         {
            // A null assignment clears the selection instead of storing null; a non-null list is
            // copied.
            if (value == null)
            {
               _selectedDates = new List<System.DateTime>();
            }
            else
            {
               _selectedDates = new List<System.DateTime>(value);
            }
            OnPropertyChanged("SelectedDates");
         }
      }

      public CalendarSelectDatesActionDescriptor(FrameworkElement calendar, SelectedDatesCollection dates, bool inDatePicker) : base(calendar)
      {
         _inDatePicker = inDatePicker;
         // Copies dates.Collection, so later changes to the source collection do not reach the
         // step.
         _selectedDates = new List<System.DateTime>(dates.Collection);
      }

      /// <summary>
      /// Day-button form: it reuses the calendar-only constructor, which also schedules the date
      /// capture, and then adds the clicked button as the secondary target.
      /// </summary>
      public CalendarSelectDatesActionDescriptor(FrameworkElement calendar, FrameworkElement dayButton, bool inDatePicker) : this(calendar, inDatePicker)
      {
         this.Targets.Add(SecondaryTargetKey, dayButton);
      }

      /// <summary>
      /// True from construction until CaptureSelectedDates has run. It is not serialized, so a
      /// loaded step reads as not pending.
      /// </summary>
      [System.NonSerialized]
      private bool _pending = false;
      public CalendarSelectDatesActionDescriptor(FrameworkElement calendar, bool inDatePicker) : base(calendar)
      {
         _inDatePicker = inDatePicker;
         _pending = true;
         AutoResetEvent wait = new AutoResetEvent(false);
         // The event is never signaled, so the callback runs once on the 100 ms timeout
         // (executeOnlyOnce is true). This gives the calendar time to update its selection before
         // it is read.
         _waitHandle = ThreadPool.RegisterWaitForSingleObject (wait, CaptureSelectedDates, calendar.CastAs<ICalendar>(), 100, true);
      }

      [System.NonSerialized]
      private RegisteredWaitHandle _waitHandle;
      /// <summary>
      /// Runs on a thread-pool thread. It unregisters the wait, copies the calendar's current
      /// SelectedDates, clears the pending flag and notifies so the description refreshes; data is
      /// the ICalendar passed at registration.
      /// </summary>
      private void CaptureSelectedDates(object data, bool timedOut)
      {
         _waitHandle.Unregister(null);
         _selectedDates = new List<System.DateTime>((data as ICalendar).SelectedDates.Collection);
         _pending = false;
         OnPropertyChanged("SelectedDates");
      }

      public override string FriendlyDescription
      {
         get 
         {
            string val;
            // Example for a calendar named cal1: while pending, "Select ... in cal1"; with no
            // dates, "Select nothing in cal1"; with one date, its short date string; with two or
            // more, "multiple dates".
            if (_pending)
            {
               val = "...";
            }
            else if (_selectedDates == null || _selectedDates.Count == 0)
            {
               val = "nothing";
            }
            else if (_selectedDates.Count == 1)
            {
               val = _selectedDates[0].ToShortDateString();
            }
            else
            {
               val = "multiple dates";
            }
            return string.Format("Select {0} in {1}", val, ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName); 
         }
      }

      public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication hostApp)
      {
         ICalendar cal = ((IFrameworkElement)Targets[PrimaryTargetKey]).CastAs<ICalendar>();
         if(cal == null)
         {
            throw new System.InvalidOperationException("Invalid Calendar target for step!");
         }
         ITargetElement dayButton = Targets[SecondaryTargetKey];
         // A recorded day button takes priority: it is clicked, and neither the stored dates nor
         // the SimulateRealUser flag is used.
         if (dayButton != null)
         {
            (dayButton as FrameworkElement).User.Click();
         }
         else
         {
            cal.SelectDates(SimulateRealUser, _selectedDates, _inDatePicker);
         }
      }

      public override void ToCode()
      {
         TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));

         CodeMethodReferenceExpression method = new CodeMethodReferenceExpression(CreateElementReference(PrimaryTargetKey), "SelectDates");
         
         if (Targets[SecondaryTargetKey] != null)
         {
            CodeExpression button = CreateElementReference(SecondaryTargetKey);
            TestMethod.Statements.Add(new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(button, "User"), "Click"));
         }
         else
         {
            List<CodeExpression> items = new List<CodeExpression>();
            foreach (System.DateTime d in _selectedDates)
            {
               // Each date is emitted as new DateTime(ticks), so the generated code reproduces the
               // exact value, including time of day, in any culture.
               items.Add(new CodeObjectCreateExpression(typeof(System.DateTime), new CodePrimitiveExpression(d.Ticks)));
            }
            // Wraps the DateTime array in new List<DateTime>(...), which becomes the second
            // argument to SelectDates.
            CodeExpression dates = new CodeObjectCreateExpression(typeof(List<System.DateTime>), new CodeArrayCreateExpression(typeof(System.DateTime), items.ToArray()));
            TestMethod.Statements.Add(new CodeMethodInvokeExpression(method, new CodeExpression[] { 
               new CodePrimitiveExpression(SimulateRealUser),
               dates,
               new CodePrimitiveExpression(_inDatePicker)
            }));
         }
      }
   }
}
