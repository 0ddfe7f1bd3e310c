/*
 * Records whether a ribbon bar group's launcher is enabled, together with the group index and the
 * parent tab index, and wraps them in GroupLauncherEnabledVerificationDescriptor. Initialize
 * returns true in every case.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    public class LauncherEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool isEnabled;
        int groupIndex;
        int tabIndex;

        protected override string DisplayMessage
        {
            // Group 1 with the launcher off gives "launcher for group '1' is not enabled". The tab
            // index does not appear in the message.
            get { return String.Format("launcher for group '{0}' is {1}", groupIndex, isEnabled ? "enabled" : "not enabled"); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new GroupLauncherEnabledVerificationDescriptor(ControlElement, isEnabled, groupIndex, tabIndex);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            RadControlIsOrIsNotQuickTask q = this;
            q.Initialize(currentElement, "RibbonBarGroup");
            RadRibbonBarGroup group = ControlElement.As<RadRibbonBarGroup>();
            // The EnabledLauncher value read here becomes the state that GetTask hands to the
            // descriptor.
            isEnabled = group.EnabledLauncher;
            groupIndex = group.GroupIndex;
            tabIndex = group.ParentTab.TabIndex;
            return true;
        }
    }
}
