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
    /// QuickTask provider for the title
    /// </summary>
    public class ToolWindowTitleQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the text used to communicate which property is being added in the quicktask dialog.
        /// </summary>
        /// <value>A string representing the property description.</value>
        protected override string PropertyDescription
        {
            get { return "title"; }
        }

        /// <summary>
        /// Gets the verification descriptor expected to be invoked to perform this task.
        /// </summary>
        /// <returns>
        /// The generated <see cref="ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor"/> that represents this task.
        /// </returns>
        public override AutomationDescriptor GetTask()
        {
            // The title is text, so the string-typed tool window verification is used, with the
            // path "Title".
            return new ToolWindowStringPropertyVerification(ControlElement, Value, "Title", PropertyDescription);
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

            // The title at capture time, which may be null or empty, is passed through unchanged
            // as the expected value.
            string value = targetElement.CastAs<IToolWindow>().Title;

            // The tag "toolwindow" matches the other tool window quick tasks.
            Initialize("toolwindow", targetElement, value);

            // This method always returns true once the cast and read succeed.
            return true;
        }
    }
}
