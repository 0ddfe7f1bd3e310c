using System;
using System.Globalization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadColorPicker
{
    /// <summary>
    /// Holds state on all aspects for a single Telerik<sup>Â®</sup> ASP.NET AJAX <b>RadColorPicker</b> 
    /// HtmlControl to be used during an IsOrIsNot verification action.
    /// </summary>
    [Serializable]
    [ArtOfTest.WebAii.Design.Extensibility.RuleEditor("Is Palette Displayed Check",
     typeof(Telerik.Web.UI.Translators.RadColorPicker.ColorPickerPaletteDisplayedVerificationDescriptor))]
    [System.Runtime.Serialization.DataContract(Name="ColorPickerPaletteDisplayedVerificationDescriptor")]
    public class ColorPickerPaletteDisplayedVerificationDescriptor
    : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        // Empty constructor is needed for serialization; do not delete.
        public ColorPickerPaletteDisplayedVerificationDescriptor()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="radColorPicker">The color picker element.</param>
        /// <param name="expected">Whether the palette is expected to be displayed.</param>
        public ColorPickerPaletteDisplayedVerificationDescriptor(Element radColorPicker, bool expected)
          : base(radColorPicker)
        {
            // The expected visibility is stored only as Is or IsNot.
            IsOrIsNot = expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Registers the color picker control type so that Verify can wrap the element.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadColorPickerHtmlControl));
        }

        /// <summary>
        /// Descriptor Description.
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format(CultureInfo.CurrentCulture, "palette {0} displayed.",
                  (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not");
            }
        }

        /// <summary>
        /// Verify routine.
        /// </summary>
        /// <param name="targetBrowser">The target browser.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadColorPickerHtmlControl element = this.ControlElement.As<RadColorPickerHtmlControl>();
            bool childTextVisibility = element.IsPaletteDisplayed;
            bool expectedVisibility =
              (IsOrIsNot == SimpleBooleanLogic.Is);
            // One boolean comparison serves both Is and IsNot.
            if (childTextVisibility != expectedVisibility)
            {
                throw new ArtOfTest.WebAii.Design.Exceptions.VerificationException(targetBrowser, this,
                  "RadColorPicker PaletteDisplayed verification failed",
                  expectedVisibility.ToString(), childTextVisibility.ToString());
            }
        }

        /// <summary>
        /// Gets the quick tasks.
        /// </summary>
        /// <returns>The quick tasks.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ColorPickerPaletteDisplayedQuickTask() };
        }

        /// <summary>
        /// To the code.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            string message = String.Format(CultureInfo.CurrentCulture,
              "RadColorPicker PaletteDisplayed verification failed");
            // The emitted code checks the "IsPaletteDisplayed" property, the same value Verify
            // reads.
            ToCode(message, typeof(RadColorPickerHtmlControl), "IsPaletteDisplayed",
              IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
