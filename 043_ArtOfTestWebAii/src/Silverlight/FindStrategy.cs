using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// This enum specifies that strategy to be used for finding element(s)
    /// </summary>
    public enum FindStrategy
    {
        /// <summary>
        /// Wait for elements till they become visible and return elementproxy/s. Will throw exception
        /// if element is never visible before timing out.
        /// </summary>
        AlwaysWaitForElementsVisible = 0x00, // Default
        /// <summary>
        /// Retuns elementproxy regardless of the visibility of element. Will not throw an exception if element is invisible
        /// </summary>
        WhenNotVisibleReturnElementProxy = 0x01,
        /// <summary>
        /// Returns null if element is not visible. Will not throw exception if element is invisible
        /// </summary>
        WhenNotVisibleReturnNull = 0x02,
        /// <summary>
        /// Throw exception if element is invisible
        /// </summary>
        WhenNotVisibleThrowException = 0x03,
    }
}
