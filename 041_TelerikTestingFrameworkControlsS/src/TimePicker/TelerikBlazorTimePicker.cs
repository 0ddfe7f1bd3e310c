/*
 * Wraps a Telerik Blazor time picker. Once the element is assigned, it waits for the client
 * instance registry, then finds the date input and the version-specific toggle. It reaches the
 * popup selector by asking the registry which instance is anchored to this picker and then
 * searching the page by that data-id. Open state is read from that instance, and SetCurrentTime
 * opens the popup if needed before clicking its now button.
 */
using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.SynoNia.Blazor.DateInput;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.TimePicker
{
    public class TelerikBlazorTimePicker : TelerikBlazorContainerControlBase
    {
        private HtmlControl toggleButton;
        private TelerikBlazorDateInput input;
        private string selectorId;
        private HtmlControl selector;

        public TelerikBlazorTimePicker()
        {
        }

        public TelerikBlazorTimePicker(Element element) : base(element)
        {
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression(TelerikBlazorTimePickerConstants.FindClauses);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                // Must run before GetAnchoredElementDataId, whose script reads
                // TelerikBlazor._instances.
                Telerik.TestingFramework.Controls.SynoNia.Blazor.ActionsExtensions.WaitForTelerikBlazorInstances(OwnerBrowser.Actions);

                input = Find.ByExpression("tagname=input", "class=~k-input").As<TelerikBlazorDateInput>();
                if (TelerikComponentsVersion < TelerikComponentsVersion.R32021)
                {
                    toggleButton = Find.ByExpression("class=~k-button").As<HtmlControl>();
                }
                else
                {
                    // The toggle's class differs by library version: k-button before R32021,
                    // k-select after.
                    toggleButton = Find.ByExpression("class=~k-select").As<HtmlControl>();
                }

                // selectorId is kept because IsOpened uses it as the registry key.
                selectorId = this.GetAnchoredElementDataId();
                selector = this.FindControlByDataId<HtmlControl>(selectorId);
            }
        }

        public bool IsOpened
        {
            get
            {
                // Reads the anchored instance's bound flag; any result that does not parse as a
                // boolean counts as closed.
                var script = "TelerikBlazor._instances['" + selectorId + "'].bound";
                var opened = OwnerBrowser.Actions.InvokeScript(script);
                bool result = false;
                if (bool.TryParse(opened, out result)) return result;
                return false;
            }
        }

        public void Toggle(bool simulateRealClick = false)
        {
            // MouseClick clicks the button with the desktop mouse, while Click triggers it without
            // moving the real mouse.
            if (simulateRealClick)
            {
                toggleButton.MouseClick();
            }
            else
            {
                toggleButton.Click();
            }

            Refresh();
        }

        public TimeSpan Time
        {
            get
            {
                return input.DateTime.TimeOfDay;
            }
        }

        public void SetCurrentTime()
        {
            if (!IsOpened) Toggle();

            // Refreshes the selector so that the now button is searched for in the markup as it
            // stands after opening.
            selector.Refresh();
            selector.Find.ByExpression<HtmlControl>("class=~k-time-now").Click();
        }
    }
}
