using System;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.Common.Extensions;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TabControl
{
    /// <summary>
    /// Xaml RadTabControl "IsOrIsNot" verification.
    /// </summary>
    [DataContract(Name = "RadTabControlAllTabsHaveEqualHeightVerification"), Serializable]
    public class AllTabsHaveEqualHeightVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Serialization constructor.
        /// </summary>
        public AllTabsHaveEqualHeightVerification()
            : base("radtabcontrol", typeof(IRadTabControl))
        {
        }

        /// <summary>
        /// Creates a new instance of the IRadTabControl "Is / Is Not" verification.
        /// </summary>
        /// <param name="element"><see cref="FrameworkElement"/> object to verify.</param>
        /// <param name="value">Expected value.</param>
        /// <param name="propertyName">Property name of <see cref="IRadTabControl"/></param>
        public AllTabsHaveEqualHeightVerification(FrameworkElement element, object value, string propertyName)
            : base("radtabcontrol", element, value, typeof(IRadTabControl), propertyName)
        { }


        /// <summary>
        /// Gets the descriptive sentence of this verification.
        /// </summary>
        protected override string Description
        {
            // A recording snippet has no Is or Is Not chosen yet, so it gets a neutral wording.
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                    return "all tabs have equal height state.";
                // For example, Is gives "all tabs have equal height." and Is Not gives "all tabs
                // do not have equal height."
                return "all tabs "
                    + ((IsOrIsNot == IsOrIsNot.Is) ? "have" : "do not have")
                    + " equal height.";
            }
        }

        /// <summary>
        /// Returns the value of the property to compare to the expected values.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // The element is re-cast on every read, so the value reflects the live control.
            IRadTabControl control = ControlElement.CastAs<IRadTabControl>();
            switch (name)
            {
                // Only "AllTabsEqualHeight" is supported. Any other property name throws.
                case "AllTabsEqualHeight":
                    return control.AllTabsEqualHeight;
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #region IQuickTasks Members

        /// <summary>
        /// Returns all the tasks supported by this control.
        /// </summary>
        /// <returns>An array of quick tasks supported by this control.</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // This is the only quick task this verification offers.
            return new IQuickTask[]{
                                new AllTabsEqualHeightQuickTask()
                            };
        }
        #endregion

        
    }
}
