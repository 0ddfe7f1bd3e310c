/*
 * Supplies the quick tasks for the date picker. Three of them reuse the date-time picker quick
 * tasks unchanged through empty subclasses. PopupOpenQuickTask reads IsDropDownOpen when it is
 * initialized, keeps that value and later wraps it in a PopupOpenVerification.
 */
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Design;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.DatePicker
{
   /// <summary>
   /// Empty subclass; all behaviour comes from the date-time picker task, giving it a type in this
   /// namespace.
   /// </summary>
   public class DatePickerCultureQuickTask : DateTimePicker.DateTimePickerCultureQuickTask
   {
   }

   public class DatePickerIsReadOnlyQuickTask : DateTimePicker.DateTimePickerIsReadOnlyQuickTask
   {
   }

   public class PopupOpenQuickTask : RadControlPropertyQuickTask
   {
       protected override string PropertyDescription
       {
           // Becomes the "popup open" wording of the task in the base.
           get { return "popup open"; }
       }

       protected override string Description
       {
           get
           {
               // Value is turned into a string and parsed as a bool; for example true gives "is ",
               // so the text reads "popup is open.", and false reads "popup is not open.". A
               // non-boolean string makes bool.Parse throw.
               string state = bool.Parse(Value.ToString()) ? "is " : "is not ";

               return string.Format("popup {0}open.", state);
           }

       }

       public override AutomationDescriptor GetTask()
       {
           // The stored Value becomes the expected state, and "IsDropDownOpen" is the name
           // PopupOpenVerification switches on.
           return new PopupOpenVerification(ControlElement, Value, "IsDropDownOpen");
       }

       public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
       {
           // A hard cast; an element that is not a FrameworkElement throws InvalidCastException
           // here.
           FrameworkElement currentFrameworkElement = (FrameworkElement)currentElement;

           bool propertyValue = currentFrameworkElement.CastAs<Telerik.WebAii.Controls.Xaml.IRadDatePicker>().
               IsDropDownOpen;

           // Stores the tag, element and the captured open state in the base; GetTask later reads
           // them back as ControlElement and Value.
           Initialize("raddatepicker", currentFrameworkElement, propertyValue);
           // The task is always offered, whether the popup is open or closed.
           return true;
       }
   }

   public class DatePickerTextQuickTask : DateTimePicker.DateTimePickerTextQuickTask
   {
   }
}
