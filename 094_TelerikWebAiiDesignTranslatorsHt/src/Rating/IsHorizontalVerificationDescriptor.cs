/*
 * Verifies whether a RadRating is laid out horizontally. ExtractData stores the live IsHorizontal
 * value under the key IsHorizontal. Verify reads it back and compares it with IsOrIsNot, where Is
 * means horizontal. GetQuickTasks offers an IsHorizontalQuickTask for one-click creation. The
 * parameterless constructor serves deserializing, OnSentenceLoad seeds an unset choice from the
 * live control, and ToCode emits code for the same property.
 */
namespace Telerik.WebAii.Design.Translators.Html.Rating
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    [Serializable]
    [Sentence("RadRating orientation", "Verify RadRating orientation {IsOrIsNot} horizontal.")]
    [System.Runtime.Serialization.DataContract(Name = "IsHorizontalVerificationDescriptor")]
    public class IsHorizontalVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Should only be used for deserializing.
        /// </summary>
        public IsHorizontalVerificationDescriptor()
            : base()
        {
            // Each constructor adds the ControlName to RadRating mapping itself, so an instance
            // created by either path carries it.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRating));
        }

        /// <summary>
        /// Called by the translator to create new instance of the descriptor with the proper values
        /// </summary>
        public IsHorizontalVerificationDescriptor(Element ratingElement, bool isHorizontal)
            : base(ratingElement)
        {
            // true becomes Is and false becomes IsNot, which is the reverse of the mapping in
            // Verify.
            this.IsOrIsNot = isHorizontal ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRating));
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "horizontal orientation state";
                }

                // Example: IsOrIsNot set to Is formats as "orientation is horizontal."; any other
                // value gives "is not".
                return string.Format("orientation {0} horizontal.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RadRating: IsHorizontal verification failed"); }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new IsHorizontalQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadRating rating = this.ControlElement.As<RadRating>();

            // The key string has to match the one Verify reads, or the lookup in Verify fails.
            dataStore.Add("IsHorizontal", rating.IsHorizontal);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool source = dataStore.GetValue<bool>("IsHorizontal");
            // Example: expected IsNot makes target false. A vertical control reports false, so
            // source and target are equal when they reach GenerateVerificationResult.
            bool target = this.IsOrIsNot == SimpleBooleanLogic.Is;

            return this.GenerateVerificationResult(source, target);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadRating), "IsHorizontal");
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
                // Seeds the choice only when a live control is present and nothing is set yet, so
                // a stored expectation survives reloading.
                if (!context.Params["IsOrIsNot"].IsSet)
                {
                    RadRating rating = this.ControlElement.As<RadRating>();
                    context.Params["IsOrIsNot"].Value = rating.IsHorizontal ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                }
            }
        }
    }
}
