using System;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// This class provides helping methods for dealing with the RadNotification.
    /// </summary>
    public static class NotificationConstants
    {
        /// <summary>
        /// This is the main CSS class for the RadNotification.
        /// </summary>
        public const string CssRadNotification = "RadNotification";

        /// <summary>
        /// This is the reserved metadata key used to save the notification in the Html.MetaData hashtable.
        /// </summary>
        public const string NotificationKey = "RadNotification";

        /// <summary>
        /// The ID suffix that RadNotification adds to its ID.
        /// </summary>
        public const string IdSuffix = "_popup";
    }

    /// <summary>
    /// Defines the notification visibility
    /// </summary>
    public enum NotificationLoadType
    {
        /// <summary>
        /// Visible on page load
        /// </summary>
        PageLoad,
        /// <summary>
        /// Visible first time
        /// </summary>
        FirstShow,
        /// <summary>
        /// Visible everytime 
        /// </summary>
        EveryShow,
        /// <summary>
        /// Visible at periodic time
        /// </summary>
        TimeInterval
    }

    /// <summary>
    /// Defines the notification animation
    /// </summary>
    [Flags]
    public enum NotificationAnimation
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0x00,
        /// <summary>
        /// Resize
        /// </summary>
        Resize = 0x01,
        /// <summary>
        /// Fade
        /// </summary>
        Fade = 0x02,
        /// <summary>
        /// Slide
        /// </summary>
        Slide = 0x04,
        /// <summary>
        /// FlyInt
        /// </summary>
        FlyIn = 0x08
    }
    
    /// <summary>
    /// Defines the notification position
    /// </summary>
    public enum NotificationPosition
    {
        /// <summary>
        /// Top left
        /// </summary>
        TopLeft = 11,
        /// <summary>
        /// Top center
        /// </summary>
        TopCenter = 12,
        /// <summary>
        /// Top right
        /// </summary>
        TopRight = 13,
        /// <summary>
        /// Middle left
        /// </summary>
        MiddleLeft = 21,
        /// <summary>
        /// Center
        /// </summary>
        Center = 22,
        /// <summary>
        /// Middle right
        /// </summary>
        MiddleRight = 23,
        /// <summary>
        /// Bottom left
        /// </summary>
        BottomLeft = 31,
        /// <summary>
        /// Bottom center
        /// </summary>
        BottomCenter = 32,
        /// <summary>
        /// Bottom right
        /// </summary>
        BottomRight = 33
    }

    /// <summary>
    /// Defines the initial scrolling of notification's content element
    /// </summary>
    public enum NotificationScrolling
    {
        /// <summary>
        /// Accroding to the overflow of the content element
        /// </summary>
        Auto,
        /// <summary>
        /// Without scrolling
        /// </summary>
        None,
        /// <summary>
        /// Horizontal
        /// </summary>
        X,
        /// <summary>
        /// Vertical
        /// </summary>
        Y,
        /// <summary>
        /// Horizontal and vertical
        /// </summary>
        Both,
        /// <summary>
        /// Accroding to the persistance of Notification.Scroling
        /// </summary>
        Default
    }
}
