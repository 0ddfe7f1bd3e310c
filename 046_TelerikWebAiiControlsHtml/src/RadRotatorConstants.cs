namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// This class provides a helper methods for finding RadRotator DOM elements on the page.
    /// </summary>
    public static class RotatorConstants
    {
        /// <summary>
        /// This is the reserved metadata key used to save the rotator in the Html.MetaData hashtable.
        /// </summary>
        public const string KeyRotator = "RadRotator";

        /// <summary>
        /// This is the main CSS class for rotator.
        /// </summary>
        public const string CssRotatorDiv = "RadRotator RadRotator_";

        /// <summary>
        /// This is the main CSS class for the rotator buttons.
        /// </summary>
        public const string CssButtons = "rrButton rrButton";
    }

    /// <summary>
    /// Defines how the rotator advances its slides.
    /// </summary>
    public enum RotatorType
    {
        /// <summary>
        /// The slides are bound to be auto scrolling periodically.
        /// </summary>
        AutomaticAdvance,

        /// <summary>
        /// The slides are bound to be auto scrolling periodically.And the scroll
        /// will be paused if the mouse is over the rotator. The two hover buttons
        /// appear at the two sides of the rotator.
        /// </summary>
        ButtonsOver,

        /// <summary>
        /// No automatic rotation. You should click the two buttons to scroll the 
        /// slides. Once rendered, the two buttons appears at the two ends of the 
        /// rotator.
        /// </summary>
        Buttons,

        /// <summary>
        /// The slides will be scrolled from left to right one by one with the end
        /// animation...endless loop
        /// </summary>
        SlideShow,

        /// <summary>
        /// The slides are sliding with the end aniamtion repeatedly the same as
        /// SlideShow. Additionally, user can click the two buttons to scroll the 
        /// slides. Also the two buttons will display when the position of mouse 
        /// is over the rotator and disappear when the mouse leave.
        /// </summary>
        SlideShowButtons,

        /// <summary>
        /// The type must be set when you populate the slides in you code manually.
        /// And you may want to create your own Rotator approach...
        /// </summary>
        FromCode,        
    }

    /// <summary>
    /// This is a scroll direction that marks the slides direction to go.
    /// </summary>
    public enum RotatorScrollDirection
    {
        /// <summary>
        /// Moves the slides to the left.
        /// </summary>
        Left,
        /// <summary>
        /// Moves the slides to the right.
        /// </summary>
        Right,
        /// <summary>
        /// Allows both left and right movement.
        /// </summary>
        Horizontal,
        /// <summary>
        /// Moves the slides upward.
        /// </summary>
        Up,
        /// <summary>
        /// Moves the slides downward.
        /// </summary>
        Down,
        /// <summary>
        /// Allows both upward and downward movement.
        /// </summary>
        Vertical,
    }

    /// <summary>
    /// The trigger type for scroll actions.
    /// </summary>
    public enum RotatorScrollType
    {
        /// <summary>
        /// One scrolling per click event on the one of the two buttons.
        /// </summary>
        Click,

        /// <summary>
        /// Viewport is scrolled continuously while button is hovered..
        /// </summary>
        HoverOver,
    }
}
