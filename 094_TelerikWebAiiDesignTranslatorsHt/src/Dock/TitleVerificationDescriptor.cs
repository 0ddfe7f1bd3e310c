/*
 * Defines a test step that compares a RadDock's title against an expected string using a chosen
 * string comparison. The Title property holds the expected text and is serialized, data-driven and
 * exposed as a sentence parameter. At run time ExtractData stores the live title under "Title",
 * and Verify reads it back and compares it with the value BindData resolves for "Title". When a
 * sentence loads with a live descriptor, OnSentenceLoad defaults an unset comparison to Exact and
 * an unset expected title to the dock's current title.
 */
namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(Name = "TitleVerificationDescriptor")]
    [Sentence("title", "RadDock title {CompareType} {Title}")]
    public class TitleVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Fields

        /// <summary>
        /// Backing field for the expected title; it is null until a constructor or the setter
        /// assigns it.
        /// </summary>
        private string title;
        #endregion

        #region Constructors
        public TitleVerificationDescriptor()
            : base()
        {
            // Declares RadDock as the control type this step targets; both constructors do this.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }

        public TitleVerificationDescriptor(Element dockElement, string title)
            : base(dockElement)
        {
            // Set through the field, so no change notification fires while the object is being
            // built.
            this.title = title;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }
        #endregion

        #region Properties
        /// <summary>
        /// The name "Title" is used as the store key, the BindData name and the Params key, so all
        /// must stay in step.
        /// </summary>
        [SentenceParam("title?", IsExtractedValue = true)]
        [DataMember(Name = "Title")]
        [Category("Behavior")]
        [DataDriven]
        [Description("The RadDock's title.")]
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
                // Raises the change notification under the property's name once the new title is
                // stored.
                OnPropertyChanged("Title");
            }
        }

        protected override string Description
        {
            get
            {
                // For an extraction step only the word "title" is shown; otherwise the comparison
                // and the expected text follow.
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "title";
                else
                    return string.Format("title '{0}' '{1}'.", this.CompareType, this.Title);
            }
        }

        protected override string FailureMessage
        {
            get { return "RadDock: title verification failed"; }
        }
        #endregion

        #region Methods

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TitleQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Captures the live title at execution time under the key Verify reads.
            dataStore.Add("Title", this.ControlElement.As<RadDock>().Title);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string value = dataStore.GetValue<string>("Title");
            // Resolves the expected title by name through BindData instead of reading the field
            // directly.
            string expectedValue = BindData<string>("Title");

            // Actual value first, expected value second; CompareType decides what counts as a
            // match.
            return GenerateVerificationResult(value, expectedValue);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadDock), "Title");
        }

        #region IExtendedParamEditorInfo
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                // Exact matching is the default when the user has not chosen a comparison.
                if (!context.Params["CompareType"].IsSet)
                    context.Params["CompareType"].Value = ArtOfTest.Common.StringCompareType.Exact;

                // Prefills the dock's current title, so a newly recorded step passes on the page
                // it came from.
                if (!context.Params["Title"].IsSet)
                {
                    RadDock dock = this.ControlElement.As<RadDock>();
                    context.Params["Title"].Value = dock.Title;
                }
            }
        }

        #endregion

        #endregion
    }
}
