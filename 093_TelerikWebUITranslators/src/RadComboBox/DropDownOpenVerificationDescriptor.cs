/*
 * Checks whether a RadComboBox drop-down is open or closed, both at run time and in generated test
 * code. The constructor maps the recorded open state to Is or IsNot. Verify reads DropDownVisible
 * from the live control and compares it with that expectation, and ToCode emits an equivalent
 * check on the same property. GetQuickTasks links back to DropDownOpenQuickTask.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadComboBox
{
     /// <summary>
    /// Verifies the open state of a RadComboBox drop down.
    /// </summary>
    [Serializable]
    [DataContract(Name = "DropDownOpenVerificationDescriptor")]
    public class DropDownOpenVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
		/// <summary>
		/// Initializes a new instance of the DropDownOpenVerificationDescriptor class.
		/// </summary>
		public DropDownOpenVerificationDescriptor()
        {
        }

        public DropDownOpenVerificationDescriptor(Element combo, bool isOpen)
            : base(combo)
        {
            // The boolean is kept only through IsOrIsNot: true becomes Is, meaning expect open,
            // and false becomes IsNot, meaning expect closed.
            IsOrIsNot = (isOpen) ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Registers RadComboBoxHtmlControl as the custom control type for ControlName.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBoxHtmlControl)); ;
        }

        #region Protected properties
        protected override string Description
        {
            get
            {
                return string.Format(
                    "drop down {0} opened", 
                    (IsOrIsNot == SimpleBooleanLogic.Is)? "is" : "is not");
            }
        }
        #endregion

        #region VerificationDescriptor Implementation
        public override void Verify(Browser targetBrowser)
        {
            RadComboBoxHtmlControl combo = ControlElement.As<RadComboBoxHtmlControl>();
            bool isOpen = combo.DropDownVisible;
            // Is means the drop-down is expected to be visible; IsNot means it is expected to be
            // hidden.
            bool expectedIsOpen = (IsOrIsNot == SimpleBooleanLogic.Is) ? true : false;

            // A mismatch in either direction fails. For example, IsNot with a visible drop-down
            // throws with expected "False" and actual "True".
            if(isOpen != expectedIsOpen)
            {
                string actual = "RadComboBox drop down opened state verification failed";
                throw new ArtOfTest.WebAii.Design.Exceptions.VerificationException(targetBrowser,
                                                                                    this,
                                                                                    actual,
                                                                                    expectedIsOpen.ToString(),
                                                                                    isOpen.ToString());
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new DropDownOpenQuickTask() };
        }
        #endregion
        #region CodeModelProvider Implementation
        public override void ToCode()
        {
            base.ToCode();
            string msg = "RadComboBox drop down opened state verification failed";
            // The last argument is the expected visibility, true for Is, so the generated check
            // tests DropDownVisible against the same value Verify uses.
            ToCode(msg,
                    typeof(RadComboBoxHtmlControl),
                    "DropDownVisible",
                    IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion
    }
}
