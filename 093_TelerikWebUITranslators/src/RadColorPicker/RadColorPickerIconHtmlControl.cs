using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadColorPicker
{
    /// <summary>
    /// Represents a wrapper for the RadColorPicker's ShowPickerImg HTML control.
    /// </summary>
    public class RadColorPickerIconHtmlControl : HtmlContainerControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadColorPickerIconHtmlControl"/> class.
        /// </summary>
        public RadColorPickerIconHtmlControl()
        {
            // Both constructors use the same locator so the wrapper matches the same way however
            // it is created.
            InitializeLocator();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadColorPickerIconHtmlControl"/> class.
        /// </summary>
        /// <param name="element">
        /// The <see cref="Element"/> object that will be used to wrap the Color Picker icon HTML element.
        /// </param>
        public RadColorPickerIconHtmlControl(Element element)
            : base(element)
        {
            InitializeLocator();
        }

        private FindParam locator;

        /// <summary>
        /// Built once per instance and returned as is.
        /// </summary>
        public override FindParam Locator { get { return this.locator; } }

        /// <summary>
        /// Gets a bool value indicating whether the color picker palette is currently showing.
        /// </summary>
        public bool IsPaletteDisplayed
        {
            get
            {
                // Palette state belongs to the enclosing color picker, so this property and the
                // show and hide methods all defer to the parent wrapper.
                return this.Parent<RadColorPickerHtmlControl>().IsPaletteDisplayed;
            }
        }

        /// <summary>
        /// Assigns the element.
        /// </summary>
        /// <param name="e">The element that this control wrapper should wrap.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            // The element is checked right after it is assigned, so a mismatch is caught
            // immediately.
            ValidateControl();
        }

        /// <summary>
        /// Shows the Color Picker palette.
        /// </summary>
        public void ShowPalette()
        {
            Parent<RadColorPickerHtmlControl>().ShowPalette();
        }

        /// <summary>
        /// Hides the Color Picker palette.
        /// </summary>
        public void HidePalette()
        {
            Parent<RadColorPickerHtmlControl>().HidePalette();
        }

        private void InitializeLocator()
        {
            // Matches label elements whose class contains "icon".
            locator = new FindParam(new string[] { String.Format("class=~{0}", "icon") });
            this.locator.TagName = "label";
        }
    }
}
