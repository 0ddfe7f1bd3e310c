/*
 * Groups the tree list translators under one icon and registers them with the recorder.
 * LoadLocators adds TreeListTranslator and the row, cell, header cell, pager, edit form and footer
 * cell translators. The shown ParentLocators tie the row, pager and edit form translators to
 * TreeListTranslator and the cell translator to the row translator.
 */
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Html.Properties;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    public class TreeListTranslatorGroup : RadTranslatorGroup
    {
        public override Image IdentifyIcon
        {
            get
            {
                return Resources.TreeList;
            }
        }

        public override void LoadLocators()
        {
            // Each call adds one new instance of each of the seven translators to Translators.
            Translators.Add(new TreeListTranslator());
            Translators.Add(new TreeListDataItemTranslator());
            Translators.Add(new TreeListDataCellTranslator());
            Translators.Add(new TreeListHeaderCellTranslator());
            Translators.Add(new TreeListPagerTranslator());
            Translators.Add(new TreeListEditFormTranslator());
            Translators.Add(new TreeListFooterCellTranslator());
        }
    }
}
