using System;
using ArtOfTest.WebAii.Core;
using System.Linq;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Represents an HTML unordered list element
    /// </summary>
    public class HtmlUnorderedList : HtmlContainerControl
    {
        #region Constructors
        public HtmlUnorderedList(Element  e) : base(e) { }
        public HtmlUnorderedList() : base() { }
        #endregion		

        #region Functions

        /// <summary>
        /// Binds the element, then requires the tag "ul".
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateTag("ul");
        }
        #endregion

        #region Public wrapper functions
        /// <summary>
        /// Only li elements that are direct children; nested list items are excluded.
        /// </summary>
        public HtmlListItem[] Items
        {
            get
            {
                return Find.GetStronglyTypedCollection<HtmlListItem>(
                    ChildNodes
                    .Where(tag =>tag.TagName.Equals("li", StringComparison.OrdinalIgnoreCase))
                    .ToList()
                    , directDescendantsOnly: true).ToArray();
            }
        }

        /// <summary>
        /// Return all item element even if they are embedded in other
        /// another control that is not this unordered list control.
        /// </summary>
        public HtmlListItem[] AllItems
        {
            // Every descendant li, including those of nested lists.
            get
            {
                return Find.AllControls<HtmlListItem>().ToArray();
            }
        }
        #endregion
    }
}
