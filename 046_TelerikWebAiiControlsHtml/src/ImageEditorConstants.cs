/*
 * Holds the image editor key and class name, and enums for flips, rendering modes, rotations and
 * tools.
 */
namespace Telerik.WebAii.Controls.Html
{
    public static class ImageEditorConstants
    {
        public const string CssRadImageEditor = "RadImageEditor";
        public const string ImageEditorKey = "RadImageEditor";
    }

    public enum ImageEditorFlip
    {
        /// <summary>
        /// None is 0 in both ImageEditorFlip and ImageEditorRotation.
        /// </summary>
        None,
        Vertically,
        Horizontally,
        Both
    }

    public enum ImageEditorMode
    {
        Automatic,
        Canvas,
        Image
    }

    public enum ImageEditorRotation
    {
        None,
        /// <summary>
        /// Rotate90 is 1, Rotate180 is 2 and Rotate270 is 3, so a value times 90 gives the angle in
        /// its name; for example, 3 × 90 = 270.
        /// </summary>
        Rotate90,
        Rotate180,
        Rotate270,
    }

    public enum ImageEditorTool
    {
        /// <summary>
        /// Twenty-four tools, numbered 0 to 23 in declaration order.
        /// </summary>
        AddText,
        Crop,
        Flip,
        FlipHorizontal,
        FlipVertical,
        Opacity,
        Print,
        Redo,
        Reset,
        Resize,
        Rotate,
        RotateLeft,
        RotateRight,
        Save,
        Undo,
        Zoom,
        ZoomIn,
        ZoomOut,
        InsertImage,
        Pencil,
        DrawCircle,
        DrawRectangle,
        Line,
        Export
    }
}
