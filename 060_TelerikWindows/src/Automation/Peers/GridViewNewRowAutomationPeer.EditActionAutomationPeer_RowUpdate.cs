/*
 * Automation action for a GridViewNewRowAutomationPeer. It commits the pending edit on the grid
 * that owns the peer's row, runs the inherited action, and reports a zero-size bounding rectangle.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Automation.Peers
{
    internal class RowCommitEditAutomationPeer: EditActionAutomationPeer<GridViewNewRowAutomationPeer>
    {
        public RowCommitEditAutomationPeer(GridViewNewRowAutomationPeer ownerCellPeer)
            : base(ownerCellPeer)
        {
        }

        internal override string Name
        {
            get
            {
                // This is the fixed name the action reports; the cancel counterpart reports
                // CancelRowEdit.
                return "CommitRowEdit";
            }
        }

        /// <summary>
        /// Commits the edit on the owning grid before the base action runs.
        /// </summary>
        internal override void Invoke()
        {
            var ownerRow = OwnerEditPeer.OwnerRow;
            var dataControl = ownerRow.GridViewDataControl;

            dataControl.CommitEdit();

            base.Invoke();
        }

        protected override Rect GetBoundingRectangleCore()
        {
            // Zero width and height at the origin: the action has no on-screen area of its own.
            return new Rect(0, 0, 0, 0);
        }
    }
}
