/*
 * Reads a grid data item's id at initialization and offers a verification step that compares
 * against it. The task is offered for every item, whatever the id value.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   public class GridDataItemIdQuickTask : RadControlQuickTask
   {
      private string id;

      protected override string DisplayMessage
      {
         // A null id shows as empty quotes: "item id is ''.".
         get { return string.Format("item id is '{0}'.", id); }
      }

      public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridDataItem");

         GridDataItem item = ControlElement.As<GridDataItem>();
         
         id = item.ItemId;

         return true;
      }

      public override AutomationDescriptor GetTask()
      {
         return new GridDataItemIdVerificationDescriptor(ControlElement, id);
      }
   }
}
