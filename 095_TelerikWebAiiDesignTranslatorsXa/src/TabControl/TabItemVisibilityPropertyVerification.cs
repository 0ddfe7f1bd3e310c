using System;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TabControl
{
    /// <summary>
    /// Records a verification for an item visibility.
    /// </summary>
    [DataContract(Name = "RadTabItemVisibilityPropertyVerification")]
    [Sentence("Item Visibility", "{PropertyDescription}{Comparison}{Value}")]
    [Serializable]
    public class TabItemVisibilityPropertyVerification : Common.RadControlVisibilityPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Creates a new TabItemVisibilityPropertyVerification
        /// </summary>
        public TabItemVisibilityPropertyVerification()
            : base("radtabitem", typeof(IRadTabItem))
        {
        }

        /// <summary>
        /// Creates a new TabItemVisibilityPropertyVerification with the specified values.
        /// </summary>
        /// <param name="element">The element</param>
        /// <param name="value">The Value</param>
        /// <param name="propertyName">The name of the property</param>
        /// <param name="propertyDescription">The description of the property</param>
        public TabItemVisibilityPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radtabitem", element, value, typeof(IRadTabItem), propertyName, propertyDescription)
        {
        }

        #region IQuickTasks Implementation

        /// <summary>
        /// Initializes the quick tasks that the verification descriptor provides.
        /// </summary>
        /// <returns>A new instance of the verification descriptor to be run.</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // No quick tasks are offered, so this verification is only reachable through the
            // sentence editor.
            return new IQuickTask[]
            {
            };
        }

        #endregion
        #region Initializations and overridden methods

        /// <summary>
        /// Initializes the DescriptionPropertyReference dictionary - must contain at least one reference.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // The key is the user-facing phrase and the value is the property name that
            // GetValueByProperty switches on; the two must match.
            DescriptionPropertyReference["visibility"] = "ComputedVisibility";
        }

        /// <summary>
        /// Initializes the default load parameters dictionary.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Must be a key already added to DescriptionPropertyReference, or the default sentence
            // names a property that cannot be resolved.
            DefaultSentenceLoadParameters["PropertyDescription"] = "visibility"; ;
        }

        /// <summary>
        /// Get the value of a referenced property - using its reference name provided in the InitializeDescriptionProperty method.
        /// </summary>
        /// <param name="name">The reference name</param>
        /// <returns>The value of the property</returns>
        protected override object GetValueByProperty(string name)
        {
            IRadTabItem item = ControlElement.CastAs<IRadTabItem>();
            switch (name)
            {
                // Both names resolve to ComputedVisibility, so a verification stored with either
                // name reads the same value.
                case "ComputedVisibility":
                case "Visibility":
                    return item.ComputedVisibility;
            }
            // Any reference name not handled above fails at verification time, so every new
            // DescriptionPropertyReference entry needs a case here.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
        #endregion
    }
}
