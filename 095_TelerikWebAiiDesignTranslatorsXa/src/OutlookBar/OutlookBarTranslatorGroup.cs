/*
 * Groups the four outlook bar translators under the name RadOutlookBar with its icon.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.Drawing;

namespace Telerik.WebAii.Design.Translators.Xaml.OutlookBar
{
    public class OutlookBarTranslatorGroup : RadControlTranslatorGroup
    {
        public override string ControlName
        {
            get { return "RadOutlookBar"; }
        }

        public override Image IdentifyIcon
        {
            get { return Properties.Resources.OutlookBar; }
        }

        /// <summary>
        /// Registers all four translators that name one another as parent locators, so the item and
        /// area translators have their parents in the same group.
        /// </summary>
        public override void LoadLocators()
        {
            Translators.Add(new OutlookBarTranslator());
            Translators.Add(new OutlookBarItemTranslator());
            Translators.Add(new MinimizedOutlookBarAreaTranslator());
            Translators.Add(new MinimizedOutlookBarItemTranslator());
        }
    }
}
