using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Builds the Element tree of an HTML document (the DOM markup a browser returns) with the
    /// shared Parser and tree-building rules.
    /// </summary>
    public class HtmlTreeBuilder : BaseTreeBuilder<Element>
    {
        private readonly Browser _ownerBrowser;
        private readonly Dictionary<string, Element> _testRegions = new Dictionary<string, Element>(StringComparer.OrdinalIgnoreCase);

        public HtmlTreeBuilder()
            : base()
        {
        }

        internal HtmlTreeBuilder(Browser ownerBrowser)
            : base(ownerBrowser)
        {
            _ownerBrowser = ownerBrowser;
        }

        /// <summary>
        /// The browser whose DOM this builder holds; null for a builder of loose markup.
        /// </summary>
        public Browser OwnerBrowser
        {
            get { return _ownerBrowser; }
        }

        /// <summary>
        /// The test regions of the last document built, by id.
        /// </summary>
        public IDictionary<string, Element> TestRegions
        {
            get { return _testRegions; }
        }

        /// <summary>
        /// Builds the tree of the markup, keeping white space.
        /// </summary>
        public Element BuildDomTree(string text)
        {
            return BuildDomTree(text, false);
        }

        public override Element CreateNewElement(ParsedElement parsedElement, IAutomationHost host)
        {
            return new Element(parsedElement, host);
        }

        public override void TestRegionDetected(Element regionElement)
        {
            string id = regionElement.IdAttributeValue;
            if (!string.IsNullOrEmpty(id))
            {
                _testRegions[id] = regionElement;
            }
        }

        protected override void ClearTree()
        {
            _testRegions.Clear();
        }
    }
}
