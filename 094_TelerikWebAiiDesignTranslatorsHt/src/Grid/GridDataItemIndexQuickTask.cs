/*
 * Reads a grid data item's index at initialization and offers a verification that the item keeps
 * that index. Initialize returns true for every item, so the task is always offered.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   public class GridDataItemIndexQuickTask : RadControlQuickTask
   {
      private int index;

      protected override string DisplayMessage
      {
         get { return string.Format("item index is '{0}'.", index); }
      }

      public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridDataItem");

         GridDataItem item = ControlElement.As<GridDataItem>();

         // The same index is used in the message and passed to the descriptor.
         index = item.ItemIndex;

         return true;
      }

      public override AutomationDescriptor GetTask()
      {
         return new GridDataItemIndexVerificationDescriptor(ControlElement, index);
      }
   }
}
