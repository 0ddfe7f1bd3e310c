/*
 * Holds the drag-and-drop state for the project view: what is being dragged, the item under the
 * pointer, the drop position and a drop index. The three object and position properties raise
 * PropertyChanged only when their value actually changes.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
  public class ProjectDropIndicationDetails : ViewModelBase
  {
    private object currentDraggedItems;

    private DropPosition currentDropPosition;

    private object currentDraggedOverItem;

    /// <summary>
    /// Gest or sets CurrentDraggedOverItem
    /// </summary>
    public object CurrentDraggedOverItem
    {
      get
      {
        return this.currentDraggedOverItem;
      }
      set
      {
        // Uses reference comparison on object, so setting the same instance again raises no
        // notification.
        if (this.currentDraggedOverItem != value)
        {
          this.currentDraggedOverItem = value;
          this.OnPropertyChanged("CurrentDraggedOverItem");
        }
      }
    }

    /// <summary>
    /// Gets or sets DropIndex
    /// </summary>
    public int DropIndex
    {
      // Unlike the other properties, DropIndex raises no change notification, so bindings never
      // see it update.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets CurrentDropPosition
    /// </summary>
    public DropPosition CurrentDropPosition
    {
      get
      {
        return this.currentDropPosition;
      }
      set
      {
        if (this.currentDropPosition != value)
        {
          this.currentDropPosition = value;
          this.OnPropertyChanged("CurrentDropPosition");
        }
      }
    }

    /// <summary>
    /// Gets or sets CurrentDraggedItems
    /// </summary>
    public object CurrentDraggedItems
    {
      get
      {
        return this.currentDraggedItems;
      }
      set
      {
        if (this.currentDraggedItems != value)
        {
          this.currentDraggedItems = value;
          this.OnPropertyChanged("CurrentDraggedItems");
        }
      }
    }
  }
}
