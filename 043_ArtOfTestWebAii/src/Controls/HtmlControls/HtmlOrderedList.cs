using System;
using ArtOfTest.WebAii.Core;
using System.Linq;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Represents an HTML ordered list element
    /// </summary>
    public class HtmlOrderedList : HtmlContainerControl
    {
        #region Constructors
        public HtmlOrderedList(Element e) : base(e) { }
        public HtmlOrderedList() : base() { }
        #endregion		

        #region Functions

        /// <summary>
        /// Binds the element, then requires the tag "ol".
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            ValidateTag("ol");
        }
        #endregion

        #region Public wrapper functions
        /// <summary>
        /// Only li elements that are direct children; items in nested lists are excluded.
        /// </summary>
        public HtmlListItem[] Items
        {
            get
            {
                return Find.GetStronglyTypedCollection<HtmlListItem>(
                    ChildNodes.Where(tag =>
                    tag.TagName.Equals("li", StringComparison.OrdinalIgnoreCase)).ToList()
                    , directDescendantsOnly: true).ToArray();
            }
        }

        /// <summary>
        /// Return all item element even if they are embedded in other
        /// another control that is not this ordered list control.
        /// </summary>
        public HtmlListItem[] AllItems
        {
            // Searches every descendant, so items of nested lists are included as well.
            get
            {
                return Find.AllControls<HtmlListItem>().ToArray();
            }
        }
        #endregion
    }
}
