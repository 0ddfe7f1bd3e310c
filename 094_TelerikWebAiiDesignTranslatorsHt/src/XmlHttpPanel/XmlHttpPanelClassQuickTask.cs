/*
 * Offers a quick verification of a RadXmlHttpPanel's DOM class. Initialize must run first. It
 * calls the base Initialize before reading ControlElement, caches DomElementClass in a field, and
 * returns true whatever the base returned. DisplayMessage and GetTask both read that cached value.
 * GetTask builds an XmlHttpPanelClassVerificationDescriptor seeded with it, so the step expects
 * the class seen at initialization.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.XmlHttpPanel
{
    public class XmlHttpPanelClassQuickTask : RadControlQuickTask
    {
        #region Fields (1)
        string xmlHttpPanelClass;
        #endregion Fields

        #region Properties (1)
        protected override string DisplayMessage
        {
            get
            {
                if (!string.IsNullOrEmpty(xmlHttpPanelClass))
                {
                    return string.Format(" Class is '{0}'.", xmlHttpPanelClass);
                }
                else
                {
                    // A null class and an empty class both land here, so the message cannot tell
                    // them apart.
                    return "there is no Class.";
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
            xmlHttpPanelClass = xmlHttpPanelControl.DomElementClass;

            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new XmlHttpPanelClassVerificationDescriptor(ControlElement, xmlHttpPanelClass);
        }
        #endregion Methods
    }
}
