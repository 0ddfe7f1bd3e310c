using System;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Defines how to animate the content display.
    /// </summary>
    [Flags]
    public enum PeekTemplateAnimation
    {
        /// <summary>
        /// No animation for PeekTemplate
        /// </summary>
        None = 0x00,

        /// <summary>
        /// Resizes the PeekTemplate
        /// </summary>
        Resize = 0x01,

        /// <summary>
        /// Fades in the PeekTemplate.
        /// </summary>
        Fade = 0x02,

        /// <summary>
        /// Slides down the PeekTemplate.
        /// </summary>
        Slide = 0x04
    }
}
