using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.ObjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    using CommandCategoryType = ArtOfTest.Common.Design.CommandCategoryType;
    using DesktopCommandType = ArtOfTest.Common.Design.DesktopCommandType;

    /// <summary>
    /// The HTML command types that a recording hands to the web translators, the captured command
    /// that carries them, and the HTML translator base that takes only HTML targets.
    /// </summary>
    public class HtmlCommandTests
    {
        [Fact]
        public void A_captured_html_command_carries_its_browser_command_and_the_web_technology()
        {
            CapturedCommand command = new HtmlCapturedCommand(new HtmlCommandType(BrowserCommandType.Click));

            HtmlCapturedCommand html = command.AsHtmlCapturedCommand();
            Assert.NotNull(html);
            Assert.Equal(BrowserCommandType.Click, html.BrowserCommandType);
            Assert.Equal(ArtOfTest.Common.TechnologyType.Web, html.TechnologyType);
            Assert.Null(html.PageUri);
        }

        [Theory]
        [InlineData(CommandCategoryType.BrowserCommand, BrowserCommandType.Click, DesktopCommandType.NotSet)]
        [InlineData(CommandCategoryType.DesktopCommand, BrowserCommandType.NotSet, DesktopCommandType.KeyPress)]
        [InlineData(CommandCategoryType.Verification, BrowserCommandType.NotSet, DesktopCommandType.NotSet)]
        public void A_composite_command_becomes_an_html_command_of_its_category(CommandCategoryType category, BrowserCommandType browser, DesktopCommandType desktop)
        {
            var composite = new CommandType { CommandCategoryType = category, BrowserCommandType = browser, DesktopCommandType = desktop };

            HtmlCommandType html = HtmlCommandType.New(composite);

            Assert.Equal(category, html.CommandCategoryType);
            Assert.Equal(browser, html.BrowserCommandType);
            Assert.Equal(desktop, html.DesktopCommandType);
        }

        [Fact]
        public void Other_command_categories_are_refused()
        {
            var cue = new CommandType { CommandCategoryType = CommandCategoryType.UICue };
            Assert.Throws<ArgumentException>(() => HtmlCommandType.New(cue));
        }

        [Fact]
        public void The_html_translator_base_refuses_a_target_that_is_no_html_element()
        {
            IActionTranslator translator = new RecordingTranslator();
            ActionDescriptor descriptor;
            var command = new HtmlCapturedCommand(new HtmlCommandType(BrowserCommandType.Click));

            Assert.Throws<NotSupportedException>(() => translator.TranslateCommand(null, command, out descriptor));
            Assert.False(((RecordingTranslator)translator).Called);
        }

        private class RecordingTranslator : HtmlActionTranslatorBase
        {
            public bool Called;

            public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
            {
                Called = true;
                recordedDescriptor = null;
                return false;
            }

            public override IFindExpression[] Locators { get { return new IFindExpression[0]; } }
            public override string Name { get { return "test"; } }
            public override bool IdentifyAsContainer { get { return false; } }
        }
    }
}
