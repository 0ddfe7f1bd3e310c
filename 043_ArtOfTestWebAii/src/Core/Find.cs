using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Finds elements in the DOM tree of a browser (or under an element) by find expressions and
    /// their shortcuts: id, name, tag index, content, attributes, XPath, node index path or custom
    /// logic.
    /// </summary>
    public class Find : HtmlTreeCrawler
    {
        private readonly Browser _browser;
        private readonly Element _searchRoot;
        private readonly FindReferenceType _referenceType;
        private readonly StringBuilder _searchLog = new StringBuilder();

        /// <summary>
        /// Searches the whole DOM of the browser.
        /// </summary>
        public Find(Browser browser)
        {
            _browser = browser;
            _referenceType = FindReferenceType.Browser;
        }

        /// <summary>
        /// Searches under the element (the element itself not included).
        /// </summary>
        public Find(Element searchRoot)
        {
            _searchRoot = searchRoot;
            _browser = searchRoot.OwnerBrowser;
            _referenceType = searchRoot.IsTestRegion ? FindReferenceType.TestRegion : FindReferenceType.Element;
        }

        public FindReferenceType FindReferenceType
        {
            get { return _referenceType; }
        }

        public Browser AssociatedBrowser
        {
            get { return _browser; }
        }

        /// <summary>
        /// The element searches start from: the browser's DOM root, or the element given.
        /// </summary>
        public Element SearchRootElement
        {
            get
            {
                if (_referenceType == FindReferenceType.Browser)
                {
                    return _browser.DomTree == null ? null : _browser.DomTree.Root;
                }
                return _searchRoot;
            }
        }

        public override Element SearchRoot
        {
            get { return SearchRootElement; }
        }

        /// <summary>
        /// What the last search looked for and from where, for error reports.
        /// </summary>
        public string LastSearchLog
        {
            get { return _searchLog.ToString(); }
        }

        #region Expression

        public override Element ByExpression(Element startNode, HtmlFindExpression expression, bool includeRoot)
        {
            Log(expression, startNode);
            Element found = base.ByExpression(startNode, expression, includeRoot);
            if (found != null)
            {
                found.SetFindProperties(expression, this);
            }
            else
            {
                _searchLog.AppendLine("Result: no element matched.");
            }
            return found;
        }

        public Element ByExpression(params string[] clauses)
        {
            return ByExpression(new HtmlFindExpression(clauses));
        }

        public TControl ByExpression<TControl>(HtmlFindExpression expression) where TControl : Control, new()
        {
            return AsControl<TControl>(ByExpression(expression));
        }

        public TControl ByExpression<TControl>(params string[] clauses) where TControl : Control, new()
        {
            return ByExpression<TControl>(new HtmlFindExpression(clauses));
        }

        public IList<Element> AllByExpression(params string[] clauses)
        {
            return AllByExpression(new HtmlFindExpression(clauses));
        }

        public override IList<Element> AllByExpression(Element startNode, HtmlFindExpression expression)
        {
            Log(expression, startNode);
            IList<Element> found = base.AllByExpression(startNode, expression);
            foreach (Element e in found)
            {
                // Of several matches in a browser's page each keeps an expression of its own (over
                // the whole page), so that Refresh finds that element again and not the first of
                // the matches.
                if (found.Count == 1 || e.OwnerBrowser == null)
                {
                    e.SetFindProperties(expression, this);
                }
                else
                {
                    e.SetFindProperties(BuildBestFitFindExpression(e), e.OwnerBrowser.Find);
                }
            }
            return found;
        }

        public ReadOnlyCollection<TControl> AllByExpression<TControl>(params string[] clauses) where TControl : Control, new()
        {
            return AsControls<TControl>(AllByExpression(clauses));
        }

        #endregion

        #region Shortcuts

        public Element ById(string id)
        {
            return ByExpression("id=" + id);
        }

        public TControl ById<TControl>(string id) where TControl : Control, new()
        {
            return AsControl<TControl>(ById(id));
        }

        public Element ByName(string name)
        {
            return ByExpression("name=" + name);
        }

        public TControl ByName<TControl>(string name) where TControl : Control, new()
        {
            return AsControl<TControl>(ByName(name));
        }

        /// <summary>
        /// The index-th (0-based) element with the tag under the search root, in document order.
        /// </summary>
        public Element ByTagIndex(string tagName, int index)
        {
            return ByExpression(string.Format(CultureInfo.InvariantCulture, "TagIndex={0}:{1}", tagName, index));
        }

        public TControl ByTagIndex<TControl>(string tagName, int index) where TControl : Control, new()
        {
            return AsControl<TControl>(ByTagIndex(tagName, index));
        }

        /// <summary>
        /// The first element whose text content is the value. A value written "l:text" is
        /// literal, "p:text" partial and "x:text" a regular expression.
        /// </summary>
        public Element ByContent(string content)
        {
            return ByContent(content, FindContentType.TextContent);
        }

        public Element ByContent(string content, FindContentType contentType)
        {
            return ByExpression(new FindParam(FindType.Content, content) { ContentType = contentType }.ToExpression());
        }

        public TControl ByContent<TControl>(string content) where TControl : Control, new()
        {
            return AsControl<TControl>(ByContent(content));
        }

        public TControl ByContent<TControl>(string content, FindContentType contentType) where TControl : Control, new()
        {
            return AsControl<TControl>(ByContent(content, contentType));
        }

        public Element ByTextContent(string content)
        {
            return ByExpression("TextContent=" + content);
        }

        /// <summary>
        /// The first element with all the "name=value" attributes (a value may carry a compare
        /// prefix such as '~').
        /// </summary>
        public Element ByAttributes(params string[] nameValuePairs)
        {
            return ByExpression(nameValuePairs);
        }

        public TControl ByAttributes<TControl>(params string[] nameValuePairs) where TControl : Control, new()
        {
            return AsControl<TControl>(ByAttributes(nameValuePairs));
        }

        public IList<Element> AllByAttributes(params string[] nameValuePairs)
        {
            return AllByExpression(nameValuePairs);
        }

        public ReadOnlyCollection<TControl> AllByAttributes<TControl>(params string[] nameValuePairs) where TControl : Control, new()
        {
            return AsControls<TControl>(AllByAttributes(nameValuePairs));
        }

        public Element ByXPath(string xpath)
        {
            return ByExpression("XPath=" + xpath);
        }

        public TControl ByXPath<TControl>(string xpath) where TControl : Control, new()
        {
            return AsControl<TControl>(ByXPath(xpath));
        }

        public IList<Element> AllByXPath(string xpath)
        {
            return AllByExpression("XPath=" + xpath);
        }

        /// <summary>
        /// Follows child indexes from the search root, e.g. "0/1/0".
        /// </summary>
        public Element ByNodeIndexPath(string nodeIndexPath)
        {
            return ByExpression("NodeIndexPath=" + nodeIndexPath);
        }

        public TControl ByNodeIndexPath<TControl>(string nodeIndexPath) where TControl : Control, new()
        {
            return AsControl<TControl>(ByNodeIndexPath(nodeIndexPath));
        }

        public Element ByParam(FindParam param)
        {
            Element e = ByExpression(param.ToExpression());
            if (e != null)
            {
                e.SetFindProperties(new FindParam[] { param });
            }
            return e;
        }

        public Element ByCustom(Predicate<Element> customLogic)
        {
            Element root = SearchRootElement;
            return root == null ? null : ByCustom(root, customLogic, false);
        }

        public TControl ByCustom<TControl>(Predicate<TControl> customLogic) where TControl : Control, new()
        {
            return AllControls<TControl>().FirstOrDefault(c => customLogic(c));
        }

        public IList<Element> AllByCustom(Predicate<Element> customLogic)
        {
            Element root = SearchRootElement;
            return root == null ? new List<Element>() : AllByCustom(root, customLogic, false);
        }

        public ReadOnlyCollection<TControl> AllByCustom<TControl>(Predicate<TControl> customLogic) where TControl : Control, new()
        {
            return new ReadOnlyCollection<TControl>(AllControls<TControl>().Where(c => customLogic(c)).ToList());
        }

        /// <summary>
        /// All markup elements under the search root, in document order.
        /// </summary>
        public IList<Element> AllElements()
        {
            return AllByCustom(e => e.ParsingType == ParsedElementType.Markup);
        }

        public IList<Element> AllByTagName(string tagName)
        {
            return AllByExpression("tagname=" + tagName);
        }

        public ReadOnlyCollection<TControl> AllByTagName<TControl>(string tagName) where TControl : Control, new()
        {
            return AsControls<TControl>(AllByTagName(tagName));
        }

        /// <summary>
        /// All elements that the control type recognizes (its locator expression), as controls.
        /// </summary>
        public ReadOnlyCollection<TControl> AllControls<TControl>() where TControl : Control, new()
        {
            HtmlFindExpression locator = (HtmlFindExpression)new TControl().LocatorExpression;
            IList<Element> elements = locator == null
                ? AllByCustom(e => e.ParsingType == ParsedElementType.Markup)
                : AllByExpression(locator);
            return AsControls<TControl>(elements);
        }

        public TControl ByType<TControl>() where TControl : Control, new()
        {
            return AllControls<TControl>().FirstOrDefault();
        }

        #endregion

        /// <summary>
        /// The expression that finds the element again: by id when it has one, else by name, else
        /// by tag index.
        /// </summary>
        public static HtmlFindExpression BuildBestFitFindExpression(Element element)
        {
            if (!string.IsNullOrEmpty(element.IdAttributeValue))
            {
                return new HtmlFindExpression("id=" + element.IdAttributeValue);
            }
            if (!string.IsNullOrEmpty(element.NameAttributeValue))
            {
                return new HtmlFindExpression("name=" + element.NameAttributeValue, "tagname=" + element.TagName);
            }
            return new HtmlFindExpression(string.Format(CultureInfo.InvariantCulture, "TagIndex={0}:{1}", element.TagName, element.TagNameIndex));
        }

        private void Log(HtmlFindExpression expression, Element startNode)
        {
            _searchLog.Length = 0;
            _searchLog.AppendFormat("Search for '{0}' starting at '{1}'.", expression, startNode == null ? "(no DOM)" : startNode.ToString());
            _searchLog.AppendLine();
        }

        /// <summary>
        /// The elements that make a TControl, as controls (the others are skipped); unless
        /// directDescendantsOnly, the elements' descendants are tried as well.
        /// </summary>
        public static ReadOnlyCollection<TControl> GetStronglyTypedCollection<TControl>(IList<Element> elements, bool directDescendantsOnly) where TControl : Control, new()
        {
            List<TControl> controls = new List<TControl>();
            foreach (Element element in elements)
            {
                foreach (Element e in directDescendantsOnly ? new Element[] { element } : Descendants(element, true))
                {
                    try
                    {
                        controls.Add(Control.CreateInstance<TControl>(e, true));
                    }
                    catch (ArgumentException)
                    {
                    }
                }
            }
            return new ReadOnlyCollection<TControl>(controls);
        }

        private static TControl AsControl<TControl>(Element e) where TControl : Control, new()
        {
            return e == null ? null : e.As<TControl>();
        }

        private static ReadOnlyCollection<TControl> AsControls<TControl>(IEnumerable<Element> elements) where TControl : Control, new()
        {
            return new ReadOnlyCollection<TControl>(elements.Select(e => e.As<TControl>()).ToList());
        }
    }
}
