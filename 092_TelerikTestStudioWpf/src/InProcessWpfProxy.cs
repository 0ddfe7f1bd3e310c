using System;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Silverlight;
using Telerik.TestingFramework.XamlExtension;

namespace Telerik.TestStudio.Wpf
{
    /// <summary>
    /// The recording window's proxy inside the recorded application's process: the framework's commands
    /// (043's SilverlightProxy) go straight to the in-process agent's processor (028's ClientProcessor), as the
    /// agent's pipe would hand them to it, instead of over a pipe.
    /// </summary>
    internal class InProcessWpfProxy : SilverlightProxy
    {
        private readonly TechSpecific _techSpecific;
        private readonly IntPtr _hwnd;

        internal InProcessWpfProxy(RecordingWindow window)
            : this(window, new TechSpecific(window.Window.Handle))
        {
        }

        private InProcessWpfProxy(RecordingWindow window, TechSpecific techSpecific)
            : base(window, Processor(new ClientProcessor(techSpecific)))
        {
            _techSpecific = techSpecific;
            _hwnd = window.Window.Handle;
        }

        private static Func<BrowserCommand, BrowserCommand> Processor(ClientProcessor processor)
        {
            return request =>
            {
                request.Response = processor.ProcessCommand(request.Data);
                return request;
            };
        }

        /// <summary>
        /// Stops watching the application's windows; closeWindow also closes the window (as the agent does for
        /// CloseWindow).
        /// </summary>
        internal void DetachApp(bool closeWindow)
        {
            _techSpecific.ClearWatcher();
            if (closeWindow)
            {
                System.Windows.Interop.HwndSource source = System.Windows.Interop.HwndSource.FromHwnd(_hwnd);
                System.Windows.Window win = source == null ? null : source.RootVisual as System.Windows.Window;
                if (win != null)
                {
                    win.Close();
                }
            }
        }
    }
}
