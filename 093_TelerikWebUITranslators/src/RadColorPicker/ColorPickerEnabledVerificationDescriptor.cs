using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility;


namespace Telerik.Web.UI.Translators.RadColorPicker
{
    /// <summary>
    /// Verifies the IsEnabled property of the RadColorPicker
    /// <remarks>
    /// Note this descriptor is also a quick task and can
    /// be invoked from the element's context menu.
    /// </remarks>
    /// </summary>
    [Serializable]
    [RuleEditor("ColorPicker Enabled", typeof(ColorPickerEnabledVerificationDescriptor))]
    [DataContract(Name = "ColorPickerEnabledVerificationDescriptor")]
    public class ColorPickerEnabledVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Parameterless constructor for the DataContract serializer when a saved test step is
        /// loaded.
        /// </summary>
        public ColorPickerEnabledVerificationDescriptor() { }

        public ColorPickerEnabledVerificationDescriptor(
            Element radColorPicker, bool expected)
            : base(radColorPicker)
        {
            // The expected state becomes Is or IsNot, the only value that Verify and ToCode read.
            IsOrIsNot = (expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);

            // Important to include this or you will get unkown custom class type errors
            // at runtime from the RadControlException class
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadColorPickerHtmlControl));
        }

        /// <summary>
        /// Description of the verification. Describes what the
        /// verification will verify.
        /// <remarks>
        /// This is used for the automatically generated "Overridden Semantic Description"
        /// property and other informational purposes.
        /// </remarks>
        /// </summary>
        protected override string Description
        {
            get
            {
                // Example: Is gives "is enabled.", IsNot gives "is not enabled.".
                return string.Format("{0} enabled.", (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not");
            }
        }

        /// <summary>
        /// Compare the current ActiveBrowser color picker to this
        /// descriptor's enabled state.
        /// </summary>
        /// <param name="targetBrowser"></param>
        public override void Verify(Browser targetBrowser)
        {
            RadColorPickerHtmlControl radColorPickerControl = ControlElement.As<RadColorPickerHtmlControl>();

            // The picker's current Enabled value, read from the page when Verify runs.
            bool pickerEnabled = radColorPickerControl.Enabled;
            // Is means the picker must be enabled; IsNot means it must be disabled.
            bool expectedValue = (IsOrIsNot == SimpleBooleanLogic.Is);

            // Compare
            if (pickerEnabled != expectedValue)
            {    
                // If there is a difference we want to throw an exception.
                // VerificationException will record the verification that failed
                throw new VerificationException(
                   targetBrowser, this, "RadColorPicker Enabled verification failed", expectedValue.ToString(), pickerEnabled.ToString());
            }    
        }

        /// <summary>
        /// This method tells the QuickTasks functionality on this element on
        /// what tasks this element supports.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // ColorPickerEnabledQuickTask is what offers this check from the context menu.
            return new IQuickTask[] { new ColorPickerEnabledQuickTask()};
        }

        /// <summary>
        /// Generates a check of the Enabled property with the same expected value that Verify uses.
        /// </summary>
        public override void ToCode()
        {
            // Make sure to call this
            base.ToCode();

            // The message used when the verification fails
            string message = "RadColorPicker Enabled verification failed";

            // Call the ToCode method on the RadControlVerification class
            // which will ad the element locator constructor, etc.
            ToCode(message, typeof(RadColorPickerHtmlControl), "Enabled",
               IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
