using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface representing a GroupHeader.
    /// </summary>
    public interface IRadPivotFieldListGroupHeader : ArtOfTest.WebAii.Controls.Xaml.IContentControl
    {
        #region Properties
        /// <summary>
        /// Gets the header's text value.
        /// </summary>
        string Value { get; }
        #endregion

        #region Methods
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
        #endregion
    }
}
