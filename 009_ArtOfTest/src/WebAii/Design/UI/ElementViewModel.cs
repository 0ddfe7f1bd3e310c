using System.Collections.ObjectModel;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// An element of the project's element tree as an elements explorer shows it: the element, the explorer that
    /// shows it and its parent and children in that tree.
    /// </summary>
    public class ElementViewModel : ViewModelBase
    {
        private readonly ObservableCollection<ElementViewModel> _children = new ObservableCollection<ElementViewModel>();

        public ElementViewModel(ElementNode elementNode, IElementsExplorer explorer, ElementViewModel parent)
        {
            ElementNode = elementNode;
            Explorer = explorer;
            Parent = parent;
        }

        public ElementNode ElementNode { get; private set; }

        public IElementsExplorer Explorer { get; private set; }

        public ElementViewModel Parent { get; private set; }

        public ObservableCollection<ElementViewModel> Children
        {
            get { return _children; }
        }
    }
}
