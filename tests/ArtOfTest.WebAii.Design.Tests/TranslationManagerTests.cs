using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.EventArguments;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.IntrinsicTranslators;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The translation manager, as the recorder and the quick tasks create it: the loaded translator groups with
    /// the intrinsic ones of HTML and Silverlight, and the default translators that take what no group knows.
    /// </summary>
    public class TranslationManagerTests
    {
        // Job: the recorder matches a recorded element of the page to a translator through the manager: the
        // intrinsic group's translator of its kind, or the default HTML translator on the element itself.
        [Theory]
        [InlineData("<input type='number' id='qty'/>", "Html Input Number")]
        [InlineData("<div id='cart'>2 items</div>", null)]
        public void The_manager_matches_a_recorded_element_to_its_translator_or_the_default(string markup, string translator)
        {
            TranslationManager manager = TranslationManager.CreateTranslationManager(false);
            Element element = IntrinsicTranslatorsTests.Parse(markup);

            TranslatorMatch match = manager.MatchTranslator(element, TranslatorSupportTypes.Action);

            if (translator == null)
                Assert.Same(manager.DefaultTranslator[TechnologyType.Html], match.Translator);
            else
                Assert.Equal(translator, match.Translator.Name);
            Assert.Same(element, match.TargetElement);
            Assert.Contains(manager.TranslatorGroups, g => g is HtmlTranslatorGroup);
            Assert.Contains(manager.TranslatorGroups, g => g is SilverlightIntrinsicTranslatorGroup);
        }

        // Job: the menu applications hand the steps they build to the manager, which passes them on to the recorder.
        [Fact]
        public void Recorded_descriptors_reach_the_recorder()
        {
            TranslationManager manager = TranslationManager.CreateTranslationManager(false);
            RecordDescriptorsEventArgs recorded = null;
            manager.RecordDescriptors += (s, e) => recorded = e;
            ActionDescriptor step = new SilverlightKeyPressActionDescriptor(new ArtOfTest.WebAii.Silverlight.FrameworkElement(), Keys.Enter);

            manager.InvokeRecordDescriptors(new Rectangle(1, 2, 3, 4), step);

            Assert.Same(step, recorded.Descriptors.Single());
            Assert.Equal(new Rectangle(1, 2, 3, 4), recorded.ElementLocation);
        }

        // Rule: the default XAML translator records a key down of a key that types no character (Enter, F2, Ctrl+C)
        // as a key press; a typed character, a modifier alone, a key press and a key up record nothing.
        [Theory]
        [InlineData(XamlCapturedCommand.CommandKind.KeyDown, Keys.Enter, true)]
        [InlineData(XamlCapturedCommand.CommandKind.KeyDown, Keys.C | Keys.Control, true)]
        [InlineData(XamlCapturedCommand.CommandKind.KeyDown, Keys.A | Keys.Shift, false)]
        [InlineData(XamlCapturedCommand.CommandKind.KeyDown, Keys.ShiftKey, false)]
        [InlineData(XamlCapturedCommand.CommandKind.KeyPress, Keys.Enter, false)]
        [InlineData(XamlCapturedCommand.CommandKind.KeyUp, Keys.Enter, false)]
        public void The_default_xaml_translator_records_keys_that_type_no_character(XamlCapturedCommand.CommandKind kind, Keys key, bool recorded)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = new ArtOfTest.WebAii.Silverlight.FrameworkElement();
            XamlIntrinsicTranslator translator = (XamlIntrinsicTranslator)TranslationManager.CreateTranslationManager(false).DefaultTranslator[TechnologyType.Silverlight];
            ActionDescriptor step;

            Assert.Equal(recorded, translator.TranslateCommand(element, new XamlCapturedCommand(new XamlCommandEventArgs(kind, element, key)), out step));
            Assert.Equal(recorded ? key : (Keys?)null, step == null ? (Keys?)null : ((SilverlightKeyPressActionDescriptor)step).KeyData);
        }
    }
}
