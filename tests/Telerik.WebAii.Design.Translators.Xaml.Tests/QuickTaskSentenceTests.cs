using System.Collections.Generic;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.RibbonBar;
using Telerik.WebAii.Design.Translators.Xaml.TreeListView;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Xaml.Tests
{
    /// <summary>
    /// A quick task's step opened in its sentence: the words the step names its property by are among the property
    /// choices the sentence offers, so they resolve to a property. Offline, as in SentenceDefaultsTests (the recorded
    /// value is given here: reading it needs the running application).
    /// </summary>
    public class QuickTaskSentenceTests
    {
        public static IEnumerable<object[]> Tasks()
        {
            yield return new object[] { new ColumnIsMouseOverQuickTask(), "radcolumn", true };
            yield return new object[] { new WindowTitleTextQuickTask(), "windowtitle", "Report - Editor" };
        }

        [Theory]
        [MemberData(nameof(Tasks))]
        public void A_quick_tasks_step_offers_its_property_words_in_its_sentence(RadControlPropertyQuickTask task, string tag, object recorded)
        {
            task.Initialize(tag, new FrameworkElement(), recorded);
            Sentence sentence = Sentence.CreateNew(task.GetTask(), true, true);

            sentence.PopulateParamValues();
            sentence.PopulateExtendEditInfo();

            Assert.Contains((string)sentence.Params["PropertyDescription"].Value, (IEnumerable<string>)sentence.ExtendedEditParamInfo["PropertyDescription"]);
        }
    }
}
