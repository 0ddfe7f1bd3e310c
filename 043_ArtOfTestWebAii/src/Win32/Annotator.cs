using System.Drawing;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Win32
{
    /// <summary>
    /// Marks the steps of a test run for its host. The on-screen drawing window (AnnotatorUI) is not
    /// part of this build, so an annotation is written to the host manager's log when the settings
    /// ask for logged annotations.
    /// </summary>
    public class Annotator
    {
        private readonly IAnnotationHost _host;
        private readonly Manager _manager;

        public Annotator(IAnnotationHost host)
        {
            _host = host;
        }

        internal Annotator(Manager manager)
        {
            _manager = manager;
        }

        private Manager Manager
        {
            get { return _host != null ? _host.Manager : _manager; }
        }

        /// <summary>
        /// Annotates a message for the whole host.
        /// </summary>
        public void Annotate(string message, bool isNative)
        {
            Write(message);
        }

        /// <summary>
        /// Annotates an area (screen coordinates) of the host with a message.
        /// </summary>
        public void Annotate(Rectangle area, string message)
        {
            if (_host != null)
            {
                area = _host.FixAnnotationArea(area);
            }
            Write(string.Format("{0}: {1}", area, message));
        }

        private void Write(string message)
        {
            Manager manager = this.Manager;
            if (_host != null && !_host.ShouldDisplayAnnotation)
            {
                return;
            }
            if (manager != null && manager.Settings.LogAnnotations)
            {
                manager.Log.WriteLine(LogType.Information, message);
            }
        }
    }
}
