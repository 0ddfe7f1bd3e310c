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
    /// Verifies the ShowIcon property of the RadColorPicker
    /// <remarks>
    /// Note this descriptor is also a quick task and can
    /// be invoked from the element's context menu.
    /// </remarks>
    /// </summary>
    [Serializable]
    [RuleEditor("Is Icon Shown Check", typeof(ColorPickerShowIconVerificationDescriptor))]
    [DataContract(Name = "ColorPickerShowIconVerificationDescriptor")]
    public class ColorPickerShowIconVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Parameterless constructor for the DataContract serializer when a saved test step is
        /// loaded.
        /// </summary>
        public ColorPickerShowIconVerificationDescriptor() { }

        public ColorPickerShowIconVerificationDescriptor(
            Element radColorPicker,  bool shown)
            : base(radColorPicker)
        {
            // The expected icon state is stored as Is or IsNot, so Verify and ToCode both read it
            // from IsOrIsNot.
            IsOrIsNot = (shown ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);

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
                // Example: Is gives "icon is shown.", IsNot gives "icon is not shown.".
                return string.Format("icon {0} shown.", (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not");
            }
        }

        /// <summary>
        /// Compare the current ActiveBrowser color picker to this
        /// descriptor's ShowIcon value.
        /// </summary>
        /// <param name="targetBrowser"></param>
        public override void Verify(Browser targetBrowser)
        {
            RadColorPickerHtmlControl radColorPickerControl = ControlElement.As<RadColorPickerHtmlControl>();

            // Read from the live page each time Verify runs, not the value recorded when the step
            // was built.
            bool shown = radColorPickerControl.ShowIcon;
            // Is means the icon must be shown; IsNot means it must be hidden.
            bool expectedValue = (IsOrIsNot == SimpleBooleanLogic.Is);

            // Compare
            if (shown != expectedValue)
            {    
                // If there is a difference we want to throw an exception.
                // VerificationException will record the verification that failed
                throw new VerificationException(
                   targetBrowser, this, "RadColorPicker ShowIcon verification failed", expectedValue.ToString(), shown.ToString());
            }   
        }

        /// <summary>
        /// This method tells the QuickTasks functionality on this element on
        /// what tasks this element supports.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // ColorPickerShowIconQuickTask is what offers this check from the element's context
            // menu.
            return new IQuickTask[] { new ColorPickerShowIconQuickTask()};
        }

        /// <summary>
        /// The generated code checks the same ShowIcon property against the same expected value, so
        /// recorded and coded tests pass or fail alike.
        /// </summary>
        public override void ToCode()
        {
            // Make sure to call this
            base.ToCode();

            // The message used when the verification fails
            string message = "RadColorPicker icon shown verification failed";

            // Call the ToCode method on the RadControlVerification class
            // which will ad the element locator constructor, etc.
            ToCode(message, typeof(RadColorPickerHtmlControl), "ShowIcon",
               IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
