/*
 * Reads the field names shown in the grid's group panel and offers a verification against them.
 * The task is offered even when nothing is grouped.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   public class GroupPanelFieldNamesQuickTask : RadControlQuickTask
   {
      private string fieldNames;

      protected override string DisplayMessage
      {
         // Null or empty names give "data is not grouped."; otherwise the names follow "grouped by
         // " exactly as the panel returned them.
         get { return string.Format("data is {0}.", string.IsNullOrEmpty(fieldNames) ? "not grouped" : "grouped by " + fieldNames); }
      }

      public override bool Initialize(ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridGroupPanel");

         GridGroupPanel panel = ControlElement.As<GridGroupPanel>();

         fieldNames = panel.GroupFieldNames;

         return true;
      }

      public override AutomationDescriptor GetTask()
      {
         return new GroupPanelFieldNamesVerificationDescriptor(ControlElement, fieldNames);
      }
   }
}
