using System;
using System.Collections.Generic;
using System.Linq;

namespace ArtOfTest.Common
{
    /// <summary>
    /// Defines an abstract tree builder that has the basic building blocks to build a TargetElement Tree.
    /// </summary>
    public abstract class BaseTreeBuilder<T> where T : ITargetElement
    {

        #region Fields (11)

        private T _root;
        private T _docType;
        private T _currentNode;

        private Queue<ParsedElement> _queue;
        private Parser _parser;
        private IAutomationHost _host;
        /// <summary>
        /// Elements whose end tag is optional, still open; they are closed implicitly by later
        /// begin tags or by an explicit end of an ancestor.
        /// </summary>
        private Stack<T> _openTagsOptionalClosing;

        /// <summary>
        /// Depth of the node most recently placed; -1 before the first parse so the root gets depth
        /// 0.
        /// </summary>
        private int _depthCounter;

        private ParsedElement[] _parsedElements = new ParsedElement[]{};

        #endregion Fields

        #region Constructors (3)

        /// <summary>
        /// Creates a new tree builder instance.
        /// </summary>
        internal BaseTreeBuilder(IAutomationHost ownerHost)
            : this()
        {
            _host = ownerHost;
        }

        internal BaseTreeBuilder():base()
        {
            _parser = new Parser();
            _openTagsOptionalClosing = new Stack<T>();
        }
        #endregion Constructors

        #region Methods (15)

        // Public Methods (4) 

        /// <summary>
        /// Creates a TargetElementTree representing a DOM.
        /// </summary>
        public T BuildDomTree (string text, bool trimWhiteSpace)
        {
            // Set before parsing so the parser applies it to this text.
            _parser.TrimWhiteSpace = trimWhiteSpace;

            // First we parse the document.
            _parsedElements = _parser.Parse(text);

            // Create queue from the elements
            _queue = new Queue<ParsedElement>(_parsedElements);

            // Clear anything in opentags.
            _openTagsOptionalClosing.Clear();

            // Reset for each document so depths start over at 0 for the new root.
            _depthCounter = -1;

            // Now we build a tree
            BuildTree();

            // Null if the text parsed to no elements, since BuildTree then returns at once.
            return _root;
        }

        /// <summary>
        /// Creates a new element. Inheriting classes should use this method to create the new element
        /// instead of creating a new TargetElement class. This method can be overridden to create 
        /// an inheriting target element.
        /// </summary>
        public abstract T CreateNewElement(ParsedElement parsedElement, IAutomationHost host);

        /// <summary>
        /// When overriden in a derived class, gets called when a test region is detected. This is called
        /// soley based on the parsing. DRT uses this method to flag DRT elements in order to get
        /// information about a target element easily. Please use these provided elements to access
        /// higher level infomration.
        /// </summary>
        public abstract void TestRegionDetected(T regionElement);

        #endregion Row Count

        #region Properties (6)

        ///<summary>
        /// Gets the tree builder host. (TargetApplication).
        ///</summary>
        internal IAutomationHost Host
        {
            get
            {
                return _host;
            }
        }

        /// <summary>
        /// Gets the DocType element for this DOM (if any).
        /// </summary>
        public T DocType
        {
            get { return _docType; }
        }

        /// <summary>
        /// Returns the root element for this Dom.
        /// </summary>
        public T Root
        {
            get { return _root; }
        }

        /// <summary>
        /// Gets the list of parsed elements.
        /// </summary>
        internal ParsedElement[] ParsedElements
        {
            get { return _parsedElements; }
        }

        #endregion Properties

        #region Internal Methods (4) 

        #endregion Internal Methods

        #region Private Methods (6) 

        #region Tree Mgmt Methods (2) 

        /// <summary>
        /// Override to add your own container tags that must recursively track internal containers.
        /// </summary>
        protected virtual IEnumerable<string> RecursiveContainerTags
        {
            // Empty by default, so TrackRecursiveContainer is never called unless a subclass
            // supplies tags.
            get { return new string[] {};  }
        }

        /// <summary>
        /// Called to validate new additions to the recursive container tags.
        /// </summary>
        protected virtual void TrackRecursiveContainer(T container)
        {
        }

        /// <summary>
        /// Clears any docs set on this element.
        /// </summary>
        protected virtual void ClearTree()
        {
        }


        /// <summary>
        /// Executes the logic build the tree.
        /// </summary>
        private void BuildTree()
        {
            // Empty input leaves no root and no doctype.
            _root = default(T);
            _docType = default(T);
            if (_parsedElements.Length == 0)
            {
                return;
            }

            // Clear tree first
            ClearTree();

            // The first is always the root
            _root = CreateNewElement(_queue.Dequeue(), _host);

            // Optionally are DoctTypes and comments. There can be many comments but only one doctype
            while (_root.ParsedElement.ParsingType == ParsedElementType.DocType 
                || _root.ParsedElement.ParsingType == ParsedElementType.Comment)
            {
                if (_root.ParsedElement.ParsingType == ParsedElementType.DocType)
                {
                    _docType = _root;
                }
                _root = CreateNewElement(_queue.Dequeue(), _host);
            }

            // Set the first node as th current node
            _currentNode = _root;

            // The root gets depth 0, since the counter starts at -1.
            _currentNode.SetDepth(++_depthCounter);

            // Start building process
            if (_parsedElements.Length > 1)
            {
                // Each node is built against whatever the previous step left as the current node,
                // so the order of the queue decides nesting.
                while (_queue.Count > 0)
                {
                    BuildNode(_currentNode, _queue.Dequeue());
                }
            }
        }

        /// <summary>
        /// Returns true if the current tag should autoclose the last open LI tag.
        /// </summary>
        private bool ShouldForceClosePreviousLI(T currentNode)
        {
            // The peeked value is not used, but Peek throws on an empty stack; the only caller
            // runs this while the stack is non-empty.
            T tagElement = _openTagsOptionalClosing.Peek();

            // Walk up through the parents whose end tag is optional until an LI is reached.
            T next = currentNode;
            // Climbs through ancestors whose end tag is optional, stopping at an li or at the
            // first ancestor with a required end tag.
            while (next != null 
                && !"li".Equals(next.ParsedElement.TagName, System.StringComparison.OrdinalIgnoreCase)
                && EndTagIsOptional(next.ParsedElement))
            {
                next = (T)next.GetParent();
            }

            // True when an li is reached or the top is passed; false when a required-end-tag
            // element such as a nested list sits in between, which keeps the outer li open.
            if (next == null || "li".Equals(next.ParsedElement.TagName, System.StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Tags missing from the rules table count as having a required end tag.
        /// </summary>
        private bool EndTagIsOptional(ParsedElement e)
        {
            return ParsingRules.HtmlTagsRules.ContainsKey(e.TagName)
                && ParsingRules.HtmlTagsRules[e.TagName] == EndTagRule.Optional;
        }

        /// <summary>
        /// Logic algorithm that actually builds a single node based on the incoming ParsedElement.
        /// </summary>
        private void BuildNode(T rootNode, ParsedElement rawElement)
        {
            // Depth is always taken from the node the element attaches to, not carried over from
            // the previous call.
            _depthCounter = rootNode.Depth;
            // If element is null, then the tree as been built fully, 
            // return without doing anything
            if (rawElement == null)
            {
                return;
            }

            /*
             * ParsedElements can be text or whitespace. If this element is not a Markup element, then
             * it can be added as a child to the current node.
             */
            if (rawElement.ParsingType != ParsedElementType.Markup)
            {
                // This means it is a TEXT element, and we can just add it to the currentElementTree as a child and return
                rootNode.AddChildNode(CreateNewElement(rawElement, _host));

                // Text, comments and other non-markup become leaf children, and the parent stays
                // current.
                _currentNode = rootNode; // Update the currentNode which is the node that should serve as the next Depth
                return;
            }

            /*
             * If this is a self closing element , then we will add it as a child and proceed to the next element.
             */
            if (rawElement.IsSelfClosing)
            {
                // This means its a self closing tag, and we just add it ot the tree.
                T newElement = CreateNewElement(rawElement, _host);

                // A self-closing tag is one level below its parent and never becomes the current
                // node.
                newElement.SetDepth(++_depthCounter);

                rootNode.AddChildNode(newElement);
                _currentNode = rootNode; // Update the currentNode which is the node that should serve as the next Depth
                return;
            }

            // This is a begin tag. Add and create a new element
            if (rawElement.IsBeginTag)
            {
                // While the rule says that it should close, keep closing elements until you get back to something it does not close.
                while (_openTagsOptionalClosing.Count > 0
                        && StartTagCloses(rawElement.TagName, _openTagsOptionalClosing.Peek().ParsedElement.TagName))
                {
                    // An li directly under ul or ol never closes an earlier li; nor does one whose
                    // nearest li-or-required ancestor is not an li, so a nested list keeps its
                    // outer item open.
                    if ((string.Equals(rawElement.TagName, "li", System.StringComparison.OrdinalIgnoreCase) 
                                && (string.Equals(rootNode.ParsedElement.TagName, "ul", System.StringComparison.OrdinalIgnoreCase)
                                    || string.Equals(rootNode.ParsedElement.TagName, "ol", System.StringComparison.OrdinalIgnoreCase)))
                            || (string.Equals(rawElement.TagName, "li", System.StringComparison.OrdinalIgnoreCase)
                                && !ShouldForceClosePreviousLI(rootNode)))
                    {
                        break;
                    }

                    T closedElement = _openTagsOptionalClosing.Pop();
                    // Popping moves the attach point up to the closed element's parent, so the new
                    // tag becomes a sibling of it.
                    rootNode = (T)closedElement.GetParent();
                    _depthCounter = rootNode.Depth;
                }

                T newElement = CreateNewElement(rawElement, _host);

                newElement.SetDepth(++_depthCounter);

                rootNode.AddChildNode(newElement);

                if (newElement.IsTestRegion)
                {
                    this.TestRegionDetected(newElement);
                }

                if (RecursiveContainerTags.Contains(newElement.ParsedElement.TagName, StringComparer.OrdinalIgnoreCase))
                {
                    TrackRecursiveContainer(newElement);
                }

                // Parser-recorded end tag: the new element becomes the current node and waits for
                // its explicit close.
                if (HasMatchingClosingTag(rawElement))
                {
                    _currentNode = newElement;
                }
                else if (EndTagIsOptional(rawElement))
                {
                    _currentNode = newElement;
                    _openTagsOptionalClosing.Push(newElement);
                }
                else
                {
                    // The new element doesn't have its end element anywhere.
                    _currentNode = rootNode;
                }

                return;
            }

            // This is an End element, add as a child and call the next.
            if (IsMatchingClosingElement(rootNode, rawElement))
            {
                // Drops optional-close entries deeper than the node being closed; they end with
                // their ancestor and must not be closed again later.
                while (_openTagsOptionalClosing.Count > 0
                    && _openTagsOptionalClosing.Peek().Depth > rootNode.Depth)
                {
                    // The element this is closing is on the open operational
                    // closing collection, and wont be popped by the next if
                    // clause.
                    // This right here only happens with self closing bogus or
                    // closed by another block element rule.
                    _openTagsOptionalClosing.Pop();
                }

                T newElement = CreateNewElement(rawElement, _host);

                // Update the begin element to reference the end element, so we can know the bounds of this tag
                rootNode.SetClosingTag(newElement);

                // If this not the root node with no parent, then 
                // we can set the current node to its parent to pick the next tag
                // ELse this is the root start and end element and we just ignore it
                // and all text after it.
                if (rootNode.GetParent() != null && _queue.Count !=0)
                {
                    _currentNode = (T)rootNode.GetParent();
                }
                return;
            }

            // We need to set a cost for closing the previous tag.
            int cost = FindCloseCost(rawElement, rootNode);
            int index = 0;
            int lowest = cost;
            ParsedElement[] q = _queue.ToArray();
            // Scans the run of end tags at the front of the queue while each one is cheaper than
            // the best so far.
            while (index < q.Length && q[index].ParsingType == ParsedElementType.Markup && q[index].IsEndTag)
            {
                int i = FindCloseCost(q[index], rootNode);
                if (i < lowest)
                {
                    lowest = i;
                    index++;
                }
                else
                {
                    break;
                }
            }

            // The index now points at the last cheaper end tag found; -1 means none was found.
            index--;
            if (index >= 0 && lowest < cost)
            {
                // The current end tag is treated as orphaned and ignored so the following cheaper
                // end tags close the open elements. Only the end tags before the chosen one are
                // dequeued and marked; the chosen one is left to be processed next.
                rawElement.ChangeTypeToOrphanedClosingTag();
                if (index != 0)
                {
                    for (int j = 0; j < index; j++)
                    {
                        _queue.Dequeue().ChangeTypeToOrphanedClosingTag();
                    }
                }
                return;
            }

            // this seems to be a closing element that does not have its beginning.
            for (T parent = (T)rootNode.GetParent(); parent != null; parent = (T)parent.GetParent())
            {
                if (IsMatchingClosingElement(parent, rawElement))
                {
                    // Optional-close entries under the closed ancestor end with it.
                    while (_openTagsOptionalClosing.Count > 0
                        && _openTagsOptionalClosing.Peek().Depth > parent.Depth)
                    {
                        _openTagsOptionalClosing.Pop();
                    }

                    if (parent.GetParent() != null)
                    {
                        _currentNode = (T)parent.GetParent();
                        return;
                    }
                    else
                    {
                        _currentNode = parent;
                        return;
                    }
                }
            }

            // If we could not find a way to resolve this, its just a closing element somewhere in the tree     
            rawElement.ChangeTypeToOrphanedClosingTag();
            _currentNode = rootNode;
        }

        /// <summary>
        /// Finds the cost to close a begin element which has no closing element.
        /// </summary>
        private int FindCloseCost(ParsedElement toClose, T lastOpen, int cost = 0)
        {
            if (IsMatchingClosingElement(lastOpen, toClose))
            {
                return cost;
            }
            if (lastOpen.GetParent() == null)
            {
                return int.MaxValue;
            }
            else
            {
                return FindCloseCost(toClose, (T)lastOpen.GetParent(), cost + 1);
            }
        }

        /// <summary>
        /// Return true if the the startTag should close the elment with stackTag.
        /// </summary>
        protected virtual bool StartTagCloses(string startTag, string stackTag)
        {
            if(string.Equals(startTag, stackTag, StringComparison.OrdinalIgnoreCase)) {
                return true;
            }
            return false;
        }
        #endregion Region Row Count

        #region Helpers Methods (2) 

        /// <summary>
        /// Returns true or false if this element has a matching closing tag.
        /// </summary>
        private bool HasMatchingClosingTag(ParsedElement element)
        {
            bool retVal = false;

            string tagName = element.TagName;

            // EndTagsMap is keyed by tag name and then by the begin tag's TagNameIndex, so the
            // match is for this specific occurrence, not just any end tag of the name.
            if (_parser.EndTagsMap.ContainsKey(tagName))
            {
                retVal = _parser.EndTagsMap[tagName].ContainsKey(element.TagNameIndex);
            }

            return retVal;
        }

        /// <summary>
        /// Returns true or false if the endElement is an end element of the beginElement.
        /// </summary>
        private static bool IsMatchingClosingElement(T beginElement, ParsedElement endElement)
        {
            // Tag names are compared ignoring case.
            if (beginElement.ParsedElement.TagName.Equals(endElement.TagName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }
        #endregion Region Row Count

        #endregion Private Methods
    }
}
