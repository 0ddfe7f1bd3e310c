/*
 * Contract for a highlight item giving its start and end times as strings.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IHighlightItem : IControl, ITargetElement
    {
        string StartTime { get; }

        string EndTime { get; }
    }
}
