/*
 * Describes a window for UI tests. It reports a read-only title, state flags, position values and
 * close/move permissions. Actions close it, change its window state, move it by an offset and
 * resize it from any edge or corner.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports


	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Controls;
	using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Controls.HtmlControls;

	#endregion // Imports

	public interface IRadWindow : IContentControl
	{
        string Title { get; }
        bool IsActiveWindow { get; }
        bool IsOpen { get; }
        bool IsModal { get; }
        bool IsMinimized { get; }
        bool IsMaximized { get; }
        double Top { get; }
        double TopOffset { get; }
        double LeftOffset { get; }
        double Left { get; }
        bool RestoreMinimizedLocation { get; }
        bool CanClose { get; }
        bool CanMove { get; }

        void Close();
        void Maximize();
        void Minimize();
        void Restore();
        /// <summary>
        /// Offsets are ints, while the Top, Left and offset properties are doubles.
        /// </summary>
        void MoveBy(int offsetByX, int offsetByY);
        /// <summary>
        /// Resize takes an OffsetReference as its starting point. The eight named Resize methods
        /// each fix one edge or corner and take only the offsets along which that edge or corner
        /// moves.
        /// </summary>
        void Resize(OffsetReference startPoint, int offsetByX, int offsetByY);
        void ResizeUp(int offsetByY);
        void ResizeDown(int offsetByY);
        void ResizeLeft(int offsetByX);
        void ResizeRight(int offsetByX);
        void ResizeUpLeft(int offsetByX, int offsetByY);
        void ResizeUpRight(int offsetByX, int offsetByY);
        void ResizeDownLeft(int offsetByX, int offsetByY);
        void ResizeDownRight(int offsetByX, int offsetByY);    
    }
}
