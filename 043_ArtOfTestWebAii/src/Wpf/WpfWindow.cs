using System;
using ArtOfTest.Common.Win32;

namespace ArtOfTest.WebAii.Wpf
{
    /// <summary>
    /// A window of a WPF application under test, known by the client id it connected with and
    /// its native window (what Log.CaptureWindow reads).
    /// </summary>
    public class WpfWindow
    {
        public WpfWindow(string clientId, Window window)
        {
            ClientId = clientId;
            Window = window;
        }

        public string ClientId { get; private set; }

        public Window Window { get; private set; }

        public string FriendlyName
        {
            get { return Window == null ? ClientId : Window.Caption; }
        }
    }
}
