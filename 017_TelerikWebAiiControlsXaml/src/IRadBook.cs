/*
 * Book contract with a settable fold size, all book items, the items on the left and right pages,
 * and a settable keyboard navigation flag.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common;
using System.Collections.Generic;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IRadBook : IControl
    {
        Size FoldSize { get; set; }

        IList<IRadBookItem> BookItemElements { get; }

        IRadBookItem LeftPageItemElement { get; }

        IRadBookItem RightPageItemElement { get; }

        bool IsKeyboardNavigationEnabled { get;
            set; }
    }
}
