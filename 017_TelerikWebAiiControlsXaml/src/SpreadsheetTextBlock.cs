/*
 * Wraps a panel that holds a cell's text. Its canvas position comes from the Canvas.Left and
 * Canvas.Top attached properties, and its text from a TextBlock found beneath it by a fresh search
 * on each read. The alignment comes from the panel's TextAlignment property.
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
	public class SpreadsheetTextBlock : ArtOfTest.WebAii.Silverlight.UI.Panel
	{
		public double CanvasLeft
		{
			get { return this.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
		}

		public double CanvasTop
		{
			get { return this.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
		}

        public ArtOfTest.WebAii.Silverlight.UI.TextBlock TextBlock
        {
            get { return this.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>(); }
        }

        public ArtOfTest.WebAii.Silverlight.UI.TextAlignment TextAlignment
		{
			get { return this.GetProperty<ArtOfTest.WebAii.Silverlight.UI.TextAlignment>("TextAlignment"); }
		}
	}
}
