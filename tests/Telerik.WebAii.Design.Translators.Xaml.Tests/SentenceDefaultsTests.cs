using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.AutoCompleteBox;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Xaml.Tests
{
    /// <summary>
    /// A verification sentence opened on a live step with no property chosen yet takes the verification's default
    /// description, and the description picks the property the step checks. Offline: the step's element is not
    /// connected, so only the choice of property is shown, not its value.
    /// </summary>
    public class SentenceDefaultsTests
    {
        [Fact]
        public void The_auto_complete_box_count_sentence_checks_the_item_count_by_default()
        {
            var step = new AutoCompleteBoxIntegerPropertyVerification(new FrameworkElement(), 3, null, null);
            Sentence sentence = Sentence.CreateNew(step, true, false);

            step.OnSentenceLoad(sentence);

            Assert.Equal("ItemsCount", step.PropertyName);
        }
    }
}
