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
    /// QuickTask provider for the tool window horizontal offset
    /// </summary>
    public class ToolWindowHorizontalOffsetQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the text used to communicate which property is being added in the quicktask dialog.
        /// </summary>
        /// <value>A string representing the property description.</value>
        protected override string PropertyDescription
        {
            get { return "horizontal offset"; }
        }

        /// <summary>
        /// Gets the verification descriptor expected to be invoked to perform this task.
        /// </summary>
        /// <returns>
        /// The generated <see cref="ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor"/> that represents this task.
        /// </returns>
        public override AutomationDescriptor GetTask()
        {
            // This mirrors the vertical offset task; only the property path "HorizontalOffset" and
            // the description differ.
            return new ToolWindowDoublePropertyVerification(ControlElement, Value, "HorizontalOffset", PropertyDescription);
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
            // The cast assumes a Silverlight framework element target; other kinds throw instead
            // of returning false.
            ArtOfTest.WebAii.Silverlight.FrameworkElement targetElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // The horizontal offset at capture time becomes the expected value for the
            // verification.
            double value = targetElement.CastAs<IToolWindow>().HorizontalOffset;

            // The tag "toolwindow" matches the other tool window quick tasks.
            Initialize("toolwindow", targetElement, value);

            // This method always returns true once the cast and read succeed.
            return true;
        }
    }
}
