/*
 * Records a grid data item's expanded state and index and builds an Expanded state verification
 * from them. Unlike the edited task, both fields are filled before the check, and CanExpand alone
 * decides the return value.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   public class GridDataItemExpandedQuickTask : RadControlIsOrIsNotQuickTask
   {
      private int index;
      private bool isExpanded;

      protected override string DisplayMessage
      {
         get { return string.Format("item '{0}' is {1}expanded.", index, isExpanded ? string.Empty : "not "); }
      }

      public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridDataItem");

         GridDataItem item = ControlElement.As<GridDataItem>();

         isExpanded = item.Expanded;

         index = item.ItemIndex;

         // An item that cannot expand returns false even though both fields are already set.
         return item.CanExpand;
      }

      public override AutomationDescriptor GetTask()
      {
         return new GridDataItemStateVerificationDescriptor(ControlElement, index, GridDataItemStateType.Expanded, isExpanded);
      }
   }
}
