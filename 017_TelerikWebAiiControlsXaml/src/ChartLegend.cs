using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Chart's legend.
    /// </summary>
    public class ChartLegend : ItemsControl
    {
        #region Fields
        /// <summary>
        /// headerText stays null when no ContentPresenter is found.
        /// </summary>
        string headerText;
        Color legendTextColor = null;
        

        #endregion

        #region Public


        /// <summary>
        ///Gets the header text.
        /// </summary> 
        public string HeaderText
        {
            get { return this.headerText; }
        }

        /// <summary>
        ///Gets the color of the legend text.
        /// </summary> 
        public Color LegendTextColor
        {
            get { return this.legendTextColor; }
        }

        /// <summary>
        ///Gets the value of the selected color.
        /// </summary> 
        public string SelectedLegendTextColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.LegendTextColor);
            }
        }

        /// <summary>
        /// Gets the legend items
        /// </summary>
        public IList<ChartLegendItem> Items
        {
            get
            {
                // Fresh search on each read, so items follow the live legend.
                return Find.AllByType<ChartLegendItem>();
            }
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Gets control's xaml tag.
        /// </summary>
        public override string XamlTag
        {
            get { return "chartlegend"; }
        }

        /// <summary>
        /// Assigns the given reference to the current instance.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // The header is taken to be the first ContentPresenter in the legend's tree.
            var headers = Find.AllByType<ContentPresenter>();

            ContentPresenter header = headers.Count > 0 ?  headers[0] : null;
            if (header != null)
            {
                this.headerText = header.Text;
            }

            // The first TextBlock is dereferenced without a null check, so a legend with no
            // TextBlock fails at assignment; its colour stands for all legend text.
            SolidColorBrush brush = Find.ByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>().Foreground as SolidColorBrush;
            this.legendTextColor = brush == null ? null : brush.Color;
        }
        #endregion
    }
}
