namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// Names shared by the host page and the client; both sides must use the same strings.
    /// </summary>
    public static class GlobalInfo
    {
        /// <summary>
        /// The HTML element ID that represents the embedded silverlight application
        /// </summary>
        public static readonly string WEBAII_CLIENT_ID = "_webaiiSlCient";
        /// <summary>
        /// The method called to test the connection to the default WebAii client
        /// </summary>
        public static readonly string WEBAII_CLIENT_TESTMETHOD = "TestConnection";
        /// <summary>
        /// Response returned by the client when the connection test succeeds
        /// </summary>
        public static readonly string WEBAII_CLIENT_CONNECTED = "CONNECTED";

        /// <summary>
        /// The unique id of the visual tree root.
        /// </summary>
        public static readonly string VISUAL_TREE_ROOT = "$root";

        /// <summary>
        /// The name of the read-only attribute which indicates a feature when an element is ready
        /// to be automated.
        /// </summary>
        public static readonly string IS_AUTOMATIONREADY_ATTRIBUTE = "IsAutomationReady";

        /// <summary>
        /// The name of the read-only attribute which indicates the unique app id
        /// </summary>
        public static readonly string APP_UNIQUE_ID_ATTRIBUTE = "AutomationUid";
    }
}
