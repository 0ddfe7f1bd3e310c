/*
 * Reads a RadMenu's ClickToOpen flag when the quick task is initialized, then hands that captured
 * value to both the display text and the verification descriptor it builds. Initialize must run
 * before DisplayMessage or GetTask. Until it runs, the flag holds its default of false.
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Html.Properties;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    public class MenuClickToOpenQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Captured once in Initialize and reused by DisplayMessage and GetTask; it is not re-read
        /// from the page afterwards.
        /// </summary>
        bool cliclToOpen;

        protected override string DisplayMessage
        {
            get
            {
                return String.Format("ClickToOpen property is '{0}'.", cliclToOpen);
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new MenuClickToOpenVerificationDescriptor(ControlElement, cliclToOpen);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // ControlElement is only read after this base call.
            base.Initialize(currentElement);

            RadMenu menu = ControlElement.As<RadMenu>();
            cliclToOpen = menu.ClickToOpen;

            // Returns true on every call, whatever the flag's value.
            return true;
        }
    }
}
