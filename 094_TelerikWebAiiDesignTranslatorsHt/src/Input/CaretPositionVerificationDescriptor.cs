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
    /// Descriptor class to verify RadInput caret position.
    /// </summary>
    [Serializable]
    [DataContract(Name = "CaretPositionVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadInput")]
    public class CaretPositionVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Holds the expected caret position. It is set by the recording constructor or through
        /// Position when loaded or edited.
        /// </summary>
        private int position;

        #region Constructors

        /// <summary>
        /// Creates new instance of the verification descriptor.
        /// </summary>
        /// <param name="input">The RadInput element to apply on.</param>
        /// <param name="position">The expected position</param>
        public CaretPositionVerificationDescriptor(Element input, int position) : base(input)
        {
            // This is the recorded position. The base class compares it with the extracted one
            // using CompareType.
            this.position = position;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadInput));
        }

        /// <summary>
        /// Serialization ctor.
        /// </summary>
        public CaretPositionVerificationDescriptor()
        { }

	    #endregion //Constructors
        #region Properties

        /// <summary>
        /// Gets or sets the caret position.
        /// </summary>
        [SentenceParam("", IsExtractedValue = true)]
        [Description("The Input control caret position.")]
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "Position")]
        public int Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
                // The change notification name must match the property name exactly.
                OnPropertyChanged("Position");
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
                    // A get-state step only reads the position, so no comparison type or number is
                    // shown.
                    return "caret position";
                }

                // With Position 3, the text ends in "'3'." after the comparison type.
                return string.Format(
                    "caret position '{0}' '{1}'.",
                    CompareType,
                    Position);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format(
                    "{0}: caret position '{1}' verification failed!",
                    "RadInput",
                    Position);
            }
        }

        /// <summary>
        /// Returns quick tasks to verify the caret position.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new CaretPositionQuickTask()};
        }

        /// <summary>
        /// Gathers details from the browser 
        /// </summary>
        /// <param name="targetHost">The IAutomationHost object</param>
        /// <param name="dataStore">Data store to return gathered data</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "Position" is shared with Verify and matches the data-bound property name.
            dataStore.Add("Position", ControlElement.As<RadInput>().CaretPosition);
        }

        /// <summary>
        /// Performs the verification based on values provided previously
        /// </summary>
        /// <param name="dataStore">Data store that contain extracted details</param>
        /// <returns>The verification results as a <see cref="VerificationResult"/> object</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected number goes through BindData because Position is marked DataDriven. The
            // actual number comes from the extracted store.
            int expectedPosition = BindData<int>("Position");
            int position = dataStore.GetValue<int>("Position");

            // The actual position is passed first and the expected position second.
            return GenerateVerificationResult(position, expectedPosition);
        }

        /// <summary>
        /// Gets the code needed to execute the action. This method is called by the generic translation engine.
        /// You can override this method if you want to customize the way the code is being generated. 
        /// </summary>
        public override void ToCode()
        {
            // Generated code reads RadInput.CaretPosition and compares it with this descriptor's
            // Position.
            ToCode(typeof(RadInput), "CaretPosition", "Position");
        }
        #endregion // Methods
    }
}
