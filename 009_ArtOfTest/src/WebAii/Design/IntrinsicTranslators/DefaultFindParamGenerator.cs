/*
 * Chooses how a recorded page element will be found again at playback, producing a FindParam and a
 * short readable name for it. BuildFindParam walks the descriptor list for the element's tag in
 * the current scheme. It builds candidates from attributes, text content or tag index, and asks
 * CheckForUniqueness to run each candidate against the page. If only a tag index is left, it falls
 * back to BuildFindParamWithCombinations and then to BuildChainedFindParamsUsingXPath.
 * GenerateFriendlyName builds the name from the element's own attributes and passes it through
 * NormalizeKey. The scheme is the one piece of state kept between calls, and it can be replaced
 * through Scheme.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators
{
    class DefaultFindParamGenerator : IFindParamGenerator
    {
        // If friendly names generated are too long, trim
        // to these (hard-coded for now)
        const int MAX_KEY_LENGTH = 30;
        /// <summary>
        /// Longest prefix of TextContent put into a content find; longer text is cut before it is
        /// trimmed.
        /// </summary>
        const int MAX_TEXTCONTENT_FIND = 20;
        const bool FRIENDLYNAME_CONTAINS_UNDERSCORE = true;
        /// <summary>
        /// Descriptor lists per tag name, plus the switches for uniqueness checking, attribute
        /// combinations and tag-name asserting; the constructor fills it with the default scheme.
        /// </summary>
        IdentificationOptionsScheme _scheme = null;
        /// <summary>
        /// Matches "ctl" followed by digits in any letter case; NormalizeKey deletes every match,
        /// so "ctl00_Login" becomes "_Login" before the key is reshaped. It is static, so every
        /// instance shares one compiled expression.
        /// </summary>
        static Regex _regex = new Regex("ctl[0-9]+", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        public DefaultFindParamGenerator()
        {
            // Until Scheme is replaced, every tag uses the default descriptor list.
            _scheme = CreateDefaultScheme();
        }

        /// <summary>
        /// Walks the scheme's descriptors in order. It stops at the first parameter that is unique,
        /// or at the first descriptor that gives a parameter when uniqueness checking is off. Failing that it tries
        /// attribute combinations and then an XPath from a nearby id or name. Object and embed tags
        /// always use tag index.
        /// </summary>
        public FindParam BuildFindParam(Element element, out string friendlyName)
        {
            // param is set only by descriptors that apply and is not reset between iterations, so
            // a descriptor that yields nothing leaves the earlier candidate in place for the stop
            // test below.
            FindParam param = null;
            friendlyName = string.Empty;

            // Collects, in scheme order, the attribute and content descriptors that produced a
            // candidate; the combination fallback uses them and needs at least two.
            List<IdentificationDescriptor> usedDescriptors = new List<IdentificationDescriptor>();

            if (IsBrowserPlugin(element) == false)
            {
                IdentificationDescriptorList list = null;

                // A tag without its own list uses the list stored under the scheme's default name;
                // with the default scheme that is the only entry, so every tag takes the else
                // branch.
                if (_scheme.IdentificationsPerTag.ContainsKey(element.TagName))
                {
                    list = _scheme.IdentificationsPerTag[element.TagName];
                }
                else
                {
                    list = _scheme.IdentificationsPerTag[IdentificationOptionsScheme.DefaultIdentificationName];
                }

                // Descriptor order is priority order; each pass may replace param with a new
                // candidate.
                foreach (IdentificationDescriptor idfd in list)
                {
                    // See if its value is empty. If everyone is empty, then
                    // we go back to tag index
                    switch (idfd.FindType)
                    {
                        case FindType.Attributes:
                            // The value attribute is skipped on input buttons; every other
                            // attribute and element pairing passes this test.
                            if (!idfd.AttributeName.Equals("Value", StringComparison.OrdinalIgnoreCase) ||
                                element.ElementType != ElementType.Input ||
                                element.InputElementType != InputElementType.Button)
                            {
                                // We dont want to use javascript functions as a href value
                                if (!idfd.AttributeName.Equals("href", StringComparison.OrdinalIgnoreCase) ||
                                    !element.GetAttributeValueOrEmpty("href").StartsWith("javascript", StringComparison.OrdinalIgnoreCase))
                                {
                                    // A blank or whitespace-only attribute value gives no
                                    // candidate.
                                    if (!string.IsNullOrEmpty(element.GetAttributeValueOrEmpty(idfd.AttributeName).Trim()))
                                    {
                                        param = BuildFindParamAttributesOnly(idfd, element);
                                        usedDescriptors.Add(idfd);
                                    }
                                }
                            }
                            break;
                        case FindType.Content:
                            // For now, we dont care which content type to use.. Inner content is default
                            // In the future this kind of rule could be parameterized
                            // We only want do assign this rule if the tag has content
                            if (element.ElementType != ElementType.TextBox && !string.IsNullOrEmpty(element.TextContent))
                            {
                                param = new FindParam();
                                param.ContentType = FindContentType.TextContent;
                                string textContentString = element.TextContent;
                                // Example: the text "Click here to continue now" (26 characters)
                                // is cut to "Click here to contin" and stored as "p:Click here to
                                // contin".
                                if (textContentString.Length > MAX_TEXTCONTENT_FIND)
                                {
                                    textContentString = textContentString.Substring(0, MAX_TEXTCONTENT_FIND);
                                }

                                // Trimming comes after the cut, so a space at the cut point is
                                // dropped too.
                                param.ContentValue = "p:" + textContentString.Trim();
                                param.Type = FindType.Content;
                                usedDescriptors.Add(idfd);
                            }
                            break;
                        case FindType.TagIndex:
                            // When uniqueness checking is on, a tag index never passes the stop
                            // test, so the loop goes on past it; it remains the result only if no
                            // later descriptor replaces it.
                            param = new FindParam(element.TagName, element.TagNameIndex);
                            break;
                    }

                    // Stop rule: with uniqueness checking off, the first candidate wins, tag index
                    // included. With it on, only a non-tag-index candidate that CheckForUniqueness
                    // accepts ends the loop.
                    if ((_scheme.CheckFindParamUniqueness == false && param != null) || (param != null && param.Type != FindType.TagIndex && CheckForUniqueness(element, param)))
                    {
                        break;
                    }
                }

                // Reached with a tag index when no single descriptor was unique. If combinations
                // are enabled and two or more descriptors were used, their attributes are merged
                // one at a time until the set is unique.
                if (param.Type == ArtOfTest.WebAii.ObjectModel.FindType.TagIndex && _scheme.TryAttributeCombinations && usedDescriptors.Count >= 2)
                {
                    // No match using default technique above
                    // Try combination of usedDescriptors list
                    FindParam newParam = BuildFindParamWithCombinations(usedDescriptors, element);
                    if (newParam != null)
                    {
                        param = newParam;
                    }
                }

                // Still a tag index: try an XPath anchored on the nearest element that has an id
                // or name; a null result keeps the tag index.
                if (param.Type == FindType.TagIndex)
                {
                    FindParam newParam = BuildChainedFindParamsUsingXPath(element);
                    if (newParam != null)
                    {
                        param = newParam;
                    }

                }

                // Adds the tag name as an extra requirement on whichever param won.
                if(_scheme.AlwaysAssertTagName)
                {
                    param.TagName = element.TagName;
                }
            }
            else
            {
                // Object and embed elements skip the descriptor walk, the combinations, the XPath
                // and the tag-name assertion, and always get a plain tag-index param.
                param = new FindParam(element.TagName, element.TagNameIndex);
            }


            // The friendly name is built from the element, not from the chosen param.
            friendlyName = GenerateFriendlyName(param, element);
            return param;
        }

        bool IsBrowserPlugin(Element e)
        {
            // The comparison ignores case, so "OBJECT" and "Embed" count as well.
            if (e.TagName.Equals("object", StringComparison.OrdinalIgnoreCase)
                || e.TagName.Equals("embed", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Build an XPath find param relative to the closest neighbour that has an id or name.
        /// </summary>
        /// <param name="e">The element to locate.</param>
        /// <returns>The XPath find param, or null if none could be built.</returns>
        FindParam BuildChainedFindParamsUsingXPath(Element e)
        {
            FindParam param = null;

            //
            // XPath looks like this if the closest neighbor
            // has a name
            // "//div[@name='x']/descendant::input[1]";
            //
            // XPath looks like this if the closest neighbor has an Id
            // "//div[@id='id']/descendant::input[2]";
            StringBuilder xPath = new StringBuilder();
            // With no such neighbour the result is null, and the caller keeps its tag-index param.
            Element neighbour = e.GetClosestNeighbourWithIdOrName();
            if (neighbour != null)
            {
                // A non-empty name attribute is preferred over id. Example: a div named "x" and a
                // tag occurrence of 2 for an input give "//div[@name='x']/descendant::input[2]".
                string key = string.IsNullOrEmpty(neighbour.NameAttributeValue) ? "id" : "name";

                if (neighbour != null)
                {
                    xPath.Append(string.Format("//{0}[@{1}='{2}']/", neighbour.TagName, key, neighbour.GetAttributeValueOrEmpty(key)));

                    // An occurrence of zero or less gives no XPath, and null is returned.
                    int tagInstance = Identification.GetTagNameOccurrence(e, neighbour);
                    if (tagInstance > 0)
                    {
                        xPath.Append(string.Format("descendant::{0}[{1}]", e.TagName, tagInstance));
                        param = new FindParam(FindType.XPath, xPath.ToString(), new string[0]);
                    }
                }
            }

            return param;
        }

        /// <summary>
        /// Precondition: availableList has at least two entries, which BuildFindParam checks first.
        /// Example: if name, href and content were used, name+href is tested first, then
        /// name+href+content; if that still matches more than one element, null is returned.
        /// </summary>
        FindParam BuildFindParamWithCombinations(List<IdentificationDescriptor> availableList, Element e)
        {
            FindParam param = new FindParam();
            param.Type = FindType.Attributes;

            AppendAttribute(availableList[0], e, ref param);
            AppendAttribute(availableList[1], e, ref param);
            // i indexes the last descriptor appended; the first pass tests entries 0 and 1
            // together.
            int i = 1;
            bool succeeded = false;
            // Try all available attributes
            while (true)
            {
                if (CheckForUniqueness(e, param))
                {
                    // found it
                    succeeded = true;
                    break;
                }

                i++;
                if(i >= availableList.Count)
                {
                    // no more
                    break;
                }

                AppendAttribute(availableList[i], e, ref param);
            }

            if (succeeded)
            {
                return param;
            }

            // No match !
            return null;
        }

        /// <summary>
        /// Called only with attribute descriptors, so the result is an attributes find holding that
        /// one attribute.
        /// </summary>
        FindParam BuildFindParamAttributesOnly(IdentificationDescriptor desc, Element e)
        {
            FindParam param = new FindParam();

            AppendAttribute(desc, e, ref param);
            param.Type = FindType.Attributes;

            return param;
        }

        /// <summary>
        /// An attribute descriptor adds the element's attribute object to the list. A content
        /// descriptor turns the whole param into a content find on the full TextContent, without
        /// the 20-character cut or "p:" prefix that BuildFindParam uses. Other find types add
        /// nothing.
        /// </summary>
        void AppendAttribute(IdentificationDescriptor desc, Element e, ref FindParam param)
        {
            if (desc.FindType == FindType.Attributes)
            {
                iAttribute attribute = e.GetAttribute(desc.AttributeName);
                param.Attributes.Add(attribute);
            }
            else if (desc.FindType == FindType.Content)
            {
                param.Type = FindType.Content;
                param.ContentType = FindContentType.TextContent;
                param.ContentValue = e.TextContent;
            }
        }

        /// <summary>
        /// Returns false only when the finder matches more than one element; zero or one match
        /// counts as unique. The element's own Find object is tried first, then its browser's. With
        /// neither, an error is logged and true is returned, so the candidate is accepted.
        /// </summary>
        bool CheckForUniqueness(Element element, FindParam param)
        {
            // Check uniqueness
            // 1. Find object used
            Find findToUse = element.FindObjectUsed;
            if (findToUse == null)
                if (element.OwnerBrowser != null)
                    findToUse = element.OwnerBrowser.Find;

            if (findToUse != null)
            {
                List<Element> matches = findToUse.AllByParam(param);
                if (matches.Count > 1)
                {
                    // Not unique!
                    return false;
                }
            }
            else
            {
                Utils.LogError(ComponentType.RecordingSurface, "CheckForUniqueness", "FindObjectUsed is null. Skipping uniqueness check!");
            }

            return true;
        }

        /// <summary>
        /// A new scheme changes descriptor order and fallbacks for later BuildFindParam calls.
        /// </summary>
        public IdentificationOptionsScheme Scheme
        {
            get { return _scheme; }
            set { _scheme = value; }
        }

        /// <summary>
        /// Builds the tag name and '_', then the input type and '_' for input elements, then the
        /// first non-empty of: id, name, alt, uniquename, title, the file name in src, text
        /// content, the file name in href, else the tag index. Example: an a tag whose only usable
        /// value is href "/docs/help.html" gives "a_help.html", which is normalized to
        /// "a_Help_Html".
        /// </summary>
        string GenerateFriendlyName(FindParam param, Element e)
        {
            string outKey;
            StringBuilder buff = new StringBuilder();

            buff.Append(e.TagName);
            buff.Append("_");

            if (e.ElementType == ElementType.Input)
            {
                buff.Append(e.InputElementType.ToString());
                buff.Append("_");
            }

            if (string.IsNullOrEmpty((outKey = e.IdAttributeValue)) == false)
            {
                buff.Append(outKey);
                return NormalizeKey(buff.ToString());
            }
            if (string.IsNullOrEmpty((outKey = e.NameAttributeValue)) == false)
            {
                buff.Append(outKey);
                return NormalizeKey(buff.ToString());
            }
            else
            {
                if (string.IsNullOrEmpty((outKey = e.GetAttributeValueOrEmpty("alt"))) == false)
                {
                    buff.Append(outKey);
                    return NormalizeKey(buff.ToString());
                }
                else if (string.IsNullOrEmpty((outKey = e.GetAttributeValueOrEmpty("uniquename"))) == false)
                {
                    buff.Append(outKey);
                    return NormalizeKey(buff.ToString());
                }
                else if (string.IsNullOrEmpty((outKey = e.GetAttributeValueOrEmpty("title"))) == false)
                {
                    buff.Append(outKey);
                    return NormalizeKey(buff.ToString());
                }
                else if (string.IsNullOrEmpty((outKey = TryGetFileNameFromPath(e.GetAttributeValueOrEmpty("src")))) == false)
                {
                    buff.Append(outKey);
                    return NormalizeKey(buff.ToString());
                }
                else if (string.IsNullOrEmpty((outKey = e.TextContent)) == false)
                {
                    buff.Append(e.TextContent);
                    return NormalizeKey(buff.ToString());
                }
                else if (string.IsNullOrEmpty((outKey = TryGetFileNameFromPath(e.GetAttributeValueOrEmpty("href")))) == false)
                {
                    buff.Append(outKey);
                    return NormalizeKey(buff.ToString());
                }
                else
                {

                    buff.Append(e.TagNameIndex.ToString());
                    return NormalizeKey(buff.ToString());
                }
            }
        }

        /// <summary>
        /// Any exception from Path.GetFileName becomes an empty string, so GenerateFriendlyName
        /// moves on to its next candidate.
        /// </summary>
        string TryGetFileNameFromPath(string path)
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
        /// Strips ctl-digit runs and collapses each run of non-alphanumeric characters into one
        /// '_'. It capitalizes the character after that '_', trims '_' from both ends, and shortens
        /// the key from the middle. On any exception it logs the error and returns the input
        /// unchanged.
        /// </summary>
        static string NormalizeKey(string keyToNormalize)
        {
            try
            {
                // Remove any ASP.Net cltX as those will get
                // mangled
                string origKey = _regex.Replace(keyToNormalize, string.Empty);
                
                // Remove spaces
                bool nextUpper = false;
                char lastChar = '\0';
                StringBuilder convertedKey = new StringBuilder();
                for (int i = 0; i < origKey.Length; i++)
                {
                    // Example: in "a_help.html", both '_' and '.' become a single '_', and the
                    // next letters become upper case, which gives "a_Help_Html".
                    if (char.IsLetterOrDigit(origKey[i]) == false)
                    {
                        // lastChar is '_' only when the previous appended character was a
                        // separator, so runs such as "$ " or "__" give one '_'.
                        if(lastChar != '_')
                        {
                            convertedKey.Append('_');
                            lastChar = '_';
                        }
                        nextUpper = true;
                    }
                    else
                    {
                        if (nextUpper)
                        {
                            convertedKey.Append(char.ToUpper(origKey[i]));
                            nextUpper = false;
                        }
                        else
                        {
                            convertedKey.Append(origKey[i]);
                        }
                        lastChar = origKey[i];
                    }
                }

                
                // Cut it down if it's too big
                origKey = convertedKey.ToString().Trim(new char[] { '_' });
                // Example: a 40-character key gives diff 10, middle 20 and start 15, and the '_'
                // search begins at 25. If a '_' is found at 28, characters 15 to 27 are removed
                // and a '_' is inserted at 15, leaving 28 characters. Keys 1 or 2 characters over
                // the limit are returned unshortened.
                if (origKey.Length > MAX_KEY_LENGTH)
                {
                    int diff = origKey.Length - MAX_KEY_LENGTH;
                    if (diff > 2)
                    {
                        int middle = origKey.Length / 2;
                        int start = middle - (diff / 2);
                        int end = origKey.IndexOf('_', start + diff);
                        if (end != -1 && end < origKey.Length)
                        {
                            origKey = origKey.Remove(start, end - start);
                        }
                        else
                        {
                            // With no '_' from start + diff onward, exactly diff characters are
                            // removed at start before the '_' is inserted.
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

        /// <summary>
        /// Holds a single list under the default name, so BuildFindParam uses that list for every
        /// tag.
        /// </summary>
        public static IdentificationOptionsScheme CreateDefaultScheme()
        {
            IdentificationOptionsScheme s = new IdentificationOptionsScheme("Default");
            IdentificationDescriptorList list = CreateDefaultIdentificationDescriptorList();
            s.IdentificationsPerTag.Add(IdentificationOptionsScheme.DefaultIdentificationName, list);

            return s;
        }

        /// <summary>
        /// Priority order: the id, name, src, href, value and alt attributes, then text content,
        /// then tag index as the last resort.
        /// </summary>
        public static IdentificationDescriptorList CreateDefaultIdentificationDescriptorList()
        {
            // Our default options
            return new IdentificationDescriptorList()
            {
                new IdentificationDescriptor("id", false),
                new IdentificationDescriptor("name", false),
                new IdentificationDescriptor("src", false),
                new IdentificationDescriptor("href", false),
                new IdentificationDescriptor("value", false),
                new IdentificationDescriptor("alt", false),
                new IdentificationDescriptor(FindType.Content, true, "Text Content [Locked]"),
                new IdentificationDescriptor(FindType.TagIndex, true, "Tag Index [Locked]")
            };
        }
    }
}
