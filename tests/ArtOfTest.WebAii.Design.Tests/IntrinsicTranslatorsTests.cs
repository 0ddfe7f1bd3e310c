using System;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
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
        internal static Element Parse(string markup)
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
        [InlineData("<table id='cart'><tr><td>1</td></tr></table>", TranslatorSupportTypes.Verification, "HtmlTable")]
        [InlineData("<input type='range' id='volume'/>", TranslatorSupportTypes.Verification, "Html Input Range")]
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

        // Job: the quick tasks menu creates each verification type that a translator group offers and lists the
        // tasks it gives: the exists verification (offered by every control group) gives "element exists" and
        // "element does not exist", whose steps pass only when the element is there, or only when it is not.
        [Fact]
        public void The_exists_verification_offers_its_two_quick_tasks()
        {
            Element gift = Parse("<input type='checkbox' id='gift'/>");
            AutomationDescriptor offered = (AutomationDescriptor)Activator.CreateInstance(typeof(ExistsVerificationDescriptor));

            Assert.True(offered.HasQuickTasks);
            IQuickTask[] tasks = offered.QuickTasks.GetQuickTasks().Where(t => t.Initialize(gift)).ToArray();
            Assert.Equal(new[] { "element exists", "element does not exist" }, tasks.Select(t => t.GetDisplayText()));
            foreach (IQuickTask task in tasks)
            {
                ExistsVerificationDescriptor step = (ExistsVerificationDescriptor)task.GetTask();
                DescriptorValueStore found = new DescriptorValueStore();
                found.Add("Exists", true);
                Assert.Equal(!step.DoesNotExist, step.Verify(found).Passed);
                Assert.Equal(task == tasks[1], step.DoesNotExist);
            }
        }

        // Job: the recorder matches a recorded element to a translator (the match strategy the translation
        // manager runs per technology): the highest order group that knows the element wins; an action climbs to
        // the nearest ancestor that a container translator knows, and the match keeps both elements; nothing
        // known gives the default translator and group on the element itself.
        [Fact]
        public void The_highest_order_group_that_knows_the_element_or_an_ancestor_wins_else_the_default()
        {
            Element form = new HtmlTreeBuilder().BuildDomTree("<form><ul id='menu'><li><span id='home'>Home</span></li></ul><input type='number' id='qty'/><p id='note'>x</p></form>") as Element;
            Element home = ById(form, "home");
            Element qty = ById(form, "qty");
            Element note = ById(form, "note");
            HtmlTranslatorGroup intrinsic = new HtmlTranslatorGroup();
            ListGroup lists = new ListGroup();
            var byOrder = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<TranslatorGroup>>
            {
                { intrinsic.Order, new System.Collections.Generic.List<TranslatorGroup> { intrinsic } },
                { lists.Order, new System.Collections.Generic.List<TranslatorGroup> { lists } },
            };
            HtmlIntrinsicTranslator generic = new HtmlIntrinsicTranslator();

            TranslatorMatch climbed = Match(home, TranslatorSupportTypes.Action, byOrder, intrinsic, generic);
            TranslatorMatch number = Match(qty, TranslatorSupportTypes.Action, byOrder, intrinsic, generic);
            TranslatorMatch none = Match(note, TranslatorSupportTypes.Action, byOrder, intrinsic, generic);
            TranslatorMatch notClimbed = Match(home, TranslatorSupportTypes.Verification, byOrder, intrinsic, generic);

            Assert.Same(lists, climbed.Group);
            Assert.Same(home, climbed.TargetElement);
            Assert.Equal("menu", ((Element)climbed.LocatorElement).IdAttributeValue);
            Assert.Equal("Html Input Number", number.Translator.Name);
            Assert.Same(intrinsic, number.Group);
            Assert.Same(generic, none.Translator);
            Assert.Same(note, none.LocatorElement);
            Assert.Same(generic, notClimbed.Translator);
        }

        // Rule: a group whose matching throws still marks its part of the translator cache's pass done, so the
        // pass that waits for every group of an order goes on.
        [Fact]
        public void A_group_whose_matching_throws_still_marks_its_work_done()
        {
            Element form = new HtmlTreeBuilder().BuildDomTree("<form><ul id='menu'><li>Home</li></ul></form>") as Element;
            MatchUnitOfWork work = new MatchUnitOfWork(form, new BrokenGroup());

            work.DoWork(null);

            Assert.True(work.Event.WaitOne(0));
            Assert.Empty(work.Matches);
        }

        // Rule: the order a match was found at carries to the next call, which tries only lower orders.
        [Fact]
        public void A_later_match_tries_only_orders_below_the_last_one()
        {
            Element list = Parse("<ul id='menu'><li>Home</li></ul>");
            HtmlTranslatorGroup intrinsic = new HtmlTranslatorGroup();
            ListGroup lists = new ListGroup();
            var byOrder = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<TranslatorGroup>>
            {
                { intrinsic.Order, new System.Collections.Generic.List<TranslatorGroup> { intrinsic } },
                { lists.Order, new System.Collections.Generic.List<TranslatorGroup> { lists } },
            };
            int prevKey = int.MaxValue;
            MatchTranslatorStrategy strategy = new MatchTranslatorStrategy();

            Assert.Same(lists, strategy.MatchTranslator(list, TranslatorSupportTypes.Highlight, byOrder, intrinsic, new HtmlIntrinsicTranslator(), ref prevKey).Group);
            Assert.Equal(lists.Order, prevKey);
            Assert.Same(intrinsic, strategy.MatchTranslator(list, TranslatorSupportTypes.Highlight, byOrder, intrinsic, new HtmlIntrinsicTranslator(), ref prevKey).Group);
            Assert.Equal(intrinsic.Order, prevKey);
        }

        private static Element ById(Element root, string id)
        {
            if (root.IdAttributeValue == id)
            {
                return root;
            }
            return root.GetChildren().Cast<Element>().Select(c => ById(c, id)).FirstOrDefault(e => e != null);
        }

        private static TranslatorMatch Match(Element element, TranslatorSupportTypes support,
            System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<TranslatorGroup>> byOrder, TranslatorGroup defaultGroup, IActionTranslator defaultTranslator)
        {
            int prevKey = int.MaxValue;
            return new MatchTranslatorStrategy().MatchTranslator(element, support, byOrder, defaultGroup, defaultTranslator, ref prevKey);
        }

        // A translator group of a list control (order 5): its translator knows a ul and the elements in it.
        private class ListGroup : TranslatorGroup
        {
            public override void LoadLocators() { Translators.Add(new ListTranslator()); }
            public override string Name { get { return "Lists"; } }
            public override int Order { get { return 5; } }
            public override string Version { get { return "1.0"; } }
            public override TechnologyType TechnologyType { get { return TechnologyType.Html; } }
        }

        // A list group whose matching fails on every element.
        private class BrokenGroup : ListGroup
        {
            public override IControlLocator MatchTranslator(ITargetElement elementToMatch, TranslatorSupportTypes typeToMatch, bool elementIsTarget)
            {
                throw new InvalidOperationException("the translator failed");
            }
        }

        private class ListTranslator : HtmlActionTranslatorBase
        {
            public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
            {
                recordedDescriptor = null;
                return false;
            }

            public override IFindExpression[] Locators { get { return new IFindExpression[] { new HtmlFindExpression("TagName=ul") }; } }
            public override string Name { get { return "List"; } }
            public override bool IdentifyAsContainer { get { return true; } }
        }

        private static HtmlCapturedCommand Command(BrowserCommandType type, Element element, object data)
        {
            return new HtmlCapturedCommand(new HtmlCommandType(type), element, ActionPoint.Empty, null, ActionPoint.Empty, null, null, data);
        }
    }
}
