/*
 * Declares one method through which a test list view takes a new Settings object.
 */
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.UI.TestLists
{
    public interface ITestListView
    {
        void UpdateTestListSettings(Settings settings);
    }
}
