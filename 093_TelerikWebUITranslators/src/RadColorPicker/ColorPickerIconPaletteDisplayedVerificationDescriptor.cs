/*
 * Verification step that checks whether the color picker icon's palette is shown or hidden in the
 * browser. The constructor fixes the expected state as Is or IsNot and maps the control name to
 * the icon control type. Verify reads the live IsPaletteDisplayed flag and throws when it differs
 * from that state. ToCode emits the same check as code, and GetQuickTasks offers the matching
 * quick task.
 */
namespace Telerik.Web.UI.Translators.RadColorPicker
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Exceptions;
    using Telerik.Web.UI.Translators.Common;

    [Serializable()]
    [RuleEditor("Is Palette Displayed Check", typeof(ColorPickerIconPaletteDisplayedVerificationDescriptor))]
    [DataContract(Name = "ColorPickerIconPaletteDisplayedVerificationDescriptor")]
    public class ColorPickerIconPaletteDisplayedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Parameterless constructor for creating the step without arguments; it sets neither the
        /// expected state nor the control type mapping itself.
        /// </summary>
        public ColorPickerIconPaletteDisplayedVerificationDescriptor()
        {
        }

        /// <summary>
        /// Constructs a ColorPickerIconPaletteDisplayedVerificationDescriptor object
        /// </summary>
        /// <param name="icon">RadColorPickerIcon</param>
        /// <param name="expected">Expected Output</param>
        public ColorPickerIconPaletteDisplayedVerificationDescriptor(Element icon, bool expected)
            : base("ColorPickerIcon", icon)
        {
            // True maps to Is and false to IsNot; Description, Verify and ToCode all read back
            // this single setting.
            IsOrIsNot = expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Ties the control name to the icon control type that Verify casts to and ToCode
            // names.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadColorPickerIconHtmlControl));
        }

        /// <summary>
        /// Description used by the base IsOrIsNotVerificationDescriptor class
        /// </summary>
        protected override string Description
        {
            get { return string.Format("palette {0} displayed.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"); }
        }

        public override void Verify(Browser targetBrowser)
        {
            RadColorPickerIconHtmlControl icon = this.ControlElement.As<RadColorPickerIconHtmlControl>();
            bool isDispalyed = icon.IsPaletteDisplayed;
            // Is means the palette must be shown, so the expected value is true; for example,
            // expecting true while the palette is hidden throws.
            bool expectedOutput = IsOrIsNot == SimpleBooleanLogic.Is;

            if (isDispalyed != expectedOutput)
            {
                // Both values travel as text, for example expected True and actual False.
                throw new VerificationException(targetBrowser, this,
                    "RadColorPickerIcon PaletteDisplayed verification failed", expectedOutput.ToString(), isDispalyed.ToString());
            }
        }

        /// <summary>
        /// Get the quick tasks that apply to icon.PaletteDisplayed
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            { 
                new ColorPickerIconPaletteDisplayedQuickTask()
            };
        }

        public override void ToCode()
        {
            // The base output comes first, then the comparison; the message text matches the one
            // Verify throws with, so both report a failure with the same wording.
            base.ToCode();

            string verificationMessage = "RadColorPickerIcon PaletteDisplayed verification failed";
            ToCode(verificationMessage, typeof(RadColorPickerIconHtmlControl), "IsPaletteDisplayed", IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
