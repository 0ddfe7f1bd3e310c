/*
 * Adds typed access to a canvas element's Clip property, read as a geometry group each time it is
 * requested, alongside the members inherited from the canvas wrapper.
 */
#region Using Directives

using System.Windows.Forms;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

#endregion // Using Directives

namespace Telerik.WebAii.Controls.Xaml
{
	public class SpreadsheetCanvas : ArtOfTest.WebAii.Silverlight.UI.Canvas
    {
        public ArtOfTest.WebAii.Silverlight.UI.GeometryGroup Clip
        {
            get { return this.GetProperty<ArtOfTest.WebAii.Silverlight.UI.GeometryGroup>("Clip"); }
        }
    }
}
