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
    /// QuickTask provider for the visible window count
    /// </summary>
    public class VisibleToolWindowCountQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the text used to communicate which property is being added in the quicktask dialog.
        /// </summary>
        /// <value>A string representing the property description.</value>
        protected override string PropertyDescription
        {
            get { return "visible tool window count"; }
        }

        /// <summary>
        /// Gets the verification descriptor expected to be invoked to perform this task.
        /// </summary>
        /// <returns>
        /// The generated <see cref="ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor"/> that represents this task.
        /// </returns>
        public override AutomationDescriptor GetTask()
        {
            // Unlike the pane tasks, this verifies the docking control itself, so it uses the
            // docking verification type with the path "VisibleWindows.Count".
            return new DockingIntegerPropertyVerification(ControlElement, Value, "VisibleWindows.Count", PropertyDescription);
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
            // The cast assumes a Silverlight framework element target; any other element throws
            // here.
            ArtOfTest.WebAii.Silverlight.FrameworkElement targetElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // The number of tool windows visible at capture time is stored as the expected value;
            // for example, three open floating windows record 3.
            int value = targetElement.CastAs<IRadDocking>().VisibleWindows.Count;

            // The tag "raddocking" ties the verification to the docking control rather than to a
            // pane group or tool window.
            Initialize("raddocking", targetElement, value);

            // This method always returns true once the cast and read succeed.
            return true;
        }
    }
}
