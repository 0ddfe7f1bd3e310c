/*
 * Counts the data items under a grid group header and offers a verification of that count together
 * with the header text that identifies the group. The task applies only to an expanded group.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   public class GroupHeaderDateItemCountVerificationQuickTask : RadControlQuickTask
   {
      private int count;
      private string groupItemHeaderText;

      protected override string DisplayMessage
      {
         get { return string.Format("group with header text '{0}' has '{1}' items.", groupItemHeaderText, count); }
      }

      public override bool Initialize(ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridTable");

         GridGroupHeader header = ControlElement.As<GridGroupHeader>();

         // The count and the header text are read even for a collapsed group, but Initialize then
         // returns false.
         count = header.GroupDataItemCount;

         groupItemHeaderText = header.HeaderText;

         return header.Expanded; // Can verify only if expanded
      }

      public override AutomationDescriptor GetTask()
      {
         return new GroupHeaderDataItemCountVerificationDescriptor(ControlElement, count, groupItemHeaderText);
      }
   }
}
