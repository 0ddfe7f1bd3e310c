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
    /// QuickTask provider for the document pane count
    /// </summary>
    public class DocumentPaneCountQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the text used to communicate which property is being added in the quicktask dialog.
        /// </summary>
        /// <value>A string representing the property description.</value>
        protected override string PropertyDescription
        {
            get { return "document pane count"; }
        }

        /// <summary>
        /// Gets the verification descriptor expected to be invoked to perform this task.
        /// </summary>
        /// <returns>
        /// The generated <see cref="ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor"/> that represents this task.
        /// </returns>
        public override AutomationDescriptor GetTask()
        {
            // The member path "DocumentPanes.Count" is resolved against the pane group when the
            // verification runs, so it must match the property read in Initialize; otherwise the
            // recorded expected value and the checked value would describe different collections.
            return new PaneGroupIntegerPropertyVerification(ControlElement, Value, "DocumentPanes.Count", PropertyDescription);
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
            // The cast assumes the quick task is only offered on Silverlight framework elements;
            // any other ITargetElement throws InvalidCastException here instead of returning
            // false.
            ArtOfTest.WebAii.Silverlight.FrameworkElement targetElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // The current document pane count becomes the expected value that the verification
            // later compares against, so the check records the state at the moment the task is
            // created.
            int value = targetElement.CastAs<IRadPaneGroup>().DocumentPanes.Count;

            // The tag "radpanegroup" must match the tag used by the pane group translator, because
            // it names the control type that the generated verification is bound to.
            Initialize("radpanegroup", targetElement, value);

            // This method always returns true; an element that cannot be cast fails with an
            // exception earlier rather than reporting false.
            return true;
        }
    }
}
