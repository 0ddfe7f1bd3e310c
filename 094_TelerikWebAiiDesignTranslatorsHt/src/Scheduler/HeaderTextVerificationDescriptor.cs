/*
 * Verification step that compares the RadScheduler header text with an expected string, using the
 * inherited CompareType operator. ExtractData stores the live HeaderText under the key "Text", and
 * Verify reads that stored value back and compares it with the bound expected Text, so extraction
 * has to come before verification. The IExtendedParamEditorInfo methods fill the sentence's Text
 * parameter from the live scheduler while the step is being edited.
 */
using System;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    #region HeaderTextVerificationDescriptor class

    /// <summary>
    /// Provides descriptor for comparison of RadScheduler header text.
    /// </summary>
    [Sentence("Header Text Comparison", "Verify Header Text {CompareType} {Text}")]
    [Serializable]
	[DataContract (Name="SchedulerHeaderText")]
    public class HeaderTextVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Fields

        /// <summary>
        /// Expected header text; it backs the Text property.
        /// </summary>
        private string headerText;

        #endregion

        #region Constructors

        public HeaderTextVerificationDescriptor(Element scheduler, string text)
            : base(scheduler)
        {
            headerText = text;
			// Both constructors register RadScheduler under ControlName in
			// TargetsCustomControlTypes, so this registration does not depend on which constructor
			// ran.
			this.TargetsCustomControlTypes.Add(ControlName,typeof(RadScheduler));
        }

        /// <summary>
        /// The parameterless constructor leaves headerText null until Text is set.
        /// </summary>
        public HeaderTextVerificationDescriptor(): base()
        {
			this.TargetsCustomControlTypes.Add(ControlName,typeof(RadScheduler));
        }

        #endregion

        #region Protected overrides

        protected override string Description
        {
            get
            {
				// An extraction step is described without an operator or a value.
				if(StepType == AutomationDescriptorType.Extraction)
				{
					return "header text";
				}
				
                // The operator name is wrapped in single quotes before formatting, and the format
                // quotes the text as well. An operator Op with Text "Week" reads: header text 'Op'
                // 'Week'.
                return string.Format(
                    "header text {0} '{1}'",
                    '\'' + CompareType.ToString() + '\'',
                    Text);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // The failure message names the operator but not the expected or actual text.
                return string.Format(
                    "{0}: header text by operator '{1}' verification failed!",
                    "RadScheduler",
                    CompareType);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Extracts RadScheduler header text.
        /// </summary>
        /// <param name="targetHost">Add-in host that the value will be queried from.</param>
        /// <param name="dataStore">Local value store for the code to store the extracted values.</param>
        /// <remarks>
        /// Extracted value must be stored in this descriptor instance since it will be the one
        /// verifying it.
        /// </remarks>
        public override void ExtractData(
            IAutomationHost targetHost,
            DescriptorValueStore dataStore)
        {
            // Stored under "Text", the same key Verify reads back.
            dataStore.Add("Text", ControlElement.As<RadScheduler>().HeaderText);
        }

        /// <summary>
        /// Performs the actual verification of the scheduler header text.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value comes through BindData for the "Text" property; the actual value
            // comes from the store that ExtractData filled.
            string expectedValue = BindData<string>("Text");
            string actual = dataStore.GetValue<string>("Text");

            return GenerateVerificationResult(actual, expectedValue);
        }

        public override void ToCode()
        {
            // Passes the control type, the scheduler property HeaderText and the descriptor
            // property Text, the same names used by ExtractData and Verify.
            ToCode(typeof(RadScheduler), "HeaderText", "Text");
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the header text of the RadScheduler.
        /// </summary>
        [ArtOfTest.Common.Design.Extensibility.DataDriven]
        [SentenceParam("Text?", IsExtractedValue = true)]
        [Category("Behavior")]
        [Description("The RadScheduler header text.")]
		[DataMember(Name="Text")]
        public string Text
        {
            get { return headerText; }
            set
            {
                headerText = value;
                OnPropertyChanged("Text");
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new Scheduler.HeaderTextQuickTask() };
        }
        #endregion

        #region IExtendedParamEditorInfo
        /// <summary>
        /// Supplies the editor's candidate values for "Text": a one-item list holding the
        /// scheduler's current header text.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            RadScheduler scheduler = ControlElement.As<RadScheduler>();

            List<string> values = new List<string>();
            values.Add(scheduler.HeaderText);

            valueStore.Add("Text", values);
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            RadScheduler scheduler = ControlElement.As<RadScheduler>();
            // Text is updated only when there is a live descriptor and the changed parameter is
            // CompareType. In that case any earlier Text value is replaced with the current header
            // text.
            if (context.HasLiveDescriptor)
            {
                if (param.Property.Name == "CompareType")
                {
                    context.Params["Text"].Value = scheduler.HeaderText;
                }
            }
        }

        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                // Text is filled from the live scheduler only when it is not already set, so a
                // saved expected value survives loading.
                if (!context.Params["Text"].IsSet)
                {
                    RadScheduler scheduler = ControlElement.As<RadScheduler>();
                    context.Params["Text"].Value = scheduler.HeaderText;
                }
            }
        }

        #endregion
    }

    #endregion HeaderTextVerificationDescriptor class
}
