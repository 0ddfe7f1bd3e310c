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
    /// Descriptor class to verify RadInput empty message.
    /// </summary>
    [Serializable]
    [DataContract(Name = "EmptyMessageVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadInput")]
    public class EmptyMessageVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Holds the expected empty message. It is null after the serialization constructor until
        /// the data member is set.
        /// </summary>
        private string emptyMessage;

        #region Constructors

        /// <summary>
        /// Creates new instance of the verification descriptor.
        /// </summary>
        /// <param name="input">The RadInput element to apply on.</param>
        /// <param name="message">The value to validate to.</param>
        public EmptyMessageVerificationDescriptor(Element input, string message)
            : base(input)
        {
            emptyMessage = message;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadInput));
        }

        /// <summary>
        /// Serialization ctor.
        /// </summary>
        public EmptyMessageVerificationDescriptor()
        { }

	    #endregion //Constructors
        #region Properties

        [SentenceParam("", IsExtractedValue = true)]
        [Description("The Input control empty message.")]
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "EmptyMessage")]
        public string EmptyMessage
        {
            get
            {
                return emptyMessage;
            }
            set
            {
                emptyMessage = value;
                // The change notification name must match the property name exactly.
                OnPropertyChanged("EmptyMessage");
            }
        }
        #endregion //Properties
        #region Methods

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // A get-state step only reads the message, so no expected text is shown.
                    return "empty message";
                }

                // This reads the field, not BindData, so it shows the recorded message even when
                // the step is data driven.
                return String.Format(
                    "empty message is '{0}'.",
                    emptyMessage);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadInput: empty message verification failed!";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EmptyMessageQuickTask() };
        }

        /// <summary>
        /// Gathers details from the browser 
        /// </summary>
        /// <param name="targetHost">The IAutomationHost object</param>
        /// <param name="dataStore">Data store to return gathered data</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "EmptyMessage" is read back by Verify and matches the data-bound property
            // name.
            dataStore.Add("EmptyMessage", ControlElement.As<RadInput>().EmptyMessage);
        }

        /// <summary>
        /// Performs the verification based on values provided previously
        /// </summary>
        /// <param name="dataStore">Data store that contain extracted details</param>
        /// <returns>The verification results as a <see cref="VerificationResult"/> object</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string value = dataStore.GetValue<string>("EmptyMessage");
            // The expected text goes through BindData because EmptyMessage is marked DataDriven.
            string expected = BindData<string>("EmptyMessage");

            // The actual message is passed first and the expected message second.
            return GenerateVerificationResult(value, expected);
        }

        /// <summary>
        /// Gets the code needed to execute the this action. This method is called by the generic translation engine.
        /// You can override this method if you want to customize the way the code is being generated. For example,
        /// you can genereate multiple statements.
        /// </summary>
        public override void ToCode()
        {
            // Unlike the caret check, the expected value is passed as a BindDataCode expression
            // rather than a property name.
            ToCode(typeof(RadInput), "EmptyMessage", BindDataCode("EmptyMessage"));
        }
        #endregion //Methods
    }
}
