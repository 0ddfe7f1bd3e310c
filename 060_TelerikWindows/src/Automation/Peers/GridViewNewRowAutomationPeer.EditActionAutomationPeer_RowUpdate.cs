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
                return "CommitRowEdit";
            }
        }

        /// <summary>
        /// Only the base action runs; this peer adds nothing else before or after it.
        /// </summary>
        internal override void Invoke()
        {
            base.Invoke();
        }

        protected override Rect GetBoundingRectangleCore()
        {
            return new Rect(0, 0, 0, 0);
        }
    }
}
