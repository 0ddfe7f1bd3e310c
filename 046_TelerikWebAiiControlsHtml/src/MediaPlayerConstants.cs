namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// This class provides a helping methods for finding MediaPlayer objects on the page.
    /// </summary>
    public static class MediaPlayerConstants
    {
        /// <summary>
        /// This is the main CSS class for MediaPlayer.
        /// </summary>
        public const string CssMediaPlayer = "RadMediaPlayer";

        /// <summary>
        /// This is the reserved metadata key used to save the mediaplayer in the Html.MetaData hashtable.
        /// </summary>
        public const string MediaPlayerKey = "RadMediaPlayer";

        /// <summary>
        /// CSS class of the playlist element that belongs to the media player.
        /// </summary>
        public const string CssMediaPlayerPlaylist = "rmpPlaylist";

        /// <summary>
        /// Client-side script expression that yields the playlist's element id. It is not a literal
        /// id, so it only resolves when evaluated on the page.
        /// </summary>
        public const string PlaylistId = "playlist.get_id()";

        /// <summary>
        /// The css class applied to the play button, when it is in non pressed state.
        /// </summary>
        public const string CssPlayButton = "rmpIcon rmpPlayIcon";

        /// <summary>
        /// The css class applied to the play button,the play button has rounded corners and is bigger, when it is in non pressed state.
        /// </summary>
        public const string CssBigPlayButton = "rmpActionButton rmpBigPlayButton";

        /// <summary>
        /// Key for the big play button, built from the action button class pair. The text is
        /// identical to CssBigPlayButton, so both names find the same element.
        /// </summary>
        public const string CssBigPlayButtonKey = "rmpActionButton rmpBigPlayButton";

        /// <summary>
        /// Key for the regular play button, built from the action button class pair rather than the
        /// icon class pair used by CssPlayButton.
        /// </summary>
        public const string CssPlayButtonKey = "rmpActionButton rmpPlayButton";

        /// <summary>
        /// The css class applied to the volume button, when it is in non pressed state.
        /// </summary>
        public const string CssVolumeButton = "rmpIcon rmpVolumeIcon";

        /// <summary>
        /// Key for the volume button, built from the action button class pair that wraps the volume
        /// icon.
        /// </summary>
        public const string CssVolumeButtonKey = "rmpActionButton rmpVolumeButton";

        /// <summary>
        /// The css class applied to the mute button, when it is in non pressed state.
        /// </summary>
        public const string CssMuteButton = "rmpIcon rmpMuteIcon";

        /// <summary>
        /// Key for the mute button, built from the action button class pair that wraps the mute
        /// icon.
        /// </summary>
        public const string CssMuteButtonKey = " rmpActionButton rmpMuteButton";

        /// <summary>
        /// The css class applied to the pause button, when it is in non pressed state.
        /// </summary>
        public const string CssPauseButton = "rmpIcon rmpPauseIcon";
        /// <summary>
        /// Key for the pause button, built from the action button class pair that wraps the pause
        /// icon.
        /// </summary>
        public const string CssPauseButtonKey = "rmpActionButton rmpPauseButton";

        /// <summary>
        /// The css class applied to the HD button icon, when it is in non pressed state.
        /// </summary>
        public const string CssHDButton = "rmpIcon rmpHDIcon";

        /// <summary>
        /// Key for the HD button, built from the action button class pair that wraps the HD icon.
        /// </summary>
        public const string CssHDButtonKey = "rmpActionButton rmpHDButton";

        /// <summary>
        /// The css class applied to the full screen button, when it is in non pressed state.
        /// </summary>
        public const string CssFSButton = "rmpIcon rmpFullScrIcon";

        /// <summary>
        /// The css class applied to the full screen icon while the player is in full screen, where
        /// it acts as the exit button.
        /// </summary>
        public const string CssFSExitButton = "rmpIcon rmpExtFullScrIcon";


        /// <summary>
        /// Key for the exit full screen button, built from the action button class pair.
        /// </summary>
        public const string CssFSExitButtonKey = "rmpActionButton rmpExtFullScrButton";
        
        /// <summary>
        /// The css class applied to the HD icon while HD is active.
        /// </summary>
        public const string CssExitHDButton = "rmpIcon rmpHDActiveIcon";

        /// <summary>
        /// Key for leaving HD. It holds the icon class pair, the same text as CssExitHDButton.
        /// </summary>
        public const string CssExitHDButtonKey = "rmpIcon rmpHDActiveIcon";

        /// <summary>
        /// The css key for the full screen  button.
        /// </summary>
        public const string FullScreenButtonKey = "rmpActionButton rmpFullScrButton";

        /// <summary>
        /// Key for the playlist toggle button. The value names the open-playlist button, so the
        /// close action goes through the button that shows the open class.
        /// </summary>
        public const string CssPlayListCloseButtonKey = "rmpActionButton rmpOpenPlaylistButton";

        /// <summary>
        /// Icon class for the playlist toggle used by the close action. It mirrors the class in
        /// CssPlayListCloseButtonKey.
        /// </summary>
        public const string CssPlayListCloseButton = "rmpIcon rmpOpenPlaylistIcon";

        /// <summary>
        /// Key for the playlist toggle button used by the open action. The value names the
        /// close-playlist button.
        /// </summary>
        public const string CssPlayListOpenButtonKey = "rmpActionButton rmpClosePlaylistButton";

        /// <summary>
        /// Icon class for the playlist toggle used by the open action.
        /// </summary>
        public const string CssPlayListOpenButton = "rmpIcon rmpClosePlaylistIcon";

        /// <summary>
        /// CSS class of the title element of each playlist item.
        /// </summary>
        public const string CssPlayListItem = "rmpTitle";

        /// <summary>
        /// CSS class of the thumbnail image of each playlist item.
        /// </summary>
        public const string CssPlayListImage = "rmpListItemThumb";

        /// <summary>
        /// Id fragment of the playlist items list, matched as part of the element id.
        /// </summary>
        public const string CssPlayListID = "Playlist_ItemsList";


        /// <summary>
        /// Icon class of the playlist previous button.
        /// </summary>
        public const string CssPlayListPrevButton = "rmpIcon rmpPlaylistPrevIcon";

        /// <summary>
        /// Key for the playlist previous button, built from the action button class pair.
        /// </summary>
        public const string CssPlayListPrevButtonKey = "rmpActionButton rmpPlaylistPrevButton";

        /// <summary>
        /// Icon class of the playlist next button.
        /// </summary>
        public const string CssPlayListNextButton = "rmpIcon rmpPlaylistNextIcon";

        /// <summary>
        /// Key for the playlist next button, built from the action button class pair.
        /// </summary>
        public const string CssPlayListNextButtonKey = "rmpActionButton rmpPlaylistNextButton";


        /// <summary>
        /// CSS class pair of the subtitles action button.
        /// </summary>
        public const string CssSubtitlesButton = "rmpActionButton rmpSubtitlesButton";

        /// <summary>
        /// CSS class pair of the share action button.
        /// </summary>
        public const string CssSocialShareButton = "rmpActionButton rmpShareButton";

        /// <summary>
        /// Icon class pair inside the subtitles button.
        /// </summary>
        public const string CssSubtitlesIcon = "rmpIcon rmpSubtitlesIcon";

        /// <summary>
        /// Icon class pair inside the share button.
        /// </summary>
        public const string CssSocialShareIcon = "rmpIcon rmpShareIcon";

    }
}
