/*
 * Records a step that moves a Silverlight calendar one page forward or backward, replays it
 * against the live calendar, and emits matching test code. Execute and ToCode convert the stored
 * CalendarDirection to CalendarNavigationDirection with the same rule: Next maps to Next, and
 * every other value maps to Previous. SimulateRealUser is fixed at true, so a false value saved in
 * a file is discarded on load.
 */
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using System.ComponentModel;
using System.CodeDom;
using Attribute = System.Attribute;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
   [System.Serializable]
   [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/2.0.0")]
   public class CalendarPrevNextActionDescriptor : XamlActionDescriptor
   {
      public CalendarPrevNextActionDescriptor()
      {
      }

      /// <summary>
      /// Stores the direction directly, without a change notification; only the Direction setter
      /// notifies.
      /// </summary>
      public CalendarPrevNextActionDescriptor(FrameworkElement calendar, CalendarDirection direction): base(calendar)
      {
         _direction = direction;
      }

      private CalendarDirection _direction;
      [PrimaryProperty]
      [DataMember(Name="Direction")]
      [Category("Execution")]
      public CalendarDirection Direction
      {
         get { return _direction; }
         set
         {
            // Raises PropertyChanged only when the value really changes, so assigning the same
            // direction again notifies nothing.
            if(_direction != value)
            {
               _direction = value;
               OnPropertyChanged("Direction");
            }
         }
      }

      /// <summary>
      /// Hidden from the property grid. The getter always returns true and the setter drops
      /// whatever is assigned, including values read back during deserialization.
      /// </summary>
      [DataMember(Name="SimulateRealUser", IsRequired=false)]
      [Browsable(false)]
      public override bool SimulateRealUser
      {
         get
         {
            return true;
         }
         set
         {
            // ignore
         }
      }

      public override string FriendlyDescription
      {
         get 
         { 
            // The element's friendly name fills {1} and the direction fills {0}. For a calendar
            // named cal1 set to Next, this gives "Navigate cal1 to 'Next'."
            return string.Format("Navigate {1} to '{0}'.", _direction.ToString(), ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName);
         }
      }

      public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication hostApp)
      {
         ICalendar cal = ((IFrameworkElement)Targets[PrimaryTargetKey]).CastAs<ICalendar>();
         // A null result from CastAs ends the step with InvalidOperationException instead of
         // calling Navigate.
         if(cal == null)
         {
            throw new System.InvalidOperationException("Invalid Calendar target for step.");
         }
         cal.Navigate(_direction == CalendarDirection.Next ? CalendarNavigationDirection.Next : CalendarNavigationDirection.Previous);
      }

      public override void ToCode()
      {
         TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
         CodeMethodReferenceExpression method = new CodeMethodReferenceExpression(CreateElementReference(PrimaryTargetKey), "Navigate");
         CalendarNavigationDirection dir = _direction == CalendarDirection.Next ? CalendarNavigationDirection.Next : CalendarNavigationDirection.Previous;
         // Emits a call such as cal1.Navigate(CalendarNavigationDirection.Next). The enum value is
         // written as a static field reference on its type, so the generated code names the
         // member.
         TestMethod.Statements.Add(new CodeMethodInvokeExpression(method, new CodeExpression[] { new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(dir.GetType()), dir.ToString())  }));
      }
   }
}
