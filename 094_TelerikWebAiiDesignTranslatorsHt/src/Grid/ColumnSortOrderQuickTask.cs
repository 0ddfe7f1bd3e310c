/*
 * Captures a grid column header's sort order at initialization and offers a verification that the
 * column keeps that order. The task is offered for every order, None included.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   public class ColumnSortOrderQuickTask : RadControlQuickTask
   {
      private GridColumnSortOrderType order;

      protected override string DisplayMessage
      {
         get
         {
            // None gives "column is not sorted."; any other value is printed by its enum name
            // inside the quotes.
            if(order != GridColumnSortOrderType.None)
               return string.Format("sort order is '{0}'.", order);

            return "column is not sorted.";
         }
      }

      public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridColumn");
         GridTableHeader column = ControlElement.As<GridTableHeader>();
         order = column.SortOrder;
         return true;
      }

      public override AutomationDescriptor GetTask()
      {
         return new ColumnSortOrderVerificationDescriptor(ControlElement, order);
      }
   }
}
