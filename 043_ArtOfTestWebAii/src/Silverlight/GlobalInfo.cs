namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// Names and markers shared with the automation client inside the application. Both sides must
    /// use the same strings.
    /// </summary>
    public static class GlobalInfo
    {
        /// <summary>
        /// Specifies weak type name of the automation client
        /// </summary>
        public static readonly string WEBAII_CLIENT_ID = "_webaiiSlCient";
        /// <summary>
        /// Specifies the method used to test the connection.
        /// </summary>
        public static readonly string WEBAII_CLIENT_TESTMETHOD = "TestConnection";
        /// <summary>
        /// Specifies the connected state of the automation client.
        /// </summary>
        public static readonly string WEBAII_CLIENT_CONNECTED = "CONNECTED";
        /// <summary>
        /// Specifies the virtual node in the tree that will be parent to the topmost xaml objects.
        /// </summary>
        public static readonly string VISUAL_TREE_ROOT = "$root";
        /// <summary>
        /// Specifies an attribute that should be queried by DOM root objects to determine whether the automation client 
        /// is finished loading
        /// </summary>
        public static readonly string IS_AUTOMATIONREADY_ATTRIBUTE = "IsAutomationReady";

        /// <summary>
        /// Specifies an attribute that should be queried by DOM root objects to determine a unique ID for the current app.
        /// </summary>
        public static readonly string APP_UNIQUE_ID_ATTRIBUTE = "AutomationUid";
    }
}
