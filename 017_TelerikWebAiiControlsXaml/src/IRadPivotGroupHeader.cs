using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadPivotGrid group header.
    /// </summary>
    public interface IRadPivotGroupHeader : ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Gets the header's text value.
        /// </summary>
        string Value { get; }

        /// <summary>
        /// Collapses the group.
        /// </summary>
        void Collapse();

        /// <summary>
        /// Expands the group.
        /// </summary>
        void Expand();
    }
}
