// Stands in for the browser control's interop declarations (SHDocVw, the Internet Explorer type library that the
// add-on names as ArtOfTest.ShDocVw), which come only with Internet Explorer on Windows: the types the add-on
// names, with the members its code calls. The real objects come from IE through COM.
using System.Runtime.InteropServices;

namespace ArtOfTest.ShDocVw
{
    /// <summary>The browser (a tab's top window or a frame's browser).</summary>
    public interface IWebBrowser2
    {
        object Document { get; }
        int HWND { get; }
        string LocationURL { get; }
        string FullName { get; }
        string StatusText { get; set; }
        bool Busy { get; }
        tagREADYSTATE ReadyState { get; }
        void Refresh();
        void Stop();
        void GoBack();
        void GoForward();
        void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers);
        void ExecWB(OLECMDID cmdID, OLECMDEXECOPT cmdexecopt, ref object pvaIn, ref object pvaOut);
    }

    /// <summary>The browser the add-on is given when IE loads it.</summary>
    public interface WebBrowserClass : IWebBrowser2
    {
        /// <summary>Raised when the browser (IE) quits.</summary>
        event DWebBrowserEvents2_OnQuitEventHandler OnQuit;
    }

    public delegate void DWebBrowserEvents2_OnQuitEventHandler();

    /// <summary>The Internet Explorer application object.</summary>
    public interface InternetExplorer : IWebBrowser2
    {
    }

    /// <summary>Raised before the browser navigates; setting Cancel stops the navigation.</summary>
    public delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler(object pDisp, ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers, ref bool Cancel);

    public enum tagREADYSTATE
    {
        READYSTATE_INTERACTIVE = 3,
        READYSTATE_COMPLETE = 4,
    }

    /// <summary>Commands of ExecWB; the add-on passes the optical zoom id (63) by number.</summary>
    public enum OLECMDID
    {
    }

    public enum OLECMDEXECOPT
    {
        OLECMDEXECOPT_DONTPROMPTUSER = 2,
    }

    /// <summary>Flags of Navigate2.</summary>
    public enum BrowserNavConstants
    {
        OpenInNewTab = 0x800,
    }
}
