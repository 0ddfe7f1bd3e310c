/*
 * Captures a grid data cell's text together with its row and cell position and turns them into a
 * text comparison verification for that cell. Initialize fills all three fields, which
 * DisplayMessage and GetTask then read.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   public class DataCellTextQuickTask : RadControlQuickTask
   {
      private string text;
      private int rowIndex;
      private int cellIndex;

      protected override string DisplayMessage
      {
         get
         {
            // Null or empty text shows as the word empty. For row 3, cell 1 and text abc the
            // message is "cell [3,1] text is 'abc'.".
            string textValue = string.IsNullOrEmpty(text) ? "empty" : string.Format("'{0}'", text);

            return string.Format("cell [{0},{1}] text is {2}.", rowIndex, cellIndex, textValue);
         }
      }

      public override bool Initialize(ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridDataCell");
         GridDataCell dataCell = ControlElement.As<GridDataCell>();
         // The cast gives the HtmlTableCell view of the cell so its CellIndex can be read.
         cellIndex = ((HtmlTableCell)dataCell).CellIndex;
         rowIndex = dataCell.ParentItemIndex;
         text = dataCell.CellText;
         return true;
      }

      public override AutomationDescriptor GetTask()
      {
         return new DataCellTextStringComparisonVerificationDescriptor(ControlElement, rowIndex, cellIndex, text);
      }
   }
}
