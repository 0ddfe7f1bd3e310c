/*
 * Keeps the series generated by SeriesProvider in step with the chart's series collection. When
 * the provider property changes, the chart stops listening to the old provider, starts listening
 * to the new one and rebuilds every generated series. After that the provider reports item changes
 * through OnSeriesProviderStateChanged as a batch of add, remove and replace actions. Generated
 * series are held in dynamicSeries in provider order and placed in SeriesInternal after the series
 * that are not flagged as dynamic, so hand-declared series stay in front. Nothing is applied
 * before the template is applied; OnApplyTemplate removes the generated series and then re-adds
 * them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using Telerik.Charting;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents the RadChart control.
    /// </summary>
    public abstract partial class RadChartBase : IChartView, IChartElementPresenter, IChart
    {
        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="SeriesProvider"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SeriesProviderProperty =
            DependencyProperty.Register("SeriesProvider", typeof(ChartSeriesProvider), typeof(RadChartBase), new PropertyMetadata(null, OnSeriesProviderChanged));

        /// <summary>
        /// Gets or sets the custom provider that creates new series instances.
        /// </summary>
        /// <remarks>
        /// You can use this to implement custom binding or style logic.
        /// </remarks>
        /// <value>A <see cref="ChartSeriesProvider" /> instance.</value>
        public ChartSeriesProvider SeriesProvider
        {
            get { return this.GetValue(SeriesProviderProperty) as ChartSeriesProvider; }
            set { this.SetValue(SeriesProviderProperty, value); }
        }
        #endregion

        /// <summary>
        /// Generated series in provider order; entry i sits at position NonDynamicSeriesCount() + i
        /// in SeriesInternal.
        /// </summary>
        private List<ChartSeries> dynamicSeries;

        #region Non-Public Methods

        /// <summary>
        /// Entry point the provider uses to push a batch of collection actions to this chart.
        /// </summary>
        internal void OnSeriesProviderStateChanged(List<CollectionChangedActionTuple> actions)
        {
            this.UpdateDynamicSeries(actions);
        }

        private static void OnSeriesProviderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Setting the same provider instance again needs no re-subscription or rebuild.
            if (e.OldValue == e.NewValue)
            {
                return;
            }

            RadChartBase owner = d as RadChartBase;

            ChartSeriesProvider oldSeriesProvider = e.OldValue as ChartSeriesProvider;
            if (oldSeriesProvider != null)
            {
                // Unsubscribing first stops a replaced provider from pushing actions into this
                // chart.
                oldSeriesProvider.RemoveListener(owner);
            }
            ChartSeriesProvider newSeriesProvider = e.NewValue as ChartSeriesProvider;
            if (newSeriesProvider != null)
            {
                newSeriesProvider.AddListener(owner);
            }

            // The rebuild runs even when the new value is null, so clearing the provider removes
            // every generated series and adds none.
            owner.UpdateDynamicSeries(ChartSeriesProvider.ResetAction);
        }

        private void UpdateDynamicSeries(List<CollectionChangedActionTuple> actions)
        {
            // Changes that arrive before the template is applied are dropped; OnApplyTemplate
            // later calls AddDynamicSeries, which builds from the provider's current state.
            if (!this.IsTemplateApplied)
            {
                return;
            }

            // This is a reference comparison: only the shared ResetAction list means a full
            // rebuild, not a list with equal contents.
            if (actions == ChartSeriesProvider.ResetAction)
            {
                this.RemoveDynamicSeries();
                this.AddDynamicSeries();
                return;
            }

            // Actions are applied in order, and each index refers to the list as left by the
            // previous action. Replace passes through both branches: the old series is removed at
            // OldIndex, then a new one is created and inserted at NewIndex.
            foreach (CollectionChangedActionTuple action in actions)
            {
                if (action.Action == NotifyCollectionChangedAction.Remove || action.Action == NotifyCollectionChangedAction.Replace)
                {
                    var oldSeries = this.dynamicSeries[action.OldIndex];
                    this.RemoveDynamicSeries(oldSeries, action.OldIndex);

                    // Descriptor associations are cleared only on per-item removal, not during a
                    // full reset.
                    this.RemoveDescriptorAssociation(oldSeries);
                }
                if (action.Action == NotifyCollectionChangedAction.Add || action.Action == NotifyCollectionChangedAction.Replace)
                {
                    var newSeries = this.SeriesProvider.CreateSeries(action.NewItem);
                    this.InsertDynamicSeries(newSeries, action.NewIndex);
                }
            }
        }

        private void RemoveDynamicSeries()
        {
            // Walks backwards so each RemoveAt(i) leaves the lower indices valid; with three
            // series it removes index 2, then 1, then 0.
            for (int i = this.dynamicSeries.Count - 1; i >= 0; i--)
            {
                var series = this.dynamicSeries[i];
                this.RemoveDynamicSeries(series, i);
            }
        }

        private void RemoveDynamicSeries(ChartSeries series, int index)
        {
            // cleanup properties from concrete properties dynamically generated series.
            series.ClearValue(ChartSeries.ItemsSourceProperty);
            series.Style = null;
            series.DataContext = null;
            this.dynamicSeries.RemoveAt(index);

            // The series is removed from SeriesInternal by its model's collection index, because
            // its position there is offset by the non-dynamic series in front of it.
            this.SeriesInternal.RemoveAt(series.Model.CollectionIndex);
        }

        private void RemoveDescriptorAssociation(ChartSeries series)
        {
            if (this.SeriesProvider != null)
            {
                this.SeriesProvider.RemoveDescriptorAssociation(series);
            }
        }

        private void AddDynamicSeries()
        {
            var provider = this.SeriesProvider;
            if (provider == null)
            {
                return;
            }

            // The provider builds the whole set at once; each series is appended after the
            // generated series already present.
            var series = provider.CreateSeries();
            foreach (ChartSeries item in series)
            {
                this.InsertDynamicSeries(item, dynamicSeries.Count);
            }
        }

        private void InsertDynamicSeries(ChartSeries series, int index)
        {
            this.dynamicSeries.Insert(index, series);

            // Example: with 2 hand-declared series, inserting at dynamic index 1 places the series
            // at SeriesInternal index 3.
            int insertIdx = this.NonDynamicSeriesCount() + index;
            this.SeriesInternal.Insert(insertIdx, series);
        }

        private int NonDynamicSeriesCount()
        {
            int count = 0;
            for (int i = 0; i < this.SeriesInternal.Count; i++)
            {
                ChartSeries series = (ChartSeries)this.SeriesInternal[i];
                // The dynamic flag is read from the attached property on the series, so every item
                // in SeriesInternal is scanned on each insert.
                if (!ChartSeriesProvider.GetIsDynamicSeries(series))
                {
                    count++;
                }
            }

            return count;
        }

        #endregion
    }
}
