/*
 * Reads the configuration panel's layout type at initialization, shows the enum value by name in
 * the display message and creates a layout-type verification step expecting that value. The field
 * holds the enum's default value until Initialize runs, so that call must precede DisplayMessage
 * and GetTask.
 */
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>This control class is used to verify the LayoutType property of the RadPivotGridConfigurationPanel control in the browser.</summary>
    public class ConfigPanelLayoutTypeQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields (1)

        private PivotGridConfigurationPanelLayoutType _layoutType;
        #endregion

        #region Properties (1)

        protected override string DisplayMessage
        {
            // The enum value is formatted by its name inside quotes, so the message reads "layout
            // type is '<name>'." for whatever value was captured.
            get { return string.Format("layout type is '{0}'.", this._layoutType); }
        }
        #endregion

        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize( ArtOfTest.Common.ITargetElement currentElement )
        {
            base.Initialize(currentElement, "RadPivotGridConfigurationPanel");

            PivotGridConfigurationPanel panel = ControlElement.As<PivotGridConfigurationPanel>();
            // Captured once; GetTask forwards this value unchanged as the expected layout type.
            this._layoutType = panel.LayoutType;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ConfigPanelLayoutTypeVerificationDescriptor(ControlElement, this._layoutType);
        }
        #endregion Methods
    }
}
