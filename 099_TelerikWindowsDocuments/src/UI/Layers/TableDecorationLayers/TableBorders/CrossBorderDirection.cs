using System;

namespace Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders
{
    /// <summary>
    /// The sides at which a crossing of table borders meets another border.
    /// </summary>
    [Flags]
    public enum CrossBorderDirection
    {
        Left = 1,
        Top = 2,
        Right = 4,
        Bottom = 8,
    }
}
