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
    /// Quick task that supports the PanelBarItem's IsMouseOver property.
    /// </summary>
    public class ItemMouseOverQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// This is set in Initialize, so it stays null until Initialize runs. Before that, the
        /// description formats as "''".
        /// </summary>
        string itemText;

        /// <summary>
        /// Gets the contextual description of the action.
        /// </summary>
        protected override string DescriptionStart
        {
            // The item's header text is quoted so the sentence identifies which item is meant. For
            // example, a header "Mail" gives 'Mail'.
            get { return string.Format("'{0}'", itemText); }
        }

        /// <summary>
        /// Gets the description of the property being verified.
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "hovered over"; }
        }

        /// <summary>
        /// Returns the specific verification type that the quick task should record as a step.
        /// </summary>
        /// <returns>An <seealso cref="AutomationDescriptor"/> object representing a verification step.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The expected value is the hover state captured when the task was initialized.
            return new PanelBarItemIsOrIsNotVerification(ControlElement, Value, "IsMouseOver", DescriptionStart, PropertyDescription);
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A direct cast, so a target that is not a FrameworkElement throws.
            FrameworkElement element = (FrameworkElement)currentElement;

            IRadPanelBarItem control = element.CastAs<IRadPanelBarItem>();

            // The hover state at capture time becomes the expected value.
            bool value = control.IsMouseOver;
            // The header text is stored for the description only. The step itself still locates
            // the element through ControlElement.
            this.itemText = control.HeaderText;

            // Initialize the task.
            Initialize("radpanelbaritem", element, value);
            // Always offered, whatever the current hover state is.
            return true;
        }
    }
}
