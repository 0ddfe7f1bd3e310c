// Stands in for the glyph of the WPF control suite, which no part holds: a text block that shows a dot.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
	public class RadGlyph : TextBlock
	{
		public RadGlyph()
		{
			this.Text = "\u25CF";
		}
	}
}
