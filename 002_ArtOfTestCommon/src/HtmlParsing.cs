namespace ArtOfTest.Common
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Collections;
    using System.Globalization;


#region Internal Parser Classes
    //******************************************************************************************************
    //******************************************************************************************************
    //******************************************************************************************************

    internal sealed class Parser
    {
        /// <summary>
        /// Shared with other classes in the assembly; every pattern here is anchored with \G, so
        /// Match(text, start) only succeeds at exactly start, except this one, which scans forward
        /// to the next tag anywhere.
        /// </summary>
        internal static Regex tagRegEx;
        private const char LessThan = '<'; 
        private const char Bang = '!';
        private const char QuestionMark = '?';
        /// <summary>
        /// Matched without regard to case (see the static constructor), so a lower-case
        /// "&lt;!doctype" is a doctype too.
        /// </summary>
        private const string DocTypePattern = @"\G<!DOCTYPE[^>]*>";

        /// <remarks>
        /// XML Declaration / Processing Instruction is considered a
        /// doc-type, and as such we will match this here
        /// </remarks>
        private const string XmlDeclPattern = @"\G<\?xml[^>]*>";

        /// <summary>
        /// Lazy groups stop at the first "&lt;/script&gt;", so script code that contains that
        /// string in a literal is cut short there. The closing tag must be lower case unless
        /// IgnoreCase is set, and the constructor sets it.
        /// </summary>
        private const string ScriptTag = @"\G<script.*?>(?<code>.*?)(?<endTag></script>)";
        private const string IFrameTag = @"\G<iframe.*?>(?<noframes>.*?)(?<endTag></iframe>)";

        /// <summary>
        /// Matches only comments whose "--" pairs are balanced; "&lt;!--&gt;" or an unterminated
        /// "&lt;!--" fails, and its characters stay in the surrounding literal text.
        /// </summary>
        private const string CommentPattern = @"\G<![ \r\n\t]*(--(.*?)--[ \r\n\t]*>)";
        /// <summary>
        /// Applied to an already matched comment. An empty "isclosing" group means an opening
        /// region; "regionid" is empty when no id is given, which yields id=''.
        /// </summary>
        private const string CommentTestRegionPattern = @"\G<!\s*(--(?<isclosing>[/]?)\s*testregion\s*(id\s*=\s*[""']?(?<regionid>\w+)[""']?\s*)?--\s*>)";

        /// <summary>
        /// Matches open, close and self-closing tags. The optional trailing "/" or "?" stays inside
        /// "remainder", and ParsedElement presumably reads it to decide IsSelfClosing. Quoted
        /// attribute values may hold "&gt;".
        /// </summary>
        private const string TagPattern = @"</?(?<tagname>[\w:_][\w:_\d.-]*)(?<remainder>((\s+((\w[-\w:;?]*(\s*=\s*(?:"".*?""|'.*?'|[^'"">\s]+))?)|(\?\w+\?)))+\s*|\s*)(/|\?)?)>";


        private static Regex docTypeRegEx;
        private static Regex commentRegEx;
        private static Regex commentRegionRegEx;
        private static Regex scriptTagRegEx;
        private static Regex s_iframeTagRegEx;
        private static Regex s_xmlDeclRegEx;

        private string _text = String.Empty;

        /// <summary>
        /// Used for string manipulations
        /// </summary>
        private int _currentPosition = -1;
        /// <summary>
        /// Parse must reset this together with _text; the loops use it instead of _text.Length.
        /// </summary>
        private int _textLength; // cache for perf in case _text is big
        private List<ParsedElement> _initialParsedString = new List<ParsedElement>();
        /// <summary>
        /// Maps a lower-cased tag name to the zero-based index of its latest opening, so the third
        /// &lt;div&gt; gets index 2.
        /// </summary>
        private Dictionary<string, int> _tagNameIndices = new Dictionary<string, int>();

        /// <summary>
        /// Starts at -1 so the first opening tag gets absolute index 0.
        /// </summary>
        private int _absoluteTagIndexCounter = -1;

        private bool _trimWhiteSpace = true;

        /// <summary>
        /// Per tag name, the set of TagNameIndex values known to be closed. The tree builder reads
        /// it to decide whether a begin tag should stay open for children.
        /// </summary>
        private Dictionary<string, Hashtable> _endTagsMap = new Dictionary<string, Hashtable>();

        /// <devdoc>
        /// This flag detemines if the parser will parse our testregion comments tags
        /// </devdoc>
        private bool _supportCommentRegions = true;

        #region Static Ctor

        /// <summary>
        /// Compiled once per process; every Parser instance shares these Regex objects.
        /// </summary>
        static Parser()
        {
            docTypeRegEx = new Regex(DocTypePattern, RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
            commentRegEx = new Regex(CommentPattern, RegexOptions.Singleline | RegexOptions.Compiled
                | RegexOptions.CultureInvariant);
            tagRegEx = new Regex(TagPattern, RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.Multiline | RegexOptions.CultureInvariant);
            commentRegionRegEx = new Regex(CommentTestRegionPattern, RegexOptions.IgnoreCase | RegexOptions.Singleline
                | RegexOptions.Compiled | RegexOptions.CultureInvariant);
            scriptTagRegEx = new Regex(ScriptTag, RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.CultureInvariant);
			s_iframeTagRegEx = new Regex(IFrameTag, RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.Multiline | RegexOptions.CultureInvariant);
            s_xmlDeclRegEx = new Regex(XmlDeclPattern, RegexOptions.Compiled | RegexOptions.CultureInvariant);
        }
        #endregion

        #region Ctor
        public Parser()
        {
        }

        /// <summary>
        /// Parses at once. text must not be null, because Length is read here.
        /// </summary>
        public Parser(string text, bool trimWhiteSpace)
        {   
            _text = text;
            _textLength = _text.Length;
            _trimWhiteSpace = trimWhiteSpace;
            Parse();
        }
        #endregion

        #region Properties

        internal Dictionary<string, Hashtable> EndTagsMap
        {
            get
            {
                return _endTagsMap;
            }
        }


        /// <summary>
        /// Returns a fresh copy each time, so callers may change the array without affecting the
        /// parser.
        /// </summary>
        public ParsedElement[] ParsedElements
        {
            get
            {
                return _initialParsedString.ToArray();
            }
        }

        /// <summary>
        /// Property that indicates if the parser should trim white spaces during the parsing.
        /// </summary>
        public bool TrimWhiteSpace
        {
            get { return _trimWhiteSpace; }
            set { _trimWhiteSpace = value; }
        }

        /// <devdoc>
        /// Indicates if the parser should parse our WebTest-data test region "comment tags"
        /// </devdoc>
        public bool SupportCommentRegions
        {
            get
            { return _supportCommentRegions; }

            set
            {
                _supportCommentRegions = value;
            }
        }
        #endregion

        /// <summary>
        /// Public method to call the parser, calls the other non-static Parse mehtod
        /// </summary>
        /// <param name="text">the html text to parse</param>
        /// <returns>An parsed elements array instance</returns>
        public ParsedElement[] Parse(string text)
        {
            // A null text throws here. Calling Parse again wipes all earlier results.
            _text = text;
            _textLength = _text.Length;

            Parse();
            return ParsedElements;
        }

        #region Private Methods
        /// <summary>
        /// This method parses some HTML text and refurbish the current Parser
        /// instance with the new parsed value.
        /// </summary>
        private void Parse()
        {
            int tagLength = -1;
            int nextTagPosition = -1;
            string tagContent = String.Empty;
            string tagName = String.Empty;
            string tagRemainder = String.Empty;

            // All state is reset so one instance can be reused for many documents; the EndTagsMap
            // left over from an earlier parse would otherwise leak into the tree building.
            _currentPosition = 0;
            _absoluteTagIndexCounter = -1;
            _tagNameIndices.Clear();
            _initialParsedString.Clear();
            _endTagsMap.Clear();

            // Every single character in the HTML text must be covered at some point by the following
            // algorithem. So we (the parser) must take care of exactly what we are doing. The algorithem
            // uses three main methods:
            // a) ParseBetweenTags: which will parse the text removing all the all tags and only leave
            //                                       ParsedElements with text literals and comments for all the text
            //                                       between html tags.
            // b) GetNextTag: This method searches for the next html tag without parsing it.
            // c) MatchDocTypeAndComment:  This method will return this text "<!DOCTYPE", "<!--", "<!"
            //                                        and it will figure out the meaning of the end of these markups.
            //                                        It will return a ParsedElement instance or null, along with
            //                                        the length of this text (length=the number of chars matched).

            // We loop on the text till we hit the end, each time we find an html tag, we switch the loop
            // to just get all the text between the tags, untill it hits the tag that we found and process it,
            // we repeat this loop untill we hit the ctext end (and this is the exit of the loop.
            while (_currentPosition < _textLength)
            {
                SkipWhiteSpace();

                // GetNextTag returns -1 (nextTagPosition) if no further tag is found:
                nextTagPosition = GetNextTag(_currentPosition, out tagLength, out tagContent, out tagName, out tagRemainder);

                if (nextTagPosition != -1) // if we have next Tag, process text between tags
                {
                    if (nextTagPosition != _currentPosition)
                    {
                        // Text up to the tag may hold doctypes or comments, and those are not
                        // found by tagRegEx. A comment can run past nextTagPosition, as in "<!--
                        // <b> -->", because the tag regex also matches inside comments.
                        ParseBetweenTags(nextTagPosition);
                        
                        // The comment or doctype swallowed the tag that was found, so the found
                        // tag is dropped and the search starts again after the comment.
                        if (_currentPosition > nextTagPosition)
                        {
                            continue; // do another round, we may find doctypes and comments after this tag...
                        }
                        
                        _currentPosition = nextTagPosition;
                    }

                    // Tag names are lower-cased invariantly, so every later lookup (indices,
                    // end-tag map, ParsingRules) is keyed on lower case.
                    ParsedElement element = new ParsedElement(ParsedElementType.Markup, tagContent, tagName.ToLower(CultureInfo.InvariantCulture), tagRemainder);

                    // This test is always true here, since the element was just built as Markup.
                    if (element.ParsingType == ParsedElementType.Markup)
                    {
                        UpdateIndexes(ref element);
                    }

                    _initialParsedString.Add(element);

                    // ok.. this script tag thing below is just to allow parsing inline scripts with javascript code inside
                    // of schar code. these caharcters must be giving the parsed hell. so until we re-do parsing, i guess we will
                    // just do this.. :(
                    if (element.IsBeginTag && element.TagName.Equals("script", StringComparison.OrdinalIgnoreCase) && !element.IsSelfClosing)
                    {
                        // Script bodies are taken raw as one literal, so "<" or ">" inside the
                        // code never produce phantom tags. The position is set to the "</script>"
                        // tag so that the next loop pass parses that tag as a normal close.
                        Match match = scriptTagRegEx.Match(_text, _currentPosition);

                        if (match.Success)
                        {
                            _initialParsedString.Add(AddLiteralText(match.Groups["code"].Value));
                            _currentPosition = match.Groups["endTag"].Index;
                        }
                        else
                        {
                            // No closing tag was found, so only the opening tag is consumed and
                            // the body is tag-parsed as usual.
                            _currentPosition += tagLength;
                        }

                        continue;
                    }
                    else if (element.IsBeginTag && element.TagName.Equals("iframe", StringComparison.OrdinalIgnoreCase) && !element.IsSelfClosing)
                    {
                        // Same treatment as script: the iframe body becomes a single literal, and
                        // parsing resumes at "</iframe>".
                        Match match = s_iframeTagRegEx.Match(_text, _currentPosition);

                        if (match.Success)
                        {
                            _initialParsedString.Add(AddLiteralText(match.Groups["noframes"].Value));
                            _currentPosition = match.Groups["endTag"].Index;
                        }
                        else
                        {
                            _currentPosition += tagLength;
                        }

                        continue;
                    }

                    _currentPosition += tagLength;
                }

                else
                {
                    // No tags remain, so everything that is left is literal text, comments or
                    // doctypes.
                    ParseBetweenTags(_textLength);
                    continue;
                }

            } //while
        }



        /// <summary>
        /// This method accepts a text, representing the text between html tags
        /// and collect this text as well as detect and parse comments and doc types
        /// and will track what's in the text even though its not a tag. if found a comment
        /// or doctype, then it will split the text to three chunks, the text before
        /// the comment, the comment, and the text after the comment, and so on..
        /// </summary>
        /// <param name="endPosition">Position where the text to parse ends</param>
        private void ParseBetweenTags(int endPosition)
        {
            // Start of the pending literal run. It is flushed whenever a comment or doctype
            // interrupts it, and once more at the end.
            int textSectionBegining = _currentPosition;
            int markupLength = -1;

            while (_currentPosition < endPosition)
            {
                // TagPosition will hold the size of the beginning tag.. if the returned
                // parse result is a doctype markup, then the size will be calculated there
                // in that method..
                ParsedElement markupElement = MatchDocTypeAndComment(_currentPosition, out markupLength);

                // A length of -1 means no markup starts here. Otherwise markupElement is not null.
                if (markupLength != -1)
                {
                    // this should be a text literal or comment up to the _currentPosition:
                    if (_currentPosition != textSectionBegining)
                    {
                        // Flushes the literal text that comes before the markup, so the document
                        // order stays text, markup, text.
                        _initialParsedString.Add(AddLiteralText(_text.Substring(textSectionBegining, _currentPosition - textSectionBegining)));
                        textSectionBegining = _currentPosition;
                    }

                    // Add the tag or doctype to the list of Root Elements..:
                    _initialParsedString.Add(markupElement);

                    if (markupElement.ParsingType == ParsedElementType.Markup)
                    {
                        UpdateIndexes(ref markupElement);
                    }

                    _currentPosition += markupLength;
                    SkipWhiteSpace();

                    textSectionBegining = _currentPosition;
                }
                else
                {
                    // Scans one character at a time; each "<!" or "<?" position gets a regex
                    // attempt.
                    ++_currentPosition;
                }

            } //while


            // this should be a text literal here.. if containing data (indicated by end poistion
            // of the part parsed..
            if (_currentPosition != textSectionBegining)
            {
                _initialParsedString.Add(AddLiteralText(_text.Substring(textSectionBegining,
                    _currentPosition - textSectionBegining)));
            }
        }


        /// <summary>
        /// The name is misleading: this only builds the element, and the caller adds it. When
        /// trimming is on, the text may become empty.
        /// </summary>
        private ParsedElement AddLiteralText(string text)
        {
            if (_trimWhiteSpace)
            {
                text = text.Trim();
            }

            return new ParsedElement(ParsedElementType.TextLiteral, text, @"#text#", String.Empty);
        }

        #region SkipWhitespace
        /// <summary>
        /// Does nothing when trimming is off, so whitespace is then kept inside the literals.
        /// </summary>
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
        #endregion

        /// <summary>
        /// This method detects if the argument 'chunkToMatch' represents a doc-type or comment markups:
        /// Doc-Type or DTD Markup:   (<!......>)
        /// Comment Markup:                  (<!--...--> and <!-- ... -- > and <!-- ....... -- >)
        /// </summary>
        /// <param name="startPosition">The input text</param>
        /// <param name="length">A reference to .. if the text matched a doc-type or comment markups. How many
        /// bytes the whole markup is, -1 if none is matched</param>
        /// <returns>returns the text matched of the doc-type or comment markups, or null if none is matched</returns>
        private ParsedElement MatchDocTypeAndComment(int startPosition, out int length)
        {
            // At least three characters must remain. The shortest possible match, such as "<!>",
            // still needs more, so this only avoids reading past the end.
            if (startPosition + 2 < _textLength)
            {
                if (_text[startPosition].Equals(LessThan) && (_text[startPosition + 1].Equals(Bang) || _text[startPosition + 1].Equals(QuestionMark)))
                {
                    // Order matters: doctype first, then the xml declaration, then the comment.
                    // "<!DOCTYPE" would never match the comment pattern, but a later "<!--" must
                    // not be taken as a doctype.
                    Match m = docTypeRegEx.Match(_text, startPosition);
                    if (m.Success)
                    {
                        length = m.Length;
                        return new ParsedElement(ParsedElementType.DocType, m.Value, @"#doctype#", string.Empty);
                    }

                    // assuming xml declarations are the only processing instructions,
                    // and matching them with the doctype markups
                    m = s_xmlDeclRegEx.Match(_text, startPosition);
                    if (m.Success)
                    {
                        length = m.Length;
                        return new ParsedElement(ParsedElementType.DocType, m.Value, @"#doctype#", string.Empty);
                    }

                    // See if its a comment
                    m = commentRegEx.Match(_text, startPosition);
                    if (m.Success)
                    {
                        // We have the option to disable comment test region parsing
                        // if the matches are not found in the TestRegion format we will just
                        // treat it like a standard comment. 
                        if (_supportCommentRegions == true)
                        {
                            // Check for WebTesting comment regions
                            Match commentRegionMatch = commentRegionRegEx.Match(m.Value);

                            // A test-region comment is turned into a synthetic <testregion> tag,
                            // so the tree builder nests the marked content under it like any other
                            // element.
                            if (commentRegionMatch.Success)
                            {
                                string regionAsMarkup = String.Empty;

                                if (String.IsNullOrEmpty(commentRegionMatch.Groups["isclosing"].Value))
                                {
                                    // The region id is matched by \w+, so it cannot contain a
                                    // quote that would break this markup.
                                    regionAsMarkup = String.Format("<testregion id='{0}'>", commentRegionMatch.Groups["regionid"].Value);
                                }
                                else
                                {
                                    regionAsMarkup = "</testregion>";
                                }

                                length = m.Length;
                                // This element is returned as Markup, so the caller runs
                                // UpdateIndexes on it, and <testregion> takes part in the index
                                // and end-tag matching.
                                return new ParsedElement(ParsedElementType.Markup, regionAsMarkup.ToString(), false);
                            }
                        }

                        // Fall transparently to the regular comment
                        length = m.Length;
                        return new ParsedElement(ParsedElementType.Comment, m.Value, @"#comment#", string.Empty);
                    }
                }
            }
            // no match: send back -1 for length
            length = -1;
            return null;
        }

        /// <summary>
        /// Gives each opening tag its per-name and absolute index, and records closes. A close is
        /// credited to the most recent opening of that name that is still unclosed.
        /// </summary>
        private void UpdateIndexes(ref ParsedElement element)
        {
            string tagName = element.TagName;

            // if its an opening tag, then update types of this element
            if (element.IsBeginTag || element.IsSelfClosing)
            {
                _absoluteTagIndexCounter++;

                // increment, or add new one
                if (_tagNameIndices.ContainsKey(tagName))
                {
                    _tagNameIndices[tagName]++;
                }
                else
                {
                    // The first opening of a name gets index 0, matching the -1 start of the
                    // absolute counter.
                    _tagNameIndices.Add(tagName, 0);
                }

                // udpate tags indexes
                element.SetTagIndices(_tagNameIndices[tagName], _absoluteTagIndexCounter);

                if (element.IsSelfClosing)
                {
                    // A self-closing tag counts as closed immediately, so it never waits for an
                    // end tag.
                    MarkEndTagMap(tagName, _tagNameIndices[tagName]);
                }
            }
            else
                // must be closing tag
            {
                // the following if statement is meant for when we have an apaned closing tag,
                // or where we just don't have a tag for. this check is basically to make sure
                // that lets say we have this text (html) below:
                // <body> </div>
                // the "</div>" tag won't cause the _tagNameIndices to be -1 (-1 will crash the show - arg)
                if (_tagNameIndices.ContainsKey(tagName))
                {
                    MarkEndTagMap(tagName, _tagNameIndices[tagName]);
                }
            }
        }
        #region MarkEndTagMap
        private void MarkEndTagMap(string tagName, int index)
        {
            // "li" never enters the map, so HasMatchingClosingTag is always false for li, and li
            // falls to the optional-close rule in the tree builder.
            if (tagName.Equals("li"))
            {
                return; // we do not want to map to this tag
            }

            // Specs say nested list CAN get a allowed but not recommended
            // so, only make sure that there are unclosed tags (above code
            // handles this case)
            int i;

            // Looking for matching close tag
            if (_endTagsMap.ContainsKey(tagName))
            {
                // Walks down from the newest index to the first unclosed one. For example, with
                // <p>0 <p>1 </p> </p>, the first close marks 1 and the second marks 0. When all
                // are already closed, nothing is added.
                for (i = index; i >= 0; --i)
                {
                    if (_endTagsMap[tagName].ContainsKey(i) == false)
                    {
                        _endTagsMap[tagName].Add(i, true);
                        break;
                    }
                }
            }
            else
            {
                // The first close for this name just marks the given index.
                Hashtable _table = new Hashtable();
                _table.Add(index, true);
                _endTagsMap.Add(tagName, _table);
            }
        }
        #endregion

        /// <summary>
        /// This will start fetching the next html tag and sets all necessary
        /// variables to hold the resulting parsing values. 
        /// It uses RegEx object model and string manipulation extensivly.
        /// </summary>
        /// <param name="startPosition">Start position to start looking for the next tag</param>
        /// <param name="tagLength">Returns the length of the tag including "</", and ">"</param>
        /// <param name="tagContent">Return the tag full content "&lt;...&gt;"</param>
        /// <param name="tagName">Returns the tag founded name, although it can be read from 
        /// the tagContent returned but it is always good.</param>
        /// <param name="tagRemainder">Returns all the text in the tag, from after the name,
        /// and before the first ">" or "/>" after that, this is useful, becuase it returns
        /// what's left in the tag, it usually include attributes, however if a tag contains
        /// two ">" chars indside of it, this will include them as well as the text between
        /// these two chars. <></input type="text" value="">"> is an example.</param>
        /// <returns>The position of the tag found, or -1 if none is found</returns>
        private int GetNextTag(int startPosition, out int tagLength, out string tagContent,
            out string tagName, out string tagRemainder)
        {

            // Searches forward from startPosition, so the returned index may lie past it. The text
            // in between is left to ParseBetweenTags.
            Match m = tagRegEx.Match(_text, startPosition);

            if (m.Success)
            {
                tagContent = m.Value;
                tagLength = m.Length;
                tagName = m.Groups["tagname"].Value;
                tagRemainder = m.Groups["remainder"].Value;

                return m.Index;
            }

            tagName = String.Empty;
            tagRemainder = String.Empty;
            tagContent = String.Empty;
            // A length of 0 and -1 together mean "no tag". Callers must test the return value
            // before using the out values.
            tagLength = 0;
            return -1;
        }
        #endregion

    }

    /// <summary>
    /// Rules for tags whose end tag may be left out. Keys are lower case to match the parser's
    /// lower-cased tag names.
    /// </summary>
    internal static class ParsingRules
    {
        private static Dictionary<string, EndTagRule>  _htmlTagsRules;

        static ParsingRules()
        {
            _htmlTagsRules = new Dictionary<string, EndTagRule>();
            // Forbidden is listed, but the tree builder only acts on Optional; an unclosed meta
            // becomes a leaf anyway because it has no end-tag entry.
            _htmlTagsRules.Add("meta", EndTagRule.Forbidden);
            _htmlTagsRules.Add("body", EndTagRule.Optional);
            _htmlTagsRules.Add("option", EndTagRule.Optional);
            _htmlTagsRules.Add("li", EndTagRule.Optional);
            _htmlTagsRules.Add("tr", EndTagRule.Optional);
            _htmlTagsRules.Add("td", EndTagRule.Optional);
            _htmlTagsRules.Add("th", EndTagRule.Optional);
         }

        public static Dictionary<string, EndTagRule> HtmlTagsRules
        {
            get { return _htmlTagsRules; }
        }
    }

    #endregion Internal Parser Classesa



}
