using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Documents.UI.TextBlocks
{
    /// <summary>
    /// A text block that shows the text of a span box: its text or runs, font, colour, direction, size and
    /// place on the layer.
    /// </summary>
    public interface IRadTextBlock
    {
        string Text { get; set; }

        FontFamily FontFamily { get; set; }

        double FontSize { get; set; }

        FontWeight FontWeight { get; set; }

        FontStyle FontStyle { get; set; }

        Color ForegroundColor { get; set; }

        FlowDirection FlowDirection { get; set; }

        double Width { get; set; }

        double Height { get; set; }

        double Left { get; set; }

        double Top { get; set; }

        /// <summary>
        /// The height of the line the block shows, and the line's baseline from its top; NaN when not fixed.
        /// </summary>
        double LineHeight { get; set; }

        double LineBaselineOffset { get; set; }

        /// <summary>
        /// The baseline of the block's text from its top.
        /// </summary>
        double GetBaselineOffset();

        /// <summary>
        /// How far the block moves down so that its text's baseline lies on the line's.
        /// </summary>
        double GetBaselineRenderingDifference(double lineBaselineOffset);

        bool HasInlines();

        FrameworkElement GetUIElement();

        void SetClip(Rect? newClip);

        void SetInlines(IEnumerable<IRadRun> runs);

        void ClearInlines();

        void ReleaseAndClearInlines(ObjectPool pool);
    }

    /// <summary>
    /// A run of text in a text block, with its own font, colour and direction.
    /// </summary>
    public interface IRadRun
    {
        string Text { get; set; }

        FontFamily FontFamily { get; set; }

        double FontSize { get; set; }

        FontWeight FontWeight { get; set; }

        FontStyle FontStyle { get; set; }

        Color ForegroundColor { get; set; }

        FlowDirection FlowDirection { get; set; }
    }
}
