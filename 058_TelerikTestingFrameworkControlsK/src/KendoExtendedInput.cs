/*
 * Extends the Kendo input wrapper with clicks on its spin and dropdown arrow buttons.
 * AssignElement first lets the base class bind the element, then looks up the three buttons under
 * it. Every public click method goes through SpinButtonClick, so calling one before assignment, or
 * when its button was not found, throws.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    public class KendoExtendedInput : KendoInput
    {
        private HtmlControl spinUp;
        private HtmlControl spinDown;
        private HtmlControl comboArrow;

        /// <summary>
        /// Clicks the increase button count times; a count of zero or less clicks nothing.
        /// </summary>
        public void SpinUpClick(int count = 1)
        {
            for (int index = 0; index < count; index++)
            {
                SpinButtonClick(spinUp);
            }
        }

        public void SpinDownClick(int count = 1)
        {
            for (int index = 0; index < count; index++)
            {
                SpinButtonClick(spinDown);
            }
        }

        public void ToggleComboArrow()
        {
            SpinButtonClick(comboArrow);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            spinUp = Find.ByAttributes<HtmlControl>("title=~Increase value");
            spinDown = Find.ByAttributes<HtmlControl>("title=~Decrease value");
            comboArrow = Find.ByAttributes<HtmlControl>("class=~k-i-arrow-s");
        }

        /// <summary>
        /// A null button means the lookup in AssignElement found nothing or has not run yet.
        /// </summary>
        private static void SpinButtonClick(HtmlControl spinButton)
        {
            if (spinButton == null)
            {
                throw new InvalidOperationException("Cannot locate input buttons!");
            }
            spinButton.MouseClick();
        }

        /*****************************************
         * Constructor
         ****************************************/
        public KendoExtendedInput()
            : base()
        {

        }
    }
}
