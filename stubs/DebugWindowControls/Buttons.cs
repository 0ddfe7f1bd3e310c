// Stands in for the buttons and the glyph of the WPF control suite, which can't be had here:
// the plain WPF buttons with the suite's names, and a glyph that shows a dot.
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
	public class RadButton : Button
	{
	}

	public class RadToggleButton : ToggleButton
	{
	}

	public class RadGlyph : TextBlock
	{
		public RadGlyph()
		{
			this.Text = "\u25CF";
		}
	}
}
