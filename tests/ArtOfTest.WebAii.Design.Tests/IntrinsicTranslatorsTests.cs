using System;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.IntrinsicTranslators;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The designer's own translators of HTML: the intrinsic group that matches a recorded element to the
    /// translator that knows it, and the default translator that records the browser's actions on any element.
    /// </summary>
    public class IntrinsicTranslatorsTests
    {
        private static Element Parse(string markup)
        {
            return (Element)new HtmlTreeBuilder().BuildDomTree("<form>" + markup + "</form>").GetChildren().Single();
        }

        // Job: the recorder matches an element of the page to the intrinsic translator of its kind, for the
        // kind of support it asks (a number input records actions, a text input and a check box offer
        // verifications only); an element that no translator of the group knows is left to the default one.
        [Theory]
        [InlineData("<input type='number' id='qty'/>", TranslatorSupportTypes.Action, "Html Input Number")]
        [InlineData("<input type='text' id='name'/>", TranslatorSupportTypes.Verification, "Html Input Text")]
        [InlineData("<input type='checkbox' id='gift'/>", TranslatorSupportTypes.Verification, "Html CheckBox/Radio")]
        [InlineData("<input type='text' id='name'/>", TranslatorSupportTypes.Action, null)]
        [InlineData("<div id='cart'>2 items</div>", TranslatorSupportTypes.Highlight, null)]
        public void The_html_group_matches_an_element_to_the_translator_of_its_kind(string markup, TranslatorSupportTypes support, string translator)
        {
            HtmlTranslatorGroup group = new HtmlTranslatorGroup();

            IControlLocator match = group.MatchTranslator(Parse(markup), support, true);

            Assert.Equal(translator, match == null ? null : match.Name);
            Assert.Equal(TechnologyType.Html, group.TechnologyType);
        }

        // Job: the default translator turns the browser's commands on any element into the intrinsic steps.
        [Fact]
        public void The_default_translator_records_a_click_a_check_and_an_invoked_event()
        {
            HtmlIntrinsicTranslator translator = new HtmlIntrinsicTranslator();
            Element gift = Parse("<input type='checkbox' id='gift'/>");
            ActionDescriptor step;

            Assert.True(translator.TranslateCommand(gift, Command(BrowserCommandType.Check, gift, "True"), out step));
            Assert.True(((CheckActionDescriptor)step).CheckedState);
            Assert.True(translator.TranslateCommand(gift, Command(BrowserCommandType.Click, gift, null), out step));
            Assert.IsType<ClickActionDescriptor>(step);
            Assert.True(translator.TranslateCommand(gift, Command(BrowserCommandType.InvokeEvent, gift, "onfocus"), out step));
            Assert.Equal(ScriptEventType.OnFocus, ((InvokeEventActionDescriptor)step).EventType);
        }

        // Rule: commands that the default translator has no step for, and events it does not know, record nothing.
        [Theory]
        [InlineData(BrowserCommandType.DoubleClick, null)]
        [InlineData(BrowserCommandType.InvokeEvent, "OnTouch")]
        public void The_default_translator_records_nothing_for_a_command_it_has_no_step_for(BrowserCommandType type, string data)
        {
            Element gift = Parse("<input type='checkbox' id='gift'/>");
            ActionDescriptor step;

            Assert.False(new HtmlIntrinsicTranslator().TranslateCommand(gift, Command(type, gift, data), out step));
            Assert.Null(step);
        }

        private static HtmlCapturedCommand Command(BrowserCommandType type, Element element, object data)
        {
            return new HtmlCapturedCommand(new HtmlCommandType(type), element, ActionPoint.Empty, null, ActionPoint.Empty, null, null, data);
        }
    }
}
