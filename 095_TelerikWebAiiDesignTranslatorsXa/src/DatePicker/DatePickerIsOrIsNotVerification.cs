/*
 * Defines two verification descriptors for the date picker: one checks the IsReadOnly and
 * IsTooltipEnabled states, and the other checks whether the calendar popup is open. When asked for
 * a value, each casts its control element to IRadDatePicker, views it as IRadDateTimePicker and
 * reads the property named by the recorded property name. An unknown name throws. Each descriptor
 * also lists the quick tasks that build it, so the quick-task menu and the verification share one
 * property name per check.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Win32;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using System.Runtime.Serialization;


namespace Telerik.WebAii.Design.Translators.Xaml.DatePicker
{
   /// <summary>
   /// Descriptor class used for a state verification for RadDatePicker control.
   /// </summary>
   [Serializable]
   [DataContract(Name = "RadDatePickerIsOrIsNotVerification")]
   public class DatePickerIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
   {
      /// <summary>
      /// The parameterless form gives the base only the raddatepicker tag and the control
      /// interface; no element, expected value or property name is set here.
      /// </summary>
      public DatePickerIsOrIsNotVerification() : base("raddatepicker", typeof(Telerik.WebAii.Controls.Xaml.IRadDatePicker)) { }

      /// <summary>
      /// Passes the element, expected value, property name and description to the base unchanged;
      /// the property name chosen here is what GetValueByProperty later switches on.
      /// </summary>
      public DatePickerIsOrIsNotVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription) : base("raddatepicker", element, value, typeof(Telerik.WebAii.Controls.Xaml.IRadDatePicker), propertyName, propertyDescription) { }

      protected override object GetValueByProperty(string name)
      {
         // The cast is done on every call, so the value read is always the control's current
         // state, not the state at construction.
         var radDatePickerElement = ControlElement.CastAs<IRadDatePicker>();
         switch (name)
         {
            case "IsReadOnly":
               // Both handled properties live on IRadDateTimePicker, so the IRadDatePicker
               // reference is viewed through that interface before reading.
               return (radDatePickerElement as IRadDateTimePicker).IsReadOnly;
            case "IsTooltipEnabled":
               return (radDatePickerElement as IRadDateTimePicker).IsTooltipEnabled;
         }

         // Every name outside the two cases reaches this throw, so adding a new verified property
         // needs a matching case here.
         throw new InvalidOperationException("Unhandled property verification scenario! " + "Property: [" + name + "].");
      }

      #region IQuickTasks Members

      /// <summary>
      /// The order here is the order the quick tasks are offered; the tooltip task is created the
      /// same way as the read-only one.
      /// </summary>
      public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
      {
         return new IQuickTask[]{new DatePickerIsReadOnlyQuickTask(), 
                                 new DatePickerIsTooltipEnabledQuickTask() };
      }

      #endregion
   }

   /// <summary>
   /// Checks the drop-down calendar's open state; the only property name handled is IsDropDownOpen.
   /// </summary>
   [Serializable]
   [DataContract(Name = "RadDatePickerPopupOpenVerification")]
   public class PopupOpenVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
   {
       public PopupOpenVerification()
           : base("raddatepicker", typeof(Telerik.WebAii.Controls.Xaml.IRadDatePicker))
       { }

       /// <summary>
       /// The description is fixed to "calendar popup" with the extra "open" argument, so callers
       /// pass only the element, the expected value and the property name.
       /// </summary>
       public PopupOpenVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName)
           : base("raddatepicker", element, value, typeof(Telerik.WebAii.Controls.Xaml.IRadDatePicker), propertyName, "calendar popup", "open")
       { }

       protected override object GetValueByProperty(string name)
       {
           // Like the class above, the element is cast again on each read so the check sees the
           // live popup state.
           var radDatePickerElement = ControlElement.CastAs<IRadDatePicker>();
           switch (name)
           {
               case "IsDropDownOpen":
                   return (radDatePickerElement as IRadDateTimePicker).IsDropDownOpen;
           }

           // The PopupOpenQuickTask passes "IsDropDownOpen", which is the single name that avoids
           // this throw.
           throw new InvalidOperationException("Unhandled property verification scenario! " + "Property: [" + name + "].");
       }
       #region IQuickTasks Members

       public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
       {
           // A single quick task, which in turn creates this descriptor with the property name
           // IsDropDownOpen.
           return new IQuickTask[]{new PopupOpenQuickTask()};
       }
       #endregion

   }
}
