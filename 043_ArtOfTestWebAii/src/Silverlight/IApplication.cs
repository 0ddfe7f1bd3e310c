using System.Collections.Generic;
using System.Drawing;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using Rectangle = System.Drawing.Rectangle;

namespace ArtOfTest.WebAii.Silverlight {
    /// <summary>
    /// The application object host interface
    /// </summary>
    public interface IApplication : IAutomationHost, ISupportSearchHost, IAnnotationHost {        
        /// <summary>
        /// Current visual tree. PopulateVisualTree returns a fully initialized one.
        /// </summary>
        VisualTree                  VisualTree { get; }

        /// <summary>
        /// Gets the bounds of the application within the desktop (aka screen)
        /// </summary>
        Rectangle                   Bounds { get; }

        /// <summary>
        /// Desktop that hosts this application. Bounds are measured within it.
        /// </summary>
        Desktop                     Desktop { get; }

        /// <summary>
        /// Gets the communication proxy that is used by this application
        /// </summary>
        ICommunicationProxy         ManagedProxy { get; }

        /// <summary>
        /// Gets whether the application is connected or not
        /// </summary>
        bool                        IsConnected { get; }

        /// <summary>
        /// Settable switch. Both the getter and the setter are part of the contract.
        /// </summary>
        bool                        EnableValidateMouseLocation { get; set; }

        /// <summary>
        /// Returns a readable name for the given subtree of the visual tree.
        /// </summary>
        string                      GetSubtreeFriendlyName(VisualTree subtree);

        /// <summary>
        /// This method allows us to fully intialize the visual tree representation.
        /// </summary>
        /// <returns> Returns the visual tree object that has been populated. </returns>
        VisualTree                  PopulateVisualTree();

        /// <summary>
        /// Search for one or more <see cref="FrameworkElement"/> defined by the find criteria provided.
        /// </summary>
        /// <param name="find">Provides the search criteria used for the find operation. 
        /// Note that most properties in the <see cref="VisualFind"/> class are optional,
        /// but it is mandatory to specify one of the search criteria. You specify the
        /// search criteria by setting one of the various search types detailed in <see cref="VisualFind"/> class.
        /// Also note that there are helper constructor to create this object instance.
        /// </param>
        /// <returns>Returns zero or more results. Never returns null. </returns>       
        VisualFind      Find { get; }

        /// <summary>
        /// True when this application acts as a recording host.
        /// </summary>
        bool IsRecordingHost { get; }

        /// <summary>
        /// Popups exposed as separate visual tree hosts in an indexable list.
        /// </summary>
        IList<VisualTreeHost> Popups{ get; }

        /// <summary>
        /// Refresh the visual tree
        /// </summary>
        void            RefreshVisualTrees();        

        /// <summary>
        /// Screen rectangle of the element, in the same desktop space as Bounds.
        /// </summary>
        Rectangle       GetScreenRectangle(FrameworkElement element);

        /// <summary>
        /// Move the control to the specified location (if possible).
        /// This assumes the control is absolutely positioned.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        void            ResizeContainer(int x, int y, int width, int height);
        /// <summary>
        /// scrollType selects how the element is brought into view.
        /// </summary>
        void    ScrollElementVisible(FrameworkElement element, ScrollToVisibleType scrollType);
        void    EnsureElementClickable(FrameworkElement element);

        /// <summary>
        /// Returns the element found at the point x, y.
        /// </summary>
        FrameworkElement    ElementFromPoint(int x, int y);

        /// <summary>
        /// Tooltip text of the given element.
        /// </summary>
        string  GetToolTipText(FrameworkElement element);

        /// <summary>
        /// Bitmap is IDisposable, so the caller should dispose the returned capture.
        /// </summary>
        Bitmap Capture(FrameworkElement element);
    }
}
