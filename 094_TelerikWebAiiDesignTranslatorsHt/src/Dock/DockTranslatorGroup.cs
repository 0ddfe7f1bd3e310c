/*
 * Groups the dock-related translators under one dock icon. LoadLocators registers the zone, dock
 * and command translators.
 */
using Telerik.WebAii.Design.Translators.Html.Common;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Html.Properties;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    public class DockTranslatorGroup : RadTranslatorGroup
    {
        public override Image IdentifyIcon
        {
            get
            {
                return Resources.Dock;
            }
        }

        public override void LoadLocators()
        {
            // Adds the zone, dock and command translators in that order, on each call.
            this.Translators.Add(new DockZoneTranslator());
            this.Translators.Add(new DockTranslator());
            this.Translators.Add(new DockCommandTranslator());
        }
    }
}
