/*
 * Captures the text of a grid footer cell at initialization and offers a text comparison
 * verification against it. The task is offered even when the cell is empty.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   public class GridFooterCellTextQuickTask : RadControlQuickTask
   {
      private string text;

      protected override string DisplayMessage
      {
         get
         {
            // Null or empty text is shown as the word empty; text Total gives "cell text is
            // 'Total'.".
            string textValue = string.IsNullOrEmpty(text) ? "empty" : string.Format("'{0}'", text);

            return string.Format("cell text is {0}.", textValue);
         }
      }

      public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridFooter");
         GridFooterCell footerCell = ControlElement.As<GridFooterCell>();
         text = footerCell.CellText;
         return true;
      }

      public override AutomationDescriptor GetTask()
      {
         return new GridFooterCellTextComparisonVerificationDescriptor(ControlElement, text);
      }
   }
}
