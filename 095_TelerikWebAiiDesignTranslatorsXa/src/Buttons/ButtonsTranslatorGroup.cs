/*
 * Groups the drop-down button and split button translators under the name "RadButtons", with the
 * shared buttons icon and an order value of 5. LoadLocators fills the inherited Translators
 * collection, so the group holds exactly the translators added there.
 */
using System.Drawing;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Design.Translators.Xaml.Properties;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Buttons
{
    public class ButtonsTranslatorGroup : RadControlTranslatorGroup
    {
        #region Overriden Properties

        public override string ControlName
        {
            get { return "RadButtons"; }
        }

        public override Image IdentifyIcon
        {
            get { return Resources.Buttons; }
        }

        public override int Order
        {
            get { return 5; }
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// A new button translator has to be added here to become part of this group; the two
        /// translators go in the order written.
        /// </summary>
        public override void LoadLocators()
        {
            Translators.Add(new DropDownButtonTranslator());
            Translators.Add(new SplitButtonTranslator());
        }

        #endregion
    }
}
