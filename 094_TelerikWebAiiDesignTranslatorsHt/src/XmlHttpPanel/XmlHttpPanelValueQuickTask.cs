/*
 * Offers a quick verification of a RadXmlHttpPanel's Value. Initialize must run first. It calls
 * the base Initialize, caches the panel's Value from ControlElement, and returns true whatever the
 * base returned. GetTask seeds XmlHttpPanelValueVerificationDescriptor with the cached value. That
 * descriptor's Verify later compares it, bound through XmlHttpPanelValue, with the value
 * ExtractData reads again at run time.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.XmlHttpPanel
{
    public class XmlHttpPanelValueQuickTask : RadControlQuickTask
    {
        #region Fields (1)
        string xmlHttpPanelValue;
        #endregion Fields

        #region Properties (1)
        protected override string DisplayMessage
        {
            get
            {
                if (!string.IsNullOrEmpty(xmlHttpPanelValue))
                {
                    return string.Format(" Value is '{0}'.", xmlHttpPanelValue);
                }
                else
                {
                    // A null or empty Value both produce this message.
                    return "there is no Value.";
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
            xmlHttpPanelValue = xmlHttpPanelControl.Value;

            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new XmlHttpPanelValueVerificationDescriptor(ControlElement, xmlHttpPanelValue);
        }
        #endregion Methods
    }
}
