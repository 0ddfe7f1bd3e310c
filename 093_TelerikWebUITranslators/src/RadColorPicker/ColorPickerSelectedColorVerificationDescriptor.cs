/*
 * Defines a verification step that compares a RadColorPicker's selected color string with an
 * expected one under an Is or Is Not operator. The element constructor stores the color and maps
 * the control name to RadColorPickerHtmlControl. Verify reads SelectedColor from the live control.
 * ToCode emits code against the same SelectedColor property with the same failure message, so
 * recorded and generated tests check alike.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadColorPicker
{
    [System.Serializable]
	[RuleEditor("ColorPicker Selected Color", typeof(ColorPickerSelectedColorVerificationDescriptor))]
	[DataContract(Name = "ColorPickerSelectedColorVerificationDescriptor")]
	public class ColorPickerSelectedColorVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		private string color;

		public ColorPickerSelectedColorVerificationDescriptor()
		{ }

		public ColorPickerSelectedColorVerificationDescriptor(Element radColorPicker, string color)
			: base(radColorPicker)
		{
			this.color = color;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadColorPickerHtmlControl));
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
				// Gives text such as "selected color is not X." when the operator is Is Not.
				return string.Format("selected color {0} {1}.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.Color);
			}
		}

        public override void Verify(Browser targetBrowser)
        {
            RadColorPickerHtmlControl colorPickerElement = this.ControlElement.As<RadColorPickerHtmlControl>();
            string actualColor = colorPickerElement.SelectedColor;
            string expectedColor = this.Color;

            // Uses ordinal, case-sensitive string equality, so two spellings that differ only in
            // letter case count as different. A null actual color equals only a null expected
            // color.
            if ((this.IsOrIsNot == SimpleBooleanLogic.Is) ? actualColor != expectedColor : actualColor == expectedColor)
            {
                string fail = "RadColorPicker selected color verification failed";
                // Under Is Not, the report shows the expected value with a "not " prefix, for
                // example "not X".
                string expected = (this.IsOrIsNot == SimpleBooleanLogic.Is) ? expectedColor : "not " + expectedColor;

                throw new VerificationException(targetBrowser, this, fail, expected, actualColor);
            }
        }

		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new ColorPickerSelectedColorQuickTask() };
		}

		public override void ToCode()
        {
            base.ToCode();

            string fail = "RadColorPicker selected color verification failed";
            this.ToCode(fail, typeof(RadColorPickerHtmlControl), "SelectedColor", this.Color, this.IsOrIsNot == SimpleBooleanLogic.Is);
		}
	}
}
