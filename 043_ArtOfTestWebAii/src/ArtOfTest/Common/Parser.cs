using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace ArtOfTest.Common
{
	/// <summary>Parser is used to parse text by breaking it down into
	/// ParsedElements (tags & text).</summary>
	internal sealed class Parser 
	{
        #region Fields

	    internal Dictionary<string, Hashtable> EndTagsMap
	    {
	        get { return _endTagsMap; }
	    }

	    private const char LessThan = '<';
	    private const char Bang = '!';
	    private const char QuestionMark = '?';

	    private string _text = string.Empty;
	    private List<ParsedElement> _initialParsedString = new List<ParsedElement>();

        #endregion // Fields

        #region Constuctors

        public Parser()
        {            
        }        

        public Parser(string text, bool trimWhiteSpace)
        {
	        _text = text;
	        this._textLength = _text.Length;
	        _trimWhiteSpace = trimWhiteSpace;
	        Parse();                     
		}

        #endregion // Constructors

        #region Properties

		public ParsedElement[] ParsedElements
		{
			get
			{
				return _initialParsedString.ToArray();
			}
		}

	    public bool TrimWhiteSpace
	    {
	        get
	        {
	            return _trimWhiteSpace;
		    }
	        set
	        {
		        _trimWhiteSpace = value;
	        }
	    }

        public bool SupportCommentRegions
        {
            get { return _supportCommentRegions; }
            set { _supportCommentRegions = value; }
        }    

        #endregion // Properties

        #region Methods

	    /// <summary>
	    /// Parse text
	    /// </summary>
	    /// <param name="text"></param>
	    /// <returns>Parsed elements</returns>
	    public ParsedElement[] Parse(string text)
	    {
		    lock (_parserLock)
		    {
			    _text = text;
			    _textLength = _text.Length;

			    Parse();

			    return ParsedElements;
		    }
	    }

	    private void Parse()
	    {
	        int length = -1; // length of last match
	        int indexOfTag = -1; // start position of markup/tag
	        string tagContent = string.Empty; // raw match of tag content
	        string tagName = string.Empty; // tag name
	        string tagRemainder = string.Empty; // part of the tag with the attributes

	        // current location on the text parser state - reset because i have an instance parser. 
	        _currentPosition = 0;
	        // Counters restart per parse, so the first begin tag gets absolute index 0 and the
	        // first tag of each name gets per-name index 0.
	        _absoluteTagIndexCounter = -1;
	        _tagNameIndices.Clear();
	        _initialParsedString.Clear();
	        _endTagsMap.Clear();

	        // Each pass either consumes a tag, hands the gap to ParseBetweenTags, or when no tag
	        // remains consumes the rest of the text as text, so the loop always advances.
	        while (_currentPosition < _textLength)
	        {
	            // Trim whitespace if needed
	            SkipWhiteSpace();
                indexOfTag = GetNextTag(_currentPosition, out length, out tagContent, out tagName, out tagRemainder);
	            if (indexOfTag != -1)
	            {
	                if (indexOfTag != _currentPosition)
	                {
	                    ParseBetweenTags(indexOfTag);
                        // ParseBetweenTags can run past indexOfTag when a comment or doctype match
                        // swallows the tag that GetNextTag found; the scan then restarts from the
                        // new position instead of emitting that tag again.
                        if (_currentPosition > indexOfTag)
	                    {
                            continue;
	                    }
	                    _currentPosition = indexOfTag;
	                }
	                // Tag names are lowercased with the invariant culture so that the index
	                // counters and the end tag map key "DIV" and "div" the same way.
	                ParsedElement parsedElement = new ParsedElement(ParsedElementType.Markup, tagContent, tagName.ToLower(CultureInfo.InvariantCulture), tagRemainder);

	                if (parsedElement.ParsingType == ParsedElementType.Markup)
	                {
	                    UpdateIndexes(ref parsedElement);
	                }
                    _initialParsedString.Add(parsedElement);

                    // find out if open / end
	                if (!parsedElement.IsBeginTag || parsedElement.IsSelfClosing)
	                {
                        _currentPosition += length;                        
                    }
                    else if (parsedElement.TagName.Equals("script", StringComparison.OrdinalIgnoreCase))
                    {
                        // Script bodies can hold '<' characters that look like tags, so the whole
                        // body up to </script> is emitted as one text element and parsing resumes
                        // at the end tag, which is then parsed as an ordinary tag.
                        Match tagMatch = scriptTagRegEx.Match(_text, _currentPosition);
                        if (tagMatch.Success)
                        {
                            _initialParsedString.Add(AddLiteralText(tagMatch.Groups["code"].Value));
                            _currentPosition = tagMatch.Groups["endTag"].Index;
                        }
                        else
                        {
                            _currentPosition += length;
                        }
                    }
                    else if (parsedElement.TagName.Equals("style", StringComparison.OrdinalIgnoreCase))
                    {
                        Match tagMatch = styleTagRegEx.Match(_text, _currentPosition);
                        if (tagMatch.Success)
                        {
                            _initialParsedString.Add(AddLiteralText(tagMatch.Groups["TextOrCss"].Value));
                            _currentPosition = tagMatch.Groups["endTag"].Index;
                        }
                        else
                        {
                            _currentPosition += length;
                        }
                    }
                    else if (parsedElement.TagName.Equals("iframe", StringComparison.OrdinalIgnoreCase))
                    {
                        // Unlike the other raw-content cases, this match starts after the open
                        // tag, because the pattern has no <iframe> prefix; the content up to
                        // </iframe> becomes one text element.
                        Match tagMatch = s_iframeTagRegEx.Match(_text, _currentPosition + length);
                        if (tagMatch.Success)
                        {
                            _initialParsedString.Add(AddLiteralText(tagMatch.Groups["noframes"].Value));

                            _currentPosition = tagMatch.Groups["endTag"].Index;
                        }
                        else
                        {
                            _currentPosition += length;
                        }
                    }
                    else if (parsedElement.TagName.Equals("xml", StringComparison.OrdinalIgnoreCase))
                    {
                        Match tagMatch = s_xmlDataIslandRegEx.Match(_text, _currentPosition);
                        if (tagMatch.Success)
                        {
                            _initialParsedString.Add(AddLiteralText(tagMatch.Groups["startTag"].Value));

                            _currentPosition = tagMatch.Groups["endTag"].Index;
                        }
                        else
                        {
                            _currentPosition += length;
                        }
                    }
                    else if (parsedElement.TagName.Equals("noscript", StringComparison.OrdinalIgnoreCase))
                    {
                        // Noscript and template content is skipped entirely: no element is emitted
                        // for it, only the end tag is parsed next.
                        Match tagMatch = noscriptTagRegEx.Match(_text, _currentPosition);
                        if (tagMatch.Success)
                        {
                            _currentPosition = tagMatch.Groups["endTag"].Index;
                        }
                        else
                        {
                            _currentPosition += length;
                        }
                    }
                    else if (parsedElement.TagName.Equals("template", StringComparison.OrdinalIgnoreCase))
                    {
                        Match tagMatch = templateTagRegEx.Match(_text, _currentPosition);
                        if (tagMatch.Success)
                        {
                            _currentPosition = tagMatch.Groups["endTag"].Index;
                        }
                        else
                        {
                            _currentPosition += length;
                        }
                    }
                    else
                    {
                        _currentPosition += length;
                    }

                }
                else
                {
	                // No tag remains, so everything left, including comments and doctypes, is
	                // split up to the end of the text.
	                ParseBetweenTags(_textLength);
				}
			}
		}

	    /// <summary>
	    /// Are between start/ending positions for text and doctype/comment loop
	    /// </summary>
	    /// <param name="endPosition">where to end the parse</param>
	    private void ParseBetweenTags(int endPosition)
	    {	        
	        // hold the last known border text position
	        int textStart = _currentPosition;
            // flag to validate if a doctype/comment was found (long enough)
	        int length = -1;  

            // loop while not get tag
	        while (_currentPosition < endPosition)
	        {
	            //check for doctype and comment matches	
	            ParsedElement currentElement = MatchDocTypeAndComment(_currentPosition, out length);
	            // A length of -1 means no doctype or comment starts here, so the scan moves on one
	            // character at a time.
	            if (length != -1)
	            {
                    // beginning position until current postion is text
	                if (_currentPosition != textStart)
	                {
	                    // Since its 'between text' its always valid
	                    // even if its a tag with no begin tag.
	                    _initialParsedString.Add(AddLiteralText(_text.Substring(textStart, _currentPosition - textStart)));

	                    // update textstart location
	                    textStart = _currentPosition;
	                }

	                // add doctype to list
	                _initialParsedString.Add(currentElement);
	                if (currentElement.ParsingType == ParsedElementType.Markup)
	                {
	                    UpdateIndexes(ref currentElement);
	                }

	                // update current position
	                _currentPosition += length;
	                SkipWhiteSpace();

	                // update startTag position to current position
	                textStart = _currentPosition;
	            }
                else
                {
					// advance position by 1
	                _currentPosition++;
	            }
	        }

            // add text just before a tag to list
            if (_currentPosition != textStart)
	        {
	            // Text between the last doctype or comment and the next tag is flushed here, so
	            // that no characters are lost.
	            _initialParsedString.Add(AddLiteralText(_text.Substring(textStart, _currentPosition - textStart)));
			}
		}

	    private ParsedElement AddLiteralText(string text)
	    {
	        if (_trimWhiteSpace)
	        {
	            // With trimming on, &nbsp; counts as a space and is then trimmed like other
	            // whitespace; text that is only &nbsp; becomes empty.
	            text = Regex.Replace(text, @"&nbsp;", " ");
	            text = text.Trim();
	        }
	        return new ParsedElement(ParsedElementType.TextLiteral, text, "#text#", string.Empty);
        }

	    private void SkipWhiteSpace()
	    {
	        if (_trimWhiteSpace)
	        {
	            while (_currentPosition < _textLength && Char.IsWhiteSpace(_text[_currentPosition]))
	            {
	                _currentPosition++;
	            }
	        }
	    }

	    /// <summary>
	    /// Check if characters at current position create <!**>
	    /// </summary>
	    /// <param name="startPosition"></param>
	    /// <param name="length"></param>
	    /// <returns>ParsedElement or null</returns>
	    private ParsedElement MatchDocTypeAndComment(int startPosition, out int length)
	    {
	        Match m;
	        // At least three characters must remain, so that the text can be safely indexed at
	        // startPosition + 1.
	        if (startPosition + 2 < _textLength)
	        {
	            if (_text[startPosition].Equals(LessThan))
	            {
	                if (_text[startPosition + 1].Equals(Bang) ||
	                    _text[startPosition + 1].Equals(QuestionMark))
	                {                    
                        // check if docType/xml decl
	                    m = docTypeRegEx.Match(_text, startPosition);
						if (m.Success)
						{
							length = m.Length;
							return new ParsedElement(ParsedElementType.DocType, m.Value, "#doctype#", string.Empty);
						}
                        else
                        {
                            m = s_xmlDeclRegEx.Match(_text, startPosition);
                            if (m.Success)
                            {
                                length = m.Length;
                                return new ParsedElement(ParsedElementType.DocType, m.Value, "#doctype#", string.Empty);
                            }
                        }                        

	                    // check if comment
	                    m = commentRegEx.Match(_text, startPosition);
	                    if (m.Success)
	                    {
	                        if (_supportCommentRegions)
	                        {
	                            // A comment of the form <!-- testregion id=x --> becomes a
	                            // synthetic <testregion> markup element, and <!-- /testregion -->
	                            // becomes its end tag, so regions nest like real elements.
	                            Match regionMatch = commentRegionRegEx.Match(m.Value);
	                            if (regionMatch.Success)
	                            {
	                                string markupTag = string.Empty;
	                                // if not closing region
	                                if (string.IsNullOrEmpty(regionMatch.Groups["isclosing"].Value))
	                                {
	                                    markupTag = string.Format("<testregion id='{0}'>", regionMatch.Groups["regionid"].Value);
	                                }
	                                else
	                                {
	                                    markupTag = "</testregion>";
	                                }
	                                length = m.Length;
	                                return new ParsedElement(ParsedElementType.Markup, markupTag.ToString(), false);
	                            }
	                        }

                            length = m.Length;                            
	                        return new ParsedElement(ParsedElementType.Comment, m.Value, "#comment#", string.Empty);
	                    }
	                }
	            }
	        }
	        length = -1;
	        return null;
	    }

	    private void UpdateIndexes(ref ParsedElement element)
	    {
	        string tag = element.TagName;
	        if (element.IsBeginTag || element.IsSelfClosing)
	        {
	            // Only begin tags and self-closing tags advance the counters; end tags reuse the
	            // current per-name index to find their opener.
	            _absoluteTagIndexCounter++;
	            if (_tagNameIndices.ContainsKey(tag))
	            {
	                _tagNameIndices[tag]++;
	            }
	            else
	            {
	                _tagNameIndices.Add(tag, 0);
	            }
                // set tag indexes for current element
                element.SetTagIndices(_tagNameIndices[tag], _absoluteTagIndexCounter);

                if (element.IsSelfClosing)
	            {
                    // A self-closing tag is its own end, so its index is recorded in the end tag
                    // map right away.
                    MarkEndTagMap(tag,_tagNameIndices[tag]);
                }
            }
	        else
	        {
                // An end tag with no earlier begin tag of that name has no index to close, so it
                // is ignored.
                if (_tagNameIndices.ContainsKey(tag))
	            {
	                MarkEndTagMap(tag, _tagNameIndices[tag]);
	            }
			}
		}

	    private void MarkEndTagMap(string tagName, int index)
	    {
            // no more end tag checks
            if (tagName.Equals("li"))
                return;

	        if (_endTagsMap.ContainsKey(tagName))
	        {
	            // note, in the event of a forced ending tag map, a optional end tag might have been
	            // stored before this index 
	            // eg {a}<tr>...<td (we went to td)...
	            // now when we find the next </tr>, we have to do -- index; since we travserse the list
	            // from the "end" we know its there 
	            int i;
                // Searches backward from index for the nearest slot that is still open. Example:
                // with td indexes 0, 1 and 2 open and 2 already closed, a new </td> for index 2
                // records index 1. If every slot from index down to 0 is taken, nothing is
                // recorded.
                for (i = index; i >= 0; i--)
	            {
	                if (!_endTagsMap[tagName].ContainsKey(i))
	                {
	                    _endTagsMap[tagName].Add(i, true);
	                    return;
	                }
	            }
	        }
	        else
	        {
	            Hashtable table = new Hashtable();
	            table.Add(index, true);
	            _endTagsMap.Add(tagName, table);
	        }
	    }

	    /// <summary>
	    /// Gets the next tag after startPosition.
	    /// </summary>
	    /// <param name="startPosition">Location to start looking for the next tag.</param>
	    /// <param name="tagLength">Length of tag in text.</param>
	    /// <param name="tagContent">The raw text of the tag.</param>
	    /// <param name="tagName">Name of the tag.</param>
	    /// <param name="tagProperties">Tag attributes found in the tag.</param>
	    /// <returns>Returns the index of the tag in text or -1 for not found.</returns>
	    /// <remarks>Attributes are currently separated by spaces. The Parser
	    /// does look for quoted text when attempting to find the next tag. This 
	    /// allows javascript to be stored in an attribute value.</remarks>
	    private int GetNextTag(int startPosition, out int tagLength, out string tagContent, out string tagName, out string tagProperties)
	    {
	        // tagRegEx has no \G anchor, so the match may start anywhere at or after
	        // startPosition; the caller treats any gap before it as text.
	        Match m = tagRegEx.Match(_text, startPosition);
			if(m.Success)
			{
				tagContent = m.Value;
				tagLength = m.Length;
				tagName = m.Groups["tagname"].Value;
				tagProperties = m.Groups["remainder"].Value;
				return m.Index; // tag found
			}
			else
			{
				// tag NOT found
                tagName = string.Empty;
                tagProperties = string.Empty;
				tagContent = string.Empty;
				tagLength = 0;
				return -1;
			}
		}
        #endregion // Methods

        #region Regex's

        private int _textLength;

        /// <summary>Matches doctype and xml decl segments.</summary>
        const string DocTypePattern = @"\G<!DOCTYPE[^>]*>";
        /// <summary>
        /// Like the other raw-section patterns, these are \G-anchored so that they only match when
        /// the markup starts exactly at the given position.
        /// </summary>
        static Regex docTypeRegEx = new Regex(DocTypePattern, RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
        const string XmlDeclPattern = @"\G<\?xml[^>]*>";
        static Regex s_xmlDeclRegEx = new Regex(XmlDeclPattern, RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>Matches comment text Ex. <!-- # -->r.</summary>
        const string CommentPattern = @"\G<![ \r\n\t]*(--(.*?)--[ \r\n\t]*>)";
        static Regex commentRegEx = new Regex(CommentPattern, RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.Singleline);

        /// <summary>
        /// The isclosing group captures a leading '/', and the id is only word characters, quoted
        /// or not; IgnoreCase also accepts TestRegion.
        /// </summary>
        const string CommentTestRegionPattern = @"\G<!\s*(--(?<isclosing>[/]?)\s*testregion\s*(id\s*=\s*[""']?(?<regionid>\w+)[""']?\s*)?--\s*>)";
        static Regex commentRegionRegEx = new Regex(CommentTestRegionPattern, RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>Matches script sections (included within open and end script tags).</summary>
        const string ScriptTag = @"\G<script.*?>(?<code>.*?)(?<endTag></script>)";
        static Regex scriptTagRegEx = new Regex(ScriptTag, RegexOptions.CultureInvariant | RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);

        /// <summary>Matches <noscript></noscript> sections</summary>
        const string NoscriptTag = @"\G<noscript.*?>(?<code>.*?)(?<endTag></noscript>)";
        static Regex noscriptTagRegEx = new Regex(NoscriptTag, RegexOptions.CultureInvariant | RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);

	    /// <summary>Matches <template></template> sections</summary>
        const string TemplateTag = @"\G<template.*?>(?<fragment>.*?)(?<endTag></template>)";
        static Regex templateTagRegEx = new Regex(TemplateTag, RegexOptions.CultureInvariant | RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);

        /// <summary>
        /// Matches: 
        ///     <tagname attribute attribute="value"\>
        ///     <tagname attribute attribute='value'\>
        ///     <tagname attribute attribute=value\>
        /// </summary>        
        internal static Regex tagRegEx = new Regex(TagPattern, RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.Multiline | RegexOptions.CultureInvariant );

        const string IFrameTag = @"\G(?<noframes>.*?)(?<endTag></iframe>)";
        static Regex s_iframeTagRegEx = new Regex(IFrameTag, RegexOptions.CultureInvariant | RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);

	    const string StyleTag = @"\G<style.*?>(?<TextOrCss>.*?)(?<endTag></style>)";
        static Regex styleTagRegEx = new Regex(StyleTag, RegexOptions.CultureInvariant | RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);

        const string XmlDataIslandTag = @"\G<xml.*?>(?<startTag>.*?)(?<endTag></xml>)";
        static Regex s_xmlDataIslandRegEx = new Regex(XmlDataIslandTag, RegexOptions.CultureInvariant | RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);

        /// <summary>
        /// Quoted attribute values are consumed as whole strings, so a '&gt;' inside a quoted value
        /// does not end the tag. An optional trailing '/' marks the tag as self-closing.
        /// </summary>
        const string TagPattern = @"</?(?<tagname>[\w:_][`\w:_\d.-]*)(?<remainder>((\s+(((\{\{\w[-\w:;?]*\}\}|\w[-\w:;?]*)(\s*=\s*(?:"".*?""|'.*?'|[^'"">\s]+))?)|(\?\w+\?)))+\s*|\s*)(\/|\?[^\s>]*|;)?)>";

		int _currentPosition = -1;

		#endregion // Regex's

        #region Indexing and EndTags mapping
        // dictionary to maintain indices for each element, updated whenever a begin tag is found (or self closing)
        private Dictionary<string, int> _tagNameIndices = new Dictionary<string, int>();        
        private int _absoluteTagIndexCounter = -1;       

        private bool _trimWhiteSpace = true;

        /// <summary>
        /// To figure out if an end Tag goes to the expected index, we store them in a hashtable.
        /// E.g. <tr></li></td>(finds) </tr> has to go go to the end of the "optional parent". We insert 
        /// itno a Hashtable separate from the "nodes on the xml tree" because the optional end tag
        /// doesnt "exist" in the eyes of the parser and could be considered redundant and causes complications
        /// with the end tags of that specific optional tag. 
        /// E.g. <h1>blah</h1>So/Stay<b>cool</b>hipHop
        /// end tag for b == hipHop.parent. If tried to go to end tag of b, will find the end
        /// tag for h1 before ever going near the b, since its optional
        /// </summary>
        private Dictionary<string, Hashtable> _endTagsMap = new Dictionary<string, Hashtable>(); 
                                
        #endregion

        private bool _supportCommentRegions = true;
        // thread locking object
        private object _parserLock = new object();
    }
}
