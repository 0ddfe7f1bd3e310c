/*
 * Verifies whether the masked text box is or is not empty, read only or focused. The sentence
 * attribute defines the readable form, with {IsOrIsNot} and {PropertyDescription} slots.
 * InitializeDescriptionPropertyReference links each description word to a control property, and
 * InitializeDefaultSentenceLoadParameters seeds those slots with the "empty" case.
 * GetValueByProperty reads the live value by property name. GetQuickTasks exposes the three quick
 * tasks that build this descriptor.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Win32;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;


namespace Telerik.WebAii.Design.Translators.Xaml.MaskedTextBox
{
    /// <summary>
    /// Descriptor class used for a state verification for RadMaskedTextBox control.
    /// </summary>
    [Serializable]
    [SentenceAttribute("Masked State", "MaskedTextBox{IsOrIsNot}{PropertyDescription}")]
    [DataContract(Name = "RadMaskedIsOrIsNotVerification")]
    public class MaskedIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Only the radmaskedtextbox tag and the control interface reach the base; no element,
        /// property or expected value is set.
        /// </summary>
        public MaskedIsOrIsNotVerification()
            : base("radmaskedtextbox", typeof(Telerik.WebAii.Controls.Xaml.IRadMaskedTextBox))
        {
        }

        /// <summary>
        /// stateDescription is the human wording, such as "empty", and propertyName is the key
        /// GetValueByProperty switches on, such as "IsEmpty".
        /// </summary>
        public MaskedIsOrIsNotVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element,
                                           Object value,
                                           string propertyName,
                                           string stateDescription)
            : base("radmaskedtextbox", element, value, typeof(Telerik.WebAii.Controls.Xaml.IRadMaskedTextBox), propertyName, stateDescription)
        {
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // The three tasks each pass their PropertyDescription as the stateDescription, so the
            // descriptions match the keys in the map below.
            return new IQuickTask[] { new IsEmptyQuickTask(),
                                      new IsReadOnlyQuickTask(),
                                      new IsFocusedQuickTask() };
        }

        #endregion

        protected override void InitializeDescriptionPropertyReference()
        {
            // Keys are the exact description strings the quick tasks use, each mapped to the
            // property name handled in GetValueByProperty; a new state needs an entry here and a
            // case there.
            DescriptionPropertyReference["empty"] = "IsEmpty";
            DescriptionPropertyReference["read only"] = "IsReadOnly";
            DescriptionPropertyReference["focused"] = "IsFocused";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default sentence starts on the "empty" description.
            DefaultSentenceLoadParameters["PropertyDescription"] = "empty";
            // The IsOrIsNot slot is seeded with the property name "IsEmpty", matching the "empty"
            // description above.
            DefaultSentenceLoadParameters["IsOrIsNot"] = "IsEmpty";
        }

        /// <summary>
        /// Any name outside the three cases throws.
        /// </summary>
        protected override Object GetValueByProperty(string name)
        {
            // The element is cast on every call, so the value returned is the control's current
            // state.
            IRadMaskedTextBox radMaskedTextBox = ControlElement.CastAs<IRadMaskedTextBox>();

            switch (name)
            {
                case "IsEmpty":
                    return radMaskedTextBox.IsEmpty;
                case "IsReadOnly":
                    return radMaskedTextBox.IsReadOnly;
                case "IsFocused":
                    return radMaskedTextBox.IsFocused;
            }

            // Reached for any name other than IsEmpty, IsReadOnly or IsFocused.
            throw new InvalidOperationException("Unhandled property verification scenario! " + "Property: [" + name + "].");
        }
    }
}
