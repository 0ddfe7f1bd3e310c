/*
 * Declares an email input by deriving from HtmlInputText and overriding only ValidationType to
 * return InputElementType.Email; all text handling comes from the base class.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// An INPUT of type EMAIL
    /// </summary>
    public class HtmlInputEmail : HtmlInputText
    {
        #region Constructors
        public HtmlInputEmail(Element element) : base(element) { }
        public HtmlInputEmail() : base() { }
        protected override InputElementType ValidationType { get { return InputElementType.Email; } }
        #endregion
    }
}
