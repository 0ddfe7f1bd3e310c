namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using Telerik.Windows.Automation.Peers;
    using Telerik.Windows.Controls.Primitives;

    /// <summary>
    /// A list of times of day, from <see cref="StartTime"/> to <see cref="EndTime"/> every
    /// <see cref="TimeInterval"/>, one of which is selected.
    /// </summary>
    public class RadClock : ItemsControlSelector
    {
        public static readonly DependencyProperty StartTimeProperty =
            DependencyProperty.Register("StartTime", typeof(TimeSpan), typeof(RadClock), new PropertyMetadata(TimeSpan.Zero, OnTimesChanged));

        public static readonly DependencyProperty EndTimeProperty =
            DependencyProperty.Register("EndTime", typeof(TimeSpan), typeof(RadClock), new PropertyMetadata(TimeSpan.FromHours(23), OnTimesChanged));

        public static readonly DependencyProperty TimeIntervalProperty =
            DependencyProperty.Register("TimeInterval", typeof(TimeSpan), typeof(RadClock), new PropertyMetadata(TimeSpan.FromHours(1), OnTimesChanged));

        public RadClock()
        {
            this.GenerateItems();
        }

        public TimeSpan StartTime
        {
            get { return (TimeSpan)this.GetValue(StartTimeProperty); }
            set { this.SetValue(StartTimeProperty, value); }
        }

        public TimeSpan EndTime
        {
            get { return (TimeSpan)this.GetValue(EndTimeProperty); }
            set { this.SetValue(EndTimeProperty, value); }
        }

        public TimeSpan TimeInterval
        {
            get { return (TimeSpan)this.GetValue(TimeIntervalProperty); }
            set { this.SetValue(TimeIntervalProperty, value); }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadClockItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadClockItem;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadClockAutomationPeer(this);
        }

        private static void OnTimesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadClock)d).GenerateItems();
        }

        private void GenerateItems()
        {
            this.Items.Clear();
            if (this.TimeInterval <= TimeSpan.Zero)
            {
                return;
            }

            for (TimeSpan time = this.StartTime; time <= this.EndTime; time += this.TimeInterval)
            {
                this.Items.Add(time);
            }
        }
    }

    /// <summary>
    /// The container of one time of a <see cref="RadClock"/>.
    /// </summary>
    public class RadClockItem : ListBoxItem, ISelectorItem
    {
    }
}

namespace Telerik.Windows.Automation.Peers
{
    using System.Windows.Automation.Peers;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Exposes <see cref="RadClock"/> and its times to UI Automation.
    /// </summary>
    public class RadClockAutomationPeer : ItemsControlAutomationPeer
    {
        public RadClockAutomationPeer(RadClock owner)
            : base(owner)
        {
        }

        internal RadClock RadClockOwner
        {
            get { return (RadClock)this.Owner; }
        }

        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            return new RadClockItemAutomationPeer(item, this);
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.List;
        }

        protected override string GetClassNameCore()
        {
            return "RadClock";
        }
    }
}
