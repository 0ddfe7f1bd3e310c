/*
 * Wraps an HTML dt element. AssignElement checks the tag after the base assignment, and Term
 * returns the inherited TextContent, the counterpart of the dd wrapper that HtmlDefinitionList
 * returns alongside it.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Represents an HTML definition term element
    /// </summary>
    public class HtmlDefinitionTerm : HtmlContainerControl
    {
        #region Constructors
        public HtmlDefinitionTerm(Element e) : base(e) { }
        public HtmlDefinitionTerm() : base() { }
        #endregion		

        #region Functions

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            ValidateTag("dt");
        }

        #endregion

        #region Public wrapper properties

        public string Term
        {
            get { return TextContent; }
        }
        #endregion
    }
}
