namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Button
{
    /// <summary>
    /// In ElementFindExpression, kendobutton=+ matches any element that carries the kendobutton
    /// attribute, whatever its value.
    /// </summary>
    public static class KendoAngularButtonConstants
    {
        /// <summary>
        /// The name of the control
        /// </summary>
        public const string Name = "KendoAngularButton";

        /// <summary>
        /// Element find pattern
        /// </summary>
        public const string ElementFindExpression = "kendobutton=+";

        /// <summary>
        /// Attribute of a kendo button
        /// </summary>
        public const string CssKendoButtonAtribute = "kendobutton";

        /// <summary>
        /// Kendo button primary class
        /// </summary>
        public const string CssPrimaryClass = "primary";

        /// <summary>
        /// Kendo button active class
        /// </summary>
        public const string CssActiveClass = "k-state-active";
    }
}
