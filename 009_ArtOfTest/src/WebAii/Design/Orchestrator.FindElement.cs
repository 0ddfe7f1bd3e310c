using System.Windows;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// The host's side of the find element dialog: the element explorer opens it on an element to edit.
    /// </summary>
    public partial class Orchestrator
    {
        /// <summary>
        /// Opens the find element dialog (FindElementView) on an element of the project's elements, over the owner
        /// window; showInLive connects it at once to the running browser or application of the element's kind that
        /// has a recorder attached, else the dialog opens on its connect panel (unless the user hid it). The dialog
        /// saves the edited expression to the element on Save.
        /// </summary>
        public void EditElement(ElementNode node, bool showInLive, Window owner)
        {
            if (node == null)
            {
                return;
            }

            FindElementView view = new FindElementView();
            view.Load(node, showInLive);
            ModalWindow.Show(view, owner, 800, 600, false);
        }
    }
}
