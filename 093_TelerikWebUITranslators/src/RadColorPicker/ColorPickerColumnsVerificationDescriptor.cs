/*
 * Defines a verification step that checks how many columns a RadColorPicker shows, with an Is or
 * Is Not operator from the base class. The element constructor stores the expected count and maps
 * the control name to RadColorPickerHtmlControl. Verify reads Columns from the live control and
 * throws on a mismatch. ToCode emits the equivalent check for the same property with the same
 * failure text, and GetQuickTasks exposes the matching quick task.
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
	[RuleEditor("ColorPicker Columns", typeof(SelectColorAction))]
	[DataContract(Name = "ColorPickerColumnsVerificationDescriptor")]
	public class ColorPickerColumnsVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		private int columns;

        public ColorPickerColumnsVerificationDescriptor() 
        { }

		public ColorPickerColumnsVerificationDescriptor(Element radColorPicker, int columns) : 
			base(radColorPicker)
		{
			this.columns = columns;
            // Registers the control name so the step resolves its element as
            // RadColorPickerHtmlControl, the type that Verify and ToCode both use.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadColorPickerHtmlControl));
		}

		[DataMember(Name = "Columns")]
		[Category("Behavior")]
		[Description("The number of the ColorPicker columns.")]
		[DataDriven]
		public int Columns
		{
			get { return this.columns; }
			set
			{
				this.columns = value;
                OnPropertyChanged("Columns");
			}
		}

		protected override string Description
		{
			get
			{
				// Gives text such as "columns are not 5." when the operator is Is Not and the
				// count is 5.
				return string.Format("columns {0} {1}.", 
					this.IsOrIsNot == SimpleBooleanLogic.Is ? "are" : "are not", this.columns);
			}
		}

        public override void Verify(Browser targetBrowser)
        {
            RadColorPickerHtmlControl colorPickerElement = this.ControlElement.As<RadColorPickerHtmlControl>();
            int actualColumns = colorPickerElement.Columns;
            int expectedColumns = this.Columns;

            // Fails when the counts differ under Is, or are equal under Is Not. For example,
            // expected 5 and actual 5 with Is Not throws, reporting expected "not 5" and actual
            // "5".
            if ((this.IsOrIsNot == SimpleBooleanLogic.Is) ? actualColumns != expectedColumns : actualColumns == expectedColumns)
            {
                string fail = "RadColorPicker: Columns verification failed";
                string expected = (this.IsOrIsNot == SimpleBooleanLogic.Is) ? expectedColumns.ToString() : "not " + expectedColumns;

                throw new VerificationException(targetBrowser, this, fail, expected, actualColumns.ToString());
            }
        }

		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new ColorPickerColumnsQuickTask() };
		}

		public override void ToCode()
        {
            base.ToCode();

            string fail = "RadColorPicker: Columns verification failed";
            this.ToCode(fail, typeof(RadColorPickerHtmlControl), "Columns", this.Columns, this.IsOrIsNot == SimpleBooleanLogic.Is);
		}
	}
}
