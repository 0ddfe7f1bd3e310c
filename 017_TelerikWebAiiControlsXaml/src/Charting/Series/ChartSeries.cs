/*
 * Wraps a chart series element and exposes the visual items under it as typed lists, one property
 * per series kind. Each list property looks up descendants of this series by panel type name,
 * takes the children of the first panel found, and wraps every child with CastAs into the
 * requested item type. Bar kinds read BarSeriesPanel, candlestick, bubble and stick read
 * LinearSeriesPanel, and pie and doughnut read RadialSeriesPanel. Properties that share a panel
 * return the same elements under different wrapper types, and nothing here checks that the series
 * is really of the requested kind. A missing panel gives null and is not cached, so the next read
 * searches again.
 */
namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    using System.Collections.Generic;
    #region Using

    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    #endregion

    /// <summary> Series element</summary>
    public class ChartSeries : ItemsControl
    {
        #region ctr
        /// <summary>
        /// There is one lazy cache per series type. Each is filled on its first successful read,
        /// and AssignReference in this class clears them.
        /// </summary>
        IList<ChartSeriesBar> cacheBarList = null;
        IList<ChartSeriesHorizontalBar> cacheHorizontalBarList = null;
        IList<ChartSeriesRangeBar> cacheRangeBarList = null;
        IList<ChartSeriesHorizontalRangeBar> cacheHorizontalRangeBarList = null;
        IList<ChartSeriesCandleStick> cacheCandleStickList = null;
        IList<ChartSeriesDoughnut> cacheDoughnutList = null;
        IList<ChartSeriesBubble> cacheBubbleList = null;
        IList<ChartSeriesPie> cachePieList = null;
        IList<ChartSeriesStackedBar> cacheStackedBarList = null;
        IList<ChartSeriesHorizontalStackedBar> cacheHorizontalStackedBarList = null;
        IList<ChartSeriesStackedBar100> cacheStackedBar100List = null;
        IList<ChartSeriesHorizontalStackedBar100> cacheHorizontalStackedBar100List = null;
        IList<ChartSeriesStick> cacheStickList = null;

        /// <summary>!internal!  Do not use! It is used by WebAii framework internally.</summary>
        public ChartSeries()
        {
        }

        #endregion

        #region Properties

        /// <summary>BarList</summary>
        public IList<ChartSeriesBar> BarList
        {
            get
            {
                // Only null triggers the search. A panel with no children yields an empty list,
                // which is non-null, so it is cached and returned on later reads without searching
                // again.
                if (cacheBarList == null)
                {
                    // The search covers descendants of this series only. If several BarSeriesPanel
                    // elements exist, only the first one in the returned collection is used.
                    var panel = this.Find.AllByType("BarSeriesPanel");
                    if (panel.Count == 0)
                    {
                        // The null result is not stored, so a caller polling while the chart is
                        // still loading gets null until the panel appears, and then gets the built
                        // list.
                        return null;
                    }
                    var items = panel[0].Children;
                    List<ChartSeriesBar> convertedBarItems = new List<ChartSeriesBar>();
                    foreach (FrameworkElement item in items)
                    {
                        // The list keeps the panel's child order, so index 0 is the first child of
                        // the panel, and the count equals the panel's child count.
                        convertedBarItems.Add(item.CastAs<ChartSeriesBar>());
                    }
                    // The same List instance is returned on every later read, so changes a caller
                    // makes to it are seen by later reads until AssignReference clears the field.
                    cacheBarList = convertedBarItems;
                }

                return cacheBarList;
            }
        }

        /// <summary>HorizontalBarList</summary>
        public IList<ChartSeriesHorizontalBar> HorizontalBarList
        {
            get
            {
                if (cacheHorizontalBarList == null)
                {
                    // This reads the same BarSeriesPanel as BarList, so both lists have the same
                    // count and order. They differ only in the wrapper type and are held in
                    // separate caches, so reading one does not fill the other.
                    var panel = this.Find.AllByType("BarSeriesPanel");
                    if (panel.Count == 0)
                    {
                        return null;
                    }
                    var items = panel[0].Children;
                    List<ChartSeriesHorizontalBar> convertedHorizontalBarItems = new List<ChartSeriesHorizontalBar>();
                    foreach (FrameworkElement item in items)
                    {
                        convertedHorizontalBarItems.Add(item.CastAs<ChartSeriesHorizontalBar>());
                    }
                    cacheHorizontalBarList = convertedHorizontalBarItems;
                }

                return cacheHorizontalBarList;
            }
        }

        /// <summary>CandleStickList</summary>
        public IList<ChartSeriesCandleStick> CandleStickList
        {
            get
            {
                if (cacheCandleStickList == null)
                {
                    // LinearSeriesPanel is shared with BubbleList and StickList. A series holding
                    // three linear items gives three candlestick wrappers here, whatever kind of
                    // series the chart actually draws.
                    var panel = this.Find.AllByType("LinearSeriesPanel");
                    if (panel.Count == 0)
                    {
                        return null;
                    }
                    var items = panel[0].Children;
                    List<ChartSeriesCandleStick> convertedCandleStickItems = new List<ChartSeriesCandleStick>();
                    foreach (FrameworkElement item in items)
                    {
                        convertedCandleStickItems.Add(item.CastAs<ChartSeriesCandleStick>());
                    }
                    cacheCandleStickList = convertedCandleStickItems;
                }

                return cacheCandleStickList;
            }
        }

        /// <summary>DoughnutList</summary>
        public IList<ChartSeriesDoughnut> DoughnutList
        {
            get
            {
                if (cacheDoughnutList == null)
                {
                    // RadialSeriesPanel is shared with PieList, so a doughnut series and a pie
                    // series read through these two properties wrap the same children.
                    var panel = this.Find.AllByType("RadialSeriesPanel");
                    if (panel.Count == 0)
                    {
                        return null;
                    }
                    var items = panel[0].Children;
                    List<ChartSeriesDoughnut> convertedDoughnutItems = new List<ChartSeriesDoughnut>();
                    foreach (FrameworkElement item in items)
                    {
                        convertedDoughnutItems.Add(item.CastAs<ChartSeriesDoughnut>());
                    }
                    cacheDoughnutList = convertedDoughnutItems;
                }

                return cacheDoughnutList;
            }
        }

        /// <summary>BubbleList</summary>
        public IList<ChartSeriesBubble> BubbleList
        {
            get
            {
                if (cacheBubbleList == null)
                {
                    // Same lookup as CandleStickList and StickList. Only the ChartSeriesBubble
                    // wrapper and the separate cache field differ.
                    var panel = this.Find.AllByType("LinearSeriesPanel");
                    if (panel.Count == 0)
                    {
                        return null;
                    }
                    var items = panel[0].Children;
                    List<ChartSeriesBubble> convertedBubbleItems = new List<ChartSeriesBubble>();
                    foreach (FrameworkElement item in items)
                    {
                        convertedBubbleItems.Add(item.CastAs<ChartSeriesBubble>());
                    }
                    cacheBubbleList = convertedBubbleItems;
                }

                return cacheBubbleList;
            }
        }

        /// <summary>PieList</summary>
        public IList<ChartSeriesPie> PieList
        {
            get
            {
                if (cachePieList == null)
                {
                    // Pie slices come from the first RadialSeriesPanel, the same source
                    // DoughnutList uses.
                    var panel = this.Find.AllByType("RadialSeriesPanel");
                    if (panel.Count == 0)
                    {
                        return null;
                    }
                    var items = panel[0].Children;
                    List<ChartSeriesPie> convertedPieItems = new List<ChartSeriesPie>();
                    foreach (FrameworkElement item in items)
                    {
                        convertedPieItems.Add(item.CastAs<ChartSeriesPie>());
                    }
                    cachePieList = convertedPieItems;
                }

                return cachePieList;
            }
        }

        /// <summary>StackedBarList</summary>
        public IList<ChartSeriesStackedBar> StackedBarList
        {
            get
            {
                if (cacheStackedBarList == null)
                {
                    // Stacked bars are read from the same BarSeriesPanel as plain bars. The list
                    // holds one wrapper per child of that panel, with no grouping by stack.
                    var panel = this.Find.AllByType("BarSeriesPanel");
                    if (panel.Count == 0)
                    {
                        return null;
                    }
                    var items = panel[0].Children;
                    List<ChartSeriesStackedBar> convertedStackedBarItems = new List<ChartSeriesStackedBar>();
                    foreach (FrameworkElement item in items)
                    {
                        convertedStackedBarItems.Add(item.CastAs<ChartSeriesStackedBar>());
                    }
                    cacheStackedBarList = convertedStackedBarItems;
                }

                return cacheStackedBarList;
            }
        }

        /// <summary>HorizontalStackedBarList</summary>
        public IList<ChartSeriesHorizontalStackedBar> HorizontalStackedBarList
        {
            get
            {
                if (cacheHorizontalStackedBarList == null)
                {
                    // Horizontal stacked bars use the same BarSeriesPanel lookup as the vertical
                    // kinds, so orientation does not change which elements are found.
                    var panel = this.Find.AllByType("BarSeriesPanel");
                    if (panel.Count == 0)
                    {
                        return null;
                    }
                    var items = panel[0].Children;
                    List<ChartSeriesHorizontalStackedBar> convertedHorizontalStackedBarItems = new List<ChartSeriesHorizontalStackedBar>();
                    foreach (FrameworkElement item in items)
                    {
                        convertedHorizontalStackedBarItems.Add(item.CastAs<ChartSeriesHorizontalStackedBar>());
                    }
                    cacheHorizontalStackedBarList = convertedHorizontalStackedBarItems;
                }

                return cacheHorizontalStackedBarList;
            }
        }

        /// <summary>StackedBar100List</summary>
        public IList<ChartSeriesStackedBar100> StackedBar100List
        {
            get
            {
                if (cacheStackedBar100List == null)
                {
                    // The 100 percent stacked variant also reads the first BarSeriesPanel. Each
                    // child is wrapped as ChartSeriesStackedBar100.
                    var panel = this.Find.AllByType("BarSeriesPanel");
                    if (panel.Count == 0)
                    {
                        return null;
                    }
                    var items = panel[0].Children;
                    List<ChartSeriesStackedBar100> convertedStackedBar100Items = new List<ChartSeriesStackedBar100>();
                    foreach (FrameworkElement item in items)
                    {
                        convertedStackedBar100Items.Add(item.CastAs<ChartSeriesStackedBar100>());
                    }
                    cacheStackedBar100List = convertedStackedBar100Items;
                }

                return cacheStackedBar100List;
            }
        }

        /// <summary>HorizontalStackedBar100List</summary>
        public IList<ChartSeriesHorizontalStackedBar100> HorizontalStackedBar100List
        {
            get
            {
                if (cacheHorizontalStackedBar100List == null)
                {
                    // Same panel and order as the other bar lists, wrapped as
                    // ChartSeriesHorizontalStackedBar100 and cached in its own field.
                    var panel = this.Find.AllByType("BarSeriesPanel");
                    if (panel.Count == 0)
                    {
                        return null;
                    }
                    var items = panel[0].Children;
                    List<ChartSeriesHorizontalStackedBar100> convertedHorizontalStackedBar100Items = new List<ChartSeriesHorizontalStackedBar100>();
                    foreach (FrameworkElement item in items)
                    {
                        convertedHorizontalStackedBar100Items.Add(item.CastAs<ChartSeriesHorizontalStackedBar100>());
                    }
                    cacheHorizontalStackedBar100List = convertedHorizontalStackedBar100Items;
                }

                return cacheHorizontalStackedBar100List;
            }
        }

        /// <summary>StickList</summary>
        public IList<ChartSeriesStick> StickList
        {
            get
            {
                if (cacheStickList == null)
                {
                    // Sticks come from the first LinearSeriesPanel, like candlesticks and bubbles.
                    var panel = this.Find.AllByType("LinearSeriesPanel");
                    if (panel.Count == 0)
                    {
                        return null;
                    }
                    var items = panel[0].Children;
                    List<ChartSeriesStick> convertedStickItems = new List<ChartSeriesStick>();
                    foreach (FrameworkElement item in items)
                    {
                        convertedStickItems.Add(item.CastAs<ChartSeriesStick>());
                    }
                    cacheStickList = convertedStickItems;
                }

                return cacheStickList;
            }
        }

        /// <summary>RangeBarList</summary>
        public IList<ChartSeriesRangeBar> RangeBarList
        {
            get
            {
                if (cacheRangeBarList == null)
                {
                    // Range bars are found under BarSeriesPanel like every other bar kind in this
                    // class.
                    var panel = this.Find.AllByType("BarSeriesPanel");
                    if (panel.Count == 0)
                    {
                        return null;
                    }
                    var items = panel[0].Children;
                    List<ChartSeriesRangeBar> convertedRangeBarItems = new List<ChartSeriesRangeBar>();
                    foreach (FrameworkElement item in items)
                    {
                        convertedRangeBarItems.Add(item.CastAs<ChartSeriesRangeBar>());
                    }
                    cacheRangeBarList = convertedRangeBarItems;
                }

                return cacheRangeBarList;
            }
        }

        /// <summary>HorizontalRangeBarList</summary>
        public IList<ChartSeriesHorizontalRangeBar> HorizontalRangeBarList
        {
            get
            {
                if (cacheHorizontalRangeBarList == null)
                {
                    // Same BarSeriesPanel lookup as RangeBarList. Each child is wrapped as
                    // ChartSeriesHorizontalRangeBar instead.
                    var panel = this.Find.AllByType("BarSeriesPanel");
                    if (panel.Count == 0)
                    {
                        return null;
                    }
                    var items = panel[0].Children;
                    List<ChartSeriesHorizontalRangeBar> convertedHorizontalRangeBarItems = new List<ChartSeriesHorizontalRangeBar>();
                    foreach (FrameworkElement item in items)
                    {
                        convertedHorizontalRangeBarItems.Add(item.CastAs<ChartSeriesHorizontalRangeBar>());
                    }
                    cacheHorizontalRangeBarList = convertedHorizontalRangeBarItems;
                }

                return cacheHorizontalRangeBarList;
            }
        }

        /// <summary>
        /// the value is 'series' it is not the string representation of ChartTypes.Bar
        /// because it is referring to the actual XamlTag value in the Xaml file parsed    
        /// </summary>
        public override string XamlTag
        {
            get
            {
                // The lowercase tag is the element name this wrapper stands for in the parsed
                // Xaml, as the summary above says.
                return "series";
            }
        } 
    
        #endregion

        /// <summary>
        /// Overriden to reset cached references.
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            // The base reference is reassigned and every cached list is cleared, so lists are
            // rebuilt from the new tree on their next read.
            base.AssignReference(reference);
            cacheBarList = null;
            cacheHorizontalBarList = null;
            cacheRangeBarList = null;
            cacheHorizontalRangeBarList = null;
            cacheCandleStickList = null;
            cacheDoughnutList = null;
            cacheBubbleList = null;
            cachePieList = null;
            cacheStackedBarList = null;
            cacheHorizontalStackedBarList = null;
            cacheStackedBar100List = null;
            cacheHorizontalStackedBar100List = null;
            cacheStickList = null;
        }
    }
}
