/*
 * Adds drag-and-drop moving of project items to a RadTreeListView through the attached IsEnabled
 * property. Setting the property finds or creates one behavior per tree list view in a static
 * dictionary, then adds or removes its DragDropManager handlers. A drag starts from the filtered
 * selection and puts it in a payload together with a shared ProjectDropIndicationDetails object.
 * OnDragOver resolves the row under the pointer to a target item, writes it into that shared
 * object and highlights the row. OnDrop reads the same object, clears the highlight and moves the
 * items through ProjectExplorerController while IsMoving is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeListView;
using Telerik.Windows.Controls.GridView;

using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;
using Telerik.Windows;
using Telerik.Windows.Controls;
using ArtOfTest.Common;
using Telerik.Windows.Controls.DragDrop;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The ProjectTreeListViewDragDropBehavior class handles the drag & drop events in the project RadTreeListView control.
    /// </summary>
    public class ProjectTreeListViewDragDropBehavior
    {
        /// <summary>
        /// The tree list view whose drag events this instance handles; both GetAttachedBehavior and
        /// SetIsEnabled assign it.
        /// </summary>
        Telerik.Windows.Controls.RadTreeListView _associatedObject;

        //used to hold references to behaviors created
        static readonly Dictionary<RadTreeListView, ProjectTreeListViewDragDropBehavior>
            _instances = new Dictionary<RadTreeListView, ProjectTreeListViewDragDropBehavior>();

        /// <summary>
        /// The subscribe and unsubscribe helpers pass whatever value this holds at the moment they
        /// run.
        /// </summary>
        public RadTreeListView AssociatedObject
        {
            get { return this._associatedObject; }
            set { this._associatedObject = value; }
        }

        #region IsMoving

        /// <summary>
        /// Identifies the IsMoving dependency property.
        /// </summary>
        public static readonly DependencyProperty IsMovingProperty =
            DependencyProperty.RegisterAttached("IsMoving", typeof(bool), typeof(ProjectTreeListViewDragDropBehavior), new PropertyMetadata(OnIsMovingPropertyChanged));

        /// <summary>
        /// Does nothing on change; the value is only stored so that it can be read while OnDrop
        /// moves items.
        /// </summary>
        private static void OnIsMovingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Gets the IsMoving.
        /// </summary>
        /// <param name="d"><see cref="DependencyObject"/> from which the property value is read.</param>
        /// <returns>
        /// The IsMoving.
        /// </returns>
        public static bool GetIsMoving(DependencyObject d)
        {
            // No default value is registered for the bool, so this returns false until the value
            // is set.
            return (bool)d.GetValue(IsMovingProperty);
        }

        /// <summary>
        /// Sets the IsMoving.
        /// </summary>
        /// <param name="d"><see cref="DependencyObject"/> on which to set the property value.</param>
        /// <param name="value">The property value to set.</param>
        public static void SetIsMoving(DependencyObject d, bool value)
        {
            // OnDrop sets this to true on the tree list view before a move and back to false in a
            // finally block.
            d.SetValue(IsMovingProperty, value);
        }

        #endregion

        #region IsEnabled

        public static bool GetIsEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsEnabledProperty);
        }

        /// <summary>
        /// Order matters here: find or create the behavior, bind it to the object, add or remove
        /// its handlers, and only then store the value.
        /// </summary>
        public static void SetIsEnabled(DependencyObject obj, bool value)
        {
            var behavior = GetAttachedBehavior(obj as RadTreeListView);
            behavior.AssociatedObject = obj as RadTreeListView;
            if (value)
                behavior.Initialize();
            else
                behavior.CleanUp();

            // When the value changes, storing it raises OnIsEnabledPropertyChanged, which calls
            // this method again with the same value. That second SetValue raises no further
            // change, so the handlers are set up at most twice and never added twice.
            obj.SetValue(IsEnabledProperty, value);
        }

        /// <summary>
        /// Identifies the IsEnabled dependency property.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(ProjectTreeListViewDragDropBehavior), new PropertyMetadata(OnIsEnabledPropertyChanged));

        /// <summary>
        /// OnIsEnabledPropertyChanged. Called when IsEnabled is changed on "d."
        /// </summary>
        /// <param name="dependencyObject"><see cref="DependencyObject"/> on which the property has changed value. </param>
        /// <param name="e">
        /// <see cref="DependencyPropertyChangedEventArgs"/>
        /// Event data that is issued by any event that tracks changes to the effective value of this property.
        /// </param>
        public static void OnIsEnabledPropertyChanged(DependencyObject dependencyObject,
          DependencyPropertyChangedEventArgs e)
        {
            // Sends every change into SetIsEnabled, including changes made with SetValue directly
            // rather than through the wrapper.
            SetIsEnabled(dependencyObject, (bool)e.NewValue);
        }

        #endregion

        /// <summary>
        /// Creates the behavior the first time a view is seen and returns the same instance on
        /// later calls. The static dictionary keeps a reference to the view until
        /// RemoveAttachedBehavior is called.
        /// </summary>
        private static ProjectTreeListViewDragDropBehavior GetAttachedBehavior(RadTreeListView gridview)
        {
            if (!_instances.ContainsKey(gridview))
            {
                _instances[gridview] = new ProjectTreeListViewDragDropBehavior();
                _instances[gridview].AssociatedObject = gridview;
            }

            return _instances[gridview];
        }

        /// <summary>
        /// Removes only the dictionary entry and does not call CleanUp, so the drag handlers stay
        /// attached unless IsEnabled was set to false first.
        /// </summary>
        public static void RemoveAttachedBehavior(RadTreeListView gridview)
        {
            if (_instances.ContainsKey(gridview))
            {
                _instances.Remove(gridview);
            }
        }

        /// <summary>
        /// Called when the behavior is enabled.
        /// </summary>
        protected virtual void Initialize()
        {
            // if the AssociatedObject has been initialized previously
            this.UnsubscribeFromDragDropEvents();
            // Removing the handlers first means that enabling the behavior twice still leaves
            // exactly one registration of each handler.
            this.SubscribeToDragDropEvents();
        }

        /// <summary>
        /// Called when the behavior is disabled.
        /// </summary>
        protected virtual void CleanUp()
        {
            this.UnsubscribeFromDragDropEvents();
        }

        private void SubscribeToDragDropEvents()
        {
            // Registers five handlers: drag initialize, give feedback, drop, drag over and drag
            // leave.
            DragDropManager.AddDragInitializeHandler(AssociatedObject, this.OnDragInitialize);
            DragDropManager.AddGiveFeedbackHandler(AssociatedObject, this.OnGiveFeedback);
            DragDropManager.AddDropHandler(AssociatedObject, this.OnDrop);
            DragDropManager.AddDragOverHandler(AssociatedObject, this.OnDragOver);
            DragDropManager.AddDragLeaveHandler(AssociatedObject, this.OnDragLeave);
        }

        private void UnsubscribeFromDragDropEvents()
        {
            DragDropManager.RemoveDragInitializeHandler(AssociatedObject, this.OnDragInitialize);
            DragDropManager.RemoveGiveFeedbackHandler(AssociatedObject, this.OnGiveFeedback);
            DragDropManager.RemoveDropHandler(AssociatedObject, this.OnDrop);
            DragDropManager.RemoveDragOverHandler(AssociatedObject, this.OnDragOver);
            DragDropManager.RemoveDragLeaveHandler(AssociatedObject, this.OnDragLeave);
        }

        private void OnDragInitialize(object sender, DragInitializeEventArgs e)
        {
            // cancel the drag if we are in EditMode
            if (AssociatedObject.RowInEditMode != null)
            {
                // A drag is refused while any row is being edited.
                e.Cancel = true;
                return;
            }

            var dropData = new ProjectDropIndicationDetails();
            var dragData = ProjectExplorerController.FilterItems(AssociatedObject.SelectedItems.Cast<ProjectViewItemModelBase>().ToList());

            bool selectedItemIsCodeBehind = dragData.Any(i => i.ItemKind == ProjectViewItemKind.CodeBehind && i.Parent.ItemKind == ProjectViewItemKind.LightTest);

            // The drag is cancelled if the filtered items include the view's first item, or a
            // code-behind item whose parent is a light test.
            if (dragData.Contains(AssociatedObject.Items[0]) || selectedItemIsCodeBehind)
            {
                e.Cancel = true;
                return;
            }

            // The details object sits in the payload; OnDragOver writes the current target into
            // it, and OnDrop reads that target back.
            dropData.CurrentDraggedItems = dragData;
            var payload = DragDropPayloadManager.GeneratePayload(null);
            payload.SetData("DraggedData", dragData);
            payload.SetData("DropDetails", dropData);

            // Add the ids of all tests in the filtered payload.
            IEnumerable<Guid> tests = dragData.OfType<ProjectViewLightTestItemModel>()
                .Select<ProjectViewLightTestItemModel, Guid>(t => t.Id);

            // Only light test items add their Id. Select is deferred, so the ids are read when a
            // consumer enumerates the sequence.
            payload.SetData("ProjectExplorerTests", tests);

            e.Data = payload;

            // The drag cue shows the dragged list through the tree list view's
            // DragCueItemTemplate.
            e.DragVisual = new DragVisual()
            {
                Content = dragData,
                ContentTemplate = AssociatedObject.DragCueItemTemplate,
                Background = new SolidColorBrush(Color.FromArgb(255, 252, 243, 207)),
                BorderBrush = new SolidColorBrush(Color.FromArgb(255, 245, 188, 104)),
                Padding = new Thickness(0, 2, 8, 2),
            };

            // set the drag visual below the mouse pointer
            e.DragVisualOffset = new Point(e.RelativeStartPoint.X, e.RelativeStartPoint.Y - 20);
            // OnDragOver narrows this by setting None over rows that are not valid targets.
            e.AllowedEffects = DragDropEffects.All;
        }

        private void OnGiveFeedback(object sender, System.Windows.GiveFeedbackEventArgs e)
        {
            // Always shows the arrow cursor, whatever the current effect. Marking the event
            // handled stops the default drag cursors from replacing it.
            e.SetCursor(Cursors.Arrow);
            e.Handled = true;
        }

        private void OnDrop(object sender, System.Windows.DragEventArgs e)
        {
            var dragData = DragDropPayloadManager.GetDataFromObject(e.Data, "DraggedData");
            var dropDetails = DragDropPayloadManager.GetDataFromObject(e.Data, "DropDetails") as ProjectDropIndicationDetails;

            // A payload that lacks either key, such as data from another drag source, is marked
            // handled and nothing is moved.
            if (dropDetails == null || dragData == null)
            {
                e.Handled = true;
                return;
            }

            if (e.Effects != System.Windows.DragDropEffects.None)
            {
                IList<ProjectViewItemModelBase> draggedItems = dropDetails.CurrentDraggedItems as IList<ProjectViewItemModelBase>;

                ProjectViewFolderItemModel droppedItem = dropDetails.CurrentDraggedOverItem as ProjectViewFolderItemModel;

                // Only a folder can receive items. OnDragOver already maps tests and code-behind
                // items to their folder, but any other non-folder target ends the drop here.
                if (droppedItem == null)
                {
                    e.Handled = true;
                    return;
                }

                var cursorElement = e.OriginalSource as FrameworkElement;

                // Walks up from the row under the pointer, clearing the drag-over highlight up to
                // and including the nearest folder row. That is the row OnDragOver highlighted
                // after stepping up to the folder.
                for (var parent = cursorElement.ParentOfType<TreeListViewRow>(); parent != null; parent = parent.ParentRow)
                {
                    MouseOverDragAndDropBehavior.SetIsDragOver(parent, false);
                    if (parent.DataContext is ProjectViewFolderItemModel)
                        break;
                }

                try
                {
                    // IsMoving is reset in finally, so it returns to false even when MoveItems
                    // throws. The exception is reported and not rethrown.
                    SetIsMoving(AssociatedObject, true);

                    ProjectExplorerController.MoveItems(draggedItems, droppedItem);
                }
                catch (Exception ex)
                {
                    TraceInfo.TestStudio.ReportException(ex);
                }
                finally
                {
                    SetIsMoving(AssociatedObject, false);
                }
            }

            // The drop is marked handled on every path, including the None-effect path where
            // nothing moves.
            e.Handled = true;
        }

        private void OnDragOver(object sender, System.Windows.DragEventArgs e)
        {
            IList<ProjectViewItemModelBase> dragData = DragDropPayloadManager.GetDataFromObject(e.Data, "DraggedData") as IList<ProjectViewItemModelBase>;

            var rowElement = (e.OriginalSource as System.Windows.FrameworkElement).ParentOfType<TreeListViewRow>();

            // Outside a row, or with no dragged list in the payload, the effect is None and the
            // event is left unhandled so other handlers can still see it.
            if (rowElement == null || dragData == null)
            {
                e.Effects = System.Windows.DragDropEffects.None;
                e.Handled = false;
                return;
            }

            ProjectViewItemModelBase droppedItem = rowElement.DataContext as ProjectViewItemModelBase;
            // Example: dragging over code-behind C of light test T, which sits in folder F. C's
            // parent is T, so the target becomes T's parent F and the row moves up two levels to
            // F's row. For a light test, or any other code-behind, the target moves up one level
            // to its parent.
            if (droppedItem.ItemKind == ProjectViewItemKind.CodeBehind && droppedItem.Parent.ItemKind == ProjectViewItemKind.LightTest)
            {
                droppedItem = droppedItem.Parent.Parent;
                rowElement = rowElement.ParentRow.ParentRow;
            }
            else if (droppedItem.ItemKind == ProjectViewItemKind.LightTest || droppedItem.ItemKind == ProjectViewItemKind.CodeBehind)
            {
                droppedItem = droppedItem.Parent;
                rowElement = rowElement.ParentRow;
            }

            // When ProjectExplorerController.ContainsItems reports true for the target and the
            // dragged items, the drop is refused by setting the effect to None.
            if (ProjectExplorerController.ContainsItems(droppedItem, dragData))
            {
                e.Effects = System.Windows.DragDropEffects.None;
                e.Handled = true;
                return;
            }

            // Stores the resolved target in the shared details for OnDrop to read.
            var dropData = DragDropPayloadManager.GetDataFromObject(e.Data, "DropDetails") as ProjectDropIndicationDetails;
            dropData.CurrentDraggedOverItem = droppedItem;
            // No Inserting or Dropping before the droppedItem
            dropData.CurrentDropPosition = DropPosition.Inside;

            // The row is checked again because a ParentRow step above may have returned null.
            if (rowElement != null)
            {
                MouseOverDragAndDropBehavior.SetIsDragOver(rowElement, true);
            }

            e.Handled = true;
        }

        private void OnDragLeave(object sender, System.Windows.DragEventArgs e)
        {
            var cursorElement = e.OriginalSource as FrameworkElement;

            // Uses the same walk as OnDrop, so leaving the view clears the highlight up to the
            // nearest folder row.
            for (var parent = cursorElement.ParentOfType<TreeListViewRow>(); parent != null; parent = parent.ParentRow)
            {
                MouseOverDragAndDropBehavior.SetIsDragOver(parent, false);
                if (parent.DataContext is ProjectViewFolderItemModel)
                    break;
            }
        }
    }
}
