/*
 * Footer cell contract built on IFrameworkElement rather than IControl, exposing its aggregate
 * results list.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml.GridView;
using Telerik.WebAii.Controls.Xaml.GridView.GroupRow;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IGridViewFooterCell : IFrameworkElement, ITargetElement
    {
        IAggregateResultsList AggregateResultList { get; }
    }
}
