/*
 * Offers an edit-mode verification for a grid data item only when the item can be edited. The
 * stored index and edited flag feed both the message and the state descriptor, which is told to
 * check the Edited state.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   public class GridDataItemEditedQuickTask : RadControlIsOrIsNotQuickTask
   {
      private int index;
      private bool edited;

      protected override string DisplayMessage
      {
         get { return string.Format("item '{0}' {1} in edit mode.", index, edited ? "is" : "is not"); }
      }

      public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridDataItem");

         GridDataItem item = ControlElement.As<GridDataItem>();

         // For an item that cannot be edited, Initialize returns false and both fields keep their
         // defaults.
         if (item.CanEdit)
         {
            index = item.ItemIndex;
            edited = item.Edited;

            return true;
         }

         return false;
      }

      public override AutomationDescriptor GetTask()
      {
         return new GridDataItemStateVerificationDescriptor(ControlElement, index, GridDataItemStateType.Edited, edited);
      }
   }
}
