using System;
using System.Collections.Generic;
using System.IO;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using Microsoft.Win32;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// The translators folder of these tests: the translator assemblies and the control wrappers their steps
    /// name (the steps' element types are resolved among the folder's assemblies) copied into a folder that the
    /// settings name, loaded by the designer's Loader as the runner loads them when it starts.
    /// </summary>
    internal static class TranslatorsFolder
    {
        private static readonly string[] Assemblies =
        {
            "Telerik.TestStudio.Translators.Common.dll",
            "Telerik.TestStudio.Translators.KendoUI.dll",
            "Telerik.WebAii.Design.Translators.Html.dll",
            "Telerik.WebAii.Controls.Html.dll",
            "Telerik.TestingFramework.Controls.KendoUI.dll",
        };

        public static Dictionary<TechnologyType, List<TranslatorGroup>> Load(string folder)
        {
            Directory.CreateDirectory(folder);
            foreach (string assembly in Assemblies)
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assembly), Path.Combine(folder, assembly));
            }
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Telerik\TestStudio\Translators", "PhysicalLocation", folder);
            return Loader.LoadTranslatorGroups();
        }
    }
}
