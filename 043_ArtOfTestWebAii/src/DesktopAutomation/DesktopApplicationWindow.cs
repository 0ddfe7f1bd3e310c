using System;
using System.Drawing;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.DesktopAutomation.Controls;
using ArtOfTest.WebAii.DesktopAutomation.FindExpressions;
using ArtOfTest.WebAii.Win32;

namespace ArtOfTest.WebAii.DesktopAutomation
{
    /// <summary>
    /// Wraps one desktop window of an application and serves as its automation, search and
    /// annotation host, so elements found under it report this object as their host.
    /// </summary>
    public class DesktopApplicationWindow : IDesktopAutomationHost, ArtOfTest.Common.IAutomationHost, ArtOfTest.Common.ISupportSearchHost, IAnnotationHost
    {
        DesktopApplication application;
        DesktopWindow window;

        ArtOfTest.Common.Win32.Window nativeWindow;

        /// <summary>
        /// A fresh identifier per wrapper, so two wrappers for the same native window still count
        /// as different hosts.
        /// </summary>
        string uniqueId = Guid.NewGuid().ToString();
        Annotator annotator;

        DateTime creationDate;
        internal DesktopApplicationWindow(DesktopApplication application, DesktopWindow window)
        {
            this.application = application;
            this.window = window;
            // The root element must be re-hosted before anything searches from it, otherwise found
            // elements would point at the previous host.
            this.window.Element.ChangeHost(this);

            // The native wrapper is built once from the handle at construction, so Handle,
            // GetScreenRectangle and Capture keep referring to that handle for the life of this
            // object.
            this.nativeWindow = new ArtOfTest.Common.Win32.Window(this.window.Handle);

            this.annotator = new Annotator(this);

            // Local time of wrapping, not the time the native window was opened.
            this.creationDate = DateTime.Now;
        }

        /// <summary>
        /// Gets the application's native window that this object represents.
        /// </summary>
        public ArtOfTest.Common.Win32.Window NativeWindow
        {
            get
            {
                return this.nativeWindow;
            }
        }

        /// <summary>
        /// Gets the date and time when this window object was created.
        /// </summary>
        public DateTime CreationDate
        {
            get { return this.creationDate; }
        }

        /// <summary>
        /// Gets a reference to the DesktopFind object associated with this window.
        /// </summary>
        public DesktopFind Find
        {
            get { return this.window.Element.Find; }
        }

        /// <summary>
        /// Gets a reference to the DesktopElement object associated with this window.
        /// </summary>
        public DesktopElement Element
        {
            get { return window.Element; }
        }

        /// <summary>
        /// Gets the Name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.window.Name;
            }
        }

        /// <summary>
        /// Gets the handle of this element
        /// </summary>
        public IntPtr Handle
        {
            get { return nativeWindow.Handle; }
        }

        /// <summary>
        /// Gets whether the window is modal.
        /// </summary>
        public bool IsModal
        {
            get { return this.window.IsModal; }
        }

        /// <summary>
        /// Gets whether the window is topmost.
        /// </summary>
        public bool IsTopmost
        {
            get { return this.window.IsTopmost; }
        }

        /// <summary>
        /// Gets whether the window can be minimized.
        /// </summary>
        public bool CanMinimize
        {
            get { return this.window.CanMinimize; }
        }

        /// <summary>
        /// Gets whether the window can be maximized.
        /// </summary>
        public bool CanMaximize
        {
            get { return this.window.CanMaximize; }
        }

        /// <summary>
        /// Gets whether the window is minimized.
        /// </summary>
        public bool IsMinimized
        {
            get { return this.window.IsMinimized; }
        }

        /// <summary>
        /// Gets whether the window is maximized.
        /// </summary>
        public bool IsMaximized
        {
            get { return this.window.IsMaximized; }
        }

        /// <summary>
        /// Gets whether the window can be moved.
        /// </summary>
        public bool CanMove
        {
            get { return this.window.CanMove; }
        }

        /// <summary>
        /// Gets whether the window can be resized.
        /// </summary>
        public bool CanResize
        {
            get { return this.window.CanResize; }
        }

        /// <summary>
        /// Minimizes the window.
        /// </summary>
        public void Minimize()
        {
            this.window.Minimize();
        }

        /// <summary>
        /// Maximizes the window.
        /// </summary>
        public void Maximize()
        {
            this.window.Maximize();
        }

        /// <summary>
        /// Restores the window.
        /// </summary>
        public void Restore()
        {
            this.window.Restore();
        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        public void Close()
        {
            this.window.Close();
        }

        /// <summary>
        /// Waits for the application to enter an idle state.
        /// </summary>
        /// <param name="timeout">The maximum number of milliseconds to wait for idle.</param>
        public void WaitForInputIdle(int timeout)
        {
            this.window.WaitForInputIdle(timeout);
        }

        /// <summary>
        /// Blocks until the window interaction state reaches the desired state or routine times out.
        /// </summary>
        /// <param name="state">Desired window interaction state.</param>
        /// <param name="delay">Milliseconds to check for state.</param>
        /// <param name="timeout">Timeout threshold in milliseconds.</param>
        /// <returns>True if state was reached before routine times out.  False if the routine times out.</returns>
        public bool WaitForWindowInteractionState(WindowInteractionState state, int delay = 100, int timeout = 300)
        {
            return this.window.WaitForWindowInteractionState(state, delay, timeout);
        }

        /// <summary>
        /// Blocks until the window visual state reaches the desired state or routine times out.
        /// </summary>
        /// <param name="state">Desired window visual state.</param>
        /// <param name="delay">Milliseconds to check for state.</param>
        /// <param name="timeout">Timeout threshold in milliseconds.</param>
        /// <returns>True if state was reached before routine times out.  False if the routine times out.</returns>
        public bool WaitForWindowVisualState(WindowVisualState state, int delay = 100, int timeout = 300)
        {
            return this.window.WaitForWindowVisualState(state, delay, timeout);
        }


        /// <summary>
        /// Moves the window to the specified coordinates.
        /// </summary>
        /// <param name="x">New position of window relative to the monitor.</param>
        /// <param name="y">New position of window relative to the monitor.</param>
        public void Move(double x, double y)
        {
            this.window.Move(x, y);
        }

        /// <summary>
        /// Resizes the window.
        /// </summary>
        /// <param name="width">The width of the window.</param>
        /// <param name="height">The height of the window.</param>
        public void Resize(double width, double height)
        {
            this.window.Resize(width, height);
        }
        //  =============[ Methods added to provide more advanced functionality ]============//
        public Rectangle GetScreenRectangle()
        {
            return this.nativeWindow.GetRectangle();
        }

        /// <summary>
        /// Returns a new bitmap of the window; the caller owns it and should dispose it.
        /// </summary>
        public Bitmap Capture()
        {
            return this.nativeWindow.GetBitmap();
        }

        #region IAutomationHost Members
        ArtOfTest.Common.TechnologyType ArtOfTest.Common.IAutomationHost.TechnologyType
        {
            get { return ArtOfTest.Common.TechnologyType.Desktop; }
        }

        string ArtOfTest.Common.IAutomationHost.UniqueId
        {
            get { return this.uniqueId; }
        }

        /// <summary>
        /// The state hash never changes because this host keeps no state, so callers comparing
        /// hashes never see it as changed.
        /// </summary>
        string ArtOfTest.Common.IAutomationHost.StateHashCode
        {
            get { return this.uniqueId; }
        }

        string ArtOfTest.Common.IAutomationHost.FriendlyName
        {
            get { return this.window.Element.Name; }
        }

        /// <summary>
        /// Intentionally empty; see the comment inside.
        /// </summary>
        void ArtOfTest.Common.IAutomationHost.EnsureStateIsCurrent()
        {
            // We don't track state of this host so we don't need to do anything.
        }

        ArtOfTest.Common.ITargetElement ArtOfTest.Common.IAutomationHost.GetHostRoot()
        {
            return this.window.Element;
        }

        /// <summary>
        /// A desktop window exposes no nested hosts, so searches never descend into child hosts.
        /// </summary>
        ArtOfTest.Common.IAutomationHost[] ArtOfTest.Common.IAutomationHost.GetChildHosts()
        {
            return new ArtOfTest.Common.IAutomationHost[] { };
        }

        void ArtOfTest.Common.IAutomationHost.UpdateInterHostLinks()
        {
        }

        Bitmap ArtOfTest.Common.IAutomationHost.Capture()
        {
            return this.Capture();
        }

        void ArtOfTest.Common.IAutomationHost.ValidateMouseLocation(Point point)
        {
        }

        /// <summary>
        /// Always reports success; a failure inside SetFocus surfaces as an exception rather than a
        /// false result.
        /// </summary>
        bool ArtOfTest.Common.IAutomationHost.SetWindowFocus()
        {
            this.window.Element.SetFocus();

            return true;
        }

        Rectangle ArtOfTest.Common.IAutomationHost.GetWindowRectangle()
        {
            return this.window.Element.GetScreenRectangle();
        }
        #endregion

        #region ISupportSearchHost Members

        /// <summary>
        /// Runs the search on the window monitoring dispatcher. If the application, its manager or
        /// the dispatcher is null the result is null without searching, and any search exception is
        /// also turned into null, so a caller cannot tell "not found" from "failed".
        /// </summary>
        ArtOfTest.Common.ITargetElement ArtOfTest.Common.ISupportSearchHost.LocateInHost(string[] expression)
        {
            DesktopFindExpression dFE = new DesktopFindExpression(expression);
            return application?.Manager?.EnsureWindowMonitoringDispatcher()?.Invoke(new Func<DesktopFindExpression, DesktopElement>(expr1 =>
            {
                try
                {
                    // The numeric arguments are passed through to the search as they stand: 50, 3
                    // and 250.
                    return this.Find.ByExpression(expr1, 50, 3, 250);
                }
                catch
                {
                    return null;
                }

            }), dFE) as DesktopElement;
        }

        /// <summary>
        /// Same dispatching as LocateInHost, but a failed search yields an empty array. A missing
        /// application, manager or dispatcher still gives null rather than an empty list.
        /// </summary>
        System.Collections.Generic.IList<ArtOfTest.Common.ITargetElement> ArtOfTest.Common.ISupportSearchHost.LocateAllInHost(string[] expression)
        {
            DesktopFindExpression dFE = new DesktopFindExpression(expression);
            return application?.Manager?.EnsureWindowMonitoringDispatcher()?.Invoke(new Func<DesktopFindExpression, DesktopElement[]>(expr1 =>
            {
                try
                {
                    return this.Find.AllByExpression(expr1, 50, 3, 250);
                }
                catch
                {
                    return new DesktopElement[0];
                }

            }), dFE) as DesktopElement[];
        }

        #endregion

        #region IAnnotationHost Members

        Annotator IAnnotationHost.Annotator
        {
            get { return this.annotator; }
        }

        ArtOfTest.WebAii.Core.Manager IAnnotationHost.Manager
        {
            get { return this.application.Manager; }
        }

        ArtOfTest.Common.Win32.Window IAnnotationHost.Window
        {
            get { return this.nativeWindow; }
        }

        /// <summary>
        /// The content area is the same native window as the frame, so annotations are positioned
        /// against the whole window.
        /// </summary>
        ArtOfTest.Common.Win32.Window IAnnotationHost.ContentWindow
        {
            get { return this.nativeWindow; }
        }

        bool IAnnotationHost.ShouldDisplayAnnotation
        {
            // Annotations are always shown for desktop windows.
            get { return true; }
        }

        /// <summary>
        /// Areas are used unchanged; no offset is needed because the window and content window are
        /// the same.
        /// </summary>
        System.Drawing.Rectangle IAnnotationHost.FixAnnotationArea(System.Drawing.Rectangle area)
        {
            return area;
        }
        #endregion
    }
}
