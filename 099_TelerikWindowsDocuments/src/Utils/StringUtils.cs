/*
 * Tests text for right-to-left characters and provides two counters that defer callbacks during
 * nested suspend/resume. SuspendActionCounter runs one action at once, or records that it was
 * requested and runs it once when the outermost Resume is asked to.
 * SuspendChangingAndChangedActionCounter pairs a "changing" action, run at most once per change
 * cycle, with a "changed" action that can be deferred the same way. It also ignores calls made
 * while either of its actions is running.
 */
using System;

namespace Telerik.Windows.Documents.Utils
{
    internal class StringUtils
    {
        /// <summary>
        /// Returns true as soon as any character is right-to-left, and false for an empty string.
        /// </summary>
        public static bool IsRightToLeft(string text)
        {
            bool isRightToLeft = false;

            for (int i = 0; i < text.Length; i++)
            {
                if (IsRightToLeft(text[i]))
                {
                    isRightToLeft = true;
                    break;
                }
            }

            return isRightToLeft;
        }

        /// <summary>
        /// Returns true when the character equals one of the listed codes or falls in one of the
        /// listed inclusive ranges.
        /// </summary>
        public static bool IsRightToLeft(char currentLetter)
        {
            // Code reach from: http://www.unicode.org/reports/tr9/#Table_Bidirectional_Character_Types
            if (0x5be == currentLetter ||
                0x5c0 == currentLetter ||
                0x5c3 == currentLetter ||
                0x5c6 == currentLetter ||
                (0x5d0 <= currentLetter && currentLetter <= 0x5ea) ||
                (0x5f0 <= currentLetter && currentLetter <= 0x5f4) ||
                0x608 == currentLetter ||
                0x60b == currentLetter ||
                0x60d == currentLetter ||
                0x61b == currentLetter ||
                (0x61e <= currentLetter && currentLetter <= 0x64a) ||
                (0x66d <= currentLetter && currentLetter <= 0x66f) ||
                (0x671 <= currentLetter && currentLetter <= 0x6d5) ||
                (0x6e5 <= currentLetter && currentLetter <= 0x6e6) ||
                (0x6ee <= currentLetter && currentLetter <= 0x6ef) ||
                (0x6fa <= currentLetter && currentLetter <= 0x70d) ||
                0x710 == currentLetter ||
                (0x712 <= currentLetter && currentLetter <= 0x72f) ||
                (0x74d <= currentLetter && currentLetter <= 0x7a5) ||
                0x7b1 == currentLetter ||
                (0x7c0 <= currentLetter && currentLetter <= 0x7ea) ||
                (0x7f4 <= currentLetter && currentLetter <= 0x7f5) ||
                0x7fa == currentLetter ||
                (0x800 <= currentLetter && currentLetter <= 0x815) ||
                0x81a == currentLetter ||
                0x824 == currentLetter ||
                0x828 == currentLetter ||
                (0x830 <= currentLetter && currentLetter <= 0x83e) ||
                (0x840 <= currentLetter && currentLetter <= 0x858) ||
                0x85e == currentLetter ||
                0x200f == currentLetter ||
                0xfb1d == currentLetter ||
                (0xfb1f <= currentLetter && currentLetter <= 0xfb28) ||
                (0xfb2a <= currentLetter && currentLetter <= 0xfb36) ||
                (0xfb38 <= currentLetter && currentLetter <= 0xfb3c) ||
                0xfb3e == currentLetter ||
                (0xfb40 <= currentLetter && currentLetter <= 0xfb41) ||
                (0xfb43 <= currentLetter && currentLetter <= 0xfb44) ||
                (0xfb46 <= currentLetter && currentLetter <= 0xfbc1) ||
                (0xfbd3 <= currentLetter && currentLetter <= 0xfd3d) ||
                (0xfd50 <= currentLetter && currentLetter <= 0xfd8f) ||
                (0xfd92 <= currentLetter && currentLetter <= 0xfdc7) ||
                (0xfdf0 <= currentLetter && currentLetter <= 0xfdfc) ||
                (0xfe70 <= currentLetter && currentLetter <= 0xFE74) ||
                (0xfe76 <= currentLetter && currentLetter <= 0xFEFC))
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Defers an action while suspended. Suspend calls nest, and only the matching last Resume can
    /// replay the action.
    /// </summary>
    internal class SuspendActionCounter
    {
        private int suspendCount = 0;
        private bool hasBeenInvokedDuringSuspend = false;
        private readonly Action action;

        public bool IsSuspended
        {
            get
            {
                return (this.suspendCount > 0);
            }
        }

        /// <summary>
        /// The action must not be null; Guard checks this before it is stored.
        /// </summary>
        public SuspendActionCounter(Action action)
        {
            Guard.ThrowExceptionIfNull(action, "action");

            this.action = action;
        }

        public void Invoke()
        {
            if (!this.IsSuspended)
            {
                this.action();
                return;
            }

            // Records the request instead of running it. Repeated requests still lead to only one
            // replay.
            this.hasBeenInvokedDuringSuspend = true;
        }

        public void Suspend()
        {
            // Only the outermost Suspend clears the flag, so requests made during an outer
            // suspension survive inner Suspend/Resume pairs.
            if (!this.IsSuspended)
            {
                this.hasBeenInvokedDuringSuspend = false;
            }

            this.suspendCount++;
        }

        /// <summary>
        /// For example, Suspend, Suspend, Invoke, Invoke, Resume(), then Resume(true) runs the
        /// action once at the last Resume. The flag is cleared whether or not the action ran.
        /// </summary>
        public void Resume(bool shouldRaiseChangeEvent = false)
        {
            // Guard checks this so a Resume without a matching Suspend does not drive the count
            // below zero.
            Guard.ThrowExceptionIfTrue(this.suspendCount <= 0, "suspendCount");

            this.suspendCount--;

            if (!this.IsSuspended)
            {
                if (shouldRaiseChangeEvent && this.hasBeenInvokedDuringSuspend)
                {
                    this.action();
                }

                this.hasBeenInvokedDuringSuspend = false;
            }
        }
    }

    /// <summary>
    /// Runs a "changing" action before a change and a "changed" action after it. The changed action
    /// can be deferred while suspended, and the changing action is suppressed after its first call
    /// in each cycle.
    /// </summary>
    internal class SuspendChangingAndChangedActionCounter
    {
        private int suspendCount = 0;
        /// <summary>
        /// Set only while one of the two actions is running. The public Invoke methods check it so
        /// that calls made from inside an action are ignored.
        /// </summary>
        private bool isCurrentlyExecuting;
        private bool hasChangingActionBeenCalled;
        private bool hasInvokedChangedActionWhileSuspended;
        private readonly Action changingAction;
        private readonly Action changedAction;

        public bool IsSuspended
        {
            get
            {
                return (this.suspendCount > 0);
            }
        }

        public SuspendChangingAndChangedActionCounter(Action changingAction, Action changedAction)
        {
            Guard.ThrowExceptionIfNull(changingAction, "changingAction");
            Guard.ThrowExceptionIfNull(changedAction, "changedAction");

            this.changingAction = changingAction;
            this.changedAction = changedAction;
        }

        public void InvokeChanging()
        {
            if (this.isCurrentlyExecuting)
            {
                return;
            }

            // The changing action runs once per cycle and is not affected by suspension. The cycle
            // ends at a non-suspended InvokeChanged or at the last Resume. The flag is set only
            // after the action returns, so an action that throws leaves it unset.
            if (!this.hasChangingActionBeenCalled)
            {
                this.InvokeChangingActionInternal();
                this.hasChangingActionBeenCalled = true;
            }
        }

        public void InvokeChanged()
        {
            if (this.isCurrentlyExecuting)
            {
                return;
            }

            // When not suspended, the changed action runs and the next InvokeChanging is allowed
            // again. While suspended, only the request is recorded.
            if (!this.IsSuspended)
            {
                this.InvokeChangedActionInternal();
                this.hasChangingActionBeenCalled = false;
            }
            else
            {
                this.hasInvokedChangedActionWhileSuspended = true;
            }
        }

        public void Suspend()
        {
            if (!this.IsSuspended)
            {
                this.hasInvokedChangedActionWhileSuspended = false;
            }

            this.suspendCount++;
        }

        /// <summary>
        /// For example, Suspend, InvokeChanging (changing runs), InvokeChanging (ignored),
        /// InvokeChanged (recorded), then Resume() runs the changed action once and resets both
        /// flags for the next cycle.
        /// </summary>
        public void Resume(bool shouldInvokeChangedEvent = true)
        {
            Guard.ThrowExceptionIfTrue(this.suspendCount <= 0, "suspendCount");

            this.suspendCount--;

            if (!this.IsSuspended)
            {
                // The deferred changed action is skipped if Resume itself was called from inside a
                // running action.
                if (shouldInvokeChangedEvent && this.hasInvokedChangedActionWhileSuspended && !this.isCurrentlyExecuting)
                {
                    this.InvokeChangedActionInternal();
                }

                this.hasChangingActionBeenCalled = false;
                this.hasInvokedChangedActionWhileSuspended = false;
            }
        }

        private void InvokeChangingActionInternal()
        {
            if (this.isCurrentlyExecuting)
            {
                throw new InvalidOperationException("Action is already executing.");
            }

            this.isCurrentlyExecuting = true;
            // The finally block clears the executing flag even when the action throws, so later
            // calls are not silently ignored.
            try
            {
                this.changingAction();
            }
            finally
            {
                this.isCurrentlyExecuting = false;
            }
        }

        private void InvokeChangedActionInternal()
        {
            if (this.isCurrentlyExecuting)
            {
                throw new InvalidOperationException("Action is already executing.");
            }

            this.isCurrentlyExecuting = true;
            try
            {
                this.changedAction();
            }
            finally
            {
                this.isCurrentlyExecuting = false;
            }
        }
    }
}
