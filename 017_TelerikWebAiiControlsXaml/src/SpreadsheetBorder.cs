/*
 * Exposes a border element's position on its parent canvas by reading the Canvas.Left and
 * Canvas.Top attached properties as doubles on each access.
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
	public class SpreadsheetBorder : ArtOfTest.WebAii.Silverlight.UI.Border
	{
		public double CanvasLeft
		{
			get { return this.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
		}

		public double CanvasTop
		{
			get { return this.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
		}
	}
}
