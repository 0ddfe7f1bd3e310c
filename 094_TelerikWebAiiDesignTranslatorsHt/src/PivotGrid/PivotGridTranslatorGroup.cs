using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    /// <summary>
    /// The group that registers the pivot grid's translators with the Loader, as each of the other
    /// controls' folders has one: the grid first, then the parts that name it as their parent.
    /// </summary>
    public class PivotGridTranslatorGroup : RadTranslatorGroup
    {
        public override void LoadLocators()
        {
            base.Translators.Add(new PivotGridTranslator());
            base.Translators.Add(new PivotGridFieldTranslator());
            base.Translators.Add(new PivotGridAggregatesZoneTranslator());
            base.Translators.Add(new PivotGridColumnsZoneTranslator());
            base.Translators.Add(new PivotGridFilterZoneTranslator());
            base.Translators.Add(new PivotGridPagerTranslator());
            base.Translators.Add(new PivotGridConfigurationPanelTranslator());
            base.Translators.Add(new ConfigurationPanelFieldsContainerTranslator());
        }
    }
}
