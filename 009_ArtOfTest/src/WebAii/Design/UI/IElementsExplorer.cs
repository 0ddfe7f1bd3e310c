using ArtOfTest.WebAii.Design.ProjectModel;

using Telerik.Windows.Controls;
using ArtOfTest.Common.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Tree view of the elements recorded in a project.
    /// </summary>
    public interface IElementsExplorer
    {
        RadTreeListView RadTreeListView { get; }
        void SetCurrentNode(ElementViewModel node);
        void SetCurrentPageNode(ElementViewModel node);
        void RemoveNode(ElementNode elementNode);
        void SelectElement(ElementNode elementNode);
        /// <summary>
        /// Updates how the element is tied to the test that is open; isNewElement marks one that
        /// was just added.
        /// </summary>
        void FixElementRelationToActiveTest(ElementNode elementNode, bool isNewElement);
        /// <summary>
        /// Shows the project's elements again; with reload they are read from the project first.
        /// </summary>
        void RefreshElements(bool reload = true);
        /// <summary>
        /// Takes off the marks of the elements that a failed step could not find.
        /// </summary>
        void ResetErrorStyles();
    }
}
