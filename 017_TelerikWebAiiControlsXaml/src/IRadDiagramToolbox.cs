using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadDiagramToolbox control.
    /// </summary>
    public interface IRadDiagramToolbox : ArtOfTest.WebAii.Controls.Xaml.IControl, IFrameworkElement, ITargetElement
    {        
        /// <summary>
        /// Gets the groups in the control.
        /// </summary>
        IList<IRadDiagramToolboxGroup> GroupsInRadDiagramToolbox { get; }

        /// <summary>
        /// Gets a collection of all items in the control which can generate shape while dragging them.
        /// </summary>
        IList<IRadDiagramToolboxItem> ToolboxItems { get; }
    }
}
