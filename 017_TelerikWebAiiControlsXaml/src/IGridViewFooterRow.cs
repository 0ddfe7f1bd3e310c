/*
 * Footer row contract extending IContentControl; FooterCells gives its cells as
 * IGridViewFooterCell items.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml.GridView;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IGridViewFooterRow : IContentControl
    {
        IList<IGridViewFooterCell> FooterCells { get; }
    }
}
