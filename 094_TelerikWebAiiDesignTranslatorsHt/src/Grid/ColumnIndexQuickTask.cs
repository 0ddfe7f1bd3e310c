/*
 * Captures a grid column header's index when the quick task is initialized and turns it into a
 * column index verification step. Initialize must run before DisplayMessage or GetTask, because
 * both read the stored index. The task is offered for every column.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   public class ColumnIndexQuickTask : RadControlQuickTask
   {
      private int index;

      protected override string DisplayMessage
      {
         get
         {
            return string.Format("column index is '{0}'.", index);
         }
      }

      public override bool Initialize(ITargetElement currentElement)
      {
         // The base call runs first because ControlElement is read right after it.
         base.Initialize(currentElement, "RadGridColumn");

         GridTableHeader column = ControlElement.As<GridTableHeader>();

         index = column.ColumnIndex;

         return true;
      }

      public override AutomationDescriptor GetTask()
      {
         return new ColumnIndexVerificationDescriptor(ControlElement, index);
      }
   }
}
