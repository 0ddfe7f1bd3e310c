namespace Telerik.WebAii.Controls.Html
{
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// A Rad control wrapper that enable users to get references and perform actions on the palette of a RadColorPicker.
    /// </summary>
    public class ColorPickerPalette : HtmlContainerControl
    {
        private HtmlFindExpression slocator;

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public ColorPickerPalette()
        {
            this.InitializeColorPickerPaletteLocator();
        }

        /// <summary>
        /// Wraps a element as a HtmlControl.
        /// </summary>
        /// <param name="element">the element</param>
        public ColorPickerPalette(Element element) : base(element)
        {
            this.InitializeColorPickerPaletteLocator();
        }

        /// <summary>
        /// Gets the custom find locator expression for this control.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get
            {
                return this.slocator;
            }
        }

        /// <summary>
        /// Gets and sets the selected Color.
        /// </summary>
        public string SelectedColor
        {
            get
            {
                // Reads and writes go through the enclosing RadColorPicker, so the palette must
                // sit inside one.
                return this.Parent<RadColorPicker>().SelectedColor;
            }
            set
            {
                this.Parent<RadColorPicker>().SelectedColor = value;
            }
        }

        /// <summary>
        /// Assigns the specific element reference to this object.
        /// </summary>
        /// <param name="e">The element reference.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // Check for failure to populate element.
            this.ValidateControl();
        }

        #region Private methods

        /// <summary>
        /// Initializes the locator expression.
        /// </summary>
        private void InitializeColorPickerPaletteLocator()
        {
            // Matches any div whose class contains "rcpPalette".
            this.slocator = new HtmlFindExpression("class=~rcpPalette", "TagName=div");
        }

        #endregion
    }
}
