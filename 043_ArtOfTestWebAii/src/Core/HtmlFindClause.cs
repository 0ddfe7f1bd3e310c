using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// A single clause of an HtmlFindExpression, written "name=value" where the first character of
    /// the value picks the compare type (see FindClause). The name picks what is tested:
    /// TagName, TagIndex (tag:index), GroupIndex, XPath, NodeIndexPath, the content types
    /// (TextContent, InnerText, InnerMarkup, OuterMarkup, StartTagContent); any other name is an
    /// attribute.
    /// </summary>
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    [Serializable]
    public class HtmlFindClause : FindClause
    {
        private HtmlSearchType _searchType;
        private string _tagIndexName;
        private int _tagIndex = -1;
        private int _groupIndex = -1;

        public HtmlFindClause()
        {
        }

        public HtmlFindClause(string clause)
            : base(clause)
        {
        }

        public HtmlSearchType SearchType
        {
            get { return _searchType; }
        }

        /// <summary>
        /// The tag name of a TagIndex clause ("div" of "TagIndex=div:2").
        /// </summary>
        public string TagIndexName
        {
            get { return _tagIndexName; }
        }

        /// <summary>
        /// The occurrence index of a TagIndex clause (2 of "TagIndex=div:2").
        /// </summary>
        public int TagIndex
        {
            get { return _tagIndex; }
        }

        public int GroupIndex
        {
            get { return _groupIndex; }
        }

        public override void OnParsed()
        {
            IsHierarchical = false;
            switch (Name.ToLowerInvariant())
            {
                case "tagname":
                    _searchType = HtmlSearchType.TagName;
                    break;
                case "tagindex":
                    _searchType = HtmlSearchType.TagIndex;
                    int colon = Value.LastIndexOf(':');
                    if (colon < 0 || !int.TryParse(Value.Substring(colon + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out _tagIndex))
                    {
                        throw new ArgumentException(string.Format("Invalid TagIndex clause '{0}'. Expected 'TagIndex=tagname:index'.", Clause));
                    }
                    _tagIndexName = Value.Substring(0, colon);
                    IsHierarchical = true;
                    break;
                case "groupindex":
                    _searchType = HtmlSearchType.GroupIndex;
                    if (!int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out _groupIndex))
                    {
                        throw new ArgumentException(string.Format("Invalid GroupIndex clause '{0}'.", Clause));
                    }
                    break;
                case "xpath":
                    _searchType = HtmlSearchType.XPath;
                    IsHierarchical = true;
                    break;
                case "nodeindexpath":
                case "indexpath":
                    _searchType = HtmlSearchType.IndexPath;
                    IsHierarchical = true;
                    break;
                case "textcontent":
                case "contenttext":
                    _searchType = HtmlSearchType.ContentText;
                    break;
                case "innertext":
                    _searchType = HtmlSearchType.InnerText;
                    break;
                case "innermarkup":
                    _searchType = HtmlSearchType.InnerMarkup;
                    break;
                case "outermarkup":
                    _searchType = HtmlSearchType.OuterMarkup;
                    break;
                case "starttagcontent":
                    _searchType = HtmlSearchType.StartTagContent;
                    break;
                default:
                    _searchType = HtmlSearchType.Attribute;
                    break;
            }
        }

        public override bool Match(ITargetElement element)
        {
            Element e = element as Element;
            if (e == null || e.ParsingType != ParsedElementType.Markup || e.IsEndTag)
            {
                return false;
            }

            switch (_searchType)
            {
                case HtmlSearchType.TagIndex:
                    return string.Equals(e.TagName, _tagIndexName, StringComparison.OrdinalIgnoreCase)
                        && e.TagNameIndex == _tagIndex;
                case HtmlSearchType.GroupIndex:
                    // Decided by HtmlFindExpression over all the matches of the other clauses.
                    return true;
                case HtmlSearchType.XPath:
                case HtmlSearchType.IndexPath:
                    // Hierarchical clauses are resolved by Find from the search root.
                    return false;
                case HtmlSearchType.Attribute:
                    iAttribute attr = e.GetAttribute(Name, true);
                    if (CompareType == FindCompareType.Exists)
                    {
                        return attr != null;
                    }
                    if (CompareType == FindCompareType.Missing)
                    {
                        return attr == null;
                    }
                    if (attr == null)
                    {
                        // An attribute that is not there contains nothing.
                        return CompareType == FindCompareType.NotContain;
                    }
                    return Compare(attr.Value);
                default:
                    return Compare(ExtractValue(_searchType.ToString(), element));
            }
        }

        public override bool Match(ITargetElement element, ITargetElement startElement)
        {
            return Match(element);
        }

        public override string ExtractValue(string searchType, ITargetElement element)
        {
            Element e = (Element)element;
            HtmlSearchType type = (HtmlSearchType)Enum.Parse(typeof(HtmlSearchType), searchType, true);
            switch (type)
            {
                case HtmlSearchType.TagName:
                    return e.TagName;
                case HtmlSearchType.ContentText:
                    return e.TextContent;
                case HtmlSearchType.InnerText:
                    return e.InnerText;
                case HtmlSearchType.InnerMarkup:
                    return e.InnerMarkup;
                case HtmlSearchType.OuterMarkup:
                    return e.OuterMarkup;
                case HtmlSearchType.StartTagContent:
                    return e.Content;
                case HtmlSearchType.TagIndex:
                    return e.TagName + ":" + e.TagNameIndex.ToString(CultureInfo.InvariantCulture);
                default:
                    return e.GetAttributeValueOrEmpty(Name);
            }
        }

        /// <summary>
        /// The path of child positions from the top of the element's tree down to the element, as
        /// "/tag[n]/tag[n]..." where n counts, from 0, the children of the same tag name before it;
        /// the top element itself is not part of the path (it is where a walk of the path starts).
        /// </summary>
        public static string GenerateXPath(ITargetElement element)
        {
            string path = string.Empty;
            ITargetElement current = element;
            ITargetElement parent = current.GetParent();
            while (parent != null)
            {
                string tagName = current.ParsedElement.TagName;
                int index = 0;
                foreach (ITargetElement sibling in parent.GetChildren())
                {
                    if (sibling == current)
                    {
                        break;
                    }
                    if (sibling.ParsedElement.TagName.Equals(tagName, StringComparison.OrdinalIgnoreCase))
                    {
                        index++;
                    }
                }
                path = string.Format(CultureInfo.InvariantCulture, "/{0}[{1}]", tagName, index) + path;
                current = parent;
                parent = current.GetParent();
            }
            return path;
        }

        /// <summary>
        /// Compares a value of the element against this clause's value by its compare type.
        /// Tag names compare without case; other values with it, as written in the page.
        /// </summary>
        private bool Compare(string actual)
        {
            actual = actual ?? string.Empty;
            StringComparison comparison = _searchType == HtmlSearchType.TagName
                ? StringComparison.OrdinalIgnoreCase
                : StringComparison.Ordinal;

            switch (CompareType)
            {
                case FindCompareType.Contains:
                    return actual.IndexOf(Value, comparison) >= 0;
                case FindCompareType.NotContain:
                    return actual.IndexOf(Value, comparison) < 0;
                case FindCompareType.StartsWith:
                    return actual.StartsWith(Value, comparison);
                case FindCompareType.EndsWith:
                    return actual.EndsWith(Value, comparison);
                case FindCompareType.RegEx:
                    return Regex.IsMatch(actual, Value,
                        _searchType == HtmlSearchType.TagName ? RegexOptions.IgnoreCase : RegexOptions.None);
                case FindCompareType.Exists:
                    return true;
                case FindCompareType.Missing:
                    return false;
                default:
                    return string.Equals(actual, Value, comparison);
            }
        }
    }
}
