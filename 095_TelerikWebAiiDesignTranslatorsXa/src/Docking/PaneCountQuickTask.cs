using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using System.Windows.Forms;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    /// <summary>
    /// QuickTask provider for the pane count
    /// </summary>
    public class PaneCountQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the text used to communicate which property is being added in the quicktask dialog.
        /// </summary>
        /// <value>A string representing the property description.</value>
        protected override string PropertyDescription
        {
            get { return "pane count"; }
        }

        /// <summary>
        /// Gets the verification descriptor expected to be invoked to perform this task.
        /// </summary>
        /// <returns>
        /// The generated <see cref="ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor"/> that represents this task.
        /// </returns>
        public override AutomationDescriptor GetTask()
        {
            // "Panes.Count" counts all panes of the group, unlike the document pane quick task,
            // which reads "DocumentPanes.Count"; the path must stay in step with the property read
            // in Initialize.
            return new PaneGroupIntegerPropertyVerification(ControlElement, Value, "Panes.Count", PropertyDescription);
        }

        /// <summary>
        /// Initializes the specified element to act as a target for this task.
        /// </summary>
        /// <param name="currentElement">The element that is targeted by this task.</param>
        /// <returns>
        /// True if the element was able to be initialized for this task, otherwise false.
        /// </returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The cast assumes a Silverlight framework element target; other element kinds throw
            // rather than making Initialize return false.
            ArtOfTest.WebAii.Silverlight.FrameworkElement targetElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // The live pane count at capture time becomes the expected value for the generated
            // verification.
            int value = targetElement.CastAs<IRadPaneGroup>().Panes.Count;

            // Uses the same "radpanegroup" tag as the document pane count task, since both check
            // properties of the same control.
            Initialize("radpanegroup", targetElement, value);

            // This method always returns true once the cast and read succeed.
            return true;
        }
    }
}
