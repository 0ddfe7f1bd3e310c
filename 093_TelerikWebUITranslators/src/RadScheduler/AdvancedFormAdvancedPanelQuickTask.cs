/*
 * Offers a quick check on a scheduler's advanced edit form: whether its additional controls panel
 * is visible. Initialize must run first. It reads the live scheduler, captures the panel's
 * visibility and decides whether the task applies. DisplayMessage and GetTask then both use that
 * captured flag, so the shown text and the created verification agree.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    public class AdvancedFormAdvancedPanelQuickTask : RadControlQuickTask
    {
        #region Fields (1) 

        /// <summary>
        /// Visibility captured in Initialize; it stays false until Initialize runs.
        /// </summary>
        private bool isVisible;

        #endregion Fields 

        #region Properties (1) 

        protected override string DisplayMessage
        {
            get
            {
                // Example: with the panel shown this reads "advanced panel is 'visible'".
                return string.Format("advanced panel is '{0}'", isVisible ? "visible" : "not visible");
            }
        }
        
        #endregion Properties 

        #region Methods (2) 

        // Public Methods (2) 

        public override AutomationDescriptor GetTask()
        {
            // The panel type is always AdvancedControlPanel; the visibility captured in Initialize is
            // the expected value.
            return new AdvancedEditFormPanelsVisibleVerificationDescriptor(this.ControlElement,
                AdvancedFormPanelType.AdvancedControlPanel, isVisible);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "AdvancedForm");
            RadSchedulerHtmlControl currentControl = currentElement.As<RadSchedulerHtmlControl>();
            // Captures the current state, which the produced verification then expects.
            isVisible = currentControl.AdvancedFormMoreControlsPanelVisible;
            // The task is offered only while the advanced form itself is shown; the panel's own
            // visibility does not affect this result.
            return currentControl.AdvancedFormVisible;
        }
        
        #endregion Methods 
    }
}
