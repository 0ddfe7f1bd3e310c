namespace ArtOfTest.Common
{
    /// <summary>
    /// The reference location to an offset.
    /// </summary>
    public enum OffsetReference
    {
        /// <summary>
        /// Offset calculated from the top-left corner of the element.
        /// </summary>
        TopLeftCorner,
        
        /// <summary>
        /// Offset calculated from the bottom-left corner of the element.
        /// </summary>
        BottomLeftCorner,

        /// <summary>
        /// Offset calculated from the top-right corner of the element.
        /// </summary>
        TopRightCorner,

        /// <summary>
        /// Offset calculated from the bottom-right corner of the element.
        /// </summary>
        BottomRightCorner,

        /// <summary>
        /// Offset calculated from the top-center corner of the element.
        /// </summary>
        TopCenter,

        /// <summary>
        /// Offset calculated from the right-center corner of the element.
        /// </summary>
        RightCenter,

        /// <summary>
        /// Offset calculated from the left-center corner of the element.
        /// </summary>
        LeftCenter,

        /// <summary>
        /// Offset calculated from the bottom-center corner of the element.
        /// </summary>
        BottomCenter,

        /// <summary>
        /// Offset is absolutely from the center of the element. Positive values goes right, down, and negative goes left or up.
        /// </summary>
        /// <remarks>
        /// This value is not shown in design-time or within the action playback log.
        /// </remarks>
        AbsoluteCenter
    }

    /// <summary>
    /// The unit by which a dimension or offset is measured by.
    /// </summary>
    public enum ActionPointUnitType
    {
        /// <summary>
        /// The value is a direct pixel value.
        /// </summary>
        Pixel,

        /// <summary>
        /// The value should be a percentage (0 - 100) by which to locate the point on the axis.        
        /// </summary>
        Percentage
    }
}
