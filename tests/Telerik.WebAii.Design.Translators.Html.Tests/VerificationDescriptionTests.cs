using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Html.SocialShare;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A control verification describes itself by its step type: a verification and a wait name
    /// the comparison and the expected value (a wait in parentheses), an extraction only the value
    /// it stores into its variable.
    /// </summary>
    public class VerificationDescriptionTests
    {
        [Theory]
        [InlineData(AutomationDescriptorType.Verification, "RadSocialShare(''): RadSocialShare Main Buttons count 'Equals' '3'.")]
        [InlineData(AutomationDescriptorType.Wait, "RadSocialShare('') (Wait for): RadSocialShare Main Buttons count 'Equals' '3'.")]
        [InlineData(AutomationDescriptorType.Extraction, "RadSocialShare('')Extract RadSocialShare Main Buttons count. into DataBindVariable $(buttons)")]
        public void The_description_follows_the_step_type(AutomationDescriptorType stepType, string description)
        {
            var verification = new SocialShareMainButtonsCountDescriptor
            {
                SocialShareMainButtonsCount = 3,
                CompareType = NumberCompareType.Equals,
                StepType = stepType,
                DataBindVariableName = "buttons",
            };

            Assert.Equal(description, verification.FriendlyDescription);
        }
    }
}
