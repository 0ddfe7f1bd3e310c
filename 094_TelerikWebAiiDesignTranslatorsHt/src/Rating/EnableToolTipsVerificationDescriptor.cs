/*
 * Checks whether a RadRating has tooltips enabled. ExtractData reads the live value and stores it
 * under the key EnableToolTips. Verify reads it back under that key and compares it with the
 * expected state held in IsOrIsNot. The descriptor is built either by its quick task with a
 * captured value or through the parameterless constructor for deserializing. OnSentenceLoad seeds
 * the sentence choice from the live control when nothing is chosen yet, and ToCode emits code for
 * the same RadRating property.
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
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using ArtOfTest.WebAii.ObjectModel;

    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "EnableToolTipsVerificationDescriptor")]
    [Sentence("RadRating enableToolTips", "Verify RadRating tooltip {IsOrIsNot} enabled.")]
    public class EnableToolTipsVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Should only be used for deserializing.
        /// </summary>
        public EnableToolTipsVerificationDescriptor()
            : base()
        {
            // Each constructor adds the ControlName to RadRating mapping itself, so an instance
            // built either way carries it.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRating));
        }

        /// <summary>
        /// Called by the translator to create new instance of the descriptor with the proper values
        /// </summary>
        public EnableToolTipsVerificationDescriptor(Element ratingElement, bool enableToolTips)
            : base(ratingElement)
        {
            // Maps the flag to the sentence choice: true gives Is and false gives IsNot, and
            // Verify maps it back the same way.
            this.IsOrIsNot = enableToolTips ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRating));
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "tooltip enabled state";
                }

                return string.Format("tooltip {0} enabled.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RadRating: EnableToolTips verification failed"); }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EnableToolTipsQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadRating rating = this.ControlElement.As<RadRating>();
            // This key must match the one Verify reads, so renaming only one side breaks the
            // lookup.
            dataStore.Add("EnableToolTips", rating.EnableToolTips);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool source = dataStore.GetValue<bool>("EnableToolTips");
            // Example: an expected Is makes target true. If the control reports false, source
            // false and target true go to GenerateVerificationResult as unequal values.
            bool target = this.IsOrIsNot == SimpleBooleanLogic.Is;

            return this.GenerateVerificationResult(source, target);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadRating), "EnableToolTips");
        }

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public void OnSentenceLoad(Sentence context)
        {
            // The live value is filled in only when a live control is attached and the user has
            // not set the choice, so a saved or chosen value is never overwritten.
            if (context.HasLiveDescriptor && !context.Params["IsOrIsNot"].IsSet)
            {
                RadRating rating = this.ControlElement.As<RadRating>();
                context.Params["IsOrIsNot"].Value = rating.EnableToolTips ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            }
        }
    }
}
