using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.TestStudio.Translators.KendoUI.Grid;
using Telerik.WebAii.Design.Translators.Html.SocialShare;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// The designer's Loader, as the runner and the recorder call it, loads the assemblies of the
    /// translators folder the settings name, creates each translator group and each group's
    /// locators fill.
    /// </summary>
    [Collection("Chromium")]
    public class LoaderTests
    {
        private readonly TranslatorsFixture _fixture;

        public LoaderTests(TranslatorsFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void The_loader_creates_the_groups_of_the_translators_folder_and_their_locators_fill()
        {
            Dictionary<TechnologyType, List<TranslatorGroup>> groups = _fixture.Groups;

            List<TranslatorGroup> html = groups[TechnologyType.Html];
            TranslatorGroup socialShare = html.Single(group => group is SocialShareTranslatorsGroup);
            TranslatorGroup kendoGrid = html.Single(group => group is KendoUIGridTranslatorGroup);
            Assert.Contains(socialShare.Translators, translator => translator is RadSocialShareTranslator);
            Assert.Contains(kendoGrid.Translators, translator => translator is KendoUIGridTranslator);
            List<TranslatorGroup> translatorGroups = html.Where(group => group.GetType().Assembly == typeof(SocialShareTranslatorsGroup).Assembly
                || group.GetType().Assembly == typeof(KendoUIGridTranslatorGroup).Assembly).ToList();
            Assert.True(translatorGroups.Count > 10);
            Assert.All(translatorGroups, group => Assert.NotEmpty(group.Translators));
        }

        [Fact]
        public void A_saved_org_chart_items_older_type_name_reads_as_the_group_item_wrapper()
        {
            // a saved step's element that names its control by the older translators' class name, read back as a
            // test file is read: the name goes through the type mappings the Loader took from the groups
            var element = new ElementDescriptor { HtmlControlTypeString = "Telerik.Web.UI.Translators.RadOrgChart.RadOrgChartItemHtmlControl" };

            Assert.Equal(typeof(RadOrgChartGroupItem), element.HtmlControlType);
        }
    }
}
