using System.Windows;

namespace ArtOfTest.Common.Surface
{
    /// <summary>
    /// Small handle element that opens the highlight menu.
    /// </summary>
    internal interface INub
    {
        FrameworkElement Nub { get; }

        void RemoveNub();

        /// <summary>
        /// Gets/Sets whether the menu is currently being displayed.
        /// </summary>
        bool IsMenuShowing { get; set; }
    }
}
