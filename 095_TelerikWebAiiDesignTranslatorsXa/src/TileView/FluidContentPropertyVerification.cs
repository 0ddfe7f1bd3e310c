/*
 * Checks the State of a RadFluidContentControl against an expected FluidContentControlState.
 * GetValueByProperty reads State from the element cast to RadFluidContentControl. Verify takes the
 * expected value bound under "Value" and the actual value stored under "State", and passes when
 * they are equal. The constructor passes ObjectEqualityComparer members to the base, and
 * GetQuickTasks offers one state quick task.
 */
using System;

using System.Runtime.Serialization;
using System.ComponentModel;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common;


using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TileView
{
    /// <summary>
    /// Represents the RadFluidContentControlPropertyVerification.
    /// </summary>
    [global::System.Serializable]
    [DataContract(Name = "RadFluidContentControlPropertyVerification")]
    public class FluidContentPropertyVerification : RadControlPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public FluidContentPropertyVerification() 
            :base("radfluidcontentcontrol", typeof(RadFluidContentControl))
        {
        } 

        /// <summary>
        /// Returns an new instance of this descriptor using the specified
        /// control element.
        /// </summary>
        public FluidContentPropertyVerification(FrameworkElement element, object value, string propertyName, string stateDescription) 
            : base("radfluidcontentcontrol", element, value, typeof(RadFluidContentControl), propertyName, stateDescription, ObjectEqualityComparer.Instance, ObjectEqualityComparer.Equal)
        {
        }

        /// <summary>
        /// Value wraps ExpectedValue as a typed enum, so the expected state can be edited,
        /// serialized under "Value" and marked as data driven.
        /// </summary>
        [Category("Verification")]
        [DataMember(Name = "Value")]
        [Description("Represents the expected FluidContentControlState value.")]
        [DataDriven]
        public FluidContentControlState Value
        {
            // This unboxing cast throws NullReferenceException when ExpectedValue is null. It
            // throws InvalidCastException when ExpectedValue holds a boxed value of another type.
            get { return (FluidContentControlState)this.ExpectedValue; }
            set
            {
                this.ExpectedValue = value;
                // The change notification is raised after the store, so listeners see the new
                // value.
                this.OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Gets the unformatted property values of the recorded xaml element.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // Unlike the tab verifications, the cast here is to the concrete
            // RadFluidContentControl type given to the base constructors.
            RadFluidContentControl controlInstance = ControlElement.CastAs<RadFluidContentControl>();

            switch (name)
            {
                case "State":
                    {
                        // "State" is also the key Verify reads from the value store, so this label
                        // and that key must stay the same.
                        return controlInstance.State;
                    }
            }

            // Any other property name throws and shows the name in square brackets.
            throw new InvalidOperationException("Unhandled property verification scenario! " +
                "Property: [" + name + "].");
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // BindData is given the property name "Value", so the expected state can come from
            // that property or a data binding.
            FluidContentControlState expectedObj = this.BindData<FluidContentControlState>("Value");
            FluidContentControlState objValue = dataStore.GetValue<FluidContentControlState>("State");

            // The failure text is followed by a new line and both states. For example, an expected
            // and an actual state of A and B end the message with "Expected: 'A', Actual: 'B'."
            string message = string.Format(this.FailureMessage + "\r\nExpected: '{0}', Actual: '{1}'.", expectedObj, objValue);

            // object.Equals on two boxed enums is true only when both type and underlying value
            // match.
            return new VerificationResult(object.Equals(objValue, expectedObj), message);
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // A new single-task array is built per call.
            IQuickTask[] quickTasksCoupled = new IQuickTask[] { new FluidContentStateQuickTask() };
            return quickTasksCoupled;
        }

        #endregion
    }
}
