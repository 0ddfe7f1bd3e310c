/*
 * Contract for a group header row that can expand, collapse or toggle, with a settable expanded
 * state and level.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IGroupHeaderRow : IControl
    {
        void Expand();

        void Collapse();

        void Toggle();

        bool IsExpanded { get; set; }

        int Level { get; set; }
    }
}
