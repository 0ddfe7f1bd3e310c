using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadColorPicker
{
    /// <summary>
    /// The SelectColorAction is used to invoke the SelectColor method on a specified color picker.<br/>
    /// The SelectColorAction may be serialized to be used in code generation.<br/> 
    /// </summary>
    /// <example>
    /// //Add a selecting a color on the simple color picker.
    /// Element palette = Manager.Current.ActiveBrowser.Find.AttributesContaining("id", "ctl00_ColorPickerPalette11");
    /// SelectColorAction colorToSelect = new SelectColorAction(palette, Telerik.Web.UI.WebColor.Blue);      ///      <br/><br/>
    /// </example>
    [RuleEditor("Select color", typeof(SelectColorAction))]
    [Serializable]
    [DataContract(Name = "SelectColorAction")]
    public class SelectColorAction : RadControlAction
    {
        /// <summary>
        /// The color is kept as a string and passed to SelectColor unchanged.
        /// </summary>
        private string selectedColor;
        
        #region Constructors

        public SelectColorAction(Element palette, string selectedColor)
            : base(palette)
        {
            // Stored without validation, so a color the palette does not know fails only when the
            // action runs.
            this.selectedColor = selectedColor;
            // Maps the control name to the palette wrapper, which both Execute and the generated
            // code call.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadColorPickerPaletteHtmlControl));
        }

        /// <summary>
        /// Do not Remove this Default constructor.
        /// Serialization Automation calls this constructor
        /// </summary>
        public SelectColorAction()
            : base()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get or set the color to be selected.
        /// </summary>
        [Category("Behavior")]
        [DataMember]
        [Description("The colorPicker selected color.")]
        [DataDriven]
        public string SelectedColor
        {
            get { return selectedColor; }
            set
            {
                selectedColor = value;
                // DataDriven means the color can come from a data source when the test runs.
                OnPropertyChanged("SelectedColor");
            }
        }
        #endregion

        #region Core Members Overrides

        protected override string Description
        {
            get
            {
                // For example, "Blue" gives "Select color -> 'Blue'".
                return string.Format("Select color -> '{0}'", this.SelectedColor);
            }
        }

        public override void Execute(Browser browser)
        {
            RadColorPickerPaletteHtmlControl palette =
                ControlElement.As<RadColorPickerPaletteHtmlControl>();

            // Invoke the select color method
            palette.SelectColor(SelectedColor);
        }

        public override void ToCode()
        {
            base.ToCode();

            // The generated call matches Execute by calling SelectColor on the palette with the
            // same color string.
            InvokeMethod(ControlName, typeof(RadColorPickerPaletteHtmlControl), true, "SelectColor", SelectedColor);
        }
        #endregion
    }
}
