/*
 * Filters a list of DOM elements with jQuery-style selectors. The only state is the element list
 * given at construction, and no method changes it. Filtering methods build a new jQuery over the
 * kept elements, so calls can be chained; the other methods end a chain with one element, a typed
 * control or a list. The typed methods wrap the elements through Find.GetStronglyTypedCollection.
 * ElementComparer treats two elements as the same when their AbsoluteTagIndex matches, which is
 * how descendant() and child() drop repeats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;



namespace ArtOfTest.WebAii.jQuery
{
    public class jQuery
    {
        #region Fields

        /// <summary>
        /// Holds the list exactly as passed to the constructor, so all() hands back that same list
        /// object.
        /// </summary>
        private IList<Element> _queryBase;

        #endregion

        #region Constructor

        internal jQuery(IList<Element> queryBase)
        {
            _queryBase = queryBase;
        }

        internal jQuery(Element e)
        {
            // A null element gives an empty set rather than a set holding null, so the filters
            // below never see a null entry.
            _queryBase = e != null ? new List<Element> { e } : new List<Element>();
        }

        #endregion

        #region Local functions

        public Element id(string id)
        {
            // The id is matched ignoring case, and the first match in list order wins; with no
            // match this is null.
            return _queryBase.Where(d => d.IdAttributeValue.Equals(id, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
        }

        public TControl id<TControl>(string id) where TControl : HtmlControl, new()
        {
            // With no matching id, this returns null.
            Element e = this.id(id);
            return e != null ? e.As<TControl>() : null;
        }

        public jQuery tag(string element)
        {
            return new jQuery(_queryBase.Where(t => t.TagName.Equals(element, StringComparison.OrdinalIgnoreCase)).ToList());
        }

        public jQuery classes(params string[] classes)
        {
            // With no class names passed, the loop never runs and every element is kept.
            return new jQuery(_queryBase.Where(e =>
            {
                foreach (string c in classes)
                {
                    // Whole class names are compared case-sensitively, so "btn" does not match
                    // an element whose class is "btn-primary".
                    if (!e.CssClassAttributeValue.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Contains(c))
                    {
                        return false;
                    }
                }
                return true;
            }).ToList());
        }

        #endregion

        #region Filtering

        public IList<Element> all()
        {
            return _queryBase;
        }

        public IList<T> all<T>() where T : HtmlControl, new()
        {
            return new List<T>(Find.GetStronglyTypedCollection<T>(_queryBase, true));
        }

        public jQuery descendant()
        {
            // Elements under each base element are gathered in list order.
            var res = new List<Element>();
            foreach (Element e in _queryBase)
            {
                res.AddRange(e.Find().AllElements().ToList());
            }

            // When one base element sits inside another, the same elements are collected twice;
            // Distinct keeps one of each by AbsoluteTagIndex.
            return new jQuery(res.Distinct(new ElementComparer()).ToList());
        }

        public jQuery child()
        {
            var res = new List<Element>();
            foreach (Element e in _queryBase)
            {
                // Repeats are removed only within one element's children, not across different
                // base elements.
                if (e.Children.Count > 0)
                    res.AddRange(e.Children.Distinct(new ElementComparer()));
            }

            return new jQuery(res);
        }

        public jQuery next()
        {
            var res = new List<Element>();
            foreach (Element e in _queryBase)
            {
                // Elements with no next sibling add nothing, so the result can be shorter than the
                // input.
                Element e1 = e.GetNextSibling();
                if (e1 != null)
                    res.Add(e1);
            }

            return new jQuery(res);
        }

        public jQuery siblings()
        {
            var res = new List<Element>();
            foreach (Element element in _queryBase)
            {
                Element e = element;
                // This takes the children of each element's parent whose sibling index is greater
                // than the element's own, that is the element's later siblings.
                if (e.Parent != null)
                    res.AddRange(e.Parent.Children.Where(r => r.AbsoluteSiblingTagIndex > e.AbsoluteSiblingTagIndex));
            }
            return new jQuery(res);
        }

        public Element first()
        {
            return _queryBase.FirstOrDefault();
        }

        public TControl first<TControl>() where TControl : HtmlControl, new()
        {
            // Returns null for an empty set instead of wrapping a missing element.
            return first() != null ? first().As<TControl>() : null;
        }

        public Element last()
        {
            return _queryBase.LastOrDefault();
        }

        public TControl last<TControl>() where TControl : HtmlControl, new()
        {
            return last() != null ? last().As<TControl>() : null;
        }

        public jQuery even()
        {
            // Positions start at zero, so the first element counts as even; with five elements,
            // positions 0, 2 and 4 are kept.
            return new jQuery(_queryBase.Where((a, b) => b % 2 == 0).ToList());
        }

        public jQuery odd()
        {
            return new jQuery(_queryBase.Where((a, b) => b % 2 != 0).ToList());
        }

        public Element eq(int index)
        {
            // Gives the element at the zero-based position, or null when the index is negative or
            // past the end.
            return _queryBase.Where((a, b) => b == index).FirstOrDefault();
        }

        public jQuery gt(int index)
        {
            // Both bounds are strict: on four elements gt(1) keeps positions 2 and 3, and lt(1)
            // keeps only position 0.
            return new jQuery(_queryBase.Where((a, b) => b > index).ToList());
        }

        public jQuery lt(int index)
        {
            return new jQuery(_queryBase.Where((a, b) => b < index).ToList());
        }

        public jQuery header()
        {
            // The tag must be exactly two characters, an 'h' in either case followed by a digit;
            // "H2" matches, while "header" and "hr" do not.
            return new jQuery(_queryBase.Where(c => (c.TagName.Length == 2 && char.IsNumber(c.TagName[1]) && Char.ToLower(c.TagName[0]) == 'h')).ToList());
        }

        public jQuery contains(string text)
        {
            // The match is ordinal and case-sensitive on the text content.
            return new jQuery(_queryBase.Where(c => c.TextContent.Contains(text)).ToList());
        }

        public jQuery empty()
        {
            return new jQuery(_queryBase.Where(c => c.ChildNodes.Count == 0).ToList());
        }

        public jQuery parent()
        {
            // This keeps elements that have child nodes, the opposite of empty().
            return new jQuery(_queryBase.Where(c => c.ChildNodes.Count != 0).ToList());
        }

        public jQuery attributes(params string[] attributeFilters)
        {
            //Convert to finddependentattributesexpression
            var ex = new HtmlFindExpression(ConvertToExpressionAttribute(attributeFilters));
            // Each element must match the expression built from all the rewritten clauses.
            return new jQuery(_queryBase.Where(f => ex.Match(f)).ToList());
        }

        //http://api.jquery.com/child-selector/
        public jQuery firstChild()
        {
            // AbsoluteSiblingTagIndex is zero-based, so 0 marks the first child of its parent.
            return new jQuery(_queryBase.Where(c => c.AbsoluteSiblingTagIndex == 0).ToList());
        }

        //http://api.jquery.com/child-selector/
        public jQuery lastChild()
        {
            // An element is last when its zero-based index plus one equals its parent's child
            // count; with 3 children, index 2 passes. Elements without a parent are dropped.
            return new jQuery(_queryBase.Where(c => c.Parent != null && ((c.AbsoluteSiblingTagIndex + 1) == c.Parent.Children.Count)).ToList());
        }

        //http://api.jquery.com/child-selector/
        public jQuery onlyChild()
        {
            return new jQuery(_queryBase.Where(c => c.Parent != null && (c.Parent.Children.Count == 1)).ToList());
        }

        #endregion

        #region Type-based filtering

        public IList<HtmlInputControl> input()
        {
            // Every typed method below passes the same arguments and copies the result into a new
            // list.
            return Find.GetStronglyTypedCollection<HtmlInputControl>(_queryBase, true).ToList();
        }

        //http://api.jquery.com/text-selector/
        public IList<HtmlInputText> text()
        {
            return Find.GetStronglyTypedCollection<HtmlInputText>(_queryBase, true).ToList();
        }

        //http://api.jquery.com/password-selector/
        public IList<HtmlInputPassword> password()
        {
            return Find.GetStronglyTypedCollection<HtmlInputPassword>(_queryBase, true).ToList();
        }

        //http://api.jquery.com/radio-selector/
        public IList<HtmlInputRadioButton> radio()
        {
            return Find.GetStronglyTypedCollection<HtmlInputRadioButton>(_queryBase, true).ToList();
        }

        //http://api.jquery.com/checkbox-selector/
        public IList<HtmlInputCheckBox> checkbox()
        {
            return Find.GetStronglyTypedCollection<HtmlInputCheckBox>(_queryBase, true).ToList();
        }

        public IList<HtmlInputSubmit> submit()
        {
            return Find.GetStronglyTypedCollection<HtmlInputSubmit>(_queryBase, true).ToList();
        }

        public IList<HtmlInputImage> image()
        {
            return Find.GetStronglyTypedCollection<HtmlInputImage>(_queryBase, true).ToList();
        }

        //http://api.jquery.com/reset-selector/
        public IList<HtmlInputReset> reset()
        {
            return Find.GetStronglyTypedCollection<HtmlInputReset>(_queryBase, true).ToList();
        }

        //http://api.jquery.com/button-selector/
        public IList<HtmlInputButton> button()
        {
            return Find.GetStronglyTypedCollection<HtmlInputButton>(_queryBase, true).ToList();
        }

        //http://api.jquery.com/file-selector/
        public IList<HtmlInputFile> file()
        {
            return Find.GetStronglyTypedCollection<HtmlInputFile>(_queryBase, true).ToList();
        }

        #endregion

        #region Private helpers

        /// <summary>
        /// Converts each clause in order, so the output array lines up with the input.
        /// </summary>
        private string[] ConvertToExpressionAttribute(string[] jattributeFilters)
        {
            var attributeFilters = new List<string>();
            foreach (string a in jattributeFilters)
            {
                attributeFilters.Add(ConvertClause(a));
            }
            return attributeFilters.ToArray();
        }

        private string ConvertClause(string clause)
        {
            // A clause with no '=' only names an attribute; "disabled" becomes "disabled=+".
            if (clause.IndexOf('=') == -1)
            {
                clause = clause + "=+";
            }
            else
            {
                // Each operator is moved so that '=' comes first: "href^=http" becomes
                // "href=^http", "a!=b" becomes "a=!b", "src$=.png" becomes "src=?.png" and
                // "title*=x" becomes "title=~x". A plain "a=b" is left as it is.
                clause = clause.Replace(@"!=", @"=!").Replace(@"^=", @"=^").Replace(@"$=", @"=?").Replace(@"*=", @"=~");
            }
            return clause;
        }

        #endregion
    }

    internal class ElementComparer : IEqualityComparer<Element>
    {
        #region IEqualityComparer<Element> Members

        public bool Equals(Element x, Element y)
        {
            // Equality depends only on AbsoluteTagIndex, so two Element objects for the same node
            // compare equal.
            return x.AbsoluteTagIndex == y.AbsoluteTagIndex;
        }

        public int GetHashCode(Element obj)
        {
            // The hash is that same index, so equal elements always share a hash code.
            return obj.AbsoluteTagIndex;
        }

        #endregion
    }
}
