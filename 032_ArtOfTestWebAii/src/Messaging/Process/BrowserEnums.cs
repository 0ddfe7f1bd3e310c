using System;
using System.Diagnostics.CodeAnalysis;
#pragma warning disable 1591


namespace ArtOfTest.WebAii.Messaging.Process
{
    public enum BrowserActionType
    {
        NotSet,
        Click,
        SetText,
        SelectDropDown,
        Check,
        ScrollToVisible,
        NavigateTo,
        InvokeEvent,
        InvokeJsFunction,
        Refresh,
        GoBack,
        GoForward,
        LoadString,
        GetProperty,
        SetProperty,
        InvokeMethod,
        SetCookie,
        IEConnectDialog,
        ScrollBy,
        Stop,
        ClearHistory,
        ClearFilesCache,
        FFSetProxy,
        ClearCookies,
        InvokeJsFunctionReturnJSON,
        AttachEventHandler,
        RemoveEventHandler,
        EnableMimeFilter,
        DisableMimeFilter,
        AddCustomSilverlightAssembly,
        CloseWindow,
        GetFramePadding,
        SwitchTab,
        TagIndexFromClientRectangle,
        ViewPortAndScrollSize,
        ScrollToDocumentCoordinates,
        EnableResponsiveMode,
        RealKeyboardAction,
        RealMouseButtonAction,
        RealMouseMoveAction,
        WindowAction,
        HandleDialog,
        StartLogonMonitoring,
        OpenNewTab,
        LoadRecorderScripts,
        // Name of NotSet in the newer framework callers.
        None = NotSet,
    }

    public enum BrowserCommandType
    {
        NotSet,
        Information,
        Action,
        Silverlight,
        Channel,
        // Name of Information in the newer framework callers.
        GetInformation = Information,
    }

    public enum BrowserInformationType
    {
        NotSet,
        ElementRectangle,
        FrameRectangle,
        DocumentMarkup = 4,
        IsReady,
        Cookies,
        ComputedStyle,
        FFCachePath,
        FFProfilePath,
        InformationBar,
        QuerySelectorAll,
        QuerySelector,
        JSConsoleErrors,
        GetScrollPosition,
        WindowInformation,
        OpenedJSDialog,
        // Names of NotSet and ElementRectangle in the newer framework callers.
        None = NotSet,
        Rectangle = ElementRectangle,
    }

    /// <summary>
    /// Must match Core.BrowserType
    /// </summary>
    public enum BrowserTypeTransport
    {
        NotSet,
        InternetExplorer,
        FireFox,
        AspNetHost,
        Designer,
        Safari,
        SilverlightOutOfBrowser,
        Chrome,
        NativeApp,
        MicrosoftEdge,
        EdgeChromium,
        ChromeHeadless,
        EdgeChromiumHeadless,
    }

#if !PROCESS_COMMANDS_IN_043
    public enum EdgeTimeoutType
    {
      Implicit,
      PageLoad,
      Script,
    }
#endif

    /// <summary>
    /// A log type the can be used for Log transmission. Values
    /// are maped to LogType in the ArtOfTest.WebAii.Core.
    /// </summary>
    public enum LogTypeTransport
    {
        Information=0,
        Error=1,
        Trace=2,
        EventLog = 3
    }
}
