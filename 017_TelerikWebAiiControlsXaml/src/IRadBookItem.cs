/*
 * Book item contract extending IContentControl with its index.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IRadBookItem : IContentControl
    {
        int Index { get; }
    }
}
