/*
 * Offers a quick verification of a RadXmlHttpPanel's ID. Initialize must run first. It calls the
 * base Initialize, caches the panel's ID from ControlElement, and returns true whatever the base
 * returned. DisplayMessage shows the cached value, for example "Client ID is 'panel1'." for ID
 * panel1. GetTask seeds the ID verification descriptor with the same value, which becomes its
 * XmlHttpPanelID.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.XmlHttpPanel
{
    public class XmlHttpPanelIDQuickTask : RadControlQuickTask
    {
        #region Fields (1)
        string xmlHttpPanelId;
        #endregion Fields

        #region Properties (1)
        protected override string DisplayMessage
        {
            get
            {
                if (!string.IsNullOrEmpty(xmlHttpPanelId))
                {
                    return string.Format("Client ID is '{0}'.", xmlHttpPanelId);
                }
                else
                {
                    return "there is no ID.";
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
            xmlHttpPanelId = xmlHttpPanelControl.ID;
            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The descriptor's Verify compares this expected ID with the one ExtractData stores
            // under the key XmlHttpPanelID.
            return new XmlHttpPanelIdVerificationDescriptor(ControlElement, xmlHttpPanelId);
        }
        #endregion Methods
    }
}
