using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadPivotFieldListHeader.
    /// </summary>
    public interface IRadPivotFieldListHeader : ArtOfTest.WebAii.Controls.Xaml.IContentControl
    {

        /// <summary>
        /// Gets the header's text value.
        /// </summary>
        string Value { get; }
        
        /// <summary>
        /// Toggles the drop-down section between opened and closed.
        /// </summary>
        void Toggle();
            
        /// <summary>
        /// Collapses the drop-down section.
        /// </summary>
        void Collapse();

        /// <summary>
        /// Expands the drop-down section.
        /// </summary>
        void Expand();

    }
}
