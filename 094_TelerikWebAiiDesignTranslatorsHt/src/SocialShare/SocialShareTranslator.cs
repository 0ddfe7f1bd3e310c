using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.SocialShare
{
    /// <summary>
    /// Represents a verification descriptor that verifies the Text value of the 
    /// SocialShare Digg button.
    /// </summary>
    [DataContract(Name = "SocialShareDiggTextVerificationDescriptor")]
    [Sentence("SocialShareDigg text", "SocialShareDigg text {CompareType} {SocialShareDiggText}")]
    [Serializable]
    public class SocialShareDiggTextVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        private string socialShareDiggText;

        /// <summary>
        /// Initializes a new instance of SocialShareDiggTextVerificationDescriptor.
        /// </summary>
        /// <param name="digg">Specifies the RadSocialShare Digg element.</param>
        /// <param name="value">Specifies the value to verify.</param>
        public SocialShareDiggTextVerificationDescriptor(Element digg, string value)
            : base(digg)
        {
            // This only sets the field and raises no property-changed notification, because
            // nothing is bound to a descriptor that is still being constructed.
            this.socialShareDiggText = value;
            // This registers the Digg wrapper type under this control's name, so the step is tied
            // to SocialShareDigg when it runs and when code is generated.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(SocialShareDigg));
        }

        /// <summary>
        /// Initializes a new instance of SocialShareDiggTextVerificationDescriptor.
        /// </summary>
        public SocialShareDiggTextVerificationDescriptor()
        {
        }

        /// <summary>
        /// Gets or sets the text value on the RadSocialShare Digg control.
        /// </summary>
        [SentenceParam("SocialShareDiggText?", IsExtractedValue = true)]
        [Description("The SocialShare Digg button text to verify.")]
        [DataMember(Name = "SocialShareDiggText")]
        [Category("Behavior")]
        [DataDriven]
        public string SocialShareDiggText 
        {
            get { return this.socialShareDiggText; }
            set 
            { 
                this.socialShareDiggText = value;
                // The name passed here must match the property name exactly, or listeners bound to
                // SocialShareDiggText are not refreshed.
                this.OnPropertyChanged("SocialShareDiggText");
            }
        }

        /// <summary>
        /// Gets a string representation that describes this step.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extraction steps get a fixed label: they store the value into a variable and have
                // no expected value.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadSocialShareDigg text";
                }
                else
                {
                    // The compare type is wrapped in quotes by char and string concatenation. For
                    // example, a compare type printing as X with text Share gives
                    // "RadSocialShareDigg text 'X' 'Share'.".
                    return string.Format("RadSocialShareDigg text {0} '{1}'.",
                        '\'' + this.CompareType.ToString() + '\'', this.SocialShareDiggText);
                }
            }
        }

        /// <summary>
        /// Gets the failure message that will be used when the verification fails.
        /// </summary>
        protected override string FailureMessage
        {
            get 
            {
                // The message names only the control and the operator, not the two compared
                // values.
                return string.Format("{0}: text by operator '{1}' verification failed!", "RadSocialShareDigg", this.CompareType);
            }
        }

        /// <summary>
        /// Gets the Quick Tasks for this Descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            // This offers a single quick task that is specific to the Digg text.
            return new IQuickTask[]{new SocialShareDiggTextQuickTask()};
        }

        /// <summary>
        /// Extracts data from the live element.
        /// </summary>
        /// <param name="targetHost">Specifies the automation host.</param>
        /// <param name="dataStore">Specifies the data store to add the data values to.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The live text is read through the SocialShareDigg wrapper. The element is expected
            // to be the one passed to the constructor.
            string text = this.ControlElement.As<SocialShareDigg>().Text;
            // The key stored here is the one Verify reads back.
            dataStore.Add("SocialShareDiggText", text);
        }

        /// <summary>
        /// Performs the actual verification from the data in given data store.
        /// </summary>
        /// <param name="dataStore">Specifies the data store containing the data that 
        /// should be verified.</param>
        /// <returns>Returns the result of the verification.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value goes through BindData rather than the field, so a data-driven run
            // can replace the recorded text with a value from the bound data source. The key must
            // stay equal to the property name.
            string value = this.BindData<string>("SocialShareDiggText");
            // This key must match the one ExtractData writes. If the two differ, the live text
            // never reaches the comparison.
            string currentValue = dataStore.GetValue<string>("SocialShareDiggText");
            // The live value comes first and the expected value second. Swapping them would
            // reverse the comparison for any compare type that is not symmetric.
            return this.GenerateVerificationResult(currentValue, value);
        }

        /// <summary>
        /// Represents this descriptor as C# code.
        /// </summary>
        public override void ToCode()
        {
            // The property name string names the member that the generated code reads. It has to
            // match the property on SocialShareDigg.
            this.ToCode(typeof(SocialShareDigg), "Text", "SocialShareDiggText");
        }

        #region IExtendedParamEditorInfo Members
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// This fills the sentence only when a live element is available and the user has not set
        /// the text yet, so a value typed by the user is never overwritten.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                SentenceParam textParam = context.Params["SocialShareDiggText"];

                if (!textParam.IsSet)
                {
                    // CompareType is copied together with the text so that the sentence shows both
                    // parts of the comparison prefilled from this descriptor.
                    context.Params["CompareType"].Value = this.CompareType;
                    // This reads the current button text from the page. The step therefore starts
                    // from a value that would pass against the page as it is now.
                    context.Params["SocialShareDiggText"].Value = 
                        this.ControlElement.As<SocialShareDigg>().Text;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents a verification descriptor that verifies the Text value of the 
    /// SocialShare Delicious button.
    /// </summary>
    [DataContract(Name = "SocialShareDeliciousTextVerificationDescriptor")]
    [Sentence("SocialShareDelicious text", "SocialShareDelicious text {CompareType} {SocialShareDeliciousText}")]
    [Serializable]
    public class SocialShareDeliciousTextVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        private string socialShareDeliciousText;

        /// <summary>
        /// Initializes a new instance of SocialShareDeliciousTextVerificationDescriptor.
        /// </summary>
        /// <param name="delicious">Specifies the RadSocialShare Delicious element.</param>
        /// <param name="value">Specifies the value to verify.</param>
        public SocialShareDeliciousTextVerificationDescriptor(Element delicious, string value)
            : base(delicious)
        {
            this.socialShareDeliciousText = value;
            // This ties the step to the SocialShareDelicious wrapper under this control's name.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(SocialShareDelicious));
        }

        /// <summary>
        /// Initializes a new instance of SocialShareDeliciousTextVerificationDescriptor.
        /// </summary>
        public SocialShareDeliciousTextVerificationDescriptor()
        {
        }

        /// <summary>
        /// Gets or sets the text value on the RadSocialShare Delicious control.
        /// </summary>
        [SentenceParam("SocialShareDeliciousText?", IsExtractedValue = true)]
        [Description("The SocialShare Delicious button text to verify.")]
        [DataMember(Name = "SocialShareDeliciousText")]
        [Category("Behavior")]
        [DataDriven]
        public string SocialShareDeliciousText
        {
            get { return this.socialShareDeliciousText; }
            set
            {
                this.socialShareDeliciousText = value;
                // The notification name must match the property name for bindings to update.
                this.OnPropertyChanged("SocialShareDeliciousText");
            }
        }

        /// <summary>
        /// Gets a string representation that describes this step.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadSocialShareDelicious text";
                }
                else
                {
                    // The operator is quoted by char concatenation. For example, an operator X
                    // with text Save gives "RadSocialShareDelicious text 'X' 'Save'.".
                    return string.Format("RadSocialShareDelicious text {0} '{1}'.",
                        '\'' + this.CompareType.ToString() + '\'', this.SocialShareDeliciousText);
                }
            }
        }

        /// <summary>
        /// Gets the failure message that will be used when the verification fails.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: text by operator '{1}' verification failed!", "RadSocialShareDelicious", this.CompareType);
            }
        }

        /// <summary>
        /// Gets the Quick Tasks for this Descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SocialShareDeliciousTextQuickTask() };
        }

        /// <summary>
        /// Extracts data from the live element.
        /// </summary>
        /// <param name="targetHost">Specifies the automation host.</param>
        /// <param name="dataStore">Specifies the data store to add the data values to.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            string text = this.ControlElement.As<SocialShareDelicious>().Text;
            // The key must match the one read in Verify.
            dataStore.Add("SocialShareDeliciousText", text);
        }

        /// <summary>
        /// Performs the actual verification from the data in given data store.
        /// </summary>
        /// <param name="dataStore">Specifies the data store containing the data that 
        /// should be verified.</param>
        /// <returns>Returns the result of the verification.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected Delicious text is bound through BindData so that data-driven runs can
            // supply it. The key matches the property name.
            string value = this.BindData<string>("SocialShareDeliciousText");
            // This reads the live text saved by ExtractData under the same key.
            string currentValue = dataStore.GetValue<string>("SocialShareDeliciousText");
            // The order is live value, then expected value, as in the other text steps.
            return this.GenerateVerificationResult(currentValue, value);
        }

        /// <summary>
        /// Represents this descriptor as C# code.
        /// </summary>
        public override void ToCode()
        {
            // The property name here is what the generated code reads from SocialShareDelicious.
            this.ToCode(typeof(SocialShareDelicious), "Text", "SocialShareDeliciousText");
        }

        #region IExtendedParamEditorInfo Members
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// This prefills the sentence from the live Delicious button only when the text parameter
        /// is still unset, so user input stays intact.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                SentenceParam textParam = context.Params["SocialShareDeliciousText"];

                if (!textParam.IsSet)
                {
                    // The compare type is set together with the text so that the sentence shows a
                    // complete comparison.
                    context.Params["CompareType"].Value = this.CompareType;
                    // The current live text becomes the default expected value.
                    context.Params["SocialShareDeliciousText"].Value =
                        this.ControlElement.As<SocialShareDelicious>().Text;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents a verification descriptor that verifies the Text value of the 
    /// SocialShare CompactButton button.
    /// </summary>
    [DataContract(Name = "SocialShareCompactButtonTextVerificationDescriptor")]
    [Sentence("SocialShareCompactButton text", "SocialShareCompactButton text {CompareType} {SocialShareCompactButtonText}")]
    [Serializable]
    public class SocialShareCompactButtonTextVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        private string socialShareCompactButtonText;

        /// <summary>
        /// Initializes a new instance of SocialShareCompactButtonTextVerificationDescriptor.
        /// </summary>
        /// <param name="compactButton">Specifies the RadSocialShare CompactButton element.</param>
        /// <param name="value">Specifies the value to verify.</param>
        public SocialShareCompactButtonTextVerificationDescriptor(Element compactButton, string value)
            : base(compactButton)
        {
            this.socialShareCompactButtonText = value;
            // This registers the SocialShareCompactButton wrapper under this control's name.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(SocialShareCompactButton));
        }

        /// <summary>
        /// Initializes a new instance of SocialShareCompactButtonTextVerificationDescriptor.
        /// </summary>
        public SocialShareCompactButtonTextVerificationDescriptor()
        {
        }

        /// <summary>
        /// Gets or sets the text value on the RadSocialShare CompactButton control.
        /// </summary>
        [SentenceParam("SocialShareCompactButtonText?", IsExtractedValue = true)]
        [Description("The SocialShare CompactButton button text to verify.")]
        [DataMember(Name = "SocialShareCompactButtonText")]
        [Category("Behavior")]
        [DataDriven]
        public string SocialShareCompactButtonText
        {
            get { return this.socialShareCompactButtonText; }
            set
            {
                this.socialShareCompactButtonText = value;
                // The notification name must equal the property name.
                this.OnPropertyChanged("SocialShareCompactButtonText");
            }
        }

        /// <summary>
        /// Gets a string representation that describes this step.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadSocialShareCompactButton text";
                }
                else
                {
                    // The operator is quoted by char concatenation, so an operator X and text
                    // Share give "RadSocialShareCompactButton text 'X' 'Share'.".
                    return string.Format("RadSocialShareCompactButton text {0} '{1}'.",
                        '\'' + this.CompareType.ToString() + '\'',
                        this.SocialShareCompactButtonText);
                }
            }
        }

        /// <summary>
        /// Gets the failure message that will be used when the verification fails.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: text by operator '{1}' verification failed!", "RadSocialShareCompactButton", this.CompareType);
            }
        }

        /// <summary>
        /// Gets the Quick Tasks for this Descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SocialShareCompactButtonTextQuickTask() };
        }

        /// <summary>
        /// Extracts data from the live element.
        /// </summary>
        /// <param name="targetHost">Specifies the automation host.</param>
        /// <param name="dataStore">Specifies the data store to add the data values to.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            string text = this.ControlElement.As<SocialShareCompactButton>().Text;
            // This stores the live text under the key that Verify reads.
            dataStore.Add("SocialShareCompactButtonText", text);
        }

        /// <summary>
        /// Performs the actual verification from the data in given data store.
        /// </summary>
        /// <param name="dataStore">Specifies the data store containing the data that 
        /// should be verified.</param>
        /// <returns>Returns the result of the verification.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected CompactButton text is taken through BindData so that data-driven values
            // can replace the recorded one.
            string value = this.BindData<string>("SocialShareCompactButtonText");
            // This key pairs with the one ExtractData writes. Renaming one side without the other
            // breaks the step.
            string currentValue = dataStore.GetValue<string>("SocialShareCompactButtonText");
            // The live value is passed first and the expected value second.
            return this.GenerateVerificationResult(currentValue, value);
        }

        /// <summary>
        /// Represents this descriptor as C# code.
        /// </summary>
        public override void ToCode()
        {
            // The member name string must exist on SocialShareCompactButton for the generated code
            // to compile.
            this.ToCode(typeof(SocialShareCompactButton), "Text", "SocialShareCompactButtonText");
        }

        #region IExtendedParamEditorInfo Members
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// The text is prefilled from the live CompactButton only when a live descriptor exists and
        /// the parameter is unset.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                SentenceParam textParam = context.Params["SocialShareCompactButtonText"];

                if (!textParam.IsSet)
                {
                    // The compare type is copied into the sentence alongside the text.
                    context.Params["CompareType"].Value = this.CompareType;
                    // The live text becomes the default expected text.
                    context.Params["SocialShareCompactButtonText"].Value =
                        this.ControlElement.As<SocialShareCompactButton>().Text;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents a verification descriptor that verifies the Text value of the 
    /// SocialShare Blogger button.
    /// </summary>
    [DataContract(Name = "SocialShareBloggerTextVerificationDescriptor")]
    [Sentence("SocialShareBlogger text", "SocialShareBlogger text {CompareType} {SocialShareBloggerText}")]
    [Serializable]
    public class SocialShareBloggerTextVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        private string socialShareBloggerText;

        /// <summary>
        /// Initializes a new instance of SocialShareBloggerTextVerificationDescriptor.
        /// </summary>
        /// <param name="blogger">Specifies the RadSocialShare Blogger element.</param>
        /// <param name="value">Specifies the value to verify.</param>
        public SocialShareBloggerTextVerificationDescriptor(Element blogger, string value)
            : base(blogger)
        {
            this.socialShareBloggerText = value;
            // This ties the step to the SocialShareBlogger wrapper under this control's name.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(SocialShareBlogger));
        }

        /// <summary>
        /// Initializes a new instance of SocialShareBloggerTextVerificationDescriptor.
        /// </summary>
        public SocialShareBloggerTextVerificationDescriptor()
        {
        }

        /// <summary>
        /// Gets or sets the text value on the RadSocialShare Blogger control.
        /// </summary>
        [SentenceParam("SocialShareBloggerText?", IsExtractedValue = true)]
        [Description("The SocialShare Blogger button text to verify.")]
        [DataMember(Name = "SocialShareBloggerText")]
        [Category("Behavior")]
        [DataDriven]
        public string SocialShareBloggerText
        {
            get { return this.socialShareBloggerText; }
            set
            {
                this.socialShareBloggerText = value;
                // The property-changed name must match the property for bindings to refresh.
                this.OnPropertyChanged("SocialShareBloggerText");
            }
        }

        /// <summary>
        /// Gets a string representation that describes this step.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadSocialShareBlogger text";
                }
                else
                {
                    // The operator is quoted by char concatenation. For example, X with Post gives
                    // "RadSocialShareBlogger text 'X' 'Post'.".
                    return string.Format("RadSocialShareBlogger text {0} '{1}'.",
                        '\'' + this.CompareType.ToString() + '\'', this.SocialShareBloggerText);
                }
            }
        }

        /// <summary>
        /// Gets the failure message that will be used when the verification fails.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: text by operator '{1}' verification failed!",
                    "RadSocialShareBlogger", this.CompareType);
            }
        }

        /// <summary>
        /// Gets the Quick Tasks for this Descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SocialShareBloggerTextQuickTask() };
        }

        /// <summary>
        /// Extracts data from the live element.
        /// </summary>
        /// <param name="targetHost">Specifies the automation host.</param>
        /// <param name="dataStore">Specifies the data store to add the data values to.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            string text = this.ControlElement.As<SocialShareBlogger>().Text;
            // This stores the live text under the key Verify expects.
            dataStore.Add("SocialShareBloggerText", text);
        }

        /// <summary>
        /// Performs the actual verification from the data in given data store.
        /// </summary>
        /// <param name="dataStore">Specifies the data store containing the data that 
        /// should be verified.</param>
        /// <returns>Returns the result of the verification.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected Blogger text goes through BindData, so data-driven runs may override
            // the recorded value.
            string value = this.BindData<string>("SocialShareBloggerText");
            // This key must match the one written in ExtractData.
            string currentValue = dataStore.GetValue<string>("SocialShareBloggerText");
            // The live value comes first and the expected value second, as in the sibling text
            // steps.
            return this.GenerateVerificationResult(currentValue, value);
        }

        /// <summary>
        /// Represents this descriptor as C# code.
        /// </summary>
        public override void ToCode()
        {
            // The member name string must match a property on SocialShareBlogger.
            this.ToCode(typeof(SocialShareBlogger), "Text", "SocialShareBloggerText");
        }

        #region IExtendedParamEditorInfo Members
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// This fills the sentence from the live Blogger button only if the user has not set the
        /// text.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                SentenceParam textParam = context.Params["SocialShareBloggerText"];

                if (!textParam.IsSet)
                {
                    // The compare type is prefilled with the text so that the sentence is
                    // complete.
                    context.Params["CompareType"].Value = this.CompareType;
                    // The live text is used as the default expected value.
                    context.Params["SocialShareBloggerText"].Value =
                        this.ControlElement.As<SocialShareBlogger>().Text;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents a verification descriptor that verifies the Text value of the 
    /// SocialShare Facebook button.
    /// </summary>
    [DataContract(Name = "SocialShareFacebookTextVerificationDescriptor")]
    [Sentence("SocialShareFacebook text", "SocialShareFacebook text {CompareType} {SocialShareFacebookText}")]
    [Serializable]
    public class SocialShareFacebookTextVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        private string socialShareFacebookText;

        /// <summary>
        /// Initializes a new instance of SocialShareFacebookTextVerificationDescriptor.
        /// </summary>
        /// <param name="facebook">Specifies the RadSocialShare Facebook element.</param>
        /// <param name="value">Specifies the value to verify.</param>
        public SocialShareFacebookTextVerificationDescriptor(Element facebook, string value)
            : base(facebook)
        {
            this.socialShareFacebookText = value;
            // This registers the SocialShareFacebook wrapper under this control's name.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(SocialShareFacebook));
        }

        /// <summary>
        /// Initializes a new instance of SocialShareFacebookTextVerificationDescriptor.
        /// </summary>
        public SocialShareFacebookTextVerificationDescriptor()
        {
        }

        /// <summary>
        /// Gets or sets the text value on the RadSocialShare Facebook control.
        /// </summary>
        [SentenceParam("SocialShareFacebookText?", IsExtractedValue = true)]
        [Description("The SocialShare Facebook button text to verify.")]
        [DataMember(Name = "SocialShareFacebookText")]
        [Category("Behavior")]
        [DataDriven]
        public string SocialShareFacebookText
        {
            get { return this.socialShareFacebookText; }
            set
            {
                this.socialShareFacebookText = value;
                // The notification name must equal the property name.
                this.OnPropertyChanged("SocialShareFacebookText");
            }
        }

        /// <summary>
        /// Gets a string representation that describes this step.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadSocialShareFacebook text";
                }
                else
                {
                    // The operator is quoted by char concatenation, so X with Like gives
                    // "RadSocialShareFacebook text 'X' 'Like'.".
                    return string.Format("RadSocialShareFacebook text {0} '{1}'.",
                        '\'' + this.CompareType.ToString() + '\'', this.SocialShareFacebookText);
                }
            }
        }

        /// <summary>
        /// Gets the failure message that will be used when the verification fails.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: text by operator '{1}' verification failed!", "RadSocialShareFacebook", this.CompareType);
            }
        }

        /// <summary>
        /// Gets the Quick Tasks for this Descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SocialShareFacebookTextQuickTask() };
        }

        /// <summary>
        /// Extracts data from the live element.
        /// </summary>
        /// <param name="targetHost">Specifies the automation host.</param>
        /// <param name="dataStore">Specifies the data store to add the data values to.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            string text = this.ControlElement.As<SocialShareFacebook>().Text;
            // This stores the live text under the key that Verify reads.
            dataStore.Add("SocialShareFacebookText", text);
        }

        /// <summary>
        /// Performs the actual verification from the data in given data store.
        /// </summary>
        /// <param name="dataStore">Specifies the data store containing the data that 
        /// should be verified.</param>
        /// <returns>Returns the result of the verification.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected Facebook text is bound through BindData so that data-driven values can
            // replace it.
            string value = this.BindData<string>("SocialShareFacebookText");
            // This key pairs with the one ExtractData writes.
            string currentValue = dataStore.GetValue<string>("SocialShareFacebookText");
            // The live value comes first and the expected value second.
            return this.GenerateVerificationResult(currentValue, value);
        }

        /// <summary>
        /// Represents this descriptor as C# code.
        /// </summary>
        public override void ToCode()
        {
            // The member name string must match a property on SocialShareFacebook.
            this.ToCode(typeof(SocialShareFacebook), "Text", "SocialShareFacebookText");
        }

        #region IExtendedParamEditorInfo Members
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// This prefills from the live Facebook button only when the text parameter is unset, so
        /// user input is kept.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                SentenceParam textParam = context.Params["SocialShareFacebookText"];

                if (!textParam.IsSet)
                {
                    // The compare type is prefilled alongside the text.
                    context.Params["CompareType"].Value = this.CompareType;
                    // The current live text becomes the default expected text.
                    context.Params["SocialShareFacebookText"].Value =
                        this.ControlElement.As<SocialShareFacebook>().Text;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents a verification descriptor that verifies the visibility on the SocialShare
    /// Compact button control.
    /// </summary>
    [DataContract(Name = "SocialShareCompactButtonVisibleVerificationDescriptor")]
    [Serializable]
    public class SocialShareCompactButtonVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Initializes a new instance of SocialShareCompactButtonVisibleVerificationDescriptor.
        /// </summary>
        /// <param name="socialShareFaceBook">Specifies the RadSocialShare CompactButton element.</param>
        /// <param name="state">Specifies the state to verify.</param>
        public SocialShareCompactButtonVisibleVerificationDescriptor(Element socialShareFaceBook, bool state)
            : base(socialShareFaceBook)
        {
            // true maps to Is and false to IsNot. Verify turns IsOrIsNot back into the expected
            // boolean.
            this.IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // This ties the visibility step to the SocialShareCompactButton wrapper under this
            // control's name.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(SocialShareCompactButton));
        }
        /// <summary>
        /// Initializes a new instance of SocialShareCompactButtonVisibleVerificationDescriptor.
        /// </summary>
        public SocialShareCompactButtonVisibleVerificationDescriptor() { }

        /// <summary>
        /// Gets a string representation that describes this step.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "SocialShareCompactButton visible state";
                }
                else
                {
                    // The text reads "is" or "is not" according to IsOrIsNot. For example, IsNot
                    // gives "SocialShare CompactButton button is not visible.".
                    return string.Format("SocialShare CompactButton button {0} visible.",
                        this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }
            }
        }

        /// <summary>
        /// Gets the failure message that will be used when the verification fails.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return "RadSocialSharecontrol visible verification failed!";
            }
        }

        /// <summary>
        /// Gets the Quick Tasks for this Descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SocialShareCompactButtonVisibleQuickTask() };
        }

        /// <summary>
        /// Extracts data from the live element.
        /// </summary>
        /// <param name="targetHost">Specifies the automation host.</param>
        /// <param name="dataStore">Specifies the data store to add the data values to.</param>
        public override void ExtractData(IAutomationHost targetHost,
            DescriptorValueStore dataStore)
        {
            // The live visibility is stored under "Visible". Verify must read the same key.
            dataStore.Add("Visible", this.ControlElement.As<SocialShareCompactButton>().IsVisible());
        }

        /// <summary>
        /// Performs the actual verification from the data in given data store.
        /// </summary>
        /// <param name="dataStore">Specifies the data store containing the data that 
        /// should be verified.</param>
        /// <returns>Returns the result of the verification.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // This reads back the live visibility that ExtractData saved.
            bool actualValue = dataStore.GetValue<bool>("Visible");
            // Is expects true and IsNot expects false. For example, IsNot with a hidden button
            // compares false to false and passes.
            bool expectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is;

            // The actual value comes first and the expected value second.
            return this.GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// Represents this descriptor as C# code.
        /// </summary>
        public override void ToCode()
        {
            // "IsVisible()" names the member that the generated code checks on
            // SocialShareCompactButton.
            this.ToCode(typeof(SocialShareCompactButton), "IsVisible()");
        }
    }

    /// <summary>
    /// Represents a verification descriptor that verifies the visibility on the SocialShare Send
    /// Email button control.
    /// </summary>
    [DataContract(Name = "SocialShareSendEmailVisibleVerificationDescriptor")]
    [Serializable]
    public class SocialShareSendEmailVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Initializes a new instance of SocialShareSendEmailVisibleVerificationDescriptor.
        /// </summary>
        /// <param name="socialShareFaceBook">Specifies the RadSocialShare SendEmail element.</param>
        /// <param name="state">Specifies the state to verify.</param>
        public SocialShareSendEmailVisibleVerificationDescriptor(Element socialShareFaceBook, bool state)
            : base(socialShareFaceBook)
        {
            // true maps to Is and false to IsNot. Verify derives the expected boolean from this.
            this.IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // This registers the SocialShareSendEmail wrapper under this control's name.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(SocialShareSendEmail));
        }
        /// <summary>
        /// Initializes a new instance of SocialShareSendEmailVisibleVerificationDescriptor.
        /// </summary>
        public SocialShareSendEmailVisibleVerificationDescriptor() { }

        /// <summary>
        /// Gets a string representation that describes this step.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "SocialShareSendEmail visible state";
                }
                else
                {
                    return string.Format("SocialShare SendEmail button {0} visible.",
                        this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }
            }
        }

        /// <summary>
        /// Gets the failure message that will be used when the verification fails.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return "RadSocialSharecontrol visible verification failed!";
            }
        }

        /// <summary>
        /// Gets the Quick Tasks for this Descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SocialShareSendEmailVisibleQuickTask() };
        }

        /// <summary>
        /// Extracts data from the live element.
        /// </summary>
        /// <param name="targetHost">Specifies the automation host.</param>
        /// <param name="dataStore">Specifies the data store to add the data values to.</param>
        public override void ExtractData(IAutomationHost targetHost,
            DescriptorValueStore dataStore)
        {
            // The key "Visible" must match the one Verify reads.
            dataStore.Add("Visible", this.ControlElement.As<SocialShareSendEmail>().IsVisible());
        }

        /// <summary>
        /// Performs the actual verification from the data in given data store.
        /// </summary>
        /// <param name="dataStore">Specifies the data store containing the data that 
        /// should be verified.</param>
        /// <returns>Returns the result of the verification.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actualValue = dataStore.GetValue<bool>("Visible");
            // Is expects true and IsNot expects false.
            bool expectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is;

            // The actual value comes first and the expected value second.
            return this.GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// Represents this descriptor as C# code.
        /// </summary>
        public override void ToCode()
        {
            // "IsVisible()" names the member that the generated code checks on SocialShareSendEmail.
            this.ToCode(typeof(SocialShareSendEmail), "IsVisible()");
        }
    }

    /// <summary>
    /// Represents a verification descriptor that verifies the visibility on the SocialShare Mail To
    /// button control.
    /// </summary>
    [DataContract(Name = "SocialShareMailToVisibleVerificationDescriptor")]
    [Serializable]
    public class SocialShareMailToVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Initializes a new instance of SocialShareMailToVisibleVerificationDescriptor.
        /// </summary>
        /// <param name="socialShareFaceBook">Specifies the RadSocialShare MailTo element.</param>
        /// <param name="state">Specifies the state to verify.</param>
        public SocialShareMailToVisibleVerificationDescriptor(Element socialShareFaceBook, bool state)
            : base(socialShareFaceBook)
        {
            // true maps to Is and false to IsNot. Verify turns this back into the expected
            // boolean.
            this.IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // This registers the SocialShareMailTo wrapper under this control's name.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(SocialShareMailTo));
        }
        /// <summary>
        /// Initializes a new instance of SocialShareMailToVisibleVerificationDescriptor.
        /// </summary>
        public SocialShareMailToVisibleVerificationDescriptor() { }

        /// <summary>
        /// Gets a string representation that describes this step.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "SocialShareMailTo visible state";
                }
                else
                {
                    return string.Format("SocialShare MailTo button {0} visible.",
                        this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }
            }
        }

        /// <summary>
        /// Gets the failure message that will be used when the verification fails.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return "RadSocialSharecontrol visible verification failed!";
            }
        }

        /// <summary>
        /// Gets the Quick Tasks for this Descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SocialShareMailToVisibleQuickTask() };
        }

        /// <summary>
        /// Extracts data from the live element.
        /// </summary>
        /// <param name="targetHost">Specifies the automation host.</param>
        /// <param name="dataStore">Specifies the data store to add the data values to.</param>
        public override void ExtractData(IAutomationHost targetHost,
            DescriptorValueStore dataStore)
        {
            // The key "Visible" must match the one Verify reads.
            dataStore.Add("Visible", this.ControlElement.As<SocialShareMailTo>().IsVisible());
        }

        /// <summary>
        /// Performs the actual verification from the data in given data store.
        /// </summary>
        /// <param name="dataStore">Specifies the data store containing the data that 
        /// should be verified.</param>
        /// <returns>Returns the result of the verification.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actualValue = dataStore.GetValue<bool>("Visible");
            // Is expects true and IsNot expects false. For example, Is with a visible button
            // compares true to true and passes.
            bool expectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is;

            // The actual value comes first and the expected value second.
            return this.GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// Represents this descriptor as C# code.
        /// </summary>
        public override void ToCode()
        {
            // "IsVisible()" names the member that the generated code checks on SocialShareMailTo.
            this.ToCode(typeof(SocialShareMailTo), "IsVisible()");
        }
    }

    /// <summary>
    /// Represents a verification descriptor that verifies the visibility on the SocialShare Tumblr
    /// button control.
    /// </summary>
    [DataContract(Name = "SocialShareTumblrVisibleVerificationDescriptor")]
    [Serializable]
    public class SocialShareTumblrVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Initializes a new instance of SocialShareTumblrVisibleVerificationDescriptor.
        /// </summary>
        /// <param name="socialShareFaceBook">Specifies the RadSocialShare Tumblr element.</param>
        /// <param name="state">Specifies the state to verify.</param>
        public SocialShareTumblrVisibleVerificationDescriptor(Element socialShareFaceBook, bool state)
            : base(socialShareFaceBook)
        {
            // true maps to Is and false to IsNot. Verify derives the expected boolean from this.
            this.IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // This registers the SocialShareTumblr wrapper under this control's name.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(SocialShareTumblr));
        }
        /// <summary>
        /// Initializes a new instance of SocialShareTumblrVisibleVerificationDescriptor.
        /// </summary>
        public SocialShareTumblrVisibleVerificationDescriptor() { }

        /// <summary>
        /// Gets a string representation that describes this step.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "SocialShareTumblr visible state";
                }
                else
                {
                    return string.Format("SocialShare Tumblr button {0} visible.",
                        this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }
            }
        }

        /// <summary>
        /// Gets the failure message that will be used when the verification fails.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return "RadSocialSharecontrol visible verification failed!";
            }
        }

        /// <summary>
        /// Gets the Quick Tasks for this Descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SocialShareTumblrVisibleQuickTask() };
        }

        /// <summary>
        /// Extracts data from the live element.
        /// </summary>
        /// <param name="targetHost">Specifies the automation host.</param>
        /// <param name="dataStore">Specifies the data store to add the data values to.</param>
        public override void ExtractData(IAutomationHost targetHost,
            DescriptorValueStore dataStore)
        {
            // The key "Visible" must match the one Verify reads.
            dataStore.Add("Visible", this.ControlElement.As<SocialShareTumblr>().IsVisible());
        }

        /// <summary>
        /// Performs the actual verification from the data in given data store.
        /// </summary>
        /// <param name="dataStore">Specifies the data store containing the data that 
        /// should be verified.</param>
        /// <returns>Returns the result of the verification.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actualValue = dataStore.GetValue<bool>("Visible");
            // Is expects true and IsNot expects false.
            bool expectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is;

            // The actual value comes first and the expected value second.
            return this.GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// Represents this descriptor as C# code.
        /// </summary>
        public override void ToCode()
        {
            // "IsVisible()" names the member that the generated code checks on SocialShareTumblr.
            this.ToCode(typeof(SocialShareTumblr), "IsVisible()");
        }
    }
}
