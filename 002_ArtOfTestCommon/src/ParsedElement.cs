using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Globalization;

namespace ArtOfTest.Common
{
	/// <summary>
	/// Used by the <see cref="HtmlParser"/> class.
	/// </summary>
	public sealed class ParsedElement
	{
		/// <summary>
		/// A value is either a whole quoted string or an unquoted run; quotes are stripped after
		/// matching.
		/// </summary>
		const string attributesPattern = "(?<name>.[^\"'=\\s]*)\\s*=\\s*(?<value>(\"[^\"]*\"|'[^']*')|([^\\s].*?)+)\\s*";
		/// <summary>
		/// The optional slash lets the same pattern read the name from both opening and closing
		/// tags.
		/// </summary>
		const string tagPattern = @"</?(?<tagname>\w+)(?<remainder>\s*[^>]*)>";
		static Regex tagNameParserRegEx = new Regex(tagPattern, RegexOptions.Compiled);
		static Regex attributesRegEx = new Regex(attributesPattern, RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);
		
		private ParsedElementType _type;
		private bool _isBeginTagParsed = false;
		private bool _isEndTagParsed = false;
		private bool _isSelfClosingParsed = false;
		private bool _isTagNameParsed = false;
		private object _tagRoot = null;
		private volatile bool _isAttributesParsed = false;
		private bool _isBeginTag;
		private bool _isEndTag;
		private bool _isSelfClosing;
		private string _content = string.Empty;
		private string _remainingString = string.Empty;
		private string _tagName = string.Empty;
		private NameValueCollection _attributes;
		private int _tagNameIndex = -1;
		private int _absoluteTagIndex = -1;

		/// <summary>
		/// Parses the element and determines if it is a beginning or ending tag,
		/// or if it is a self closing tag.  It also retrieves the attributes.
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
		/// The tag name and remainder are given here, so later TagName reads skip the regex.
		/// </summary>
		public ParsedElement(ParsedElementType elementType, string content, string tagName, string remainder)
			: this(elementType, content, false)
		{
			_tagName = tagName;
			_remainingString = remainder;
			_isTagNameParsed = true;
			ValidateIllegalFormats();
		}

		public object Tag
		{
			get
			{
				return _tagRoot;
			}
			set
			{
				_tagRoot = value;
			}
		}

		/// <summary>
		/// This assumes a closing tag that starts with "</" and ends with ">".  The 
		/// Container object will have to double check that the token is a pure end tag
		/// not </ TAG >.
		/// </summary>
		public bool IsBeginTag
		{
			get
			{
				if (!_isBeginTagParsed)
				{
					// A begin tag is any markup or orphaned closing tag that is not an end tag, so
					// self-closing tags also count as begin tags.
					if ((_type == ParsedElementType.Markup)
						|| (_type == ParsedElementType.OrphanedClosingTag))
					{
						// MalFormed shortcut.
						_isBeginTag = !IsEndTag;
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
		/// This assumes a closing tag that starts with "</> and ends with ">".  The 
		/// Container object will have to double check that the token is a pure end tag
		/// not </ TAG >.
		/// </summary>
		public bool IsEndTag
		{
			get
			{
				if (!_isEndTagParsed)
				{
					if ((_type == ParsedElementType.Markup) || 
						(_type == ParsedElementType.OrphanedClosingTag))
					{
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


		public bool IsSelfClosing
		{
			get
			{
				if (!_isSelfClosingParsed)
				{
					if ((_type == ParsedElementType.Markup) || 
						(_type == ParsedElementType.OrphanedClosingTag))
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

		public string TagName
		{
			get
			{
				if (!_isTagNameParsed)
				{
					ParseTagName();
				}
				return _tagName;
			}
		}

		public NameValueCollection Attributes
		{
			get
			{
				// The flag is volatile and is set only at the end of ParseAttributes, so readers
				// never see a partially filled collection; two threads may both enter, but the
				// lock serializes parsing.
				if (!_isAttributesParsed)
				{
					// Because thread safety is so important with this type of
					// thing we chose the most performing threadsafe 
					// construct.  
					lock(this)
					{
						ParseAttributes();
					}
				}
				return _attributes;
			}
		}

		public ParsedElementType ParsingType
		{
			get
			{
				return _type;
			}
		}

		/// <summary>
		/// The relative index of the tag name against the remainder of the element
		/// </summary>
		/// <seealso cref="AbsoluteTagIndex"/>
		public int TagNameIndex
		{
			get
			{
				return _tagNameIndex;
			}
		}

		/// <summary>
		/// The absolute index of the tag name in the string being parsed.
		/// </summary>
		public int AbsoluteTagIndex
		{
			get
			{
				return _absoluteTagIndex;
			}
		}

		public override string ToString()
		{
			return _content;
		}

		internal void ChangeTypeToOrphanedClosingTag()
		{
			_type = ParsedElementType.OrphanedClosingTag;
		}

		internal void SetTagIndices(int tagNameIndex, int absoluteTagIndex)
		{
			if (_type != ParsedElementType.Markup)
			{
				throw new InvalidOperationException("ParsedElement::SetTagIndices: Invalid to set these properties for non markup elements");
			}
			_tagNameIndex = tagNameIndex;
			_absoluteTagIndex = absoluteTagIndex;
		}

		private void ValidateIllegalFormats()
		{
			if (IsEndTag)
			{
				if (IsSelfClosing)
				{
					_type = ParsedElementType.MalFormed;
				}
				else
				{
					// Spaces removed, a pure end tag is "</", the name, and ">", so its length is
					// the name plus 3. Example: "</div>" is 6 = 3 + 3. Anything longer, such as
					// one with attributes, is marked MalFormed.
					if (_content.Replace(" ", "").Length != TagName.Length + 3)
					{
						_type = ParsedElementType.MalFormed;
					}
				}
			}
		}

		private void ParseTagName()
		{
			Match m = tagNameParserRegEx.Match(_content);
			if (m.Success)
			{
				// Names are lowercased with the invariant culture so comparisons do not depend on
				// the current locale.
				_tagName = m.Groups["tagname"].Value.ToLower(CultureInfo.InvariantCulture);
				_remainingString = m.Groups["remainder"].Value;
			}
			else
			{
				// With no match, the whole content stands in as the tag name and no attributes
				// remain to parse.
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
			string trimmedRemainder = _remainingString.Trim();
			// The trailing slash of a self-closing tag is stripped before the attributes are matched.
			if (IsSelfClosing)
			{
				trimmedRemainder = trimmedRemainder.TrimEnd(new[] {'/'});
			}
			if (_type == ParsedElementType.Markup)
			{
				MatchCollection mc = attributesRegEx.Matches(trimmedRemainder);
				foreach (Match m in mc)
				{
					string name = m.Groups["name"].Value.Trim();
					if (CanIgnoreAttribute(name))
					{
						continue;
					}
					string value = m.Groups["value"].Value.Trim(new[] { '\'', '"', ' ' });
					// The first value for a name wins; a duplicate with the same value is skipped
					// silently, and one with a different value is traced and dropped.
					if (_attributes.Get(name) != null && value.Equals(_attributes.Get(name), StringComparison.Ordinal))
					{
						continue; // Exact dup it is.
					}
					if (_attributes.Get(name) != null)
					{
						// unexpected behavior, dup found but values don't match!
						TraceInfo.Trace(
							string.Format("Multiple attributes '{0}' found on the same tag", name));
						continue;
					}
					_attributes.Add(name, value);
				}
			}
			// This is set for non-markup types too, so they return an empty collection without
			// parsing again.
			_isAttributesParsed = true;
		}

		private static bool CanIgnoreAttribute(string name)
		{
			// _moz-userdefined appears on some elements, ignore them!
			return name.Equals("_moz-userdefined", StringComparison.OrdinalIgnoreCase);
		}
	}
}
