using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The tool strip of the designer's tool windows (DOM explorer, browser navigation bar, test explorer, data
    /// viewer); its items, layout and rendering are set by each window.
    /// </summary>
    public class VsToolStrip : ToolStrip
    {
    }
}
