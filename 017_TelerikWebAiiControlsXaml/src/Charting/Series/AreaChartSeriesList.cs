namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    using System.Collections.Generic;
    #region Using

    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
 
    #endregion

    /// <summary> AreaSeriesList element</summary>
    public class AreaChartSeriesList : ItemsControl
    {
        /// <summary>
        /// This cache is filled on the first successful AreaList read and is never cleared in this
        /// class.
        /// </summary>
        IList<ChartSeriesArea> cacheAreaList = null;

        #region Constructors

        /// <summary>!internal!  Do not use! It is used by WebAii framework internally.</summary>
        public AreaChartSeriesList()
        {
        }

        #endregion

        #region Properties

        /// <summary>AreaList</summary>
        public IList<ChartSeriesArea> AreaList
        {
            get
            {
                if (cacheAreaList == null)
                {
                    // Area series are looked up under the first LinearSeriesPanel found inside
                    // this list.
                    var linearSeriesPanel  = this.Find.AllByType("LinearSeriesPanel");
                    if (linearSeriesPanel.Count == 0)
                    {
                        // Returns null rather than an empty list when no panel exists. Nothing is
                        // cached in that case, so the next read searches again.
                        return null;
                    }

                    var areaSeriesElements = linearSeriesPanel[0].Children;
                    List<ChartSeriesArea> convertedAreaSeries = new List<ChartSeriesArea>();
                    // Every direct child of the panel is cast, whatever its real type, so each
                    // position in the result matches a panel child one to one.
                    foreach (FrameworkElement item in areaSeriesElements)
                    {
                        convertedAreaSeries.Add(item.CastAs<ChartSeriesArea>());
                    }

                    cacheAreaList = convertedAreaSeries;
                }

                return cacheAreaList;
            }
        }

        /// <summary>
        /// the value is 'areaseries' because it is referring to the actual XamlTag value in the Xaml file parsed    
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "areaseries";
            }
        } 

        #endregion

    }
}
