/*
 * Verifies a combo box item's computed visibility against an expected value, building on the
 * visibility verification base. The description key "visibility" maps to "ComputedVisibility",
 * which is also the name ItemVisibilityQuickTask passes, and GetValueByProperty reads the live
 * value for that name. The single quick task it offers snapshots an item's current visibility to
 * create this check.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using WebVerification = Telerik.WebAii.Design.Translators.Xaml.Common.RadControlVisibilityPropertyVerificationDescriptor;

namespace Telerik.WebAii.Design.Translators.Xaml.Input.ComboBox
{
    [Serializable]
    [Sentence("Item Visibility", "{PropertyDescription}{Comparison}{Value}")]
    [System.Runtime.Serialization.DataContract(Name = "ItemVisibilityPropertyVerification")]
    public class ItemVisibilityPropertyVerification : WebVerification, IQuickTasks
    {
        #region Constructors

        /// <summary>
        /// Binds the descriptor only to the "radcomboboxitem" tag and IRadComboBoxItem.
        /// </summary>
        public ItemVisibilityPropertyVerification() : base("radcomboboxitem", typeof(IRadComboBoxItem))
        { }

        public ItemVisibilityPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radcomboboxitem", element, value, typeof(IRadComboBoxItem), propertyName, propertyDescription) { }

        #endregion Constructors

        #region Methods

        public IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] tasks = new IQuickTask[1];
            // Fully qualified because the quick task is declared in the ComboBox namespace, not in
            // Input.ComboBox.
            tasks[0] = new Translators.Xaml.ComboBox.ItemVisibilityQuickTask();
            return tasks;
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // The key "visibility" is also the default sentence description set below, so a new
            // descriptor resolves to ComputedVisibility.
            DescriptionPropertyReference["visibility"] = "ComputedVisibility";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "visibility";
        }

        protected override object GetValueByProperty(string name)
        {
            var control = this.ControlElement.CastAs<IRadComboBoxItem>();

            switch (name)
            {
                // "Visibility" and "ComputedVisibility" both read ComputedVisibility, so either
                // name works; any other name throws.
                case "Visibility":
                case "ComputedVisibility":
                    return control.ComputedVisibility;
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #endregion Methods
    }
}
