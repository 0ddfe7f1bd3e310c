using System;

namespace ArtOfTest.WebAii.Design.RemoteRecorder
{
    public static class RemotedRecorderEntryPoint
    {
        /// <summary>
        /// The argument has the form OwnerHWND:PID:RemoteRecorderDialogHWND. Always returns 0;
        /// failures come back as exceptions.
        /// </summary>
        public static int Connect(String hwndString)
        {
            // Call the internal connect to produce the same results
            RemoteRecorder.ConnectInternal(hwndString, RecordingSurfaceType.Remoted);
             
            return 0;
        }
    }

    public static class OOBRemotedRecorderEntryPoint
    {
        /// <summary>
        /// Same as the native entry point but with an OOB surface, which is keyed by the owner HWND
        /// on every IE version.
        /// </summary>
        public static int Connect(String hwndString)
        {
            // Call the internal connect to produce the same results
            RemoteRecorder.ConnectInternal(hwndString, RecordingSurfaceType.SilverlightDesktopApplication);

            return 0;
        }
    }

    public static class HtmlPopupRemotedRecorderEntryPoint
    {
        /// <summary>
        /// Popup surfaces also record a dialog-close descriptor when the browser quits.
        /// </summary>
        public static int Connect(String hwndString)
        {
            // Call the internal connect to produce the same results
            RemoteRecorder.ConnectInternal(hwndString, RecordingSurfaceType.HtmlPopup);

            return 0;
        }
    }

    /// <summary>
    /// Declared in no file of the first commit: written from its caller, 009's RecorderWindowManager, which injects it
    /// (RunToStepRemoteRecorder) to record in a browser that a run-to-step execution left open.
    /// </summary>
    public static class RunToStepRemotedRecorderEntryPoint
    {
        public static int Connect(String hwndString)
        {
            // Call the internal connect to produce the same results
            RemoteRecorder.ConnectInternal(hwndString, RecordingSurfaceType.RunToStep);

            return 0;
        }
    }

    public static class WpfRemotedRecorderEntryPoint
    {
        public static int Connect(String hwndString)
        {
            WpfRemoteRecorder.WpfConnectInternal(hwndString);
            return 0;
        }
    }
}
