using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Win32
{
    /// <summary>
    /// Marks the steps of a test run for its host. An annotation is written to the host manager's
    /// log when the settings ask for logged annotations, and drawn on screen (AnnotatorUI in an
    /// adorner window over the host's content window, or over the primary screen for the desktop)
    /// when they ask to annotate the execution.
    /// </summary>
    public class Annotator
    {
        private readonly IAnnotationHost _host;
        private readonly Manager _manager;
        private AdornerWindow _adorner;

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
            Write(message, message, Rectangle.Empty);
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
            Write(string.Format("{0}: {1}", area, message), message, area);
        }

        private void Write(string logMessage, string message, Rectangle area)
        {
            Manager manager = this.Manager;
            if (_host != null && !_host.ShouldDisplayAnnotation)
            {
                return;
            }
            if (manager != null && manager.Settings.LogAnnotations)
            {
                manager.Log.WriteLine(LogType.Information, logMessage);
            }
            if (manager != null && manager.Settings.AnnotateExecution)
            {
                Draw(message, area);
            }
        }

        /// <summary>
        /// Frames the area (none for Rectangle.Empty) and shows the message for the settings' display
        /// time. Kept apart from Write, so that no WPF type is loaded unless the execution is annotated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Draw(string message, Rectangle area)
        {
            AnnotatorSettings settings = new AnnotatorSettings();
            ArtOfTest.Common.Win32.Window target = _host == null ? null : (_host.ContentWindow ?? _host.Window);
            Rectangle bounds = target == null ? System.Windows.Forms.Screen.PrimaryScreen.Bounds : target.Rectangle;
            if (_adorner == null)
            {
                _adorner = new AdornerWindow(() => new AnnotatorUI(false));
            }
            AnnotatorUI ui = (AnnotatorUI)_adorner.Content;
            bool frame = !area.IsEmpty;
            Rectangle messageArea = frame ? Rectangle.Inflate(area, settings.BorderPadding, settings.BorderPadding) : new Rectangle(Point.Empty, bounds.Size);
            _adorner.Show(bounds, () =>
            {
                ui.ApplySettings(settings);
                if (frame)
                {
                    ui.SetRectPosition(messageArea);
                }
                if (settings.ShowAnnotationMessage)
                {
                    ui.ShowMessage(message, MessageLocation(messageArea, ui.MeasureString(message), settings.InfoMessageLocation));
                }
            });
            Thread.Sleep(settings.CustomDisplayTime);
            _adorner.Hide(ui.Clear);
        }

        /// <summary>
        /// Puts the message's point that the reference names on the same point of the area (TopCenter:
        /// the message's top centre on the area's top centre).
        /// </summary>
        private static System.Windows.Point MessageLocation(Rectangle area, SizeF size, OffsetReference reference)
        {
            double x = 0.5;
            double y = 0.5;
            switch (reference)
            {
                case OffsetReference.TopLeftCorner: x = 0; y = 0; break;
                case OffsetReference.BottomLeftCorner: x = 0; y = 1; break;
                case OffsetReference.TopRightCorner: x = 1; y = 0; break;
                case OffsetReference.BottomRightCorner: x = 1; y = 1; break;
                case OffsetReference.TopCenter: y = 0; break;
                case OffsetReference.RightCenter: x = 1; break;
                case OffsetReference.LeftCenter: x = 0; break;
                case OffsetReference.BottomCenter: y = 1; break;
            }
            return new System.Windows.Point(area.Left + x * (area.Width - size.Width), area.Top + y * (area.Height - size.Height));
        }
    }
}
