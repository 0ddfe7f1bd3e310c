/*
 * Reads a grid group header's text at initialization and offers a text comparison verification
 * against it. The task is offered for every group header.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   public class GroupHeaderTextQuickTask : RadControlQuickTask
   {
      private string text;

      protected override string DisplayMessage
      {
         get { return string.Format("header text is '{0}'.", text); }
      }

      public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridGroup");
         GridGroupHeader group = ControlElement.As<GridGroupHeader>();
         text = group.HeaderText;
         return true;
      }

      public override AutomationDescriptor GetTask()
      {
         return new GroupHeaderTextComparisonVerificationDescriptor(ControlElement, text);
      }
   }
}
