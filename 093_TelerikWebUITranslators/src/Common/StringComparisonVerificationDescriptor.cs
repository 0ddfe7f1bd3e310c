/*
 * Supplies a shared base for verification steps that compare a string property of a control with
 * an expected value, using a selectable comparison mode. Subclasses pass the control type and
 * property name to one of the protected ToCode overloads. Both overloads bind the expected value
 * to data and then forward to a single private emitter. That emitter first runs the base code
 * generation and then emits either an assert call or a wait call, depending on the step type,
 * passing the stored CompareType along.
 */
namespace Telerik.Web.UI.Translators.Common
{
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Extensibility.Editors;
    using ArtOfTest.WebAii.ObjectModel;

    [Serializable]
    [DataContract(Name = "StringComparisonVerificationDescriptor")]
    public abstract class StringComparisonVerificationDescriptor : RadControlVerificationDescriptor
    {
        /// <summary>
        /// Holds the enum's default value until a constructor, editor or data binding assigns
        /// CompareType.
        /// </summary>
        private StringCompareType compareType;

        protected StringComparisonVerificationDescriptor(string target, Element element)
            : base(target, element)
        {
        }

        protected StringComparisonVerificationDescriptor(Element element)
            : base(element)
        {
        }

        protected StringComparisonVerificationDescriptor() { }

        [Category("Behavior")]
        [DataMember(Name = "CompareType")]
        [DataDriven, Description("The string comparison type used for verification.")]
        public StringCompareType CompareType
        {
            get { return compareType; }
            set
            {
                compareType = value;
                OnPropertyChanged("CompareType");
            }
        }

        protected void ToCode(Type controlType, string propertyName)
        {
            // The expected value is bound by property name alone. The cast to object selects the
            // private overload instead of calling this method again.
            this.ToCode(controlType, propertyName, (object)this.BindDataCode(propertyName));
        }

        protected void ToCode(Type controlType, string propertyName, PropertyInfo info)
        {
            // Same as the overload above, but also hands the PropertyInfo to BindDataCode.
            this.ToCode(controlType, propertyName, (object)this.BindDataCode(propertyName, info));
        }

        private void ToCode(Type controlType, string propertyName, object dataCode)
        {
            // Base generation runs first, so anything it emits comes before the assert or wait
            // call.
            base.ToCode();
            // Steps of any other type emit nothing beyond what the base produced.
            if (this.StepType == AutomationDescriptorType.Verification)
            {
                // Emits AssertString().StringValue on the control, passing the property name, the
                // bound expected value and the comparison mode.
                InvokeMethod(ControlName, controlType, true, "AssertString().StringValue", propertyName, dataCode, CompareType);
            }
            else if (this.StepType == AutomationDescriptorType.Wait)
            {
                // Wait steps also pass the step's Timeout and CheckInterval to the emitted wait
                // call.
                InvokeWaitMethod(ControlName, controlType, Timeout, CheckInterval, "AssertString().StringValue", propertyName, dataCode, CompareType);
            }
        }
    }
}
