/*
 * Records a ribbon bar group's text together with its group index and its parent tab index, and
 * passes all three to RibbonBarGroupTextVerificationDescriptor. Initialize returns true even when
 * the text is empty.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;


namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    public class GroupTextQuickTask : RadControlQuickTask
    {
        string text;
        int tabIndex;
        int groupIndex;

        protected override string DisplayMessage
        {
            // The message shows only the text, e.g. "text is 'Clipboard'". The tab and group
            // indexes go to the descriptor alone.
            get { return String.Format("text is '{0}'", text); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RibbonBarGroupTextVerificationDescriptor(ControlElement, tabIndex, groupIndex, text);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            RadControlQuickTask q = this;
            q.Initialize(currentElement, "RibbonBarGroup");
            RadRibbonBarGroup group = ControlElement.As<RadRibbonBarGroup>();
            text = group.Text;
            tabIndex = group.ParentTab.TabIndex;
            groupIndex = group.GroupIndex;
            return true;
        }
    }
}
