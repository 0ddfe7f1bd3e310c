using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Globalization;

namespace ArtOfTest.Common
{
    /// <summary>
    /// Defines a raw parsed element.
    /// </summary>
    public sealed class ParsedElement
    {
        /// <summary>
        /// A value is a double-quoted string, a single-quoted string, or unquoted text running to
        /// the next spaced token; the name may not contain quotes, '=' or whitespace.
        /// </summary>
        private const string attributesPattern = @"(?<name>.[^""'=\s]*)\s*=\s*(?<value>(""[^""]*""|'[^']*')|([^\s].*?)+)\s*";
        /// <summary>
        /// The tagname group takes the word after "&lt;" or "&lt;/"; the remainder group takes
        /// everything up to the first "&gt;", including any attributes and a trailing "/".
        /// </summary>
        private const string tagPattern = @"</?(?<tagname>\w+)(?<remainder>\s*[^>]*)>";

        static Regex tagNameParserRegEx = new Regex(tagPattern , RegexOptions.Compiled);
        static Regex attributesRegEx =
            new Regex(attributesPattern
                , RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);

        private bool _isBeginTagParsed;
        private bool _isEndTagParsed;
        private bool _isSelfClosingParsed;
        private bool _isTagNameParsed;
        /// <summary>
        /// Volatile so that a reader on another thread sees the flag only after the attributes have
        /// been filled in.
        /// </summary>
        private volatile bool _isAttributesParsed;

        private bool _isBeginTag;
        private bool _isEndTag;
        private bool _isSelfClosing;
        private NameValueCollection _attributes;

        private string _content = string.Empty;
        private string _remainingString = string.Empty;
        private string _tagName = string.Empty;

        private ParsedElementType _type;
        /// <summary>
        /// Both indices stay -1 until SetTagIndices is called, which is allowed only for markup.
        /// </summary>
        private int _tagNameIndex = -1;
        private int _absoluteTagIndex = -1;

        /// <summary>
        /// These are the double-quote and single-quote characters used to strip attribute values.
        /// </summary>
        private char DoubleQuote = '\x22';
        private char SingleQuote = '\x27';

        /// <summary>
        /// Takes a raw string and creates a raw element.
        /// </summary>
        public ParsedElement(ParsedElementType elementType, string content, bool validateIllegal)
        {
            _type = elementType;
            _content = content;
            _attributes = new NameValueCollection();

            if (validateIllegal)
            {
                ValidateIllegalFormats();
            }
        }

        /// <summary>
        /// Takes a raw string and creates a raw element.
        /// </summary>
        public ParsedElement(ParsedElementType elementType, string content, string tagName, string remainder)
            :this(elementType, content, false)
        {
            _tagName = tagName;
            _remainingString = remainder;
            _isTagNameParsed = true;
            ValidateIllegalFormats();
        }

        /// <summary>
        /// Gets/Sets the original parsed element.
        /// </summary>
        public object Tag
        {
            get;
            set;
        }

        /// <summary>
        /// Gets boolean value indicating if this element is a BeginTag element.
        /// </summary>
        public bool IsBeginTag
        {
            get
            {
                if (!_isBeginTagParsed)
                {
                    // Orphaned closing tags still answer tag-shape queries from their content, so
                    // they report as end tags, not begin tags.
                    if (_type == ParsedElementType.Markup || _type == ParsedElementType.OrphanedClosingTag)
                    {
                        // Any markup that is not an end tag counts as a begin tag, including
                        // self-closing tags; callers check IsSelfClosing first.
                        _isBeginTag = !this.IsEndTag;
                    }
                    else
                    {
                        _isBeginTag = false;
                    }

                    _isBeginTagParsed = true;
                }

                return _isBeginTag;
            }
        }

        /// <summary>
        /// Gets boolean value indicating if this element is an EndTag element.
        /// </summary>
        public bool IsEndTag
        {
            get
            {
                if (!_isEndTagParsed)
                {
                    if (_type == ParsedElementType.Markup || _type == ParsedElementType.OrphanedClosingTag)
                    {
                        // Decided from the raw content and cached on first use; a later change of
                        // type does not refresh the cached value.
                        _isEndTag = _content.StartsWith("</");
                    }
                    else
                    {
                        _isEndTag = false;
                    }

                    _isEndTagParsed = true;
                }

                return _isEndTag;
            }
        }

        /// <summary>
        /// Gets a boolena value indicating if this element is a SelfClosingElement.
        /// </summary>
        public bool IsSelfClosing
        {
            get
            {
                if (!_isSelfClosingParsed)
                {
                    if (_type == ParsedElementType.Markup || _type == ParsedElementType.OrphanedClosingTag)
                    {
                        _isSelfClosing = _content.EndsWith("/>");
                    }
                    else
                    {
                        _isSelfClosing = false;
                    }

                    _isSelfClosingParsed = true;
                }

                return _isSelfClosing;
            }
        }

        /// <summary>
        /// Gets the TagName associated with this element. The tag name is only accurate for Begin/End tags.
        /// </summary>
        public string TagName
        {
            get
            {
                // Parsed lazily; a tag name set in the constructor is used as given, without
                // lower-casing.
                if (!_isTagNameParsed)
                {
                    ParseTagName();
                }

                return _tagName;
            }

        }

        /// <summary>
        /// Gets the remaining atributes associated with this element.
        /// </summary>
        public NameValueCollection Attributes
        {
            get
            {
                // The flag is checked outside the lock, so two threads may both parse;
                // ParseAttributes keeps only the first value for each name, which makes a repeated
                // parse add nothing new.
                if (!_isAttributesParsed)
                {
                    lock (this)
                    {
                        ParseAttributes();
                    }
                }

                return _attributes;
            }
        }

        /// <summary>
        /// Gets a value indicated the type of element.
        /// </summary>
        public ParsedElementType ParsingType
        {
            get
            {
                return _type;
            }
        }

        /// <summary>
        /// Gets the index of the tag name excluding "/" for endtags.
        /// </summary>
        public int TagNameIndex
        {
            get
            {
                return _tagNameIndex;
            }
        }

        /// <summary>
        /// Gets the index of the total tag not including the ending ">".
        /// </summary>
        public int AbsoluteTagIndex
        {
            get
            {
                return _absoluteTagIndex;
            }
        }

        /// <summary>
        /// Overriden to bring back the content of this element.
        /// </summary>
        public override string ToString()
        {
            return _content;
        }

        /// <summary>
        /// Only the type changes; tag-shape values already cached keep their earlier results.
        /// </summary>
        internal void ChangeTypeToOrphanedClosingTag()
        {
            _type = ParsedElementType.OrphanedClosingTag;
        }

        internal void SetTagIndices(int tagNameIndex, int absoluteTagIndex)
        {
            // Only markup has tag positions; any other type makes this throw.
            if (_type != ParsedElementType.Markup)
            {
                throw new InvalidOperationException("ParsedElement::SetTagIndices: Invalid to set these properties for non markup elements");
            }

            _tagNameIndex = tagNameIndex;
            _absoluteTagIndex = absoluteTagIndex;
        }

        #region Private Methods Region

        /// <summary>
        /// Validates and modifies the initial type of this element for any incorrect format.
        /// </summary>
        private void ValidateIllegalFormats()
        {
            // Validate the endtags
            if (IsEndTag)
            {
                // End tags cannot end with "/". They mean do <tag attr= "" />
                if (IsSelfClosing)
                {
                    _type = ParsedElementType.MalFormed;
                    return;
                }

                // With spaces removed, a valid end tag is "</" + name + ">", so "</div>" has
                // length 6 = 3 + 3; anything else, such as attributes on an end tag, marks it
                // malformed.
                if ((_content.Replace(" ", "").Length) != (TagName.Length + 3))
                {
                    // </ + > = 3 non whitespace characters, this means it has a white space
                    // which is an illegal format
                    _type = ParsedElementType.MalFormed;
                    return;
                }
            }
        }

        private void ParseTagName()
        {
            // use regex to get components
            Match m = tagNameParserRegEx.Match(_content);

            if (m.Success)
            {
                // Lower-cased with the invariant culture, so lookups by tag name do not depend on
                // the locale.
                _tagName = m.Groups["tagname"].Value.ToLower(CultureInfo.InvariantCulture);
                _remainingString = m.Groups["remainder"].Value;
            }
            else
            {
                // On no match the whole content becomes the tag name, for example for text or
                // comment content.
                _tagName = _content;
                _remainingString = string.Empty;
            }

            _isTagNameParsed = true;
        }

        private void ParseAttributes()
        {
            if (!_isTagNameParsed)
            {
                ParseTagName();
            }

            string remainder = _remainingString.Trim();

            // The trailing "/" of a self-closing tag is stripped before the attributes are matched.
            if (IsSelfClosing)
            {
                remainder = remainder.TrimEnd('/');
            }

            // Parse all attributes
            if (_type == ParsedElementType.Markup)
            {

                MatchCollection mc = attributesRegEx.Matches(remainder);
                foreach (Match att in mc)
                {
                    string name = att.Groups["name"].Value.Trim();

                    // We should check to see if we are ignoring this attribute
                    if (CanIgnoreAttribute(name))
                    {
                        continue;
                    }

                    string value = att.Groups["value"].Value.Trim();

                    // If the string value has the same start and end quotes remove them.
                    // else, it could the end of the attributes as in "<A href=foo>Hi</A>" has value "foo>"
                    // The first ">" should be the endof tag


                    int size = value.Length;
                    // Quotes are stripped only when the value both starts and ends with the same
                    // quote character; for example "'a'" gives a and "'a\"" does not.
                    if (size > 1 &&
                        ((value[0] == SingleQuote || value[0] == DoubleQuote) && value[0] == value[size - 1]))
                    {
                        // Do not ower include quotes in values
                        value = value.Substring(1, size - 2).Trim();
                    }
                    else
                    {
                        // These are likely attributes not closed with anythingor malformed due to lack of spaces
                        // ex: href =value or href="value"test='test'
                        // Remove any white space and single or double quotes which is technically illegal in html anyway.
                        value = att.Groups["value"].Value.Trim(SingleQuote, DoubleQuote, ' ');
                    }


                    // Only the first value of a name is kept; a later identical value is skipped
                    // silently, and a different one is only reported as a warning.
                    if (_attributes.Get(name) == null
                        || !value.Equals(_attributes.Get(name), StringComparison.Ordinal))
                    {

                        // There was a known issue where id's with URLS embedded as "'"url%22..."
                        // results in improper parsing and a closing quote being detected in the middle
                        // of the id. With a combination of double quotes and single quotes it is 
                        // possible a value will match the regular expression and create partial details.
                        // This is the only attribute where there may be duplicates and we just ignore id's.
                        // This is harder to fix with our regex parser. If we cant find another value combination
                        // where the "wrong" started quote is arbitrarily selected, we should simply just ignore
                        // containing "double quote"'s within id formats. Reference #1406 for more details.
                        // Until then, we should just whine till there is a better way to parse attributes.
                        // We should notify the user that duplicate attributes were found, try their best guess,
                        // but warn of faulty results.
                        if (_attributes.Get(name) != null)
                        {
                            TraceInfo.Warning.WriteLine("Multiple attributes '{0}' found on the same tag", name);
                        }
                        else
                        {
                            _attributes.Add(name, value);
                        }
                    }
                }
            }

            _isAttributesParsed = true;
        }


        /// <summary>
        /// Names are compared ignoring case; only this one name is ignored.
        /// </summary>
        private static bool CanIgnoreAttribute(string name)
        {
            // ignore UID
            return (name.Equals("_moz-userdefined", StringComparison.OrdinalIgnoreCase));
        }

        #endregion
    }
}
