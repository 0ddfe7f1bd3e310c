using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.FileExplorer
{
    /// <summary>
    /// The group that registers the file explorer's translators with the Loader, as each of the other
    /// controls' folders has one: the explorer first, then its list view items.
    /// </summary>
    public class FileExplorerTranslatorGroup : RadTranslatorGroup
    {
        public override void LoadLocators()
        {
            base.Translators.Add(new RadFileExplorerTranslator());
            base.Translators.Add(new RadFileExplorerListViewItemTranslator());
        }
    }
}
