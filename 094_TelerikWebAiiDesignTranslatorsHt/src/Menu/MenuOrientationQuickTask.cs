/*
 * Records a RadMenu's OrientationType when initialized, shows it in the display text, and passes
 * it as the expected value to the orientation verification descriptor. DisplayMessage and GetTask
 * read only the stored field, so Initialize has to run first.
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Html.Properties;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    public class MenuOrientationQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Holds the orientation read in Initialize; before that it is the enum's default value.
        /// </summary>
        Telerik.WebAii.Controls.Html.MenuOrientationType type;


        protected override string DisplayMessage
        {
            get
            {
                // String.Format uses the enum's ToString, so the member name appears between the
                // quotes.
                return String.Format("orientation is '{0}'.", type);
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new MenuOrientationVerificationDescriptor(ControlElement, type);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            // The element is viewed as a RadMenu only after base initialization, which comes
            // first.
            RadMenu menu = ControlElement.As<RadMenu>();

            type = menu.OrientationType;
            // Returns true for any orientation.
            return true;
        }
    }
}
