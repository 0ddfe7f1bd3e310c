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
        // Loads an assembly (a file path in Data) into the connected client's process.
        LoadAssembly,
        // Runs a script in the top window's document even when the command targets a frame (the IE add-on).
        InvokeTopLevelFrameJS,
        // Drags an element (the IE add-on answers that it has no such command).
        Drag,
        // Name of NotSet in the newer framework callers.
        None = NotSet,
        // Name of NotSet in the Safari actions.
        Default = NotSet,
        // Names of the real input actions in the newer framework callers (the headless input).
        SendMouse = RealMouseButtonAction,
        SendMouseHover = RealMouseMoveAction,
        SendKeyboard = RealKeyboardAction,
    }

    public enum BrowserCommandType
    {
        NotSet,
        Information,
        Action,
        Silverlight,
        Channel,
        // A command for the in-process XAML automation agent (Silverlight plug-in, WPF window).
        AutomationAdapter,
        // A command for a native application client (Data is an encoded WpfCommand).
        NativeCmd,
        // An operation on the connected client itself (e.g. LoadAssembly).
        BrowserOperation,
        // Name of Information in the newer framework callers.
        GetInformation = Information,
        // Name of Action in the newer framework callers (input sent to the page).
        Page = Action,
        // Name of Action in the Safari actions (a cookie set in the page, as the other browsers' actions send it).
        Property = Action,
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
        WebKit,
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
