/*
 * Offers a quick Is/IsNot check of a RadXmlHttpPanel's visibility. Initialize must run first. It
 * calls the base Initialize and caches the panel's Visible flag, which DisplayMessage and GetTask
 * then read. With Visible false, for example, the message is "control is not visible." The
 * descriptor's Verify compares the extracted Visible value with whether IsOrIsNot equals Is.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.XmlHttpPanel
{
    public class XmlHttpPanelVisibleQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields (1)
        bool isVisible;
        #endregion Fields
        #region Properties (1)
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("control {0} visible.", isVisible ? "is" : "is not");
            }
        }
        #endregion Properties
        #region Methods (2)
        // Public Methods (2) 
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadXmlHttpPanel xmlHttpPanelControl = ControlElement.As<RadXmlHttpPanel>();
            isVisible = xmlHttpPanelControl.Visible;

            // Reports success for both states.
            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The step expects Is when isVisible is true and Is Not otherwise.
            return new XmlHttpPanelVisibleVerificationDescriptor(ControlElement, isVisible);
        }
        #endregion Methods
    }
}
