using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Drawing.Design;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Controls.Html.Design;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// Descriptor class to verify if RadInput auto postback property is enabled or disabled.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AutoPostBackVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadInput")]
    public class AutoPostBackVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Constructors

        /// <summary>
        /// Creates new instance of the verification descriptor.
        /// </summary>
        /// <param name="input">The RadInput element to apply on.</param>
        /// <param name="value">The value to validate to.</param>
        public AutoPostBackVerificationDescriptor(Element input, bool value)
            : base(input)
        {
            // The flag is stored only as Is or IsNot. True expects auto postback enabled, false
            // expects it disabled.
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Every constructor that takes an element registers RadInput under ControlName. The
            // serialization constructor registers nothing.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadInput));
        }

        /// <summary>
        /// Serialization ctor.
        /// </summary>
        public AutoPostBackVerificationDescriptor()
        { }

	    #endregion //Constructors
        #region Methods

        protected override string Description
        {
            get
            {
                // A get-state step only reads the value, so its text names the property without an
                // expected outcome.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "auto postback enabled state";
                }

                return String.Format(
                    "auto postback {0} enabled.",
                    IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadInput: auto postback enabled verification failed!";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new AutoPostBackQuickTask() };
        }

        /// <summary>
        /// Gathers details from the browser 
        /// </summary>
        /// <param name="targetHost">The IAutomationHost object</param>
        /// <param name="dataStore">Data store to return gathered data</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "AutoPostBack" is read back by Verify, so both strings must stay identical.
            dataStore.Add("AutoPostBack", ControlElement.As<RadInput>().AutoPostBack);
        }

        /// <summary>
        /// Performs the verification based on values provided previously
        /// </summary>
        /// <param name="dataStore">Data store that contain extracted details</param>
        /// <returns>The verification results as a <see cref="VerificationResult"/> object</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool value = dataStore.GetValue<bool>("AutoPostBack");
            // IsNot makes the expected flag false, so a control with auto postback off matches an
            // IsNot step.
            bool expectedIs = (IsOrIsNot == SimpleBooleanLogic.Is);

            // The actual flag is passed first and the expected flag second.
            return GenerateVerificationResult(value, expectedIs);
        }

        /// <summary>
        /// Gets the code needed to execute the this action. This method is called by the generic translation engine.
        /// You can override this method if you want to customize the way the code is being generated. For example,
        /// you can genereate multiple statements.
        /// </summary>
        public override void ToCode()
        {
            // Only the property name is passed here. No expected value or binding expression is
            // given explicitly.
            ToCode(typeof(RadInput), "AutoPostBack");
        }
        #endregion //Methods
    }
}
