namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.AnimationContainer
{
    /// <summary>
    /// The animation types for the Blazor animation container.
    /// </summary>
    public enum AnimationType
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// SlideUp
        /// </summary>
        SlideUp,
        /// <summary>
        /// SlideIn
        /// </summary>
        SlideIn,
        /// <summary>
        /// SlideDown
        /// </summary>
        SlideDown,
        /// <summary>
        /// SlideRight
        /// </summary>
        SlideRight,
        /// <summary>
        /// SlideLeft
        /// </summary>
        SlideLeft,
        /// <summary>
        /// PushUp
        /// </summary>
        PushUp,
        /// <summary>
        /// PushDown 
        /// </summary>
        PushDown,
        /// <summary>
        /// PushLeft
        /// </summary>
        PushLeft,
        /// <summary>
        /// PushRight
        /// </summary>
        PushRight,
        /// <summary>
        /// Fade
        /// </summary>
        Fade,
        /// <summary>
        /// ZoomIn
        /// </summary>
        ZoomIn,
        /// <summary>
        /// ZoomOut
        /// </summary>
        ZoomOut,
        /// <summary>
        /// RevealVertical
        /// </summary>
        RevealVertical
    }
}
