using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Xaml;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;
using VisualTreeHost = ArtOfTest.WebAii.Xaml.VisualTreeHost;

namespace ArtOfTest.WebAii.Wpf
{
    /// <summary>
    /// A window of a WPF application under test, known by the client id it connected with and
    /// its native window (what Log.CaptureWindow reads). A window connected through the
    /// in-process agent serves its visual tree: elements are found in it and their properties
    /// read and set, methods invoked, over the window's pipe.
    /// </summary>
    public class WpfWindow : VisualTreeHost, IApplication
    {
        private readonly WpfApplication _application;
        private readonly WpfConnection _connection;
        private readonly SilverlightProxy _proxy;
        private readonly VisualFind _wholeAppFind;
        private readonly List<ArtOfTest.WebAii.Silverlight.VisualTreeHost> _popupTrees = new List<ArtOfTest.WebAii.Silverlight.VisualTreeHost>();
        private readonly Window _window;
        private bool _enableValidateMouseLocation;
        private static readonly Dictionary<string, string> _customAssemblies = new Dictionary<string, string>();

        public WpfWindow(string clientId, Window window)
        {
            ClientId = clientId;
            _window = window;
            _proxy = new SilverlightProxy(this, ExecuteAgentCommand);
            this.VisualTree = new VisualTree(this);
            _wholeAppFind = new VisualFind(this);
        }

        internal WpfWindow(WpfApplication application, WpfConnection connection)
            : this(connection.ConnectParams.ClientId, new Window(connection.ConnectParams.Hwnd))
        {
            _application = application;
            _connection = connection;
            InitializeCustomWpfTypes();
            RefreshVisualTrees();
        }

        /// <summary>
        /// Tells the window's agent the known WPF control types and has it load the assemblies of
        /// custom control types registered so far (AddCustomAssembly).
        /// </summary>
        public void InitializeCustomWpfTypes()
        {
            FrameworkElement.InitKnownWpfControlTypes();
            _proxy.PublishKnownControlTypes(FrameworkElement.GetKnownControlTypes(TechnologyType.Wpf));
            foreach (string folder in CustomAssemblyFolders())
                _proxy.LoadAssembliesFromFolder(folder);
        }

        /// <summary>
        /// Registers an assembly of custom WPF control types by name and file path; the agent of every WPF window
        /// connected afterwards loads the assemblies of their folders. A repeated name keeps its first path.
        /// </summary>
        public static void AddCustomAssembly(string assemblyName, string assemblyPath)
        {
            lock (_customAssemblies)
            {
                if (!_customAssemblies.ContainsKey(assemblyName))
                    _customAssemblies.Add(assemblyName, assemblyPath);
            }
        }

        private static List<string> CustomAssemblyFolders()
        {
            lock (_customAssemblies)
            {
                return _customAssemblies.Values.Select(path => System.IO.Path.GetDirectoryName(path))
                    .Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            }
        }

        public string ClientId { get; private set; }

        /// <summary>
        /// The application the window belongs to; null for a window known only by its handle.
        /// </summary>
        public WpfApplication OwnerApplication
        {
            get { return _application; }
        }

        public string Caption
        {
            get { return _window == null ? null : _window.Caption; }
        }

        public override Window Window
        {
            get { return _window; }
        }

        public override Window ContentWindow
        {
            get { return _window; }
        }

        public override Manager Manager
        {
            get { return _application != null ? _application.Manager : Manager.Current; }
        }

        public override string FriendlyName
        {
            get { return Window == null ? ClientId : Window.Caption; }
        }

        public override string UniqueId
        {
            get { return ClientId; }
        }

        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Wpf; }
        }

        public override ArtOfTest.WebAii.Win32.Annotator Annotator
        {
            get { return Manager == null ? null : Manager.Desktop.Annotator; }
        }

        #region IApplication

        public ICommunicationProxy ManagedProxy
        {
            get { return _proxy; }
        }

        public bool IsConnected
        {
            get { return _connection != null && _connection.IsConnected; }
        }

        public bool IsRecordingHost
        {
            get { return false; }
        }

        public bool EnableValidateMouseLocation
        {
            get { return _enableValidateMouseLocation; }
            set { _enableValidateMouseLocation = value; }
        }

        public Desktop Desktop
        {
            get { return Manager.Desktop; }
        }

        public VisualFind Find
        {
            get { return _wholeAppFind; }
        }

        public IList<ArtOfTest.WebAii.Silverlight.VisualTreeHost> Popups
        {
            get { return _popupTrees; }
        }

        /// <summary>
        /// The window's rectangle on the screen; element rectangles are relative to it.
        /// </summary>
        public Rectangle Bounds
        {
            get { return _window.Rectangle; }
        }

        /// <summary>
        /// Reads the window's tree and its popups' trees again. The agent answers
        /// "x@@rootLength@@root" followed by "x@@length@@tree" for each popup.
        /// </summary>
        public void RefreshVisualTrees()
        {
            // Through IApplication: a window recording inside the application (the WPF package's RecordingWindow)
            // reads its trees through its own in-process proxy.
            string[] roots = ((IApplication)this).ManagedProxy.GetAllVisualTrees().Split(new string[] { "@@" }, 3, StringSplitOptions.None);
            int length;
            if (roots.Length < 3 || !Int32.TryParse(roots[1], out length))
            {
                TraceInfo.Error.WriteLine(string.Format("Error refreshing visual trees: bad tree length '{0}'", roots.Length > 1 ? roots[1] : string.Empty));
                return;
            }
            string root = roots[2].Substring(0, length);
            string popups = roots[2].Substring(length);
            this.VisualTree.Refresh(root);

            _popupTrees.Clear();
            while (!String.IsNullOrEmpty(popups))
            {
                string[] popup = popups.Split(new string[] { "@@" }, 3, StringSplitOptions.None);
                int popupLength;
                if (popup.Length < 3 || !Int32.TryParse(popup[1], out popupLength))
                {
                    TraceInfo.Error.WriteLine("Error refreshing visual trees: bad popup tree length");
                    return;
                }
#pragma warning disable 618 // the popup host type IApplication.Popups holds
                var newTree = new ArtOfTest.WebAii.Silverlight.VisualTreeHost(this, new VisualTree(this));
#pragma warning restore 618
                newTree.VisualTree.Refresh(popup[2].Substring(0, popupLength));
                _popupTrees.Add(newTree);
                popups = popup[2].Substring(popupLength);
            }
        }

        VisualTree IApplication.PopulateVisualTree()
        {
            return this.VisualTree;
        }

        string IApplication.GetSubtreeFriendlyName(VisualTree subtree)
        {
            return string.Format("WpfWindow ({0} -> {1})", FriendlyName, subtree.Root.XamlTag);
        }

        public Rectangle GetScreenRectangle(FrameworkElement element)
        {
            element.EnsureNotProxy();
            RectangleF rect = element.GetRectangle();
            Rectangle appRect = this.Bounds;
            rect.X += appRect.X;
            rect.Y += appRect.Y;
            return Rectangle.Round(rect);
        }

        public void ResizeContainer(int x, int y, int width, int height)
        {
            _window.Move(new Rectangle(x, y, width, height), true);
        }

        /// <summary>
        /// Brings the element into view inside the application (the agent's BringIntoView); a window has no page to
        /// scroll. (FrameworkElement.ScrollToVisible comes back here, so calling it would not return.)
        /// </summary>
        public void ScrollElementVisible(FrameworkElement element, ScrollToVisibleType scrollType)
        {
            _proxy.ScrollToVisible(element);
        }

        /// <summary>
        /// Scrolls the element into view and, when its center is still off the window, restores
        /// the window to the front.
        /// </summary>
        public void EnsureElementClickable(FrameworkElement element)
        {
            element.ScrollToVisible();
            Point center = ArtOfTest.WebAii.Win32.Mouse.CalculateOffset(element.GetScreenRectangle(), Point.Empty, OffsetReference.AbsoluteCenter);
            if (!Bounds.Contains(center))
            {
                _window.SetActive();
            }
        }

        /// <summary>
        /// The topmost element at a screen point; null when none is there.
        /// </summary>
        public FrameworkElement ElementFromPoint(int x, int y)
        {
            Rectangle bounds = this.Bounds;
            IList<FrameworkElement> hits = _proxy.HitTest(new Point(x - bounds.X, y - bounds.Y));
            return hits == null ? null : hits.FirstOrDefault();
        }

        public string GetToolTipText(FrameworkElement element)
        {
            AutomationReference nativeRef = new AutomationReference(element);
            nativeRef.Properties = new AutomationProperty[] { new AutomationProperty("ToolTip", typeof(string), "System.Windows.Controls.ToolTipService") };
            return nativeRef.ManagedProxy.GetTextRecursive(nativeRef);
        }

        public override Bitmap Capture()
        {
            return _window.GetBitmap();
        }

        public Bitmap Capture(FrameworkElement element)
        {
            return Utils.CropBitmap(this.Capture(), Rectangle.Round(element.GetRectangle()));
        }

        #endregion

        public override IAutomationHost[] GetChildHosts()
        {
            return _popupTrees.Cast<IAutomationHost>().ToArray();
        }

        public override void EnsureStateIsCurrent()
        {
            if (((IApplication)this).IsConnected)
            {
                RefreshVisualTrees();
            }
        }

        public override IList<ITargetElement> LocateAllInHost(string[] expression)
        {
            return Find.AllByExpression(new XamlFindExpression(expression)).Cast<ITargetElement>().ToList();
        }

        public override bool SetWindowFocus()
        {
            _window.SetActive();
            return _window.IsForegroundWindow;
        }

        public override Rectangle GetWindowRectangle()
        {
            return _window.Rectangle;
        }

        /// <summary>
        /// A point off the window is refused when validation is on.
        /// </summary>
        public override void ValidateMouseLocation(Point point)
        {
            if (_enableValidateMouseLocation && !Bounds.Contains(point))
            {
                Rectangle r = Bounds;
                throw new InvalidOperationException(string.Format("Point ({0}, {1}) outside bounds of window: ({2}, {3}, {4}, {5})", point.X, point.Y, r.Left, r.Top, r.Width, r.Height));
            }
        }

        /// <summary>
        /// Asks the agent to detach, close the window or quit.
        /// </summary>
        internal void SendNativeCommand(WpfCommandType commandType)
        {
            if (!IsConnected)
            {
                return;
            }
            WpfCommand command = new WpfCommand();
            command.CommandType = commandType;
            BrowserCommand request = new BrowserCommand(BrowserCommandType.NativeCmd, BrowserInformationType.None, BrowserActionType.None, command.AsString(), null);
            try
            {
                _connection.Execute(request);
            }
            catch (ArtOfTest.WebAii.Exceptions.ExecuteCommandException e)
            {
                TraceInfo.Framework.ReportException(e, "WPF window " + ClientId);
            }
            _connection.Dispose();
        }

        /// <summary>
        /// Closes this window.
        /// </summary>
        public void Close()
        {
            SendNativeCommand(WpfCommandType.CloseWindow);
            if (_application != null)
            {
                _application.RemoveWindow(this);
            }
        }

        /// <summary>
        /// A window known only by its handle has no agent to ask.
        /// </summary>
        private BrowserCommand ExecuteAgentCommand(BrowserCommand request)
        {
            if (_connection == null)
            {
                throw new ArtOfTest.WebAii.Exceptions.ExecuteCommandException("The WPF window " + ClientId + " is not connected to its agent.");
            }
            return _connection.Execute(request);
        }
    }
}
