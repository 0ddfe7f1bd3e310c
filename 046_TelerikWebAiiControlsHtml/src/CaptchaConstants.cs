/*
 * Holds the key and the CSS class name for the captcha control.
 */
namespace Telerik.WebAii.Controls.Html
{
    public static class CaptchaConstants
    {
        public const string CaptchaKey = "RadCaptcha";

        public const string CssRadCaptcha = "RadCaptcha"; //not a class
    }
}
