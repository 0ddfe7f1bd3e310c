using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using Microsoft.Win32;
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
    public class LoaderTests : IDisposable
    {
        private static readonly string[] TranslatorAssemblies =
        {
            "Telerik.TestStudio.Translators.Common.dll",
            "Telerik.TestStudio.Translators.KendoUI.dll",
            "Telerik.WebAii.Design.Translators.Html.dll",
        };

        private readonly string _root = Path.Combine(Path.GetTempPath(), "translators-tests-" + Guid.NewGuid().ToString("N"));

        public LoaderTests()
        {
            Directory.CreateDirectory(_root);
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(_root, "registry"));
            }
        }

        [Fact]
        public void The_loader_creates_the_groups_of_the_translators_folder_and_their_locators_fill()
        {
            string folder = Directory.CreateDirectory(Path.Combine(_root, "Translators")).FullName;
            foreach (string assembly in TranslatorAssemblies)
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assembly), Path.Combine(folder, assembly));
            }
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Telerik\TestStudio\Translators", "PhysicalLocation", folder);

            Dictionary<TechnologyType, List<TranslatorGroup>> groups = Loader.LoadTranslatorGroups(false);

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

        public void Dispose()
        {
            try
            {
                Directory.Delete(_root, true);
            }
            catch (Exception)
            {
            }
        }
    }
}
