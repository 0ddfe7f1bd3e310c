using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Globalization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    /// <summary>
    /// Holds state on all aspects for a single Telerik<sup>Â®</sup> ASP.NET AJAX <b>RadComboBox</b> HtmlControl 
    /// to be used during an IsOrIsNot verification action.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name="ComboBoxTextIsOrIsNotVerificationDescriptor")]
    public class ComboBoxTextIsOrIsNotVerificationDescriptor
    : IsOrIsNotVerificationDescriptor
    {
        #region Private

        private string comboText;

        #endregion

        #region Public

        /// <summary>
        /// Constructor.
        /// </summary>
        // Empty constructor is needed for serialization; do not delete.
        public ComboBoxTextIsOrIsNotVerificationDescriptor()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="combo">The combo box element.</param>
        /// <param name="text">The text to verify.</param>
        public ComboBoxTextIsOrIsNotVerificationDescriptor(Element combo, string text)
          : base(combo)
        {
            // The text is expected to be non-null here; the check runs only in debug builds.
            Debug.Assert(null != text);
            this.comboText = text;
            // Registers the combo box control type so that Verify can wrap the element.
            base.TargetsCustomControlTypes.Add(ControlName,
              typeof(RadComboBoxHtmlControl));
        }

        /// <summary>
        /// Property Text.
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Get or set item text to verify.")]
        [ArtOfTest.WebAii.Design.Extensibility.DataDriven]
        [System.Runtime.Serialization.DataMember(Name="Text")]
        public string Text
        {
            get
            {
                return this.comboText;
            }
            set
            {
                this.comboText = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Descriptor Description.
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format(CultureInfo.CurrentCulture, "text {0} '{1}'", 
                  (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not", Text);
            }
        }

        /// <summary>
        /// Verify routine.
        /// </summary>
        /// <param name="targetBrowser">The target browser.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadComboBoxHtmlControl element = this.ControlElement.As<RadComboBoxHtmlControl>();
            string childSrc = element.Text;
            bool isValue = (IsOrIsNot == SimpleBooleanLogic.Is);
            // Is requires the combo text to equal Text exactly; IsNot requires it to differ. The
            // comparison is ordinal and case-sensitive.
            if (isValue && Text != childSrc || !isValue && Text == childSrc)
            {
                // For IsOrIsNot the expected value is "not X", so the report shows the negated
                // expectation.
                string expected = isValue ? Text.ToString() : "not " + Text;
                throw new ArtOfTest.WebAii.Design.Exceptions.VerificationException(
                  targetBrowser, this, string.Format(CultureInfo.CurrentCulture, "RadComboBox text verification failed", string.Empty), expected, childSrc);
            }
        }

        /// <summary>
        /// Gets the quick tasks.
        /// </summary>
        /// <returns>The quick tasks.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ComboTextQuickTask() };
        }

        /// <summary>
        /// To the code.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            string message = String.Format(CultureInfo.CurrentCulture,
              "RadComboBox text verification failed");
            // Emits a check of the "Text" property against the stored text and the Is flag.
            ToCode(message, typeof(RadComboBoxHtmlControl), "Text", comboText,
              IsOrIsNot == SimpleBooleanLogic.Is);
        }

        #endregion
    }
}
