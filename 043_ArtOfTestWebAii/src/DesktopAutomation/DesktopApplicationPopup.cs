/*
 * Wraps one popup element of a desktop application as an automation and annotation host. The
 * constructor makes this object the host of the element and takes the native window from the
 * element's handle. Searches by expression run through the manager's window-monitoring dispatcher.
 * Search failures become null or an empty array. A single random id serves as both UniqueId and
 * StateHashCode, so the reported state hash does not change for the life of the instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.DesktopAutomation.FindExpressions;
using ArtOfTest.WebAii.Win32;

namespace ArtOfTest.WebAii.DesktopAutomation
{
    public class DesktopApplicationPopup : IDesktopAutomationHost
    {
        DesktopApplication application;
        DesktopElement element;
        Window nativeWindow;
        Annotator annotator;
        DateTime creationDate;
        /// <summary>
        /// A new id is made for each instance. DesktopApplication.Refresh reuses wrappers for the
        /// same element, so the id stays stable across refreshes.
        /// </summary>
        string uniqueId = Guid.NewGuid().ToString();

        internal DesktopApplicationPopup(DesktopApplication application, DesktopElement element)
        {
            this.application = application;
            this.element = element;
            this.element.ChangeHost(this);
            // If the element has no native element, this throws. DesktopApplication.Refresh
            // catches that and leaves the popup out.
            this.nativeWindow = new Window(this.element.NativeElement.CurrentNativeWindowHandle);
            this.annotator = new Annotator(this);
            // WaitForPopup uses this timestamp to prefer the newest popup that matches.
            this.creationDate = DateTime.Now;
        }

        public Window NativeWindow
        {
            get
            {
                return nativeWindow;
            }
        }

        public DateTime CreationDate
        {
            get
            {
                return creationDate;
            }
        }

        public DesktopFind Find
        {
            get
            {
                return element.Find;
            }
        }

        public DesktopElement Element
        {
            get
            {
                return element;
            }
        }

        public string ClassName
        {
            get
            {
                return element.ClassName;
            }
        }

        public string ControlTypeName
        {
            get
            {
                return element.ControlTypeName;
            }
        }

        public IntPtr Handle
        {
            get
            {
                return nativeWindow.Handle;
            }
        }

        TechnologyType IAutomationHost.TechnologyType
        {
            get
            {
                return TechnologyType.Desktop;
            }
        }

        string IAutomationHost.UniqueId
        {
            get
            {
                return uniqueId;
            }
        }

        string IAutomationHost.StateHashCode
        {
            get
            {
                return uniqueId;
            }
        }

        string IAutomationHost.FriendlyName
        {
            get
            {
                // Combines the control type name and the class name with a dot between them.
                return this.element.ControlTypeName + "." + this.element.ClassName;
            }
        }

        void IAutomationHost.EnsureStateIsCurrent()
        {
            
        }

        ITargetElement IAutomationHost.GetHostRoot()
        {
            return element;
        }

        IAutomationHost[] IAutomationHost.GetChildHosts()
        {
            return new IAutomationHost[0];
        }

        void IAutomationHost.UpdateInterHostLinks()
        {
            
        }

        /// <summary>
        /// A failed capture returns a 1x1 bitmap instead of throwing.
        /// </summary>
        Bitmap IAutomationHost.Capture()
        {
            try
            {
                return nativeWindow.GetBitmap();
            }
            catch
            {
            }

            return new Bitmap(1, 1);
        }

        void IAutomationHost.ValidateMouseLocation(Point point)
        {
            
        }

        /// <summary>
        /// Reports success without checking whether focus actually moved.
        /// </summary>
        bool IAutomationHost.SetWindowFocus()
        {
            this.element.SetFocus();
            return true;
        }

        Rectangle IAutomationHost.GetWindowRectangle()
        {            
            // Uses the element's screen rectangle, not the rectangle of the native window.
            return element.GetScreenRectangle();
        }

        /// <summary>
        /// The search runs on the manager's monitoring dispatcher. If the application, manager or
        /// dispatcher is null, the result is null. An exception during the search also gives null.
        /// </summary>
        ITargetElement ISupportSearchHost.LocateInHost(string[] expression)
        {
            var findExpression = new DesktopFindExpression(expression);
            var dispatcher = application?.Manager?.EnsureWindowMonitoringDispatcher();

            var searchHost = dispatcher?.Invoke(new Func<DesktopFindExpression, DesktopElement>(expr =>
            {
                try
                {
                    return this.Find.ByExpression(expr, 50, 3, 250);
                }
                catch
                {
                    return null;
                }
            }), findExpression);

            return searchHost as DesktopElement;
        }

        /// <summary>
        /// An exception during the search gives an empty array. A missing application, manager or
        /// dispatcher gives null instead.
        /// </summary>
        IList<ITargetElement> ISupportSearchHost.LocateAllInHost(string[] expression)
        {
            var findExpression = new DesktopFindExpression(expression);
            var dispatcher = application?.Manager?.EnsureWindowMonitoringDispatcher();

            var searchHost = dispatcher?.Invoke(new Func<DesktopFindExpression, DesktopElement[]>(expr =>
            {
                try
                {
                    return this.Find.AllByExpression(expr, 50, 3, 250);
                }
                catch
                {
                    return new DesktopElement[0];
                }
            }), findExpression);

            return searchHost as DesktopElement[];
        }

        Annotator IAnnotationHost.Annotator
        {
            get
            {
                return this.annotator;
            }
        }

        Manager IAnnotationHost.Manager
        {
            get
            {
                return this.application.Manager;
            }
        }

        Window IAnnotationHost.Window
        {
            get
            {
                return this.nativeWindow;
            }
        }

        Window IAnnotationHost.ContentWindow
        {
            get
            {
                return this.nativeWindow;
            }
        }

        bool IAnnotationHost.ShouldDisplayAnnotation
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the area unchanged.
        /// </summary>
        Rectangle IAnnotationHost.FixAnnotationArea(Rectangle area)
        {
            return area;
        }
    }
}
