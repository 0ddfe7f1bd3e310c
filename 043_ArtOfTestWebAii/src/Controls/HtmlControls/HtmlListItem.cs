using System;
using System.Linq;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Represents an HTML item list element (li)
    /// </summary>
    public class HtmlListItem : HtmlContainerControl
    {
        #region Constructors
        public HtmlListItem(Element  e) : base(e) { }
        public HtmlListItem() : base() { }
        #endregion		

        #region Functions

        /// <summary>
        /// Binds the element, then requires the tag "li".
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            ValidateTag("li");
        }

        /// <summary>
        /// Returns the order of the item in list. 0 is the first item,
        /// 1 is the second item and so on. Note that this link must be
        /// part of an UnorderedList or OrderedList. Otherwise an 
        /// exception will be thrown.
        /// </summary>
        /// <returns></returns>
        public int GetItemOrder()
        {
            Element parent = BaseElement.Parent;

            if (parent == null)
                throw new NullReferenceException("Parent element of this list item is null.");

            // This tag test is case-sensitive, unlike the "li" filter below, so an uppercase OL or
            // UL parent falls to the exception.
            if (parent.TagName == "ol" || parent.TagName == "ul")
            {
                Element[] siblings =
                    parent.As<HtmlControl>().ChildNodes.Where(
                        e => e.TagName.Equals("li", 
                        StringComparison.OrdinalIgnoreCase)
                        ).ToArray();

                // index always equals absIndex; the position counts only li siblings, not other
                // child nodes.
                int absIndex, index = -1;
                for(absIndex = 0; absIndex < siblings.Length; absIndex++)
                {
                    index++;

                    // Matching is by absolute tag index, so the item is found even when this
                    // wrapper is a different object from the sibling.
                    if(siblings[absIndex].AbsoluteTagIndex == this.BaseElement.AbsoluteTagIndex)
                    {
                        return index;
                    }
                }
                // Reached only if the parent's li children do not include this element.
                throw new ArgumentException("Unable to find the item's order!");
                
            }
            else
                throw new ArgumentException(
                    string.Format(
                    "The parent element of this list item is not an 'OrderedList' or an 'UnorderedList'. It is '{0}',", parent.TagName));
        }
        #endregion
    }
}
