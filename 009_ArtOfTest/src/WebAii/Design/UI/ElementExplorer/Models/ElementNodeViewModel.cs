using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using Telerik.TestStudio.BaseUI.Common;

namespace ArtOfTest.WebAii.Design.UI.ElementExplorer.Models
{
   /// <summary>
   /// A row of the element explorer's tree: the light node of an element or of a collection of elements (a page, a
   /// frame, an application, a window), the rows of its children, and the row's state (expanded, highlighted,
   /// shown with its validation result, related to the active test, the image of its tooltip).
   /// </summary>
   public class ElementNodeViewModel : PropertyChangeNotification
   {
      bool _isExpanded;
      bool _isHighlighted;
      bool _showElementsValidation;
      bool _isRelatedToActiveTest;
      object _toolTipImage;

      public ElementNodeViewModel(LightElementNode node)
         : this(node, null)
      {
      }

      public ElementNodeViewModel(LightElementNode node, ElementNodeViewModel parentNode)
      {
         ElementNode = node;
         ParentNode = parentNode;
         Children = new ObservableList<ElementNodeViewModel>();
         node.Children.CollectionChanged += OnLightChildrenChanged;
      }

      public LightElementNode ElementNode { get; private set; }

      public ElementNodeViewModel ParentNode { get; private set; }

      public ObservableList<ElementNodeViewModel> Children { get; private set; }

      /// <summary>
      /// The name of the node's data; a new name is the element's new friendly name.
      /// </summary>
      public string Name
      {
         get { return ElementNode.Node.Name; }
         set
         {
            if (ElementNode.Node.Name != value)
            {
               ElementNode.Node.Name = value;
               OnPropertyChanged("Name");
            }
         }
      }

      /// <summary>
      /// Only elements are renamed; the pages, frames and applications keep the names their hosts give them.
      /// </summary>
      public bool CanRename
      {
         get { return ElementNode.NodeType == ElementType.Element; }
      }

      public bool IsExpanded
      {
         get { return _isExpanded; }
         set
         {
            if (_isExpanded != value)
            {
               _isExpanded = value;
               OnPropertyChanged("IsExpanded");
            }
         }
      }

      public bool IsHighlighted
      {
         get { return _isHighlighted; }
         set
         {
            if (_isHighlighted != value)
            {
               _isHighlighted = value;
               OnPropertyChanged("IsHighlighted");
            }
         }
      }

      /// <summary>
      /// Whether the row shows the result of the last validation of its element (ElementNode.Node.InError).
      /// </summary>
      public bool ShowElementsValidation
      {
         get { return _showElementsValidation; }
         set
         {
            if (_showElementsValidation != value)
            {
               _showElementsValidation = value;
               OnPropertyChanged("ShowElementsValidation");
            }
         }
      }

      public bool IsRelatedToActiveTest
      {
         get { return _isRelatedToActiveTest; }
         set
         {
            if (_isRelatedToActiveTest != value)
            {
               _isRelatedToActiveTest = value;
               OnPropertyChanged("IsRelatedToActiveTest");
            }
         }
      }

      /// <summary>
      /// The image that the row's tooltip shows (the element's image from a test's image store), null while it is closed.
      /// </summary>
      public object ToolTipImage
      {
         get { return _toolTipImage; }
         set
         {
            if (_toolTipImage != value)
            {
               _toolTipImage = value;
               OnPropertyChanged("ToolTipImage");
            }
         }
      }

      /// <summary>
      /// Builds the rows of the light node's children anew, down the whole subtree, counting each row on the
      /// reporting service.
      /// </summary>
      internal void SyncChildren(IDataProgressReportingService progressReporter)
      {
         Children.Clear();
         foreach (LightElementNode child in ElementNode.Children.ToList())
         {
            Children.Add(CreateChild(child, progressReporter));
         }
      }

      /// <summary>
      /// An element is related to the active test when the test uses its descriptor or one of its shadows; a
      /// collection when one of its rows is, so that filtering by test keeps the way down to the test's elements.
      /// </summary>
      internal void UpdateActiveState(List<ElementDescriptor> activeTestDescriptors)
      {
         bool related = false;
         foreach (ElementNodeViewModel child in Children)
         {
            child.UpdateActiveState(activeTestDescriptors);
            related |= child.IsRelatedToActiveTest;
         }

         var node = ElementNode.Node;
         if (node.AssociatedDescriptor != null &&
            (activeTestDescriptors.Contains(node.AssociatedDescriptor) || node.Shadows.Keys.Any(activeTestDescriptors.Contains)))
         {
            related = true;
         }

         IsRelatedToActiveTest = related;
      }

      ElementNodeViewModel CreateChild(LightElementNode child, IDataProgressReportingService progressReporter)
      {
         var model = new ElementNodeViewModel(child, this);
         if (progressReporter != null)
         {
            progressReporter.ReportProgress();
         }

         model.SyncChildren(progressReporter);
         return model;
      }

      /// <summary>
      /// Keeps the rows in step with the light node's children as elements join and leave it.
      /// </summary>
      void OnLightChildrenChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
         if (e.OldItems != null)
         {
            foreach (LightElementNode removed in e.OldItems)
            {
               var row = Children.FirstOrDefault(c => c.ElementNode == removed);
               if (row != null)
               {
                  Children.Remove(row);
               }
            }
         }

         if (e.NewItems != null)
         {
            int index = e.NewStartingIndex;
            foreach (LightElementNode added in e.NewItems)
            {
               var row = CreateChild(added, null);
               if (index >= 0 && index <= Children.Count)
               {
                  Children.Insert(index++, row);
               }
               else
               {
                  Children.Add(row);
               }
            }
         }

         if (e.Action == NotifyCollectionChangedAction.Reset)
         {
            SyncChildren(null);
         }
      }
   }
}
