/*
 * Contract for a progress presenter that reports its progress as a double.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IProgressPresenter : IControl,ITargetElement
    {
        double Progress { get; }
    }
}
