using System;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Scrolls a presenter by touch along one scroll bar: a swipe starts (<see cref="Initialize"/>: the offset and
    /// the range are taken from the bar), moves the content by its changes (<see cref="Scroll"/>, the offset kept
    /// within the range), and may go on by inertia (<see cref="Inertia"/>: the change slows down to a stop over
    /// a few frames). <see cref="Reset"/> ends the swipe; <see cref="Stop"/> also stops the inertia. The presenters
    /// read <see cref="IsInitialized"/> and <see cref="Maximum"/> to update the bar only when the range is new or
    /// changed.
    /// </summary>
    internal class ExtendedScrollHandler
    {
        private const double InertiaDeceleration = 0.9;
        private const double InertiaStopChange = 0.5;

        private readonly Action<double> scrollAction;
        private readonly ScrollBar scrollBar;
        private DispatcherTimer inertiaTimer;
        private double inertiaChange;
        private double offset;

        public ExtendedScrollHandler(Action<double> scrollAction, ScrollBar scrollBar)
        {
            if (scrollAction == null)
            {
                throw new ArgumentNullException("scrollAction");
            }

            this.scrollAction = scrollAction;
            this.scrollBar = scrollBar;
        }

        public bool IsInitialized { get; private set; }

        /// <summary>
        /// The largest offset of the swipe's range.
        /// </summary>
        public double Maximum { get; private set; }

        public void Initialize()
        {
            this.StopInertia();
            this.offset = this.scrollBar == null ? 0 : this.scrollBar.Value;
            this.Maximum = this.scrollBar == null ? 0 : this.scrollBar.Maximum;
            this.IsInitialized = true;
        }

        public void Scroll(double change)
        {
            if (!this.IsInitialized)
            {
                this.Initialize();
            }

            double newOffset = Math.Max(0, Math.Min(this.Maximum, this.offset + change));
            if (newOffset != this.offset)
            {
                this.offset = newOffset;
                this.scrollAction(newOffset);
            }
        }

        public void Inertia(double change)
        {
            this.inertiaChange = change;
            if (this.inertiaTimer == null)
            {
                this.inertiaTimer = new DispatcherTimer(DispatcherPriority.Render);
                this.inertiaTimer.Interval = TimeSpan.FromMilliseconds(16);
                this.inertiaTimer.Tick += this.InertiaTimer_Tick;
            }

            this.inertiaTimer.Start();
        }

        public void Reset()
        {
            if (this.inertiaTimer == null || !this.inertiaTimer.IsEnabled)
            {
                this.IsInitialized = false;
            }
        }

        public void Stop()
        {
            this.StopInertia();
            this.IsInitialized = false;
        }

        private void StopInertia()
        {
            if (this.inertiaTimer != null)
            {
                this.inertiaTimer.Stop();
            }

            this.inertiaChange = 0;
        }

        private void InertiaTimer_Tick(object sender, EventArgs e)
        {
            if (Math.Abs(this.inertiaChange) < InertiaStopChange)
            {
                this.Stop();
                return;
            }

            this.Scroll(this.inertiaChange);
            this.inertiaChange *= InertiaDeceleration;
        }
    }
}
