using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadColorPicker
{
    /// <summary>
    /// Custom HtmlControl for RadColorPickerPalette.
    /// </summary>
    public class RadColorPickerPaletteHtmlControl : HtmlContainerControl
    {
        /// <summary>
        /// Set by both constructors, so Locator always returns an initialized value.
        /// </summary>
        private FindParam slocator;

        /// <summary>
        /// Create a new RadColorPickerPaletteHtmlControl that will be initialized with the associated
        /// elements when this element is found.
        /// </summary>
        public RadColorPickerPaletteHtmlControl()
        {
            InitializeColorPickerPaletteLocator();
        }

        /// <summary>
        /// Create a new RadColorPickerPaletteHtmlControl from the associated Element passed.
        /// </summary>
        public RadColorPickerPaletteHtmlControl(Element element) : base(element)
        {
            InitializeColorPickerPaletteLocator();
        }

        /// <summary>
        /// The FindParam for the color picker palette.
        /// </summary>
        public override FindParam Locator
        {
            get { return slocator; }
        }

        /// <summary>
        /// Gets the selected color of the palette.
        /// </summary>
        public string SelectedColor
        {
            get 
            {
                // The anchor marked "selectedcolor" is searched inside this palette, and its inner
                // text is taken as the color.
                HtmlAnchor innerAnchor = Find.ByAttributes<HtmlAnchor>("class=selectedcolor");
                return innerAnchor.InnerText;
            }
        }

        /// <summary>
        /// Assigns an Element object that represents this object and
        /// validates that the element specified is the expected
        /// type for this Control object. If validation fails an exception
        /// is thrown. If no exception is thrown, the element has been validated
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            // The element is checked against the locator right after assignment; a mismatch
            // throws.
            base.ValidateControl();
        }

        /// <summary>
        /// Selects the given color through the parent color picker.
        /// </summary>
        /// <param name="colorName">The color to select.</param>
        public void SelectColor(string colorName)
        {
            // The color is set through the parent color picker's client API rather than by
            // clicking a swatch.
            RadColorPickerHtmlControl ctl = this.BaseElement.As<RadColorPickerPaletteHtmlControl>().Parent<RadColorPickerHtmlControl>();
            // The name is passed to the picker unchanged; escaping happens in the picker's setter.
            ctl.SelectedColor = colorName;
        }

        void InitializeColorPickerPaletteLocator()
        {
            // The partial "=~" match accepts any div whose class contains "palette".
            slocator = new FindParam(string.Format("class=~{0}", "palette"));
            slocator.TagName = "div";
        }
    }
}
