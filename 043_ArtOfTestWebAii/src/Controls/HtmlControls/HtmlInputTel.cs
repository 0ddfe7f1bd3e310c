using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// A class designated for working with a HTML5 tel input element.
    /// </summary>
    public class HtmlInputTel : HtmlInputText
    {
        /// <summary>
        /// HTML5 tel input constructor.
        /// </summary>
        /// <param name="element">An <see cref="Element"/></param>
        public HtmlInputTel(ObjectModel.Element element) : base(element)
        {
            
        }

        /// <summary>
        /// HTML5 tel input constructor.
        /// </summary>
        public HtmlInputTel()
        {
            
        }

        /// <summary>
        /// Makes the base input checks apply the rules for the tel input type.
        /// </summary>
        protected override InputElementType ValidationType => InputElementType.Tel;
    }
}
