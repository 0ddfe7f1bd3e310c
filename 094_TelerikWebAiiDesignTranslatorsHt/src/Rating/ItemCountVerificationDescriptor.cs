/*
 * Verifies a RadRating's item count against an expected number, using a comparison chosen in the
 * sentence. ExtractData stores the live ItemCount under the key ItemCount. Verify reads that value
 * back, takes the expected number through BindData under the same name and hands both to
 * GenerateVerificationResult. The ItemCount property is the editable, data-driven and serialized
 * expected value. OnSentenceLoad seeds both the comparison and the count from the live control
 * when they are unset.
 */
namespace Telerik.WebAii.Design.Translators.Html.Rating
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "ItemCountVerificationDescriptor")]
    [Sentence("RadRating items count", "Verify items {CompareType} {ItemCount}.")]
    public class ItemCountVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Holds the expected count behind ItemCount. It stays 0 after the parameterless
        /// constructor until it is set.
        /// </summary>
        private int itemCount;

        /// <summary>
        /// Should only be used for deserializing.
        /// </summary>
        public ItemCountVerificationDescriptor()
            : base()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRating));
        }

        /// <summary>
        /// Called by the translator to create new instance of the descriptor with the proper values
        /// </summary>
        public ItemCountVerificationDescriptor(Element ratingElement, int itemsCount)
            : base(ratingElement)
        {
            // The field is written directly, so no ItemCount change notification is raised during
            // construction.
            this.itemCount = itemsCount;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRating));
        }

        [ArtOfTest.Common.Design.Extensibility.SentenceParam("itemCount?", IsExtractedValue = true)]
        [ArtOfTest.Common.Design.Extensibility.DataDriven]
        [System.Runtime.Serialization.DataMember(Name = "ItemCount")]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("The items count in the RadRating.")]
        public int ItemCount
        {
            get { return this.itemCount; }
            set
            {
                this.itemCount = value;
                // The notification string must match the property name, which is also used by the
                // DataMember, BindData, ToCode and the sentence parameter lookups.
                this.OnPropertyChanged("ItemCount");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "items count";
                }

                // Example: with ItemCount 5 this formats as items '<CompareType text>' '5'.
                return string.Format("items '{0}' '{1}'.", this.CompareType, this.ItemCount);
            }
        }

        protected override string FailureMessage
        {
            // Only the comparison appears in this message, not the expected or the live count.
            get { return string.Format("{0}: Items count '{1}' verification failed", "RadRating", this.CompareType); }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ItemCountQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadRating rating = this.ControlElement.As<RadRating>();

            dataStore.Add("ItemCount", rating.ItemCount);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int source = dataStore.GetValue<int>("ItemCount");
            // The expected value is read through BindData by property name rather than from the
            // field, so a data binding on ItemCount can take part.
            int target = this.BindData<int>("ItemCount");

            return this.GenerateVerificationResult(source, target);
        }

        public override void ToCode()
        {
            // The property name is passed twice, once for the RadRating property and once for the
            // descriptor's ItemCount, and both must stay valid names.
            ToCode(typeof(RadRating), "ItemCount", "ItemCount");
        }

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
                // The comparison defaults to Equals, and the count then defaults to the live
                // count, so a fresh sentence describes the control as it is now. Values that are
                // already set are left alone.
                if (!context.Params["CompareType"].IsSet)
                {
                    context.Params["CompareType"].Value = NumberCompareType.Equals;
                }

                if (!context.Params["ItemCount"].IsSet)
                {
                    RadRating rating = this.ControlElement.As<RadRating>();
                    context.Params["ItemCount"].Value = rating.ItemCount;
                }
            }
        }
    }
}
