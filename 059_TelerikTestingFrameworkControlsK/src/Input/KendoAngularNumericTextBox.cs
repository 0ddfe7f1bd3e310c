/*
 * Wraps a kendo-numerictextbox element and clicks its increase and decrease spinners.
 * AssignElement finds the text input the same way for every version. It then picks the spinner
 * class names according to whether TelerikComponentsVersion is below 10000. SpinUpClick and
 * SpinDownClick pass the stored control to a shared helper that throws when that control is
 * missing.
 */
using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Input
{
    public class KendoAngularNumericTextBox : KendoAngularInput
    {
        private HtmlControl spinUp;
        private HtmlControl spinDown;

        public KendoAngularNumericTextBox()
        {
        }

        public KendoAngularNumericTextBox(Element element) : base(element)
        {
        }

        public void SpinUpClick()
        {
            SpinButtonClick(spinUp);
        }

        public void SpinDownClick()
        {
            SpinButtonClick(spinDown);
        }


        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                // The same input expression is used in both version branches.
                inputElement = Find.ByExpression<HtmlInputText>("class=~k-input");
                if ((int)TelerikComponentsVersion<10000)
                {
                    // Each spinner is found as a descendant whose class contains
                    // k-spinner-increase or k-spinner-decrease here, or k-link-increase or
                    // k-link-decrease in the other branch.
                    spinUp = Find.ByAttributes<HtmlControl>("class=~" + KendoAngularInputConstants.CssIncreaseValue);
                    spinDown = Find.ByAttributes<HtmlControl>("class=~" + KendoAngularInputConstants.CssDecreaseValue);
                }
                else
                {
                    spinUp = Find.ByAttributes<HtmlControl>("class=~" + KendoAngularInputConstants.R32021CssIncreaseValue);
                    spinDown = Find.ByAttributes<HtmlControl>("class=~" + KendoAngularInputConstants.R32021CssDecreaseValue);
                }
            }
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression(KendoAngularInputConstants.NumericBoxElementFindExpression);
        }

        private static void SpinButtonClick(HtmlControl spinButton)
        {
            // A null button means AssignElement never ran, validation failed or no matching
            // spinner exists. In that case this throws InvalidOperationException instead of a null
            // dereference.
            if (spinButton == null)
                throw new InvalidOperationException("Cannot locate input buttons!");
            spinButton.MouseClick();
        }
    }
}
