/*
 * Contract for a column header that exposes its header text.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IColumnHeader : IControl, ITargetElement
    {
        string Header { get; }
    }
}
