/*
 * Defines a string verification for RadComboBox items. The base constructor ties the descriptor to
 * the radcomboboxitem XAML tag and the IRadComboBoxItem interface. Two overrides fill base
 * dictionaries: one maps the sentence description "text" to the property name "Text", and the
 * other makes "text" the default description. When the verification runs, GetValueByProperty takes
 * a property name and reads its live value from the item. One quick task is offered for building
 * the step.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.ComboBox
{
    using System;
    using System.Runtime.Serialization;
    using System.Drawing.Design;

    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;
    using Telerik.WebAii.Controls.Xaml;

    /// <summary>
    /// ItemStringPropertyVerification descriptor.
    /// </summary>
    [DataContract(Name = "RadComboBoxItemStringPropertyVerification")]
    [Sentence(
         "Item Text",
         "{PropertyDescription}{Comparison}{Value}")]
    [Serializable]
    public class ItemStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Initializes a new instance of the ItemStringPropertyVerification class.
        /// </summary>
        public ItemStringPropertyVerification()
            : base(
            xamlTag.radcomboboxitem.ToString(),
            typeof(IRadComboBoxItem))
        {

        }

        /// <summary>
        /// Initializes a new instance of the ItemStringPropertyVerification class.
        /// </summary>
        /// <param name="element"> The element. </param>
        /// <param name="propertyName"> Name of the property. </param>
        /// <param name="value">Value of property.</param>
        public ItemStringPropertyVerification(
            FrameworkElement element,
            object value,
            string propertyName,
            string descriptionProperty)
            : base(
            xamlTag.radcomboboxitem.ToString(),
            element,
            value,
            typeof(IRadComboBoxItem),
            propertyName,
            descriptionProperty)
        {

        }
        /// <summary>
        /// Add quickTasks to the descriptor.
        /// </summary>
        /// <returns>The task to be added.</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // A new one-element array is built on every call, so no caller shares or changes
            // another caller's array.
            return new IQuickTask[]
                {
                    new ItemTextQuickTask()
                };
        }

        #region Convert

        /// <summary>
        /// Registers the only description key, lowercase "text", against the property name "Text".
        /// That property name is the one GetValueByProperty recognises, so a property added here
        /// needs a matching case there.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            base.DescriptionPropertyReference["text"]
               = "Text";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default PropertyDescription is "text", the key registered in
            // InitializeDescriptionPropertyReference, so a new step refers to the Text property.
            base.DefaultSentenceLoadParameters["PropertyDescription"]
               = "text";
        }
        protected override object GetValueByProperty(string name)
        {
            // Views the element behind the descriptor as an IRadComboBoxItem so that Text can be
            // read from the live control.
            IRadComboBoxItem itemElement = 
                this.ControlElement.CastAs<IRadComboBoxItem>();

            // The argument is a property name such as "Text", not the lowercase description
            // "text". Any other name reaches the default branch.
            switch (name)
            {
                case "Text":
                    return itemElement.Text;            
                default:
                    // An unknown name stops the verification instead of returning a value. The
                    // name is put in brackets, so "Foo" gives "... Property: [Foo].".
                    throw new InvalidOperationException(
                        "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion
    }
}
