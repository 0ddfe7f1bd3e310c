using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Xaml;
using Drawing = System.Drawing;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.Common.Extensibility;
using ArtOfTest.WebAii.Messaging;

namespace ArtOfTest.WebAii.Silverlight
{	
	/// <summary>
	/// Get handle to Silverlight application running in browser.
	/// </summary>
	public class SilverlightApp : ArtOfTest.WebAii.Xaml.VisualTreeHost, IApplication, IAutomationHost, ISupportSearchHost, IAnnotationHost
  	{
        #region Private Fields

        /// <summary>
        /// Shared cache of connected apps keyed by UniqueId; only read or written under s_lock in
        /// GetApp, while ClearAppCache clears it without taking the lock.
        /// </summary>
        internal static Dictionary<string, SilverlightApp> _existingApps;
        internal static List<string> _knownSilverlightControls;
        private SilverlightAppContent _content;
        private SilverlightAppSettings _settings;
        private SilverlightProxy _proxy;
        private HtmlControl _plugin;
        private string _getPrefix;
        private VisualFind _wholeAppFind;
        /// <summary>
        /// Format placeholders are the plug-in tag name and its tag index, so the script targets
        /// the same element this app wraps.
        /// </summary>
        private const string CREATE_EXTENSION = "document.getElementsByTagName('{0}')[{1}].content.createFromXaml('<Canvas xmlns=\"http://schemas.microsoft.com/client/2007\" xmlns:webaii=\"clr-namespace:ArtOfTest.SLExtension;assembly=ArtOfTest.SLExtension\"><webaii:AutomationExtension /></Canvas>',false)";
        private const string LOCALHOST_FORMAT = "http://localhost:{0}/{1}";
        private bool _enableValidateMouseLocation = true;
        private List<VisualTreeHost> _popupTrees = new List<VisualTreeHost>();
        /// <summary>
        /// Serializes GetApp across threads so two callers cannot both add the same UniqueId to the
        /// cache.
        /// </summary>
        private static object s_lock = new object();
        /// <summary>
        /// Held by EnsureStateIsCurrent so concurrent state checks do not refresh the visual and
        /// popup trees at the same time.
        /// </summary>
        private static object sl_commandLock = new object();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SilverlightApp" /> class.
        /// </summary>
        /// <param name="plugin">The plugin.</param>
        public SilverlightApp(HtmlControl plugin)
        {
        	_plugin = plugin;
        	_content = new SilverlightAppContent(this);
            _settings = new SilverlightAppSettings(this);
            _proxy = new SilverlightProxy(this);
            this.VisualTree = new VisualTree(this);
            _wholeAppFind = new VisualFind(this);
            // Empty prefix means property reads go straight to the plug-in object, e.g. "isLoaded"
            // rather than a prefixed path.
            _getPrefix = string.Empty;
        }

        #endregion

        #region Static Support

        /// <summary>
        /// Clears Silverlight App cache for this domain. The caching mechanism is used to speed up
        /// the "GetApp" method calls. ClearAppCache will clear this cache to exclude the 
        /// content using the cached SilverlightApp from the automation engine.
        /// </summary>
        public static void ClearAppCache()
        {
        	if( _existingApps != null )
                _existingApps.Clear();
        }

        /// <summary>
        /// Gets the Silverlight app for the given host. 
        /// </summary>
        /// <param name="host">The plug-in for the silverlight app.</param>
        /// <returns>The handle to the Silverlight application</returns>
        /// <exception cref="System.TimeoutException">If the Connect call reaches the connection threshold timeout an exception is thrown.</exception>
        public static SilverlightApp GetApp(HtmlControl host)
        {
          // -1 is the sentinel that makes GetApp use the parameterless Connect and its configured
          // timeout.
          return GetApp(host, -1 , false);
        }

        /// <summary>
        /// Gets the Silverlight app for the given host.
        /// </summary>
        /// <param name="host">HtmlControl or IElement which is the host for the Silverlight Version</param>
        /// <param name="timeout">How long to wait for connection to be made with the Silverlight
        /// version. Default is 60 seconds.</param>
        /// <param name="catchedOnly">IF this method needs to look only in the catched apps or connects to a new application in case
        /// there were no apps catched</param>
        /// <returns>An instance to a Silverlight application object if this supports a Silverlight application</returns>
        /// <example>
        /// Examples:
        /// <code>
        /// SilverlightApp slApp = SilverlightApp.GetApp((HtmlControl)Manager.Current.ActiveBrowser.Elements(Find.ByTagName("OBJECT"))[0], 60000);
        /// SilverlightApp slApp = SilverlightApp.GetApp((HtmlControl)Manager.Current.ActiveBrowser.Elements(Find.ById("slApp"))[0]);
        /// </code>
        /// </example> 
        public static SilverlightApp GetApp(HtmlControl host, int timeout, bool catchedOnly)
        {
        	lock(s_lock)
        	{				
				// Unsupported browsers get null rather than an exception, so callers must
				// null-check.
				if (!SilverlightAppFinder.IsSilverlightSupported(host.OwnerBrowser))
                    return null;
				
				if (_existingApps == null)
                    _existingApps = new Dictionary<string, SilverlightApp>();

                // A throwaway wrapper is built first only to read IsConnected and UniqueId; when a
                // cached entry exists it is returned and this instance is dropped.
                SilverlightApp slt = new SilverlightApp(host);
                if (slt.IsConnected && _existingApps.ContainsKey(slt.UniqueId))
                    return _existingApps[slt.UniqueId];

                // An app already connected but not cached (for example after ClearAppCache) is
                // adopted without reconnecting.
                if (slt.IsConnected && !_existingApps.ContainsKey(slt.UniqueId))
                {
                    _existingApps.Add(slt.UniqueId, slt);
                    return slt;
                }

                //Shortcut, return null if asked to only return cached apps only
                if (catchedOnly)
                    return null;

                // Connect with given timeout
                if (timeout == -1)
                    slt.Connect();
                else
                    slt.Connect(timeout);

                // Dictionary.Add throws on a duplicate key; if the UniqueId attribute is still
                // empty after Connect, a second such app would collide with the first.
                _existingApps.Add(slt.UniqueId, slt);
                return slt;
            }
        }

        #endregion

        #region Connect

        /// <summary>
        /// Connect to SilverlightApp. Always waits for connection to be returned. Default is 60 seconds.
        /// </summary>
        /// <exception cref="System.TimeoutException">If the Connect call reaches the connection threshold timeout an exception is thrown.</exception>
        public void Connect()
        {
            // We can influence timeout using the mannager
            if( Manager.Current != null )
                Connect( Manager.Current.Settings.Web.SilverlightConnectTimeout  );
            else
                Connect( 60000 );
        }

        /// <summary>
        /// Connect to SilverlightApp. Waits for connection to be returned
        /// </summary>
        /// <param name="timeout">How long to wait for connection to be made with the Silverlight
        /// version. Default is 60 seconds.</param>
        /// <exception cref="System.TimeoutException">If the Connect call reaches the connection threshold timeout an exception is thrown.</exception>
        public void Connect( int timeout )
        {
            // Check if we are already connected .. there is no need for this call
            // Refresh the cache and return.
            // This is a result of a test method calling connect when connect
            // has already been called (either explicity of via find)
            if( IsConnected )
            {
                // A repeated Connect only reloads known control types and trees; it skips the HTML
                // access, load and extension steps.
                try
                {
                    FrameworkElement.InitKnownSilverlightControlTypes();
                    RefreshVisualTrees();
                    return;
                }
                catch(ExecuteCommandException uex)
                {
                    throw new VisualTreeUnavailableException("Visual tree refresh failed during redundant connect call", uex);
                }
            }

            WaitInCallingThread waiter = new WaitInCallingThread();

            // The assumption here is that if we cant set use the html value 
            // directly then Silverlight automation wont work.
            try
            {
                // Reading EnableHtmlAccess is itself a script call, so it may fail with
                // ExecuteCommandException, which is reported and rethrown as not-ready.
                if (!_settings.EnableHtmlAccess)
                    throw new ArgumentException("EnableHtmlAccess is disabled on this Silverlight Plug-in. Unable to connect to it!");
            }
            catch (ExecuteCommandException uex)
            {
                TraceInfo.Framework.ReportException(uex, "Error checking HTML access on Silverlight app");
                throw new ApplicationNotReadyException("Error checking HTML access on Silverlight app", uex);
            }
            
            // If we are not loaded then wait for us to load
            if (!IsLoaded)
            {
                // Polls every 500 ms up to timeout; the extension cannot be created before the
                // host reports isLoaded.
                if (!waiter.For<SilverlightApp>(	
					new Predicate<SilverlightApp>(
						(SilverlightApp app) =>
							{
								return app.IsLoaded;	
							}), 
					this, 
					timeout, 
					500, 
					true ) )
                    throw new TimeoutException(String.Format("SilverlightApp.IsLoaded is false after '{0}' msec" , timeout));
            }

            // At this point the Silverlight host should be loaded enough for us to automate
            // it. If this is the first time wo are automating it, then we need to create the extension.
            WaitUntilExtensionCreated(CREATE_EXTENSION);

            // Now that we have the extension loaded , wait until automation is ready
            if (!waiter.For<SilverlightApp>(
					new Predicate<SilverlightApp>(
						(SilverlightApp app) =>
							{
								// The automation extension sets a value in the client window
								// when automation is ready. We have to check if the client window is refreshed or else this
								// value wont appear.
								app.Plugin.Refresh();
								// Checks only that the attribute is non-empty here, whereas
								// IsConnected requires the value "true".
								return 
									!String.IsNullOrEmpty(Plugin.BaseElement.GetAttributeValueOrEmpty(GlobalInfo.IS_AUTOMATIONREADY_ATTRIBUTE));
							}), 
					this, 
					timeout, 
					500, 
					true ) )
                throw new TimeoutException(String.Format("Unable to connect automation to SilverlightApp after '{0}' msec" , timeout));

            // Reads content.<client id>.<test method> from the plug-in; it must equal the
            // connected marker or Connect fails even though the ready attribute was set.
            string client = _getPrefix + "content." + GlobalInfo.WEBAII_CLIENT_ID + "." + GlobalInfo.WEBAII_CLIENT_TESTMETHOD;
            if (!Plugin.GetValue<string>( client ).Equals(GlobalInfo.WEBAII_CLIENT_CONNECTED))
                throw new Exception("Unable to connect to Silverlight Application!");

            // Control types are published before the final refresh so the tree is built with them
            // known.
            ManagedProxy.PublishKnownControlTypes(FrameworkElement.GetKnownControlTypes(TechnologyType.Silverlight));

            // We have to refresh again!
            Plugin.Refresh();

            // Now refresh our visual tree!
            this.RefreshVisualTrees();
        }

        #endregion

        #region FindName
        /// <summary>
        /// Returns an element by name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public FrameworkElement FindName(string name)
        {
            return Find.ByName( name );
        }

        /// <summary>
        /// Returns an element as the given type by its name.
        /// </summary>
        /// <typeparam name="T">Type to return element as.</typeparam>
        /// <param name="name">Name to search the element by.</param>
        /// <returns>An instance to the matching element with type T or null if no such element.</returns>
        public T FindName<T>(string name) where T : FrameworkElement
        {
            return this.FindName(name).As<T>();
        }

        #endregion

        #region ClearHighlight
        /// <summary>
        /// Make sure that there are not highlight objects on the silverlight app.
        /// </summary>
        public void ClearHighlight()
        {
            _proxy.Highlight(VisualTree.Root , true);
        }
        #endregion

        #region ElementsFromPoint

        /// <summary>
        /// Gets a list of elements from the given point.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public IList<FrameworkElement> ElementsFromPoint(Drawing.Point p)
        {
            return _proxy.HitTest(p);
        }

        #endregion

        #region RefreshVisualTrees

        /// <summary>
        /// Refreshes the visual tree.
        /// </summary>
        public void RefreshVisualTrees()
        {
            // Expected payload: "<x>@@<rootLength>@@<root><popups>", where popups repeat
            // "<x>@@<len>@@<tree>". Limit 3 keeps "@@" inside tree text intact. E.g.
            // "@@4@@abcd@@2@@xy" gives root "abcd" and one popup "xy".
            string[] roots = _proxy.GetAllVisualTrees().Split( new string[]{ "@@" }, 3, StringSplitOptions.None );
            int length;
            // A malformed length aborts with a trace and leaves the previous trees as they were,
            // without throwing.
            if (!Int32.TryParse(roots[1], out length))
            {
                TraceInfo.Error.WriteLine(string.Format("Error refreshing visual trees: bad tree length '{0}'", roots[1]));
                return;
            }
            // Substring throws if the declared length exceeds the remaining text.
            string root = roots[2].Substring(0, length);
            string popups = roots[2].Substring(length);

            this.VisualTree.Refresh( root );

            // Clear out the old popups
            _popupTrees.Clear();
            // Iterate through the popups
            while (!String.IsNullOrEmpty(popups))
            {
                // Same length-prefixed framing as the root; the remainder after the tree feeds the
                // next loop pass.
                string [] popup = popups.Split( new string[]{ "@@" }, 3, StringSplitOptions.None );
                int popupLength;
                if (!Int32.TryParse(popup[1], out popupLength))
                {
                    TraceInfo.Error.WriteLine(string.Format("Error refreshing visual trees: bad tree length '{0}'", popup[1]));
                    // A bad popup length stops parsing; popups read so far stay in the list and
                    // the rest are lost.
                    return;
                }
                string popupTree = popup[2].Substring(0, popupLength);
                popups = popup[2].Substring(popupLength);

                // Add the popup tree
                VisualTreeHost newTree = new VisualTreeHost(this, new VisualTree(this));
                // Each popup gets its own host and tree so Popups and GetChildHosts expose them
                // separately from the main tree.
                newTree.VisualTree.Refresh( popupTree );
                _popupTrees.Add( newTree );
            }
        }

        #endregion

        #region Capture

        /// <summary>
        /// Takes a screen snapshot of only the Silverlight Application using the browser GDI functionality.
        /// </summary>
        /// <returns></returns>
        public System.Drawing.Bitmap Capture()
        {
            // We need to use GDI capture instead of DirectUI which will return
            // a blank image because it cant capture transparent windows.
            return GetWindow().GetBitmap(this.Plugin.GetRectangle());
        }

        #endregion

        #region ElementFromPoint

        /// <summary>
        /// Finds an element from the browser window based on screen coordinates (x,y).
        /// </summary>
        /// <param name="x">X position of the point on the screen (coordinates relative to browser window).</param>
        /// <param name="y">Y position of the point on the screen (coordinates relative to browser window).</param>
        /// <param name="rect">Rectangle object holding the x,y coordinates and dimensions of the element.</param>
        /// <returns>Returns FrameworkElement object representing the element found.</returns>
        internal FrameworkElement ElementFromPoint(int x, int y, out Drawing.Rectangle rect)
        {
            try
            {
                // Reply is "uid;x;y;width;height", or "0" in the first field when nothing is hit.
                string[] result = _proxy.HitTestLight(x, y).Split( new char[]{ ';' } );
                FrameworkElement retVal;
                if(result[0] == "0")
                {
                    retVal = null;
                    rect = Drawing.Rectangle.Empty;
                }
                else
                {
                    string uid = result[0];
                    // The element is a lazy handle located later by Uid through the whole-app
                    // Find, not a node from the current tree.
                    retVal = new FrameworkElement(new VisualFindInfo(new XamlFindExpression(new string[]{"Uid=" + uid}), this.Find), uid);

                    // Numbers are parsed with invariant culture because the reply uses '.'
                    // decimals regardless of the test machine's locale.
                    Drawing.RectangleF rF = new Drawing.RectangleF(
                        Single.Parse(result[1], System.Globalization.CultureInfo.InvariantCulture),
                        Single.Parse(result[2], System.Globalization.CultureInfo.InvariantCulture),
                        Single.Parse(result[3], System.Globalization.CultureInfo.InvariantCulture),
                        Single.Parse(result[4], System.Globalization.CultureInfo.InvariantCulture));
                    rect = Drawing.Rectangle.Round(rF);
                }
                return retVal;
            }
            catch 
            {
                rect = Drawing.Rectangle.Empty;
                return null;
            }
        }
        #endregion

        #region GetFocusedElement
        /// <summary>
        /// Gets the focused element.
        /// </summary>
        /// <returns></returns>
        internal FrameworkElement GetFocusedElement()
        {

            //Get the uid of the focused element
            string uid = this._proxy.GetFocusedElementUid();

            // Null or empty uid means no element has focus.
            if(string.IsNullOrEmpty(uid))
                return null;

            //Try to find the focused element
            FrameworkElement elem = 
                this.Find.ByExpression(
                new XamlFindExpression(new string[] { "Uid=" + uid }));
            
            //if we didnt find it then we should refresh the tree
            if (elem == null)
            {
                // A miss may mean the cached tree is stale, so one refresh and one retry follow;
                // null is returned if it is still absent.
                this.RefreshVisualTrees();
                elem = this.Find.ByExpression(
                new XamlFindExpression( new string[]{ "Uid=" + uid } ) );
            }

            return elem;
        }
        #endregion

        #region WaitUntilExtensionCreated

        /// <summary>
        /// If we are inserting the extension for the very first time, then the Host may not be ready
        /// to load the extension. This method will continuously try to create the extension
        /// until it succeeds or timesout.
        /// </summary>
        private void WaitUntilExtensionCreated(string extensionCall)
        {
            // 50 tries at 500 ms each is 25 seconds.
            int retriesCount = 50; // default 25 seconds

            if ( OwnerBrowser.Manager != null )
            {
                // Retry count follows ExecuteCommandTimeout; e.g. 30000 ms / 500 = 60 tries. A
                // timeout under 500 gives 0, yet the do-while still tries once.
                retriesCount = OwnerBrowser.Manager.Settings.ExecuteCommandTimeout / 500;
            }

            int currentCount = 0;
            do
            {
                try
                {
                    Plugin.OwnerBrowser.Actions.InvokeScript(string.Format(extensionCall, Plugin.BaseElement.TagName, Plugin.BaseElement.TagNameIndex));
                    return;
                }
                catch
                {
                    currentCount++;
                    System.Threading.Thread.Sleep( 500 );
                }
            } while( currentCount < retriesCount );

            throw new TimeoutException("Timeout trying to connect to Silverlight App.");
        }
        #endregion

        #region Properties

        [System.Diagnostics.DebuggerHidden]
        internal string Source
        {
            get{ return Plugin.GetValue<string>(_getPrefix + "source"); }
            set{ Plugin.SetValue<string>(_getPrefix + "source" , value); }
        }

        /// <summary>
        /// Whether or not the automation engine is connected to this silverlight 
        /// application. The automation engine will not be able to detect that 
        /// a silverlight application is connected until the silverlight application
        /// is loaded. 
        /// </summary>
        public bool IsConnected
        {
            get 
            { 
				// Wont be able to control the Silverlight app until the Extension is
				// loaded. By Extension I mean the object element with URI = WebAiiExtension
				// which should be the very 1st Object in the Silverlight app.
				Element ExtensionControl = Plugin.OwnerBrowser.Find.ByTagIndex( Plugin.TagName , Plugin.BaseElement.TagNameIndex );
				
				if( ExtensionControl == null )
					return false;
				// Fetch the Element and check for the is automation ready attribute
				return "true".Equals( 
                    ExtensionControl.GetAttributeValueOrEmpty(GlobalInfo.IS_AUTOMATIONREADY_ATTRIBUTE)
                    , StringComparison.OrdinalIgnoreCase);			
            }
        }
        
        /// <summary>
        /// Wheter or not the silverlight host loaded the app.
        /// </summary>
        public bool IsLoaded
        {
            get { return Plugin.GetValue<bool>( _getPrefix + "isLoaded"); }
        }

        /// <summary>
        /// Gets whether or not we are in recording mode
        /// </summary>
        public bool IsRecordingHost
        {
            get { return OwnerBrowser.BrowserType == BrowserType.Designer; }
        }

        /// <summary>
        /// Gets a handle to the Silverlight application wrapper object.
        /// </summary>
        public SilverlightAppContent Content
        {
            get { return _content; }
        }

        /// <summary>
        /// Gets a handle to the Silverlight application settings object.
        /// </summary>
        public SilverlightAppSettings Settings
        {
            get { return _settings; }
        }

        /// <summary>
        /// Gets a handle to the managed communication proxy.
        /// </summary>
        public ICommunicationProxy ManagedProxy
        {
            get { return _proxy; }
        } // ManagedProxy

        /// <summary>
        /// Gets a handle to the plugin element of this Silverlight Application Host. (control)
        /// </summary>
        public HtmlControl Plugin
        {
            get { return _plugin; }
        }

        /// <summary>
        /// Gets a handle to the HTML Control containing this Silverlight object (e.g. A div) 
        /// </summary>
        public HtmlControl Host
        {
            get 
            {
				// Null when the plug-in has no parent element.
				if(_plugin.BaseElement.Parent != null)
					return _plugin.BaseElement.Parent.As<HtmlControl>(); 
				
				return null;
            }
        }

        /// <summary>
        /// Gets a handle to the owner browser!
        /// </summary>
        public Browser OwnerBrowser
        {
            get { return _plugin.OwnerBrowser; }
        }

        /// <summary>
        /// Process-wide registry of custom assemblies by name; the first stream registered for a
        /// name is kept.
        /// </summary>
        internal static Dictionary<string, MemoryStream> _customSilverlightAssemblies = new Dictionary<string, MemoryStream>();

        /// <summary>
        /// Gets or sets whether the mouse location is validated.
        /// </summary>
        public bool EnableValidateMouseLocation
        {
            get { return _enableValidateMouseLocation; }
            set { _enableValidateMouseLocation = value; }
        }

        /// <summary>
        /// Gets the list of Popups in the Silverlight application
        /// </summary>
        public IList<VisualTreeHost> Popups
        {
            get { return _popupTrees; }
        }

        /// <summary>
        /// Gets a handle to the related desktop.
        /// </summary>
        public Desktop Desktop { get { return OwnerBrowser.Desktop; } }

        /// <summary>
        /// Gets a list of the custom supported Silverlight Assemblies
        /// </summary>
		public static string[] CustomAssemblies
		{
			// Returns a snapshot copy; later registrations do not appear in an array already
			// returned.
			get{ return _customSilverlightAssemblies.Keys.ToArray(); }
		}

        #endregion

        #region Methods

        /// <summary>
        /// Finds an element from the browser Xaml object based on screen coordinates (x,y).
        /// </summary>
        /// <param name="x">X position of the point on the screen.</param>
        /// <param name="y">Y position of the point on the screen.</param>
        /// <returns>FrameworkElement object representing the element found.</returns>
        public FrameworkElement ElementFromPoint(int x, int y)
        {
            Drawing.Rectangle z;
            return ElementFromPoint(x, y, out z);
        }

        #endregion

        #region WholeAppFind

        /// <summary>
        /// Gets a find handle that searches the whole Silverlight App, including popups.
        /// </summary>
        public VisualFind Find
        {
            get { return _wholeAppFind; }
        }

        /// <summary>
        /// Gets a structure representing the left,top.height,width boundaries of the Silverlight window.
        /// </summary>
        public System.Drawing.Rectangle Bounds
        {
            get { return _plugin.GetRectangle(); }
        }
        bool IApplication.IsConnected
        {
            get
            {
                return this.IsConnected;
            }
        }
        #endregion

        #region IAutomationHost Members

        /// <summary>
        /// Gets the unique id of this application.
        /// </summary>
        public override string UniqueId
        {
            // Empty until the page marks the plug-in with the unique-id attribute; the GetApp
            // cache keys on this value.
            get { return Plugin.BaseElement.GetAttributeValueOrEmpty(GlobalInfo.APP_UNIQUE_ID_ATTRIBUTE); }
        }

        /// <summary>
        /// Sets the focus to the owner browser window.
        /// </summary>
        /// <returns>True if the browser window is the foreground window.</returns>
        public override bool SetWindowFocus()
        {
            this.Plugin.OwnerBrowser.Window.SetFocus();
            return this.Plugin.OwnerBrowser.Window.IsForegroundWindow;
        }
        #endregion

        #region IApplication Members

        /// <summary>
        /// Ensures that the given point is within the bounds of the browser window.
        /// </summary>
        /// <param name="point">The point to validate</param>
        public override void ValidateMouseLocation(System.Drawing.Point point)
        {
            Drawing.Rectangle bounds = this.Bounds;
            Browser owner = this.Plugin.OwnerBrowser;
            // The app bounds read above are not used in this check; only the owner browser
            // decides.
            if (!owner.ContainsPoint(point))
            {
                // Frames report using their window rectangle, other browsers their content window
                // rectangle.
                Drawing.Rectangle browserRect = (owner.IsFrame) ?
                owner.Window.Rectangle : owner.ContentWindow.Rectangle;

                string msg = string.Format("Point ({0}, {1}) outside bounds of browser window: ({2}, {3}, {4}, {5})" + Environment.NewLine +
                "You might need to maximize the browser while running this test. Try adding the following code in a coded step: ActiveBrowser.Window.Maximize();", point.X, point.Y, browserRect.Left, browserRect.Top, browserRect.Width, browserRect.Height);
                throw new System.InvalidOperationException(msg);
            }

        }

        VisualTree IApplication.PopulateVisualTree()
        {
            return this.VisualTree;
        }

        #endregion

        #region IAnnotationHost Members

        /// <summary>
        /// Gets the annotator of the owner browser.
        /// </summary>
        public override ArtOfTest.WebAii.Win32.Annotator Annotator
        {
            get { return this.OwnerBrowser.Annotator; }
        }

        #endregion

        #region IApplication Members


        /// <summary>
        /// Scrolls the given element into visibility
        /// </summary>
        /// <param name="element">Element to be scrolled</param>
        /// <param name="scrollType">How the element should be scrolled into visibility</param>
        public void ScrollElementVisible(FrameworkElement element, ScrollToVisibleType scrollType)
        {
            Drawing.Rectangle elementScreenRect = Drawing.Rectangle.Round(element.GetRectangle());
            // Scrolls only when the whole plug-in is not already inside the browser view; an
            // element hidden within a visible plug-in is not scrolled here.
            if (!OwnerBrowser.ContainsRectangle(Plugin.GetRectangle()))
            {
                Plugin.ScrollToVisible(scrollType, elementScreenRect);
            }
        }

        /// <summary>
        /// Ensures that the given point is within the bounds of the containing window.
        /// </summary>
        /// <param name="element"></param>
        public void EnsureElementClickable(FrameworkElement element)
        {
            Browser owner = this.Plugin.OwnerBrowser;
            // Centre of the element on screen, used to test whether a click would land inside the
            // browser.
            Drawing.Point eleCenter = Win32.Mouse.CalculateOffset(element.GetScreenRectangle(), new Drawing.Point(0, 0), OffsetReference.AbsoluteCenter);

            if (!owner.ContainsPoint(eleCenter))
            {
                // An out-of-view centre may be mid-animation, so waiting for the element to stop
                // moving is tried before recalculating.
                element.Wait.ForNoMotion(400, 100, 2000);
                eleCenter = Win32.Mouse.CalculateOffset(element.GetScreenRectangle(), new Drawing.Point(0, 0), OffsetReference.AbsoluteCenter);
            }

            element.ScrollToVisible();

            eleCenter = Win32.Mouse.CalculateOffset(element.GetScreenRectangle(), new Drawing.Point(0, 0), OffsetReference.AbsoluteCenter);

            // Still outside after scrolling, so maximizing is the last attempt to make it
            // clickable; no error is raised.
            if (!owner.ContainsPoint(eleCenter))
            {
                owner.Window.Maximize();
            }
        }

        /// <summary>
        /// Returns screen bounding rectangle
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public Drawing.Rectangle GetScreenRectangle(FrameworkElement element)
        {
            element.EnsureNotProxy();
            Drawing.RectangleF rect = element.GetRectangle();
            Drawing.Rectangle appRect = this.Bounds;
            // Element rectangles are relative to the app, so the plug-in origin is added; e.g.
            // element at (10,20) in app at (100,200) gives (110,220).
            rect.X += appRect.X;
            rect.Y += appRect.Y;
            return Drawing.Rectangle.Round(rect);
        }

        /// <summary>
        /// Gets the tooltip for the given element
        /// </summary>
        /// <param name="element">The element for which to get the tooltip</param>
        /// <returns>The tooltip text</returns>
        public string GetToolTipText(FrameworkElement element)
        {
            AutomationReference nativeRef = new AutomationReference(element);
            nativeRef.Properties = new AutomationProperty[] { new AutomationProperty("ToolTip", typeof(string), "System.Windows.Controls.ToolTipService") };
            return nativeRef.ManagedProxy.GetTextRecursive(nativeRef);  
        }

        /// <summary>
        /// Takes a screen snapshot of only the given element.
        /// </summary>
        /// <param name="element">The element of which to make the snapshot</param>
        /// <returns>The screen snapshot</returns>
        public Drawing.Bitmap Capture(FrameworkElement element)
        {
            // Element rectangle is app-relative, which matches the app-only bitmap it crops.
            return Utils.CropBitmap(this.Capture(), Drawing.Rectangle.Round(element.GetRectangle()));
        }

        /// <summary>
        /// Resizes the content plugin with the given size
        /// </summary>
        /// <param name="x">The designated left of the control</param>
        /// <param name="y">The designated top of the control</param>
        /// <param name="width">The designated width</param>
        /// <param name="height">The designated height</param>
        public void ResizeContainer(int x, int y, int width, int height)
        {
            this.OwnerBrowser.ResizeContent( x, y, width, height );
        }

        #endregion

        #region Custom types support

        /// <summary>
        /// Registers a custom Silverlight assembly and passes it to every
        /// running Internet Explorer browser.
        /// </summary>
        /// <param name="assemblyName">The name of the assembly</param>
        /// <param name="assembly">The assembly content</param>
        public static void AddCustomAssembly(string assemblyName, MemoryStream assembly)
        {
            // A repeated name keeps its first stream in the registry, but the new stream is still
            // sent to every running Internet Explorer browser.
            if (!_customSilverlightAssemblies.ContainsKey(assemblyName))
                _customSilverlightAssemblies.Add(assemblyName, assembly);

            if (Manager.Current != null)
            {
                foreach (Browser browser in Manager.Current.Browsers)
                {
                    if (browser.BrowserType == BrowserType.InternetExplorer)
                        browser.Actions.AddCustomSilverlightAssembly(assemblyName, assembly);
                }
            }
        }

        /// <summary>
        /// Initializes the custom types from all providers declared in the loaded assemblies.
        /// </summary>
        public static void InitializeCustomTypes()
        {
            IList<ICustomSilverlightTypesProvider> providers = new List<ICustomSilverlightTypesProvider>();
            // Scans every loaded assembly for provider attributes; attribute loading errors are
            // traced and that assembly is skipped.
            foreach (System.Reflection.Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                object[] attrs = new object[0];
                try
                {
                    attrs = asm.GetCustomAttributes(typeof(ArtOfTest.Common.Extensibility.CustomSilverlightTypesProviderAttribute), false);
                }
                catch (Exception ex)
                {
                    TraceInfo.Framework.ReportException(ex, "Can't initialize some of assembly custom attributes");
                }

                foreach (object attr in attrs)
                {
                    CustomSilverlightTypesProviderAttribute customAttr =
                        attr as CustomSilverlightTypesProviderAttribute;
                    if (customAttr != null)
                    {
                        Type customProviderType = customAttr.Provider;
                        if (customProviderType != null)
                        {
                            // Needs a public parameterless constructor; types not implementing the
                            // interface are silently ignored.
                            ICustomSilverlightTypesProvider customProvider =
                                Activator.CreateInstance(customProviderType) as ICustomSilverlightTypesProvider;
                            if (customProvider != null)
                                providers.Add(customProvider);
                        }
                    }
                }
            }

            SilverlightApp.InitializeCustomTypes(providers);
        }

        /// <summary>
        /// Initializes the custom types from the given providers.
        /// </summary>
        /// <param name="providers"></param>
        public static void InitializeCustomTypes(IList<ICustomSilverlightTypesProvider> providers)
        {
            foreach (ICustomSilverlightTypesProvider provider in providers)
            {
                Dictionary<string, MemoryStream> customTypes = provider.GetCustomSilverlightTypes();
                // A provider returning null contributes nothing.
                if (customTypes != null)
                    foreach (KeyValuePair<string, MemoryStream> customAssembly in customTypes)
                    {
                        AddCustomAssembly(customAssembly.Key, customAssembly.Value);
                    }
            }
        }

        #endregion
  
        #region Private / Internal methods

        private ArtOfTest.Common.Win32.Window GetWindow()
        {
            ArtOfTest.Common.Win32.Window window = this.OwnerBrowser.ContentWindow;
            // Silverlight apps are windowless which means that they don't have a window handle.
            // We have to use their plugin's window handle instead.

            Drawing.Rectangle pluginBounds = StripBorders(this.Plugin, this.Bounds);
            ArtOfTest.Common.Win32.Window silverlightWindow = null;
            foreach (ArtOfTest.Common.Win32.Window control in window.AllChildren)
            {
                Drawing.Rectangle wr = control.Rectangle;

                // A child window below the content area with the full content width includes
                // scrollbar space, so the scrollbar width is taken off before matching.
                if (wr.Y > (this.OwnerBrowser.ContentWindow.Rectangle.Y + this.OwnerBrowser.ContentWindow.Rectangle.Height))
                {
                    // This is a scrollbar region! bad!
                    if (wr.Width == this.OwnerBrowser.ContentWindow.Rectangle.Width)
                    {
                        // we have a windowless application with height and width equal to the IE content window!
                        wr.Width -= System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
                    }
                }

                // Matches within 2 pixels on each edge and size to allow rounding differences.
                if ((Math.Abs(pluginBounds.Left - wr.Left) <= 2) &&
                    (Math.Abs(pluginBounds.Top - wr.Top) <= 2) &&
                    (Math.Abs(pluginBounds.Width - wr.Width) <= 2) &&
                    (Math.Abs(pluginBounds.Height - wr.Height) <= 2))
                {
                    // This is us!!!
                    silverlightWindow = control;
                    break;
                }
            }

            if (silverlightWindow == null)
            {
                // If no child window matches, the whole content window is used, so captures may
                // include surrounding page area.
                silverlightWindow = this.OwnerBrowser.ContentWindow;
            }

            return silverlightWindow;            
        }

        internal static Drawing.Rectangle StripBorders(HtmlControl control, Drawing.Rectangle origRect)
        {
            Drawing.Rectangle newRect = origRect;
            // Remove borders if there are any
            // negative left border pads
            if (control.GetComputedStyleValue("borderLeftStyle") != "none")
            {
                int borderLeft = 0;
                borderLeft = ParseBorder(control.GetComputedStyleValue("borderLeftWidth"));
                // Left border shifts the origin right and narrows the width; e.g. (0,0,100,50)
                // with a 2 px left border becomes (2,0,98,50).
                newRect.X += borderLeft;
                newRect.Width -= borderLeft;
            }

            // negative top border pads
            if (control.GetComputedStyleValue("borderTopStyle") != "none")
            {
                int borderTop = ParseBorder(control.GetComputedStyleValue("borderTopWidth"));
                newRect.Y += borderTop;
                newRect.Height -= borderTop;
            }

            // negative right border pads
            if (control.GetComputedStyleValue("borderRightStyle") != "none")
            {
                int borderRight = ParseBorder(control.GetComputedStyleValue("borderRightWidth"));
                newRect.Width -= borderRight;
            }

            // negative bottom border pads
            if (control.GetComputedStyleValue("borderBottomStyle") != "none")
            {
                int borderBottom = ParseBorder(control.GetComputedStyleValue("borderBottomWidth"));
                newRect.Height -= borderBottom;
            }

            return newRect;
        }

        /// <summary>
        /// Plain integers only; a value with units like "2px" fails TryParse and yields 0.
        /// </summary>
        internal static int ParseBorder(string border)
        {
            int result = 0;
            if (int.TryParse(border, out result))
            {
                return result;
            }
            else if (border == "thin")
            {
                // Fixed pixel widths stand in for the keyword sizes thin, medium and thick.
                return 2;
            }
            else if (border == "medium")
            {
                return 4;
            }
            else if (border == "thick")
            {
                return 6;
            }
            return 0;
        }
        #endregion

        #region IAutomationHost Members

        public override IAutomationHost[] GetChildHosts()
        {
            return _popupTrees.Cast<IAutomationHost>().ToArray();
        }

        /// <summary>
        /// A user friendly string representation of this host
        /// </summary>
        public override string FriendlyName
        {
            get
            {
                string hostTypeName = "SilverlightApp";

                // you can have this as unknown if your SL app
                // doesn't have a name or Id
                string appName = Plugin.BaseElement.ParsedElement.TagNameIndex.ToString();

                if (Plugin.BaseElement.HasIdOrName)
                {
                    appName = String.IsNullOrEmpty( Plugin.BaseElement.IdAttributeValue) ?
                        Plugin.BaseElement.NameAttributeValue : Plugin.BaseElement.IdAttributeValue;
                }
                else if (this.Host.BaseElement.HasIdOrName) // The SL <OBJECT is a shadow of the SL <DIV>
                {                
                    appName = String.IsNullOrEmpty( Host.BaseElement.IdAttributeValue) ?
                        Host.BaseElement.NameAttributeValue : Host.BaseElement.IdAttributeValue;
                }

                // If the app name is large then clamp it down! SL apps can be 
                // have a giant xaml chunk as their "source" e.g:
                // source="data:application/x-silverlight;base64,PFVzZXJDb250cm9sIHggOmlkO...";
                if (appName.Length > 30)
                {
                    appName = "..." + appName.Substring(appName.Length - 30);
                }
                return string.Format("{0} ({1})", hostTypeName, appName);                
            }
        }

        string IApplication.GetSubtreeFriendlyName(VisualTree subtree)
        {
            // Get a friendly name for the app host
            string hostTypeName = "SilverlightApp";

            // you can have this as unknown if your SL app
            // doesn't have a name or Id
            string appName = Plugin.BaseElement.ParsedElement.TagNameIndex.ToString();

            if (Plugin.BaseElement.HasIdOrName)
            {
                appName = String.IsNullOrEmpty(Plugin.BaseElement.IdAttributeValue) ?
                    Plugin.BaseElement.NameAttributeValue : Plugin.BaseElement.IdAttributeValue;
            }
            else if (this.Host.BaseElement.HasIdOrName) // The SL <OBJECT is a shadow of the SL <DIV>
            {
                appName = String.IsNullOrEmpty(Host.BaseElement.IdAttributeValue) ?
                    Host.BaseElement.NameAttributeValue : Host.BaseElement.IdAttributeValue;
            }

            // If the app name is large then clamp it down! SL apps can be 
            // have a giant xaml chunk as their "source" e.g:
            // source="data:application/x-silverlight;base64,PFVzZXJDb250cm9sIHggOmlkO...";
            if (appName.Length > 30)
            {
                appName = "..." + appName.Substring(appName.Length - 30);
            }

            string xamlTag = subtree.Root.XamlTag;
            return string.Format("{0} ({1} -> {2})", hostTypeName,
                appName, xamlTag);
        }

        /// <summary>
        /// Checks whether the app is still existing and queries the whole visual tree to be sure that
        /// it has the correct state.
        /// </summary>
        public override void EnsureStateIsCurrent()
        {
            if (IsConnected)
            {
                lock (sl_commandLock)
                {
                    this.RefreshVisualTrees();
                }
            }
        }

        /// <summary>
        /// Locates elements using a provided expression, for the given host and its sub-hosts.
        /// </summary>
        /// <param name="expression">The expression used to locate the elements</param>
        /// <returns>List of matching elements</returns>
        public override IList<ITargetElement> LocateAllInHost(string[] expression)
        {
            return Find.AllByExpression(new XamlFindExpression(expression)).Cast<ITargetElement>().ToList();
        }

        /// <summary>
        /// Provides the technology of this application host.
        /// </summary>
        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Silverlight; }
        }

        /// <summary>
        /// Provides the top-level window component for this application host (browser
        /// window in case of browser applications, form in case of Windows/WPF applications).
        /// </summary>
        public override ArtOfTest.Common.Win32.Window Window
        {
            get { return OwnerBrowser.Window; }
        }

        /// <summary>
        /// Provides the client area window where the application is rendered and/or where native mouse
        /// and keyboard events should be dispatched (e.g. IE Iframe for browser app).
        /// </summary>
        public override ArtOfTest.Common.Win32.Window ContentWindow
        {
            get { return OwnerBrowser.ContentWindow; }
        }
        #endregion
        public override ArtOfTest.WebAii.Core.Manager Manager
        {
            get
            {
                return OwnerBrowser.Manager;
            }
        }
    }
} // end of namespace
