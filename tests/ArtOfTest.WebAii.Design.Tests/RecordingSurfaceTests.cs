using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The recording surface's highlights (HighlightStrategy): the element under the mouse is highlighted with the
    /// translator that matched it, then each enclosing element that a translator named by the match's
    /// ParentLocators matched, each highlight linked to the next one out.
    /// </summary>
    public class RecordingSurfaceTests
    {
        private class ListLocator : BaseLocator
        {
            public override IFindExpression[] Locators { get { return new IFindExpression[0]; } }
            public override string Name { get { return "List"; } }
            public override bool IdentifyAsContainer { get { return true; } }
        }

        private class RowLocator : ListLocator
        {
            public override string Name { get { return "Row"; } }
        }

        private class ItemLocator : ListLocator
        {
            public override string Name { get { return "Item"; } }
            public override Type[] ParentLocators { get { return new Type[] { typeof(ListLocator) }; } }
        }

        /// <summary>
        /// The surface's strategy over parsed elements: an element's hash is its identity, its rectangle stands
        /// at its depth in the page.
        /// </summary>
        private class Strategy : HighlightStrategy
        {
            public override int GetElementHashCode(ITargetElement element, object context)
            {
                return RuntimeHelpers.GetHashCode(element);
            }

            public override Rectangle GetClientRectangle(ITargetElement element)
            {
                int depth = 0;
                for (ITargetElement e = element.GetParent(); e != null; e = e.GetParent())
                    depth++;
                return new Rectangle(depth, depth, 100 - depth, 20);
            }
        }

        private static Element ById(Element root, string id)
        {
            if (root.IdAttributeValue == id)
                return root;
            return root.Children.Select(c => ById(c, id)).FirstOrDefault(e => e != null);
        }

        private static Element Page()
        {
            return (Element)new HtmlTreeBuilder().BuildDomTree(
                "<ul id='list'><li id='row'><span id='item'>milk</span></li></ul>");
        }

        private static TranslatorMatch Match(IControlLocator translator, Element element)
        {
            return new TranslatorMatch(translator, element, element, null);
        }

        private static Dictionary<int, TranslatorMatch> Lookup(params TranslatorMatch[] matches)
        {
            return matches.ToDictionary(m => RuntimeHelpers.GetHashCode(m.LocatorElement));
        }

        // Job: an item of a list is highlighted with its own translator's match, then with the list's: the row
        // between them, matched by a translator the item does not name, is passed over.
        [Fact]
        public void An_item_is_highlighted_with_the_list_that_encloses_it()
        {
            Element page = Page();
            TranslatorMatch item = Match(new ItemLocator(), ById(page, "item"));
            TranslatorMatch row = Match(new RowLocator(), ById(page, "row"));
            TranslatorMatch list = Match(new ListLocator(), ById(page, "list"));

            IList<HighlightInfo> highlights = new Strategy().GetParentHighlights(item, null, Lookup(item, row, list));

            Assert.Equal(new[] { item, list }, highlights.Select(h => h.Match));
            Assert.Same(highlights[1], highlights[0].Parent);
            Assert.Same(ById(page, "list"), highlights[1].Element);
            Assert.Equal(new Rectangle(2, 2, 98, 20), highlights[0].Rectangle);
        }

        // Rule: the search climbs past an enclosing element that no translator matched, up to the named parent.
        [Fact]
        public void An_item_is_highlighted_with_its_list_above_a_row_that_no_translator_matched()
        {
            Element page = Page();
            TranslatorMatch item = Match(new ItemLocator(), ById(page, "item"));
            TranslatorMatch list = Match(new ListLocator(), ById(page, "list"));

            IList<HighlightInfo> highlights = new Strategy().GetParentHighlights(item, null, Lookup(item, list));

            Assert.Equal(new[] { item, list }, highlights.Select(h => h.Match));
        }

        // Rule: a translator that names no parent locators is highlighted alone.
        [Fact]
        public void Only_the_element_itself_is_highlighted_when_its_translator_names_no_parent()
        {
            Element page = Page();
            TranslatorMatch item = Match(new RowLocator(), ById(page, "item"));
            TranslatorMatch row = Match(new RowLocator(), ById(page, "row"));
            TranslatorMatch list = Match(new ListLocator(), ById(page, "list"));

            IList<HighlightInfo> highlights = new Strategy().GetParentHighlights(item, null, Lookup(item, row, list));

            Assert.Same(item, highlights.Single().Match);
            Assert.Null(highlights[0].Parent);
        }
    }
}
