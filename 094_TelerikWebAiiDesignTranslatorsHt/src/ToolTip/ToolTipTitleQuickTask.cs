using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    /// <summary>
    /// Represents a Quick Task which represent ToolTip title.
    /// </summary>
    public class ToolTipTitleQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Title captured in Initialize and used by both DisplayMessage and GetTask.
        /// </summary>
        private string title;

        /// <summary>
        /// Displays the Quick Task message for the control.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Null and empty titles both read "title is not set.", which matches the wording
                // in ToolTipTitleVerificationDescriptor.
                if (!string.IsNullOrEmpty(title))
                {
                    return string.Format("title is '{0}'.",
                title);
                }
                return "title is not set.";
            }
        }

        /// <summary>
        /// Initializes the Quick Task for the specified element.
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // ControlElement is read right after this, so the base initialization must run first.
            base.Initialize(currentElement);

            var radTooltip = ControlElement.As<RadToolTip>();
            title = radTooltip.Title;

            // Always true, even without a title. The resulting check then expects a null or empty
            // title.
            return true;
        }

        /// <summary>
        /// Gets a task that should be performed by clicking on the Quick Task.
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // The new descriptor expects the title captured at initialization.
            return new ToolTipTitleVerificationDescriptor(ControlElement, title);
        }
    }
}
