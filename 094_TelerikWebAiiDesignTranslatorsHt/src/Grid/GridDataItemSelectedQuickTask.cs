/*
 * Records whether a grid data item is selected, along with its index, and builds a Selected state
 * verification from them. Both values are read before the check that decides whether the task
 * applies.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   public class GridDataItemSelectedQuickTask : RadControlIsOrIsNotQuickTask
   {
      private bool stateValue;
      private int index;

      protected override string DisplayMessage
      {
         get { return string.Format("item '{0}' is {1}.", index, stateValue ? "selected" : "not selected"); }
      }

      public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridDataItem");

         GridDataItem item = ControlElement.As<GridDataItem>();

         stateValue = item.Selected;
         index = item.ItemIndex;

         // Items that cannot be selected get no task, even though both fields are already filled.
         return item.CanSelect;
      }

      public override AutomationDescriptor GetTask()
      {
         return new GridDataItemStateVerificationDescriptor(ControlElement, index, GridDataItemStateType.Selected, stateValue);
      }
   }
}
