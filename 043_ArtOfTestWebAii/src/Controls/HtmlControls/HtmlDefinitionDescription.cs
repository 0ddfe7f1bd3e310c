/*
 * Wraps an HTML dd element. AssignElement checks for the dd tag once the base has taken the
 * element, and Description returns the inherited TextContent unchanged.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Represents an HTML definition description element
    /// </summary>
    public class HtmlDefinitionDescription : HtmlContainerControl
    {
        #region Constructors
        public HtmlDefinitionDescription(Element e) : base(e) { }
        public HtmlDefinitionDescription() : base() { }
        #endregion		

        #region Functions

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            ValidateTag("dd");
        }

        #endregion

        #region Public wrapper properties

        public string Description
        {
            get { return TextContent; }
        }
        #endregion
    }
}
