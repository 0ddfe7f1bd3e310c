namespace Telerik.WebAii.Controls.Html
{
    using System;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// A Rad control wrapper that enable users to get references and perform actions on a RadColorPicker.
    /// </summary>
    public class RadColorPicker : HtmlDiv
    {
        private HtmlFindExpression locator;

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public RadColorPicker()
        {
            this.InitializeLocator();
        }

        /// <summary>
        /// Wraps a element as a HtmlControl.
        /// </summary>
        /// <param name="element">the element</param>
        public RadColorPicker(Element element)
            : base(element)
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
        /// Gets the client-side locator for this control.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // Client calls resolve through this element's id.
                return string.Format("$find('{0}')", this.ID);
            }
        }

        #region Public properties

        /// <summary>
        /// Gets the icon of the color picker.
        /// </summary>
        public ColorPickerIcon Icon
        {
            get
            {
                // The icon and palette are looked up by the ids "<id>_label" and "<id>_palette".
                return this.Find.ById<ColorPickerIcon>(this.ID + "_label");
            }
        }

        /// <summary>
        /// Gets the palette.
        /// </summary>
        public ColorPickerPalette Palette
        {
            get 
            {
                return this.Find.ById<ColorPickerPalette>(this.ID + "_palette");
            }
        }

        /// <summary>
        /// Gets the columns count.
        /// </summary>
        public int Columns
        {
            get
            {
                // Reads a field of the client object directly rather than through a getter.
                return this.CallMethod<int>("_columns");
            }
        }

        /// <summary>
        /// Gets or sets whether the control is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.CallMethod<bool>("get_enabled()");
            }

            set
            {
                this.CallMethod<string>(string.Format("set_enabled({0})", value ? "true" : "false"));
            }
        }

        /// <summary>
        /// Gets or sets the selected Color.
        /// </summary>
        public string SelectedColor
        {
            get
            {
                return this.CallMethod<string>("get_selectedColor()");
            }

            set
            {
                // Escapes backslashes and single quotes so the value stays inside the quoted
                // script argument. For example, a'b becomes a\'b.
                this.CallMethod<string>(string.Format("set_selectedColor('{0}')", EscapeScriptString(value)));
            }
        }

        /// <summary>
        /// Gets whether the icon is displayed.
        /// </summary>
        public bool ShowIcon
        {
            get
            {
                return this.CallMethod<bool>("_showIcon");
            }
        }


        /// <summary>
        /// Gets whether the palette is displayed.
        /// </summary>
        public bool PaletteDisplayed
        {
            get
            {
                return this.CallMethod<bool>("_paletteDisplayed");
            }
        }
        #endregion
 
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
        /// ControlAssert object that provides assertion methods for this control.
        /// </summary>
        /// <returns>The RadControlAssert object.</returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Shows the palette.
        /// </summary>
        public void ShowPalette()
        {
            this.CallMethod<string>("showPalette()");
            // Refreshes the wrapper after the palette opens so later reads see the updated DOM.
            this.Refresh();
        }

        /// <summary>
        /// Hides the palette.
        /// </summary>
        public void HidePalette()
        {
            this.CallMethod<string>("hidePalette()");
        }

        #region Private methods

        /// <summary>
        /// Initializes the locator expression.
        /// </summary>
        private void InitializeLocator()
        {
            // Matches any div whose class contains "RadColorPicker".
            this.locator = new HtmlFindExpression("class=~RadColorPicker", "TagName=div");
        }

        /// <summary>
        /// Escapes a value for use inside a single-quoted script string.
        /// </summary>
        private static string EscapeScriptString(string value)
        {
            // Backslashes are escaped first, so the backslashes added for quotes are not doubled
            // again. A null value stays null.
            return value == null ? null : value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        #endregion
    }
}
