/*
 * A list box contract whose minimized items come back typed as IMinimizedOutlookBarItem.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IMinimizedOutlookBarArea : IListBox
    {
        IList<IMinimizedOutlookBarItem> MinimizedItemElements { get; }
    }
}
