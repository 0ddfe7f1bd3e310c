using ArtOfTest.Common.Design.EventArguments;
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.ObjectModel;
using System.Drawing;
using ArtOfTest.WebAii.Design;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.EventArguments;

namespace ArtOfTest.Common.Design.UI.RecordingSurface
{
    /// <summary>
    /// The recording surface is responsible for highlighting elements, as well as capturing events and converting
    /// true OM Elements into proxy elements, and vice versa. 
    /// </summary>
    internal interface IRecordingSurface
    {
        /// <summary>
        /// Gets the element for the given point on the screen (i.e: WPF Element). Used for WPF Recording. 
        /// For Web recording, this method is used to convert from HtmlElemen to ElementProxy.
        /// </summary>
        ITargetElement GetElementFromPoint(Point p);

        /// <summary>
        /// Converts a proxy element into its OM backing-store. 
        /// </summary>
        ITargetElement InitializeProxy(ITargetElement proxy);

        /// <summary>
        /// Gets the application being used to record the surface. 
        /// </summary>
        IAutomationHost RecordingTarget { get; }
    }
}
