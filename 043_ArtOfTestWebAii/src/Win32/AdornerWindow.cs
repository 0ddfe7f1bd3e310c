// AdornerWindow is declared in no file of the first commit: the plainest window that shows AnnotatorUI (an
// IAdornerWindowContent) over the annotated host, written for Annotator.
using System;
using System.Drawing;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;

namespace ArtOfTest.WebAii.Win32
{
    /// <summary>
    /// A transparent, topmost window without frame that hosts an IAdornerWindowContent over an area
    /// of the screen. WPF needs an STA thread with a running dispatcher, so every adorner window
    /// lives on one such thread of its own.
    /// </summary>
    internal class AdornerWindow
    {
        private static readonly Lazy<Dispatcher> _dispatcher = new Lazy<Dispatcher>(
            () => DispatcherFactory.CreateDispatcher("Adorner windows", ApartmentState.STA));

        private System.Windows.Window _window;

        /// <summary>
        /// Makes the window, with the content that createContent makes on the window's thread.
        /// </summary>
        public AdornerWindow(Func<IAdornerWindowContent> createContent)
        {
            _dispatcher.Value.Invoke(new Action(() =>
            {
                _window = new System.Windows.Window();
                _window.WindowStyle = WindowStyle.None;
                _window.AllowsTransparency = true;
                _window.Background = System.Windows.Media.Brushes.Transparent;
                _window.Topmost = true;
                _window.ShowInTaskbar = false;
                _window.ShowActivated = false;
                Content = createContent();
                _window.Content = Content;
            }));
        }

        public IAdornerWindowContent Content { get; private set; }

        /// <summary>
        /// Places the window over the screen area, shows it and runs draw on the window's thread.
        /// </summary>
        public void Show(Rectangle area, Action draw)
        {
            _dispatcher.Value.Invoke(new Action(() =>
            {
                _window.Left = area.Left;
                _window.Top = area.Top;
                _window.Width = area.Width;
                _window.Height = area.Height;
                _window.Show();
                draw();
            }));
        }

        /// <summary>
        /// Runs clear on the window's thread and hides the window.
        /// </summary>
        public void Hide(Action clear)
        {
            _dispatcher.Value.Invoke(new Action(() =>
            {
                clear();
                _window.Hide();
            }));
        }
    }
}
