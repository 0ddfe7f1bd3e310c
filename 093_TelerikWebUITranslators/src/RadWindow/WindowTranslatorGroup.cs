using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.Web.UI.Translators.Common;
using System.Drawing;

namespace Telerik.Web.UI.Translators.RadWindow
{
    /// <summary>
    /// Window translator group.
    /// </summary>
    public class WindowTranslatorGroup : RadTranslatorGroup
    {
        /// <summary>
        /// Gets RadControl's identify icon.
        /// </summary>
        public override Image IdentifyIcon
        {
            get
            {
                return Resources.Window;
            }
        }
        /// <summary>
        /// Loads up all of the locators for the control type.
        /// </summary>
        /// <remarks>The approach of creating a translator group for each RadControl allows an organized way of keeping the translators
        /// in separate files thus reducing development effort as well as allowing for a scalable development effort between many developers.</remarks>
        public override void LoadLocators()
        {
            // This involves adding instances of your translators to the Translators collection.
            this.Translators.Add((IControlLocator)new WindowTranslator());
        }
    }
}
