/*
 * Checks at run time that a RadComboBox shows the expected text, using a chosen string comparison
 * mode. The rule editor named in the attribute fills Text and CompareType. Verify reads the live
 * combo's Text and compares it through the shared string assert, and ToCode emits the same check
 * on the Text property. Both constructors register ControlName against RadComboBoxHtmlControl, so
 * ControlElement can later be read as that control type.
 */
using System;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using System.ComponentModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadComboBox
{
	#region ComboBoxTextComparisonVerificationDescriptor

	[Serializable]
    [DataContract(Name="ComboBoxTextComparisonVerificationDescriptor")]
	[RuleEditor("ComboBox Text", typeof(ComboBoxTextVerificationRuleEditor))]
	public class ComboBoxTextComparisonVerificationDescriptor : StringComparisonVerificationDescriptor
	{
        /// <summary>
        /// Runs when no element is given; the control type is still registered under the
        /// ControlName the base holds at this point.
        /// </summary>
        public ComboBoxTextComparisonVerificationDescriptor()
        { 
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBoxHtmlControl));
        }

        public ComboBoxTextComparisonVerificationDescriptor(Element combo, string text)
            : base(combo)
		{
			// Init members:
			comboText = text;

            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBoxHtmlControl));
		}
		#region Properties
		[DataDriven]
		[DataMember(Name="Text")]
		[Description("Get or set item text to verify.")]
		[Category("Behavior")]
		public string Text 
		{
			get { return comboText; }
			set 
			{
				comboText = value;
				OnPropertyChanged("Text");
			}
		}

		protected override string Description
		{
			// Example: CompareType Exact and Text "Apple" give: text 'Exact' 'Apple'.
			get { return string.Format("text {0} '{1}'", "'" + CompareType.ToString() + "'", Text); }
		}

		#endregion
		#region Method Overrides

        public override void Verify(Browser targetBrowser)
        {
			RadComboBoxHtmlControl combo = this.ControlElement.As<RadComboBoxHtmlControl>();
			string actualResult = combo.Text;

			// The stored Text is the expected value. On failure it is reported prefixed with the
			// compare mode, e.g. "Contains Apple", next to the actual combo text.
			string expected = Text;

			// Evaluate result
			if(!BaseControlAssert<RadComboBoxHtmlControl>.StringCompare(actualResult, expected, CompareType))
			{
				string info = string.Format("ComboBox text verification mode '{0}' failed!", CompareType.ToString());
                throw new VerificationException(targetBrowser, this, info, CompareType.ToString() + " " + expected.ToString(), actualResult.ToString());
			}
		}

        public override IQuickTask[] GetQuickTasks()
        {
            // No quick tasks are offered for this verification.
            return new IQuickTask[] {};
        }

        public override void ToCode()
		{
			// Generation goes to the base string-comparison helper, which receives the control
			// type and the "Text" property to compare.
			ToCode(typeof(RadComboBoxHtmlControl), "Text");
		}
		#endregion

        #region Private Members and Properties

        private string comboText;
        #endregion
	}

	#endregion
}
