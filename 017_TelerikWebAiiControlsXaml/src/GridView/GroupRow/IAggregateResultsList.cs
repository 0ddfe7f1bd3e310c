/*
 * Models a group row's aggregate results element, which exposes its aggregate result cells as a
 * getter-only list.
 */
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.GridView.GroupRow
{
    public interface IAggregateResultsList : IControl, IFrameworkElement, ITargetElement
    {
        IList<IGridViewAggregateResultCell> AggregateResultCells { get; }
    }
}
