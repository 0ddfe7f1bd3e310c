/*
 * Defines the unit of work used for radial menu actions. An action is executed, signals completion
 * through its Completed event after setting IsCompleted, and can be asked to finish early through
 * ForceCompletion. DelegateAction wraps a plain delegate and completes synchronously inside
 * Execute.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Telerik.Windows.Controls.RadialMenu
{
    internal abstract class ActionBase
    {
        EventHandler completedHandlers;

        public event EventHandler Completed
        {
            add { completedHandlers += value; }
            remove { completedHandlers -= value; }
        }

        public abstract void Execute();

        public bool IsCompleted { get; private set; }

        public abstract void ForceCompletion();

        /// <summary>
        /// Sets IsCompleted before notifying, so handlers already see the action as done.
        /// </summary>
        protected virtual void OnCompleted()
        {
            this.IsCompleted = true;

            if (this.completedHandlers != null)
            {
                this.completedHandlers(this, EventArgs.Empty);
            }
        }

        public ActionBase()
        {
            // Every action starts out with IsDependant set to true.
            this.IsDependant = true;
        }

        public bool IsDependant { get; set; }
    }

    internal class DelegateAction : ActionBase
    {
        Action action;

        public DelegateAction(Action action)
        {
            this.action = action;
        }

        public override void Execute()
        {
            if (this.action != null)
            {
                this.action();
            }

            this.OnCompleted();
        }

        /// <summary>
        /// Execute completes synchronously, so there is nothing left to force.
        /// </summary>
        public override void ForceCompletion()
        {
        }
    }
}
