using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.TestTemplates;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadDocking.
    /// </summary>
    public interface IRadDocking : ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Gets a collection of all SplitContainer instances within the current RadDocking control instance.
        /// </summary>
        IList<IRadSplitContainer> SplitContainers { get; }

        /// <summary>
        /// Gets a collection of all ToolWindow elements within the current RadDocking instance.
        /// </summary>
        IList<IToolWindow> VisibleWindows { get; }

        /// <summary>
        /// Gets a collection of all visible compass buttons.
        /// </summary>
        IList<FrameworkElement> CompassButtons { get; }
    }
}
