/*
 * Offers a quick verification of a RadXmlHttpPanel's inline DOM style. Initialize must run first.
 * It calls the base Initialize before using ControlElement, caches DomElementStyle in a field, and
 * returns true whatever the base returned. DisplayMessage reports that snapshot. GetTask passes
 * the same snapshot to a new XmlHttpPanelStyleVerificationDescriptor as the expected style.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.XmlHttpPanel
{
    public class XmlHttpPanelStyleQuickTask : RadControlQuickTask
    {
        #region Fields (1)
        string xmlHttpPanelStyle;
        #endregion Fields

        #region Properties (1)
        protected override string DisplayMessage
        {
            get
            {
                if (!string.IsNullOrEmpty(xmlHttpPanelStyle))
                {
                    return string.Format(" Style is '{0}'.", xmlHttpPanelStyle);
                }
                else
                {
                    // A null or empty style both produce this message.
                    return "there is no Style.";
                }
            }
        }
        #endregion Properties

        #region Methods (2)
        // Public Methods (2) 
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadXmlHttpPanel xmlHttpPanelControl = ControlElement.As<RadXmlHttpPanel>();
            xmlHttpPanelStyle = xmlHttpPanelControl.DomElementStyle;

            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new XmlHttpPanelStyleVerificationDescriptor(ControlElement, xmlHttpPanelStyle);
        }
        #endregion Methods
    }
}
