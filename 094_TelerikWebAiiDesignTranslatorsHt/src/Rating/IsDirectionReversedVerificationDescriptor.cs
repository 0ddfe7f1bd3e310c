/*
 * Verifies whether a RadRating's direction is reversed. ExtractData stores the live
 * IsDirectionReversed value under a key of the same name. Verify reads that value back and
 * compares it with the expectation encoded in IsOrIsNot, where Is means reversed. The quick task
 * creates the descriptor with a captured value, and the parameterless constructor serves
 * deserializing. OnSentenceLoad seeds an unset choice from the live control, and ToCode generates
 * code against the same RadRating property.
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
    [System.Runtime.Serialization.DataContract(Name = "IsDirectionReversedVerificationDescriptor")]
    [Sentence("RadRating isDirectionReversed", "Verify direction {IsOrIsNot} reversed.")]
    public class IsDirectionReversedVerificationDescriptor : Common.IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Should only be used for deserializing.
        /// </summary>
        public IsDirectionReversedVerificationDescriptor()
            : base()
        {
            // Each constructor registers ControlName against RadRating on its own, so an instance
            // made either way carries the mapping.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRating));
        }

        /// <summary>
        /// Called by the translator to create new instance of the descriptor with the proper values
        /// </summary>
        public IsDirectionReversedVerificationDescriptor(Element ratingElement, bool isDirectionReversed)
            : base(ratingElement)
        {
            // true becomes Is and false becomes IsNot. Verify turns Is back into true, so this
            // mapping and the one in Verify must stay in step.
            this.IsOrIsNot = isDirectionReversed ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRating));
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "direction reversed state";
                }

                // Example: with IsOrIsNot set to IsNot this yields "direction is not reversed.".
                // Extraction steps get the shorter state label above instead.
                return string.Format("direction {0} reversed.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RadRating: IsDirectionReversed verification failed"); }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new IsDirectionReversedQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadRating rating = this.ControlElement.As<RadRating>();

            // The key must equal the one Verify passes to GetValue, otherwise the stored value
            // cannot be found.
            dataStore.Add("IsDirectionReversed", rating.IsDirectionReversed);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool source = dataStore.GetValue<bool>("IsDirectionReversed");
            bool target = this.IsOrIsNot == SimpleBooleanLogic.Is;

            return this.GenerateVerificationResult(source, target);
        }

        public override void ToCode()
        {
            // The RadRating property is named as a string here, so it must stay in step with the
            // property ExtractData reads.
            ToCode(typeof(RadRating), "IsDirectionReversed");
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
                // Only an unset choice is filled from the live control, so a value the user
                // already picked is never replaced on load.
                if (!context.Params["IsOrIsNot"].IsSet)
                {
                    RadRating rating = this.ControlElement.As<RadRating>();
                    context.Params["IsOrIsNot"].Value = rating.IsDirectionReversed ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                }
            }
        }
    }
}
