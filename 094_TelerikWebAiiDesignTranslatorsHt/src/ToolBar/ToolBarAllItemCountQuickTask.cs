using System;

using ArtOfTest.WebAii.Controls.HtmlControls;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;


using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ToolBar
{    
    /// <summary>
    /// Quick task for validating the ToolBar all item count.
    /// </summary>
    public class ToolBarAllItemCountQuickTask : RadControlQuickTask
    { 
        /// <summary>
        /// count is captured once in Initialize, and both DisplayMessage and GetTask use that
        /// snapshot.
        /// </summary>
        int count;

        /// <summary>
        /// Gets the formatted string used for displaying on resolution mode. 
        /// </summary>
        protected override string DisplayMessage
        {
            get { return String.Format("all item count is '{0}'.", count); }
        }

        /// <summary>
        /// Create the descriptor used by this quick task from its current properties.
        /// </summary>
        /// <returns>The new Descriptor instance</returns>
        public override AutomationDescriptor GetTask()
        {
            return new RadToolBarItemCountVerificationDescriptor(ControlElement, count, RadToolBarItemType.All);
        }

        /// <summary>
        /// Called by the engine to initialize the task.
        /// </summary>
        /// <param name="currentElement">
        /// A current situation of the an AUT element. 
        /// The current element must implement ITargetElement interface 
        /// in order to receive the element snapshot.
        /// </param>
        /// <returns>A True value if the task can be initialized.</returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // Base initialization runs before ControlElement is read below.
            base.Initialize(currentElement);

            RadToolBar toolbar = ControlElement.As<RadToolBar>();
            // This snapshot of the live count becomes the step's expected value; for example, 7
            // items gives "all item count is '7'." and a step expecting 7.
            count = toolbar.AllItems.Count;

            // Initialization always reports success.
            return true;
        }
    }
}
