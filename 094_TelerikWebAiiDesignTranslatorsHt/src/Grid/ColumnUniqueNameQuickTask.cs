/*
 * Reads a grid column header's unique name when the quick task is initialized and offers a
 * verification step that compares against it. The task is always offered, even when the name is
 * null or empty.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   public class ColumnUniqueNameQuickTask : RadControlQuickTask
   {
      private string name;

      protected override string DisplayMessage
      {
         get
         {
            // A null name formats as an empty string, giving "unique name is ''.".
            return string.Format("unique name is '{0}'.", name);
         }
      }

      public override bool Initialize(ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridColumn");
         GridTableHeader column = ControlElement.As<GridTableHeader>();
         name = column.UniqueName;
         return true;
      }

      public override AutomationDescriptor GetTask()
      {
         return new ColumnUniqueNameVerificationDescriptor(ControlElement, name);
      }
   }
}
