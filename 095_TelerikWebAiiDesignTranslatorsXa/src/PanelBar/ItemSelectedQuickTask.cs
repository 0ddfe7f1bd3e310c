using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.Common.Extensions;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.PanelBar
{
    /// <summary>
    /// Quick task that supports the PanelBarItem's IsSelected property.
    /// </summary>
    public class ItemSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// This is assigned in Initialize and is used only to build the description.
        /// </summary>
        string itemText;

        /// <summary>
        /// Gets the contextual description of the action.
        /// </summary>
        protected override string DescriptionStart
        {
            // The header text is quoted, so an item "Mail" is described as 'Mail'.
            get { return string.Format("'{0}'", itemText); }
        }

        /// <summary>
        /// Gets the description of the property being verified.
        /// </summary>
        protected override string PropertyDescription
        {
            // This must equal the "selected" key in PanelBarItemIsOrIsNotVerification, so the
            // sentence can map back to IsSelected.
            get { return "selected"; }
        }

        /// <summary>
        /// Returns the specific verification type that the quick task should record as a step.
        /// </summary>
        /// <returns>An <seealso cref="AutomationDescriptor"/> object representing a verification step.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The selection state captured in Initialize becomes the expected value.
            return new PanelBarItemIsOrIsNotVerification(ControlElement, Value, "IsSelected", DescriptionStart, PropertyDescription);
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A direct cast, so a target that is not a FrameworkElement throws.
            FrameworkElement element = (FrameworkElement)currentElement;

            IRadPanelBarItem control = element.CastAs<IRadPanelBarItem>();

            // This is a snapshot of the selection state, which the recorded step will assert.
            bool value = control.IsSelected;
            this.itemText = control.HeaderText;

            // Initialize the task.
            Initialize("radpanelbaritem", element, value);
            // Offered whether the item is selected or not.
            return true;
        }
    }
}
