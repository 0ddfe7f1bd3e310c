/*
 * Defines a verification step for the palette inside a color picker. It checks the palette's
 * selected color against an expected string under an Is or Is Not operator. Unlike the
 * picker-level check, it passes the fixed name ColorPickerPalette to the base and maps that name
 * to RadColorPickerPaletteHtmlControl. As a result, both Verify and the code from ToCode read
 * SelectedColor from the palette wrapper, and GetQuickTasks offers the palette quick task.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadColorPicker
{
    [System.Serializable]
	[DataContract(Name = "PaletteSelectedColorVerificationDescriptor")]
	[RuleEditor("Palette Selected Color", typeof(PaletteSelectedColorVerificationDescriptor))]
	public class PaletteSelectedColorVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		private string color;

		public PaletteSelectedColorVerificationDescriptor() 
        { }
		
		public PaletteSelectedColorVerificationDescriptor(Element palette, string color) : 
		base("ColorPickerPalette", palette) 
		{
			this.color = color;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadColorPickerPaletteHtmlControl));
		}

		[DataMember(Name = "Color")]
		[Category("Behavior")]
		[Description("Current selected color of the ColorPicker.")]
		[DataDriven]
		public string Color
		{
			get { return this.color; }
			set
			{
				this.color = value;
                OnPropertyChanged("Color");
			}
		}

		protected override string Description
		{
			get
			{
				return string.Format("selected color {0} {1}.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.Color);
			}
		}

        public override void Verify(Browser targetBrowser)
        {
            RadColorPickerPaletteHtmlControl paletteElement = this.ControlElement.As<RadColorPickerPaletteHtmlControl>();
            string actualColor = paletteElement.SelectedColor;
            string expectedColor = this.Color;

            // A mismatch under Is, or a match under Is Not, fails. The comparison is exact,
            // case-sensitive string equality.
            if ((this.IsOrIsNot == SimpleBooleanLogic.Is) ? actualColor != expectedColor : actualColor == expectedColor)
            {
                string fail = "RadColorPicker palette selected color verification failed";
                string expected = (this.IsOrIsNot == SimpleBooleanLogic.Is) ? expectedColor : "not " + expectedColor;
                
                throw new VerificationException(targetBrowser, this, fail, expected, actualColor);
            }
        }

		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new PaletteSelectedColorQuickTask() };
		}

		public override void ToCode()
		{
            base.ToCode();

            string fail = "RadColorPicker palette selected color verification failed";
            // Generates code with the same failure text, property name, expected color and
            // operator as Verify, so the emitted check behaves the same.
            this.ToCode(fail, typeof(RadColorPickerPaletteHtmlControl), "SelectedColor", this.Color, this.IsOrIsNot == SimpleBooleanLogic.Is);
		}
	}
}
