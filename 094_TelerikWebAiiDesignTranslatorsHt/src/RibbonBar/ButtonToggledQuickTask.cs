/*
 * Captures the toggled state of a ribbon bar toggle button, along with its item index, item type
 * and the indexes of its parent group and tab. GetTask turns that snapshot into a
 * ButtonToggledVerificationDescriptor. Initialize must run before GetTask or DisplayMessage,
 * because both read only the fields it fills.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    public class ButtonToggledQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool isToggled;
        int ButtonIndex;
        int parentGroupIndex;
        int parentTabIndex;
        RadRibbonBarItemType type;

        protected override string DisplayMessage
        {
            // For an item type X at index 3 that is not toggled, this gives "X '3' is not
            // toggled". The type keeps the enum's own casing.
            get { return String.Format("{0} '{1}' is {2}", type, ButtonIndex, isToggled ? "toggled" : "not toggled"); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ButtonToggledVerificationDescriptor(ControlElement, isToggled, ButtonIndex, type, parentTabIndex, parentGroupIndex);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Calling through a base-typed variable with two arguments binds to the base's
            // two-parameter overload, not to this one-parameter override, so the call does not
            // recurse.
            RadControlIsOrIsNotQuickTask q = this;
            q.Initialize(currentElement, "RibbonBarToggleButton");

            RadRibbonBarToggleButton toggleButton = ControlElement.As<RadRibbonBarToggleButton>();
            ButtonIndex = toggleButton.ItemIndex;
            isToggled = toggleButton.Toggled;
            parentGroupIndex = toggleButton.ParentGroup.GroupIndex;
            parentTabIndex = toggleButton.ParentTab.TabIndex;
            type = toggleButton.ItemType;
            return true;
        }
    }
}
