/*
 * Extends IRadTabControl with the area's panes, whether its popup is open, and its header title.
 */
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IAutoHideArea : IRadTabControl
    {
        IList<IRadPane> Panes { get; }

        bool IsPopupOpen { get; }

        string HeaderTitle { get; }
    }
}
