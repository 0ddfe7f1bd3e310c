/*
 * Groups the tree map and pivot map translators under one control entry for XAML. ControlName and
 * IdentifyIcon describe the entry, and TechnologyType marks it as XAML. LoadLocators registers the
 * four translators defined alongside it, so that each one's locators, parent links and
 * verifications become available.
 */
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeMapPivotMap
{
    public class TreeMapPivotMapGroup : RadControlTranslatorGroup
    {
        public override string ControlName
        {
            get { return "RadTreeMapPivotMap"; }
        }

        public override System.Drawing.Image IdentifyIcon
        {
            // The icon comes from the assembly's resources under the name TreeMap.
            get { return global::Telerik.WebAii.Design.Translators.Xaml.Properties.Resources.TreeMap; }
        }

        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Xaml; }
        }

        /// <summary>
        /// Each call adds new instances, so calling it twice would register every translator twice.
        /// </summary>
        public override void LoadLocators()
        {
            // The two top-level translators are added before the item and panel translators that
            // list them as parents.
            Translators.Add(new RadPivotMapTranslator());
            Translators.Add(new RadTreeMapTranslator());
            Translators.Add(new RadTreeMapItemTranslator());
            Translators.Add(new TreeMapPanelTranslator());
        }
    }
}
