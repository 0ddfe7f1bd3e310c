namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Defines the rendering modes of the controls.
    /// </summary>
    public enum RenderMode
    {
        /// <summary>
        /// Numbering starts at 1, so default(RenderMode) is 0 and matches no member.
        /// </summary>
        Classic = 1,
        Lightweight = 2,
        Native = 3,
        Mobile = 4
    }
}
