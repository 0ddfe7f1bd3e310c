/*
 * Wraps a legend element for automated tests, giving its legend item controls, their count and its
 * background color, with each value read from the live tree whenever it is asked for.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadLegend : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl
    {
        public RadLegend() :
            base()
            { 
        }

        public System.Collections.Generic.IList<LegendItemControl> LegendItemControls
        { 
            get
            {
                // Runs a new search on every read, so the list reflects the tree at call time and
                // is not cached.
                return Find.AllByType<LegendItemControl>();
            }
        }

        public int LegendItemControlsCount
        { 
            get
            { 
                // Counting repeats the full search from LegendItemControls.
                return this.LegendItemControls.Count;
            }
        }
    
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Color BackgroundColor
        { 
            get
            {
                // Any brush other than a SolidColorBrush, such as a gradient, yields null.
                var backgroundColor = Background as SolidColorBrush;

                if (backgroundColor != null)
                {
                    return backgroundColor.Color;
                }
                
                return null;            
            }
        }

        public override string XamlTag
        {
            get
            {
                return "radlegend";
            }
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
