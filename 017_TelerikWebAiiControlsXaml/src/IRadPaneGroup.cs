using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadPaneGroup.
    /// </summary>
    public interface IRadPaneGroup : IRadTabControl, ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Gets a collection of all panes in the group.
        /// </summary>
        IList<IRadPane> Panes { get; }

        /// <summary>
        /// Gets a collection of all document panes in the group.
        /// </summary>
        IList<IRadDocumentPane> DocumentPanes { get; }

        /// <summary>
        /// Gets the title of the group's header.
        /// </summary>
        string HeaderTitle { get; }
    }
}
