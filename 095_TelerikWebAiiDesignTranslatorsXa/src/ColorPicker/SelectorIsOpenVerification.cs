using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{
    #region Verifications related code

    ///<summary>
    /// Checks the popup state of the control.
    ///</summary>
    [Serializable]
    [DataContract(Name = "RadColorPickerSelectorIsOpenVerification")]
    [Sentence("ColorPicker State", "selector popup{IsOrIsNot}open")]
    public class SelectorIsOpenVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        ///<summary>
        /// Default constructor.
        ///</summary>
        public SelectorIsOpenVerification()
            : base("radcolorpicker", typeof(IRadColorPicker))
        {
        }

        ///<summary>
        /// Overloaded constructor.
        ///</summary>
        public SelectorIsOpenVerification(FrameworkElement element, object value, string propertyName)
            : base("radcolorpicker", element, value, typeof(IRadColorPicker), propertyName, "selector popup", "open")
        {
        }

        ///<summary>
        /// Get the quick tasks supported by this descriptor.
        ///</summary>
        ///<returns>Array of quick task descriptors.</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // Offers one quick task, which checks whether the popup is open.
            return new[] { new SelectorIsOpenQuickTask() };
        }

        /// <summary>
        /// Init the dropdown property for sentence.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Ties the sentence's is or is not dropdown to the IsPopupOpen property.
            DefaultSentenceLoadParameters["IsOrIsNot"] = "IsPopupOpen";
        }

        /// <summary>
        /// Returns the value for a given property.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // Any other property name reaches the throw below, so PropertyName must stay
            // "IsPopupOpen".
            var control = ControlElement.CastAs<IRadColorPicker>();
            switch (name)
            {
                case "IsPopupOpen":
                    {
                        return control.IsPopupOpen;
                    }
            }
            // Names the unknown property in the message so the failing verification can be traced.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        /// <summary>
        /// Init verification properties
        /// </summary>
        protected override void Initialize()
        {
            // Runs the base setup first, then fixes the property and wording this verification
            // always uses.
            base.Initialize();
            this.PropertyName = "IsPopupOpen";
            this.ControlDescription = "selector popup";
            this.PropertyDescription = "open";
        }
    }
    #endregion
}
