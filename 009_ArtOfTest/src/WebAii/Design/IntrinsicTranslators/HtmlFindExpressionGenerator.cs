using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators
{
    /// <summary>
    /// The identification of HTML elements in find expressions: the scheme of identification descriptors it follows
    /// (the project's HTML scheme, UserSettings.IdentificationOptionSchemes) and the default list, which every tag
    /// uses that has no list of its own: id, name, src, href, value and alt, then the text content and the tag
    /// index, which stay locked. The find expression of an element is built as the older find parameter generator
    /// (DefaultFindParamGenerator) builds its find parameter.
    /// </summary>
    internal class HtmlFindExpressionGenerator : IFindExpressionGenerator
    {
        // If friendly names generated are too long, trim
        // to these
        const int MAX_KEY_LENGTH = 30;
        const int MAX_TEXTCONTENT_FIND = 20;

        private IdentificationOptionsScheme _scheme;

        /// <summary>
        /// Matches ASP.NET generated prefixes such as "ctl00" so they can be removed from friendly
        /// names.
        /// </summary>
        static Regex _regex = new Regex("ctl[0-9]+", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        public HtmlFindExpressionGenerator()
        {
            _scheme = new IdentificationOptionsScheme(IdentificationOptionsScheme.DefaultIdentificationSchemeName, TechnologyType.Html);
            _scheme.IdentificationsPerTag.Add(IdentificationOptionsScheme.DefaultIdentificationName, GetDefaultList());
        }

        public IdentificationOptionsScheme Scheme
        {
            get { return _scheme; }
            set { _scheme = value; }
        }

        public IFindExpression BuildFindExpression(ITargetElement element)
        {
            string suggestedFriendlyName;
            return BuildFindExpression(element, out suggestedFriendlyName);
        }

        /// <summary>
        /// Walks the scheme's descriptors for the element's tag (or the default list) in order. It stops at the first
        /// expression that is unique, or at the first descriptor at all when uniqueness checking is off. Failing that
        /// it tries attribute combinations and then an XPath from the closest ancestor with an id or name, and last
        /// the tag index. Object and embed tags always use the tag index.
        /// </summary>
        public IFindExpression BuildFindExpression(ITargetElement target, out string suggestedFriendlyName)
        {
            Element element = target as Element;
            if (element == null)
            {
                throw new ArgumentException("Target element is not of the expected type", "target");
            }

            HtmlFindExpression expr = null;
            List<HtmlIdentificationDescriptor> usedDescriptors = new List<HtmlIdentificationDescriptor>();

            if (!IsBrowserPlugin(element))
            {
                IdentificationDescriptorList list;
                if (_scheme.IdentificationsPerTag.ContainsKey(element.TagName))
                {
                    list = _scheme.IdentificationsPerTag[element.TagName];
                }
                else
                {
                    list = _scheme.IdentificationsPerTag[IdentificationOptionsScheme.DefaultIdentificationName];
                }

                foreach (IIdentificationDescriptor item in list)
                {
                    HtmlIdentificationDescriptor idfd = item as HtmlIdentificationDescriptor;
                    if (idfd == null || !idfd.Enabled)
                    {
                        continue;
                    }

                    switch (idfd.SearchType)
                    {
                        case HtmlSearchType.Attribute:
                            // The value attribute of an input button is skipped, and so is a javascript href.
                            if ((!idfd.AttributeName.Equals("value", StringComparison.OrdinalIgnoreCase) ||
                                    element.ElementType != ElementType.Input ||
                                    element.InputElementType != InputElementType.Button) &&
                                (!idfd.AttributeName.Equals("href", StringComparison.OrdinalIgnoreCase) ||
                                    !element.GetAttributeValueOrEmpty("href").StartsWith("javascript", StringComparison.OrdinalIgnoreCase)) &&
                                !string.IsNullOrEmpty(element.GetAttributeValueOrEmpty(idfd.AttributeName).Trim()))
                            {
                                expr = new HtmlFindExpression();
                                AppendClause(idfd, element, expr);
                                usedDescriptors.Add(idfd);
                            }
                            break;
                        case HtmlSearchType.ContentText:
                            // Only a tag with content; its first characters are matched as a part of it.
                            if (element.ElementType != ElementType.TextArea && !string.IsNullOrEmpty(element.TextContent))
                            {
                                string textContent = element.TextContent;
                                if (textContent.Length > MAX_TEXTCONTENT_FIND)
                                {
                                    textContent = textContent.Substring(0, MAX_TEXTCONTENT_FIND);
                                }
                                expr = new HtmlFindExpression("TextContent=~" + textContent.Trim());
                                usedDescriptors.Add(idfd);
                            }
                            break;
                        case HtmlSearchType.TagIndex:
                            expr = TagIndexExpression(element);
                            break;
                    }

                    // A tag-index expression never stops the loop here, so later descriptors still get their turn.
                    if (!_scheme.CheckFindParamUniqueness || (expr != null && !IsTagIndex(expr) && CheckForUniqueness(element, expr)))
                    {
                        break;
                    }
                }

                if (expr == null)
                {
                    expr = TagIndexExpression(element);
                }

                // Combinations are tried only when at least two descriptors produced a value.
                if (IsTagIndex(expr) && _scheme.TryAttributeCombinations && usedDescriptors.Count >= 2)
                {
                    HtmlFindExpression combined = BuildFindExpressionWithCombinations(usedDescriptors, element);
                    if (combined != null)
                    {
                        expr = combined;
                    }
                }

                if (IsTagIndex(expr))
                {
                    HtmlFindExpression chained = BuildChainedExpressionUsingXPath(element);
                    if (chained != null)
                    {
                        expr = chained;
                    }
                }

                // The tag name is asserted last, so it applies to whichever expression won.
                if (_scheme.AlwaysAssertTagName)
                {
                    expr.AddClause("tagname=" + element.TagName);
                }
            }
            else
            {
                expr = TagIndexExpression(element);
            }

            suggestedFriendlyName = GenerateFriendlyName(expr, element);
            return expr;
        }

        public string GenerateFriendlyName(ITargetElement element)
        {
            return GenerateFriendlyName(null, element);
        }

        /// <summary>
        /// Builds tag, input type for inputs, then the first non-empty value from id, name, alt, uniquename, title,
        /// src file name, text, href file name, and finally the tag index; the expression does not change it.
        /// </summary>
        public string GenerateFriendlyName(IFindExpression expression, ITargetElement element)
        {
            Element e = (Element)element;
            string outKey;
            StringBuilder buff = new StringBuilder();

            buff.Append(e.TagName);
            buff.Append("_");

            if (e.ElementType == ElementType.Input)
            {
                buff.Append(e.InputElementType.ToString());
                buff.Append("_");
            }

            if (!string.IsNullOrEmpty(outKey = e.IdAttributeValue) ||
                !string.IsNullOrEmpty(outKey = e.NameAttributeValue) ||
                !string.IsNullOrEmpty(outKey = e.GetAttributeValueOrEmpty("alt")) ||
                !string.IsNullOrEmpty(outKey = e.GetAttributeValueOrEmpty("uniquename")) ||
                !string.IsNullOrEmpty(outKey = e.GetAttributeValueOrEmpty("title")) ||
                !string.IsNullOrEmpty(outKey = TryGetFileNameFromPath(e.GetAttributeValueOrEmpty("src"))) ||
                !string.IsNullOrEmpty(outKey = e.TextContent) ||
                !string.IsNullOrEmpty(outKey = TryGetFileNameFromPath(e.GetAttributeValueOrEmpty("href"))))
            {
                buff.Append(outKey);
            }
            else
            {
                buff.Append(e.TagNameIndex.ToString(CultureInfo.InvariantCulture));
            }
            return NormalizeKey(buff.ToString());
        }

        /// <summary>
        /// The order sets priority: id is tried first and tag index last.
        /// </summary>
        public IdentificationDescriptorList GetDefaultList()
        {
            return new IdentificationDescriptorList()
            {
                new HtmlIdentificationDescriptor("id", false),
                new HtmlIdentificationDescriptor("name", false),
                new HtmlIdentificationDescriptor("src", false),
                new HtmlIdentificationDescriptor("href", false),
                new HtmlIdentificationDescriptor("value", false),
                new HtmlIdentificationDescriptor("alt", false),
                new HtmlIdentificationDescriptor(HtmlSearchType.ContentText, true),
                new HtmlIdentificationDescriptor(HtmlSearchType.TagIndex, true)
            };
        }

        static bool IsBrowserPlugin(Element e)
        {
            return e.TagName.Equals("object", StringComparison.OrdinalIgnoreCase)
                || e.TagName.Equals("embed", StringComparison.OrdinalIgnoreCase);
        }

        static HtmlFindExpression TagIndexExpression(Element e)
        {
            return new HtmlFindExpression(string.Format(CultureInfo.InvariantCulture, "TagIndex={0}:{1}", e.TagName, e.TagNameIndex));
        }

        static bool IsTagIndex(HtmlFindExpression expr)
        {
            return expr.FindClauses.Count == 1 && expr.FindClauses[0].SearchType == HtmlSearchType.TagIndex;
        }

        /// <summary>
        /// An XPath from the closest ancestor that has a name (or else an id):
        /// "//div[@name='x']/descendant::input[2]". Null when there is no such ancestor.
        /// </summary>
        static HtmlFindExpression BuildChainedExpressionUsingXPath(Element e)
        {
            Element neighbour = e.GetParent() as Element;
            while (neighbour != null && string.IsNullOrEmpty(neighbour.IdAttributeValue) && string.IsNullOrEmpty(neighbour.NameAttributeValue))
            {
                neighbour = neighbour.GetParent() as Element;
            }
            if (neighbour == null)
            {
                return null;
            }

            string key = string.IsNullOrEmpty(neighbour.NameAttributeValue) ? "id" : "name";
            int tagInstance = GetTagNameOccurrence(e, neighbour);
            if (tagInstance <= 0)
            {
                return null;
            }

            return new HtmlFindExpression(string.Format(CultureInfo.InvariantCulture, "XPath=//{0}[@{1}='{2}']/descendant::{3}[{4}]",
                neighbour.TagName, key, neighbour.GetAttributeValueOrEmpty(key), e.TagName, tagInstance));
        }

        /// <summary>
        /// The 1-based place of the element among the descendants of the ancestor that have its tag, in document
        /// order; 0 when it is not among them.
        /// </summary>
        static int GetTagNameOccurrence(Element e, Element ancestor)
        {
            int count = 0;
            Stack<ITargetElement> pending = new Stack<ITargetElement>();
            ITargetElement[] children = ancestor.GetChildren();
            for (int i = children.Length - 1; i >= 0; i--)
            {
                pending.Push(children[i]);
            }
            while (pending.Count > 0)
            {
                Element current = pending.Pop() as Element;
                if (current == null)
                {
                    continue;
                }
                if (current.TagName.Equals(e.TagName, StringComparison.OrdinalIgnoreCase))
                {
                    count++;
                    if (current == e)
                    {
                        return count;
                    }
                }
                children = current.GetChildren();
                for (int i = children.Length - 1; i >= 0; i--)
                {
                    pending.Push(children[i]);
                }
            }
            return 0;
        }

        /// <summary>
        /// Starts with the first two descriptors and adds one more after each failed uniqueness check. Returns null if
        /// even all of them together are not unique.
        /// </summary>
        HtmlFindExpression BuildFindExpressionWithCombinations(List<HtmlIdentificationDescriptor> availableList, Element e)
        {
            HtmlFindExpression expr = new HtmlFindExpression();
            AppendClause(availableList[0], e, expr);
            AppendClause(availableList[1], e, expr);
            int i = 1;
            while (!CheckForUniqueness(e, expr))
            {
                i++;
                if (i >= availableList.Count)
                {
                    return null;
                }
                AppendClause(availableList[i], e, expr);
            }
            return expr;
        }

        static void AppendClause(HtmlIdentificationDescriptor desc, Element e, HtmlFindExpression expr)
        {
            if (desc.SearchType == HtmlSearchType.Attribute)
            {
                expr.AddClause(desc.AttributeName + "=" + e.GetAttributeValueOrEmpty(desc.AttributeName));
            }
            else if (desc.SearchType == HtmlSearchType.ContentText)
            {
                expr.AddClause("TextContent=" + e.TextContent);
            }
        }

        /// <summary>
        /// Counts as unique when at most one element matches, and also when no Find object is available.
        /// </summary>
        static bool CheckForUniqueness(Element element, HtmlFindExpression expr)
        {
            Find findToUse = element.FindObjectUsed;
            if (findToUse == null && element.OwnerBrowser != null)
            {
                findToUse = element.OwnerBrowser.Find;
            }

            if (findToUse != null)
            {
                return findToUse.AllByExpression(expr).Count <= 1;
            }

            Utils.LogError(ComponentType.RecordingSurface, "CheckForUniqueness", "FindObjectUsed is null. Skipping uniqueness check!");
            return true;
        }

        static string TryGetFileNameFromPath(string path)
        {
            try
            {
                return System.IO.Path.GetFileName(path);
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Removes ctlN, turns every run of other characters into one underscore, capitalises the letter after it,
        /// and trims outer underscores. A result over 30 characters by more than 2 loses its middle (to the next
        /// underscore), replaced by "_". On any error the input is returned unchanged.
        /// </summary>
        static string NormalizeKey(string keyToNormalize)
        {
            try
            {
                string origKey = _regex.Replace(keyToNormalize, string.Empty);

                bool nextUpper = false;
                char lastChar = '\0';
                StringBuilder convertedKey = new StringBuilder();
                for (int i = 0; i < origKey.Length; i++)
                {
                    if (!char.IsLetterOrDigit(origKey[i]))
                    {
                        if (lastChar != '_')
                        {
                            convertedKey.Append('_');
                            lastChar = '_';
                        }
                        nextUpper = true;
                    }
                    else
                    {
                        convertedKey.Append(nextUpper ? char.ToUpper(origKey[i]) : origKey[i]);
                        nextUpper = false;
                        lastChar = origKey[i];
                    }
                }

                origKey = convertedKey.ToString().Trim(new char[] { '_' });
                if (origKey.Length > MAX_KEY_LENGTH)
                {
                    int diff = origKey.Length - MAX_KEY_LENGTH;
                    if (diff > 2)
                    {
                        int middle = origKey.Length / 2;
                        int start = middle - (diff / 2);
                        int end = origKey.IndexOf('_', start + diff);
                        if (end != -1)
                        {
                            origKey = origKey.Remove(start, end - start);
                        }
                        else
                        {
                            origKey = origKey.Remove(start, diff);
                        }
                        origKey = origKey.Insert(start, "_");
                    }
                }

                return origKey;
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.RecordingSurface, "NormalizeKey", ex.ToString());
                return keyToNormalize;
            }
        }
    }
}
