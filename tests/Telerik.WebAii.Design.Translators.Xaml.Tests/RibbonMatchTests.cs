using System;
using System.Reflection;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Wpf;
using Telerik.WebAii.Design.Translators.Xaml.RibbonBar;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Xaml.Tests
{
    /// <summary>
    /// The ribbon bar's translator group matches a recorded element of a ribbon to the translator of its
    /// kind. WPF doesn't run here: the tree is the markup the in-process agent sends, read into a window
    /// known only by its handle.
    /// </summary>
    public class RibbonMatchTests
    {
        private const string Tree =
            "<Window Uid='1'><RadRibbonGroup Name='font' Uid='2'><StripPanel Uid='3'>" +
            "<RadRibbonRadioButton Name='left' Uid='4' />" +
            "<RadRibbonButton Name='bold' Uid='5' />" +
            "</StripPanel></RadRibbonGroup></Window>";

        // Job: the recorder matches a radio button of a ribbon group to the ribbon's radio button translator
        // (and a button beside it to the button translator).
        [Theory]
        [InlineData("left", "RadRibbonRadioButton")]
        [InlineData("bold", "RadRibbonButton")]
        public void The_ribbon_group_matches_a_ribbon_button_to_its_translator(string name, string translator)
        {
            FrameworkElement.InitKnownWpfControlTypes();
            var window = new WpfWindow("client", new ArtOfTest.Common.Win32.Window(IntPtr.Zero));
            // the agent's markup is read as the window's connection reads it (VisualTree.Refresh is internal)
            typeof(VisualTree).GetMethod("Refresh", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string) }, null)
                .Invoke(window.VisualTree, new object[] { Tree });
            FrameworkElement element = window.Find.ByName(name);

            IControlLocator match = new RibbonTranslatorGroup().MatchTranslator(element, TranslatorSupportTypes.Highlight, true);

            Assert.Equal(translator, match == null ? null : match.Name);
        }
    }
}
