/*
 * Defines the string constants for the social share control. There is one CSS class for the root
 * element, one lookup key per share button kind, and one icon CSS class string per button kind.
 * The key constants and the CSS constants form two parallel sets that cover the same button kinds.
 */
namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Static class that contains all SocialShare related constants.
    /// </summary>
    public static class SocialShareConstants
    {
        /// <summary>
        /// This has the same text as SocialShareKey. This constant names the root element's CSS
        /// class, while the other is the lookup key.
        /// </summary>
        public const string CssRadSocialShare = "RadSocialShare";

        /// <summary>
        /// Each button key below is this value followed by a provider suffix, so Facebook gives
        /// RadSocialShareFacebook.
        /// </summary>
        public const string SocialShareKey = "RadSocialShare";
        public const string SocialShareFacebookKey = "RadSocialShareFacebook";
        public const string SocialShareYammerKey = "RadSocialShareYammer";
        public const string SocialShareBloggerKey = "RadSocialShareBlogger";
        public const string SocialShareCompactButtonKey = "RadSocialShareCompactButton";
        public const string SocialShareDeliciousKey = "RadSocialShareDelicious";
        public const string SocialShareDiggKey = "RadSocialShareDigg";
        public const string SocialShareGoogleBookmarksKey = "RadSocialShareGoogleBookmarks";
        public const string SocialShareLinkedInKey = "RadSocialShareLinkedIn";
        public const string SocialShareMailToKey = "RadSocialShareMailTo";
        public const string SocialShareMySpaceKey = "RadSocialShareMySpace";
        public const string SocialShareRedditKey = "RadSocialShareReddit";
        public const string SocialShareSendEmailKey = "RadSocialShareSendEmail";
        public const string SocialShareStumbleUponKey = "RadSocialShareStumbleUpon";
        public const string SocialShareTumblrKey = "RadSocialShareTumblr";
        public const string SocialShareTweeterKey = "RadSocialShareTweeter";
        public const string SocialSharePinterestKey = "RadSocialSharePinterest";

        /// <summary>
        /// Each value holds two space-separated classes: the shared sshIcon and one specific class.
        /// Facebook, Yammer, Pinterest and Tweeter use an sshShareOn prefix, and the rest use ssh
        /// followed by the name.
        /// </summary>
        public const string CssRadSocialShareFacebook = "sshIcon sshShareOnFacebook";
        public const string CssRadSocialShareYammer = "sshIcon sshShareOnYammer";
        public const string CssRadSocialSharePinterest = "sshIcon sshShareOnPinterest";
        /// <summary>
        /// The constant's name says Tweeter, while its class text says Twitter.
        /// </summary>
        public const string CssRadSocialShareTweeter = "sshIcon sshShareOnTwitter";
        public const string CssRadSocialShareBlogger = "sshIcon sshBlogger";
        public const string CssRadSocialShareDelicious = "sshIcon sshDelicious";
        public const string CssRadSocialShareDigg = "sshIcon sshDigg";
        public const string CssRadSocialShareGoogleBookmarks = "sshIcon sshGoogleBookmarks";
        public const string CssRadSocialShareLinkedIn = "sshIcon sshLinkedIn";
        public const string CssRadSocialShareMySpace = "sshIcon sshMySpace";
        public const string CssRadSocialShareReddit = "sshIcon sshReddit";
        public const string CssRadSocialShareStumbleUpon = "sshIcon sshStumbleUpon";
        public const string CssRadSocialShareTumblr = "sshIcon sshTumblr";
        public const string CssRadSocialShareMailTo = "sshIcon sshMailTo";
        public const string CssRadSocialShareSendEmail = "sshIcon sshSendEmail";
        public const string CssRadSocialShareCompactButton = "sshIcon sshCompactButton";
    }
}
