/*
 * Wraps an HTML dl element and exposes its dd and dt children as typed controls.
 */
using System;
using System.Linq;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Represents an HTML definition list element
    /// </summary>
    public class HtmlDefinitionList : HtmlContainerControl
    {
        #region Constructors
        public HtmlDefinitionList(Element  e) : base(e) { }
        public HtmlDefinitionList() : base() { }
        #endregion		

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            ValidateTag("dl");
        }

        #region Public wrapper functions
        public HtmlDefinitionDescription[] Descriptions
        {
            get
            {
                // Filters ChildNodes to tags named dd, ignoring case so DD also matches, then
                // wraps them with directDescendantsOnly set. Only ChildNodes are searched, so a dd
                // nested deeper, for instance inside a div within the list, is not included.
                return Find.GetStronglyTypedCollection<HtmlDefinitionDescription>(
                    ChildNodes
                    .Where(tag => tag.TagName.Equals("dd", StringComparison.OrdinalIgnoreCase))
                    .ToList()
                    , directDescendantsOnly: true)
                    .ToArray();
            }
        }

        public HtmlDefinitionTerm[] Terms
        {
            get
            {
                // Same filtering as Descriptions, with dt in place of dd.
                return Find.GetStronglyTypedCollection<HtmlDefinitionTerm>(
                  ChildNodes
                  .Where(tag => tag.TagName.Equals("dt", StringComparison.OrdinalIgnoreCase))
                  .ToList()
                  , directDescendantsOnly: true)
                  .ToArray();
            }
        }
        #endregion
    }
}
