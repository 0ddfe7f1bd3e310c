/*
 * Records whether a grid group header is expanded, along with its header text, and offers an
 * expanded-state verification. The task is offered in both states.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   public class GroupExpandedQuickTask : RadControlIsOrIsNotQuickTask
   {
      private bool isExpanded;
      private string text;

      protected override string DisplayMessage
      {
         // The message carries no group text; the header text is passed only to the descriptor.
         get { return string.Format("{0} expanded.", isExpanded ? "is" : "is not"); }
      }

      public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridGroup");
         GridGroupHeader group = ControlElement.As<GridGroupHeader>();
         isExpanded = group.Expanded;
         text = group.HeaderText;
         return true;
      }

      public override AutomationDescriptor GetTask()
      {
         return new GroupExpandedVerificationDescriptor(ControlElement, isExpanded, text);
      }
   }
}
