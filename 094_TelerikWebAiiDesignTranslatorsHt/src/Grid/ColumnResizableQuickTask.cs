/*
 * Reads one on/off state of a grid column header and builds a column state verification from it.
 * The state is Resizable by default, or whichever one a subclass names through StateType.
 * Initialize picks the header property with a switch on StateType, and GetTask passes the same
 * kind and value on. Overriding StateType alone therefore changes the property read, the message
 * and the descriptor together.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   public class ColumnResizableQuickTask : RadControlIsOrIsNotQuickTask
   {
      private int index;
      private bool stateValue;

      protected override string DisplayMessage
      {
         get
         {
            // For example, index 2 with a false Resizable state gives "column '2' is not
            // Resizable.".
            return string.Format("column '{0}' is {1}{2}.", index, stateValue ? string.Empty : "not ", StateType);
         }
      }

      protected virtual GridColumnStateType StateType
      {
         get { return GridColumnStateType.Resizable; }
      }

      public override bool Initialize(ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridColumn");

         GridTableHeader column = ControlElement.As<GridTableHeader>();

         // The index shown comes from the element's sibling tag position, not from the header's
         // ColumnIndex.
         index = ControlElement.AbsoluteSiblingTagIndex;

         // A StateType with no case here leaves stateValue at false.
         switch (StateType)
         {
            case GridColumnStateType.Resizable: 
               stateValue = column.Resizable;
               break;

            case GridColumnStateType.Reorderable:
               stateValue = column.Reorderable;
               break;

            case GridColumnStateType.Visible:
               stateValue = column.Visible;
               break;
         }

         // The task is offered for the current state, whether true or false.
         return true;
      }

      public override AutomationDescriptor GetTask()
      {
         return new ColumnStateVerificationDescriptor(ControlElement, StateType, stateValue);
      }
   }
}
