namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Switch
{
    /// <summary>
    /// A helper class to store names and alias names of the Switch Control.
    /// </summary>
    public class KendoAngularSwitchConstants
    {
        // The name of the KendoAngularSwitch control.
        public const string Name = "KendoAngularSwitch";

        // A shortcut to the FindExpression of the control.
        public const string ElementFindExpression = "tagname=" + SwitchControlTagName;

        // Represents Switches' TagName.
        public const string SwitchControlTagName = "kendo-switch";

        // Represents class property in its css.
        public const string CssSwitchContainer = "k-switch-container";

        // Represents class property in its css.
        public const string CssSwitchHandle = "k-switch-handle";

        // Represents class property in its css.
        public const string CssSwitchOn = "k-switch-on";

        // Represents class property in its css.
        public const string CssSwitchThumb = "k-switch-thumb";

        // Represents class property in its css.
        public const string CssSwitchLabelOn = "k-switch-label-on";

        // Represents class property in its css.
        public const string CssSwitchLabelOff = "k-switch-label-off";
    }
}
