/*
 * The test explorer's visual surface: a tree list, an element image preview, a results panel and
 * its controller, with calls that show or hide guidance and previews; ResultsVisible can only be
 * set.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    
    public interface ITestExplorerView
    {
        RadTreeListView RadTreeListView { get; }

        Image ElementImagePreview { get; }

        Border ResultsPanel { get; }

        ITestExplorerController Controller { get; }

        bool ResultsVisible { set; }

        void ShowHowToPanel();
        void HideHowToPanel();

        void UpdateHierarchyColumnIndex();
        void UpdadateGuidanceCurrentFlow();

        void HideImagePreview();
    }
}
