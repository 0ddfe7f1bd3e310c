namespace Telerik.WebAii.Controls.Html
{
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// A Rad control wrapper that enable users to get references and perform actions on the icon of a RadColorPicker.
    /// </summary>
    public class ColorPickerIcon : HtmlContainerControl
    {
        private HtmlFindExpression locator;

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public ColorPickerIcon()
        {
            this.InitializeLocator();
        }

        /// <summary>
        /// Wraps a element as a HtmlControl.
        /// </summary>
        /// <param name="element">the element</param>
        public ColorPickerIcon(Element element) : base(element)
        {
            this.InitializeLocator();
        }

        /// <summary>
        /// Gets the custom find locator expression for this control.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get
            {
                return this.locator;
            }
        }

        /// <summary>
        /// Gets whether the palette is displayed.
        /// </summary>
        public bool PaletteDisplayed
        {
            get
            {
                // Delegates to the enclosing RadColorPicker, so the icon must sit inside one.
                return this.Parent<RadColorPicker>().PaletteDisplayed;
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

        /// <summary>
        /// Shows the palette.
        /// </summary>
        public void ShowPalette()
        {
            // Opening and closing the palette are handled by the owning picker's client object.
            this.Parent<RadColorPicker>().ShowPalette();
        }

        /// <summary>
        /// Hides the palette.
        /// </summary>
        public void HidePalette()
        {
            this.Parent<RadColorPicker>().HidePalette();
        }

        #region Private methods

        /// <summary>
        /// Initializes the locator expression.
        /// </summary>
        private void InitializeLocator()
        {
            // Matches any div whose class contains "rcpIcon".
            this.locator = new HtmlFindExpression("class=~rcpIcon", "TagName=div");
        }

        #endregion
    }
}
