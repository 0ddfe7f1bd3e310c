/*
 * Reads whether the pivot grid configuration panel defers layout updates, words that flag as "is"
 * or "is not" in the display message, and builds a matching verification step from the same flag.
 * Initialize must come first; until it runs the flag is false and the message would read "is not
 * enabled".
 */
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>This control class is used to verify the DeferLayoutUpdate property of the RadPivotGridConfigurationPanel control in the browser.</summary>
    public class ConfigPanelDeferLayoutUpdateQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields (1)

        private bool deferLayoutUpdate;
        #endregion

        #region Properties (1)

        protected override string DisplayMessage
        {
            // true gives "Defer layout update is enabled."; false gives "Defer layout update is
            // not enabled."
            get { return string.Format("Defer layout update {0} enabled.", this.deferLayoutUpdate ? "is" : "is not"); }
        }
        #endregion

        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize( ArtOfTest.Common.ITargetElement currentElement )
        {
            base.Initialize(currentElement, "RadPivotGridConfigurationPanel");

            PivotGridConfigurationPanel panel = ControlElement.As<PivotGridConfigurationPanel>();
            // Snapshot of the live setting; GetTask passes this value on, so the step expects the
            // state seen here.
            deferLayoutUpdate = panel.DeferLayoutUpdate;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ConfigPanelDeferLayoutUpdateVerificationDescriptor(ControlElement, deferLayoutUpdate);
        }
        #endregion Methods
    }
}
