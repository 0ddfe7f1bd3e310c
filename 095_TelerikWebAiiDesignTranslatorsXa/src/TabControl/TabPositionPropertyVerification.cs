/*
 * Verifies the tab position of a RadTabControl. The Value property stores the expected Position in
 * ExpectedValue. GetValueByProperty reads the live TabPosition from the control. Verify compares
 * the bound expected value with the actual value taken from a DescriptorValueStore under
 * PropertyName, and builds a message that shows both.
 */
using System;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
namespace Telerik.WebAii.Design.Translators.Xaml.TabControl
{
    [DataContract(Name = "RadTabControlTabPositionPropertyVerification")]
    [Serializable]
    public class TabPositionPropertyVerification : RadControlPropertyVerificationDescriptor, IQuickTasks
    {

        #region Constructors

        /// <summary>
        /// Passes only the tag and type; unlike the full constructor below, it gives the base no
        /// comparer or comparison.
        /// </summary>
        public TabPositionPropertyVerification()
            : base("radtabcontrol", typeof(IRadTabControl))
        {
        }
        /// <summary>
        /// Passes ObjectEqualityComparer.Instance and ObjectEqualityComparer.Equal to the base
        /// along with the element and expected value.
        /// </summary>
        public TabPositionPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value,
            string propertyName, string propertyDescription)
            : base("radtabcontrol", element, value, typeof(IRadTabControl), propertyName,
            propertyDescription, ObjectEqualityComparer.Instance, ObjectEqualityComparer.Equal)
        {
        }

        #endregion //Constructors

        #region Properties

        [Category("Verification")]
        [Description("Represents the expected Position value.")]
        [DataMember(Name = "Value")]
        [DataDriven]
        public Position Value
        {
            // Casts ExpectedValue back to Position, so whatever is stored there must be a
            // Position.
            get { return (Position)ExpectedValue; }
            set
            {
                // Stores the value in the base's ExpectedValue, then raises a change notification
                // for "Value".
                ExpectedValue = value;
                OnPropertyChanged("Value");
            }
        }
        #endregion

        #region Overrides

        protected override object GetValueByProperty(string name)
        {
            var radTabControl = ControlElement.CastAs<IRadTabControl>();
            switch (name)
            {
                case "TabPosition":
                    // Only "TabPosition" is handled; any other key reaches the default branch and
                    // throws.
                    return radTabControl.TabPosition;

                default:
#pragma warning disable 162
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
#pragma warning restore 162
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            // Binds the expected value under "Value", the same name the DataMember attribute gives
            // the property.
            Position expectedValue = BindData<Position>("Value");
            // Reads the actual value from the value store under PropertyName rather than calling
            // GetValueByProperty here.
            Position actualValue = dataStore.GetValue<Position>(PropertyName);
            string message = String.Format(FailureMessage + "\r\n"
              + "Expected: '{0}', Actual: '{1}'.", expectedValue, actualValue);

            // Passes only when the two values are equal by ==. The message is FailureMessage
            // followed by a line "Expected: 'X', Actual: 'Y'." with both values formatted as text.
            return new VerificationResult(expectedValue == actualValue, message);
        }

        #endregion // Overrides

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] quickTasks = { new TabPositionQuickTask() };

            return quickTasks;
        }

        #endregion
    }
}
