using System.Windows;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// The host's editor of an element: the find element dialog (FindElementView) over a node of the project's elements.
    /// </summary>
    public partial class Orchestrator
    {
        /// <summary>
        /// Opens the find element dialog on the element, owned by the window given (the element explorer's); shown live,
        /// the dialog connects to the recorder's host of the element so that it finds the element there as it opens.
        /// Nothing is opened for no element.
        /// </summary>
        public void EditElement(ElementNode node, bool showInLive, Window owner)
        {
            if (node == null)
                return;
            var view = new FindElementView();
            view.Load(node, showInLive);
            Telerik.TestStudio.BaseUI.UI.ModalWindow.Show(view, owner, double.NaN, double.NaN, false);
        }
    }
}
