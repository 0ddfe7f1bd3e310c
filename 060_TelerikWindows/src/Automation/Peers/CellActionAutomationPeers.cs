/*
 * Exposes the begin, cancel and commit edit actions of a grid cell as separate invokable UI
 * Automation buttons. The generic base class passes most automation properties, such as bounds,
 * clickable point, enabled, offscreen, focus and item status, through to the owning peer. It uses
 * its own Name as the name, class name, help text and item type. An IInvokeProvider call runs the
 * subclass's edit action on the owning cell peer's OwnerCell. The base step then invalidates the
 * owning peer and raises StructureChanged, so every action ends by notifying clients.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Documents;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// T is the peer whose properties this button mirrors, and it is invalidated after each action.
    /// </summary>
    abstract internal class EditActionAutomationPeer<T> : AutomationPeer, IInvokeProvider where T : AutomationPeer
    {
        public EditActionAutomationPeer(T owner)
        {
            this.OwnerEditPeer = owner;
        }

        public T OwnerEditPeer { get; private set; }

        /// <summary>
        /// Only the Invoke pattern is supported, and any other pattern request yields null, so
        /// clients see a plain invokable button.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Invoke)
            {
                return this;
            }

            return null;
        }

        internal abstract string Name { get; }

        /// <summary>
        /// Subclasses call this after their edit action. Invalidating the owner and raising
        /// StructureChanged tells automation clients that the owner's subtree may have changed, for
        /// example when an editor appears or goes away.
        /// </summary>
        internal virtual void Invoke()
        {
            this.OwnerEditPeer.InvalidatePeer();
            this.OwnerEditPeer.RaiseAutomationEvent(AutomationEvents.StructureChanged);
        }

        protected override string GetAcceleratorKeyCore()
        {
            return this.OwnerEditPeer.GetAcceleratorKey();
        }

        protected override string GetAccessKeyCore()
        {
            return this.OwnerEditPeer.GetAccessKey();
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Button;
        }

        protected override string GetAutomationIdCore()
        {
            return null;
        }

        protected override Rect GetBoundingRectangleCore()
        {
            return this.OwnerEditPeer.GetBoundingRectangle();
        }

        /// <summary>
        /// No children, so each action peer is a leaf in the automation tree.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            return null;
        }

        protected override string GetClassNameCore()
        {
            return this.Name;
        }

        protected override Point GetClickablePointCore()
        {
            return this.OwnerEditPeer.GetClickablePoint();
        }

        protected override string GetHelpTextCore()
        {
            return this.Name;
        }

        protected override string GetItemStatusCore()
        {
            return this.OwnerEditPeer.GetItemStatus();
        }

        protected override string GetItemTypeCore()
        {
            return this.Name;
        }

        protected override AutomationPeer GetLabeledByCore()
        {
            return this.OwnerEditPeer.GetLabeledBy();
        }

        protected override string GetNameCore()
        {
            return this.Name;
        }

        protected override AutomationOrientation GetOrientationCore()
        {
            return this.OwnerEditPeer.GetOrientation();
        }

        protected override bool HasKeyboardFocusCore()
        {
            return this.OwnerEditPeer.HasKeyboardFocus();
        }

        protected override bool IsContentElementCore()
        {
            return false;
        }

        protected override bool IsControlElementCore()
        {
            return true;
        }

        protected override bool IsEnabledCore()
        {
            return this.OwnerEditPeer.IsEnabled();
        }

        /// <summary>
        /// The button cannot take keyboard focus, and SetFocusCore below does nothing, so focus
        /// requests are ignored.
        /// </summary>
        protected override bool IsKeyboardFocusableCore()
        {
            return false;
        }

        protected override bool IsOffscreenCore()
        {
            return this.OwnerEditPeer.IsOffscreen();
        }

        protected override bool IsPasswordCore()
        {
            return this.OwnerEditPeer.IsPassword();
        }

        protected override bool IsRequiredForFormCore()
        {
            return false;
        }

        protected override string GetLocalizedControlTypeCore()
        {
            return this.OwnerEditPeer.GetLocalizedControlType();
        }

        protected override void SetFocusCore()
        {
        }

        #region IInvokeProvider Members

        /// <summary>
        /// The explicit interface method forwards to the internal virtual Invoke, so the subclass
        /// override runs and then the base notification runs.
        /// </summary>
        void IInvokeProvider.Invoke()
        {
            this.Invoke();
        }

        #endregion
    }

    internal class CellBeginEditAutomationPeer : EditActionAutomationPeer<GridViewCellAutomationPeer>
    {
        public CellBeginEditAutomationPeer(GridViewCellAutomationPeer ownerCellPeer)
            : base(ownerCellPeer)
        {
        }

        internal override string Name
        {
            get { return "BeginEdit"; }
        }

        /// <summary>
        /// Begins editing directly on the cell, without the ParentDataControl check that cancel and
        /// commit make.
        /// </summary>
        internal override void Invoke()
        {
            GridViewCell owner = this.OwnerEditPeer.OwnerCell;
            owner.BeginEdit();

            base.Invoke();
        }
    }

    internal class CellCancelEditAutomationPeer : EditActionAutomationPeer<GridViewCellAutomationPeer>
    {
        public CellCancelEditAutomationPeer(GridViewCellAutomationPeer ownerCellPeer)
            : base(ownerCellPeer)
        {
        }

        internal override string Name
        {
            get { return "CancelEdit"; }
        }

        /// <summary>
        /// Cancelling goes through the parent data control. If the cell has none, the cancel is
        /// skipped, but the owner peer is still invalidated and StructureChanged is still raised.
        /// </summary>
        internal override void Invoke()
        {
            GridViewCell owner = this.OwnerEditPeer.OwnerCell;
            if (owner.ParentDataControl != null)
            {
                owner.ParentDataControl.CancelCellEdit(owner);
            }

            base.Invoke();
        }
    }

    internal class CellCommitEditAutomationPeer : EditActionAutomationPeer<GridViewCellAutomationPeer>
    {
        internal CellCommitEditAutomationPeer(GridViewCellAutomationPeer ownerCellPeer)
            : base(ownerCellPeer)
        {
        }

        internal override string Name
        {
            get { return "CommitEdit"; }
        }

        /// <summary>
        /// Commits through the parent data control with true as the second argument. If there is no
        /// parent control, the commit is skipped but the base notification still runs.
        /// </summary>
        internal override void Invoke()
        {
            GridViewCell owner = this.OwnerEditPeer.OwnerCell;
            if (owner.ParentDataControl != null)
            {
                owner.ParentDataControl.CommitCellEdit(owner, true);
            }

            base.Invoke();
        }
    }
}
