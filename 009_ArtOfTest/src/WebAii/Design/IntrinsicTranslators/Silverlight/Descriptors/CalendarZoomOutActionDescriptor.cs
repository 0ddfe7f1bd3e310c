/*
 * Records a zoom-out on a Silverlight calendar, replays it through ICalendar.ZoomOut, and
 * generates a ZoomOut call with no arguments in test code. SimulateRealUser is fixed at true and
 * hidden, so neither the property grid nor a loaded file can change it.
 */
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using System.ComponentModel;
using System.CodeDom;
using Attribute=System.Attribute;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
   [System.Serializable]
   [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/2.0.0")]
   public class CalendarZoomOutActionDescriptor : XamlActionDescriptor
   {
      public CalendarZoomOutActionDescriptor()
      {
      }

      public CalendarZoomOutActionDescriptor(FrameworkElement calendar) : base(calendar)
      {
      }

      /// <summary>
      /// The setter discards every value, including ones read during deserialization.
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
            return string.Format("Zoom {0} out", ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName);
         }
      }

      public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication hostApp)
      {
         // If the primary target does not cast to a calendar (a null result), the step fails with
         // InvalidOperationException.
         ICalendar cal = ((IFrameworkElement)Targets[PrimaryTargetKey]).CastAs<ICalendar>();
         if(cal == null)
         {
            throw new System.InvalidOperationException("Invalid Calendar target for step!");
         }
         cal.ZoomOut();
      }

      public override void ToCode()
      {
         // The custom or friendly description is written first as a comment, followed by the
         // ZoomOut() call on the target.
         TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
         CodeMethodReferenceExpression method = new CodeMethodReferenceExpression(CreateElementReference(PrimaryTargetKey), "ZoomOut");
         TestMethod.Statements.Add(new CodeMethodInvokeExpression(method));
      }
   }
}
