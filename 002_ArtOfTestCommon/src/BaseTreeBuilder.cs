namespace ArtOfTest.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ArtOfTest.Common;

#region TreeBuilder Implementtaion
    /// <summary>
    /// Turns the flat parser output into a tree. Elements whose end tag is missing are closed
    /// implicitly by a following sibling of the same name, or by their parent's end tag.
    /// </summary>
    public abstract class BaseTreeBuilder<T> where T : ITargetElement
    {
        private ParsedElement [] _parsedElements;

        private T _root;
        private T _docType;
        private T _currentNode; // used for TD guessing
        private Queue<ParsedElement> _queue;
        private Parser _parser;
        private IAutomationHost _host;

        /// <summary>
        /// Stack to hold optional closing tags
        /// </summary>
        private Stack<T> _openTagsOptionalClosing; 
        private int _depthCounter;


        internal BaseTreeBuilder(IAutomationHost ownerHost)
            : this()
        {
            _host = ownerHost;
        }

        internal BaseTreeBuilder()
        { 
            // setup
            _parser = new Parser();
            _openTagsOptionalClosing = new Stack<T>();
        }

        public abstract T  CreateNewElement(ParsedElement parsedElement, IAutomationHost host);

        public abstract void TestRegionDetected(T regionElement);

        /// <summary>
        /// Not reentrant: the parser, the queue and the stack are instance state, so one builder
        /// must not be used by two threads at once.
        /// </summary>
        public T BuildDomTree(string text, bool trimWhiteSpace)
        {
            _parser.TrimWhiteSpace = trimWhiteSpace;
            _parsedElements = _parser.Parse(text);
            
            _queue = new Queue<ParsedElement>(_parsedElements);
            // Leftovers from an earlier build would otherwise pop nodes from the old tree.
            _openTagsOptionalClosing.Clear(); // keep this clear so we dont pick up optional closing tags


            // need to keep track of opening tag indexes, incremented each for every container'ss children
            _depthCounter = -1;     // -1 to intialize correctly for root

            BuildTree();

            return _root;

        }

        internal IAutomationHost Host
        {
            get { return _host; }
        }

        /// <summary>
        /// Returns the DocType of the tree assuming this is an actual html file.
        /// </summary>
        public T DocType
        {
            get { return _docType; }
        }

        /// <summary>
        /// Returns treebuilder root
        /// </summary>
        public T Root
        {
            get { return _root; }
        }

        internal ParsedElement[] ParsedElements
        {
            get { return _parsedElements; }

        }
        #region Recursion Tracking
        /// <summary>
        /// Master container element list to search for within HTML nesting to control recursion handling during search
        /// </summary>
        protected virtual IEnumerable<string> RecursiveContainerTags
        {
            get { return new string[] { }; }
        }

        /// <summary>
        /// Hook for derived contracts to track any elements that may require special attention during search
        /// </summary>
        /// <param name="container">Element that is considered a recursive container tag for search</param>
        protected virtual void TrackRecursiveContainer(T container)  
        {
        }                       
        #endregion

        /// <summary>
        /// Hook for derived contracts to use to intialize possible tracking information associated with a new ddom parsing step
        /// </summary>
        protected virtual void ClearTree()
        {
        }

        /// <summary>
        /// Empty input leaves no root and no doctype.
        /// </summary>
        private void BuildTree()
        {
            _root = default(T);
            _docType = default(T);
            if (_parsedElements.Length > 0)
            {
                ClearTree();  // give derived contracts a chance to reset things
 
                _root = CreateNewElement(_queue.Dequeue(), _host);

                // check if there is a doctype
                if (_root.ParsedElement.ParsingType == ParsedElementType.DocType)
                {
                    _docType = _root;
                    // Input that holds only a doctype would dequeue from an empty queue here and
                    // throw.
                    _root = CreateNewElement(_queue.Dequeue(), _host);
                }

                _currentNode = _root;   // for td logic
                // The root gets depth 0.
                _currentNode.SetDepth(++_depthCounter);

                if (_parsedElements.Length > 1)
                {
                    while (_queue.Count != 0)
                    {
                        BuildNode(_currentNode, _queue.Dequeue()); // start at new node (current root), and keep going
                    }
                }
            }
        }

        private void BuildNode(T rootNode, ParsedElement rawElement)
        {
            // The depth is re-based on every call; children get the parent's depth plus one.
            _depthCounter = rootNode.Depth;

            if (rawElement == null) // top if no more queue
            {
                return;
            }

            if (rawElement.ParsingType != ParsedElementType.Markup)
            {
                rootNode.AddChildNode(CreateNewElement(rawElement, _host));

                // Literals and comments never become containers, so the next node is attached to
                // the same parent.
                _currentNode = rootNode; // for TD methods

                return;
            }


            if (rawElement.IsSelfClosing)
            {
                T newElement = CreateNewElement(rawElement, _host);
                newElement.SetDepth(++_depthCounter);

                rootNode.AddChildNode(newElement);

                
                _currentNode = rootNode; // for TD methods
                return;
            }

            // its begin tag:
            if (rawElement.IsBeginTag)
            {
                // A new <li>, <tr>, <td> and so on implicitly closes an open sibling of the same
                // name: the stack is popped, and insertion continues at that sibling's parent.
                while ((_openTagsOptionalClosing.Count > 0) && (StartTagCloses(rawElement.TagName, _openTagsOptionalClosing.Peek().ParsedElement.TagName)))                
                {
                    // Search form interface, dont mess with LI tags on UL or OL
                    if (String.Equals(rawElement.TagName, @"li", StringComparison.OrdinalIgnoreCase) &&
                        (String.Equals(rootNode.ParsedElement.TagName, @"ul", StringComparison.OrdinalIgnoreCase) || 
                         String.Equals(rootNode.ParsedElement.TagName, @"ol", StringComparison.OrdinalIgnoreCase)))
                    {
                        break;
                    }

                    // Backtrack optional closing tag for current element
                    T optionalClosingElement = _openTagsOptionalClosing.Pop();
                    rootNode = (T) optionalClosingElement.GetParent();
                    _depthCounter = rootNode.Depth;
                }

                T newElement = CreateNewElement(rawElement, _host);
                newElement.SetDepth(++_depthCounter);

                rootNode.AddChildNode(newElement);

                if (newElement.IsTestRegion)
                {
                    TestRegionDetected(newElement);
                }

                if (RecursiveContainerTags.Contains(newElement.ParsedElement.TagName, StringComparer.OrdinalIgnoreCase))
                {
                    TrackRecursiveContainer(newElement);
                }

                // The begin tag has a recorded end tag, so it becomes the container for the nodes
                // that follow.
                if (HasMatchingClosingTag(rawElement))
                {
                    _currentNode = newElement;
                    return;
                }

                // There is no end tag but one is optional, so the element still takes children,
                // and it is tracked so that a later sibling or a parent close can end it.
                if (ParsingRules.HtmlTagsRules.ContainsKey(rawElement.TagName) && ParsingRules.HtmlTagsRules[rawElement.TagName] == EndTagRule.Optional)
                {
                    _currentNode = newElement;
                    _openTagsOptionalClosing.Push(newElement);
                    return;
                }

                // Neither case holds, so the element is treated as a leaf, as with <br> or <img>
                // written without "/".
                _currentNode = rootNode;
                return;
            }

            // it could be a closing tag
            if (IsMatchingClosingElement(rootNode, rawElement))                          // case 1: </html> - 
            {
                // Pop any open opyional closing tag children out
                while (_openTagsOptionalClosing.Count > 0 && _openTagsOptionalClosing.Peek().Depth > rootNode.Depth)
                {
                    _openTagsOptionalClosing.Pop();
                }

                T newElement = CreateNewElement(rawElement, _host);
                rootNode.SetClosingTag(newElement);

                // When the root closes or the input is used up, the current node stays where it
                // is.
                if (rootNode.GetParent() != null && _queue.Count != 0)
                {
                    _currentNode = (T)rootNode.GetParent();
                }

                return;
            }
            else // case 2: this could be a misplaced closing tag lets see if we can still introduce it
            {
                // Searches the ancestors for an element with the same name. When one is found,
                // insertion resumes at its parent, and the elements in between stay implicitly
                // closed without a closing element being recorded.
                T closingParent = (T) rootNode.GetParent();
                while (closingParent != null)
                {
                    // go up..
                    if (IsMatchingClosingElement(closingParent, rawElement)) // we are relieved?
                    {
                        // Pop any open optional closing tag descendants of the closed ancestor
                        while (_openTagsOptionalClosing.Count > 0 && _openTagsOptionalClosing.Peek().Depth > closingParent.Depth)
                        {
                            _openTagsOptionalClosing.Pop();
                        }

                        if (closingParent.GetParent() != null)
                        {
                            _currentNode = (T)closingParent.GetParent();
                            return;
                        }
                        else
                        {
                            _currentNode = closingParent;
                        }

                        return;
                    }

                    closingParent = (T) closingParent.GetParent();
                }

                // else its an orphaned tag:
                rawElement.ChangeTypeToOrphanedClosingTag();

                _currentNode = rootNode;
                return;
            }
        }

        /// <summary>
        /// Derived builders may widen this, for example so that &lt;td&gt; closes an open
        /// &lt;th&gt;. The default closes only a same-named tag.
        /// </summary>
        protected virtual bool StartTagCloses(string startTag, string stackTag)
        {
            // simple check
            if (String.Equals(startTag, stackTag, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }

        #region Helper Methods
        private bool HasMatchingClosingTag(ParsedElement element)
        {
            bool returnValue = false;

            string tagName = element.TagName;

            if (_parser.EndTagsMap.ContainsKey(tagName))
            {
                // Uses this element's own per-name index, so the answer comes from the end-tag
                // pairing the parser computed.
                returnValue = _parser.EndTagsMap[tagName].ContainsKey(element.TagNameIndex);
            }

            return returnValue;
        }

        private static bool IsMatchingClosingElement(T beginElement, ParsedElement endElement)
        {
            if (beginElement.ParsedElement.TagName.Equals(endElement.TagName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }

        #endregion Helper Functions
    }


    #endregion
}
