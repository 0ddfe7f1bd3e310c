using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Telerik.Charting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Represents an automation object for Series Item of type <see cref="PointSeries"/>.
    /// </summary>
    public abstract class SingleValueSeriesItemAutomationPeer : SelectableSeriesItemAutomationPeer, IValueProvider
    {
        internal abstract string GetValue();

        /// <summary>
        /// Initializes a new instance of the <see cref="SingleValueSeriesItemAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        protected SingleValueSeriesItemAutomationPeer(FrameworkElement owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Values are reported but never edited. SetValue always throws NotSupportedException.
        /// </summary>
        bool IValueProvider.IsReadOnly
        {
            get { return true; }
        }

        string IValueProvider.Value
        {
            get { return this.GetValue(); }
        }

        void IValueProvider.SetValue(string value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Get the control pattern
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Other pattern requests go to the base class, so these items expose both Value and
            // SelectionItem.
            if (patternInterface == PatternInterface.Value)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }
    }
}
