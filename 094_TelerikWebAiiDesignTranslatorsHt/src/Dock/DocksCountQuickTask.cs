/*
 * Offers a quick task for a RadDockZone that counts the docks it holds and builds a step that
 * verifies that count. Initialize captures DocksCount once. DisplayMessage and GetTask reuse that
 * number, so a zone holding 3 docks shows "RadDockZone has '3' RadDocks." and yields a step built
 * with 3.
 */
namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    public class DocksCountQuickTask : RadControlQuickTask
    {
        #region Fields
        /// <summary>
        /// Holds the count read in Initialize; it stays 0 until then.
        /// </summary>
        private int docksCount;
        #endregion

        #region Properties

        protected override string DisplayMessage
        {
            get { return string.Format("RadDockZone has '{0}' RadDocks.", docksCount); }
        }

        #endregion

        #region Methods        
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadDockZone dockZone = ControlElement.As<RadDockZone>();
            docksCount = dockZone.DocksCount;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new DocksCountVerificationDescriptor(ControlElement, docksCount);
        }
        #endregion
    }
}
