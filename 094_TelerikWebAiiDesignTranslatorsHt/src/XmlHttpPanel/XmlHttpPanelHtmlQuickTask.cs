/*
 * Offers a quick verification of a RadXmlHttpPanel's Html content. Initialize must run first. It
 * calls the base Initialize before reading ControlElement and caches the panel's Html in a field,
 * then returns true whatever the base returned. DisplayMessage shows that snapshot, and GetTask
 * passes it to a new XmlHttpPanelHtmlVerificationDescriptor as the expected content.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.XmlHttpPanel
{
    public class XmlHttpPanelHtmlQuickTask : RadControlQuickTask
    {
        #region Fields (1)
        string xmlHttpPanelHtml;
        #endregion Fields

        #region Properties (1)
        protected override string DisplayMessage
        {
            get
            {
                if (!string.IsNullOrEmpty(xmlHttpPanelHtml))
                {
                    return string.Format(" Html is '{0}'.", xmlHttpPanelHtml);
                }
                else
                {
                    // A null or empty Html both fall here, so the message is the same for either.
                    return "there is no Html.";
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
            xmlHttpPanelHtml = xmlHttpPanelControl.Html;

            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new XmlHttpPanelHtmlVerificationDescriptor(ControlElement, xmlHttpPanelHtml);
        }
        #endregion Methods
    }
}
