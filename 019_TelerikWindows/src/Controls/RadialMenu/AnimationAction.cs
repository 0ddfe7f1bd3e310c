/*
 * Wraps a storyboard as an action that completes when the storyboard finishes, or at once when
 * there is no storyboard or the action is already running.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Telerik.Windows.Controls.RadialMenu
{
    internal class AnimationAction : ActionBase
    {
        Storyboard storyboard;
        bool actionInProgress;

        public AnimationAction(Storyboard storyboard)
        {
            this.storyboard = storyboard;
        }

        /// <summary>
        /// When animations are globally disabled, the completion handler is called directly before
        /// Begin; it unsubscribes itself and raises Completed. Begin still runs, but its own
        /// completion no longer reaches this action.
        /// </summary>
        public override void Execute()
        {
            if (this.storyboard != null && !this.actionInProgress)
            {
                this.actionInProgress = true;
                this.storyboard.Completed += this.Storyboard_Completed;
                if (!ActionService.Instance.AnimationsEnabled)
                {
                    Storyboard_Completed(null, null);
                }
                this.storyboard.Begin();
            }
            else
            {
                this.OnCompleted();
            }
        }

        /// <summary>
        /// Jumps the storyboard to its fill values and raises Completed whether or not it was
        /// running.
        /// </summary>
        public override void ForceCompletion()
        {
            this.storyboard.SkipToFill();
            this.actionInProgress = false;
            this.OnCompleted();
        }

        /// <summary>
        /// Unsubscribes on every call; the actionInProgress check keeps Completed from being raised
        /// again after ForceCompletion.
        /// </summary>
        private void Storyboard_Completed(object sender, object e)
        {
            this.storyboard.Completed -= this.Storyboard_Completed;
            if (this.actionInProgress)
            {
                this.OnCompleted();
                this.actionInProgress = false;
            }
        }
    }
}
