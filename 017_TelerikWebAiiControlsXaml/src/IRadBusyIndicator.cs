/*
 * Busy indicator contract reporting whether it is busy and whether it is indeterminate.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IRadBusyIndicator : IControl, ITargetElement
    {
        bool IsIndeterminate { get; }

        bool IsBusy { get; }
    }
}
