namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Identifies a socal networking service
    /// </summary>
    public enum SocialShareButton
    {
        /// <summary>
        /// Facebook
        /// </summary>
        ShareOnFacebook,

        /// <summary>
        /// Twitter
        /// </summary>
        ShareOnTwitter,

        /// <summary>
        /// Blogger
        /// </summary>
        Blogger,

        /// <summary>
        /// Del.icio.us
        /// </summary>
        Delicious,

        /// <summary>
        /// Digg
        /// </summary>
        Digg,

        /// <summary>
        /// Google Bookmarks
        /// </summary>
        GoogleBookmarks,

        /// <summary>
        /// LinkedIn
        /// </summary>
        LinkedIn,

        /// <summary>
        /// MySpace
        /// </summary>
        MySpace,

        /// <summary>
        /// Reddit
        /// </summary>
        Reddit,

        /// <summary>
        /// StumbleUpon
        /// </summary>
        StumbleUpon,

        /// <summary>
        /// Tumblr
        /// </summary>
        Tumblr,

        /// <summary>
        /// Email
        /// </summary>
        MailTo,

        /// <summary>
        /// Facebook Like
        /// </summary>
        FacebookLike,

        /// <summary>
        /// Facebook Send
        /// </summary>
        FacebookSend,

        /// <summary>
        /// Facebook Share
        /// </summary>
        FacebookShare,

        /// <summary>
        /// Facebook Recommend
        /// </summary>
        FacebookRecommend,

        /// <summary>
        /// Twitter
        /// </summary>
        Twitter,

        /// <summary>
        /// Google Plus
        /// </summary>
        GooglePlusOne,

        /// <summary>
        /// Compact (Facebook is desired by default)
        /// </summary>
        CompactButton,        

        /// <summary>
        /// Email
        /// </summary>
        SendEmail,

        /// <summary>
        /// Share on other social networks
        /// </summary>
        Unknown,

        /// <summary>
        /// Share on Yammer Social Network
        /// </summary>
        ShareOnYammer,

        /// <summary>
        /// Share on Pinterest
        /// </summary>
        ShareOnPinterest,

        /// <summary>
        /// Pinterest
        /// </summary>
        Pinterest
    }
}
