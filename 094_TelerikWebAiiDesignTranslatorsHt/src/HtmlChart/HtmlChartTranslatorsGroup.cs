/*
 * Groups the HtmlChart translators under one icon, taken from the HtmlChart resource image.
 * LoadLocators adds the chart translator and then the tooltip translator; the tooltip translator
 * names the chart translator as its parent locator.
 */
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Windows.Forms;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Properties;


namespace Telerik.WebAii.Design.Translators.Html.HtmlChart
{
    public class HtmlChartTranslatorsGroup : RadTranslatorGroup
    {
        public override System.Drawing.Image IdentifyIcon
        {
            get
            {
                return Resources.HtmlChart;
            }
        }

        public override void LoadLocators()
        {
            // The chart translator is added before the tooltip translator that lists it as its
            // parent.
            Translators.Add(new RadHtmlChartTranslator());
            Translators.Add(new RadHtmlChartTooltipTranslator());
        }
    }
}
