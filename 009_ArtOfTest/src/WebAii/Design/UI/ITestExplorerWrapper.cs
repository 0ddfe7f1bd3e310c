/*
 * Wraps a test explorer view with its context and storyboard buttons.
 */
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    
    public interface ITestExplorerWrapper
    {
        ITestExplorerView Explorer { get; }

        RadButton ShowContext { get; }
        RadButton ShowStoryboard { get; }
    }
}
