using System.Windows;

namespace Telerik.TestStudio.BaseUI.UI
{
    /// <summary>
    /// The main window of the IDE during a tour: it marks the area (in its own coordinates) the tour's step points at.
    /// </summary>
    public interface IGuidanceDraw
    {
        void Draw(Rect area);

        /// <summary>
        /// Takes the tour's mark away when the tour ends.
        /// </summary>
        void HideGuidance();
    }
}
