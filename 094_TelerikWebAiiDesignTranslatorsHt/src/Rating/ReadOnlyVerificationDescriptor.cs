/*
 * Verifies whether a RadRating is read-only. ExtractData stores the live ReadOnly value under the
 * key ReadOnly. Verify reads it back and compares it with IsOrIsNot, where Is means read-only. The
 * quick task creates the descriptor with a captured value, and the parameterless constructor
 * serves deserializing. OnSentenceLoad fills an unset choice from the control, and ToCode emits
 * code for the same property.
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
    [Sentence("RadRating readOnly", "Verify RadRating {IsOrIsNot} RadOnly.")]
    [System.Runtime.Serialization.DataContract(Name = "ReadOnlyVerificationDescriptor")]
    public class ReadOnlyVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Should only be used for deserializing.
        /// </summary>
        public ReadOnlyVerificationDescriptor()
            : base()
        {
            // Both constructors add the ControlName to RadRating mapping, so an instance made by
            // either path has it.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRating));
        }

        /// <summary>
        /// Called by the translator to create new instance of the descriptor with the proper values
        /// </summary>
        public ReadOnlyVerificationDescriptor(Element ratingElement, bool readOnly)
            : base(ratingElement)
        {
            // true maps to Is and false maps to IsNot, which Verify reverses when it builds the
            // target.
            this.IsOrIsNot = readOnly ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRating));
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "readOnly state";
                }

                // Example: IsOrIsNot set to Is gives "is readOnly."; anything else gives "is not
                // readOnly.".
                return string.Format("{0} readOnly.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RadRating: ReadOnly verification failed"); }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ReadOnlyQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadRating rating = this.ControlElement.As<RadRating>();
            // The key must match the string Verify passes to GetValue.
            dataStore.Add("ReadOnly", rating.ReadOnly);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool source = dataStore.GetValue<bool>("ReadOnly");
            // Example: expected IsNot makes target false. A read-only control yields source true,
            // so the two values passed on differ.
            bool target = this.IsOrIsNot == SimpleBooleanLogic.Is;

            return this.GenerateVerificationResult(source, target);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadRating), "ReadOnly");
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
                // A choice the user already set is kept, and only an empty one is filled from the
                // live control.
                if (!context.Params["IsOrIsNot"].IsSet)
                {
                    RadRating rating = this.ControlElement.As<RadRating>();
                    context.Params["IsOrIsNot"].Value = rating.ReadOnly ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                }
            }
        }
    }
}
