using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestAttributes;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Finds, in the active browser, the elements that the test's [Find] and [FindParam]
    /// attributes name, by their keys.
    /// </summary>
    public class ElementFinder
    {
        private readonly Manager _manager;
        private readonly FindAttributeCollection _findAttributes;
        private readonly FindParamAttributeCollection _findParamAttributes;

        internal ElementFinder(Manager manager)
        {
            _manager = manager;
            _findAttributes = new FindAttributeCollection(manager.FindAttributes);
            _findParamAttributes = new FindParamAttributeCollection(manager.FindParamAttributes);
        }

        /// <summary>
        /// The keys of all the attributes known.
        /// </summary>
        public IList<string> Keys
        {
            get { return _findAttributes.Select(f => f.Key).Concat(_findParamAttributes.Select(f => f.Key)).ToList(); }
        }

        public bool Contains(string key)
        {
            return _findAttributes.Contains(key) || _findParamAttributes.Contains(key);
        }

        /// <summary>
        /// The element of the active browser's DOM that the attribute with this key finds; null
        /// when none matches.
        /// </summary>
        public Element GetHtml(string key)
        {
            Browser browser = _manager.ActiveBrowser;
            if (browser == null)
            {
                throw new InvalidOperationException("There is no active browser to find elements in.");
            }
            if (_findAttributes.Contains(key))
            {
                return browser.Find.ByExpression(_findAttributes[key].Expression);
            }
            if (_findParamAttributes.Contains(key))
            {
                return browser.Find.ByParam(_findParamAttributes[key].Param);
            }
            throw new KeyNotFoundException(string.Format("No [Find] or [FindParam] attribute has the key '{0}'.", key));
        }

        public Element this[string key]
        {
            get { return GetHtml(key); }
        }
    }
}
