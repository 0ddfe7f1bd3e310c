namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// The browser a test launches or runs against (Settings.Web.DefaultBrowser, LaunchNewBrowser).
    /// </summary>
    public enum BrowserExecutionType
    {
        NotSet = 0,
        InternetExplorer = 1,
        FireFox = 2,
        AspNetHost = 3,
        Safari = 5,
        SilverlightOutOfBrowser = 6,
        Chrome = 7,
        MicrosoftEdge = 9,
        EdgeChromium = 10,
        ChromeHeadless = 11,
        EdgeChromiumHeadless = 12,
        /// <summary>The designer's embedded client, a WebKit browser (BrowserType.WebKit).</summary>
        EmbeddedClient = 13,
        /// <summary>The designer's run modes in which the browser stays open for the user after the run.</summary>
        Manual = 14,
        Suspended = 15,
        Diagnostic = 16,
        Recording = 17,
    }

    /// <summary>
    /// The local web server the Manager starts to serve the application under test.
    /// </summary>
    public enum LocalWebServerType
    {
        None = 0,
        AspNetDevelopmentServer = 1,
        AspNetDevelopmentServer40 = 2,
        IIS = 3,
    }

    /// <summary>
    /// What the dialog monitor does with a dialog that no handler expects.
    /// </summary>
    public enum UnexpectedDialogAction
    {
        HandleAndFailTest = 0,
        HandleAndContinue = 1,
        DoNotHandle = 2,
    }

    /// <summary>
    /// The parts of the browser cache that Browser.ClearCache empties.
    /// </summary>
    public enum BrowserCacheType
    {
        TempFilesCache = 0,
        Cookies = 1,
        History = 2,
        /// <summary>
        /// The typed URL history and the run-once state that a profiled run clears first (browsers whose actions
        /// have no case for them leave them as they are).
        /// </summary>
        UrlHistory = 3,
        RunOnce = 4,
    }

    /// <summary>
    /// How annotated actions are shown on the browser.
    /// </summary>
    public enum AnnotationMode
    {
        None = 0,
        Pen = 1,
        Flash = 2,
        All = 3,
    }

    /// <summary>
    /// The mouse action sent to the desktop or to an element.
    /// </summary>
    public enum MouseClickType
    {
        LeftClick,
        LeftDoubleClick,
        LeftDown,
        LeftUp,
        RightClick,
        RightDoubleClick,
        RightDown,
        RightUp,
        MiddleClick,
        MiddleDoubleClick,
        MiddleDown,
        MiddleUp,
        Wheel,
        /// <summary>
        /// Three left clicks in a row (selects all the text of a text box).
        /// </summary>
        MultipleLeftClicks,
    }

    /// <summary>
    /// Where an element lands in the window when it is scrolled into view.
    /// </summary>
    public enum ScrollToVisibleType
    {
        None,
        ElementTopAtWindowTop,
        ElementBottomAtWindowBottom,
        ScrollIfNotVisibleForClick,
        ElementCenterAtWindowCenter,
        ScrollToTop,
    }

    /// <summary>
    /// The part of an element that an HtmlFindClause tests.
    /// </summary>
    public enum HtmlSearchType
    {
        Attribute,
        TagName,
        TagIndex,
        GroupIndex,
        XPath,
        IndexPath,
        HtmlPath,
        ContentText,
        InnerText,
        InnerMarkup,
        OuterMarkup,
        StartTagContent,
        AndOperatorBetweenAttributes,
    }
}
