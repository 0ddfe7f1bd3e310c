/*
 * Exposes a pie series for automation by finding every Path beneath it and wrapping each as a
 * ChartViewPieSlice, the same slice wrapper the doughnut series uses. The count rebuilds the list
 * on each read.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Linq;
    using System.Collections.Generic;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Path = ArtOfTest.WebAii.Controls.Xaml.Wpf.Path;
	
	public class PieSeries : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
		public PieSeries() : base() { }
		
		public IList<ChartViewPieSlice> PieSlices
        {
            get
            {
               // Slices come back in the order the search returns them, one wrapper per Path
               // found.
               return this.Find.AllByType<Path>().Select(slice =>
                   {
                       return new ChartViewPieSlice(slice);
                   }).ToList();
            }
        }

        public int PieSlicesCount
        {
            get
            {
                return this.PieSlices.Count;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "pieseries";
            }
        }
		
		public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
	}
}
