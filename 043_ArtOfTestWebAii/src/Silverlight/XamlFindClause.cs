/*
 * A find clause that, after parsing, maps its name to a XamlSearchType and prepares a tag name and
 * index from its value; Match then tests framework elements against that search type. OnParsed
 * sets the search type that Match switches on, and a clause whose name is not a known type gets
 * UnKnown, for which Match throws. The known names sit in a static table built on first use and
 * shared by all instances. ExtractValue reads from an element the value a clause of a given type
 * would compare. GenerateXamlPath builds a path of segments from a root down to an element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight
{
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public class XamlFindClause : FindClause
    {
        #region Static Members        
        /// <summary>
        /// Holds the lowercased name of every XamlSearchType member, and only its keys are
        /// consulted, for case-insensitive lookup.
        /// </summary>
        static Hashtable _knownTypes;
        #endregion

        #region Fields
        XamlSearchType _xamlSearchType;
        string _xamlTagName;
        /// <summary>
        /// Depending on the search type, OnParsed sets this to a parsed index or to a marker:
        /// Int32.MaxValue for an unusable TagIndex value, 0 for an unparseable VirtualizedIndex, or
        /// -1 for types that use no index.
        /// </summary>
        Int32 _tagIndex;
        #endregion

        #region Constructors
        public XamlFindClause()
        {
        }

        public XamlFindClause(string clause)
            : base(clause)
        {
        }
        #endregion

        #region Properties
        public string XamlTagName
        {
            get { return _xamlTagName; }
        }

        public XamlSearchType SearchType
        {
            get { return _xamlSearchType; }
        }

        public Int32 TagIndex
        {
            get
            {
                return _tagIndex;
            }
        }

        #endregion

        #region Overrides

        public override void OnParsed()
        {
            InitializeKnownTypes();
            // The lowercase lookup makes the name check case-insensitive, which matches the
            // ignoreCase parse below.
            if (_knownTypes.ContainsKey(Name.ToLowerInvariant()))
            {
                this._xamlSearchType = (XamlSearchType)Enum.Parse(typeof(XamlSearchType), this.Name, true);

                if (_xamlSearchType == XamlSearchType.TagIndex)
                {
                    // TagIndex values have the form tag:index. "Button:2" gives tag Button and
                    // index 2, and "Button:x" keeps Button but sets the index to Int32.MaxValue.
                    // "Button" or "a:b:c" clears the tag and sets Int32.MaxValue.
                    string[] splitValue = Value.Split(':');
                    if (splitValue.Length == 2)
                    {
                        _xamlTagName = splitValue[0];
                        if (!Int32.TryParse(splitValue[1], out _tagIndex))
                        {
                            _tagIndex = Int32.MaxValue;
                        }
                    }
                    else
                    {
                        _xamlTagName = string.Empty;
                        _tagIndex = Int32.MaxValue;
                    }
                }
                else if (_xamlSearchType == XamlSearchType.XamlTag)
                {
                    _xamlTagName = Value;
                }
                else if (_xamlSearchType == XamlSearchType.VirtualizedIndex)
                {
                    _xamlTagName = string.Empty;
                    // A VirtualizedIndex value is a bare child position, and an unparseable value
                    // falls back to 0, the first child.
                    if (!Int32.TryParse(Value, out _tagIndex))
                    {
                        _tagIndex = 0;
                    }
                }
                else
                {
                    // The remaining search types use neither the tag name nor the index.
                    _xamlTagName = string.Empty;
                    _tagIndex = -1;
                }

                // We mark TagIndex, XamlPath as they are affective in hirarchical searching
                if (this._xamlSearchType == XamlSearchType.TagIndex ||
                    this._xamlSearchType == XamlSearchType.XamlPath ||
                    this._xamlSearchType == XamlSearchType.VirtualizedIndex)
                    IsHierarchical = true;
            }
            else
            {
                // The clause is left with UnKnown, and Match rejects that with an
                // ArgumentException.
                _xamlSearchType = XamlSearchType.UnKnown;
            }
        }

        public override bool Match(ITargetElement element)
        {
            return Match(element, null);
        }

        public override bool Match(ITargetElement element, ITargetElement startElement)
        {
            // The cast means every element passed to Match must be a FrameworkElement.
            FrameworkElement fx = (FrameworkElement)element;

            switch (_xamlSearchType)
            {
                case XamlSearchType.Name:

                    string name = GetAttributeValue(fx, "name");

                    // Elements whose name attribute is missing or empty never match by name.
                    if (string.IsNullOrEmpty(name))
                    {
                        return false;
                    }

                    return CompareUtils.StringCompare(name, Value, CompareType);

                case XamlSearchType.AutomationId:

                    return CompareUtils.StringCompare(fx.AutomationId, Value, CompareType);

                case XamlSearchType.XamlTagBase:

                    // Matches when either the element's own tag or its base tag compares equal.
                    return (CompareUtils.StringCompare(fx.XamlTag, Value, CompareType)
                        || CompareUtils.StringCompare(fx.XamlTagBase, Value, CompareType));

                case XamlSearchType.XamlTag:

                    return CompareUtils.StringCompare(fx.XamlTag, Value, CompareType);

                case XamlSearchType.TextContent:
                    // Self-closing elements have no text content and never match.
                    return !fx.ParsedElement.IsSelfClosing
                           && CompareUtils.StringCompare(fx.TextLiteralContent, Value, CompareType);

                case XamlSearchType.Uid:
                    // Uid is compared ordinally while ignoring case, not by CompareType.
                    return Value.Equals(GetAttributeValue(fx, "Uid"), StringComparison.OrdinalIgnoreCase);

                case XamlSearchType.XamlPath:
                    // The path is built relative to startElement, or relative to the host root
                    // when there is none.
                    return CompareUtils.StringCompare(GenerateXamlPath(fx, startElement as FrameworkElement), Value, CompareType);

                case XamlSearchType.TagIndex:
                    // Without a start element, the element's own TagNameIndex is compared. With
                    // one, the index is its position among same-tag elements found under the start
                    // element.
                    if (startElement == null)
                    {
                        return (TagIndex == fx.TagNameIndex);
                    }
                    return GetTagIndexFromParent(startElement as FrameworkElement, fx) == TagIndex;

                case XamlSearchType.VirtualizedIndex:
                    if (startElement == null)
                    {
                        return false;
                    }

                    // An index outside the start element's children never matches, so any index
                    // fails when there are no children.
                    if (TagIndex < 0 || TagIndex >= startElement.GetChildren().Count())
                    {
                        return false;
                    }

                    // The element matches when its Uid equals the Uid of the start element's child
                    // at TagIndex.
                    if (((IFrameworkElement)element).Uid == ((IFrameworkElement)startElement.GetChildren()[TagIndex]).Uid)
                    {
                        return true;
                    }

                    return false;

                default:
                    throw new ArgumentException(string.Format("Unknown find type '{0}'", _xamlSearchType));
            }
        }

        private string GetAttributeValue(FrameworkElement fx, string attr)
        {
            return fx.ParsedElement.Attributes.Get(attr);
        }

        private void InitializeKnownTypes()
        {
            // Built once, on first use, and then reused by every instance.
            if (_knownTypes == null)
            {
                _knownTypes = new Hashtable();
                string[] names = Enum.GetNames(typeof(XamlSearchType));
                foreach (string name in names)
                {
                    _knownTypes.Add(name.ToLowerInvariant(), 1);
                }
            }
        }

        public override string ExtractValue(string searchType, ITargetElement element)
        {
            string xval = string.Empty;
            FrameworkElement fx = (FrameworkElement)element;

            InitializeKnownTypes();
            // An unknown search type yields the empty string.
            if (_knownTypes.ContainsKey(searchType.ToLowerInvariant()))
            {
                
                XamlSearchType tmp = (XamlSearchType)Enum.Parse(typeof(XamlSearchType), searchType, true);
                switch (tmp)
                {
                    case XamlSearchType.Name:
                        xval = GetAttributeValue(fx, "name");
                        break;
                    case XamlSearchType.AutomationId:
                        xval = fx.AutomationId;
                        break;

                    case XamlSearchType.XamlTag:
                        xval = fx.XamlTag;
                        break;

                    case XamlSearchType.TextContent:
                        if (fx.ParsedElement.IsSelfClosing) return string.Empty;
                        xval = fx.TextLiteralContent;
                        break;
                    case XamlSearchType.TagIndex:
                        // Produces the tag:index form that OnParsed splits for TagIndex clauses,
                        // such as "Button:2".
                        xval = string.Format("{0}:{1}", fx.XamlTag, fx.TagNameIndex);
                        break;
                    case XamlSearchType.Uid:
                        xval = GetAttributeValue(fx, "Uid");
                        break;
                    case XamlSearchType.XamlPath:
                        xval = GenerateXamlPath(fx);
                        break;
                    // Types without a case, such as XamlTagBase and VirtualizedIndex, extract the
                    // empty string.
                    default:
                        break;
                }
            }

            return xval;
        }

        public string GenerateXamlPath(FrameworkElement fx)
        {
            return GenerateXamlPath(fx, null);
        }

        public string GenerateXamlPath(FrameworkElement fx, FrameworkElement parent)
        {
            FrameworkElement root;
            if (parent == null)
            {
                // default to real root
                root = (FrameworkElement)fx.Host.GetHostRoot();
            }
            else
            {
                root = parent;
            }

            List<string> pieces = new List<string>();
            // Climbs from the element until it reaches the root, compared by AbsoluteTagIndex, or
            // an element with no parent; the root itself adds no segment. For example, a Button
            // identified by key Name and value ok, inside an unidentified first Grid below the
            // root, yields "/Button[Name=ok]" and then "/Grid[0]", which are reversed below to
            // "/Grid[0]/Button[Name=ok]".
            while (fx.Parent() != null && fx.AbsoluteTagIndex != root.AbsoluteTagIndex)
            {
                string key;
                string val;

                if (fx.GetIdentifier(out key, out val))
                {
                    pieces.Add(string.Format("/{0}[{1}={2}]", fx.XamlTag, key, val));
                }
                else
                {
                    // An element without an identifier is placed by its zero-based index among
                    // siblings with the same tag.
                    pieces.Add(string.Format("/{0}[{1}]", fx.XamlTag, GetTagIndexAmongSiblings(fx)));
                }

                fx = fx.Parent();
            }

            // make it go from root -> child
            pieces.Reverse();

            // string up the pieces
            StringBuilder sb = new StringBuilder();
            foreach (string s in pieces)
            {
                sb.Append(s);
            }

            return sb.ToString();
        }

        #endregion

        #region Private Methods/Functions
            
        internal int GetTagIndexAmongSiblings(ITargetElement element)
        {
            // A parentless element has no sibling index and gets -1.
            if (element.GetParent() == null) return -1;

            int tagIndex = -1;
            foreach (ITargetElement child in element.GetParent().GetChildren())
            {
                // The count starts at -1, rises for each same-tag sibling met along the way, and
                // stops at the element itself. For example, with children TextBlock, Button,
                // TextBlock, the second TextBlock gets 1.
                if (child.ParsedElement.AbsoluteTagIndex == element.ParsedElement.AbsoluteTagIndex)
                {
                    tagIndex++;
                    break;
                }
                else if (child.ParsedElement.TagName.Equals(element.ParsedElement.TagName))
                {
                    tagIndex++;
                }
            }

            return tagIndex;
        }

        public static int GetTagIndexFromParent(FrameworkElement parent, FrameworkElement e)
        {
            // Finds every element under parent with e's XAML tag and returns the list position of
            // the one whose TagNameIndex equals e's. Single throws when there is no such element
            // or more than one.
            var children = parent.Find.AllByExpression(parent, new XamlFindExpression("XamlTag=" + e.XamlTag));
            return children.IndexOf(children.Single((child) => child.TagNameIndex == e.TagNameIndex));
        }

        #endregion

    }
}
