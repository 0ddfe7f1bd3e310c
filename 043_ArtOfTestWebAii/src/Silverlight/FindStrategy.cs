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
        /// <summary>
        /// Search the visual tree depth first. The finder walks the tree depth first under every strategy;
        /// a miss returns null.
        /// </summary>
        VisualTreeDFS = 0x04,
        /// <summary>
        /// Search the run-time tree of the element (its templated parts included). A miss returns null.
        /// </summary>
        FindInRuntimeTree = 0x05,
        /// <summary>
        /// Search by the elements' Uids. A miss returns null.
        /// </summary>
        Uids = 0x06,
        /// <summary>
        /// Search the live tree, walking it at the time of the search. A miss returns null.
        /// </summary>
        LiveTraversal = 0x07,
        /// <summary>
        /// Search the visual tree. A miss returns null.
        /// </summary>
        Visual = 0x08,
        /// <summary>
        /// Search the visual tree and the open popups. A miss returns null.
        /// </summary>
        VisualTreeAndPopups = 0x09,
        /// <summary>
        /// Search in depth, as the tree is at the time of the search. A miss returns null.
        /// </summary>
        Dynamic = 0x0A,
        /// <summary>
        /// Search the whole current application (its popups included), not only under the element. A miss returns null.
        /// </summary>
        CurrentApplication = 0x0B,
    }
}
