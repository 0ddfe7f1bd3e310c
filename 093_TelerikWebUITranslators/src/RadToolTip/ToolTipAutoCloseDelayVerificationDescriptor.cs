/*
 * Verifies a RadToolTip's AutoCloseDelay, which is read from the control as a string and compared
 * as text with the expected value under the Is/IsNot choice. Verify throws a VerificationException
 * when the check fails. ToCode adds the step comment and then emits the same comparison as an
 * assertion or a wait through the shared Is/IsNot builder.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using System.Runtime.Serialization;
using System.ComponentModel;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadToolTip
{
    /// <summary>
    /// Description for RadToolTip AutoCloseDelay verification.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ToolTipAutoCloseDelayVerificationDescriptor")]
    [RuleEditorAttribute("ToolTip AutoCloseDelay", typeof(ToolTipAutoCloseDelayVerificationDescriptor))]
    public class ToolTipAutoCloseDelayVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Constructors (2)

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ToolTipAutoCloseDelayVerificationDescriptor() : base() { }

        /// <summary>
        /// Overloaded constructor to UI infrastructure.
        /// </summary>
        /// <param name="radToolTip">RadToolTip element control.</param>
        /// <param name="expected">The expected AutoCloseDelay.</param>
        public ToolTipAutoCloseDelayVerificationDescriptor(Element radToolTip, String expected)
            : base(radToolTip)
        {
            expectedValue = expected;
            // This descriptor is built on the element-only base constructor, so no custom prefix
            // is set and descriptions start with the namespace name "RadToolTip".
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolTipHtmlControl));
        }

        #endregion Constructors 

        #region Properties (2)

        /// <summary>
        /// The AutoCloseDelay as string
        /// </summary>
        [DataDriven]
        [Description("ToolTip AutoCloseDelay.")]
        [Category("Behavior")]
        [DataMember(Name = "AutoCloseDelay")]
        public string AutoCloseDelay
        {
            get
            {
                return expectedValue;
            }
            set
            {
                expectedValue = value;
                OnPropertyChanged("AutoCloseDelay");
            }
        }

        String expectedValue;

        protected override string Description
        {
            get
            {
                // Example: Is with "5000" gives " AutoCloseDelay is 5000.", so the friendly
                // description reads "RadToolTip:  AutoCloseDelay is 5000." with two spaces after
                // the colon.
                return String.Format(" AutoCloseDelay {0} {1}.", 
                    (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not", AutoCloseDelay);
            }
        }

        #endregion Properties

        #region Methods (3)

        // Public methods.
        /// <summary>
        /// Performs a RadToolTip AutoCloseDelay verification.
        /// </summary>
        public override void Verify(Browser targetBrowser)
        {
            // ControlElement resolves the stored element by the namespace name, and the element is
            // then wrapped as the tooltip control.
            RadToolTipHtmlControl uiTo = ControlElement.As<RadToolTipHtmlControl>();
            String actual = uiTo.AutoCloseDelay;
            String expectedValue = AutoCloseDelay;

            // condition is true when the check fails: for Is when the strings differ, and for
            // IsNot when they match. The comparison is plain text equality, so "5000" and "5000.0"
            // count as different.
            bool condition = IsOrIsNot == SimpleBooleanLogic.Is ?
                actual != expectedValue : actual == expectedValue;

            if (condition)
            {
                string description = "RadToolTip: AutoCloseDelay verification failed";
                // The expected side reads "5000" for Is or "not 5000" for IsNot.
                string expectedText = IsOrIsNot == SimpleBooleanLogic.Is ? expectedValue.ToString() : "not " + expectedValue;
                throw new VerificationException(targetBrowser, this, description, expectedText, actual);
            }
        }


        /// <summary>
        /// Gets the quick tasks for a the radToolTip control.
        /// </summary>
        /// <returns>The quick tasks for the radToolTip control.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Offers a single ToolTipAutoCloseDelayQuickTask.
            return new IQuickTask[] { new ToolTipAutoCloseDelayQuickTask() };
        }

        /// <summary>
        /// Gets the code representation of this verification descriptor.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            string message = "RadToolTip: AutoCloseDelay verification failed";
            // The string value becomes an escaped, quoted literal in the generated comparison,
            // e.g. AutoCloseDelay == "5000". AutoCloseDelay must not be null here, because the
            // builder calls GetType on the value.
            ToCode(message, typeof(RadToolTipHtmlControl), "AutoCloseDelay", AutoCloseDelay, IsOrIsNot == SimpleBooleanLogic.Is);
        }

        #endregion Methods 
    }
}
