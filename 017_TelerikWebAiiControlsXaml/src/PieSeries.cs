using System.Windows;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// PieSeries is a class that represents the control PieSeries in the web page.
    ///</summary>
    public class PieSeries : Control
    {
        
        /// <summary>
        /// Creates an instance of this control. Use this when this control represents an html that is dynamacially generated.
        /// Note that you will need to set the FindExpression on this object for WebAii to be able to find it.
        /// </summary>
        public PieSeries() : 
                base()
        {
            
        }

        /// <summary>
        /// Every path under the series is treated as a slice, so extra paths in the template raise
        /// the count.
        /// </summary>
        public IList<ChartViewPieSlice> PieSlices 
        {
            get { return Find.AllByType<Path>().Select(slice => new ChartViewPieSlice(slice)).ToList(); }
        }

        /// <summary>
        /// Runs a new search each time it is read.
        /// </summary>
        public int PieSlicesCount
        {
            get { return PieSlices.Count; }
        }

        /// <summary>
        /// Declare the XAML tag of the UI control type to find in the web page.
        /// See the "XamlTag" property of the AutomationObject for more details.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                // Lookups by type depend on this lower-case tag matching the element.
                return "pieseries";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
