/*
 * Verifies whether the numeric up-down is or is not editable or focused. The sentence attribute
 * gives the readable form, with {IsOrIsNot} and {PropertyDescription} slots. The description map
 * links "editable" and "focused" to IsEditable and IsFocused, and the defaults seed the sentence
 * with the editable case. GetValueByProperty reads the live value by property name and throws for
 * any other name. GetQuickTasks lists the two tasks that build this descriptor.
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


namespace Telerik.WebAii.Design.Translators.Xaml.NumericUpDown
{
    /// <summary>
    /// Descriptor class used for a state verification for RadNumericUpDown control.
    /// </summary>
    [Serializable]
    [SentenceAttribute("Numeric State", "numeric{IsOrIsNot}{PropertyDescription}")]
    [DataContract(Name = "RadNumericUpDownIsOrIsNotVerification")]
    public class NumericIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Only the radnumericupdown tag and the control interface reach the base.
        /// </summary>
        public NumericIsOrIsNotVerification()
            : base("radnumericupdown", typeof(Telerik.WebAii.Controls.Xaml.IRadNumericUpDown))
        { }

        /// <summary>
        /// stateDescription is the wording, such as "editable", and propertyName is the key
        /// GetValueByProperty uses, such as "IsEditable".
        /// </summary>
        public NumericIsOrIsNotVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element,
                                           Object value,
                                           string propertyName,
                                           string stateDescription)
            : base("radnumericupdown", element, value, typeof(Telerik.WebAii.Controls.Xaml.IRadNumericUpDown), propertyName, stateDescription)
        {
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // The order here is the order the two tasks are offered.
            return new IQuickTask[] { new IsEditableQuickTask(),
                                      new IsFocusedQuickTask() };
        }

        #endregion

        protected override void InitializeDescriptionPropertyReference()
        {
            // Each description word maps to the property name handled in GetValueByProperty; a new
            // state needs an entry here and a case there.
            DescriptionPropertyReference["editable"] = "IsEditable";
            DescriptionPropertyReference["focused"] = "IsFocused";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default sentence starts on the "editable" description.
            DefaultSentenceLoadParameters["PropertyDescription"] = "editable";
            // The IsOrIsNot slot is seeded with the property name "IsEditable", matching the
            // default description above.
            DefaultSentenceLoadParameters["IsOrIsNot"] = "IsEditable";
        }

        protected override Object GetValueByProperty(string name)
        {
            // Cast on every call, so the value reflects the control's current state.
            IRadNumericUpDown radNumericUpDown = ControlElement.CastAs<IRadNumericUpDown>();

            switch (name)
            {
                case "IsEditable":
                    return radNumericUpDown.IsEditable;
                case "IsFocused":
                    return radNumericUpDown.IsFocused;
            }

            // The message names NumericUpDown so this failure can be told apart from the other
            // controls' verifications.
            throw new InvalidOperationException("Unhandled NumericUpDown property verification scenario! " + "Property: [" + name + "].");
        }
    }
}
