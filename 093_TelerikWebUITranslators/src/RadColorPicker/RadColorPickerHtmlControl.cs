using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Extensions;
using System.Xml.Serialization;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadColorPicker
{
    /// <summary>
    /// Custom HtmlControl for RadColorPicker.
    /// </summary>
    public class RadColorPickerHtmlControl : HtmlTable
    {
        /// <summary>
        /// The locator is built by both constructors; the client id is filled in only once the
        /// element validates.
        /// </summary>
        private FindParam locator;
        private string colorPickerClientId;

        /// <summary>
        /// Create a new RadColorPickerHtmlControl that will be initialized with the associated
        /// elements when this element is found.
        /// </summary>
        public RadColorPickerHtmlControl()
        {
            InitializeLocator();
        }

        /// <summary>
        /// Create a new RadColorPickerHtmlControl from the associated Element passed.
        /// </summary>
        public RadColorPickerHtmlControl(Element element) : base(element)
        {
            InitializeLocator();
        }

        /// <summary>
        /// The FindParam for the color picker.
        /// </summary>
        public override FindParam Locator
        {
            get { return locator; }
        }

        /// <summary>  Used to access methods/properties on this object using the Telerik Client Api when this is not the TopElement.  </summary>
        public override string ClientSideLocator
        {
            // For example, a picker with id "ColorPicker1" is reached through
            // "$find('ColorPicker1')".
            get { return string.Format(@"$find('{0}')",colorPickerClientId); }
        }

        /// <summary> Gets the color picker id. </summary>
        public string ColorPickerClientId
        {
            get { return colorPickerClientId; }
        }

        /// <summary>  Gets the columns count for the color picker color palette.  </summary>
        public int Columns
        {
            // "_columns" and the other underscore names read fields of the client object directly,
            // not getter functions.
            get { return CallMethod<int>("_columns"); }
        }

        /// <summary>  Gets or sets whether the color picker is enabled. </summary>
        public bool Enabled
        {
            get {return CallMethod<bool>("get_enabled()"); }
            // The boolean is written as a JavaScript literal, so the call becomes
            // "set_enabled(true)" or "set_enabled(false)".
            set { CallMethod<string>("set_enabled(" + (value ? "true" : "false") + ")"); }
        }

        /// <summary>  Gets or sets the selected color of the color picker.  </summary>
        public string SelectedColor
        {
            get { return CallMethod<string>("get_selectedColor()"); }
            // Null becomes an empty string, and backslashes are escaped before quotes so the added
            // escapes are not doubled; for example, O'Brien becomes set_selectedColor('O\'Brien').
            set { CallMethod<string>("set_selectedColor('" + (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'") + "')"); }
        }

        /// <summary>  Gets if the color picker shows icon.  </summary>
        public bool ShowIcon
        {
            get { return CallMethod<bool>("_showIcon"); }
        }

        /// <summary>  Gets if the color picker palette is displayed.  </summary>
        public bool IsPaletteDisplayed
        {
            get 
            { 
                return CallMethod<bool>("_paletteDisplayed");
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
            // The client id is set only when validation passes; before that, ClientSideLocator
            // builds "$find('')".
            if (base.ValidateControl())
            {
                colorPickerClientId = e.IdAttributeValue;
            }
        }

        /// <summary>  Show the Palette.  </summary>
        public void ShowPalette()
        {
            CallMethod<string>("showPalette()");
        }

        /// <summary> Hides the Palette.  </summary>
        public void HidePalette()
        {
            CallMethod<string>("hidePalette()");
        }

        void InitializeLocator()
        {
            // The partial class match "radcolorpicker" is restricted to table elements.
            locator = new FindParam(string.Format("class=~{0}", "radcolorpicker"));
            locator.TagName = "table";
        }
    }
}
