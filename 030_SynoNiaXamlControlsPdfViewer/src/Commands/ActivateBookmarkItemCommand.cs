/*
 * Activating a bookmark item first tries to navigate the viewer to the item's destination. If no
 * destination can be resolved, it runs the item's action through ActionsManager against the
 * current document presenter. Both lookups take the data from the item's named destination
 * whenever one is present, in place of the item's own values.
 */
using Telerik.Windows.Documents.Fixed.Model.Actions;
using Telerik.Windows.Documents.Fixed.Model.Navigation;
using SynoNia.Xaml.Controls.PdfViewer.Actions;

namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class ActivateBookmarkItemCommand : FixedDocumentViewerCommandBase
    {
        public ActivateBookmarkItemCommand(FixedDocumentViewerBase fixedDocumentViewerBase) : base(fixedDocumentViewerBase)
        {
        }

        public override void Execute(object parameter)
        {
            // A resolved destination wins, and the early return keeps the action from also running
            // for the same item.
            var destination = this.GetDestination(parameter);
            if (destination != null)
            {
                this.Viewer.GoToDestination(destination);

                return;
            }

            // Reached when the parameter is not a BookmarkItem, or when no destination resolved;
            // in the first case the action is also null, so nothing happens.
            var action = this.GetAction(parameter);
            if (action != null)
            {
                ActionsManager.Execute(this.Viewer.CurrentDocumentPresenter, action);
            }
        }

        /// <summary>
        /// A non-null NamedDestination overrides Destination even when its own Destination is null,
        /// which sends Execute on to the action path.
        /// </summary>
        private Destination GetDestination(object parameter)
        {
            var bookmarkItem = parameter as BookmarkItem;
            Destination destination = null;

            if (bookmarkItem != null)
            {
                destination = bookmarkItem.Destination;
                if (bookmarkItem.NamedDestination != null)
                {
                    destination = bookmarkItem.NamedDestination.Destination;
                }
            }

            return destination;
        }

        /// <summary>
        /// Mirrors GetDestination: a non-null NamedDestination replaces the item's Action with the
        /// named destination's GoToAction.
        /// </summary>
        private Action GetAction(object parameter)
        {
            var bookmarkItem = parameter as BookmarkItem;
            Action action = null;

            if (bookmarkItem != null)
            {
                action = bookmarkItem.Action;
                if (bookmarkItem.NamedDestination != null)
                {
                    action = bookmarkItem.NamedDestination.GoToAction;
                }
            }

            return action;
        }
    }
}
