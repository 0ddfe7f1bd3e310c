/*
 * Wraps a kendo-datepicker element and opens its calendar. AssignElement picks the toggle button
 * and the text input from one of two expression sets in KendoAngularInputConstants, depending on
 * whether TelerikComponentsVersion is below 10000. The input is stored in the inherited
 * inputElement, which the base class text members use.
 */
using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Input
{
    public class KendoAngularDatePicker : KendoAngularInput
    {
        /// <summary>
        /// Null until AssignElement finds the button; Toggle checks for this.
        /// </summary>
        private HtmlControl toggleButton;

        public KendoAngularDatePicker()
        {
        }

        public KendoAngularDatePicker(Element element) : base(element)
        {
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                if ((int)TelerikComponentsVersion<10000)
                {
                    toggleButton = Find.ByExpression<HtmlControl>(KendoAngularInputConstants.DatePickerButtonElementFindExpression);
                    inputElement = Find.ByExpression<HtmlInputText>(KendoAngularInputConstants.DatePickerInputElementFindExpression);
                }
                else
                {
                    toggleButton = Find.ByExpression<HtmlControl>(KendoAngularInputConstants.R32021DatePickerButtonElementFindExpression);
                    inputElement = Find.ByExpression<HtmlInputText>(KendoAngularInputConstants.R32021DatePickerInputElementFindExpression);
                }
            }
        }

        public void Toggle()
        {
            // When the element was never assigned or has no matching button, this throws
            // InvalidOperationException instead of clicking a null control.
            if (toggleButton == null)
                throw new InvalidOperationException("Cannot locate toggle button!");
            toggleButton.MouseClick();
        }

        protected override void InitializeMatchExpression()
        {
            this.matchExpression = new HtmlFindExpression(KendoAngularInputConstants.DatePickerElementFindExpression);
        }
    }
}
