using System.Collections.Generic;
using System.Xml.Linq;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Main RadChart area element.
    /// </summary>
    public class ChartArea : ContentControl
    {
        #region Fields

        /// <summary>
        /// Filled on first read of SeriesItemLabels and never cleared, so labels added or removed
        /// later are not reflected on this instance.
        /// </summary>
        IList<ChartSeriesItemLabel> cacheSeriesItemLabelsList;
        
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the series panel.
        /// </summary>
        public IList<ChartPanel> SeriesPanel
        {
            // Each read runs a fresh search, so the list reflects the tree at the time of the
            // call; this holds for every list property here.
            get { return Find.AllByType<ChartPanel>(); }
        }

        /// <summary>
        /// Gets the Chart X auxis.
        /// </summary>
        public ChartAxisX XAxis
        {
            // Looked up by template part name; if the template lacks that part the result depends
            // on the finder's not-found behaviour.
            get { return Find.ByName<ChartAxisX>("PART_AxisX"); }
        }

        /// <summary>
        /// Gets the Chart y auxis.
        /// </summary>
        public ChartAxisY YAxis
        {
            get { return Find.ByName<ChartAxisY>("PART_AxisY"); }
        }

        /// <summary>
        /// Gets a list of HorizontalGridLines.
        /// </summary>
        public IList<ChartHorizontalGridLines> HorizontalGridLines
        {
            get { return Find.AllByType<ChartHorizontalGridLines>(); } 
        }

        /// <summary>
        /// Gets a list of VerticalGridLines.
        /// </summary>
        public IList<ChartVerticalGridLines> VerticalGridLines
        {
            get { return Find.AllByType<ChartVerticalGridLines>(); }
        }

        /// <summary>
        /// Gets a list of HorizontalStripLines.
        /// </summary>
        public IList<ChartHorizontalStripLines> HorizontalStripLines
        {
            get { return Find.AllByType<ChartHorizontalStripLines>(); }
        }

        /// <summary>
        /// Gets a list of VerticalStripLines.
        /// </summary>
        public IList<ChartVerticalStripLines> VerticalStripLines
        {
            get { return Find.AllByType<ChartVerticalStripLines>(); }
        }

        /// <summary>
        /// Gets the HorizontalGridLines2d for the ChartAarea.
        /// </summary>
        public ChartHorizontalGridLines2D HorizontalGridLines2D
        {
            get { return Find.ByName<ChartHorizontalGridLines2D>("PART_HorizontalGridLines"); }
        }

        /// <summary>
        /// Gets the VerticalStripLines2d for the ChartAarea.
        /// </summary>
        public ChartVerticalStripLines2D VerticalStripLines2D
        {
            get { return Find.ByName<ChartVerticalStripLines2D>("PART_VerticalStripLines"); }
        }

        /// <summary>
        /// Gets the HorizontalStripLines2d for the ChartAarea.
        /// </summary>
        public ChartHorizontalStripLines2D HorizontalStripLines2D
        {
            get { return Find.ByName<ChartHorizontalStripLines2D>("PART_HorizontalStripLines"); }
        }

        /// <summary>
        /// Gets the VerticalGridLines2d for the ChartArea.
        /// </summary>
        public ChartVerticalGridLines2D VerticalGridLines2D
        {
            get { return Find.ByName<ChartVerticalGridLines2D>("PART_VerticalGridLines"); }
        }

        /// <summary>
        /// Gets a list of Labels3d.
        /// </summary>
        public IList<Chart3DLabels> Labels3D
        {
            get { return Find.AllByType<Chart3DLabels>(); }
        }

        /// <summary>
        /// Gets a list of Labels3d text.
        /// </summary>
        public IList<Chart3DLabelsText> Labels3DText
        {
            get { return Find.AllByType<Chart3DLabelsText>(); }
        }

        /// <summary>
        /// Gets a list of TitleLabels3d.
        /// </summary>
        public IList<Chart3DTitleLabels> TitleLabels3D
        {
            get { return Find.AllByType<Chart3DTitleLabels>(); }
        }

        /// <summary>
        /// Gets a list of LayoutTransformControls.
        /// </summary>
        public IList<Chart3DLayoutTransformControl> LayoutTransformControl
        {
            get { return Find.AllByType<Chart3DLayoutTransformControl>(); }
        }

        /// <summary>
        /// Gets the additional X auxis.
        /// </summary>
        public ChartPlotAreaAxisX2D PlotAreaAxisX2D
        {
            get { return Find.ByName<ChartPlotAreaAxisX2D>("PART_PlotAreaAxisX"); }
        }

        /// <summary>
        /// Gets the additional Y auxis.
        /// </summary>
        public ChartPlotAreaAxisY2D PlotAreaAxisY2D
        {
            get { return Find.ByName<ChartPlotAreaAxisY2D>("PART_PlotAreaAxisY"); }
        }

        /// <summary>
        /// Gets the Additional Y auxes.
        /// </summary>
        public IList<ChartAxisY> AdditionalYAxes
        {
            // Returns every ChartAxisY under the area, so the main YAxis part is included
            // alongside any additional ones.
            get { return Find.AllByType<ChartAxisY>(); }
        }

        /// <summary>
        /// Gets the Chart's NoDataControl.
        /// </summary>
        public ChartNoDataControl NoDataControl
        {
            get { return Find.ByName<ChartNoDataControl>("PART_NoData"); }
        }

        /// <summary>
        /// Gets the ChartSeries ItemLabel.
        /// </summary>
        public IList<ChartSeriesItemLabel> SeriesItemLabels
        {
            get
            {
                // A null cache means "not built yet"; an empty list is cached as is and stops
                // later searches.
                if (this.cacheSeriesItemLabelsList == null)
                {
                    var panels = Find.AllByType("LabelsPanel");
                    // With no LabelsPanel nothing is cached and null is returned, so the next read
                    // searches again; callers must handle null as well as an empty list.
                    if (panels.Count == 0)
                        return null;

                    // Only the first LabelsPanel is used; labels in any later panel are ignored.
                    var labelPanel = panels[0].Children;

                    List<ChartSeriesItemLabel> labels = new List<ChartSeriesItemLabel>();

                    foreach (var label in labelPanel)
                    {
                        // Each child is wrapped as a label in tree order, so list indexes follow
                        // the panel's child order.
                        labels.Add(label.As<ChartSeriesItemLabel>());
                    }

                    this.cacheSeriesItemLabelsList = labels;
                }

                return this.cacheSeriesItemLabelsList;
            }
        }



        #endregion

        #region Overrides
        /// <summary>
        /// Gets control's xaml tag.
        /// </summary>
        public override string XamlTag
        {
            get { return "chartarea"; }
        }

        /// <summary>
        /// Assigns the given reference to the current instance.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            // Nothing is cached at assignment; all parts are looked up lazily, apart from the
            // label cache above.
            base.AssignReference(reference);

          
        }
        #endregion
    }
}
