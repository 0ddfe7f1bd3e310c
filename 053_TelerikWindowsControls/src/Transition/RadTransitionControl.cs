using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.TransitionControl;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A content control that moves from one content to the next with a transition; it tells when a transition
    /// starts and when it is over.
    /// </summary>
    public class RadTransitionControl : ContentControl
    {
        public static readonly DependencyProperty TransitionProperty =
            DependencyProperty.Register("Transition", typeof(object), typeof(RadTransitionControl), new PropertyMetadata(null));

        public event EventHandler<TransitionStatusChangedEventArgs> TransitionStatusChanged;

        public object Transition
        {
            get { return this.GetValue(TransitionProperty); }
            set { this.SetValue(TransitionProperty, value); }
        }

        /// <summary>
        /// WPF shows the new content at once, so the transition starts and is over with the change.
        /// </summary>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            this.OnTransitionStatusChanged(new TransitionStatusChangedEventArgs(TransitionStatus.Started));
            base.OnContentChanged(oldContent, newContent);
            this.OnTransitionStatusChanged(new TransitionStatusChangedEventArgs(TransitionStatus.Completed));
        }

        /// <summary>
        /// Sets the direction the next transition slides in.
        /// </summary>
        public void SetDirection(FlowDirection direction)
        {
            Telerik.Windows.Controls.Extensions.TransitionControlExtensions.SetDirection(this, direction);
        }

        /// <summary>
        /// Marks the start of a transition whose new content is put in place next; StartAnimation ends it.
        /// </summary>
        public void PrepareAnimation()
        {
            this.isPrepared = true;
            this.OnTransitionStatusChanged(new TransitionStatusChangedEventArgs(TransitionStatus.Started));
        }

        public void StartAnimation()
        {
            if (this.isPrepared)
            {
                this.isPrepared = false;
                this.OnTransitionStatusChanged(new TransitionStatusChangedEventArgs(TransitionStatus.Completed));
            }
        }

        private bool isPrepared;

        protected virtual void OnTransitionStatusChanged(TransitionStatusChangedEventArgs e)
        {
            if (this.TransitionStatusChanged != null)
            {
                this.TransitionStatusChanged(this, e);
            }
        }
    }
}
