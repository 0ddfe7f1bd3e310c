using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Button
{
    /// <summary>
    /// The group that registers the button's translator with the Loader, as each of the other
    /// controls' folders has one (no button icon among the resources: the group keeps the default). Declared in
    /// no file of the first commit.
    /// </summary>
    public class ButtonTranslatorsGroup : RadTranslatorGroup
    {
        public override void LoadLocators()
        {
            base.Translators.Add(new RadButtonTranslator());
        }
    }
}
