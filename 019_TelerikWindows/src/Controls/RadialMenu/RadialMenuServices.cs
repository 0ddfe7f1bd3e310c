using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Controls.RadialMenu.Commands;

namespace Telerik.Windows.Controls.RadialMenu
{
    /// <summary>
    /// Runs the menu's actions (opening, closing, navigating and their animations) one after the other: an action
    /// pushed while another runs waits until it has completed.
    /// </summary>
    internal class ActionService
    {
        private static readonly ActionService instance = new ActionService();
        private readonly Queue<ActionBase> pending = new Queue<ActionBase>();
        private ActionBase current;

        private ActionService()
        {
            this.AnimationsEnabled = true;
        }

        public static ActionService Instance
        {
            get { return instance; }
        }

        public bool AnimationsEnabled { get; set; }

        public bool ActionInProgress
        {
            get { return this.current != null; }
        }

        public void PushAction(ActionBase action)
        {
            this.pending.Enqueue(action);
            if (this.current == null)
            {
                this.RunNext();
            }
        }

        private void RunNext()
        {
            while (this.current == null && this.pending.Count > 0)
            {
                ActionBase action = this.pending.Dequeue();
                this.current = action;
                action.Completed += this.OnActionCompleted;
                action.Execute();
                if (action.IsCompleted)
                {
                    action.Completed -= this.OnActionCompleted;
                    this.current = null;
                }
            }
        }

        private void OnActionCompleted(object sender, EventArgs e)
        {
            ActionBase action = (ActionBase)sender;
            action.Completed -= this.OnActionCompleted;
            if (this.current == action)
            {
                this.current = null;
                this.RunNext();
            }
        }
    }

    /// <summary>
    /// An animation of the menu (which one is reported when it completes).
    /// </summary>
    internal enum AnimationOperation
    {
        Open,
        Close,
        Navigate
    }

    /// <summary>
    /// The commands of the radial menu.
    /// </summary>
    public enum CommandId
    {
        Open,
        Close,
        NavigateToView,
        NavigateBack
    }

    /// <summary>
    /// A command of a control: it knows the control it belongs to and which of the control's commands it is.
    /// </summary>
    public abstract class ControlCommandBase<T> : DependencyObject, ICommand where T : class
    {
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// The control the command belongs to.
        /// </summary>
        public T Owner { get; internal set; }

        internal abstract int CommandId { get; }

        public virtual bool CanExecute(object parameter)
        {
            return this.Owner != null;
        }

        public virtual void Execute(object parameter)
        {
        }
    }

    /// <summary>
    /// The commands a user gives a control in place of its own; each added command belongs to the control.
    /// </summary>
    public class CommandCollection<T> : ObservableCollection<ControlCommandBase<T>> where T : class
    {
        private readonly T owner;

        internal CommandCollection(T owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, ControlCommandBase<T> item)
        {
            item.Owner = this.owner;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, ControlCommandBase<T> item)
        {
            item.Owner = this.owner;
            base.SetItem(index, item);
        }
    }

    /// <summary>
    /// Runs the radial menu's commands: a user command given for a command id runs in place of the menu's own.
    /// </summary>
    public class CommandService
    {
        private readonly Dictionary<CommandId, RadialMenuCommand> defaultCommands;

        public CommandService(RadRadialMenu owner)
        {
            this.UserCommands = new CommandCollection<RadRadialMenu>(owner);
            this.defaultCommands = new Dictionary<CommandId, RadialMenuCommand>
            {
                { CommandId.Open, new OpenMenuCommand() { Id = CommandId.Open, Owner = owner } },
                { CommandId.Close, new CloseMenuCommand() { Id = CommandId.Close, Owner = owner } },
                { CommandId.NavigateToView, new NavigateCommand() { Id = CommandId.NavigateToView, Owner = owner } },
                { CommandId.NavigateBack, new NavigateBackCommand() { Id = CommandId.NavigateBack, Owner = owner } },
            };
        }

        public CommandCollection<RadRadialMenu> UserCommands { get; private set; }

        /// <summary>
        /// Runs the command (the user's one for the id, else the menu's own) when it can run; true when it ran.
        /// </summary>
        public bool ExecuteCommand(CommandId id, object parameter = null)
        {
            ICommand command = this.UserCommands.FirstOrDefault(c => c.CommandId == (int)id) ?? (ICommand)this.GetDefaultCommand(id);
            if (command == null || !command.CanExecute(parameter))
            {
                return false;
            }

            command.Execute(parameter);
            return true;
        }

        public bool CanExecuteDefaultCommand(CommandId id, object parameter)
        {
            RadialMenuCommand command = this.GetDefaultCommand(id);
            return command != null && command.CanExecute(parameter);
        }

        public void ExecuteDefaultCommand(CommandId id, object parameter)
        {
            RadialMenuCommand command = this.GetDefaultCommand(id);
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }

        private RadialMenuCommand GetDefaultCommand(CommandId id)
        {
            RadialMenuCommand command;
            return this.defaultCommands.TryGetValue(id, out command) ? command : null;
        }
    }

    /// <summary>
    /// Shows which segment the pointer is over and which items are selected.
    /// </summary>
    internal class VisualStateService
    {
        private readonly RadRadialMenu owner;
        private VisualStatesItemPresenter hovered;

        public VisualStateService(RadRadialMenu owner)
        {
            this.owner = owner;
        }

        public void UpdateItemHoverState(RadialSegment segment)
        {
            VisualStatesItemPresenter presenter = segment != null && !(segment is RadialNavigateItem) ? this.GetPresenter(segment) : null;
            if (presenter == this.hovered)
            {
                return;
            }

            if (this.hovered != null)
            {
                this.hovered.IsMouseOverInternal = false;
            }

            this.hovered = presenter;
            if (presenter != null)
            {
                presenter.IsMouseOverInternal = true;
            }

            if (this.owner.MenuToolTipContent != null)
            {
                if (presenter != null && this.owner.ShowToolTip)
                {
                    this.owner.MenuToolTipContent.ShowToolTip(segment);
                }
                else
                {
                    this.owner.MenuToolTipContent.HideToolTip(false);
                }
            }
        }

        public void UpdateItemSelectionState(RadRadialMenuItem item)
        {
            VisualStatesItemPresenter presenter = item.Segment != null ? this.GetPresenter(item.Segment) : null;
            if (presenter != null)
            {
                presenter.UpdateVisualState(true);
            }
        }

        private VisualStatesItemPresenter GetPresenter(RadialSegment segment)
        {
            ItemsLayer layer = this.owner.Model.ContentRing.Layer as ItemsLayer;
            return layer != null ? layer.GetPresenter(segment) : null;
        }
    }

    /// <summary>
    /// The tool tip of the item under the pointer, shown next to its segment unless a PreviewToolTipOpen handler
    /// handles it.
    /// </summary>
    public class MenuToolTip : ContentControl
    {
        public RadRadialMenu Owner { get; internal set; }

        internal void ShowToolTip(RadialSegment segment)
        {
            RadRadialMenuItem item = segment.TargetItem;
            if (this.Owner == null || item == null || item.ToolTipContent == null)
            {
                this.HideToolTip(false);
                return;
            }

            RadialLayoutSlot slot = segment.LayoutSlot;
            Point center = new Point(this.Owner.ActualWidth / 2, this.Owner.ActualHeight / 2);
            Point anchor = VisualStatesItemPresenter.GetArcPoint(slot.StartAngle + (slot.SweepAngle / 2), center, this.Owner.OuterRadiusCache);
            MenuToolTipEventArgs args = this.Owner.OnPreviewToolTipOpen(item, PlacementMode.Relative, anchor.X, anchor.Y, this.Owner.OuterRadiusCache);
            if (args.Handled)
            {
                this.HideToolTip(false);
                return;
            }

            this.Content = item.ToolTipContent;
            Popup popup = this.Owner.TooltipPopup;
            popup.PlacementTarget = this.Owner;
            popup.Placement = args.Placement;
            popup.HorizontalOffset = args.HorizontalOffset;
            popup.VerticalOffset = args.VerticalOffset;
            popup.IsOpen = true;
        }

        internal void HideToolTip(bool animate)
        {
            if (this.Owner != null)
            {
                this.Owner.TooltipPopup.IsOpen = false;
            }

            this.Content = null;
        }
    }

    /// <summary>
    /// The button in the navigation ring that leads to the next level of its item.
    /// </summary>
    public class NavigationItemButton : Button
    {
        /// <summary>
        /// The navigation segment the button stands for.
        /// </summary>
        public RadialSegment Model { get; internal set; }

        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            return new Telerik.Windows.Automation.Peers.RadRadialMenuNavigationItemButtonAutomationPeer(this);
        }
    }
}
