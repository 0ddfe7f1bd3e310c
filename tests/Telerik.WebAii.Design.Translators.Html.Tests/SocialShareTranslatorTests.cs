using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.SocialShare;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// The social share translator on a page whose control is a div of class RadSocialShare with a
    /// client object that $find answers (the page stands in for the control's client library).
    /// </summary>
    [Collection("Chromium")]
    public class SocialShareTranslatorTests
    {
        internal const string Page =
            "<html><body>" +
            "<div id='other'>not a control</div>" +
            "<div id='RadSocialShare1' class='RadSocialShare RadSocialShare_Default'><ul><li><span class='sshIcon sshShareOnTwitter'></span></li></ul></div>" +
            "<script>" +
            "var clients = { RadSocialShare1: { get_mainButtons: function () { return [['ShareOnTwitter'], ['ShareOnFacebook'], ['LinkedIn']]; } } };" +
            "function $find(id) { return clients[id]; }" +
            "</script>" +
            "</body></html>";

        private readonly ChromiumFixture _chromium;

        public SocialShareTranslatorTests(TranslatorsFixture fixture)
        {
            _chromium = fixture.Chromium;
            _chromium.Browser.NavigateTo(_chromium.AddPage("socialshare.html", Page));
        }

        [Fact]
        public void The_translator_recognises_the_social_share_and_no_other_element()
        {
            IFindExpression locator = new RadSocialShareTranslator().Locators[0];

            Assert.True(_chromium.Browser.Find.ById("RadSocialShare1").Match(locator));
            Assert.False(_chromium.Browser.Find.ById("other").Match(locator));
        }

        [Theory]
        [InlineData(3, true)]
        [InlineData(5, false)]
        public void The_main_buttons_count_verification_compares_the_page_count_with_the_expected_one(int expected, bool passes)
        {
            Element control = _chromium.Browser.Find.ById("RadSocialShare1");
            var verification = new SocialShareMainButtonsCountDescriptor(control, expected) { CompareType = NumberCompareType.Equals };
            var store = new DescriptorValueStore();

            verification.ExtractData(_chromium.Browser, store);
            VerificationResult result = verification.Verify(store);

            Assert.Equal(passes, result.Passed);
        }
    }
}
