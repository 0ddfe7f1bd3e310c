/*
 * Defines keys and CSS class names for docks, dock zones and dock commands, plus an enum of
 * docking modes.
 */
namespace Telerik.WebAii.Controls.Html
{
    public static class DockConstants
    {
        public const string KeyDock = "RadDock";
        public const string KeyDockZone = "RadDockZone";
        public const string KeyDockCommand = "RadDockCommand";

        public const string CssDock = "RadDock RadDock";
        public const string CssDockPlaceHolder = "rdPlaceHolder";
        public const string CssDockZone = "RadDockZone RadDockZone";
        public const string CssDockCommandsContainer = "rdCommands";
    }

    /// <summary>
    /// Specifies the options of docking/undocking.
    /// </summary>
    public enum DockingMode
    {
        /// <summary>
        /// Default is 0, Docked is 1 and Floating is 2, in declaration order.
        /// </summary>
        Default,
        Docked,
        Floating
    }
}
