/*
 * Defines a test step that compares a RadDock's index in its zone against an expected number using
 * a chosen comparison. The Index property holds the expected value; it is marked as a sentence
 * parameter, as data-driven and as a serialized data member. At run time ExtractData puts the live
 * index into the store under "Index", and Verify reads it back and compares it with the value
 * BindData returns for "Index". OnSentenceLoad defaults the comparison to Equals and the expected
 * index to the live index when a live descriptor exists and the user has not set them.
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
    [DataContract(Name = "IndexVerificationDescriptor")]
    [Sentence("index", "Verify RadDock index{CompareType} {Index}.")]
    public class IndexVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        // Constructors 
        #region Constructors

        public IndexVerificationDescriptor()
            : base()
        {
            // Registers RadDock as the targeted control type, as the other constructor also does.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }

        public IndexVerificationDescriptor(Element dockElement, int index)
            : base(dockElement)
        {
            // Writes the field directly, so no property-change notification is raised during
            // construction.
            this.index = index;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadDock));
        }
        #endregion

        // Fields 
        #region Fields
        private int index;
        #endregion

        #region Properties
        /// <summary>
        /// The property name "Index" is also the key used by BindData, the store and the sentence's
        /// Params lookups.
        /// </summary>
        [SentenceParam("index?", IsExtractedValue = true)]
        [DataMember(Name = "Index")]
        [Category("Behavior")]
        [DataDriven]
        [Description("The RadDock's index in the Zone.")]
        public int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
                // Raises the change notification under the property's own name after storing the
                // value.
                OnPropertyChanged("Index");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps just name the value; otherwise CompareType and Index are shown,
                // so Index 2 ends the text with '2'.
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "index";
                else
                    return string.Format("index '{0}' '{1}'.", this.CompareType, this.Index);
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("{0}: index '{1}' verification failed", "RadDock", this.CompareType); }
        }

        #endregion

        #region Methods

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new IndexQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the index from the live dock at execution time, not the one captured when
            // recording.
            RadDock dock = ControlElement.As<RadDock>();
            dataStore.Add("Index", dock.Index);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The key must match the one ExtractData wrote.
            int actualIndex = dataStore.GetValue<int>("Index");
            // Resolves the expected index by the property name; it is not read from the field
            // directly.
            int expectedIndex = BindData<int>("Index");

            // The order passed is actual first and expected second, which the comparison relies
            // on.
            return GenerateVerificationResult(actualIndex, expectedIndex);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadDock), "Index");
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
                // A new sentence starts with an equality check unless the user picked another
                // comparison.
                if (!context.Params["CompareType"].IsSet)
                    context.Params["CompareType"].Value = ArtOfTest.Common.NumberCompareType.Equals;

                // Prefills the current index, so a freshly recorded step passes against the page
                // it was recorded on.
                if (!context.Params["Index"].IsSet)
                {
                    RadDock dock = this.ControlElement.As<RadDock>();
                    context.Params["Index"].Value = dock.Index;
                }
            }
        }

        #endregion

        #endregion
    }
}
