namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// The trigger type for showing the PlayListButton
    /// </summary>
    public enum PlayListButtonsTriggerType
    {
        /// <summary>
        /// OnClick event of the PlayList (empty area)
        /// </summary>
        Click,
        /// <summary>
        /// OnMouseOver of the PlayList (empty area)
        /// </summary>
        Hover, 
        /// <summary>
        /// OnMouseDown event of the PlayList (empty area)
        /// </summary>
        MouseDown
    }

    /// <summary>
    /// The position mode of the menu relative to the video player
    /// </summary>
    public enum PlayListPositionMode
    {
        /// <summary>
        /// The list will appear at the bottom of the player.
        /// </summary>
        Horizontal,
        /// <summary>
        /// The list will appear at the external side of the player.
        /// </summary>
        Vertical,
        /// <summary>
        /// The list will appear inside the MediaPlayer.
        /// </summary>
        VerticalInside
    }
}
