using System;
using System.Linq;
using System.Reflection;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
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
            IControlLocator match = new RibbonTranslatorGroup().MatchTranslator(Find(name), TranslatorSupportTypes.Highlight, true);

            Assert.Equal(translator, match == null ? null : match.Name);
        }

        // Job: the quick tasks menu asks the matched translator for its verifications and lists their quick tasks:
        // a ribbon radio button's translator offers its auto size and text checks, and each task's step checks the
        // member it was recorded from (the recorded value is given here: reading it needs the running application).
        [Theory]
        [InlineData(typeof(RibbonRadioButtonIsAutoSizeQuickTask), "IsAutoSize", true)]
        [InlineData(typeof(RibbonRadioButtonText1QuickTask), "Text1", "Left")]
        [InlineData(typeof(RibbonRadioButtonText2QuickTask), "Text2", "align")]
        public void The_ribbon_radio_button_translator_offers_its_quick_tasks(Type taskType, string member, object recorded)
        {
            FrameworkElement element = Find("left");
            IControlLocator match = new RibbonTranslatorGroup().MatchTranslator(element, TranslatorSupportTypes.Highlight, true);

            Assert.True(match.HasVerificationProvider);
            AutomationDescriptor offering = match.VerificationProvider.GetVerifications()
                .Select(t => (AutomationDescriptor)Activator.CreateInstance(t))
                .Single(d => d.HasQuickTasks && d.QuickTasks.GetQuickTasks().Any(q => q.GetType() == taskType));
            var task = (Telerik.WebAii.Design.Translators.Xaml.Common.RadControlPropertyQuickTask)offering.QuickTasks.GetQuickTasks().Single(q => q.GetType() == taskType);
            task.Initialize("radribbonradiobutton", element, recorded);
            var step = (Telerik.WebAii.Design.Translators.Xaml.Common.RadControlPropertyVerificationDescriptor)task.GetTask();

            Assert.IsType(offering.GetType(), step);
            Assert.Equal(member, step.PropertyName);
        }

        private static FrameworkElement Find(string name)
        {
            FrameworkElement.InitKnownWpfControlTypes();
            var window = new WpfWindow("client", new ArtOfTest.Common.Win32.Window(IntPtr.Zero));
            // the agent's markup is read as the window's connection reads it (VisualTree.Refresh is internal)
            typeof(VisualTree).GetMethod("Refresh", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string) }, null)
                .Invoke(window.VisualTree, new object[] { Tree });
            return window.Find.ByName(name);
        }
    }
}
