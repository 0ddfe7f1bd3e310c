/*
 * Automation action for a GridViewNewRowAutomationPeer. When invoked, it cancels the pending edit
 * on the grid that owns the peer's row and then runs the inherited action.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Automation.Peers
{
    internal class RowCancelEditAutomationPeer: EditActionAutomationPeer<GridViewNewRowAutomationPeer>
    {
        public RowCancelEditAutomationPeer(GridViewNewRowAutomationPeer ownerCellPeer)
            : base(ownerCellPeer)
        {
        }

        internal override string Name
        {
            get
            {
                return "CancelRowEdit";
            }
        }

        internal override void Invoke()
        {
            var ownerRow = OwnerEditPeer.OwnerRow;
            var dataControl = ownerRow.GridViewDataControl;

            // The edit is cancelled before base.Invoke, so the inherited step sees a grid with the
            // edit already dropped.
            dataControl.CancelEdit();

            base.Invoke();
        }

        protected override Rect GetBoundingRectangleCore()
        {
            // Reports zero size at the origin.
            return new Rect(0, 0, 0, 0);
        }
    }
}
