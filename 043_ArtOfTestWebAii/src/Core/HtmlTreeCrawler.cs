using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Searches element trees by HTML find expressions: the tree crawler of the Html technology,
    /// which resolves the hierarchical clauses (tag index, XPath, node index path). Find searches
    /// a browser's DOM or an element's subtree with it.
    /// </summary>
    public class HtmlTreeCrawler : TreeCrawler<Element, HtmlFindExpression, HtmlFindClause>
    {
        #region TreeCrawler

        public override Element FindUsingHierarchicalClause(Element startNode, HtmlFindClause clause)
        {
            return FindUsingHierarchicalClause(startNode, clause, false);
        }

        public override IEnumerable<Element> FindAllUsingHierarchicalClause(Element startNode, HtmlFindClause clause)
        {
            return FindAllUsingHierarchicalClause(startNode, clause, false);
        }

        internal override Element FindUsingHierarchicalClause(Element startNode, HtmlFindClause clause, bool includeRoot)
        {
            return FindAllUsingHierarchicalClause(startNode, clause, includeRoot).FirstOrDefault();
        }

        internal override IEnumerable<Element> FindAllUsingHierarchicalClause(Element startNode, HtmlFindClause clause, bool includeRoot)
        {
            if (startNode == null)
            {
                return new Element[0];
            }

            switch (clause.SearchType)
            {
                case HtmlSearchType.TagIndex:
                    int occurrence = -1;
                    foreach (Element e in Descendants(startNode, includeRoot))
                    {
                        if (string.Equals(e.TagName, clause.TagIndexName, StringComparison.OrdinalIgnoreCase)
                            && ++occurrence == clause.TagIndex)
                        {
                            return new Element[] { e };
                        }
                    }
                    return new Element[0];

                case HtmlSearchType.XPath:
                    return ByXPathNodes(startNode, clause.Value);

                case HtmlSearchType.IndexPath:
                    Element node = startNode;
                    foreach (string segment in clause.Value.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        int index = int.Parse(segment, CultureInfo.InvariantCulture);
                        if (index < 0 || index >= node.Children.Count)
                        {
                            return new Element[0];
                        }
                        node = node.Children[index];
                    }
                    return new Element[] { node };

                default:
                    throw new NotSupportedException(string.Format("'{0}' is not a hierarchical clause.", clause.Clause));
            }
        }

        internal override string GenerateExpressionPath(Element node, Element relativeTo)
        {
            List<string> segments = new List<string>();
            for (Element e = node; e != null && e != relativeTo; e = e.Parent)
            {
                Element parent = e.Parent;
                segments.Insert(0, string.Format(CultureInfo.InvariantCulture, "{0}[{1}]", e.TagName,
                    parent == null ? 0 : parent.Children.Where(c => string.Equals(c.TagName, e.TagName, StringComparison.OrdinalIgnoreCase)).ToList().IndexOf(e)));
            }
            return "/" + string.Join("/", segments);
        }

        #endregion

        internal static IEnumerable<Element> Descendants(Element root, bool includeRoot)
        {
            if (includeRoot)
            {
                yield return root;
            }
            foreach (Element child in root.Children)
            {
                foreach (Element e in Descendants(child, true))
                {
                    yield return e;
                }
            }
        }

        /// <summary>
        /// Runs the XPath on the XML form of the subtree and maps the nodes back to elements by
        /// their absolute tag index.
        /// </summary>
        private static IEnumerable<Element> ByXPathNodes(Element startNode, string xpath)
        {
            XmlDocument doc = startNode.ToXml(true, true, true);
            Dictionary<int, Element> byIndex = new Dictionary<int, Element>();
            foreach (Element e in Descendants(startNode, true))
            {
                byIndex[e.AbsoluteTagIndex] = e;
            }

            List<Element> result = new List<Element>();
            foreach (XmlNode n in doc.SelectNodes(xpath))
            {
                XmlAttribute abs = n.Attributes == null ? null : n.Attributes["__absIndex"];
                Element e;
                if (abs != null && byIndex.TryGetValue(int.Parse(abs.Value, CultureInfo.InvariantCulture), out e))
                {
                    result.Add(e);
                }
            }
            return result;
        }
    }
}
