using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using Window = ArtOfTest.Common.Win32.Window;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    /// <summary>
    /// The recorder's floating window: a tool window that sits on top of the bound target window
    /// (IE or a WPF application) with the navigation tool strip, and the DOM explorer shown below it on
    /// request. Its thread is the recorder's UI thread (the managers' UIThread). It also tracks whether
    /// the user is typing an address in its address bar, so that the navigation that follows is
    /// recorded once as a NavigateTo step.
    /// </summary>
    internal class FloatingRecorder : Form
    {
        private const int DomExplorerHeight = 400;

        private readonly RecordingSurfaceManagerBase _manager;
        private readonly NavigationToolStrip _navigation;
        private readonly ElementHost _domHost;
        private Action<bool> _onInitialized;
        private bool _navigateToRecorded;
        private bool _recording;
        private bool _highlighting;

        public event EventHandler<HighlightEventArgs> ToggleHighlightElement;
        public event EventHandler<ArtOfTest.Common.GenericEventArgs<bool>> ToggleRecording;

        public FloatingRecorder(RecordingSurfaceManagerBase manager, WpfDomExplorer domExplorer, RecordingSurfaceType type)
        {
            _manager = manager;

            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Text = "Recorder";

            _domHost = new ElementHost { Dock = DockStyle.Fill, Child = domExplorer, Visible = false };
            _navigation = new NavigationToolStrip();
            Controls.Add(_domHost);
            Controls.Add(_navigation);
            ClientSize = new Size(ClientSize.Width, _navigation.Height);

            _navigation.ToggleRecording += (s, e) =>
                {
                    _recording = e.Value;
                    if (ToggleRecording != null)
                        ToggleRecording(this, new ArtOfTest.Common.GenericEventArgs<bool>(e.Value));
                };
            _navigation.ToggleHighlightElement += (s, e) =>
                {
                    _highlighting = e.IsChecked;
                    if (ToggleHighlightElement != null)
                        ToggleHighlightElement(this, e);
                };

            // The handle is made here so that Invoke works from the recorder's threads before the
            // window is first shown.
            CreateHandle();
        }

        /// <summary>
        /// The navigation tool strip (address bar, back, forward, record and highlight buttons).
        /// </summary>
        public IBrowserNavigation Navigation
        {
            get { return _navigation; }
        }

        public bool RecordingEnabled
        {
            get { return _recording; }
        }

        public bool HighlightingEnabled
        {
            get { return _highlighting; }
        }

        /// <summary>
        /// True while the user has the address bar focused and no NavigateTo has been recorded from
        /// that edit yet.
        /// </summary>
        public bool IsEditingAddressBar
        {
            get { return !_navigateToRecorded && _navigation.ContainsFocus; }
        }

        /// <summary>
        /// Records the address typed in the address bar as a NavigateTo step (only while recording).
        /// </summary>
        public void RecordNavigateTo()
        {
            _navigateToRecorded = true;
            string url = _navigation.CurrentUrl;
            if (_manager.IsRecording && !String.IsNullOrEmpty(url))
            {
                _manager.RecordDescriptorsInProject(false, new NavigateToActionDescriptor(url));
            }
        }

        /// <summary>
        /// Rearms the address bar so that the next edit is recorded again.
        /// </summary>
        public void ResetAddressBarRecording()
        {
            _navigateToRecorded = false;
        }

        /// <summary>
        /// Binds to the browser window: shows the start address, places the recorder above the window
        /// and shows it, then reports that it is ready.
        /// </summary>
        public void Bind(Window browserWindow, string url, Action<bool> onInitialized)
        {
            _onInitialized = onInitialized;
            if (url != null)
            {
                _navigation.CurrentUrl = url;
            }
            BindWindow(browserWindow);
            if (_onInitialized != null)
            {
                _onInitialized(true);
            }
        }

        /// <summary>
        /// Binds to a WPF application's window.
        /// </summary>
        public void BindWpfWindow(Window wpfWindow)
        {
            BindWindow(wpfWindow);
        }

        private void BindWindow(Window window)
        {
            Action bind = () =>
                {
                    _navigateToRecorded = false;
                    Rectangle r = window.Rectangle;
                    Width = Math.Max(r.Width, 300);
                    Left = r.Left;
                    Top = Math.Max(0, r.Top - Height);
                    Show();
                };
            if (InvokeRequired)
                Invoke(bind);
            else
                bind();
        }

        public void UnBind()
        {
            Action unbind = () =>
                {
                    _onInitialized = null;
                    _navigation.ClearUrls();
                    Hide();
                };
            if (InvokeRequired)
                Invoke(unbind);
            else
                unbind();
        }

        public void DoToggleRecording(bool turnOn)
        {
            _navigation.DoToggleRecording(turnOn);
        }

        public void DoToggleHighlighting(bool turnOn)
        {
            _navigation.DoToggleHighlighting(turnOn);
        }

        /// <summary>
        /// Flips the freeze mode (the mouse held at its last client position while frozen), tells the
        /// manager, and returns the new state (1 on, 0 off) as the answer to the toggle message.
        /// </summary>
        public IntPtr ToggleFreezeMode()
        {
            ArtOfTest.WebAii.Win32.Mouse.FreezeMode = !ArtOfTest.WebAii.Win32.Mouse.FreezeMode;
            _manager.OnToggleFreezeMode(ArtOfTest.WebAii.Win32.Mouse.FreezeMode);
            return new IntPtr(ArtOfTest.WebAii.Win32.Mouse.FreezeMode ? 1 : 0);
        }

        /// <summary>
        /// Shows or hides the DOM explorer below the tool strip.
        /// </summary>
        public void ToggleDOMExplorer(bool show)
        {
            Action toggle = () =>
                {
                    _domHost.Visible = show;
                    ClientSize = new Size(ClientSize.Width, _navigation.Height + (show ? DomExplorerHeight : 0));
                    if (show && _manager.RecordingSurface != null && _manager.RecordingSurface.RecordingTarget != null)
                    {
                        ((WpfDomExplorer)_domHost.Child).PopulateTree(_manager.RecordingSurface.RecordingTarget);
                    }
                };
            if (InvokeRequired)
                Invoke(toggle);
            else
                toggle();
        }
    }
}
