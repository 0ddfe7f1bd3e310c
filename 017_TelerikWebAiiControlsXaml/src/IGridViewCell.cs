/*
 * Contract for a grid cell with its index and settable current, edit-mode, editable and
 * content-valid flags.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IGridViewCell : IControl, ITargetElement
    {
        int Index { get; }

        bool IsCurrent { get; set; }

        bool IsInEditMode { get; set; }

        bool IsEditable { get; set; }

        bool IsContentValid { get; set; }
    }
}
