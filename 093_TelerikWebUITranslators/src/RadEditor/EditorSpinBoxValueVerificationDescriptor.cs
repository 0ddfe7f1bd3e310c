/*
 * Checks a RadEditor spin box's value string against an expected string using the chosen string
 * comparison. The constructor stores the expected value and comparison mode and maps ControlName
 * to the spin box control type. Verify reads SpinBoxValue through RadEditorSpinBoxHtmlControl and
 * compares it using BaseControlAssert's StringCompare. On a mismatch it throws
 * VerificationException carrying the expected and actual text. GetQuickTasks offers
 * EditorSpinBoxValueQuickTask.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
    /// <summary>
    /// RadEditorSpinBoxValueVerificationDescriptor is used to Verify the value of RadEditorSpinBox control.<br/>
    /// The EditorSpinBoxValueVerificationDescriptor may be serialized to be used in code generation.<br/> 
    /// </summary>
    /// <example>
    /// // Verify editor value
    /// Manager.Current.TargetedBrowsers[0].ActiveTab.Find.ByCustom&lt;RadEditorSpinBox&gt;("VerifyEditorSpinbox").ValidateVerification();<br/><br/>
    /// </example>
    [Serializable]
    [DataContract(Name = "EditorSpinBoxValueVerificationDescriptor")]
    public class EditorSpinBoxValueVerificationDescriptor : StringComparisonVerificationDescriptor
    {
        /// <summary>
        /// Expected value; it stays null after the default constructor until the setter or
        /// deserialization fills it.
        /// </summary>
        private string spinBoxValue;

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public EditorSpinBoxValueVerificationDescriptor() { }

        /// <summary>
        /// Initializing the object constructor. 
        /// </summary>
        /// <param name="radEditor">The Element to verify.</param>
        /// <param name="expected">The desired condition. Bool.</param>
        /// <param name="compareType">The Compare type.</param>
        public EditorSpinBoxValueVerificationDescriptor(Element radEditor, string expected, StringCompareType compareType)
            : base("RadEditorSpinBox", radEditor)
        {
            spinBoxValue = expected;
            // CompareType is inherited from StringComparisonVerificationDescriptor and decides how
            // Verify matches the two strings.
            CompareType = compareType;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorSpinBoxHtmlControl));
        }
        #endregion

        #region Properties

        [Description("The SpinBox value")]
        [Category("Behavior")]
        [DataMember(Name = "SpinBoxValue")]
        [DataDriven]
        public string SpinBoxValue
        {
            get { return spinBoxValue; }
            set
            {
                spinBoxValue = value;
                OnPropertyChanged("SpinBoxValue");
            }
        }

        #endregion

        #region Core Members Overrides

        /// <summary>
        /// Inserts CompareType's enum name as-is between "value" and the quoted expected string.
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format("value {0} '{1}'.",
                    CompareType.ToString(), SpinBoxValue);
            }
        }

        public override void Verify(Browser targetBrowser)
        {
            RadEditorSpinBoxHtmlControl radEditor = ControlElement.As<RadEditorSpinBoxHtmlControl>();

            // The actual value is read at verify time, so it reflects the spin box state when the
            // test step runs.
            string value = radEditor.SpinBoxValue;

            string expectedVal = SpinBoxValue;
            // Passes the actual value first and the expected value second, under CompareType; a
            // false result becomes the thrown failure.
            if (!BaseControlAssert<RadEditorHtmlControl>.StringCompare(value, expectedVal, CompareType))
                throw new VerificationException(targetBrowser, this, string.Format("Verification Failed"),
                    expectedVal.ToString(), value.ToString());
        }

        /// <summary>
        /// Emits only what the base ToCode produces; no comparison call is added here.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorSpinBoxValueQuickTask() };
        }

        #endregion
    }
}
