using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using Microsoft.Win32;
using Telerik.WebAii.Design.Translators.Xaml.Buttons;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.RibbonView;
using Telerik.WebAii.Design.Translators.Xaml.Scheduler;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Xaml.Tests
{
    /// <summary>
    /// The designer's Loader, as the runner and the recorder call it, loads the assemblies of the translators
    /// folder the settings name (the registry, which Mono keeps in files, in a temporary folder), creates each
    /// translator group, and takes the groups' type mappings (the ribbon view's older element names).
    /// </summary>
    public class LoaderTests : IDisposable
    {
        private static readonly string[] Assemblies =
        {
            "Telerik.WebAii.Design.Translators.Xaml.dll",
            "Telerik.WebAii.Controls.Xaml.dll",
            "Telerik.WebAii.Controls.Xaml.Wpf.dll",
        };

        private readonly string _root = Path.Combine(Path.GetTempPath(), "xaml-translators-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void The_loader_creates_the_xaml_groups_of_the_translators_folder_and_takes_their_type_mappings()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(_root, "registry"));
            string folder = Directory.CreateDirectory(Path.Combine(_root, "Translators")).FullName;
            foreach (string assembly in Assemblies)
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assembly), Path.Combine(folder, assembly));
            }
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Telerik\TestStudio\Translators", "PhysicalLocation", folder);

            Dictionary<TechnologyType, List<TranslatorGroup>> groups = Loader.LoadTranslatorGroups();

            // the groups are the folder's copy of the translators, compared by their type names
            List<TranslatorGroup> xaml = groups[TechnologyType.Silverlight | TechnologyType.Wpf];
            Assert.Contains(xaml, group => group.GetType().FullName == typeof(RibbonViewTranslatorGroup).FullName);
            TranslatorGroup buttons = xaml.Single(group => group.GetType().FullName == typeof(ButtonsTranslatorGroup).FullName);
            Assert.Contains(buttons.Translators, translator => translator.GetType().FullName == typeof(DropDownButtonTranslator).FullName);
            Assert.Contains(groups[TechnologyType.Silverlight], group => group.GetType().FullName == typeof(SchedulerTranslatorGroup).FullName);
            Assert.All(xaml, group => Assert.Equal(typeof(RadControlTranslatorGroup).FullName, group.GetType().BaseType.FullName));
            Assert.All(xaml, group => Assert.NotEmpty(group.Translators));
            Assert.Equal("Telerik.WebAii.Controls.Xaml.RadRibbonGroup", Loader.TypeMappings["Telerik.WebAii.Controls.Xaml.RadRibbonViewGroup"]);
            Assert.Equal("Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonButton", Loader.TypeMappings["Telerik.WebAii.Controls.Xaml.Wpf.RadRibbonViewButton"]);
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(_root, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
