/*
 * A scope flag with a single on/off state. Reopening while active throws only when ThrowOnError is
 * set; otherwise the flag just stays active. A single close or Cancel ends it, however many opens
 * came before.
 */
using System;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Provides a single scope flag.
    /// </summary>
    public class SingleScopeFlag : ScopeFlag
    {
        private bool isActive;

        public override bool IsActive
        {
            get
            {
                return this.isActive;
            }
        }

        public override void OpenScope()
        {
            if (this.IsActive && this.ThrowOnError)
            {
                throw new InvalidOperationException("Already in scope!");
            }

            this.isActive = true;
        }

        public override void Cancel()
        {
            this.isActive = false;
        }

        protected override void CloseScope()
        {
            this.isActive = false;
        }
    }
}
