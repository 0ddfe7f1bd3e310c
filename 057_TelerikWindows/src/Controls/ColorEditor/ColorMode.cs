namespace Telerik.Windows.Controls.ColorEditor
{
    /// <summary>
    /// The colour model that the colour editor edits in.
    /// </summary>
    public enum ColorMode
    {
        RGB,
        HSL,
        HSV,
        System
    }
}
