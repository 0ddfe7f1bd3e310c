/*
 * Lets XPath run over a tree of DesktopElement objects: element steps match on ControlTypeName,
 * and attribute tests read properties through PropertyRegistrar. Each instance is a cursor holding
 * the current element, a depth counter and an attribute index. An index of -1 means the cursor
 * sits on an element; any other value means it sits on that registrar property of the current
 * element. Child moves stop at maxDepth counted from the root. Only navigators over the same root
 * are accepted by MoveTo and IsSamePosition.
 */
using System.Xml;
using System.Xml.XPath;
using ArtOfTest.WebAii.Core;
using System.Linq;

namespace ArtOfTest.WebAii.DesktopAutomation.XPath
{
    internal class DesktopElementXPathNavigator : XPathNavigator
    {
        private const int NO_ATTRIBUTE = -1;

        private DesktopElement currentElement;
        private DesktopElement root;

        /// <summary>
        /// Limit on how many child steps below the root MoveToFirstChild may take. currentDepth
        /// counts the steps taken, MoveToRoot resets it, and it changes only on child and parent
        /// moves.
        /// </summary>
        private int maxDepth;
        private int currentDepth;

        private int attributeIndex = NO_ATTRIBUTE;

        private bool IsInAttributeMode => attributeIndex != NO_ATTRIBUTE;

        public DesktopElementXPathNavigator(DesktopElement root, int maxDepth)
        {
            this.root = root;
            this.currentElement = root; // No one needs to know that we need to cache the root element (using it in GetAttribute triggers unnecessary evaluations).
            this.maxDepth = maxDepth;
        }

        #region XPathNavigator impl

        public override XmlNameTable NameTable => null;

        public override string NamespaceURI => string.Empty;

        public override string Prefix => string.Empty;

        public override string BaseURI => string.Empty;

        public override bool IsEmptyElement => false;

        public override XPathNodeType NodeType
        {
            get
            {
                if (IsInAttributeMode)
                    return XPathNodeType.Attribute;

                // The root element reports XPathNodeType.Root rather than Element, so it acts as
                // the document node. The test uses PointsToSameAs, not reference equality.
                if (this.currentElement.PointsToSameAs(root))
                    return XPathNodeType.Root;

                return XPathNodeType.Element;
            }
        }

        public override string Value
        {
            get
            {
                if (IsInAttributeMode)
                    return PropertyRegistrar.GetPropertyValue(attributeIndex, this.currentElement);

                return this.currentElement?.ControlTypeName;
            }
        }

        /// <summary>
        /// True on every element node and false on attributes. It does not check whether
        /// PropertyRegistrar holds any properties.
        /// </summary>
        public override bool HasAttributes => !this.IsInAttributeMode;

        public override object UnderlyingObject => this.currentElement;

        public override string Name => this.LocalName;

        public override string LocalName
        {
            get
            {
                if (IsInAttributeMode)
                    return PropertyRegistrar.GetPropertyName(attributeIndex);

                // Element names are control type names with an empty namespace. An XPath step such
                // as Button therefore matches elements whose ControlTypeName is Button.
                return this.currentElement?.ControlTypeName;
            }
        }

        public override bool MoveToFirstAttribute()
        {
            if (IsInAttributeMode)
                return false;

            this.attributeIndex = 0; // First attribute.
            return true;
        }

        public override bool MoveToNextAttribute()
        {
            if (!IsInAttributeMode)
                return false;

            // Moves through registrar positions 0 to count-1. With 5 properties, index 3 advances
            // to 4, while index 4 returns false and leaves the cursor on the last attribute.
            var count = PropertyRegistrar.GetPropertyCount();
            if (this.attributeIndex >= count - 1)
                return false;

            ++this.attributeIndex;
            return true;
        }

        public override string GetAttribute(string localName, string namespaceUri)
        {
            if (this.IsInAttributeMode)
                return string.Empty; // Attributes have no attributes.

            try
            {
                // Looks the property up by name for the current element, and namespaceUri is
                // ignored. Any exception from the lookup or the extractor turns into an empty
                // string below.
                return PropertyRegistrar.GetPropertyValue(localName, this.currentElement);
            }
            catch
            {
                return string.Empty; // No exceptions must be thrown from this method.
            }
        }

        public override bool MoveToAttribute(string localName, string namespaceUri)
        {
            if (this.IsInAttributeMode)
                return false; // Already in attribute mode. Cannot seek attributes.

            // namespaceUri is ignored. A negative index means the registrar does not know the
            // name, and the cursor then stays on the element.
            var attributeIndex = PropertyRegistrar.GetPropertyIndex(localName);
            if (attributeIndex < 0)
                return false; // No such attribute.

            this.attributeIndex = attributeIndex;
            return true;
        }

        public override bool MoveToFirstNamespace(XPathNamespaceScope namespaceScope) => false; // We have no namespaces.

        public override bool MoveToNextNamespace(XPathNamespaceScope namespaceScope) => false; // We have no namespaces.

        public override void MoveToRoot()
        {
            this.attributeIndex = NO_ATTRIBUTE;
            this.currentElement = root;
            this.currentDepth = 0;
        }

        public override bool MoveToNext()
        {
            // No next sibling in attribute mode.
            if (IsInAttributeMode)
                return false;

            var nextSibling = this.currentElement.GetNextSibling();
            if (nextSibling == null)
                return false;

            this.currentElement = nextSibling;
            return true;
        }

        public override bool MoveToPrevious()
        {
            // No previous sibling in attribute mode.
            if (IsInAttributeMode)
                return false;

            var prevSibling = this.currentElement.GetPreviousSibling();
            if (prevSibling == null)
                return false;

            this.currentElement = prevSibling;
            return true;
        }

        public override bool MoveToFirstChild()
        {
            if (IsInAttributeMode)
                return false; // No child in attribute mode.

            // Example with maxDepth 2: the root at depth 0 can reach a child at depth 1 and a
            // grandchild at depth 2, but nothing deeper. With maxDepth 0, all children of the root
            // are hidden.
            if (this.currentDepth >= this.maxDepth)
                return false; // Reached max depth.

            var firstChild = this.currentElement.GetChildren().FirstOrDefault();
            if (firstChild == null)
                return false;

            this.currentElement = firstChild;
            this.currentDepth++;
            return true;
        }

        public override bool MoveToParent()
        {
            if (IsInAttributeMode)
            {
                // Leaving an attribute returns to its owning element, which stays in
                // currentElement throughout attribute mode.
                this.attributeIndex = NO_ATTRIBUTE;
                return true;
            }

            // Parent moves stop at the root element, whatever its real parent in the desktop tree.
            if (this.currentElement.PointsToSameAs(root))
                return false; // No parent for the root element.

            this.currentElement = this.currentElement.GetParent();
            this.currentDepth--;
            return true;
        }

        public override bool MoveTo(XPathNavigator other)
        {
            var otherNav = other as DesktopElementXPathNavigator;
            if (otherNav == null)
                return false;

            // Navigators over different roots never share positions, so the move is refused and
            // this cursor is left unchanged.
            if (!root.PointsToSameAs(otherNav.root))
                return false; // Hopefully incorrect navs will not be tried with this.

            // Move.
            this.currentElement = otherNav.currentElement;
            this.attributeIndex = otherNav.attributeIndex;
            this.currentDepth = otherNav.currentDepth;
            // maxDepth is copied too, so after the move this cursor follows the other navigator's
            // depth limit.
            this.maxDepth = otherNav.maxDepth;

            return true;
        }

        public override bool MoveToId(string id) => false; // We have no ID attribute.

        public override bool IsSamePosition(XPathNavigator other)
        {
            var otherNav = other as DesktopElementXPathNavigator;
            if (otherNav == null)
                return false;

            if (!root.PointsToSameAs(otherNav.root))
                return false; // Hopefully incorrect navs will not be tried with this.

            // Positions match only when both the element and the attribute index match, so an
            // element and one of its attributes are different positions.
            return currentElement.PointsToSameAs(otherNav.currentElement) && attributeIndex == otherNav.attributeIndex;
        }

        public override XPathNavigator Clone()
        {
            // The copy shares the root and the current element object but keeps its own index and
            // depth, so moving either navigator does not move the other.
            return new DesktopElementXPathNavigator(this.root, this.maxDepth)
            {
                currentElement = this.currentElement,
                attributeIndex = this.attributeIndex,
                currentDepth = this.currentDepth,
            };
        }

        #endregion
    }
}
