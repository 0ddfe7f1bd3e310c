using System.Collections;
using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps one li of the gallery's thumbnails list; it reads its position from the DOM and has no
    /// client-side locator.
    /// </summary>
    public class ThumbnailListItem : HtmlContainerControl
    {
        #region Constructors

        ///<summary>
        /// Initializes a new instance of the <see cref="ThumbnailListItem"/> class.
        /// </summary>
        public ThumbnailListItem()
        {
            InitializeThumbnailItemLocator();
        }
        
        ///<summary>
        /// Initializes a new instance of the <see cref="ThumbnailListItem"/> class with a specified element.
        /// </summary>
        public ThumbnailListItem(Element element) : base(element)
        {
            InitializeThumbnailItemLocator();
        }

        #endregion

        #region Private Fields
        IFindExpression expressionList;
        #endregion
        #region Public Properties

        /// <summary>
        /// Get the HtmlFindExpression.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return expressionList;
            }
        }
        public int ItemIndex
        {
            get
            {
                // The list is fetched fresh on each call, so the index reflects the current DOM,
                // not the state at assignment.
                IList<HtmlListItem> list = new List<HtmlListItem>(this.Parent<RadImageGallery>().Find.ByAttributes<HtmlUnorderedList>(new string[] { "class=~rigThumbnailsList" }).Find.AllControls<HtmlListItem>());
                for (int i = 0; i < list.Count; i++)
                {
                    // Elements are compared by absolute tag index, since two wrappers for one
                    // element are different objects.
                    if (BaseElement.AbsoluteTagIndex == list[i].BaseElement.AbsoluteTagIndex)
                    {
                        return i;
                    }
                }
                // A thumbnail not found in the list also yields 0, which cannot be told apart from
                // the first item.
                return 0;
            }
        }
        #endregion
        
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateControl();
        }
        #region Helper methods
        void InitializeThumbnailItemLocator()
        {
            // Create Locator expression for the thumbnails list. Set it to look for '<ul class="~rigThumbnailsList" tagname=ul>' tag.
            HtmlFindExpression list = new HtmlFindExpression("class=~rigThumbnailsList", "tagname=ul");

            // Create Locator expression for ThumbnailListItem. Set it to look for '<li>' tag under the thumbnails list.
            HtmlFindExpression item = new HtmlFindExpression("tagname=li");
            // The -1 offset lets the list be any ancestor level above the li, not only its direct
            // parent.
            item.AddHierarchyConstraint(new HierarchyConstraint(list, new int[] { -1 })); // Look for the thumbnails list as a parent.
            
            // Get expression out.
            expressionList = item;
        }
        #endregion
    }
}
