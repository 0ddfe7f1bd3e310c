using System;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    // Wrapper for a <BoxPlotShape> tag in XAML.
    public class BoxPlotShape : ArtOfTest.WebAii.Silverlight.UI.Path
    {
        public BoxPlotShape() : base() { }

        // Returns the xaml tag name for this control.
        public override System.String XamlTag
        {
            get
            {
                // Lower-case tag name that the framework compares with element tags to find this
                // control.
                return "boxplotshape";
            }
        }
    }
}
